using System;
using System.Collections.Generic;
using SuperCommon;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Mgt.Helpers;

namespace SELVILOR.SDK.Mgt.Internal
{
    /// <summary>
    /// Every method builds its URL by substituting its own method name into RestUrlTemplate, so the
    /// template must be set before any call and must contain a {0} placeholder. If the template is
    /// null, string.Format throws an ArgumentNullException, and a malformed template throws a
    /// FormatException.
    /// </summary>
    public static class ReportInterfaceRaw
    {
        /// <summary>
        /// The URL template for the REST webservice.
        /// </summary>
        public static string RestUrlTemplate { get; set; }

        /// <summary>
        /// Specifies the type of external application the SDK objects are being used by.
        /// </summary>
        public static AppType AppType { get; set; } = default(AppType);

        /// <summary>
        /// The number of seconds the internal HTTP request will stay alive before a timeout exception occurs. The default value is 1100 seconds;
        /// </summary>
        public static int HttpRequestTimeoutSecs;

        /// <summary>
        /// Sets the default timeout of 1100 seconds. GetHttp reads the field on every call, so a
        /// later change applies only to requests created after it.
        /// </summary>
        static ReportInterfaceRaw()
        {
            HttpRequestTimeoutSecs = 1100;
        }

        /// <summary>
        /// Username/password connection. Scope identifiers are passed on by position (productId,
        /// cookies, accountId, resellerId), so callers use positional nulls and false to leave a
        /// scope unset.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false, Guid? accountId = null, Guid? resellerId = null)
        {
            var http = SELVILOR.SDK.Fax.wwHttpApiHelper.GetHttp(username, password, productId, cookies, accountId, resellerId, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// Connection that authenticates with an API key instead of a username and password.
        /// </summary>
        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false, Guid? accountId = null, Guid? resellerId = null)
        {
            var http = SELVILOR.SDK.Fax.wwHttpApiHelper.GetHttp(apiKey, productId, cookies, accountId, null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetF2EPeriodicDetailReport() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetF2EPeriodicDetailReport(string username, string password, Guid productId, DateTime startDateUTC, DateTime endDateUTC)
        {
            var method = "Report_GetF2EPeriodicDetailReport";
            // The web service method name becomes {0} in the template, for example
            // "Report_GetF2EPeriodicDetailReport".
            var url = string.Format(RestUrlTemplate, method);
            // Scoped to the product only. The account and reseller scopes stay unset.
            var http = GetHttp(username, password, productId);
            // Both dates are formatted with ToApiString. Callers are expected to pass UTC values,
            // as the parameter names say.
            http.AddPostKey("StartDate", startDateUTC.ToApiString());
            http.AddPostKey("EndDate", endDateUTC.ToApiString());
            // Returns the raw response body as-is. No parsing or result checking happens here.
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetResellerPlanCatalogueWithTokenMatrixPdf() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetResellerPlanCatalogueWithTokenMatrixPdf(string username, string password, Guid resellerId)
        {
            var method = "Report_GetResellerPlanCatalogueWithTokenMatrixPdf";
            var url = string.Format(RestUrlTemplate, method);
            // Scoped to the reseller only. The positional nulls keep the product and account
            // scopes unset.
            var http = GetHttp(username, password, null, false, null, resellerId);
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetResellerTokenMatrixPdf() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetResellerTokenMatrixPdf(string username, string password, Guid resellerId)
        {
            var method = "Report_GetResellerTokenMatrixPdf";
            var url = string.Format(RestUrlTemplate, method);
            var http = GetHttp(username, password, null, false, null, resellerId);
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetResellerPlanCataloguePdf() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetResellerPlanCataloguePdf(string username, string password, Guid resellerId, bool creditMode, string planName = "")
        {
            var method = "Report_GetResellerPlanCataloguePdf";
            var url = string.Format(RestUrlTemplate, method);
            var http = GetHttp(username, password, null, false, null, resellerId);
            // CreditMode is always sent, using bool.ToString, so the value is "True" or "False".
            var parms = new List<NameValueItem>
            {
                new NameValueItem { Name = "CreditMode", Value = creditMode.ToString() },
            };
            // PlanName is left out entirely when it is null or empty, so the default "" and a null
            // produce the same request.
            if (!String.IsNullOrEmpty(planName))
            {
                parms.Add(new NameValueItem { Name = "PlanName", Value = planName });
            }
            // CreditMode and the optional PlanName travel together as one parameter list named
            // "MethodParams", not as separate post keys.
            http.AddParameterList(parms, "MethodParams");
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetF2EPeriodicExceptionReport() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetF2EPeriodicExceptionReport(string username, string password, Guid productId, DateTime startDateUTC, DateTime endDateUTC)
        {
            var method = "Report_GetF2EPeriodicExceptionReport";
            var url = string.Format(RestUrlTemplate, method);
            var http = GetHttp(username, password, productId);
            // Same date handling as the periodic detail report. Only the method name differs.
            http.AddPostKey("StartDate", startDateUTC.ToApiString());
            http.AddPostKey("EndDate", endDateUTC.ToApiString());
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetF2EUserMfaReport() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetF2EUserMfaReport(string username, string password)
        {
            var method = "Report_GetF2EUserMfaReport";
            var url = string.Format(RestUrlTemplate, method);
            // No product, account or reseller scope is set, unlike the overload that takes an
            // accountId.
            var http = GetHttp(username, password);
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetF2EUserMfaReport() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetF2EUserMfaReport(string username, string password, Guid accountId)
        {
            var method = "Report_GetF2EUserMfaReport";
            var url = string.Format(RestUrlTemplate, method);
            // Scoped to the given account. The method name is the same as in the unscoped
            // overload.
            var http = GetHttp(username, password, null, false, accountId);
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetReport() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetReport(string username, string password, string reportType, Dictionary<string, string> reportParameters)
        {
            var method = "Report_GetReport";
            var url = string.Format(RestUrlTemplate, method);
            var http = GetHttp(username, password);
            // The caller's dictionary entries are converted first and ReportType is appended after
            // them. A caller key named "ReportType" therefore stays in the list alongside the
            // appended one.
            var parms = reportParameters.ToNameValueItems();
            parms.Add(new NameValueItem("ReportType", reportType));
            // Unlike the date reports, report parameters go in the "MethodParams" list rather than
            // as individual post keys.
            http.AddParameterList(parms, "MethodParams");
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetAccountDashboard() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetAccountDashboard(string username, string password, Guid accountId)
        {
            var method = "Report_GetAccountDashboard";
            var url = string.Format(RestUrlTemplate, method);
            // Scoped to the given account only.
            var http = GetHttp(username, password, null, false, accountId);
            return http.GetUrl(url);
        }

        /// <summary>
        /// This is the REST API equivalent to 
        /// the REST.Report.GetResellerDashboard() method.
        ///
        /// This is the RAW REST interface. It returns the JSON response from the Web service while the non-Raw REST classes 
        /// parse the Http result into the appropriate .NET result object that you can access through its properties:
        ///
        /// <seealso cref="SELVILOR.SDK.Models.Internal.RestResultBase" /> - Base class that all REST Result classes implement
        /// </summary>
        public static string GetResellerDashboard(string username, string password, Guid resellerId)
        {
            var method = "Report_GetResellerDashboard";
            var url = string.Format(RestUrlTemplate, method);
            // Scoped to the given reseller only.
            var http = GetHttp(username, password, null, false, null, resellerId);
            return http.GetUrl(url);
        }
    }
}
