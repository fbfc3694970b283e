/*
 * A FaxDest that keeps a callback URL and an HTTP method in a ContainerItem of type "FFCallback".
 * The public constructor names string slot 1 "CallbackUrl" and slot 2 "HttpMethod", with "get" as
 * the default, and leaves slots 3 and 4 blank. The properties read and write those entries by
 * name.
 */
using System;
using Newtonsoft.Json;

namespace SELVILOR.SDK.Models
{
    public class FaxCallback : FaxDest
    {
        public FaxCallback()
		{
            this.Id = Guid.NewGuid();
			item = new Models.Internal.ContainerItem();
			item.ItemTypeName = "FFCallback";
			item.String1Name = "CallbackUrl";
			item.String1Value = "";
			item.String2Name = "HttpMethod";
			item.String2Value = "get";
            item.String3Name = "";
            item.String3Value = "";
            item.String4Name = "";
            item.String4Value = "";
        }

        internal FaxCallback(Models.Internal.ContainerItem item)
        {
            // Each wrap gets a fresh random Id, so calling FaxDest.Create twice on one item gives
            // two different Ids.
            this.Id = Guid.NewGuid();
            this.item = item;
        }

        public override string ItemTypeName
        {
            get { return item.ItemTypeName; }
        }

        public string CallbackUrl
        {
            get
            {
                return item["CallbackUrl"];
            }

            set
            {
                item["CallbackUrl"] = value;
            }
        }

        public string HttpMethod
        {
            get
            {
                return item["HttpMethod"];
            }

            set
            {
                // The check ignores case but the value is stored as given: "POST" is kept as
                // "POST", while "put" becomes "get".
                if (value.ToLower() == "get" || value.ToLower() == "post")
                {
                    item["HttpMethod"] = value;
                }
                else
                {
                    item["HttpMethod"] = "get";
                }
            }
        }

    }
}
