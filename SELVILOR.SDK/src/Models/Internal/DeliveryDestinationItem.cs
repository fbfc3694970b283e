using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace SELVILOR.SDK.Models.Internal
{

    #region little utility base-classes




    /// <summary>
    /// Common fields for the typed delivery destinations. Each subclass constructor sets
    /// DeliveryType to match its own kind.
    /// </summary>
    [Serializable]
    public class BaseDeliveryDestinationItem
    {
        public Guid Id;
        public DeliveryMethodType DeliveryType;
        public DeliveryType DeliveryContentType;

        public BaseDeliveryDestinationItem()
        {

        }
    }


    #endregion


    [Serializable]
    public class BoxDeliveryDestinationItem : BaseDeliveryDestinationItem
    {
        public string BoxFolderId;
        public string FileName_TemplateOnly;
        public string FileName_Final;

        public BoxDeliveryDestinationItem()
        {
            this.DeliveryType = DeliveryMethodType.Http_BoxUpload_;
        }

    }




    /// <summary>
    /// Untyped form of a destination. Type names are strings and the settings are name/value
    /// arguments.
    /// </summary>
    [Serializable]
    public class DeliveryDestinationItem
    {
        public Guid Id;
        public string DeliveryType;
        public string DeliveryContentType;

        public List<NameValueItem> Arguments;

        public DeliveryDestinationItem()
        {

        }
    }



    [Serializable]
    public class EmailDeliveryDestinationItem : BaseDeliveryDestinationItem
    {
        public List<string> To;
        public List<string> Cc;
        public List<string> Bcc;
        public string FileName_TemplateOnly;
        public string FileName_NoExt;
        public bool UseSSOLink;

        public EmailDeliveryDestinationItem()
        {
            this.DeliveryType = DeliveryMethodType.Email_Default_;
        }

    }




    [Serializable]
    public class FtpDeliveryDestinationItem : BaseDeliveryDestinationItem
    {
        public string ServerName;
        public int Port;
        public string UserName;
        public string Password;
        public string SubFolder;
        public string InternalPath;
        public string FileName_TemplateOnly;
        public string FileName_NoExt;

        public FtpDeliveryDestinationItem()
        {
            this.DeliveryType = DeliveryMethodType.Ftp_External_;
        }

    }


    [Serializable]
    public class HttpDeliveryDestinationItem : BaseDeliveryDestinationItem
    {
        public string Url;
        public string FileName_TemplateOnly;
        public string FileName_NoExt;
        public HttpMethod Method;

        public HttpDeliveryDestinationItem()
        {
            this.DeliveryType = DeliveryMethodType.Http_WebHook_;
        }


        /// <summary>
        /// Get the BASE url without Post/Get decorators and querystring parameters
        /// </summary>
        /// <returns></returns>
        public string ToUrlString()
        {
            string ret = this.Url;
            if (this.Method == HttpMethod.POST)
            {
                // The test is greater than zero, so a "?" at index 0 is left in place.
                if (this.Url.IndexOf("?") > 0)
                {
                    ret = this.Url.Substring(0, this.Url.IndexOf("?"));
                }
            }
            return ret;
        }

        /// <summary>
        /// The "[post]"/"[get]" format: the method, then the Url. Setting the property parses it.
        /// </summary>
        public string SerializedString
        {
            get { return (this.Method == HttpMethod.POST ? "[post]" : "[get]") + this.Url; }
            set { UpdateInstance(this, value); }
        }

        public static HttpDeliveryDestinationItem Parse(string serializedString)
        {
            HttpDeliveryDestinationItem ret = new HttpDeliveryDestinationItem();
            UpdateInstance(ret, serializedString);
            return ret;
        }
        private static void UpdateInstance(HttpDeliveryDestinationItem inst, string serializedString)
        {
            try
            {
                string s = serializedString.ToLower();
                bool isPost = s.StartsWith("[post]");
                if (isPost)
                {
                    inst.Method = HttpMethod.POST;
                }
                else
                {
                    inst.Method = HttpMethod.GET;
                }

                string raw = serializedString;
                raw = Replace(raw, "[post]", "", StringComparison.CurrentCultureIgnoreCase);
                raw = Replace(raw, "[get]", "", StringComparison.CurrentCultureIgnoreCase);

                // validate that this is an url
                Uri u = new Uri(raw);

                inst.Url = raw;
            }
            catch (Exception x)
            {
                throw new Exception("Error Parsing the destination string. " + x.Message, x);
            }
        }
        /// <summary>
        /// Case-aware replacement that string.Replace does not offer on this framework. Null and
        /// empty inputs are handled as described below.
        /// </summary>
        private static string Replace(string s, string oldValue, string newValue, StringComparison comparisonType)
        {
            // Check inputs.
            if (s == null)
            {
                // Same as original .NET C# string.Replace behavior.
                return null;
            }
            if (oldValue == null || oldValue.Length == 0)
            {
                // Same as original .NET C# string.Replace behavior.
                return s;
            }
            if (newValue == null)
            {
                // Same as original .NET C# string.Replace behavior.
                newValue = String.Empty;
            }

            // Prepare string builder for storing the processed string.
            StringBuilder resultStringBuilder = new StringBuilder(Math.Min(4096, s.Length));

            // Analyze the replacement: replace or remove.
            bool isReplacementNullOrEmpty = String.IsNullOrEmpty(newValue);

            // Replace all values.
            const Int32 valueNotFound = -1;
            Int32 foundAt;
            Int32 startSearchFromIndex = 0;
            // The search resumes after each match. Replaced text is never rescanned.
            while ((foundAt = s.IndexOf(oldValue, startSearchFromIndex, comparisonType)) != valueNotFound)
            {
                // Append all characters until the found replacement.
                Int32 charsUntilReplacment = foundAt - startSearchFromIndex;
                bool isNothingToAppend = charsUntilReplacment == 0;
                if (!isNothingToAppend)
                {
                    resultStringBuilder.Append(s, startSearchFromIndex, charsUntilReplacment);
                }

                // Process the replacement.
                if (!isReplacementNullOrEmpty)
                {
                    resultStringBuilder.Append(newValue);
                }

                // Prepare start index for the next search.
                // This needed to prevent infinite loop, otherwise method always start search 
                // from the start of the string. For example: if an oldValue == "EXAMPLE", newValue == "example"
                // and comparisonType == "any ignore case" will conquer to replacing:
                // "EXAMPLE" to "example" to "example" to "example" … infinite loop.
                startSearchFromIndex = foundAt + oldValue.Length;
                if (startSearchFromIndex == s.Length)
                {
                    // It is end of the input string: no more space for the next search.
                    // The input string ends with a value that has already been replaced. 
                    // Therefore, the string builder with the result is complete and no further action is required.
                    return resultStringBuilder.ToString();
                }
            }

            // Append the last part to the result.
            Int32 charsUntilStringEnd = s.Length - startSearchFromIndex;
            resultStringBuilder.Append(s, startSearchFromIndex, charsUntilStringEnd);

            return resultStringBuilder.ToString();
        }

    }






    /// <summary>
    /// Upload target. Url_TemplateOnly and FileName_TemplateOnly hold templates, alongside resolved
    /// values.
    /// </summary>
    [Serializable]
    public class UploadDeliveryDestinationItem : BaseDeliveryDestinationItem
    {
        public string Url_TemplateOnly;
        public string Url;
        public HttpMethod Method;
        /// <summary>
        /// A List of tuples allows the same header name more than once and keeps headers in order.
        /// </summary>
        public List<Tuple<string, string>> Headers;  // key-value pairs
        public string ContentType;

        public UploadDeliveryDestinationItem()
        {
            this.DeliveryType = DeliveryMethodType.Http_Upload_;
        }

        public string FileName_TemplateOnly { get; set; }
        public string FileName_NoExt { get; set; }

    }
}
