/*
 * Copies every field of an FtpDeliveryDestination into a new FtpDeliveryDestinationItem, the
 * credentials included. It mirrors the item constructor, so a round trip keeps all values, and a
 * null source returns null.
 */
using SELVILOR.SDK.Models.Internal;
namespace SELVILOR.SDK.Models
{
	public static class FtpDeliveryDestinationExtensions
	{
		public static FtpDeliveryDestinationItem ToFtpDeliveryDestinationItem( this FtpDeliveryDestination obj )
		{
			if ( obj == null ) return null;

			return new FtpDeliveryDestinationItem() {	 DeliveryContentType = obj.DeliveryContentType,DeliveryType= obj.DeliveryType,Id= obj.Id,FileName_TemplateOnly= obj.FileName_TemplateOnly,FileName_NoExt= obj.FileName_NoExt,ServerName= obj.ServerName,Port= obj.Port,UserName= obj.UserName,Password= obj.Password,SubFolder= obj.SubFolder,InternalPath= obj.InternalPath};
		}
	}
}
