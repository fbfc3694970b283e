/*
 * Plain data holder of strings: a white-label brand, the latest version, and download, signup,
 * home and admin URLs, with no logic.
 */
using Newtonsoft.Json;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models
{
    public class PrireNiaPrinterInfo
    {
        public string WhiteLabelBrand;
        public string LatestVersion;
        public string DownloadUrl;
        public string Install_DownloadUrl;
        public string Update_DownloadUrl;
        public string SignupUrl;
        public string HomeUrl;
        public string AdminUrl;
    }
}
