/*
 * Copies an UploadDeliveryDestination into a new UploadDeliveryDestinationItem and hands over the
 * same Headers list rather than a copy, so both objects share it. A null source returns null.
 */
using SELVILOR.SDK.Models.Internal;
namespace SELVILOR.SDK.Models
{
	public static class UploadDeliveryDestinationExtensions
	{
		public static UploadDeliveryDestinationItem ToUploadDeliveryDestinationItem( this UploadDeliveryDestination obj )
		{
			if ( obj == null ) return null;

			return new UploadDeliveryDestinationItem() {	 DeliveryContentType = obj.DeliveryContentType,DeliveryType= obj.DeliveryType,Id= obj.Id,FileName_TemplateOnly= obj.FileName_TemplateOnly,FileName_NoExt= obj.FileName_NoExt,Method= obj.Method,Headers= obj.Headers,	Url = obj.Url,	Url_TemplateOnly = obj.Url_TemplateOnly,ContentType= obj.ContentType};
		}
	}
}
