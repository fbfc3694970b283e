/*
 * Builds form-posted requests for a set of fax methods on a REST service and returns the raw
 * response text. Each public method starts from GetHttp, which sets multipart mode, the timeout
 * and the credential keys. It then adds its own optional filters, passes a MethodParams list to
 * wwHttpHelper, and formats RestUrlTemplate with the method name to get the URL. GetResponseStr
 * sends the request, and when wwHttp reports an error it returns an error response from
 * SetupInterfaceRaw in place of the result. RestUrlTemplate has to be set before any call.
 */
using System.Collections.Generic;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;
using System;

namespace SELVILOR.SDK.Mgt.Internal
{
    public static class InternalFaxInterfaceRaw
    {
        /// <summary>
        /// Composite format string that gets the method name as argument 0, e.g. a template ending
        /// in /{0} ends the URL in /Fax_GetFaxesByStatus. A null value makes string.Format throw.
        /// </summary>
        public static string RestUrlTemplate { get; set; }

        public static string AppSource { get; set; }

        /// <summary>
        /// Copied into wwHttp.Timeout each time GetHttp builds a request, so a change only affects
        /// requests built afterwards.
        /// </summary>
        public static int HttpRequestTimeoutSecs = 1100;

        /// <summary>
        /// A null username or password is left out of the form instead of being sent empty. Cookies
        /// is always sent as True or False, and ProductId is sent only when a value is given.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false)
        {
            var http = new wwHttp();
            http.PostMode = wwHttp.PostModes.MultiPartForm;
            http.Timeout = HttpRequestTimeoutSecs;

            if (username != null)
            {
                http.AddPostKey("Username", username);
            }
            if (password != null)
            {
                http.AddPostKey("Password", password);
            }

            http.AddPostKey("Cookies", cookies.ToString());

            if (productId != null)
            {
                http.AddPostKey("ProductId", productId.Value.ToString());
            }
            return http;
        }

        private static string GetResponseStr(wwHttp http, string url)
        {
            string sResult = http.GetUrl(url);
            // On error the body from GetUrl is discarded, so callers always get a string and have
            // to look inside it to tell success from failure.
            if (http.Error)
            {
                sResult = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            }
            return sResult;
        }

        public static string GetProductsByStatus(
            string username, string password, string applicationType, string applicationState,
            DateTime? startDateUtc, DateTime? endDateUtc, Direction? direction, bool getProductsWithAvailableFaxFile)
        {
            var methodName = "Fax_GetProductsByStatus";
            // No product id is passed, so ProductId is absent from this request. Dates and
            // direction are posted only when given, as in the other query methods.
            var http = GetHttp(username, password);
            if (startDateUtc != null)
            {
                http.AddPostKey("StartDate", startDateUtc.Value.ToApiString());
            }
            if (endDateUtc != null)
            {
                http.AddPostKey("EndDate", endDateUtc.Value.ToApiString());
            }
            if (direction != null)
            {
                // On the nullable enum, ToString gives the member name, e.g. a Direction value
                // posts its name.
                http.AddPostKey("FaxDirection", direction.ToString());
            }

            // A null applicationType or applicationState throws on ToString before any request is
            // sent.
            var values = new List<NameValueItem>
            {
                new NameValueItem {Name = "ApplicationType", Value = applicationType.ToString()},
                new NameValueItem {Name = "ApplicationState", Value = applicationState.ToString()},
                new NameValueItem {Name = "OnlyShowAvailableFaxFile", Value = getProductsWithAvailableFaxFile.ToString()}
            };

            // These items go under the MethodParams key. Filters added earlier with AddPostKey
            // stay separate top-level form keys.
            wwHttpHelper.AddParameterList(http, values, "MethodParams");

            var output = GetResponseStr(http, string.Format(RestUrlTemplate, methodName));

            return output;
        }

