/*
 * Describes an upload target by its URL and URL template, HTTP method, headers, content type and
 * file-name templates. The item constructor copies these from UploadDeliveryDestinationItem, and
 * DisplayDetail shows the method and Url.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
	public class UploadDeliveryDestination : BaseDeliveryDestination
	{
		public string Url_TemplateOnly { get; set;}
		public string Url { get; set;}
        public HttpMethod Method { get; set; }
        public List<Tuple<string, string>> Headers { get; set; }

        public string ContentType { get; set; }
        public string FileName_TemplateOnly { get; set; }
        public string FileName_NoExt { get; set; }

        public UploadDeliveryDestination() 
		{}

        public UploadDeliveryDestination( UploadDeliveryDestinationItem obj ) 
		{
			if (obj == null) return;

			// Headers is assigned by reference, so this object and the item share one list. A null
			// item returns before this line and leaves every property unset.
			DeliveryContentType = obj.DeliveryContentType;DeliveryType= obj.DeliveryType;Id= obj.Id;FileName_TemplateOnly= obj.FileName_TemplateOnly;FileName_NoExt= obj.FileName_NoExt;Method= obj.Method;Headers= obj.Headers;	Url = obj.Url;	Url_TemplateOnly = obj.Url_TemplateOnly;ContentType= obj.ContentType;
		}

		public override string DisplayDetail() 
		{
			// Shows Url, not Url_TemplateOnly.
			return string.Format( "[{0}] {1}", Method.ToString(), Url ); 
		}
	}
}
