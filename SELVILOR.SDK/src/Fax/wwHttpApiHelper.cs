using System;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Fax
{
    /// <summary>
    /// Builds the HTTP component every raw call starts from: a multipart form post that carries
    /// the credentials, scope and application type as post keys.
    /// </summary>
    public static class wwHttpApiHelper
    {
        public static wwHttp GetHttp(string username, string password, Guid? productId, bool cookies, Guid? accountId = null,
            Guid? resellerId = null, AppType appType = default(AppType), int httpRequestTimeoutSecs = 1100)
        {
            return GetHttp(new Credential(username, password), productId, cookies, accountId, resellerId, appType, httpRequestTimeoutSecs);
        }

        public static wwHttp GetHttp(string apiKey, Guid? productId, bool cookies, Guid? accountId = null,
            Guid? resellerId = null, AppType appType = default(AppType), int httpRequestTimeoutSecs = 1100)
        {
            return GetHttp(new Credential(apiKey), productId, cookies, accountId, resellerId, appType, httpRequestTimeoutSecs);
        }

        /// <summary>
        /// A null credential sends none. Username and Password are each left out when null, but
        /// sent when empty.
        /// </summary>
        public static wwHttp GetHttp(Credential credential, Guid? productId, bool cookies, Guid? accountId = null,
            Guid? resellerId = null, AppType appType = default(AppType), int httpRequestTimeoutSecs = 1100)
        {
            var http = new wwHttp();
            http.PostMode = wwHttp.PostModes.MultiPartForm;
            http.Timeout = httpRequestTimeoutSecs;

            if (credential?.ApiKey != null)
                http.AddPostKey("ApiKey", credential.ApiKey);
            if (credential?.Username != null)
                http.AddPostKey("Username", credential.Username);
            if (credential?.Password != null)
                http.AddPostKey("Password", credential.Password);

            http.AddPostKey("Cookies", cookies.ToString());

            if (productId != null)
                http.AddPostKey("ProductId", productId.Value.ToString());
            if (accountId != null)
                http.AddPostKey("AccountId", accountId.Value.ToString());
            if (resellerId != null)
                http.AddPostKey("ResellerId", resellerId.Value.ToString());

            http.AddPostKey("AppType", appType.ToString());
            return http;
        }
    }
}
