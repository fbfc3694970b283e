/*
 * Builds and sends reseller management REST calls, with one public static method per remote
 * operation, each returning the string from wwHttp.GetUrl without parsing it. Each
 * request-building method takes the same path: it formats a URL template with an operation name
 * such as Reseller_CreateAccount, gets a configured wwHttp from one of the two private GetHttp
 * helpers, adds post keys or parameter lists, and then sends the request. Most operations come in
 * two overloads, one signing in with a user name and password and one with an API key, and
 * otherwise build the same request. The static AppType and HttpRequestTimeoutSecs values are
 * shared by every call, and the URL template must be set before any method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SuperCommon;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;

namespace SELVILOR.SDK.Mgt.Internal
{
    /// <summary>
    /// The class holds no instance state, so its settings live in static members. A change to
    /// AppType, the timeout or the URL template applies to every later request made from anywhere
    /// in the process.
    /// </summary>
    public static class ResellerInterfaceRaw
    {
        /// <summary>
        /// Passed by both GetHttp overloads into wwHttpApiHelper.GetHttp, so every request built
        /// here carries the value that is current when the method runs.
        /// </summary>
        public static AppType AppType { get; set; }

        /// <summary>
        /// The HTTP Request timeout for API operations denoted in seconds.
        /// </summary>
        public static int HttpRequestTimeoutSecs = 1100;

        /// <summary>
        /// Base URL used for all API url method calls
        /// </summary>
        public static string RestUrlTemplate { get; set; }

        #region Helper Methods
        /// <summary>
        /// Used by the user-name-and-password overloads; it adds the shared AppType and
        /// HttpRequestTimeoutSecs to the caller's values. The optional product, account and
        /// reseller ids tell wwHttpApiHelper which entity the request is scoped to; methods pass
        /// only the ones their operation needs, by named argument.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false, Guid? accountId = null, Guid? resellerId = null)
        {
            var http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, accountId, resellerId, AppType, HttpRequestTimeoutSecs);

            return http;
        }

        /// <summary>
        /// The API-key counterpart of the helper above; it takes the same optional scoping ids and
        /// the same shared settings, so both credential styles send equal requests apart from
        /// authentication.
        /// </summary>
        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false, Guid? accountId = null, Guid? resellerId = null)
        {
            var http = wwHttpApiHelper.GetHttp(apiKey, productId, cookies, accountId, resellerId, AppType, HttpRequestTimeoutSecs);

            return http;
        }
        #endregion

        /// <summary>
        /// Sends no parameters beyond the credentials, so the server decides which resellers to
        /// return from the login alone. The result is the raw response text.
        /// </summary>
        public static string GetResellers(string username, string password)
        {
            var urlMethod = "Reseller_GetResellers";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(username, password);

            return http.GetUrl(url);
        }

        /// <summary>
        /// The reseller id is set on the wwHttp object through GetHttp rather than as a post key;
        /// no other data is added.
        /// </summary>
        public static string GetOpenInvoicesZip(string username, string password, Guid resellerId)
        {
            var urlMethod = "Reseller_GetOpenInvoicesZip";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(username, password, resellerId: resellerId);
            return http.GetUrl(url);
        }

        /// <summary>
        /// The whole ResellerItem travels as one JSON string under the ResellerInfo key, so any
        /// field the serializer writes reaches the server.
        /// </summary>
        public static string SetResellerInfo(string username, string password, ResellerItem reseller)
        {
            var urlMethod = "Reseller_SetResellerInfo";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(username, password);
            // Serializing here means the server receives the object's state at this moment;
            // changes made to the reseller after the call are not sent.
            http.AddPostKey("ResellerInfo", JSONSerializerHelper.SerializeToString(reseller));
            return http.GetUrl(url);
        }


        #region Using PlanId for account setup
        /// <summary>
        /// The account id scopes the request through GetHttp, while the plan id and billing flag
        /// travel in the body as a post key and a parameter list.
        /// </summary>
        public static string SetupAccountWithPlan(string userName, string password, Guid accountId, Guid cataloguePlanId, bool useTokenBilling)
        {
            var urlMethod = "Reseller_SetupAccountWithPlan";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, accountId: accountId);
            // Guid.ToString() gives the standard hyphenated 36-character form.
            http.AddPostKey("PlanId", cataloguePlanId.ToString());

            // bool.ToString() yields "True" or "False" with a capital first letter, so passing
            // true sends UseTokenBilling=True.
            var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    Name = "UseTokenBilling",
                    Value = useTokenBilling.ToString()
                }
            };

            // The parameter list is added after the PlanId post key, so the request carries both.
            wwHttpHelper.AddParameterList(http, methodParams);
            return http.GetUrl(url);
        }

        /// <summary>
        /// Builds the same request as the user-name overload above, authenticated by API key
        /// instead.
        /// </summary>
        public static string SetupAccountWithPlan(string apiKey, Guid accountId, Guid cataloguePlanId, bool useTokenBilling)
        {
            var urlMethod = "Reseller_SetupAccountWithPlan";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, accountId: accountId);
            http.AddPostKey("PlanId", cataloguePlanId.ToString());

            var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    Name = "UseTokenBilling",
                    Value = useTokenBilling.ToString()
                }
            };

            wwHttpHelper.AddParameterList(http, methodParams);
            return http.GetUrl(url);
        }

        /// <summary>
        /// Scopes the request to both the reseller and the account, and sends the target plan id
        /// together with the full setup info serialized to JSON under AccountSetupInfo.
        /// </summary>
        public static string UpdatePlan(string userName, string password, Guid resellerId, Guid accountId, Guid cataloguePlanId, ResellerAccountSetupInfo accountSetupInfo)
        {
            var urlMethod = "Reseller_UpdatePlan";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, accountId: accountId, resellerId: resellerId);
            http.AddPostKey("PlanId", cataloguePlanId.ToString());

            // The serialized setup info is sent whole, so the server gets every field the
            // serializer writes, not only those that changed.
            var accountSetupInfoString = JSONSerializerHelper.SerializeToString(accountSetupInfo);
            http.AddPostKey("AccountSetupInfo", accountSetupInfoString);

            return http.GetUrl(url);
        }

        /// <summary>
        /// The API-key form of UpdatePlan; the request body is built in exactly the same way.
        /// </summary>
        public static string UpdatePlan(string apiKey, Guid resellerId, Guid accountId, Guid cataloguePlanId, ResellerAccountSetupInfo accountSetupInfo)
        {
            var urlMethod = "Reseller_UpdatePlan";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, accountId: accountId, resellerId: resellerId);
            http.AddPostKey("PlanId", cataloguePlanId.ToString());

            var accountSetupInfoString = JSONSerializerHelper.SerializeToString(accountSetupInfo);
            http.AddPostKey("AccountSetupInfo", accountSetupInfoString);

            return http.GetUrl(url);
        }
        #endregion

        /// <summary>
        /// clearExpiration takes priority: when it is true, contractExpirationUtc is ignored even
        /// if it has a value. When clearExpiration is false and the date is null, neither branch
        /// runs and the request goes out with only the scoping ids.
        /// </summary>
        public static string UpdatePlanContractExpiration(string userName, string password, Guid resellerId, Guid accountId, DateTime? contractExpirationUtc, bool clearExpiration)
        {
            var urlMethod = "Reseller_UpdatePlanContractExpiration";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, accountId: accountId, resellerId: resellerId);

            // Sends ClearContractExpiration=true as a parameter, so the date below is never
            // formatted.
            if (clearExpiration)
            {
                var methodParams = new List<NameValueItem>()
                {
                    new NameValueItem("ClearContractExpiration", "true")
                };
                wwHttpHelper.AddParameterList(http, methodParams);
            }
            else if (contractExpirationUtc != null)
            {
                // Date drops the time of day, so the value sent is a four-digit year, a two-digit
                // month and a two-digit day joined by hyphens, whatever the hour in the DateTime.
                var expirationDate = contractExpirationUtc.Value.Date.ToString("yyyy-MM-dd");

                http.AddPostKey("StartDate", expirationDate);
                // nameof resolves at compile time to "ContractExpiration", so renaming that
                // property on EditPlanDurationPackage also changes the parameter name sent here.
                var methodParams = new List<NameValueItem>()
                {
                    new NameValueItem(nameof(EditPlanDurationPackage.ContractExpiration), expirationDate)
                };
                wwHttpHelper.AddParameterList(http, methodParams);
            }

            // The request is sent whichever branch ran, including when no expiration parameter was
            // added.
            return http.GetUrl(url);
        }

        /// <summary>
        /// Mirrors the user-name overload above: the same precedence of clearExpiration over the
        /// date, and the same date formatting.
        /// </summary>
        public static string UpdatePlanContractExpiration(string apiKey, Guid resellerId, Guid accountId, DateTime? contractExpirationUtc, bool clearExpiration)
        {
            var urlMethod = "Reseller_UpdatePlanContractExpiration";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, accountId: accountId, resellerId: resellerId);

            if (clearExpiration)
            {
                var methodParams = new List<NameValueItem>()
                {
                    new NameValueItem("ClearContractExpiration", "true")
                };
                wwHttpHelper.AddParameterList(http, methodParams);
            }
            else if (contractExpirationUtc != null)
            {
                var expirationDate = contractExpirationUtc.Value.Date.ToString("yyyy-MM-dd");

                http.AddPostKey("StartDate", expirationDate);
                var methodParams = new List<NameValueItem>()
                {
                    new NameValueItem(nameof(EditPlanDurationPackage.ContractExpiration), expirationDate)
                };
                wwHttpHelper.AddParameterList(http, methodParams);
            }

            return http.GetUrl(url);
        }


        #region Using AccountSetupInfoId
        /// <summary>
        /// Shortcut that passes a null inbound phone, so the request carries only the setup info
        /// id.
        /// </summary>
        public static string CreateAccount(Guid resellerId, string userName, string password, Guid accountSetupInfoId)
        {
            return CreateAccount(resellerId, userName, password, accountSetupInfoId, null);
        }

        /// <summary>
        /// The setup info id is sent as a one-element Ids list. The reseller id scopes the request
        /// through GetHttp.
        /// </summary>
        public static string CreateAccount(Guid resellerId, string userName, string password, Guid accountSetupInfoId, string inboundPhone)
        {
            var urlMethod = "Reseller_CreateAccount";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, resellerId: resellerId);
            // A list is built even for a single id because AddParameterList takes a collection and
            // a name for its entries.
            var ids = new List<Guid>() { accountSetupInfoId };
            wwHttpHelper.AddParameterList(http, ids, "Ids");

            // A null, empty or whitespace-only phone is left out entirely, so no InboundPhone
            // parameter is sent for such input.
            if (!string.IsNullOrWhiteSpace(inboundPhone))
            {
                var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    Name = "InboundPhone",
                    Value = inboundPhone
                }
            };
                wwHttpHelper.AddParameterList(http, methodParams);
            }

            return http.GetUrl(url);
        }

        /// <summary>
        /// The API-key shortcut; it forwards a null phone to the full overload below.
        /// </summary>
        public static string CreateAccount(Guid resellerId, string apiKey, Guid accountSetupInfoId)
        {
            return CreateAccount(resellerId, apiKey, accountSetupInfoId, null);
        }

        /// <summary>
        /// Builds the same request as the user-name CreateAccount, with the same whitespace check
        /// on the phone number.
        /// </summary>
        public static string CreateAccount(Guid resellerId, string apiKey, Guid accountSetupInfoId, string inboundPhone)
        {
            var urlMethod = "Reseller_CreateAccount";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, resellerId: resellerId);
            var ids = new List<Guid>() { accountSetupInfoId };
            wwHttpHelper.AddParameterList(http, ids, "Ids");

            if (!string.IsNullOrWhiteSpace(inboundPhone))
            {
                var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    Name = "InboundPhone",
                    Value = inboundPhone
                }
            };
                wwHttpHelper.AddParameterList(http, methodParams);
            }

            return http.GetUrl(url);
        }
        #endregion

        #region Using PlanId for product
        /// <summary>
        /// When planId is null, no PlanId key is added and the request carries only CopyProduct and
        /// InboundPhone. Unlike CreateAccount, the phone number is added without a whitespace
        /// check.
        /// </summary>
        public static string CreateProduct(string userName, string password, Guid accountId, Guid? planId, string phoneNumber, bool copyExistingProduct)
        {
            var urlMethod = "Reseller_CreateProduct";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, accountId: accountId);

            // Guid?.ToString() on a value that is present returns the hyphenated Guid text.
            if (planId != null)
                http.AddPostKey("PlanId", planId.ToString());

            // CopyProduct is sent as "True" or "False" from bool.ToString().
            var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    Name = "CopyProduct",
                    Value = copyExistingProduct.ToString()
                },
                new NameValueItem()
                {
                    Name = "InboundPhone",
                    Value = phoneNumber
                }
            };

            wwHttpHelper.AddParameterList(http, methodParams);
            return http.GetUrl(url);
        }

        /// <summary>
        /// The API-key form of CreateProduct, with the same optional PlanId handling.
        /// </summary>
        public static string CreateProduct(string apiKey, Guid accountId, Guid? planId, string phoneNumber, bool copyExistingProduct)
        {
            var urlMethod = "Reseller_CreateProduct";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, accountId: accountId);

            if (planId != null)
                http.AddPostKey("PlanId", planId.ToString());

            var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    Name = "CopyProduct",
                    Value = copyExistingProduct.ToString()
                },
                new NameValueItem()
                {
                    Name = "InboundPhone",
                    Value = phoneNumber
                }
            };

            wwHttpHelper.AddParameterList(http, methodParams);
            return http.GetUrl(url);
        }
        #endregion

        /// <summary>
        /// Each area code becomes its own SearchAreaCodes parameter. For example, count 5, tollFree
        /// false and area codes 212 and 646 send Count=5, SearchType=Local, SearchAreaCodes=212 and
        /// SearchAreaCodes=646.
        /// </summary>
        public static string SearchInboundNumbers(string userName, string password, int count, bool tollFree, List<string> areaCodes)
        {
            var urlMethod = "Reseller_SearchInboundNumbers";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password);

            var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    // A toll-free search sends "TollFree", any other search "Local".
                    Name = "Count",
                    Value = count.ToString()
                },
                new NameValueItem()
                {
                    Name = "SearchType",
                    Value = tollFree ? "TollFree" : "Local"
                }
            };

            // An empty list adds no area-code parameters; a null list makes Select throw
            // ArgumentNullException before any request is sent.
            methodParams.AddRange(areaCodes.Select(x => new NameValueItem("SearchAreaCodes", x)));

            wwHttpHelper.AddParameterList(http, methodParams);
            return http.GetUrl(url);
        }

        /// <summary>
        /// The API-key form of SearchInboundNumbers; the parameters are built identically, and the
        /// request is scoped by no id.
        /// </summary>
        public static string SearchInboundNumbers(string apiKey, int count, bool tollFree, List<string> areaCodes)
        {
            var urlMethod = "Reseller_SearchInboundNumbers";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey);

            var methodParams = new List<NameValueItem>()
            {
                new NameValueItem()
                {
                    // A toll-free search sends "TollFree", any other search "Local".
                    Name = "Count",
                    Value = count.ToString()
                },
                new NameValueItem()
                {
                    Name = "SearchType",
                    Value = tollFree ? "TollFree" : "Local"
                }
            };

            methodParams.AddRange(areaCodes.Select(x => new NameValueItem("SearchAreaCodes", x)));

            wwHttpHelper.AddParameterList(http, methodParams);
            return http.GetUrl(url);
        }

        #region Token Billing
        /// <summary>
        /// Sends only the reseller scope and the credentials; the catalogue comes back as raw
        /// response text.
        /// </summary>
        public static string GetCatalogue(string userName, string password, Guid resellerId)
        {
            var urlMethod = "Reseller_GetCatalogue";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, resellerId: resellerId);

            return http.GetUrl(url);
        }

        public static string GetCatalogue(string apiKey, Guid resellerId)
        {
            var urlMethod = "Reseller_GetCatalogue";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, resellerId: resellerId);

            return http.GetUrl(url);
        }

        /// <summary>
        /// Like GetCatalogue, it carries no body parameters, only the reseller scope.
        /// </summary>
        public static string GetTokenMatrix(string userName, string password, Guid resellerId)
        {
            var urlMethod = "Reseller_GetTokenMatrix";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, resellerId: resellerId);

            return http.GetUrl(url);
        }

        public static string GetTokenMatrix(string apiKey, Guid resellerId)
        {
            var urlMethod = "Reseller_GetTokenMatrix";
            var url = String.Format(ReportInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, resellerId: resellerId);

            return http.GetUrl(url);
        }

        /// <summary>
        /// The new setup info is sent as one JSON string under AccountSetupInfo and is scoped to
        /// the given reseller.
        /// </summary>
        public static string CreateAccountSetupInfo(string userName, string password, Guid resellerId, ResellerAccountSetupInfo info)
        {
            var urlMethod = "Reseller_CreateAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, resellerId: resellerId);

            var accountSetupInfoString = JSONSerializerHelper.SerializeToString(info);
            http.AddPostKey("AccountSetupInfo", accountSetupInfoString);

            return http.GetUrl(url);
        }

        public static string CreateAccountSetupInfo(string apiKey, Guid resellerId, ResellerAccountSetupInfo info)
        {
            var urlMethod = "Reseller_CreateAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, resellerId: resellerId);

            var accountSetupInfoString = JSONSerializerHelper.SerializeToString(info);
            http.AddPostKey("AccountSetupInfo", accountSetupInfoString);

            return http.GetUrl(url);
        }

        /// <summary>
        /// Uses the same body shape as CreateAccountSetupInfo; only the operation name differs, so
        /// the info object's own contents identify which record to change.
        /// </summary>
        public static string SetAccountSetupInfo(string userName, string password, Guid resellerId, ResellerAccountSetupInfo info)
        {
            var urlMethod = "Reseller_SetAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, resellerId: resellerId);

            var accountSetupInfoString = JSONSerializerHelper.SerializeToString(info);
            http.AddPostKey("AccountSetupInfo", accountSetupInfoString);

            return http.GetUrl(url);
        }

        public static string SetAccountSetupInfo(string apiKey, Guid resellerId, ResellerAccountSetupInfo info)
        {
            var urlMethod = "Reseller_SetAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, resellerId: resellerId);

            var accountSetupInfoString = JSONSerializerHelper.SerializeToString(info);
            http.AddPostKey("AccountSetupInfo", accountSetupInfoString);

            return http.GetUrl(url);
        }

        /// <summary>
        /// IncludeFiles is always sent, as "True" or "False". The Ids list is optional.
        /// </summary>
        public static string GetAccountSetupInfo(string userName, string password, Guid resellerId, List<Guid> infoIds, bool includeFiles)
        {
            var urlMethod = "Reseller_GetAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, resellerId: resellerId);
            http.AddPostKey("IncludeFiles", includeFiles.ToString());

            // A null or empty id list sends no Ids parameter at all, rather than an empty one.
            if (infoIds != null && infoIds.Count > 0)
            {
                wwHttpHelper.AddParameterList(http, infoIds, "Ids");
            }

            return http.GetUrl(url);
        }

        public static string GetAccountSetupInfo(string apiKey, Guid resellerId, List<Guid> infoIds, bool includeFiles)
        {
            var urlMethod = "Reseller_GetAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, resellerId: resellerId);
            http.AddPostKey("IncludeFiles", includeFiles.ToString());

            if (infoIds != null && infoIds.Count > 0)
            {
                wwHttpHelper.AddParameterList(http, infoIds, "Ids");
            }

            return http.GetUrl(url);
        }

        /// <summary>
        /// The id list is handed to AddParameterList as it is, with no null or empty check before
        /// it, unlike GetAccountSetupInfo.
        /// </summary>
        public static string DeleteAccountSetupInfo(string userName, string password, Guid resellerId, List<Guid> infoIds)
        {
            var urlMethod = "Reseller_DeleteAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(userName, password, resellerId: resellerId);
            wwHttpHelper.AddParameterList(http, infoIds, "Ids");

            return http.GetUrl(url);
        }

        /// <summary>
        /// The API-key form of DeleteAccountSetupInfo, passing the ids in the same way.
        /// </summary>
        public static string DeleteAccountSetupInfo(string apiKey, Guid resellerId, List<Guid> infoIds)
        {
            var urlMethod = "Reseller_DeleteAccountSetupInfo";
            var url = String.Format(ResellerInterfaceRaw.RestUrlTemplate, urlMethod);
            var http = GetHttp(apiKey, resellerId: resellerId);
            wwHttpHelper.AddParameterList(http, infoIds, "Ids");

            return http.GetUrl(url);
        }
        #endregion
    }

}
