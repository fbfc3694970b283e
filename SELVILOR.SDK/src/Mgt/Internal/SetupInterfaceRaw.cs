/*
 * Builds and sends setup, signup, licensing and service-report requests to a REST API and returns
 * the server's raw reply text. Each public method names an endpoint, gets a configured wwHttp from
 * one of the private helpers, adds query values in a "MethodParams" list or JSON bodies as post
 * keys, formats the endpoint into a URL template, and hands both to GetResponseStr. GetResponseStr
 * replaces the reply with a JSON ApiResult failure when the request reports an error. URL
 * templates and request settings are shared static values. Some methods read this class's
 * RestUrlTemplate, others read ProfileInterfaceRaw's, and the WithRestUrl variants take one as an
 * argument, so the relevant template must be set before a call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SuperCommon;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using Newtonsoft.Json;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Fax.Internal;

namespace SELVILOR.SDK.Mgt.Internal
{
    public static class SetupInterfaceRaw
    {
        /// <summary>
        /// Sets the default of 1100 once, before the class is first used; the public field can be
        /// overwritten afterwards.
        /// </summary>
        static SetupInterfaceRaw()
        {
            HttpRequestTimeoutSecs = 1100;
        }

        /// <summary>
        /// Template with a {0} slot for the endpoint name. The printer and brand info, licensing,
        /// version and service-report methods use it, while the number search and the F2E and FF
        /// account and subscription methods use ProfileInterfaceRaw.RestUrlTemplate instead.
        /// </summary>
        public static string RestUrlTemplate { get; set; }
        /// <summary>
        /// This class's AppType and HttpRequestTimeoutSecs are read only by GetHttpWithAccountId;
        /// the other helpers take these settings from FaxInterfaceRaw or ReportInterfaceRaw.
        /// </summary>
        public static AppType AppType { get; set; } = AppType.None;

        public static int HttpRequestTimeoutSecs;

        /// <summary>
        /// Same request setup as GetHttp but with this class's AppType and timeout. Its only caller
        /// passes no accountId or productId, so both go through as null.
        /// </summary>
        private static wwHttp GetHttpWithAccountId(string username, string password, Guid? accountId = null, Guid? productId = null, bool cookies = false)
        {
            var http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, accountId, 
                null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// The request settings come from FaxInterfaceRaw, so changing SetupInterfaceRaw.AppType or
        /// HttpRequestTimeoutSecs does not affect requests built here. The number search and
        /// printer and brand info calls reach this overload with two empty strings.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false, Guid? accountId = null)
        {
            // password could be empty string here.
            var http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, accountId,
                null, FaxInterfaceRaw.AppType, FaxInterfaceRaw.HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// Takes its AppType and timeout from ReportInterfaceRaw and passes no account id.
        /// </summary>
        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false)
        {
            var http = wwHttpApiHelper.GetHttp(apiKey, productId, cookies, null, 
                null, ReportInterfaceRaw.AppType, ReportInterfaceRaw.HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// Every public method here ends in this call. The reply text is returned as it is unless
        /// the request flagged an error; in that case ErrorMsg is wrapped by CreateErrorResponse.
        /// </summary>
        private static string GetResponseStr(wwHttp http, string url)
        {
            var response = http.GetUrl(url);
            // Checked only after GetUrl returns; on error, whatever text GetUrl returned is
            // discarded.
            if (http.Error)
            {
                response = CreateErrorResponse(http.ErrorMsg);
            }
            return response;
        }

        /// <summary>
        /// Builds the failure reply used by GetResponseStr: Success is false, the given message
        /// goes in ErrorString and InfoString is fixed. It is serialized with Json.NET defaults, so
        /// a null message gives a null ErrorString.
        /// </summary>
        internal static string CreateErrorResponse(string errorMessage)
        {
            ApiResult<object> ret = new ApiResult<object>();
            ret.Success = false;
            ret.ErrorString = errorMessage;
            ret.InfoString = "Error Calling API.";
            return JsonConvert.SerializeObject(ret);
        }

        /// <summary>
        /// Search for up to 10 numbers that are available in our database.
        /// </summary>
        /// <param name="type">tollfree, local</param>
        /// <param name="count">integer between 1 and 10. results count to return</param>
        /// <param name="areaCodes">array of strings containing area codes</param>
        /// <returns></returns>
        public static string SearchInboundNumbers(string type, int count, params string[] areaCodes)
        {
            var api = "Setup_SearchInboundNumbers";
            // Sent with empty credentials, so no login is needed for this search.
            var http = SetupInterfaceRaw.GetHttp(string.Empty, string.Empty);
            var parames = new List<NameValueItem>();
            parames.Add(new NameValueItem() { Name = "searchtype", Value = type });
            // Only values from 1 to 10 are sent. A count over 10, or one of 0 or less, is
            // dropped and the server default applies.
            if (count > 0 && count <= 10)
            {
                parames.Add(new NameValueItem() { Name = "count", Value = count.ToString() });
            }
            if (areaCodes != null && areaCodes.Length > 0)
            {
                // Each area code becomes its own "searchareacode" entry under the same name, so
                // {"212","646"} adds two entries. A null or empty array adds none, and only the
                // search type and any valid count are sent.
                foreach (var code in areaCodes)
                {
                    parames.Add(new NameValueItem() { Name = "searchareacode", Value = code });
                }
            }
            http.AddParameterList(parames, "MethodParams");
            // The URL comes from ProfileInterfaceRaw.RestUrlTemplate, not from this class's
            // template.
            string url = string.Format(ProfileInterfaceRaw.RestUrlTemplate, api);

            var response = SetupInterfaceRaw.GetResponseStr(http, url);
            return response;
        }

        /// <summary>
        /// creates an f2e client account and returns an access token.  the account creation process takes around 10 seconds to complete.
        /// </summary>
        /// <param name="username">username or account id</param>
        /// <param name="password">password or account id</param>
        /// <param name="phone">string, ten digit phone number in a string format</param>
        /// <param name="signupsource">the type of user, for example WebsiteF, API, or UApp.  this gets recorded in our web analytics system and is available for sales department to identify where account signups are coming from.</param>
        /// <param name="planid">(optional) use this to override the new account default plan option</param>
        /// <returns></returns>
        public static string CreateF2EProduct(string username, string password, string phone, string signupsource = "SDK", Guid? planid = null)
        {
            var api = "Setup_CreateF2EProduct";
            var http = SetupInterfaceRaw.GetHttp(username, password);
            var parames = new List<NameValueItem>();
            // The phone string is sent unchanged; no format check is made here.
            parames.Add(new NameValueItem() { Name = "inboundphone", Value = phone });
            parames.Add(new NameValueItem() { Name = "signupsource", Value = signupsource });
            // planid is sent only when it has a value; otherwise the request carries no plan
            // choice.
            if (planid.HasValue)
            {
                parames.Add(new NameValueItem() { Name = "planid", Value = planid.Value.ToString() });
            }
            http.AddParameterList(parames, "MethodParams");
            string url = string.Format(ProfileInterfaceRaw.RestUrlTemplate, api);

            var response = SetupInterfaceRaw.GetResponseStr(http, url);

            return response;
        }


        /// <summary>
        /// cancels an f2e subscription ( not the entire productAccount )
        /// </summary>
        /// <param name="username">username</param>
        /// <param name="password">password</param>
        /// <param name="productId">product id</param>
        /// <param name="reasonShort">reason short</param>
        /// <param name="reasonLong">reason long</param>
        /// <returns></returns>
        public static string CancelFFSubscription(string username, string password, Guid productId, string reasonShort = null, string reasonLong = null)
        {
            var api = "Setup_CancelFFSubscription";
            // productId goes into the request setup rather than into MethodParams.
            var http = SetupInterfaceRaw.GetHttp(username, password, productId);
            var parames = new List<NameValueItem>();
            if (!string.IsNullOrEmpty(reasonShort))
            {
                parames.Add(new NameValueItem() { Name = "reasonShort", Value = reasonShort });
            }
            if (!string.IsNullOrEmpty(reasonLong))
            {
                parames.Add(new NameValueItem() { Name = "reasonLong", Value = reasonLong });
            }
            // MethodParams is attached only when at least one reason is non-empty. With neither,
            // the request carries only the credentials and the product id.
            if (parames.Count > 0)
            {
                http.AddParameterList(parames, "MethodParams");
            }
            string url = string.Format(ProfileInterfaceRaw.RestUrlTemplate, api);

            var response = SetupInterfaceRaw.GetResponseStr(http, url);

            return response;
        }

        public static string CreateFFAccount(Contact CrmContact, PmtCard PmtCard, string username, string password, string inboundphone, string freeTrialDays,
            string forcecardsuccess, string signupsource, string producttype, Dictionary<string, string> extraParams = null)
        {
            var api = "Setup_CreateFFAccount";
            var http = SetupInterfaceRaw.GetHttp(username, password);
            // The contact and the card are converted to their item forms and posted as JSON bodies
            // under fixed key names, apart from the MethodParams list.
            http.AddPostKey("CrmContact", JSONSerializerHelper.SerializeToString(CrmContact.ToContactItem()));
            http.AddPostKey("PmtCard", JSONSerializerHelper.SerializeToString(PmtCard.ToPmtCardItem()));
            var parames = new List<NameValueItem>();
            // username and password are sent again as method parameters, in addition to being used
            // for the request credentials.
            parames.Add(new NameValueItem() { Name = "username", Value = username });
            parames.Add(new NameValueItem() { Name = "password", Value = password });
            parames.Add(new NameValueItem() { Name = "inboundphone", Value = inboundphone });
            parames.Add(new NameValueItem() { Name = "signupsource", Value = signupsource });
            parames.Add(new NameValueItem() { Name = "freetrialdays", Value = freeTrialDays });
            parames.Add(new NameValueItem() { Name = "forcecardsuccess", Value = forcecardsuccess });
            parames.Add(new NameValueItem() { Name = "ProductType", Value = producttype });

            if (extraParams != null)
            {
                foreach (var key in extraParams.Keys)
                {
                    // An extra key is added only when no parameter already has that name, compared
                    // by lower-casing both. For example, "SignupSource" is ignored because
                    // signupsource is already set, while "promo" is added. Of two keys that differ
                    // only in case, the one the dictionary lists first wins.
                    if (parames.Where(i => i.Name.ToLower() == key.ToLower()).Count() == 0)
                    {
                        parames.Add(new NameValueItem() { Name = key, Value = extraParams[key] });
                    }
                }
            }

            http.AddParameterList(parames, "MethodParams");
            string url = string.Format(ProfileInterfaceRaw.RestUrlTemplate, api);

            var response = SetupInterfaceRaw.GetResponseStr(http, url);
            return response;
        }

        /// <summary>
        /// Sends only the credentials, with no parameters.
        /// </summary>
        public static string DestroyFFAccount(string username, string password)
        {
            var api = "Setup_DestroyFFAccount";
            var http = SetupInterfaceRaw.GetHttp(username, password);
            string url = string.Format(ProfileInterfaceRaw.RestUrlTemplate, api);
            var response = SetupInterfaceRaw.GetResponseStr(http, url);

            return response;
        }

        /// <summary>
        /// productId picks the subscription and is passed in the request setup, as in
        /// CancelFFSubscription.
        /// </summary>
        public static string ReEnableFFSubscription(string username, string password, Guid productId)
        {
            var api = "Setup_ReEnableFFSubscription";
            var http = SetupInterfaceRaw.GetHttp(username, password, productId);
            string url = string.Format(ProfileInterfaceRaw.RestUrlTemplate, api);

            var response = SetupInterfaceRaw.GetResponseStr(http, url);

            return response;
        }

        /// <summary>
        /// Sent with empty credentials against this class's RestUrlTemplate; the brand defaults to
        /// "PrireNia".
        /// </summary>
        public static string GetPrireNiaPrinterInfo(string whiteLabelBrand = "PrireNia")
        {
            var api = "Setup_GetPrireNiaPrinterInfo";
            var http = SetupInterfaceRaw.GetHttp(string.Empty, string.Empty);
            var parames = new List<NameValueItem>();
            parames.Add(new NameValueItem() { Name = "whitelabelbrand", Value = whiteLabelBrand });
            http.AddParameterList(parames, "MethodParams");

            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(RestUrlTemplate, api));
            return response;
        }

        /// <summary>
        /// Same request shape as GetPrireNiaPrinterInfo, against a different endpoint.
        /// </summary>
        [Obsolete("Use GetBrandedAppInfo")]
        public static string GetFaxPrinterInfo(string whiteLabelBrand)
        {
            // Deprecated
            var api = "Setup_GetFaxPrinterInfo";
            var http = SetupInterfaceRaw.GetHttp(string.Empty, string.Empty);
            var parames = new List<NameValueItem>();
            parames.Add(new NameValueItem() { Name = "whitelabelbrand", Value = whiteLabelBrand });
            http.AddParameterList(parames, "MethodParams");

            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(RestUrlTemplate, api));
            return response;
        }

        /// <summary>
        /// Uses this class's RestUrlTemplate; the WithRestUrl form lets a caller pass another
        /// template.
        /// </summary>
        public static string GetAllLicensedModules(string username, string password)
        {
            return GetAllLicensedModulesWithRestUrl(username, password, RestUrlTemplate);
        }

        public static string GetAllLicensedModulesWithRestUrl(string username, string password,
            string restUrlTemplate)
        {
            var api = "Setup_GetLicensedModules";
            var http = SetupInterfaceRaw.GetHttpWithAccountId(username, password);
            // The template is checked before the request is sent, so a null or blank one throws
            // ArgumentException.
            var url = FormatRestUrl(restUrlTemplate, api);
            var response = SetupInterfaceRaw.GetResponseStr(http, url);
            return response;
        }

        /// <summary>
        /// Puts the method name into the {0} slot with string.Format. A template without {0} comes
        /// back unchanged, and one with a higher index such as {1} throws FormatException.
        /// </summary>
        internal static string FormatRestUrl(string restUrlTemplate, string method)
        {
            if (String.IsNullOrWhiteSpace(restUrlTemplate))
                throw new ArgumentException("REST URL template is required.", nameof(restUrlTemplate));

            return string.Format(restUrlTemplate, method);
        }

        public static string LicenseCheck(string username, string password, string appName, List<string> moduleNames)
        {
            return LicenseCheckWithRestUrl(username, password, appName, moduleNames,
                RestUrlTemplate);
        }

        public static string LicenseCheckWithRestUrl(string username, string password, string appName,
            List<string> moduleNames, string restUrlTemplate)
        {
            var api = "Setup_LicenseCheck";
            // Uses GetHttp, so this request takes FaxInterfaceRaw's settings, while
            // GetAllLicensedModulesWithRestUrl uses this class's settings.
            var http = GetHttp(username, password);
            // Module names go in a separate "StringParams" list that is sent only when there is at
            // least one; appname is always sent.
            if (moduleNames != null && moduleNames.Count > 0)
            {
                http.AddParameterList(moduleNames, "StringParams");
            }
            List<NameValueItem> parames = new List<NameValueItem>();
            parames.Add(new NameValueItem() { Name = "appname", Value = appName });
            http.AddParameterList(parames, "MethodParams");
            // The template goes straight to string.Format without the FormatRestUrl check, so a
            // null template raises ArgumentNullException.
            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(restUrlTemplate, api));
            return response;
        }

        public static string GetBrandedAppInfo(string appName, string brandName)
        {
            return GetBrandedAppInfoWithRestUrl(appName, brandName, RestUrlTemplate);
        }

        public static string GetBrandedAppInfoWithRestUrl(string appName, string brandName, string restUrlTemplate)
        {
            // The username and password are intentionally empty
            var api = "Setup_GetBrandedAppInfo";
            var http = SetupInterfaceRaw.GetHttp(string.Empty, string.Empty);
            var parames = new List<NameValueItem>();
            // Both values are added whatever they are; nothing here checks them.
            parames.Add(new NameValueItem() { Name = "appname", Value = appName });
            parames.Add(new NameValueItem() { Name = "whitelabelbrand", Value = brandName });
            http.AddParameterList(parames, "MethodParams");
            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(restUrlTemplate, api));
            return response;
        }

        public static string GetVersionCompatibilityInfo(string username, string password, string dbVersion)
        {
            var api = "Setup_GetVersionCompatibilityInfo";
            var http = SetupInterfaceRaw.GetHttp(username, password);
            // If not specified, the server will use the client's API version to check against db version
            // This is a special case parameter that would only be set by the server if necessary
            var parames = new NameValueItem() { Name = "dbVersion", Value = dbVersion };
            // A single item is passed here rather than a list, and dbVersion is added whatever its
            // value.
            http.AddParameterList(parames, "MethodParams");
            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(RestUrlTemplate, api));
            return response;
        }

        /// <summary>
        /// The three Send methods share one shape: the object is serialized to JSON and posted
        /// under a key named after its type, with no MethodParams.
        /// </summary>
        public static string SendServiceStatusAlert(string username, string password, OrchestrateServiceStatusAlert status)
        {
            string api = "Setup_SendServiceStatusAlert";
            var http = SetupInterfaceRaw.GetHttp(username, password);
            http.AddPostKey("OrchestrateServiceStatusAlert", JSONSerializerHelper.SerializeToString(status));
            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(RestUrlTemplate, api));
            return response;
        }

        public static string SendServiceMetrics(string username, string password, OrchestrateMetrics metrics)
        {
            string api = "Setup_SendServiceMetrics";
            var http = SetupInterfaceRaw.GetHttp(username, password);
            http.AddPostKey("OrchestrateMetrics", JSONSerializerHelper.SerializeToString(metrics));
            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(RestUrlTemplate, api));
            return response;
        }

        public static string SendActiveServices(string username, string password, OrchestrateServices services)
        {
            string api = "Setup_SendActiveServices";
            var http = SetupInterfaceRaw.GetHttp(username, password);
            http.AddPostKey("OrchestrateServices", JSONSerializerHelper.SerializeToString(services));
            var response = SetupInterfaceRaw.GetResponseStr(http, string.Format(RestUrlTemplate, api));
            return response;
        }
    }
}
