/*
 * Identifies an application, each with a DisplayName label. Values are spaced hex codes whose
 * leading digit groups entries, for example Printer 0x3100000, MobileApp 0x3200000 and SharpOSA
 * 0x3300000. None is 0x100000, so a zero value matches no member.
 */
using SuperCommon;

namespace SELVILOR.SDK.Models
{
    public enum ApplicationName
    {
        [DisplayName("None")]
        None = 0x100000,
        [DisplayName("Home Portal")]
        Portal = 0x1100000,
        [DisplayName("Admin Portal")]
        Admin = 0x1200000,

        [DisplayName("Cloud Fax Toolkit")]
        CFT = 0x2100000,
        [DisplayName("RF Connect Webservice")]
        RFConnect = 0x2200000,

        [DisplayName("Desktop Printer Application")]
        Printer = 0x3100000,
        [DisplayName("Mobile App")]
        MobileApp = 0x3200000,
        [DisplayName("Sharp OSA MFP Application")]
        SharpOSA = 0x3300000,

        [DisplayName("Any Custom Application or Integrator")]
        Custom = 0x4100000,
    }
}
