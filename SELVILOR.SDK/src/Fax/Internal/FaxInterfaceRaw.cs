/*
 * Every public method builds a wwHttp through wwHttpApiHelper, using the shared AppType and
 * HttpRequestTimeoutSecs. It then adds its own keys and files and finishes in GetResponseStr,
 * which fills RestUrlTemplate with a Fax_ method name and posts. The statics are read on each call
 * and shared by all callers. Changing one therefore affects every request made after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Fax.Internal
{
    /// <summary>
    /// Static REST wrappers for the fax service. Each call posts one request to the method named
    /// in RestUrlTemplate and returns the raw JSON reply; a transport failure comes back as a
    /// reply with Success false.
    /// </summary>
    public static class FaxInterfaceRaw
    {
        /// <summary>
        /// A format string with a {0} slot for the API method name, e.g.
        /// "https://host/REST/{0}/json".
        /// </summary>
        public static string RestUrlTemplate { get; set; }

        /// <summary>
        /// Posted as the AppType key on every request, Ping included.
        /// </summary>
        public static AppType AppType { get; set; } = AppType.PrireNia;

        /// <summary>
        /// This value is in seconds. wwHttp multiplies it by 1000 for both the request and
        /// read/write timeouts, so 1100 gives 1,100,000 ms.
        /// </summary>
        public static int HttpRequestTimeoutSecs = 1100;

        /// <summary>
        /// Cookie handling is off and no AccountId or ResellerId is sent; a null productId leaves
        /// ProductId out.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null)
        {
            return wwHttpApiHelper.GetHttp(username, password, productId, false, null, null, AppType, HttpRequestTimeoutSecs);
        }

        private static string GetResponseStr(wwHttp http, string method)
        {
            // The method name fills the {0} slot. For example, a template ending in "/{0}/json"
            // with "Fax_Ping" gives a path ending in "/Fax_Ping/json".
            var str = http.GetUrl(string.Format(RestUrlTemplate, method));
            // GetUrl returns null on a transport failure. The error text is turned into a reply
            // shaped like a failed service result, so callers always get one JSON format to parse.
            if (http.Error)
                str = Mgt.Internal.SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            return str;
        }

        /// <summary>
        /// Carries no credentials; the service echoes pingString back.
        /// </summary>
        public static string Ping(string pingString)
        {
            // The cast selects the Credential overload, and with a null credential no ApiKey,
            // Username or Password key is posted.
            var http = wwHttpApiHelper.GetHttp((Credential)null, null, false, null, null, AppType, HttpRequestTimeoutSecs);
            http.AddPostKey("PingString", pingString);
            return GetResponseStr(http, "Fax_Ping");
        }

        public static string Authenticate(string username, string password, Guid? productId)
        {
            return GetResponseStr(GetHttp(username, password, productId), "Fax_Authenticate");
        }

        public static string Authenticate(string apiKey, Guid? productId)
        {
            // The API-key overload of GetHttp posts ApiKey in place of Username and Password.
            var http = wwHttpApiHelper.GetHttp(apiKey, productId, false, null, null, AppType, HttpRequestTimeoutSecs);
            return GetResponseStr(http, "Fax_Authenticate");
        }

        public static string GetLoginInfo(string username, string password)
        {
            // Posts no ProductId.
            return GetResponseStr(GetHttp(username, password), "Fax_GetLoginInfo");
        }

        public static string GetUserProfile(string username, string password, Guid? productId)
        {
            return GetResponseStr(GetHttp(username, password, productId), "Fax_GetUserProfile");
        }

        public static string GetProductList(string username, string password)
        {
            return GetResponseStr(GetHttp(username, password), "Fax_GetProductList");
        }

        public static string GetAccountInfo(string username, string password)
        {
            return GetResponseStr(GetHttp(username, password), "Fax_GetAccountInfo");
        }

        public static string GetF2EProductDetail(string username, string password, Guid productId)
        {
            return GetResponseStr(GetHttp(username, password, productId), "Fax_GetF2EProductDetail");
        }

        public static string GetContactList(string username, string password, Guid? productId)
        {
            return GetResponseStr(GetHttp(username, password, productId), "Fax_GetContactList");
        }

        public static string GetAllContactList(string username, string password)
        {
            return GetResponseStr(GetHttp(username, password), "Fax_GetAllContactList");
        }

        /// <summary>
        /// Uploads one document as "Files1"; the reply's Result is a FaxFileInfo.
        /// </summary>
        public static string ConvertToFaxDocument(string username, string password, byte[] fileContents, string fileName, string faxQuality, FileFormat format)
        {
            // Posts no ProductId.
            var http = GetHttp(username, password);
            // The key is fixed as Files1, the same name SendFax gives its first file.
            http.AddPostFile("Files1", fileContents, fileName);
            http.AddPostKey("FaxQuality", faxQuality);
            // The enum is sent by its member name, not its number.
            http.AddPostKey("FileFormat", format.ToString());
            return GetResponseStr(http, "Fax_ConvertToFaxDocument");
        }

        /// <summary>
        /// Reads each file from disk and uploads it as "Files1", "Files2", ...; the reply's Result
        /// is the job id. StartDate and CoverPageName are sent only when given.
        /// </summary>
        public static string SendFax(string username, string password, Guid productId, List<string> numbers, List<string> files,
            string csid, string ani, DateTime? startDateUtc, string faxQuality, string jobName, string header, string billingCode,
            string feedbackEmail, string coverPageName, List<string> names)
        {
            var http = GetHttp(username, password, productId);
            // Posted as FaxNumbers0, FaxNumbers1, … and RecipientNames0, …, each string as its raw
            // text. A null list posts no keys, so names may be null.
            http.AddParameterList(numbers, "FaxNumbers");
            http.AddParameterList(names, "RecipientNames");
            // Keys are numbered from 1, so two files post Files1 and Files2. Each file is read
            // whole into memory before the request, and a read failure throws here, outside
            // GetUrl's error handling.
            for (var i = 0; i < files.Count; i++)
                http.AddPostFile("Files" + (i + 1), File.ReadAllBytes(files[i]), Path.GetFileName(files[i]));

            // These keys are posted even when a value is null. The multipart writer then sends an
            // empty value for that key.
            http.AddPostKey("CSID", csid);
            http.AddPostKey("ANI", ani);
            http.AddPostKey("FaxQuality", faxQuality);
            http.AddPostKey("JobName", jobName);
            http.AddPostKey("Header", header);
            http.AddPostKey("BillingCode", billingCode);
            http.AddPostKey("FeedbackEmail", feedbackEmail);
            // Formatted by ToApiString to whole seconds in invariant culture, with no zone suffix.
            // The DateTime's Kind is not checked.
            if (startDateUtc != null)
                http.AddPostKey("StartDate", WfDateTime.ToApiString(startDateUtc.Value));
            // An empty name is treated like null, and the key is left out.
            if (!string.IsNullOrEmpty(coverPageName))
                http.AddPostKey("CoverPageName", coverPageName);
            return GetResponseStr(http, "Fax_SendFax");
        }
    }
}
