/*
 * A FaxDest that stores an email recipient in a ContainerItem of type "FFReceiver", where four
 * named string slots hold the display name, address, delivery type and address type. The enum
 * properties are parsed back from those strings on every read, and writes store the enum name.
 */
using System;
using Newtonsoft.Json;

namespace SELVILOR.SDK.Models
{
    public class FaxReceiver : FaxDest
    {
        /// <summary>
        /// Settable here; it is FaxDest.Id, so a FaxDest reference reads the same value.
        /// </summary>
        public new Guid Id { get { return base.Id; } set { base.Id = value; } }

        public FaxReceiver()
        {
            // The defaults are a fresh Id, an empty name and address, Pdf delivery and To
            // addressing.
            this.Id = System.Guid.NewGuid();
            item = new Models.Internal.ContainerItem();
            item.ItemTypeName = "FFReceiver";
            item.String1Name = "EmailName";
            item.String1Value = "";
            item.String2Name = "EmailAddress";
            item.String2Value = "";
            item.String3Name = "DeliveryType";
            item.String3Value = DeliveryType.Pdf.ToString();
            item.String4Name = "AddressType";
            item.String4Value = AddrType.To.ToString();
        }

        internal FaxReceiver(Models.Internal.ContainerItem item)
        {
            // The Id stays the random one assigned by the FaxDest initializer.
            this.item = item;
        }

        /// <summary>
        /// Keeps the given id so that ToFaxDestList round trips preserve receiver identity. Without
        /// one, the fresh Guid from FaxDest stays.
        /// </summary>
        internal FaxReceiver(Models.Internal.ContainerItem item, Guid? id)
		{
			this.item = item;
            if (id.HasValue)
            {
                this.Id = id.Value;
            }
		}

        public override string ItemTypeName
        {
            get { return item.ItemTypeName; }
        }

        public string Name
        {
            get
            {
                return item["EmailName"];
            }

            set
            {
                // Writes under the "EmailName" key, which is slot 1's name from the public
                // constructor.
                item["EmailName"] = value;
            }
        }

        public string EmailAddress
        {
            get
            {
                return item["EmailAddress"];
            }

            set
            {
                item["EmailAddress"] = value;
            }
        }

        public DeliveryType DeliveryType
        {
            get
            {
                // Parsing ignores case, so "pdf" reads as DeliveryType.Pdf, but an empty or
                // unknown string throws ArgumentException.
                return (DeliveryType)Enum.Parse(typeof(DeliveryType), item["DeliveryType"], true);
            }

            set
            {
                item["DeliveryType"] = value.ToString();
            }
        }

        public AddrType AddrType
        {
            get
            {
                // The stored key is "AddressType", not the property name, matching the String4Name
                // that the public constructor sets.
                return (AddrType)Enum.Parse(typeof(AddrType), item["AddressType"], true);
            }

            set
            {
                item["AddressType"] = value.ToString();
            }
        }
    }
}
