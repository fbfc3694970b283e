/*
 * Starts and polls asynchronous PDF jobs (combining several files, converting one file, splitting
 * one PDF) on a REST service. Each Start method builds an authenticated wwHttp from a username and
 * password or an API key, attaches its file or files, and posts to RestUrlTemplate with the method
 * name filled in. GetStartResponse returns the body together with any numeric SERVER_USED cookie
 * from the reply. The matching Check method posts the work id and can send that number back as a
 * SERVER_USED cookie. HTTP failures come back as an error response string from
 * SetupInterfaceRaw.CreateErrorResponse instead of an exception, and AppType and
 * HttpRequestTimeoutSecs are shared static settings for every request.
 */
using Newtonsoft.Json;
using SuperCommon;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using System;
using System.Collections.Generic;
using System.Net;
using SELVILOR.SDK.Fax;

namespace SELVILOR.SDK.Mgt.Internal
{
    public static class DocumentInterfaceRaw
    {
        /// <summary>
        /// The {0} slot receives the service method name, such as Document_CheckSplitPdf, in every
        /// call.
        /// </summary>
        public static string RestUrlTemplate { get; set; } = "https://docprocessing.example/REST/{0}/json";
        public static AppType AppType { get; set; } = AppType.NotSet;
        public static int HttpRequestTimeoutSecs;
        /// <summary>
        /// Cookie name used in both directions: read from start replies and written onto check
        /// requests.
        /// </summary>
        private const string ServerUsedCookieName = "SERVER_USED";

