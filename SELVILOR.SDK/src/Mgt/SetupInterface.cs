/*
 * Wraps SetupInterfaceRaw as a static facade. Each public method passes its arguments to the
 * matching raw call, which returns a JSON string, and then turns that string into a typed
 * ApiResult. The older account and subscription methods deserialize the JSON and copy its fields
 * into a fresh ApiResult, catching nothing. The newer licensing, branding and service methods go
 * through the internal Parse helpers, which turn empty, null or unreadable responses into Success
 * = false with fixed messages. RestUrlTemplate and AppType are read and written directly on
 * SetupInterfaceRaw, so this class keeps no copy of either setting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Mgt
{

    public static class SetupInterface
    {
        /// <summary>
        /// Reads and writes straight through to SetupInterfaceRaw, so a value set here is the same
        /// value SetupInterfaceRaw holds.
        /// </summary>
        public static string RestUrlTemplate
        {
            get { return SetupInterfaceRaw.RestUrlTemplate; }
            set { SetupInterfaceRaw.RestUrlTemplate = value; }
        }
        public static AppType AppType
        {
            get { return SetupInterfaceRaw.AppType; }
            set { SetupInterfaceRaw.AppType = value; }
        }

        static SetupInterface()
        {
        }

        /// <summary>
        /// Callers can list area codes right after the type with this overload. A positional
        /// argument cannot skip the optional count, so in the other overload the first area code
        /// would bind to count and fail to compile. The count is fixed at 5, the same as the other
        /// overload's default.
        /// </summary>
        public static ApiResult<List<string>> SearchInboundNumbers(string type, params string[] areacodes)
        {
            return SearchInboundNumbers(type, 5, areacodes);
        }

        /// <summary>
        /// Nothing here catches exceptions, so anything thrown by the raw call or the deserializer
        /// reaches the caller. The returned object is a new ApiResult holding copied fields, not
        /// the deserialized one.
        /// </summary>
        public static ApiResult<List<string>> SearchInboundNumbers(string type, int count = 5, params string[] areacodes)
        {
            string jsonResult = "";
            jsonResult = SetupInterfaceRaw.SearchInboundNumbers(type, count, areacodes);

            ApiResult<List<string>> apiResult = JSONSerializerHelper.Deserialize<ApiResult<List<string>>>(jsonResult, true);

            ApiResult<List<string>> lpApiResult = new ApiResult<List<string>>();
            // Both branches pass Result through unchanged. The only difference is that success
            // forces ErrorString to an empty string, so callers see a non-null error text then.
            // InfoString is not carried over in either branch.
            if (apiResult.Success)
            {
                lpApiResult.Success = true;
                lpApiResult.ErrorString = "";
                lpApiResult.Result = apiResult.Result;
            }
            else
            {
                lpApiResult.Success = false;
                lpApiResult.ErrorString = apiResult.ErrorString;
                lpApiResult.Result = apiResult.Result;
            }
            return lpApiResult;
        }

        /// <summary>
        /// The server replies with a ProductItem, which is converted to the public Product type
        /// before it is returned.
        /// </summary>
        public static ApiResult<Product> CreateF2EProduct(string username, string password, string phone,
            string signupsource,
            Guid? planid = null)
        {
            string jsonResult = "";
            jsonResult = SetupInterfaceRaw.CreateF2EProduct(username, password, phone, signupsource, planid);

            // The payload is read as ProductItem here, not Product, because the wire shape differs
            // from the returned model; ToProduct bridges the two.
            ApiResult<ProductItem> apiResult = JSONSerializerHelper.Deserialize<ApiResult<ProductItem>>(jsonResult, true);

            ApiResult<Product> lpApiResult = new ApiResult<Product>();
            if (apiResult.Success)
            {
                lpApiResult.Success = true;
                lpApiResult.ErrorString = "";
                // ToProduct is applied in both branches, so a failed call's Result goes through
                // the same conversion as a successful one.
                lpApiResult.Result = apiResult.Result.ToProduct();
            }
            else
            {
                lpApiResult.Success = false;
                lpApiResult.ErrorString = apiResult.ErrorString;
                lpApiResult.Result = apiResult.Result.ToProduct();
            }
            return lpApiResult;
        }

        /// <summary>
        /// Both reason strings default to empty, so a caller can cancel without giving any reason
        /// text.
        /// </summary>
        public static ApiResult<bool> CancelFFSubscription(string username, string password, Guid productId,
            string reasonShort = "", string reasonLong = "")
        {
            string jsonResult = "";
            jsonResult = SetupInterfaceRaw.CancelFFSubscription(username, password, productId, reasonShort,
                reasonLong);

            ApiResult<bool> apiResult = JSONSerializerHelper.Deserialize<ApiResult<bool>>(jsonResult, true);

            ApiResult<bool> lpApiResult = new ApiResult<bool>();
            if (apiResult.Success)
            {
                lpApiResult.Success = true;
                lpApiResult.ErrorString = "";
                lpApiResult.Result = apiResult.Result;
            }
            else
            {
                lpApiResult.Success = false;
                lpApiResult.ErrorString = apiResult.ErrorString;
                lpApiResult.Result = apiResult.Result;
            }
            return lpApiResult;
        }

        /// <summary>
        /// All arguments are forwarded unchanged, including freeTrialDays and forcecardsuccess,
        /// which stay strings and are not validated here. The optional extraParams is passed on as
        /// null when it is omitted.
        /// </summary>
        public static ApiResult<bool> CreateFFAccount(Contact CrmContact, PmtCard PmtCard,
            string username,
            string password,
            string inboundphone,
            string freeTrialDays, string forcecardsuccess,
            string signupsource, string producttype, Dictionary<string, string> extraParams = null)
        {
            string jsonResult = "";
            jsonResult = SetupInterfaceRaw.CreateFFAccount(CrmContact, PmtCard, username, password, inboundphone,
                freeTrialDays, forcecardsuccess, signupsource, producttype, extraParams);

            ApiResult<bool> apiResult = JSONSerializerHelper.Deserialize<ApiResult<bool>>(jsonResult, true);

            ApiResult<bool> lpApiResult = new ApiResult<bool>();
            if (apiResult.Success)
            {
                lpApiResult.Success = true;
                lpApiResult.ErrorString = "";
                lpApiResult.Result = apiResult.Result;
            }
            else
            {
                lpApiResult.Success = false;
                lpApiResult.ErrorString = apiResult.ErrorString;
                lpApiResult.Result = apiResult.Result;
            }
            return lpApiResult;
        }

        /// <summary>
        /// Uses the same copy pattern as the other account calls: ErrorString is cleared on
        /// success, and Result is copied whichever branch runs.
        /// </summary>
        public static ApiResult<bool> DestroyFFAccount(string username, string password)
        {
            string jsonResult = "";
            jsonResult = SetupInterfaceRaw.DestroyFFAccount(username, password);

            ApiResult<bool> apiResult = JSONSerializerHelper.Deserialize<ApiResult<bool>>(jsonResult, true);

            ApiResult<bool> lpApiResult = new ApiResult<bool>();
            if (apiResult.Success)
            {
                lpApiResult.Success = true;
                lpApiResult.ErrorString = "";
                lpApiResult.Result = apiResult.Result;
            }
            else
            {
                lpApiResult.Success = false;
                lpApiResult.ErrorString = apiResult.ErrorString;
                lpApiResult.Result = apiResult.Result;
            }
            return lpApiResult;
        }

        /// <summary>
        /// Takes the same username, password and productId arguments as CancelFFSubscription, and
        /// its result is mapped the same way.
        /// </summary>
        public static ApiResult<bool> ReEnableFFSubscription(string username, string password, Guid productId)
        {
            string jsonResult = "";
            jsonResult = SetupInterfaceRaw.ReEnableFFSubscription(username, password, productId);

            ApiResult<bool> apiResult = JSONSerializerHelper.Deserialize<ApiResult<bool>>(jsonResult, true);

            ApiResult<bool> lpApiResult = new ApiResult<bool>();
            if (apiResult.Success)
            {
                lpApiResult.Success = true;
                lpApiResult.ErrorString = "";
                lpApiResult.Result = apiResult.Result;
            }
            else
            {
                lpApiResult.Success = false;
                lpApiResult.ErrorString = apiResult.ErrorString;
                lpApiResult.Result = apiResult.Result;
            }
            return lpApiResult;
        }

        [Obsolete("Use GetBrandedAppInfo")]
        public static ApiResult<PrireNiaPrinterInfo> GetPrireNiaPrinterInfo(string whiteLabelBrand = "PrireNia")
        {
            // obtain branded app info
            string jsonResult = SetupInterfaceRaw.GetPrireNiaPrinterInfo(whiteLabelBrand);
            // The server sends the app info as a flat list of name/value pairs, not as an object,
            // so each property is looked up by name below.
            ApiResult<List<NameValueItem>> brandedAppInfo = JSONSerializerHelper.Deserialize<ApiResult<List<NameValueItem>>>(jsonResult, true);

            ApiResult<PrireNiaPrinterInfo> result = new ApiResult<PrireNiaPrinterInfo>();
            if (brandedAppInfo.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = new PrireNiaPrinterInfo();
                // Each lookup lowercases both the item name and the property name, so
                // "downloadurl", "DownloadUrl" and "DOWNLOADURL" all fill DownloadUrl. If a name
                // appears more than once, FirstOrDefault takes the first. ValueOrDefault is given
                // the fallback used when no item matches.
                result.Result.WhiteLabelBrand = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.WhiteLabelBrand).ToLower())).ValueOrDefault("PrireNia");
                result.Result.LatestVersion = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.LatestVersion).ToLower())).ValueOrDefault(string.Empty);
                result.Result.DownloadUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.DownloadUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.Install_DownloadUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.Install_DownloadUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.Update_DownloadUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.Update_DownloadUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.SignupUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.SignupUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.HomeUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.HomeUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.AdminUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.AdminUrl).ToLower())).ValueOrDefault(string.Empty);

                //just use whichever is non-empty
                if (string.IsNullOrEmpty(result.Result.DownloadUrl) && !string.IsNullOrEmpty(result.Result.Install_DownloadUrl))
                {
                    result.Result.DownloadUrl = result.Result.Install_DownloadUrl;
                }
                // Order matters. The first check has already copied Install_DownloadUrl into an
                // empty DownloadUrl, so this check fires only when Install_DownloadUrl was the
                // empty one. For example, Install = "x" and Download = "" leaves both "x", and
                // both empty leaves both empty.
                if (string.IsNullOrEmpty(result.Result.Install_DownloadUrl) && !string.IsNullOrEmpty(result.Result.DownloadUrl))
                {
                    result.Result.Install_DownloadUrl = result.Result.DownloadUrl;
                }
            }
            else
            {
                // On failure Result is null, not a half-filled object, and ErrorString carries the
                // server's text.
                result.Success = false;
                result.ErrorString = brandedAppInfo.ErrorString;
                result.Result = null;
            }
            return result;
        }

        /// <summary>
        /// Builds the same mapping as the obsolete printer-info method, from a different raw
        /// endpoint, into a FaxPrinterInfo.
        /// </summary>
        public static ApiResult<FaxPrinterInfo> GetFaxPrinterInfo(string whiteLabelBrand = "PrireNia")
        {
            // obtain branded app info

            string jsonResult = SetupInterfaceRaw.GetFaxPrinterInfo(whiteLabelBrand);
            // The payload is the same flat name/value list as in the printer-info method, so the
            // properties below are filled by case-insensitive name lookup.
            ApiResult<List<NameValueItem>> brandedAppInfo = JSONSerializerHelper.Deserialize<ApiResult<List<NameValueItem>>>(jsonResult, true);

            ApiResult<FaxPrinterInfo> result = new ApiResult<FaxPrinterInfo>();
            if (brandedAppInfo.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = new FaxPrinterInfo();
                // Here the brand falls back to the brand that was requested. The obsolete
                // printer-info method falls back to the fixed "PrireNia" instead.
                result.Result.WhiteLabelBrand = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.WhiteLabelBrand).ToLower())).ValueOrDefault(whiteLabelBrand);
                result.Result.LatestVersion = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.LatestVersion).ToLower())).ValueOrDefault(string.Empty);
                result.Result.DownloadUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.DownloadUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.Install_DownloadUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.Install_DownloadUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.Update_DownloadUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.Update_DownloadUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.SignupUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.SignupUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.HomeUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.HomeUrl).ToLower())).ValueOrDefault(string.Empty);
                result.Result.AdminUrl = (brandedAppInfo.Result.FirstOrDefault(i => i.Name.ToLower() == nameof(result.Result.AdminUrl).ToLower())).ValueOrDefault(string.Empty);

                //just use whichever is non-empty
                if (string.IsNullOrEmpty(result.Result.DownloadUrl) && !string.IsNullOrEmpty(result.Result.Install_DownloadUrl))
                {
                    result.Result.DownloadUrl = result.Result.Install_DownloadUrl;
                }
                // This runs after DownloadUrl may have been filled from Install_DownloadUrl, so
                // when either URL is set, both end up non-empty.
                if (string.IsNullOrEmpty(result.Result.Install_DownloadUrl) && !string.IsNullOrEmpty(result.Result.DownloadUrl))
                {
                    result.Result.Install_DownloadUrl = result.Result.DownloadUrl;
                }


            }
            else
            {
                // A server-side failure gives Result null, and only the server's ErrorString is
                // kept.
                result.Success = false;
                result.ErrorString = brandedAppInfo.ErrorString;
                result.Result = null;
            }
            return result;
        }


        /// <summary>
        /// Method for getting all licensed modules associated with the account
        /// </summary>
        /// <param name="username">The account email.</param>
        /// <param name="password">The account password.</param>
        /// <returns>The result of licensed modules.</returns>
        public static ApiResult<List<HeAppModule>> GetAllLicensedModules(string username, string password)
        {
            // Uses whatever REST URL template the raw layer is set to. The WithRestUrl variant
            // below passes one in explicitly.
            string response = SetupInterfaceRaw.GetAllLicensedModules(username, password);
            return ParseLicensedModulesResponse(response);
        }

        /// <summary>
        /// Method for getting all licensed modules associated with the account using a specific REST URL
        /// </summary>
        /// <param name="username">The account email.</param>
        /// <param name="password">The account password.</param>
        /// <param name="restUrlTemplate">The REST API URL template.</param>
        /// <returns>The result of licensed modules.</returns>
        public static ApiResult<List<HeAppModule>> GetAllLicensedModulesWithRestUrl(string username, string password, string restUrlTemplate)
        {
            string response = SetupInterfaceRaw.GetAllLicensedModulesWithRestUrl(username, password, restUrlTemplate);
            return ParseLicensedModulesResponse(response);
        }

        /// <summary>
        /// Gives three distinct failures a message each: a blank body, a body that deserializes to
        /// null, and a body that throws while being read. A server-reported failure keeps its own
        /// ErrorString and InfoString, but its Result is dropped.
        /// </summary>
        internal static ApiResult<List<HeAppModule>> ParseLicensedModulesResponse(string response)
        {
            // A blank or whitespace-only body is rejected before it reaches the deserializer, so
            // the caller gets a specific message instead of a parse error.
            if (string.IsNullOrWhiteSpace(response))
            {
                return new ApiResult<List<HeAppModule>>
                {
                    Success = false,
                    ErrorString = "License API returned an empty response.",
                    InfoString = "No response body was available.",
                    Result = null
                };
            }

            try
            {
                ApiResult<List<HeAppModule>> apiResult =
                    JSONSerializerHelper.Deserialize<ApiResult<List<HeAppModule>>>(response, true);

                // A body such as the JSON literal null can deserialize without throwing yet give
                // no object. This branch reports that case separately from an exception.
                if (apiResult == null)
                {
                    return new ApiResult<List<HeAppModule>>
                    {
                        Success = false,
                        ErrorString = "License API returned an empty response.",
                        InfoString = "The response could not be converted to a result.",
                        Result = null
                    };
                }

                // A new result is built rather than the deserialized one returned, so that Result
                // can be forced to null whenever Success is false.
                return new ApiResult<List<HeAppModule>>
                {
                    Success = apiResult.Success,
                    ErrorString = apiResult.ErrorString,
                    InfoString = apiResult.InfoString,
                    Result = apiResult.Success ? apiResult.Result : null
                };
            }
            catch (Exception ex)
            {
                // Unlike ParseDirectResponse, this keeps the exception message in ErrorString so
                // the cause can be seen.
                return new ApiResult<List<HeAppModule>>
                {
                    Success = false,
                    ErrorString = "License API response could not be read: " + ex.Message,
                    InfoString = "The response was malformed or incompatible.",
                    Result = null
                };
            }
        }
        /// <summary>
        /// Checks to see if this account has the matching module(s)
        /// </summary>
        /// <param name="username">The account email.</param>
        /// <param name="password">The account password.</param>
        /// <param name="appName">Can be either "AutoRecv" or "AutoSend"</param>
        /// <param name="moduleNames">List of Module names that are pre-determined by the object being given to the user for the specified appName</param>
        /// <returns>The result of the license check.</returns>
        public static ApiResult<Dictionary<string, bool>> LicenseCheck(string username, string password, string appName, List<string> moduleNames)
        {
            // The server's name/value reply is turned into a module-name-to-Boolean map by
            // ParseLicenseCheckResponse.
            string response = SetupInterfaceRaw.LicenseCheck(username, password, appName, moduleNames);
            return ParseLicenseCheckResponse(response);
        }

        /// <summary>
        /// Checks to see if this account has the matching module(s) using a specific REST URL
        /// </summary>
        /// <param name="username">The account email.</param>
        /// <param name="password">The account password.</param>
        /// <param name="appName">Can be either "AutoRecv" or "AutoSend"</param>
        /// <param name="moduleNames">List of Module names that are pre-determined by the object being given to the user for the specified appName</param>
        /// <param name="restUrlTemplate">The REST API URL template.</param>
        /// <returns>The result of the license check.</returns>
        public static ApiResult<Dictionary<string, bool>> LicenseCheckWithRestUrl(string username, string password, string appName, List<string> moduleNames, string restUrlTemplate)
        {
            string response = SetupInterfaceRaw.LicenseCheckWithRestUrl(username, password, appName, moduleNames, restUrlTemplate);
            return ParseLicenseCheckResponse(response);
        }

        /// <summary>
        /// Gets the branded info for the given appname and brand-name
        /// </summary>
        /// <param name="appName">The application-name "Autorecv", "Autosend", etc.</param>
        /// <param name="brandName">The white-label brand name.</param>
        /// <returns>The branded-application information.</returns>
        public static ApiResult<BrandedAppInfo> GetBrandedAppInfo(string appName, string brandName)
        {
            // The raw layer's configured REST template is used here; GetBrandedAppInfoWithRestUrl
            // takes the template or host as an argument instead.
            string jsonResult = SetupInterfaceRaw.GetBrandedAppInfo(appName, brandName);
            return ParseBrandedAppInfoResponse(jsonResult);
        }

        /// <summary>
        /// Gets the branded info for the given appname and brand-name using a specific REST URL or host
        /// </summary>
        /// <param name="appName">The application-name "Autorecv", "Autosend", etc.</param>
        /// <param name="brandName">The white-label brand name.</param>
        /// <param name="restUrlTemplate">The REST API URL template or host name.</param>
        /// <returns>The branded-application information.</returns>
        public static ApiResult<BrandedAppInfo> GetBrandedAppInfoWithRestUrl(string appName, string brandName, string restUrlTemplate)
        {
            string jsonResult = SetupInterfaceRaw.GetBrandedAppInfoWithRestUrl(appName, brandName, restUrlTemplate);
            return ParseBrandedAppInfoResponse(jsonResult);
        }

        /// <summary>
        /// The deserialized ApiResult is returned as it is, so on a server-reported failure Result
        /// still holds whatever the server sent. An unreadable body becomes a generic parse
        /// failure.
        /// </summary>
        public static ApiResult<OrchestrateVersionCompatibilityMatrixContainer> GetVersionCompatibilityInfo(
            string username,
            string password,
            string dbVersion)
        {
            string jsonResult = SetupInterfaceRaw.GetVersionCompatibilityInfo(username, password, dbVersion);
            return ParseDirectResponse<OrchestrateVersionCompatibilityMatrixContainer>(jsonResult);
        }

        /// <summary>
        /// Success and Result come straight from the server's reply; only an unreadable body is
        /// replaced by the generic failure.
        /// </summary>
        public static ApiResult<bool> SendServiceStatusAlert(
            string username,
            string password,
            OrchestrateServiceStatusAlert status)
        {
            string jsonResult = SetupInterfaceRaw.SendServiceStatusAlert(username, password, status);
            return ParseDirectResponse<bool>(jsonResult);
        }

        /// <summary>
        /// The server returns the next run interval as a string, which
        /// ParseSendServiceMetricsResponse turns into a TimeSpan when it can.
        /// </summary>
        public static ApiResult<TimeSpan?> SendServiceMetrics(
            string username,
            string password,
            OrchestrateMetrics metrics)
        {
            string jsonResult = SetupInterfaceRaw.SendServiceMetrics(username, password, metrics);
            return ParseSendServiceMetricsResponse(jsonResult);
        }

        /// <summary>
        /// Parsed the same way as SendServiceStatusAlert: the server's ApiResult of bool is
        /// returned directly.
        /// </summary>
        public static ApiResult<bool> SendActiveServices(
            string username,
            string password,
            OrchestrateServices activeServices)
        {
            string jsonResult = SetupInterfaceRaw.SendActiveServices(username, password, activeServices);
            return ParseDirectResponse<bool>(jsonResult);
        }

        /// <summary>
        /// Hands back the deserialized object itself, so a server-reported failure reaches the
        /// caller with its own ErrorString, InfoString and Result. Every exception, including those
        /// from the deserializer, is swallowed and its message dropped in favour of one fixed error
        /// text.
        /// </summary>
        internal static ApiResult<T> ParseDirectResponse<T>(string response)
        {
            try
            {
                ApiResult<T> apiResult = JSONSerializerHelper.Deserialize<ApiResult<T>>(response, true);
                if (apiResult == null)
                {
                    // A null result is thrown inside the try so that it takes the same failure
                    // path as a malformed body.
                    throw new InvalidOperationException("The response was empty.");
                }

                return apiResult;
            }
            catch (Exception)
            {
                return new ApiResult<T>
                {
                    Success = false,
                    ErrorString = "Unable to parse the Setup API response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = default(T)
                };
            }
        }

        /// <summary>
        /// Turns a list of name/value pairs into a map from module name to licensed flag. For
        /// example, [{Fax, "True"}, {Ocr, "false"}] gives {Fax: true, Ocr: false}. Any bad item
        /// fails the whole response rather than being skipped.
        /// </summary>
        internal static ApiResult<Dictionary<string, bool>> ParseLicenseCheckResponse(string response)
        {
            ApiResult<List<NameValueItem>> apiResult = ParseDirectResponse<List<NameValueItem>>(response);
            // When parsing already failed, its error text is passed on unchanged and no dictionary
            // is built.
            if (!apiResult.Success)
            {
                return new ApiResult<Dictionary<string, bool>>
                {
                    Success = false,
                    ErrorString = apiResult.ErrorString,
                    InfoString = apiResult.InfoString,
                    Result = null
                };
            }

            try
            {
                Dictionary<string, bool> moduleStatus = new Dictionary<string, bool>();
                // A null Result list makes this foreach throw, which the catch below turns into
                // the mapping failure.
                foreach (NameValueItem item in apiResult.Result)
                {
                    bool value;
                    // bool.TryParse ignores case and trims surrounding whitespace, so "True",
                    // "false" and " TRUE " are accepted, but "1" or "yes" fail the whole check.
                    if (!bool.TryParse(item.Value, out value))
                    {
                        throw new FormatException("A module value was not Boolean.");
                    }

                    // Add throws on a repeated name or a null name, and either one fails the
                    // mapping. Keys use the default case-sensitive comparison, so "Fax" and "fax"
                    // are kept as two separate entries.
                    moduleStatus.Add(item.Name, value);
                }

                return new ApiResult<Dictionary<string, bool>>
                {
                    Success = true,
                    ErrorString = string.Empty,
                    InfoString = apiResult.InfoString,
                    Result = moduleStatus
                };
            }
            catch (Exception)
            {
                return new ApiResult<Dictionary<string, bool>>
                {
                    Success = false,
                    ErrorString = "Unable to map the LicenseCheck response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = null
                };
            }
        }

        /// <summary>
        /// The typed object is built from the name/value list by the BrandedAppInfo constructor.
        /// Anything that constructor throws is reported as a mapping failure, not as a parse
        /// failure.
        /// </summary>
        internal static ApiResult<BrandedAppInfo> ParseBrandedAppInfoResponse(string response)
        {
            ApiResult<List<NameValueItem>> apiResult = ParseDirectResponse<List<NameValueItem>>(response);
            // A parse or server failure is passed on with its own error and info text, and Result
            // is null.
            if (!apiResult.Success)
            {
                return new ApiResult<BrandedAppInfo>
                {
                    Success = false,
                    ErrorString = apiResult.ErrorString,
                    InfoString = apiResult.InfoString,
                    Result = null
                };
            }

            try
            {
                return new ApiResult<BrandedAppInfo>
                {
                    Success = true,
                    ErrorString = string.Empty,
                    InfoString = apiResult.InfoString,
                    Result = new BrandedAppInfo(apiResult.Result)
                };
            }
            catch (Exception)
            {
                return new ApiResult<BrandedAppInfo>
                {
                    Success = false,
                    ErrorString = "Unable to map the branded-application response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = null
                };
            }
        }

        /// <summary>
        /// A successful call does not guarantee a value. An empty or unparseable interval string
        /// still gives Success = true with a null Result. A server or parse failure gives Success =
        /// false with the error passed through.
        /// </summary>
        internal static ApiResult<TimeSpan?> ParseSendServiceMetricsResponse(string response)
        {
            ApiResult<string> apiResult = ParseDirectResponse<string>(response);
            if (!apiResult.Success)
            {
                return new ApiResult<TimeSpan?>
                {
                    Success = false,
                    ErrorString = apiResult.ErrorString,
                    InfoString = apiResult.InfoString,
                    Result = null
                };
            }

            TimeSpan parsed;
            TimeSpan? nextRun = null;
            // The invariant culture makes the parse independent of the machine's locale.
            // "00:15:00" gives 15 minutes, "1.02:00:00" gives 1 day 2 hours, a bare "15" is read
            // as 15 days, and "soon" leaves nextRun null.
            if (!string.IsNullOrWhiteSpace(apiResult.Result)
                && TimeSpan.TryParse(apiResult.Result, CultureInfo.InvariantCulture, out parsed))
            {
                nextRun = parsed;
            }

            return new ApiResult<TimeSpan?>
            {
                Success = true,
                ErrorString = string.Empty,
                InfoString = apiResult.InfoString,
                Result = nextRun
            };
        }
    }
}
