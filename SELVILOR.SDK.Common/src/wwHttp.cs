using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace SELVILOR.SDK.Common
{
    /// <summary>
    /// HTTP client for the service's REST calls: posts the added keys and files as a
    /// multipart/form-data form and returns the reply body. A transport failure does not throw;
    /// it sets Error and ErrorMsg and GetUrl returns null.
    /// </summary>
    public class wwHttp
    {
        public static class PostModes
        {
            public const int MultiPartForm = 2;
        }

        private readonly List<KeyValuePair<string, string>> postKeys = new List<KeyValuePair<string, string>>();
        private readonly List<Tuple<string, byte[], string>> postFiles = new List<Tuple<string, byte[], string>>();

        /// <summary>
        /// Only the multipart form (2) is implemented; it is what every caller sets.
        /// </summary>
        public int PostMode { get; set; } = PostModes.MultiPartForm;

        /// <summary>
        /// Request timeout in seconds.
        /// </summary>
        public int Timeout { get; set; } = 30;

        /// <summary>
        /// When on, Cookies are sent with the request and replaced by the reply's cookies.
        /// </summary>
        public bool HandleCookies { get; set; }
        public CookieCollection Cookies { get; set; }
        public HttpWebResponse WebResponse { get; private set; }

        public bool Error { get; private set; }
        public string ErrorMsg { get; private set; }

        public void AddPostKey(string key, string value)
        {
            postKeys.Add(new KeyValuePair<string, string>(key, value));
        }

        public void AddPostFile(string key, byte[] contents, string fileName)
        {
            postFiles.Add(Tuple.Create(key, contents, fileName));
        }

        public string GetUrl(string url)
        {
            Error = false;
            ErrorMsg = null;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.Timeout = request.ReadWriteTimeout = Timeout * 1000;
                if (HandleCookies)
                {
                    request.CookieContainer = new CookieContainer();
                    if (Cookies != null)
                        request.CookieContainer.Add(Cookies);
                }

                var boundary = "----wwHttp" + Guid.NewGuid().ToString("N");
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                var body = new MemoryStream();
                foreach (var k in postKeys)
                    Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + k.Key + "\"\r\n\r\n" + k.Value + "\r\n");
                foreach (var f in postFiles)
                {
                    Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3
                        + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    body.Write(f.Item2, 0, f.Item2.Length);
                    Write(body, "\r\n");
                }
                Write(body, "--" + boundary + "--\r\n");
                request.ContentLength = body.Length;
                using (var s = request.GetRequestStream())
                    body.WriteTo(s);

                WebResponse = (HttpWebResponse)request.GetResponse();
                if (HandleCookies)
                    Cookies = WebResponse.Cookies;
                using (var reader = new StreamReader(WebResponse.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                Error = true;
                ErrorMsg = ex.Message;
                return null;
            }
        }

        private static void Write(Stream s, string text)
        {
            var b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }
}
