/*
 * Base shape for a delivery destination, holding its id, delivery method and content type. A
 * constructor copies these from a BaseDeliveryDestinationItem, and an extension method copies them
 * back.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class BaseDeliveryDestination
    {
        public Guid Id { get; set; }
        public DeliveryMethodType DeliveryType { get; set; }
        public DeliveryType DeliveryContentType { get; set; }
        public BaseDeliveryDestination() { }
        public BaseDeliveryDestination(BaseDeliveryDestinationItem obj)
        {
            // A null item leaves every property at its default, so Id stays Guid.Empty.
            if (obj == null) return;
            DeliveryContentType = obj.DeliveryContentType;
            DeliveryType = obj.DeliveryType;
            Id = obj.Id;
        }
        /// <summary>
        /// Returns an empty string here; the Box and email destinations override it to describe
        /// their target.
        /// </summary>
        public virtual string DisplayDetail() { return string.Empty; }
    }

    public static class DeliveryDestinationExtensions
    {
        public static BaseDeliveryDestinationItem ToDeliveryDestinationItem(this BaseDeliveryDestination obj){
            if (obj == null) return null;
            var item = new BaseDeliveryDestinationItem();
            item.DeliveryContentType = obj.DeliveryContentType;
            item.DeliveryType = obj.DeliveryType;
            item.Id = obj.Id;
            return item;
        }
    }
}
