/*
 * Copies an HttpDeliveryDestination's fields, including URL and method, into a new
 * HttpDeliveryDestinationItem, and a null source returns null.
 */
using SELVILOR.SDK.Models.Internal;
namespace SELVILOR.SDK.Models
{
	public static class HttpDeliveryDestinationExtensions
	{
		public static HttpDeliveryDestinationItem ToHttpDeliveryDestinationItem( this HttpDeliveryDestination obj )
		{
			if ( obj == null ) return null;

			return new HttpDeliveryDestinationItem() {	 DeliveryContentType = obj.DeliveryContentType,DeliveryType= obj.DeliveryType,Id= obj.Id,FileName_TemplateOnly= obj.FileName_TemplateOnly,FileName_NoExt= obj.FileName_NoExt,Method= obj.Method,	Url = obj.Url};
		}
	}
}
