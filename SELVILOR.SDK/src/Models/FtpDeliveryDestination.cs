/*
 * Describes an FTP delivery target, which is either an external server reached by host, port and
 * credentials or an internal path, and builds a one-line summary of it. The item constructor
 * copies each field from FtpDeliveryDestinationItem, which is the reverse of
 * ToFtpDeliveryDestinationItem, and DisplayDetail uses DeliveryType to choose which fields to
 * show.
 */
using System;
using System.Linq;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
	public class FtpDeliveryDestination : BaseDeliveryDestination
	{
		public string FileName_TemplateOnly { get; set;}
        public string FileName_NoExt { get; set; }

        public string ServerName = "";
		public int Port = 21;
		public string UserName = "";
		public string Password = "";
		public string SubFolder = "";
		public string InternalPath = ""; 

		public FtpDeliveryDestination() {
			DeliveryType = DeliveryMethodType.Ftp_External_;
		}

		public FtpDeliveryDestination( FtpDeliveryDestinationItem obj ) 
		{
			// A null item returns early, so the field initializers stay in place: port 21 and
			// empty strings.
			if (obj == null) return;

			DeliveryContentType = obj.DeliveryContentType;DeliveryType= obj.DeliveryType;Id= obj.Id;FileName_TemplateOnly= obj.FileName_TemplateOnly;FileName_NoExt= obj.FileName_NoExt;ServerName= obj.ServerName;Port= obj.Port;UserName= obj.UserName;Password= obj.Password;SubFolder= obj.SubFolder;InternalPath= obj.InternalPath;
		}

		public override string DisplayDetail() 
		{
			if ( DeliveryType == DeliveryMethodType.Ftp_Internal_ ) {
				if( string.IsNullOrEmpty(InternalPath) || string.IsNullOrEmpty(FileName_TemplateOnly) )
					return "Needs Configured";

				// The separator follows the path's own style: "/" if the path contains one,
				// otherwise "\", otherwise " -- ". It is dropped when the path already ends with
				// it. For example, C:\out\ and fax.pdf give C:\out\fax.pdf, while inbox and a.pdf
				// give "inbox -- a.pdf".
				string slash = InternalPath.Contains("/") ? "/" : (InternalPath.Contains("\\") ? "\\" : " -- ");
				if ( InternalPath.EndsWith(slash) ) slash = "";
				return string.Format( "{0}{1}{2}", InternalPath, slash, FileName_TemplateOnly );
			}
			else {
				if( string.IsNullOrEmpty(ServerName) || string.IsNullOrEmpty(SubFolder) )
					return "Needs Configured";

				// Any type other than internal FTP lands here, giving for example "host:21 -- in".
				return string.Format("{0}:{1} -- {2}", ServerName, Port, SubFolder ); 
			}
		}
	}
}
