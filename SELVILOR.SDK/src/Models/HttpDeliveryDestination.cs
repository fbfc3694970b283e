/*
 * Describes an HTTP delivery target by its URL, method and file-name templates. The item
 * constructor copies these from HttpDeliveryDestinationItem, and DisplayDetail shows them as
 * "[method] url".
 */
using System;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
	public class HttpDeliveryDestination : BaseDeliveryDestination
	{
		public string Url { get; set;}
		public string FileName_TemplateOnly { get; set;}
        public string FileName_NoExt { get; set; }
        public HttpMethod Method { get; set; }

		public HttpDeliveryDestination() 
		{}

		public HttpDeliveryDestination( HttpDeliveryDestinationItem obj ) 
		{
			if (obj == null) return;

			DeliveryContentType = obj.DeliveryContentType;DeliveryType= obj.DeliveryType;Id= obj.Id;FileName_TemplateOnly= obj.FileName_TemplateOnly;FileName_NoExt= obj.FileName_NoExt;Method= obj.Method;	Url = obj.Url;
		}

		public override string DisplayDetail() 
		{
			return string.Format( "[{0}] {1}", Method.ToString(), Url ); 
		}

		/// <summary>
		/// Only the exact lower-case prefixes "[get]" and "[post]" are recognised, because
		/// StartsWith is case-sensitive: "[POST]x" returns NONE. A null url throws.
		/// </summary>
		public static HttpMethod GetMethod(string url)
		{
			if (url.StartsWith("[get]")) return  HttpMethod.GET;
			if (url.StartsWith("[post]")) return  HttpMethod.POST;
			return HttpMethod.NONE;
		}

		public static string[] AcceptedVariables = new string[] {"{@jobid}","{@prodid}","{@dir}"};
	}
}
