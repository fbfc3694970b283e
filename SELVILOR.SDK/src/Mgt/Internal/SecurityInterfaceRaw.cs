/*
 * Wraps the security, login, password, identity-provider, MFA, API-key and web-session actions of
 * a REST API as static methods; each builds one request and returns the server's response text
 * without parsing it. Most methods follow one path. They pick an action name and get a configured
 * wwHttp from one of the three private GetHttp overloads (credentials, API key or none). They
 * attach post keys, JSON-serialized models or 'MethodParams' and 'Ids' parameter lists through
 * wwHttpHelper. Then they format RestUrlTemplate with the action name and send through
 * GetResponseStr. The static RestUrlTemplate, AppType and HttpRequestTimeoutSecs are shared by
 * every request built through GetHttp, so RestUrlTemplate must be set before those calls. A few
 * methods read ProfileInterfaceRaw.RestUrlTemplate instead, several hand off to FaxInterfaceRaw,
 * and CheckUserName builds its own wwHttp.
 */
using SuperCommon;
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;

using SELVILOR.SDK.Models.Internal;

using SELVILOR.SDK.Mgt.Helpers;

namespace SELVILOR.SDK.Mgt.Internal {
    /// <summary>
    /// The class has no per-instance state. The three settings below are process-wide statics read
    /// fresh inside each request builder, and nothing here locks them, so changing one mid-run
    /// affects every later call from any caller.
    /// </summary>
    public static class SecurityInterfaceRaw {
        /// <summary>
        /// Passed as the last argument to wwHttpApiHelper.GetHttp by all three GetHttp overloads;
        /// CheckUserName builds its wwHttp directly and never reads it. Being a public mutable
        /// field, a new value applies only to requests built after the assignment.
        /// </summary>
        public static int HttpRequestTimeoutSecs = 1100;

        /// <summary>
        /// Composite format string for the request URL. Methods call String.Format with the action
        /// name as the single argument, so the name lands wherever {0} appears. For example, a
        /// template ending in '/{0}' formatted with 'Security_GetLogins' ends in
        /// '/Security_GetLogins'. While it is null, String.Format throws ArgumentNullException, and
        /// a placeholder above {0} throws FormatException.
        /// </summary>
        public static string RestUrlTemplate {
            get;
            set;
        }

        /// <summary>
        /// Forwarded by every GetHttp overload. LogEvent and LogEvent_Logout also post their own
        /// app argument under an 'AppType' key, which is independent of this property.
        /// </summary>
        public static AppType AppType { get; set; } = AppType.PrireNia;

