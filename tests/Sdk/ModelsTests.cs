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
            Assert.Equal(sent.Id, new List<FaxReceiver> { sent }.ToFaxDestList()[0].Id);
        }

        // A webhook's serialized form reads back into the same method and address.
        [Fact]
        public void HttpDestination_SerializedStringReadsBack()
        {
            var hook = new HttpDeliveryDestinationItem { Method = HttpMethod.POST, Url = "http://127.0.0.1/hook?job=1" };
            var back = HttpDeliveryDestinationItem.Parse(hook.SerializedString);
            Assert.Equal(HttpMethod.POST, back.Method);
            Assert.Equal(hook.Url, back.Url);
        }

        // A missing name gives the caller's default, even before any value is set.
        [Fact]
        public void GenericItem_MissingNameGivesTheDefault()
        {
            Assert.Equal("", new GenericItem()["Name", ""]);
        }
    }
}
