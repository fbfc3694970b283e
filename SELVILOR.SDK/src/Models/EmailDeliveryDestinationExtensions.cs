/*
 * Maps an EmailDeliveryDestination to a new EmailDeliveryDestinationItem by copying its delivery,
 * file-name and recipient fields one by one, and a null source gives null instead of throwing.
 */
using SELVILOR.SDK.Models.Internal;
namespace SELVILOR.SDK.Models
{
	public static class EmailDeliveryDestinationExtensions
	{
		public static EmailDeliveryDestinationItem ToEmailDeliveryDestinationItem( this EmailDeliveryDestination obj )
		{
			if ( obj == null ) return null;

			return new EmailDeliveryDestinationItem() {	 DeliveryContentType = obj.DeliveryContentType,DeliveryType= obj.DeliveryType,Id= obj.Id,FileName_TemplateOnly= obj.FileName_TemplateOnly,FileName_NoExt= obj.FileName_NoExt,Cc= obj.Cc,Bcc= obj.Bcc,To= obj.To,UseSSOLink= obj.UseSSOLink};
		}
	}
}
