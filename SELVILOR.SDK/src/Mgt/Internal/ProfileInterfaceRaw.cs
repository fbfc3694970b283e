using SuperCommon;
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Mgt.Helpers;

namespace SELVILOR.SDK.Mgt.Internal
{
    /// <summary>
    /// Static wrapper over the profile web methods. Every call builds a new authenticated request,
    /// posts its parameters, and returns the service's JSON reply as a string.
    /// </summary>
    public static class ProfileInterfaceRaw
    {
        /// <summary>
        /// Timeout applied to every request built by GetHttp. 1100 seconds is 18 minutes 20
        /// seconds.
        /// </summary>
        public static int HttpRequestTimeoutSecs = 1100;
        /// <summary>
        /// Composite format string whose {0} receives the web method name. With a template like
        /// ".../{0}", "Profile_GetCoverPages" becomes ".../Profile_GetCoverPages". While unset it
        /// is null, and string.Format throws ArgumentNullException.
        /// </summary>
        public static String RestUrlTemplate { get; set; }

        /// <summary>
        /// Passed to the helper on every authenticated request. Changing it affects all later calls
        /// from every thread, because it is static.
        /// </summary>
        public static AppType AppType { get; set; } = AppType.SdkUser;

        /// <summary>
        /// Username/password variant. Optional arguments are passed through positionally, so the
        /// helper's parameter order must match.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false, Guid? accountId = null)
        {
            var http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, accountId, null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// API key variant, used only by the apiKey overloads below.
        /// </summary>
        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false, Guid? accountId = null)
        {
            var http = wwHttpApiHelper.GetHttp(apiKey, productId, cookies, accountId, null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// Transport failures come back as a JSON object with the same
        /// Success/ErrorString/InfoString shape as a service reply. Callers can therefore parse
        /// every result the same way instead of getting an exception or an empty string.
        /// </summary>
        private static String GetResponseStr(wwHttp http, String url)
        {
            var result = http.GetUrl(url);
            if (http.Error)
            {
                result = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);

            }
            return result;
        }

        public static String GetFaxDestinations(string username, string password, Guid productId)
        {
            //Get the service Rest URL
            const String url = "Profile_GetFaxDestinations";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String SetFaxDestinations(string username, string password, Guid productId, List<ContainerItem> destList)
        {
            //Get the service Rest URL
            const String url = "Profile_SetFaxDestinations";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Serialize request to JSON
            http.AddParameterList<ContainerItem>(destList, "ItemContainers");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetAllowedSenderList(string username, string password, Guid productId)
        {
            //Get the service Rest URL
            const String url = "Profile_GetAllowedSenderList";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// No product id is sent, and the sender travels as a one-item list under "GenericItems",
        /// not under "ItemContainers" as in SetAllowedSenders.
        /// </summary>
        public static String AddAllowedSender(string username, string password, GenericItem sender)
        {
            //Get the service Rest URL
            const String url = "Profile_AddAllowedSender";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Serialize to JSON and send
            http.AddParameterList<GenericItem>(new List<GenericItem>() { sender }, "GenericItems");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Replaces the list as a whole, so the receivers list is sent under "ItemContainers".
        /// </summary>
        public static String SetAllowedSenders(string username, string password, Guid productId, List<GenericItem> receivers)
        {
            //Get the service Rest URL
            const String url = "Profile_SetAllowedSenders";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Serialize request to JSON
            http.AddParameterList<GenericItem>(receivers, "ItemContainers");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String DeleteAllowedSender(string username, string password, GenericItem sender)
        {
            //Get the service Rest URL
            const String url = "Profile_DeleteAllowedSender";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Serialize to JSON and send
            http.AddParameterList<GenericItem>(new List<GenericItem>() { sender }, "GenericItems");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// No credentials, product or account go with this request. Its reply is returned straight
        /// from GetUrl, so a transport error does not become the JSON error object that
        /// GetResponseStr builds.
        /// </summary>
        public static String CheckAllowedSender( string emailaddress )
        {
            //Get the service Rest URL
            const String url = "Profile_CheckAllowedSender";

            //Get Request URL
            string fullUrl = string.Format( RestUrlTemplate, url );

            //Get Authentication Http
            var http = new wwHttp();

            //We need to make sure our PostMode is multipart
            http.PostMode = wwHttp.PostModes.MultiPartForm;

            //Include post keys
            http.AddPostKey( "FeedbackEmail", emailaddress );
            // Set here as a post key because this request does not go through the helper.
            http.AddPostKey( "Cookies", "false" );

            //Execute Web Method
            return http.GetUrl( fullUrl );
        }

        public static String GetOutboundCompleteCallbacks(string username, string password, Guid productId)
        {
            //Get the service Rest URL
            const String url = "Profile_GetOutboundFaxCompleteCallbacks";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }


        /// <summary>
        /// Same payload shape as SetFaxDestinations, but aimed at the completion callback method.
        /// </summary>
        public static String SetOutboundCompleteCallbacks(string username, string password, Guid productId, List<ContainerItem> destList)
        {
            //Get the service Rest URL
            const String url = "Profile_SetOutboundFaxCompleteCallbacks";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Serialize request to JSON
            http.AddParameterList<ContainerItem>(destList, "ItemContainers");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String SetAccountInfo(string username, string password, AccountItem acct)
        {
            //Get the service Rest URL
            const String url = "Profile_SetAccountInfo";
            //Get Authentication Http
            var http = GetHttp(username, password);

            //Serialize request to JSON
            http.AddPostKey("AccountInfo", JSONSerializerHelper.SerializeToString<AccountItem>(acct));

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String SetProductInfo(string username, string password, ProductItem prod)
        {
            //Get the service Rest URL
            const String url = "Profile_SetProductInfo";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Serialize request to JSON
            http.AddPostKey("ProductInfo", JSONSerializerHelper.SerializeToString<ProductItem>(prod));

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Product id is passed as null, so only the account id, when given, narrows the request.
        /// </summary>
        public static string GetProductCount(string username, string password, Guid? accountId = null)
        {
            //Get the service Rest URL
            const string url = "Profile_GetProductCount";

            //Get the authentication HTTP
            var http = GetHttp(username, password, null, false, accountId);

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string GetF2EProductCount(string username, string password, Guid? accountId = null)
        {
            //Get the service Rest URL
            const string url = "Profile_GetF2EProductCount";

            //Get the authentication HTTP
            var http = GetHttp(username, password, null, false, accountId);

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string GetProductIdList(string username, string password, Guid? accountId = null)
        {
            //Get the service Rest URL
            const string url = "Profile_GetProductIdList";

            //Get the authentication HTTP
            var http = GetHttp(username, password, null, false, accountId);

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string GetF2EProductIdList(string username, string password, Guid? accountId = null)
        {
            //Get the service Rest URL
            const string url = "Profile_GetF2EProductIdList";

            //Get the authentication HTTP
            var http = GetHttp(username, password, null, false, accountId);

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String LookupNumbers(string username, string password, Guid accountId, List<string> numbers)
        {
            //Get the service Rest URL
            const String url = "Profile_LookupNumbers";

            //Get Authentication Http
            var http = GetHttp(username, password, null, false, accountId);

            //Serialize to JSON and send
            http.AddParameterList<string>(numbers, "Numbers");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// The "Ids" list is added only when it has at least one entry. Null and empty both mean no
        /// filter is sent.
        /// </summary>
        public static string GetProductList(string username, string password, List<Guid> ids, Guid? accountId = null)
        {
            //Get the service Rest URL
            const string url = "Profile_GetProductList";

            //Get the authentication HTTP
            var http = GetHttp(username, password, null, false, accountId);

            //Add optional extra Ids
            if (ids != null && ids.Count > 0)
            {
                // Ids are sent as a list even when there is only one.
                http.AddParameterList<Guid>(ids, "Ids");
            }

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string Profile_GetF2EProductList(string username, string password, Guid? accountId = null)
        {
            //Get the service Rest URL
            const string url = "Profile_GetF2EProductList";

            //Get the authentication HTTP
            var http = GetHttp(username, password, null, false, accountId);

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetF2EProductDetail(string username, string password, Guid productId)
        {
            //Get the service Rest URL
            const String url = "Profile_GetF2EProductDetail";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetPlanList(string username, string password)
        {
            //Get the service Rest URL
            const String url = "Profile_GetAccountPlans";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetCoverPagesDescriptions(string username, string password, Guid? accountId = null)
        {
            //Get the service Rest URL
            const String url = "Profile_GetCoverPagesDescriptions";

            //Get Authentication Http
            var http = GetHttp(username, password, null, false, accountId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// A single cover page id is still wrapped in a one-item list under "Ids", the shape the
        /// web method reads.
        /// </summary>
        public static String GetCoverPage(string username, string password, Guid coverPageId)
        {
            //Get the service Rest URL
            const String url = "Profile_GetCoverPage";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Send cover page id...
            http.AddParameterList<Guid>(new List<Guid>() { coverPageId }, "Ids");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetFaxCoverPages(string username, string password, Guid? accountId = null)
        {
            //Get the service Rest URL
            const String url = "Profile_GetCoverPages";

            //Get Authentication Http
            var http = GetHttp(username, password, null, false, accountId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String SaveFaxCoverPage(string username, string password, FaxCoverPageItem cp)
        {
            //Get the service Rest URL
            const String url = "Profile_SaveCoverPage";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Serialize to JSON and send
            http.AddPostKey("FaxCoverPage", JSONSerializerHelper.SerializeToString<FaxCoverPageItem>(cp));

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Deletion sends the whole serialized cover page item, not just its id.
        /// </summary>
        public static String DeleteFaxCoverPage(string username, string password, FaxCoverPageItem cp)
        {
            //Get the service Rest URL
            const String url = "Profile_DeleteCoverPage";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Serialize to JSON and send
            http.AddPostKey("FaxCoverPage", JSONSerializerHelper.SerializeToString<FaxCoverPageItem>(cp));

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// The URL comes from SecurityInterfaceRaw.RestUrlTemplate, not this class's template, so
        /// that template must be set before this call.
        /// </summary>
        public static String SetMyDefaultProduct(string username, string password, Guid productId)
        {
            //Get the service Rest URL
            const String url = "Profile_SetMyDefaultProduct";
            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(SecurityInterfaceRaw.RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Also formatted with SecurityInterfaceRaw.RestUrlTemplate. The settings are converted to
        /// UserSettingsItem before serializing, so a null settings argument throws here.
        /// </summary>
        public static String SetMyUserSettings(string username, string password, UserSettings settings)
        {
            //Get the service Rest URL
            const String url = "Profile_SetMyUserSettings";
            //Get Authentication Http
            var http = GetHttp(username, password);

            //Serialize request to JSON
            http.AddPostKey("UserSettings", JSONSerializerHelper.SerializeToString<UserSettingsItem>(settings.ToUserSettingsItem()));

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(SecurityInterfaceRaw.RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Product id is nullable here. A null id is passed on as no product.
        /// </summary>
        public static String GetCustomerMessages(string username, string password, Guid? productId)
        {
            //Get the service Rest URL
            const String url = "Profile_GetCustomerMessages";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String SetDefaultProductCoverPage(string username, string password, Guid productId, Guid cpId)
        {
            //Get the service Rest URL
            const String url = "Profile_SetDefaultProductCoverPage";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            // Built as a dictionary first, so a repeated key would throw on Add. Each entry
            // becomes one Name/Value pair under "MethodParams".
            var fieldDictionary = new Dictionary<string, string>();
            fieldDictionary.Add("CoverPageId", cpId.ToString());

            var fields = new List<NameValueItem>();
            foreach (var item in fieldDictionary)
            {
                fields.Add(new NameValueItem { Name = item.Key, Value = item.Value });
            }

            //Serialize and send the method params...
            http.AddParameterList<NameValueItem>(fields, "MethodParams");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String UpdateCustomerMessage(string username, string password, List<Guid> messageIds, String messageState)
        {
            //Get the service Rest URL
            const String url = "Profile_UpdateCustomerMessage";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Send message ids...
            http.AddParameterList<Guid>(messageIds, "Ids");

            //Method params...
            var fields = new List<NameValueItem>();

            // A null or empty state adds no pair, but an empty "MethodParams" list is still sent.
            if (string.IsNullOrEmpty(messageState) == false)
            {
                fields.Add(new NameValueItem()
                {
                    Name = "messagestate",
                    Value = messageState
                });
            }

            //Serialize method params...
            http.AddParameterList<NameValueItem>(fields, "MethodParams");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Optional fields that are null or empty are left out of "MethodParams" rather than sent
        /// as blanks.
        /// </summary>
        public static String Test_CreateCustomerMessage(string username, string password, string subject, string content, string htmlContent, String messageState, String messagePriority, String messageVisibility, Guid refEntityId)
        {
            //Get the Web Method
            const String url = "Profile_Test_CreateCustomerMessage";

            //Get Authentication Http
            var http = GetHttp(username, password);

            //Reference to send...
            http.AddParameterList<Guid>(new List<Guid>() { refEntityId }, "Ids");

            //Method params...
            var fields = new List<NameValueItem>();

            //The content should also go in for the html...
            if (String.IsNullOrEmpty(htmlContent) == true)
            {
                // HTML content falls back to the plain content. If both are empty, neither
                // "content" nor "htmlcontent" is sent.
                htmlContent = content;
            }

            //Data that we want to send to the web service method must be serialized to JSON
            if (string.IsNullOrEmpty(subject) == false)
            {
                fields.Add(new NameValueItem()
                {
                    Name = "subject",
                    Value = subject
                });
            }

            if (string.IsNullOrEmpty(content) == false)
            {
                fields.Add(new NameValueItem()
                {
                    Name = "content",
                    Value = content
                });
            }

            if (string.IsNullOrEmpty(htmlContent) == false)
            {
                // Only the HTML field is HTML-encoded. For example "<b>" is sent as "&lt;b&gt;",
                // while the plain content goes out unchanged.
                fields.Add(new NameValueItem()
                {
                    Name = "htmlcontent",
                    Value = System.Web.HttpUtility.HtmlEncode(htmlContent)
                });
            }

            if (string.IsNullOrEmpty(messageState) == false)
            {
                fields.Add(new NameValueItem()
                {
                    Name = "messagestate",
                    Value = messageState
                });
            }

            if (string.IsNullOrEmpty(messagePriority) == false)
            {
                fields.Add(new NameValueItem()
                {
                    Name = "messagepriority",
                    Value = messagePriority
                });
            }

            if (string.IsNullOrEmpty(messageVisibility) == false)
            {
                fields.Add(new NameValueItem()
                {
                    Name = "messagevisibility",
                    Value = messageVisibility
                });
            }

            //Serialize method params...
            http.AddParameterList<NameValueItem>(fields, "MethodParams");

            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }


        public static string GetDeliveryDestinations(string username, string password, Guid productId)
        {
            //Get the service Rest URL
            const string url = "Profile_GetDeliveryDestinations";

            //Get the authentication HTTP
            var http = GetHttp(username, password, productId);

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// The helper flattens the destination into Name/Value pairs, so what gets sent depends on
        /// that conversion.
        /// </summary>
        public static string PutDeliveryDestination(string username, string password, Guid productId, SELVILOR.SDK.Models.Internal.BaseDeliveryDestinationItem destination)
        {
            //Get the service Rest URL
            const string url = "Profile_PutDeliveryDestination";

            //Get the authentication HTTP
            var http = GetHttp(username, password, productId);

            //Convert the destination item into a name value pair
            var pairs = Helpers.Helper.ConvertDeliveryDestinationItemToNameValuePair(destination);

            //Add the pairs to the query
            http.AddParameterList(pairs, "MethodParams");

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string DeleteDeliveryDestination(string username, string password, Guid productId, Guid deliveryDestinationId)
        {
            //Get the service Rest URL
            const string url = "Profile_DeleteDeliveryDestination";

            //Get the authentication HTTP
            var http = GetHttp(username, password, productId);

            //Construct a pair for the delivery destination id and add it
            var pairs = new List<SELVILOR.SDK.Models.Internal.NameValueItem>
            {
                new SELVILOR.SDK.Models.Internal.NameValueItem("DeliveryDestinationId", deliveryDestinationId.ToString())
            };
            // The id is sent as its default Guid string form, for example
            // "00000000-0000-0000-0000-000000000000" in shape.
            http.AddParameterList(pairs, "MethodParams");

            //Execute web method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string HasBoxDotComCred(string username, string password, Guid? accountId = null)
        {
            //Get the Web Method
            const string url = "Profile_HasBoxDotComCred";

            //Get HTTP
            var http = GetHttp(username, password);

            // AccountInfo is posted only when an account id is given. Otherwise no account is
            // named in the body at all.
            if (accountId != null)
            {
                // Only AccountId is set. The other fields of the item are serialized with their
                // default values.
                var acct = new AccountItem();
                acct.AccountId = accountId.Value;

                http.AddPostKey("AccountInfo", JSONSerializerHelper.SerializeToString<AccountItem>(acct));
            }

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string GetBoxDotComCred(string username, string password, Guid? accountId = null)
        {
            //Get the Web Method
            const string url = "Profile_GetBoxDotComCred";

            //Get HTTP
            var http = GetHttp(username, password);

            if (accountId != null)
            {
                var acct = new AccountItem();
                acct.AccountId = accountId.Value;

                http.AddPostKey("AccountInfo", JSONSerializerHelper.SerializeToString<AccountItem>(acct));
            }

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// The credential is sent as a one-item "GenericItems" list, and a null credential is still
        /// wrapped and sent.
        /// </summary>
        public static string SetBoxDotComCred(string username, string password, GenericItem credential, Guid? accountId = null)
        {
            //Get the Web Method
            const string url = "Profile_SetBoxDotComCred";

            //Get HTTP
            var http = GetHttp(username, password);

            if (accountId != null)
            {
                var acct = new AccountItem();
                acct.AccountId = accountId.Value;

                http.AddPostKey("AccountInfo", JSONSerializerHelper.SerializeToString<AccountItem>(acct));
            }

            http.AddParameterList<GenericItem>(new List<GenericItem>() { credential }, "GenericItems");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string TestBoxDotComCred(string username, string password, GenericItem credential = null, Guid? accountId = null)
        {
            //Get the Web Method
            const string url = "Profile_TestBoxDotComCred";

            //Get HTTP
            var http = GetHttp(username, password);

            if (accountId != null)
            {
                var acct = new AccountItem();
                acct.AccountId = accountId.Value;

                http.AddPostKey("AccountInfo", JSONSerializerHelper.SerializeToString<AccountItem>(acct));
            }

            // With no credential, the test relies on whatever the service already holds for the
            // account.
            if (credential != null)
            {
                http.AddParameterList<GenericItem>(new List<GenericItem>() { credential }, "GenericItems");
            }

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Unlike the Has/Get/Set/Test calls, the account id is required here, so AccountInfo is
        /// always posted.
        /// </summary>
        public static string DeleteBoxDotComCred(string username, string password, Guid accountId)
        {
            //Get the Web Method
            const string url = "Profile_DeleteBoxDotComCred";

            //Get HTTP
            var http = GetHttp(username, password);

            var acct = new AccountItem();
            acct.AccountId = accountId;

            http.AddPostKey("AccountInfo", JSONSerializerHelper.SerializeToString<AccountItem>(acct));

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Account id is required and is always posted as AccountInfo.
        /// </summary>
        public static string GetBoxDotComFolders(string username, string password, Guid accountId)
        {
            //Get the Web Method
            const string url = "Profile_GetBoxDotComFolders";

            //Get HTTP
            var http = GetHttp(username, password);

            var acct = new AccountItem();
            acct.AccountId = accountId;

            http.AddPostKey("AccountInfo", JSONSerializerHelper.SerializeToString<AccountItem>(acct));

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetCategoriesEnabledUtc(string username, string password, Guid accountId, Guid planId)
        {
            const string url = "Profile_GetCategoriesEnabledUtc";

            // Account goes into the authentication settings, and the plan id is sent as a plain
            // post key.
            var http = GetHttp(username, password, accountId: accountId);

            http.AddPostKey("PlanId", planId.ToString());

            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// API key overload. It sends the same post keys as the username/password version.
        /// </summary>
        public static String GetCategoriesEnabledUtc(string apiKey, Guid accountId, Guid planId)
        {
            const string url = "Profile_GetCategoriesEnabledUtc";

            var http = GetHttp(apiKey, accountId: accountId);

            http.AddPostKey("PlanId", planId.ToString());

            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static string HasCategoriesEnabled(string username, string password, Guid accountId)
        {
            //Get the Web Method
            const string url = "Profile_HasCategoriesEnabled";

            //Get HTTP
            var http = GetHttp(username, password, accountId: accountId);

            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// API key overload of HasCategoriesEnabled.
        /// </summary>
        public static string HasCategoriesEnabled(string apiKey, Guid accountId)
        {
            //Get the Web Method
            const string url = "Profile_HasCategoriesEnabled";

            //Get HTTP
            var http = GetHttp(apiKey, accountId: accountId);

            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Both ids are optional and are passed to the helper as they are.
        /// </summary>
        public static String GetAllAvailableCategories(string username, string password, Guid? accountId = null, Guid? productId = null)
        {
            //Get the service Rest URL
            const String url = "Profile_GetAvailableCategories";

            //Get Authentication Http
            var http = GetHttp(username, password, productId, accountId: accountId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String EnableButtonClicked(string username, string password, Guid accountId)
        {
            //Get the service Rest URL
            const String url = "Profile_EnableButtonClicked";

            //Get Authentication Http
            var http = GetHttp(username, password, accountId: accountId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetSystemCategories(string username, string password, bool isTemplate, bool isDefault, bool isRequired, bool isAiEnabled, string industry)
        {
            //Get the service Rest URL
            const String url = "Profile_GetSystemCategories";

            //Get Authentication Http
            var http = GetHttp(username, password);

            // Bools go out as "True" or "False" from bool.ToString. A null industry is still sent
            // as a pair with a null value.
            var fieldDictionary = new Dictionary<string, string>();
            fieldDictionary.Add("IsTemplate", isTemplate.ToString());
            fieldDictionary.Add("IsDefault", isDefault.ToString());
            fieldDictionary.Add("IsRequired", isRequired.ToString());
            fieldDictionary.Add("IsAiEnabled", isAiEnabled.ToString());
            fieldDictionary.Add("Industry", industry);

            var fields = new List<NameValueItem>();
            foreach (var item in fieldDictionary)
            {
                fields.Add(new NameValueItem { Name = item.Key, Value = item.Value });
            }

            //Serialize and send the method params...
            http.AddParameterList<NameValueItem>(fields, "MethodParams");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String RemoveCategories(string username, string password, List<FaxCategory> list, List<IFaxId> ids)
        {
            //Get the Web Method
            const String url = "Profile_RemoveCategories";

            //Get Authentication Http
            var http = GetHttp(username, password);

            // Both lists are always sent, in this order. A null list is handed to AddParameterList
            // unchanged.
            http.AddParameterList<IFaxId>(ids, "FaxIds");
            http.AddParameterList<FaxCategory>(list, "CategoryContainer");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String AddCategories(string username, string password, List<FaxCategory> list, List<IFaxId> ids)
        {
            //Get the Web Method
            const String url = "Profile_AddCategories";

            //Get Authentication Http
            var http = GetHttp(username, password);

            // Same payload as RemoveCategories. Only the web method name differs.
            http.AddParameterList<IFaxId>(ids, "FaxIds");
            http.AddParameterList<FaxCategory>(list, "CategoryContainer");

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        public static String GetAccountFaxConsoleConfig(string username, string password, Guid accountId)
        {
            //Get the Web Method
            const String url = "Profile_GetAccountFaxConsoleConfig";

            //Get Authentication Http
            var http = GetHttp(username, password, accountId: accountId);

            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// Each date bound is optional. A null bound is left out rather than sent empty, and the
        /// values are expected in UTC.
        /// </summary>
        public static String GetFaxUsageByProductId(string username, string password, Guid productId, DateTime? startDateUtc, DateTime? endDateUtc)
        {
            //Get the Web Method
            const String url = "Profile_GetFaxUsageByProductId";

            //Get Authentication Http
            var http = GetHttp(username, password, productId);

            if (startDateUtc != null)
            {
                // WfDateTime decides the text form of the date sent to the API.
                http.AddPostKey("StartDate", WfDateTime.ToApiString(startDateUtc.Value));
            }

            if (endDateUtc != null)
            {
                http.AddPostKey("EndDate", WfDateTime.ToApiString(endDateUtc.Value));
            }
            //Execute Web Method
            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));

            //Return JSON
            return json;
        }

        /// <summary>
        /// The number source is sent as its enum name via ToString. Renaming an enum member changes
        /// the value the service receives.
        /// </summary>
        public static String AddNewProduct(string username, string password, Guid accountId, Guid planId, string phoneNumber, NumberSource numberSource, string productName = null, Dictionary<string, string> extraParams = null)
        {
            const string url = "Profile_AddNewProduct";

            var http = GetHttp(username, password, accountId: accountId);

            http.AddPostKey("PlanId", planId.ToString());
            http.AddPostKey("Number", phoneNumber);
            http.AddPostKey("NumberSource", numberSource.ToString());

            // Only null leaves the name out; an empty string is still posted as "Name".
            if (productName != null)
            {
                http.AddPostKey("Name", productName);
            }

            // Extra parameters go into "MethodParams" alongside the fixed post keys. A null or
            // empty dictionary sends no list at all.
            if (extraParams != null && extraParams.Count > 0)
            {
                var paramList = new List<NameValueItem>();
                foreach (var kvp in extraParams)
                {
                    paramList.Add(new NameValueItem { Name = kvp.Key, Value = kvp.Value });
                }

                http.AddParameterList<NameValueItem>(paramList, "MethodParams");
            }

            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));
            return json;
        }

        /// <summary>
        /// API key overload. Keep its post keys in step with the username/password version above.
        /// </summary>
        public static String AddNewProduct(string apiKey, Guid accountId, Guid planId, string phoneNumber, NumberSource numberSource, string productName = null, Dictionary<string, string> extraParams = null)
        {
            const string url = "Profile_AddNewProduct";

            var http = GetHttp(apiKey, accountId: accountId);

            http.AddPostKey("PlanId", planId.ToString());
            http.AddPostKey("Number", phoneNumber);
            http.AddPostKey("NumberSource", numberSource.ToString());

            if (productName != null)
            {
                http.AddPostKey("Name", productName);
            }

            // Same rule as above: a null or empty dictionary sends no "MethodParams" list.
            if (extraParams != null && extraParams.Count > 0)
            {
                var paramList = new List<NameValueItem>();
                foreach (var kvp in extraParams)
                {
                    paramList.Add(new NameValueItem { Name = kvp.Key, Value = kvp.Value });
                }

                http.AddParameterList<NameValueItem>(paramList, "MethodParams");
            }

            var json = GetResponseStr(http, string.Format(RestUrlTemplate, url));
            return json;
        }
    }
}
