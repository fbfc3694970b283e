/*
 * Email delivery target that adds recipient lists, file naming fields and an SSO-link flag to the
 * base destination, and builds a one-line recipient summary for display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{

    [Serializable]
    public class EmailDeliveryDestination : BaseDeliveryDestination
    {
        //defaults from the settings object, could be overridden here. When nothing specified, use the default from the setting object
        public List<string> To { get; set; }
        public List<string> Cc { get; set; }
        public List<string> Bcc { get; set; }
        public string FileName_TemplateOnly { get; set; }
        public string FileName_NoExt { get; set; }
        public bool UseSSOLink { get; set; }
        public EmailDeliveryDestination() { }
        /// <summary>
        /// The recipient lists are assigned, not copied, so this destination and the item share the
        /// same List instances.
        /// </summary>
        public EmailDeliveryDestination(EmailDeliveryDestinationItem obj)
        {
            if (obj == null) return;
            DeliveryContentType = obj.DeliveryContentType;
            DeliveryType = obj.DeliveryType;
            Id = obj.Id;
            FileName_TemplateOnly = obj.FileName_TemplateOnly;
            FileName_NoExt = obj.FileName_NoExt;
            Cc = obj.Cc;
            Bcc = obj.Bcc;
            To= obj.To;
            UseSSOLink = obj.UseSSOLink;
        }
        /// <summary>
        /// Appends only non-empty lists, so To ["a","b"] with Bcc ["c"] gives "To: a; b | Bcc: c".
        /// When To is empty, the result begins with " | ".
        /// </summary>
        public override string DisplayDetail()
        {
            StringBuilder strb = new StringBuilder();
            if (To != null && To.Count > 0)
            {
                strb.Append("To: " + string.Join("; ", To));
            }
            if (Cc != null && Cc.Count > 0)
            {
                strb.Append(" | CC:" + string.Join("; ", Cc));
            }
            if (Bcc != null && Bcc.Count > 0)
            {
                strb.Append(" | Bcc: " + string.Join("; ", Bcc));
            }
            var result = strb.ToString();
            
            return result;
        }
    }
}
