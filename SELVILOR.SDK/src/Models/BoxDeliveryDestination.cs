/*
 * Box delivery target that adds a folder id and file name fields to the base destination. It
 * copies them from a BoxDeliveryDestinationItem and maps back through an extension method that
 * returns null for a null destination.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{

    [Serializable]
    public class BoxDeliveryDestination : BaseDeliveryDestination
    {
        //defaults from the settings object, could be overridden here. When nothing specified, use the default from the setting object
        public string BoxFolderId { get; set; }
        public string FileName_TemplateOnly { get; set; }
        public string FileName_Final { get; set; }
        public BoxDeliveryDestination() { }
        /// <summary>
        /// Assigns the base properties itself instead of chaining to the base item constructor,
        /// then sets the Box fields; a null item leaves all at defaults.
        /// </summary>
        public BoxDeliveryDestination(BoxDeliveryDestinationItem obj)
        {
            if (obj == null) return;
            DeliveryContentType = obj.DeliveryContentType;
            DeliveryType = obj.DeliveryType;
            Id = obj.Id;
            FileName_TemplateOnly = obj.FileName_TemplateOnly;
            FileName_Final = obj.FileName_Final;
            BoxFolderId = obj.BoxFolderId;
        }
        /// <summary>
        /// A null folder id formats as "Folder Id: " with nothing after it.
        /// </summary>
        public override string DisplayDetail()
        {
            return string.Format("Folder Id: {0}", BoxFolderId);
        }
    }

    public static class BoxDeliveryDestinationExtensions
    {
        /// <summary>
        /// Mirrors the item constructor field by field, so a property copied in one direction but
        /// not the other is lost on a round trip.
        /// </summary>
        public static BoxDeliveryDestinationItem ToBoxDeliveryDestinationItem(this BoxDeliveryDestination obj)
        {
            if (obj == null) return null;
            var item = new BoxDeliveryDestinationItem();
            item.DeliveryContentType = obj.DeliveryContentType;
            item.DeliveryType = obj.DeliveryType;
            item.Id = obj.Id;
            item.FileName_TemplateOnly = obj.FileName_TemplateOnly;
            item.FileName_Final = obj.FileName_Final;
            item.BoxFolderId = obj.BoxFolderId;
            return item;
        }
    }
}
