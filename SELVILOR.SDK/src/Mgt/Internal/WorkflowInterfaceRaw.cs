/*
 * Sends fax workflow requests to a REST service and returns each raw response string. Each public
 * method builds an authenticated wwHttp, adds its form fields, formats RestUrlTemplate with its
 * service method name and posts through GetResponseStr. That helper replaces the body with
 * SetupInterfaceRaw's error response when the HTTP call fails. No cookies are handled here.
 */
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Models;
using System;
using System.Collections.Generic;
using SuperCommon;
using SELVILOR.SDK.Fax;

namespace SELVILOR.SDK.Mgt.Internal
{
    public static class WorkflowInterfaceRaw
    {
        /// <summary>
        /// Has no initializer, so it is null until assigned, and string.Format throws on a null
        /// format. It must be set before any method is called.
        /// </summary>
        public static string RestUrlTemplate { get; set; }
        public static AppType AppType { get; set; } = AppType.NotSet;
        public static int HttpRequestTimeoutSecs;

        static WorkflowInterfaceRaw() => HttpRequestTimeoutSecs = 1100;

        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false)
        {
            var http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, appType: AppType, httpRequestTimeoutSecs: HttpRequestTimeoutSecs);
            return http;
        }

        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false)
        {
            var http = wwHttpApiHelper.GetHttp(apiKey, productId, cookies, appType: ReportInterfaceRaw.AppType, httpRequestTimeoutSecs: ReportInterfaceRaw.HttpRequestTimeoutSecs);
            return http;
        }

        private static string GetResponseStr(wwHttp http, string url)
        {
            var responseStr = http.GetUrl(url);

            if (http.Error)
                responseStr = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            return responseStr;
        }

        /// <summary>
        /// Only the two download methods pass productId to GetHttp. format defaults to "pdf" and is
        /// posted as Format, and the items go as a list under FaxIds.
        /// </summary>
        public static string GetFaxDownloadUrls(string username, string password, Guid productId, List<FaxIdItem> items, string format = "pdf" )
        {
            var method = "Workflow_GetFaxDownloadUrls";
            var http = GetHttp(username, password, productId);
            http.AddPostKey("Format", format);
            wwHttpHelper.AddParameterList(http, items, "FaxIds");

            return GetResponseStr(http, string.Format(RestUrlTemplate, method));
        }
        
        public static string GetFaxDownloadTokens(string username, string password, Guid productId, List<FaxIdItem> items, string format = "pdf" )
        {
            var method = "Workflow_GetFaxDownloadTokens";
            var http = GetHttp(username, password, productId);
            http.AddPostKey("Format", format);
            wwHttpHelper.AddParameterList(http, items, "FaxIds");

            return GetResponseStr(http, string.Format(RestUrlTemplate, method));
        }

        public static string GetProductWorkflow(string username, string password)
        {
            var method = "Workflow_GetProductWorkflow";
            var http = GetHttp(username, password);

            return GetResponseStr(http, string.Format(RestUrlTemplate, method));
        }

        public static string GetWorkflowState(string username, string password, List<IFaxId> faxIds)
        {
            var method = "Workflow_GetWorkflowState";
            var http = GetHttp(username, password);
            // The IFaxId values are converted with FaxDesc.ToFaxIdItemList so they use the same
            // FaxIds list encoding as the other methods.
            wwHttpHelper.AddParameterList(http, FaxDesc.ToFaxIdItemList(faxIds), "FaxIds");

            return GetResponseStr(http, string.Format(RestUrlTemplate, method));
        }

        public static string SendFaxClassificationError(string username, string password, FaxIdItem item, string emailAddress)
        {
            var method = "Workflow_SendClassificationError";
            var http = GetHttp(username, password);
            http.AddPostKey("FeedbackEmail", emailAddress);
            // The single item is wrapped in a one-element list so it is posted in the same FaxIds
            // list form.
            wwHttpHelper.AddParameterList(http, new List<FaxIdItem>() { item }, "FaxIds");

            return GetResponseStr(http, string.Format(RestUrlTemplate, method));
        }
    }
}
