using System.Collections.Generic;
using Newtonsoft.Json;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using Xunit;

namespace Tests.Sdk
{
    public class ModelsTests
    {
        // A plan's product type goes out as its alias (the DisplayName Tag) and comes back as the member.
        [Fact]
        public void PlanWithPricing_ProductTypeTravelsAsItsAlias()
        {
            var item = new PlanWithPricing { Name = "Basic", ProductType = ProductType.FaxToEmail }.ToPlanWithPricingItem();
            Assert.Equal("FAXING", item.ProductType);

            item = JsonConvert.DeserializeObject<PlanWithPricingItem>(JsonConvert.SerializeObject(item));
            Assert.Equal(ProductType.FaxToEmail, item.ToPlanInfo().ProductType);

            item.ProductType = "NOSUCH";
            Assert.Equal(ProductType.None, item.ToPlanInfo().ProductType);
        }

        // A receiver's fields live in the container's named slots and survive the wire.
        [Fact]
        public void FaxReceiver_SlotsSurviveTheWire()
        {
            var sent = new FaxReceiver { Name = "Ann", EmailAddress = "ann@example.com", DeliveryType = DeliveryType.Tiff };
            var items = new List<FaxDest> { sent }.ToGenericItemList();

            var back = (FaxReceiver)FaxDest.Create(JsonConvert.DeserializeObject<List<ContainerItem>>(JsonConvert.SerializeObject(items))[0]);

            Assert.Equal("Ann", back.Name);
            Assert.Equal("ann@example.com", back.EmailAddress);
            Assert.Equal(DeliveryType.Tiff, back.DeliveryType);
        }
    }
}