        /// <summary>
        /// This default of 1100 seconds applies to every request built by GetHttp until a caller
        /// assigns another value.
        /// </summary>
        static DocumentInterfaceRaw() => HttpRequestTimeoutSecs = 1100;

        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false)
        {
            var http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, appType: AppType, httpRequestTimeoutSecs: HttpRequestTimeoutSecs);
            return http;
        }

        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false)
        {
            var http = wwHttpApiHelper.GetHttp(apiKey, productId, cookies, appType: AppType, httpRequestTimeoutSecs: HttpRequestTimeoutSecs);
            return http;
        }

        private static string GetResponseStr(wwHttp http, string url)
        {
            var responseStr = http.GetUrl(url);

            if (http.Error)
                responseStr = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            return responseStr;
        }

        private static StartResponse GetStartResponse(wwHttp http, string url)
        {
            // HandleCookies is switched on before the request so the reply's cookies can be read
            // below.
            http.HandleCookies = true;
            var responseStr = http.GetUrl(url);
            if (http.Error)
                responseStr = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            // Stays null unless the cookie holds a non-negative integer. "7" gives 7, while "-1"
            // or "abc" leave null.
            int? serverUsed = null;
            try
            {
                if (http.WebResponse != null)
                {
                    Cookie serverUsedCookie = http.WebResponse.Cookies[ServerUsedCookieName];
                    if (serverUsedCookie != null && serverUsedCookie.Value != null)
                    {
                        if (int.TryParse(serverUsedCookie.Value, out int result) && result >= 0)
                            serverUsed = result;
                    }
                }
            }
            catch { }
            return new StartResponse() { Body = responseStr, ServerUsed = serverUsed };
        }

        private static string GetCheckResponseStr(wwHttp http, string url, int? serverUsed)
        {
            // With null, no cookie is attached and the request goes out with whatever cookies the
            // fresh wwHttp has.
            if (serverUsed != null)
            {
                http.HandleCookies = true;
                try
                {
                    Uri uri = new Uri(url);
                    var cookie = new Cookie(ServerUsedCookieName, serverUsed.Value.ToString(), "/", uri.Host);
                    // The collection is replaced, so the SERVER_USED cookie is the only cookie set
                    // here. Its path is "/" and its domain is the host of the request URL, so
                    // serverUsed 3 becomes SERVER_USED=3 for that host.
                    http.Cookies = new CookieCollection();
                    http.Cookies.Add(cookie);
                }
                catch {}
            }

            var responseStr = http.GetUrl(url);
            if (http.Error)
                responseStr = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            return responseStr;
        }

        public static StartResponse StartCombineToPdf(string username, string password, List<byte[]> fileContents, List<string> fileNames)
        {
            var method = "Document_StartCombineToPdf";
            var http = GetHttp(username, password);

            // fileNames is read in step with fileContents, so it needs at least as many entries or
            // the index throws. Fields are numbered from 1 ("Files 1", "Files 2", …), and an empty
            // list posts no files.
            for (var i = 0; i < fileContents.Count; i++)
            {
                http.AddPostFile($"Files {i + 1}", fileContents[i], fileNames[i]);
            }

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartCombineToPdf(string apiKey, List<byte[]> fileContents, List<string> fileNames)
        {
            var method = "Document_StartCombineToPdf";
            var http = GetHttp(apiKey);

            for (var i = 0; i < fileContents.Count; i++)
            {
                http.AddPostFile($"Files {i + 1}", fileContents[i], fileNames[i]);
            }

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartCombineToPdf(string username, string password, List<FileItem> files)
        {
            var method = "Document_StartCombineToPdf";
            var http = GetHttp(username, password);

            // Same numbering as the byte-array overloads, with the name and content taken from
            // each FileItem.
            for (var i = 0; i < files.Count; i++)
            {
                var file = files[i];
                http.AddPostFile($"Files {i + 1}", file.FileContents, file.Filename);
            }

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartCombineToPdf(string apiKey, List<FileItem> files)
        {
            var method = "Document_StartCombineToPdf";
            var http = GetHttp(apiKey);

            for (var i = 0; i < files.Count; i++)
            {
                var file = files[i];
                http.AddPostFile($"Files {i + 1}", file.FileContents, file.Filename);
            }

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartConvertToPdf(string username, string password, byte[] fileContent, string fileName)
        {
            var method = "Document_StartConvertToPdf";
            var http = GetHttp(username, password);

            // A single conversion always uses the field "Files 1".
            http.AddPostFile("Files 1", fileContent, fileName);

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartConvertToPdf(string username, string password, FileItem fileItem)
        {
            var method = "Document_StartConvertToPdf";
            var http = GetHttp(username, password);

            http.AddPostFile("Files 1", fileItem.FileContents, fileItem.Filename);

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartConvertToPdf(string apiKey, byte[] fileContent, string fileName)
        {
            var method = "Document_StartConvertToPdf";
            var http = GetHttp(apiKey);

            http.AddPostFile("Files 1", fileContent, fileName);

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartConvertToPdf(string apiKey, FileItem fileItem)
        {
            var method = "Document_StartConvertToPdf";
            var http = GetHttp(apiKey);

            http.AddPostFile("Files 1", fileItem.FileContents, fileItem.Filename);

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartSplitPdf(string username, string password, byte[] fileContent, string fileName,
            List<PdfSplitArgs> splitArgs)
        {
            var method = "Document_StartSplitPdf";
            var http = GetHttp(username, password);

            http.AddPostFile("Files 1", fileContent, fileName);
            // The split instructions are posted as a list under the name PdfSplitArgs, next to the
            // single file.
            wwHttpHelper.AddParameterList(http, splitArgs, "PdfSplitArgs");
            
            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartSplitPdf(string username, string password, FileItem file, List<PdfSplitArgs> splitArgs)
        {
            var method = "Document_StartSplitPdf";
            var http = GetHttp(username, password);

            http.AddPostFile("Files 1", file.FileContents, file.Filename);
            wwHttpHelper.AddParameterList(http, splitArgs, "PdfSplitArgs");
            
            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartSplitPdf(string apiKey, byte[] fileContent, string fileName,
            List<PdfSplitArgs> splitArgs)
        {
            var method = "Document_StartSplitPdf";
            var http = GetHttp(apiKey);

            http.AddPostFile("Files 1", fileContent, fileName);
            wwHttpHelper.AddParameterList(http, splitArgs, "PdfSplitArgs");

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static StartResponse StartSplitPdf(string apiKey, FileItem file, List<PdfSplitArgs> splitArgs)
        {
            var method = "Document_StartSplitPdf";
            var http = GetHttp(apiKey);

            http.AddPostFile("Files 1", file.FileContents, file.Filename);
            wwHttpHelper.AddParameterList(http, splitArgs, "PdfSplitArgs");

            return GetStartResponse(http, string.Format(RestUrlTemplate, method));
        }

        public static string CheckCombineToPdf(string username, string password, Guid workId)
        {
            // Passing null means no SERVER_USED cookie is sent with the check.
            return CheckCombineToPdf(username, password, workId, null);
        }

        public static string CheckCombineToPdf(string username, string password, Guid workId, int? serverUsed)
        {
            var method = "Document_CheckCombineToPdf";
            var http = GetHttp(username, password);

            // The work id from the start reply is posted as the single key Ids0.
            http.AddPostKey("Ids0", workId.ToString());

            return GetCheckResponseStr(http, string.Format(RestUrlTemplate, method), serverUsed);
        }

        public static string CheckCombineToPdf(string apiKey, Guid workId)
        {
            return CheckCombineToPdf(apiKey, workId, null);
        }

        public static string CheckCombineToPdf(string apiKey, Guid workId, int? serverUsed)
        {
            var method = "Document_CheckCombineToPdf";
            var http = GetHttp(apiKey);

            http.AddPostKey("Ids0", workId.ToString());

            return GetCheckResponseStr(http, string.Format(RestUrlTemplate, method), serverUsed);
        }

        public static string CheckConvertToPdf(string username, string password, Guid workId)
        {
            return CheckConvertToPdf(username, password, workId, null);
        }
        
        public static string CheckConvertToPdf(string username, string password, Guid workId, int? serverUsed)
        {
            var method = "Document_CheckConvertToPdf";
            var http = GetHttp(username, password);

            http.AddPostKey("Ids0", workId.ToString());

            return GetCheckResponseStr(http, string.Format(RestUrlTemplate, method), serverUsed);
        }

        public static string CheckConvertToPdf(string apiKey, Guid workId)
        {
            return CheckConvertToPdf(apiKey, workId, null);
        }

        public static string CheckConvertToPdf(string apiKey, Guid workId, int? serverUsed)
        {
            var method = "Document_CheckConvertToPdf";
            var http = GetHttp(apiKey);

            http.AddPostKey("Ids0", workId.ToString());
            
            return GetCheckResponseStr(http, string.Format(RestUrlTemplate, method), serverUsed);
        }

        public static string CheckSplitPdf(string username, string password, Guid workId)
        {
            return CheckSplitPdf(username, password, workId, null);
        }

        public static string CheckSplitPdf(string username, string password, Guid workId, int? serverUsed)
        {
            var method = "Document_CheckSplitPdf";
            var http = GetHttp(username, password);

            http.AddPostKey("Ids0", workId.ToString());

            return GetCheckResponseStr(http, string.Format(RestUrlTemplate, method), serverUsed);
        }

        public static string CheckSplitPdf(string apiKey, Guid workId)
        {
            return CheckSplitPdf(apiKey, workId, null);
        }
        public static string CheckSplitPdf(string apiKey, Guid workId, int? serverUsed)
        {
            var method = "Document_CheckSplitPdf";
            var http = GetHttp(apiKey);

            http.AddPostKey("Ids0", workId.ToString());

            return GetCheckResponseStr(http, string.Format(RestUrlTemplate, method), serverUsed);
        }

        /// <summary>
        /// Result of a start call. Body is the raw reply or the error response string. ServerUsed
        /// is the parsed cookie value, or null, ready to pass to the matching Check overload.
        /// </summary>
        public struct StartResponse
        {
            public string Body;
            public int? ServerUsed;
        }
    }
}
