/*
 * Ways a document can be delivered, each with a DisplayName label. Values are spaced hex codes
 * whose leading digits group the entries; for example, the Ftp kinds run from 0x305000 to
 * 0x308000. Http_ at 0xB00000 and AuthApp_ at 0xC00000 sit at the base of their groups.
 * UnAssigned_ = 0 is the default.
 */
using SuperCommon;

namespace SELVILOR.SDK.Models
{
    public enum DeliveryMethodType
    {
        [DisplayName("UnAssigned")]
        UnAssigned_ = 0,

        [DisplayName("Email Standard")]
        Email_Default_ = 0x101000,

        [DisplayName("Print Standard")]
        Print_Default_ = 0x201000,

        [DisplayName("Ftp Internal")]
        Ftp_Internal_ = 0x305000,
        [DisplayName("Ftp External")]
        Ftp_External_ = 0x306000,
        [DisplayName("Ftp Secure")]
        Ftp_SecureFtp_ = 0x307000,
        [DisplayName("Ftp Over SSH")]
        Ftp_FtpOverSsh_ = 0x308000,

        /// <summary>
        /// Base value of the Http group. The specific Http kinds below add to it, from
        /// Http_Default_ at 0xB01000 up to Http_S3Upload_ at 0xB15000.
        /// </summary>
        [DisplayName("Http")]
        Http_ = 0xB00000,
        [DisplayName("Http Default Method")]
        Http_Default_ = 0xB01000,
        [DisplayName("Http Callback or Webhook")]
        Http_WebHook_ = 0xB11000,
        [DisplayName("Http Upload")]
        Http_Upload_ = 0xB12000,
        [DisplayName("Http Box.com Upload")]
        Http_BoxUpload_ = 0xB13000,
        [DisplayName("Http Azure Upload")]
        Http_AzUpload_ = 0xB14000,
        [DisplayName("Http AWS S3 Upload")]
        Http_S3Upload_ = 0xB15000,

        [DisplayName("Authentication App")]
        AuthApp_ = 0xC00000,
        [DisplayName("Authentication App Standard")]
        AuthApp_Default = 0xC01000,
        [DisplayName("Authentication App Email")]
        AuthApp_Email = 0xC0C000,
    }
}