        public static string GetFaxesByStatus(
            string username, string password, Guid productId, string applicationType, string applicationState,
            DateTime? startDateUtc, DateTime? endDateUtc, Direction? direction, int count, bool getFaxesWithAvailableFaxFile)
        {
            var methodName = "Fax_GetFaxesByStatus";
            // The non-nullable productId converts to Guid?, so ProductId is always posted here,
            // which scopes the query to one product.
            var http = GetHttp(username, password, productId);

            if (startDateUtc != null)
            {
                http.AddPostKey("StartDate", startDateUtc.Value.ToApiString());
            }
            if (endDateUtc != null)
            {
                http.AddPostKey("EndDate", endDateUtc.Value.ToApiString());
            }
            if (direction != null)
            {
                http.AddPostKey("FaxDirection", direction.ToString());
            }

            var values = new List<NameValueItem>
            {
                new NameValueItem {Name = "ApplicationType", Value = applicationType.ToString()},
                new NameValueItem {Name = "ApplicationState", Value = applicationState.ToString()},
                new NameValueItem {Name = "Count", Value = count.ToString()},
                new NameValueItem {Name = "OnlyShowAvailableFaxFile", Value = getFaxesWithAvailableFaxFile.ToString()}
            };

            wwHttpHelper.AddParameterList(http, values, "MethodParams");

            var output = GetResponseStr(http, string.Format(RestUrlTemplate, methodName));

            return output;
        }

        public static string GetFaxApplicationState(string username, string password, Guid faxId, ApplicationName applicationType)
        {
            var methodName = "Fax_GetFaxApplicationState";
            var http = GetHttp(username, password);

            // Here applicationType is an ApplicationName enum, so ToString sends the member name.
            // The other methods take it as a string.
            var values = new List<NameValueItem>
            {
                new NameValueItem {Name = "ApplicationType", Value = applicationType.ToString()}
            };

            wwHttpHelper.AddParameterList(http, values, "MethodParams");
            // The single faxId is wrapped in a one-item list under Ids, the same shape
            // SetFaxApplicationState sends.
            wwHttpHelper.AddParameterList(http, new List<Guid> { faxId }, "Ids");

            var output = GetResponseStr(http, string.Format(RestUrlTemplate, methodName));

            return output;
        }

        public static string SetFaxApplicationState(string username, string password, Guid faxId, string applicationType, string applicationState)
        {
            var methodName = "Fax_SetFaxApplicationState";
            var http = GetHttp(username, password);

            var values = new List<NameValueItem>
            {
                new NameValueItem {Name = "ApplicationType", Value = applicationType.ToString()},
                new NameValueItem {Name = "ApplicationState", Value = applicationState.ToString()}
            };

            wwHttpHelper.AddParameterList(http, values, "MethodParams");
            // This method writes state instead of reading it. The target state travels in
            // MethodParams, and the fax id travels in Ids.
            wwHttpHelper.AddParameterList(http, new List<Guid> { faxId }, "Ids");

            var output = GetResponseStr(http, string.Format(RestUrlTemplate, methodName));

            return output;
        }

        public static string GetFaxStateCount(
            string username, string password, string applicationType, string applicationState, Direction direction,
            Guid? productId, DateTime? startDateUtc, DateTime? endDateUtc, bool countFaxesWithAvailableFaxFile)
        {
            var methodName = "Fax_GetFaxStateCount";
            // The product filter is optional here. When productId is null, GetHttp leaves the
            // ProductId key out.
            var http = GetHttp(username, password, productId);

            if (startDateUtc != null)
            {
                http.AddPostKey("StartDate", startDateUtc.Value.ToApiString());
            }
            if (endDateUtc != null)
            {
                http.AddPostKey("EndDate", endDateUtc.Value.ToApiString());
            }

            // Direction is not nullable in this method, so FaxDirection is always posted, unlike
            // in the two listing methods.
            http.AddPostKey("FaxDirection", direction.ToString());

           
            var values = new List<NameValueItem>
            {
                new NameValueItem {Name = "ApplicationType", Value = applicationType.ToString()},
                new NameValueItem {Name = "ApplicationState", Value = applicationState.ToString()},
                new NameValueItem {Name = "OnlyShowAvailableFaxFile", Value = countFaxesWithAvailableFaxFile.ToString()}
            };

            wwHttpHelper.AddParameterList(http, values, "MethodParams");

            var output = GetResponseStr(http, string.Format(RestUrlTemplate, methodName));

            return output;
        }
    }

}