        /// <summary>
        /// Credential-free builder, used by CheckWebsiteSession; the (Credential)null cast fixes at
        /// compile time which wwHttpApiHelper.GetHttp overload a bare null binds to.
        /// </summary>
        private static wwHttp GetHttp() {
            return wwHttpApiHelper.GetHttp((Credential)null, null, false, null, null, AppType, HttpRequestTimeoutSecs);
        }
        /// <summary>
        /// Username/password builder. Callers that want no credentials call it with named null
        /// arguments, which selects this overload. Optional product, account and reseller ids and
        /// the cookies flag are passed through unchanged.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false, Guid? accountId = null, Guid? resellerId = null) {
            return wwHttpApiHelper.GetHttp(username, password, productId, cookies, accountId, resellerId, AppType, HttpRequestTimeoutSecs);
        }
        /// <summary>
        /// API-key builder. With a single string argument only this overload applies, because the
        /// username/password overload needs a second string; callers here also name the argument
        /// apiKey: explicitly.
        /// </summary>
        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false, Guid? accountId = null, Guid? resellerId = null) {
            return wwHttpApiHelper.GetHttp(apiKey, productId, cookies, accountId, resellerId, AppType, HttpRequestTimeoutSecs);
        }
        /// <summary>
        /// Sends the request and returns the body. A transport failure does not throw. It returns a
        /// JSON object with Success false, so callers parse one shape either way.
        /// </summary>
        private static string GetResponseStr(wwHttp http, string url) {
            // The request configured on http is sent by this one GetUrl call, so callers must add
            // every key, file and parameter list before reaching here.
            string response = http.GetUrl(url);
            // On error the body returned by GetUrl is discarded and replaced by
            // SetupInterfaceRaw.CreateErrorResponse built from http.ErrorMsg, so the shape of
            // every failure returned from this class depends on that builder.
            if (http.Error) {
                //failed
                response = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            }

            return response;
        }

        /// <summary>
        /// Hands off entirely to FaxInterfaceRaw; none of this class's RestUrlTemplate, AppType or
        /// timeout settings is read on this path.
        /// </summary>
        public static string Authenticate(string username, string password, Guid? productId = null) {
            return SELVILOR.SDK.Fax.Internal.FaxInterfaceRaw.Authenticate(username, password, productId);
        }
        /// <summary>
        /// API-key form of the same hand-off to FaxInterfaceRaw.
        /// </summary>
        public static string Authenticate(string apiKey, Guid? productId = null) {
            return SELVILOR.SDK.Fax.Internal.FaxInterfaceRaw.Authenticate(apiKey, productId);
        }

        /// <summary>
        /// Login with a time-based code. The code goes out as 'numbers' and the instant, formatted
        /// by WfDateTime.ToApiString, as 'timestamp', both inside MethodParams. The request is
        /// built under the caller's own credentials with cookies explicitly off.
        /// </summary>
        public static string Authenticate(string username, string password, string totpNumber, DateTime timestamp, Guid? productId = null) {
            string apiAction = "Security_Authenticate";

            wwHttp http = GetHttp(username, password, productId, cookies: false);

            var methodParams = new Dictionary<string, string>();
            methodParams.Add("numbers", totpNumber);
            methodParams.Add("timestamp", SELVILOR.SDK.Common.WfDateTime.ToApiString(timestamp));

            // The dictionary always has entries at this point. It is turned into NameValueItem
            // objects because AddParameterList receives that type here; the same
            // dictionary-to-list step recurs in LogEvent, LogEvent_Logout and ValidateToken_Mfa.
            if (methodParams != null && methodParams.Count > 0) {
                var methodParamsList = new List<NameValueItem>();
                foreach (var item in methodParams) {
                    methodParamsList.Add(new NameValueItem() { Name = item.Key, Value = item.Value });
                }
                wwHttpHelper.AddParameterList<NameValueItem>(http, methodParamsList, "MethodParams");
            }

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Sends only the credentials. Unlike the other actions in this class, this action name has
        /// no 'Security_' prefix.
        /// </summary>
        public static string AuthenticateWithToken(string username, string password) {
            string apiAction = "AuthenticateWithToken";

            wwHttp http = GetHttp(username, password);

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Records a login event for loginId within accountId. The request is built with null
        /// credentials, and the app argument is posted as a plain 'AppType' key, apart from the
        /// static AppType that GetHttp forwards.
        /// </summary>
        public static string LogEvent(Guid loginId, Guid accountId, AppType app = AppType.WF) {
            string apiAction = "Security_LogEvent";

            // Named null arguments select the username/password GetHttp overload with both values
            // null.
            wwHttp http = GetHttp(username: null, password: null);
            http.AddPostKey("AppType", app.ToString());

            var methodParams = new Dictionary<string, string>();
            methodParams.Add("eventType", "LoginEvent");
            methodParams.Add("loginId", loginId.ToString());
            methodParams.Add("accountId", accountId.ToString());

            if (methodParams != null && methodParams.Count > 0) {
                var methodParamsList = new List<NameValueItem>();
                foreach (var item in methodParams) {
                    methodParamsList.Add(new NameValueItem() { Name = item.Key, Value = item.Value });
                }
                wwHttpHelper.AddParameterList<NameValueItem>(http, methodParamsList, "MethodParams");
            }

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Same action and payload as LogEvent plus eventDescription 'log out'. eventType stays
        /// 'LoginEvent', so the description is the only field that separates the two kinds of
        /// entry.
        /// </summary>
        public static string LogEvent_Logout(Guid loginId, Guid accountId, AppType app = AppType.WF) {
            string apiAction = "Security_LogEvent";

            wwHttp http = GetHttp(username: null, password: null);
            http.AddPostKey("AppType", app.ToString());

            var methodParams = new Dictionary<string, string>();
            methodParams.Add("eventType", "LoginEvent");
            methodParams.Add("eventDescription", "log out");
            methodParams.Add("loginId", loginId.ToString());
            methodParams.Add("accountId", accountId.ToString());

            if (methodParams != null && methodParams.Count > 0) {
                var methodParamsList = new List<NameValueItem>();
                foreach (var item in methodParams) {
                    methodParamsList.Add(new NameValueItem() { Name = item.Key, Value = item.Value });
                }
                wwHttpHelper.AddParameterList<NameValueItem>(http, methodParamsList, "MethodParams");
            }
            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Hands off to FaxInterfaceRaw without touching this class's settings.
        /// </summary>
        public static string GetUserProfile(string username, string password, Guid? productId = null) {
            return SELVILOR.SDK.Fax.Internal.FaxInterfaceRaw.GetUserProfile(username, password, productId);
        }

        /// <summary>
        /// Posts the whole UserItem as JSON under 'CrmContact' to the 'Security_SetUserInfo'
        /// action; no field is sent separately.
        /// </summary>
        public static string SetUserProfile(string username, string password, UserItem contact) {
            string apiAction = "Security_SetUserInfo";

            wwHttp http = GetHttp(username, password);
            http.AddPostKey("CrmContact", JSONSerializerHelper.SerializeToString<UserItem>(contact));

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }
        

        /// <summary>
        /// Formats ProfileInterfaceRaw.RestUrlTemplate, not this class's template, so that property
        /// must also be set or String.Format throws. GetLoginIdList does the same. The account and
        /// reseller ids travel through GetHttp, not as parameters.
        /// </summary>
        public static string GetLoginCount(string username, string password, Guid? accountId = null, Guid? resellerId = null) {
            string apiAction = "Security_GetLoginCount";

            wwHttp http = GetHttp(username: username, password: password, accountId: accountId, resellerId: resellerId);

            return GetResponseStr(http, String.Format(ProfileInterfaceRaw.RestUrlTemplate, apiAction));
        }
        /// <summary>
        /// Same request shape and template as GetLoginCount, sent to the id-list action.
        /// </summary>
        public static string GetLoginIdList(string username, string password, Guid? accountId = null, Guid? resellerId = null) {
            string apiAction = "Security_GetLoginIdList";

            wwHttp http = GetHttp(username: username, password: password, accountId: accountId, resellerId: resellerId);

            return GetResponseStr(http, String.Format(ProfileInterfaceRaw.RestUrlTemplate, apiAction));
        }
        /// <summary>
        /// Hands off to FaxInterfaceRaw.
        /// </summary>
        public static string GetLoginInfo(string username, string password) {
            return SELVILOR.SDK.Fax.Internal.FaxInterfaceRaw.GetLoginInfo(username, password);
        }
        /// <summary>
        /// Both filters are optional. With ids null and suppressAcls false, the request carries
        /// only the credentials and any account or reseller scope.
        /// </summary>
        public static string GetLogins(string username, string password, List<Guid> ids = null, bool suppressAcls = false, Guid? accountId = null, Guid? resellerId = null) {
            string apiAction = "Security_GetLogins";

            wwHttp http = GetHttp(username: username, password: password, accountId: accountId, resellerId: resellerId);

            // Ids are added only when the list has at least one entry; an empty list is treated
            // like null.
            if (ids != null && ids.Count > 0) {
                wwHttpHelper.AddParameterList<Guid>(http, ids, "Ids");
            }

            // SuppressAcls is added only when true, and then as the text 'True' that
            // bool.ToString() produces.
            if (suppressAcls) {
                var methodParams = new List<NameValueItem>();
                methodParams.Add(new NameValueItem() { Name = "SuppressAcls", Value = true.ToString() });
                wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");
            }
            
            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Unlike GetLogins, every paging field is always sent, and only productId is left out when
        /// it has no value. With the defaults the list is page '1', count '10', sortCol 'last',
        /// sortDir 'asc' and an empty searchString. itemsPerPage travels under the name 'count'.
        /// productId goes into MethodParams rather than into GetHttp.
        /// </summary>
        public static string GetLogins_PagedSearch(string username, string password, Guid? productId = null, int page = 1, int itemsPerPage = 10, string searchString = "", string sortCol = "last", string sortDir = "asc", Guid? accountId = null, Guid? resellerId = null) {
            string apiAction = "Security_GetLogins_PagedSearch";

            wwHttp http = GetHttp(username: username, password: password, accountId: accountId, resellerId: resellerId);

            var methodParams = new List<NameValueItem>();
            if (productId.HasValue) {
                methodParams.Add(new NameValueItem() { Name = "productId", Value = productId.Value.ToString() });
            }
            methodParams.Add(new NameValueItem() { Name = "page", Value = page.ToString() });
            methodParams.Add(new NameValueItem() { Name = "count", Value = itemsPerPage.ToString() });
            methodParams.Add(new NameValueItem() { Name = "sortCol", Value = sortCol });
            methodParams.Add(new NameValueItem() { Name = "sortDir", Value = sortDir });
            methodParams.Add(new NameValueItem() { Name = "searchString", Value = searchString });
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Calls 'Security_GetLoginInfoByIdentityName', whose name differs from this method's; the
        /// identity name is the single MethodParams entry.
        /// </summary>
        public static string GetLoginsByIdentityName(string username, string password, string identityName) {
            string apiAction = "Security_GetLoginInfoByIdentityName";

            wwHttp http = GetHttp(username, password);
            var methodParams = new List<NameValueItem>();
            methodParams.Add(new NameValueItem() { Name = "IdentityName", Value = identityName });
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// The account id is required here and goes through GetHttp; no other parameter is sent.
        /// </summary>
        public static string GetLoginsAllNoPermissions(string username, string password, Guid accountId) {
            string apiAction = "Security_GetLogins_All_NoPermissions";

            wwHttp http = GetHttp(username: username, password: password, accountId: accountId);

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }
        
        /// <summary>
        /// Builds a bare wwHttp instead of using GetHttp, so no AppType, HttpRequestTimeoutSecs or
        /// credential is applied. It also calls GetUrl directly rather than GetResponseStr, so
        /// callers receive GetUrl's return value as it is, even when the transfer fails.
        /// </summary>
        public static string CheckUserName(string username) {
            string apiAction = "Security_CheckUserName";

            string url = String.Format(RestUrlTemplate, apiAction);
            wwHttp http = new wwHttp();
            // The multipart PostMode is set explicitly here because GetHttp is not used to
            // configure this request.
            http.PostMode = wwHttp.PostModes.MultiPartForm;

            http.AddPostKey("Username", username);
            // Cookies is posted by hand as the string 'false', alongside the username.
            http.AddPostKey("Cookies", "false");

            string response = http.GetUrl(url);

            return response;
        }

        /// <summary>
        /// Posts the serialized LoginInfoItem under 'LoginInfo'. SetLogin sends the same key and
        /// shape to a different action, so only the action name tells create from update.
        /// </summary>
        public static string CreateLogin(string username, string password, LoginInfoItem login) {
            string apiAction = "Security_CreateLogin";

            wwHttp http = GetHttp(username, password);
            http.AddPostKey("LoginInfo", JSONSerializerHelper.SerializeToString<LoginInfoItem>(login));

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        public static string SetLogin(string username, string password, LoginInfoItem login) {
            string apiAction = "Security_SetLogin";

            wwHttp http = GetHttp(username, password);
            http.AddPostKey("LoginInfo", JSONSerializerHelper.SerializeToString<LoginInfoItem>(login));

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Wraps the single id in a one-element list so it goes out in the same 'Ids' list form
        /// used for several ids.
        /// </summary>
        public static string DeleteLogin(string username, string password, Guid loginId) {
            string apiAction = "Security_DeleteLogin";

            wwHttp http = GetHttp(username, password);
            List<Guid> ids = new List<Guid>() { loginId };
            wwHttpHelper.AddParameterList<Guid>(http, ids, "Ids");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// CreateAcl, SetAcl and DeleteAcl all post the whole LoginACLItem as JSON under 'LoginACL'
        /// and differ only in action name; delete sends the full item, not an id.
        /// </summary>
        public static string CreateAcl(string username, string password, LoginACLItem acl) {
            string apiAction = "Security_CreateAcl";

            wwHttp http = GetHttp(username, password);
            http.AddPostKey("LoginACL", JSONSerializerHelper.SerializeToString<LoginACLItem>(acl));

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        public static string SetAcl(string username, string password, LoginACLItem acl) {
            string apiAction = "Security_SetAcl";

            wwHttp http = GetHttp(username, password);
            http.AddPostKey("LoginACL", JSONSerializerHelper.SerializeToString<LoginACLItem>(acl));

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        public static string DeleteAcl(string username, string password, LoginACLItem acl) {
            string apiAction = "Security_DeleteAcl";

            wwHttp http = GetHttp(username, password);
            http.AddPostKey("LoginACL", JSONSerializerHelper.SerializeToString<LoginACLItem>(acl));

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        #region Set/Reset Users Passwords


        /// <summary>
        /// Changes the caller's own password, with the target identified by the credentials.
        /// newDigitPassword defaults to empty and is still sent, under 'digitpass'. The admin
        /// variants below use 'newdigitpassword' for the same kind of value, so key names are
        /// specific to each action.
        /// </summary>
        public static string SetMyPassword(string username, string password, string newPassword, string newDigitPassword = "") {
            string apiAction = "Security_SetMyPassword";

            wwHttp http = GetHttp(username, password);
            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "newpassword", Value = newPassword},
                new NameValueItem(){ Name = "digitpass", Value = newDigitPassword}
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Self-service rename plus password change; all three entries are always sent, including
        /// an empty digitpass.
        /// </summary>
        public static string SetMyUsernameAndPassword(string username, string password, string newUsername, string newPassword, string newDigitPassword = "") {
            string apiAction = "Security_SetMyUsernameAndPassword";

            wwHttp http = GetHttp(username, password);
            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "newusername", Value = newUsername},
                new NameValueItem(){ Name = "newpassword", Value = newPassword},
                new NameValueItem(){ Name = "digitpass", Value = newDigitPassword}
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Reads Id, PassWord and DigitPassWord from login; a null login throws
        /// NullReferenceException before any request is built.
        /// </summary>
        public static string SetUsersPassword(string username, string password, LoginInfoItem login) {
            return SetUsersPassword(username, password, login.Id, login.PassWord, login.DigitPassWord);
        }
        /// <summary>
        /// The caller's credentials authorize the change and loginId names the target login, sent
        /// with the new passwords in MethodParams.
        /// </summary>
        public static string SetUsersPassword(string username, string password, Guid loginId, string newPassword, string newDigitPass = "") {
            string apiAction = "Security_SetLoginPassword";

            wwHttp http = GetHttp(username, password);
            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "newpassword", Value = newPassword},
                new NameValueItem(){ Name = "newdigitpassword", Value = newDigitPass},
                new NameValueItem(){ Name = "loginId", Value = loginId.ToString() }
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Forwards login.Id, UserName, PassWord and DigitPassWord; a null login throws
        /// NullReferenceException.
        /// </summary>
        public static string SetUsersUsernameAndPassword(string username, string password, LoginInfoItem login) {
            return SetUsersUsernameAndPassword(username, password, login.Id, login.UserName, login.PassWord, login.DigitPassWord);
        }
        /// <summary>
        /// Same as SetUsersPassword with 'newusername' added; all four entries are sent even when
        /// newDigitPass is empty.
        /// </summary>
        public static string SetUsersUsernameAndPassword(string username, string password, Guid loginId, string newUsername, string newPassword, string newDigitPass = "") {
            string apiAction = "Security_SetLoginUsernameAndPassword";

            wwHttp http = GetHttp(username, password);
            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "newusername", Value = newUsername},
                new NameValueItem(){ Name = "newpassword", Value = newPassword},
                new NameValueItem(){ Name = "newdigitpassword", Value = newDigitPass},
                new NameValueItem(){ Name = "loginId", Value = loginId.ToString() }
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Sends the username with an empty password and no other parameter; the response is
        /// returned unparsed.
        /// </summary>
        public static string GeneratePasswordRecoveryTokenId(string username) {
            string apiAction = "Security_GeneratePasswordRecoveryTokenId";

            wwHttp http = GetHttp(username, "");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }
        /// <summary>
        /// Adds four text entries to MethodParams, then attaches emailBody's contents as file
        /// 'Files1' under its own file name. A null emailBody throws NullReferenceException at
        /// AddPostFile, after the parameters were added but before anything is sent.
        /// </summary>
        public static string SendPasswordRecoveryEmail(string username, Guid tokenId, string fromAddress, string emailSubject, FileItem emailBody, string tokenReplace) {
            string apiAction = "Security_SendPasswordRecoveryEmail";

            wwHttp http = GetHttp(username, "");

            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "tokenId", Value = tokenId.ToString()},
                new NameValueItem(){ Name = "emailSubject", Value = emailSubject},
                new NameValueItem(){ Name = "fromAddress", Value = fromAddress},
                new NameValueItem(){ Name = "tokenReplace", Value = tokenReplace}
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            http.AddPostFile("Files1", emailBody.FileContents, emailBody.Filename);


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }
        /// <summary>
        /// Both credential slots get empty strings, and the token travels as the 'ValidationToken'
        /// post key.
        /// </summary>
        public static string VerifyPasswordRecoveryToken(string validationToken) {
            string apiAction = "Security_VerifyPasswordRecoveryToken";

            wwHttp http = GetHttp("", "");
            http.AddPostKey("ValidationToken", validationToken);

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }
        /// <summary>
        /// The new password goes in GetHttp's password slot with an empty username, and the token
        /// goes as 'ValidationToken'. There is no separate newpassword parameter as in
        /// SetUsersPassword.
        /// </summary>
        public static string ResetUserPasswordUsingToken(string validationToken, string newPassword) {
            string apiAction = "Security_SetLoginPasswordUsingToken";

            wwHttp http = GetHttp("", newPassword);
            
            http.AddPostKey("ValidationToken", validationToken);
            

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Here both the new username and the new password fill the credential slots, with the
        /// token as 'ValidationToken'.
        /// </summary>
        public static string ResetUserUsernameAndPasswordUsingToken(string validationToken, string newUsername, string newPassword) {
            string apiAction = "Security_SetLoginUsernameAndPasswordUsingToken";

            wwHttp http = GetHttp(newUsername, newPassword);
            http.AddPostKey("ValidationToken", validationToken);


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        #endregion

        #region Identity Providers and Authentication

        /// <summary>
        /// Sent with null credentials and looked up by provider name under 'IdentityName'. A null
        /// providerName throws NullReferenceException at ToString() before sending.
        /// </summary>
        public static string GetIdentityProvider(string providerName) {
            string apiAction = "Security_GetIdentityProvider";

            wwHttp http = GetHttp(username: null, password: null);

            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "IdentityName",  Value = providerName.ToString()}
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Same action as the name-based overload, keyed by 'AccountId' instead of 'IdentityName'.
        /// </summary>
        public static string GetIdentityProvider(Guid accountId) {
            string apiAction = "Security_GetIdentityProvider";

            wwHttp http = GetHttp(username: null, password: null);

            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "AccountId",  Value = accountId.ToString()}
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Sends the provider name and its configuration list under the caller's credentials.
        /// </summary>
        public static string SetIdentityProvider(string username, string password, string providerName, List<NameValueItem> newIdentityConfig) {
            string apiAction = "Security_SetIdentityProvider";

            wwHttp http = GetHttp(username, password);
            // The config list is serialized to a JSON string first, and that string becomes the
            // value of the 'IdentityConfig' entry. The configuration therefore travels as JSON
            // nested inside the MethodParams list.
            string identityConfigNVList = JSONSerializerHelper.SerializeToString<List<NameValueItem>>(newIdentityConfig);

            var methodParams = new List<NameValueItem>();
            methodParams.Add(new NameValueItem() { Name = "IdentityName", Value = providerName.ToString() });
            methodParams.Add(new NameValueItem() { Name = "IdentityConfig", Value = identityConfigNVList.ToString() });
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Wraps the certificate in a one-item config list named 'Certificate' and sends it in the
        /// same form as the list overload.
        /// </summary>
        public static string SetIdentityProvider(string username, string password, string providerName, string certificate) {
            string apiAction = "Security_SetIdentityProvider";

            wwHttp http = GetHttp(username, password);
            string identityConfigNVList = JSONSerializerHelper.SerializeToString<List<NameValueItem>>(
                new List<NameValueItem>() {
                    new NameValueItem(){ Name = "Certificate", Value = certificate }
                });

            var methodParams = new List<NameValueItem>();
            methodParams.Add(new NameValueItem() { Name = "IdentityName", Value = providerName.ToString() });
            methodParams.Add(new NameValueItem() { Name = "IdentityConfig", Value = identityConfigNVList.ToString() });
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Sends an external authentication string for the named provider, with null credentials;
        /// the provider goes under 'IdentityName'.
        /// </summary>
        public static string GetAuthenticationToken(string providerName, string authenticationString, string authenticationType) {
            string apiAction = "Security_GetAuthenticationToken";

            wwHttp http = GetHttp(username: null, password: null);
            var methodParams = new List<NameValueItem>();
            methodParams.Add(new NameValueItem() { Name = "IdentityName", Value = providerName });

            // The parameter name follows authenticationType after ToLower. For example, 'SAML'
            // sends the string as samlAssertion, 'AuthCode' as authCode and 'JwtToken' as
            // serviceToken. A null authenticationType throws NullReferenceException here.
            switch (authenticationType.ToLower()) {
                case "saml":
                    methodParams.Add(new NameValueItem() { Name = "samlAssertion", Value = authenticationString });
                    break;
                case "authcode":
                    methodParams.Add(new NameValueItem() { Name = "authCode", Value = authenticationString });
                    break;
                case "jwttoken":
                    methodParams.Add(new NameValueItem() { Name = "serviceToken", Value = authenticationString });
                    break;
                default:
                    // Any other type throws before any request is sent, so no partial request goes
                    // out.
                    throw new ArgumentException("authenticationType is invalid.");
            }

            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Puts the token in GetHttp's username slot with the literal 'password' in the password
        /// slot.
        /// </summary>
        public static string RefreshAuthenticationToken(string token, string websiteSessionId = null) {
            string apiAction = "Security_RefreshAuthenticationToken";

            wwHttp http = GetHttp(token, "password");
            
            // Posted only when not null; an empty string is still sent as an empty
            // WebsiteSessionId.
            if(websiteSessionId != null) {
                http.AddPostKey("WebsiteSessionId", websiteSessionId);
            }

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Forwards login.Id and login.NameId; a null login throws NullReferenceException.
        /// </summary>
        public static string SetUsersNameId(string username, string password, LoginInfoItem login) {
            return SetUsersNameId(username, password, login.Id, login.NameId);
        }

        /// <summary>
        /// Both the target loginId and the new nameId go in MethodParams, under the caller's
        /// credentials.
        /// </summary>
        public static string SetUsersNameId(string username, string password, Guid loginId, string nameId) {
            string apiAction = "Security_SetUsersNameId";

            wwHttp http = GetHttp(username, password);
            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){ Name = "loginId", Value = loginId.ToString() },
                new NameValueItem(){ Name = "nameId", Value = nameId}
            };
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        #endregion

        #region MFA and 2FA

        /// <summary>
        /// Starts from the name/value pairs that
        /// Helper.ConvertDeliveryDestinationItemToNameValuePair builds from destination, then
        /// appends MfaPolicyConfigType as the enum member name. The policy entry therefore follows
        /// the destination entries in the list.
        /// </summary>
        public static string CreateMFA(string username, string password, MfaPolicyConfigType mfaPolicyConfigType, BaseDeliveryDestinationItem destination) {
            string apiAction = "Security_CreateMfaConfig";

            wwHttp http = GetHttp(username, password);
            var methodParams = Helper.ConvertDeliveryDestinationItemToNameValuePair(destination);
            methodParams.Add(new NameValueItem("MfaPolicyConfigType", mfaPolicyConfigType.ToString()));
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Only the credentials are sent with this action.
        /// </summary>
        public static string Send2FAEmail(string username, string password) {
            const string apiAction = "Security_Send2FAEmail";
            wwHttp http = GetHttp(username, password);
            return GetResponseStr(http, string.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// The code, the formatted timestamp and the enum name of authenticationType go in
        /// MethodParams; AddParameterList's type argument is inferred from the list.
        /// </summary>
        public static string Verify2FactorAuthentication(string username, string password, string number, System.DateTime timestamp, TwoFactorAuthenticationType authenticationType) {
            const string apiAction = "Security_Verify2FactorAuthentication";
            wwHttp http = GetHttp(username, password);

            var methodParams = new List<NameValueItem>() {
                new NameValueItem(){Name =  "number", Value = number},
                new NameValueItem(){Name = "timestamp", Value = WfDateTime.ToApiString(timestamp)},
                new NameValueItem(){Name = "twofactortype",  Value = authenticationType.ToString() },
            };

            wwHttpHelper.AddParameterList(http, methodParams, "MethodParams");
            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Only the credentials are sent with this action.
        /// </summary>
        public static string Disable2FactorAuthentication(string username, string password) {
            const string apiAction = "Security_Disable2FactorAuthentication";
            wwHttp http = GetHttp(username, password);
            return GetResponseStr(http, string.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Sends the target login id alone under 'Ids'. DeleteUserMfaConfigs is the same request to
        /// another action, and DeleteMfaConfig puts a config id in the same slot.
        /// </summary>
        public static string ResetUserMfaConfigs(string username, string password, Guid loginId) {
            string apiAction = "Security_ResetUserMfaConfig";

            wwHttp http = GetHttp(username, password);
            wwHttpHelper.AddParameterList<Guid>(http, loginId, "Ids");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        public static string DeleteUserMfaConfigs(string username, string password, Guid loginId) {
            string apiAction = "Security_DeleteUserMfaConfig";

            wwHttp http = GetHttp(username, password);
            wwHttpHelper.AddParameterList<Guid>(http, loginId, "Ids");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        public static string DeleteMfaConfig(string username, string password, Guid mfaConfigId) {
            string apiAction = "Security_DeleteMfaConfig";

            wwHttp http = GetHttp(username, password);
            wwHttpHelper.AddParameterList<Guid>(http, mfaConfigId, "Ids");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// WebsiteSessionId is posted only when not null. Authenticate_Mfa_Reseller sends the same
        /// request to the reseller action.
        /// </summary>
        public static string Authenticate_Mfa(string username, string password, string websiteSessionId = null) {
            string apiAction = "Security_Authenticate_Mfa";

            wwHttp http = GetHttp(username, password);
            if(websiteSessionId != null) {
                http.AddPostKey("WebsiteSessionId", websiteSessionId);
            }

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        public static string Authenticate_Mfa_Reseller(string username, string password, string websiteSessionId = null) {
            string apiAction = "Security_Authenticate_Mfa_Reseller";

            wwHttp http = GetHttp(username, password);
            if (websiteSessionId != null) {
                http.AddPostKey("WebsiteSessionId", websiteSessionId);
            }

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// Sends a one-time code through the chosen MFA configuration. whiteLabelBrand defaults to
        /// "PrireNia", matching the default AppType.
        /// </summary>
        public static string SendToken_Mfa(string username, string password, Guid mfaConfigId, string whiteLabelBrand = "PrireNia") {
            string apiAction = "Security_SendToken_Mfa";

            wwHttp http = GetHttp(username, password);
            // The config id goes under 'Ids' and the brand under MethodParams as
            // 'whitelabelbrand', so one request carries both parameter lists.
            wwHttpHelper.AddParameterList<Guid>(http, mfaConfigId, "Ids");
            var methodParams = new List<NameValueItem>();
            methodParams.Add(new NameValueItem() { Name = "whitelabelbrand", Value = whiteLabelBrand });
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParams, "MethodParams");


            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        /// <summary>
        /// The user's code goes as 'ValidationToken', the config id under 'Ids' and the instant in
        /// MethodParams as 'timestamp'. dateTimeUtc goes to WfDateTime.ToApiString as given; no
        /// conversion happens here.
        /// </summary>
        public static string ValidateToken_Mfa(string username, string password, Guid mfaConfigId, DateTime dateTimeUtc, string token) {
            string apiAction = "Security_ValidateToken_Mfa";

            wwHttp http = GetHttp(username, password);
            http.AddPostKey("ValidationToken", token);
            wwHttpHelper.AddParameterList<Guid>(http, mfaConfigId, "Ids");
            var methodParams = new Dictionary<string, string>();
            methodParams.Add("timestamp", SELVILOR.SDK.Common.WfDateTime.ToApiString(dateTimeUtc));

            if (methodParams != null && methodParams.Count > 0) {
                var methodParamsList = new List<NameValueItem>();
                foreach (var item in methodParams) {
                    methodParamsList.Add(new NameValueItem() { Name = item.Key, Value = item.Value });
                }
                wwHttpHelper.AddParameterList<NameValueItem>(http, methodParamsList, "MethodParams");
            }

            return GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
        }

        #endregion

        #region ApiKey
        /// <summary>
        /// API-key actions come in pairs: a username/password form and an apiKey form that send
        /// identical parameters and differ only in which GetHttp overload authenticates. Here the
        /// key id goes under 'Ids'.
        /// </summary>
        public static string RegenerateApiKey(string username, string password, Guid apiKeyId) {
            string apiAction = "Security_RegenerateApiKey";

            wwHttp http = GetHttp(username, password);

            wwHttpHelper.AddParameterList<Guid>(http, apiKeyId, "Ids");

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        /// <summary>
        /// Same request as the overload above, authenticated by apiKey.
        /// </summary>
        public static string RegenerateApiKey(string apiKey, Guid apiKeyId) {
            string apiAction = "Security_RegenerateApiKey";

            wwHttp http = GetHttp(apiKey: apiKey);

            wwHttpHelper.AddParameterList<Guid>(http, apiKeyId, "Ids");

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        /// <summary>
        /// accountId goes through GetHttp as the account scope, and the whole ApiKeyInfoItem is
        /// posted as JSON under 'ApiKeyInfo'. CreateApiKey sends the same shape to its own action.
        /// </summary>
        public static string SetApiKey(string username, string password, Guid accountId, ApiKeyInfoItem apiKeyInfoItem) {
            string apiAction = "Security_SetApiKey";

            wwHttp http = GetHttp(username: username, password: password, accountId: accountId);

            string apiKeyInfoItemStr = JSONSerializerHelper.SerializeToString<ApiKeyInfoItem>(apiKeyInfoItem);
            http.AddPostKey("ApiKeyInfo", apiKeyInfoItemStr);

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        public static string SetApiKey(string apiKey, Guid accountId, ApiKeyInfoItem apiKeyInfoItem) {
            string apiAction = "Security_SetApiKey";

            wwHttp http = GetHttp(apiKey: apiKey, accountId: accountId);

            string apiKeyInfoItemStr = JSONSerializerHelper.SerializeToString<ApiKeyInfoItem>(apiKeyInfoItem);
            http.AddPostKey("ApiKeyInfo", apiKeyInfoItemStr);

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        public static string CreateApiKey(string username, string password, Guid accountId, ApiKeyInfoItem apiKeyInfoItem) {
            string apiAction = "Security_CreateApiKey";

            wwHttp http = GetHttp(username: username, password: password, accountId: accountId);

            string apiKeyInfoItemStr = JSONSerializerHelper.SerializeToString<ApiKeyInfoItem>(apiKeyInfoItem);
            http.AddPostKey("ApiKeyInfo", apiKeyInfoItemStr);

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        public static string CreateApiKey(string apiKey, Guid accountId, ApiKeyInfoItem apiKeyInfoItem) {
            string apiAction = "Security_CreateApiKey";

            wwHttp http = GetHttp(apiKey: apiKey, accountId: accountId);

            string apiKeyInfoItemStr = JSONSerializerHelper.SerializeToString<ApiKeyInfoItem>(apiKeyInfoItem);
            http.AddPostKey("ApiKeyInfo", apiKeyInfoItemStr);

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        /// <summary>
        /// Deletes by key id under 'Ids'; the apiKey overload below sends the same parameter.
        /// </summary>
        public static string DeleteApiKey(string username, string password, Guid apiKeyId) {
            string apiAction = "Security_DeleteApiKey";

            wwHttp http = GetHttp(username, password);

            wwHttpHelper.AddParameterList<Guid>(http, apiKeyId, "Ids");

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        public static string DeleteApiKey(string apiKey, Guid apiKeyId) {
            string apiAction = "Security_DeleteApiKey";

            wwHttp http = GetHttp(apiKey: apiKey);

            wwHttpHelper.AddParameterList<Guid>(http, apiKeyId, "Ids");

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        /// <summary>
        /// SuppressAcls is always sent, as 'True' or 'False' from bool.ToString(). ShowSecret is
        /// added only when requested, and then as lowercase 'true'. With showSecret false, the list
        /// holds one entry.
        /// </summary>
        public static string GetApiKey(string username, string password, Guid accountId, bool suppressAcls, bool showSecret) {
            string apiAction = "Security_GetApiKey";
            wwHttp http = GetHttp(username: username, password: password, accountId: accountId);

            var methodParamsList = new List<NameValueItem>() {
                new NameValueItem(){ Name = "SuppressAcls", Value = suppressAcls.ToString()}
            };
            if (showSecret) {
                methodParamsList.Add(new NameValueItem(){ Name = "ShowSecret", Value = "true"});
            }
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParamsList, "MethodParams");

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        /// <summary>
        /// Same parameters as the username/password overload, authenticated by apiKey instead.
        /// </summary>
        public static string GetApiKey(string apiKey, Guid accountId, bool suppressAcls, bool showSecret) {
            string apiAction = "Security_GetApiKey";
            wwHttp http = GetHttp(apiKey: apiKey, accountId: accountId);

            var methodParamsList = new List<NameValueItem>() {
                new NameValueItem(){ Name = "SuppressAcls", Value = suppressAcls.ToString()}
            };
            if (showSecret) {
                methodParamsList.Add(new NameValueItem(){ Name = "ShowSecret", Value = "true"});
            }
            wwHttpHelper.AddParameterList<NameValueItem>(http, methodParamsList, "MethodParams");

            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));

            return response;
        }

        #endregion

        #region Web SSO

        /// <summary>
        /// Uses the credential-free GetHttp. The session id is posted as 'WebsiteSessionId' and
        /// userId goes alone under 'Ids'.
        /// </summary>
        public static string CheckWebsiteSession(Guid userId, string websiteSessionId) {
            string apiAction = "Security_CheckWebsiteSession";
            wwHttp http = GetHttp();
            http.AddPostKey("WebsiteSessionId", websiteSessionId);
            wwHttpHelper.AddParameterList<Guid>(http, userId, "Ids");
            string response = GetResponseStr(http, String.Format(RestUrlTemplate, apiAction));
            return response;
        }

        #endregion
    }
}
