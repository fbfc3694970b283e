using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt.Helpers;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using Newtonsoft.Json;

namespace SELVILOR.SDK.Mgt
{
	/// <summary>
	/// Root class to access and use Security API methods.
	///
	/// Authenticate to server, setup reference to MgtServices via Config and then authenticate a session.
	///
	/// Use AuthenticateWithToken to just setup a server connection. Otherwise Authenticate using an Username and Password or using an apiKey.
	/// 
	/// Methods in this class are divided into 7 groups:
	/// 1. Authenication Methods
	/// 2. Login Info Methods
	/// 3. Login, ACL Methods
	/// 4. Password Handling Methods
	/// 5. Identity Provider
	/// 6. Two Factor Authentication Methods
	/// 7. API Key methods
	/// 
	/// </summary>
	public static class SecurityInterface
    {
		/// <summary>
        /// Placeholder for rest endpoint (security not being used).
        /// </summary>
		public static string RestUrlTemplate { get { return Internal.SecurityInterfaceRaw.RestUrlTemplate; } set { Internal.SecurityInterfaceRaw.RestUrlTemplate = value; } }
		/// <summary>
        /// The type of the application. This is used to identify who logged into WFIC.
        /// </summary>
		public static AppType AppType { get { return Internal.SecurityInterfaceRaw.AppType; } set { Internal.SecurityInterfaceRaw.AppType = value; } }

		public static ApiResult<string> Authenticate(string username, string password, Guid? productId = null)
		{
			// Delegates to FaxInterface, so password sign-in behaves the same as on the fax side.
			return Fax.FaxInterface.Authenticate(username, password, productId);
		}

		public static ApiResult<string> Authenticate(string apiKey, Guid? productId = null)
		{
			// API key sign-in also goes through FaxInterface.
			return Fax.FaxInterface.Authenticate(apiKey, productId);
		}

		public static ApiResult<string> Authenticate(string username, string password, string totpNumber, DateTime timestamp, Guid? productId = null)
		{
			// The one-time code is checked with the timestamp the caller gives, and no clock value
			// is added here.
			string response = Internal.SecurityInterfaceRaw.Authenticate(username, password, totpNumber, timestamp, productId);

			return Helpers.Helper.ProcessResults<string>(response);
		}

		/// <summary>
		/// Authentication method using static Username and Password. For create, only needed when using Security or SRayMgt
		/// setup screens.
		/// </summary>
		/// <param name="username">User name.</param>
		/// <param name="password">User password.</param>
		/// <returns>Authentication token.</returns>
		public static ApiResult<string> AuthenticateWithToken(string username, string password)
		{
			string token = Internal.SecurityInterfaceRaw.AuthenticateWithToken(username, password);

			return Helpers.Helper.ProcessResults<string>(token);
		}
		
		/// <summary>
		/// Logs a user login event.
		/// </summary>
		/// <param name="loginId"></param>
		/// <param name="accountId"></param>
		/// <param name="app"></param>
		/// <returns></returns>
		public static ApiResult<bool> Log_UserLoginEvent(Guid loginId, Guid accountId, AppType app = AppType.Management)
		{
			string response = Internal.SecurityInterfaceRaw.LogEvent(loginId, accountId, app);

			// Only Success and ErrorString are used from the reply. The server's Result is
			// replaced.
			var apiResult = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( apiResult.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				// Result is set from Success, so it is true exactly when logging succeeded.
				ret.Result = true;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = apiResult.ErrorString;
				ret.Result = false;
			}

			return ret;
		}
		
		/// <summary>
		/// Logs a user logout event.
		/// </summary>
		/// <param name="loginId"></param>
		/// <param name="accountId"></param>
		/// <param name="app"></param>
		/// <returns></returns>
		public static ApiResult<bool> Log_UserLoginEvent_Timeout(Guid loginId, Guid accountId, AppType app = AppType.Management)
		{
			string response = Internal.SecurityInterfaceRaw.LogEvent_Logout(loginId, accountId, app);

			// Same mapping as Log_UserLoginEvent, but with the logout endpoint.
			var apiResult = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( apiResult.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = true;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = apiResult.ErrorString;
				ret.Result = false;
			}

			return ret;
		}

		/// <summary>
		/// Gets the User Profile for the authenticated user.  As a side effect this will check with the server to see if the authentication
		/// token is still valid.
		/// </summary>
		/// <param name="username">Current users username</param>
		/// <param name="password">Current users password</param>
		/// <param name="productId">The id of the product</param>
		/// <returns>User array containing the current users information</returns>
		public static ApiResult<User> GetUserProfile(string username, string password, Guid? productId = null)
		{
			return Fax.FaxInterface.GetUserProfile(username, password, productId);
		}

		/// <summary>
		/// Update the User Profile using the provided User value
		/// </summary>
		/// <param name="username">Current users username</param>
		/// <param name="password">Current users password</param>
		/// <param name="contact">User object containing the new user information</param>
		/// <returns>True when the User Profile has been successfully updated or False if the update request was unsuccessful.</returns>
		public static ApiResult<bool> SetUserProfile(string username, string password, User contact)
		{
			// The User is converted to its item form before sending.
			string response = Internal.SecurityInterfaceRaw.SetUserProfile(username, password, contact.ToUserItem());
			
			return Helpers.Helper.ProcessResults<bool>(response);
		}

		/// <summary>
		/// Gets the current number of Logins. If AccountId is not passed (optional) then the AccountId of the acutting Login
		/// is used.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="accountId"></param>
		/// <param name="resellerId"></param>
		/// <returns></returns>
		public static ApiResult<int> GetLoginCount(string username, string password, Guid? accountId = null, Guid? resellerId = null)
		{
			string response = Internal.SecurityInterfaceRaw.GetLoginCount(username, password, accountId, resellerId);
			var result = JSONSerializerHelper.Deserialize<ApiResult<int>>(response, true);

			//check if result is an error
			ApiResult<int> ret = new ApiResult<int>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				// The count is copied as the server sent it. Zero is a valid result when Success
				// is true.
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// -1 stands for "no count" on failure, so it cannot be confused with a real count
				// of zero.
				ret.Result = -1;
			}

			return ret;
		}

		/// <summary>
		/// Gets a list of IDs for all of the system's logins. The methods is limited to the first 500 logins.
		/// Anymore then that there needs to be a paging system that can be used for login retrevial.
		/// </summary>
		/// <param name="username">Current users username</param>
		/// <param name="password">Current users password</param>
		/// <param name="accountId">Parent Id</param>
		/// <param name="resellerId">Reseller Id</param>
		/// <returns></returns>
		public static ApiResult<List<Guid>> GetLoginIdList(string username, string password, Guid? accountId = null, Guid? resellerId = null)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetLoginIdList(username, password, accountId, resellerId);
			var result = JSONSerializerHelper.Deserialize<ApiResult<List<Guid>>>(serializedResult, true);

			ApiResult<List<Guid>> ret = new ApiResult<List<Guid>>();

			//check if result is an error
			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				// The server's list is returned as the same instance, without copying.
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// On failure Result is null, not an empty list. Callers must check Success before
				// iterating.
				ret.Result = null;
			}

			return ret;
		}

		/// <summary>
		/// Gets Information on the authenticated user.  This includes his login information, other login accounts that
		/// he is authorized to control and what he is allowed to do.
		/// </summary>
		/// <param name="username">The username of the user that wants the LoginInfo Info and login accounts the user </param>
		/// <param name="password">The password of the user that wants the LoginInfo</param>
		/// <returns>
		/// An ApiResult containing a LoginInfo object containing the LoginInfo information and an array of LoginInfo
		/// objects containing all of the login accounts that the user has been authorized to control.
		/// </returns>
		public static ApiResult<LoginInfo> GetLoginInfo(string username, string password)
		{
			return Fax.FaxInterface.GetLoginInfo(username, password);
		}
		
		/// <summary>
		/// Gets a list of all LoginInfo objects that the user is authorized to view.  If this user is an Administrator for another login account this will also include all LoginInfo objects that
		/// the user has been granted access or is the parent login account for.  Otherwise it should only contain LoginInfo objects the user is authorized to see.
		/// </summary>
		/// <param name="username">The username of the user that wants the LoginInfo Info and login accounts the user </param>
		/// <param name="password">The password of the user that wants the LoginInfo</param>
		/// <param name="ids">A list of login account ids that we are looking for.</param>
		/// <param name="suppressACLs">
		/// Default : false.  If set to true to not include Acl information on the login accounts being returned.  When set results in a major performance boost if the ACL information is not needed.
		/// </param>
		/// <param name="accountId">Account Id suppllied to filter the login accounts that are returned.  If left blank then the login information that is used is the current logins AccountId.</param>
		/// <param name="resellerId">Reseller Id supplied to filter the login accounts that are returned.  If left blank then the login information that is used is the current logins ResellerId.</param>
		/// <returns>
		/// An ApiResult containing a LoginInfo object containing the LoginInfo information and an array of LoginInfo
		/// objects containing all of the login accounts that the user has been authorized to control.
		/// </returns>
		public static ApiResult<List<LoginInfo>> GetLogins(
			string username, string password,
			List<Guid> ids = null, bool suppressACLs = false,
			Guid? accountId = null,
			Guid? resellerId = null)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetLogins(username, password, ids, suppressACLs, accountId, resellerId);
			return ParseLoginInfoListResponse(serializedResult);
		}

		/// <summary>
		/// Returns a page of LoginInfo objects based upon the username and password (Login Information) provided.  The page is then processed and parsed based upon the
		/// productId, the content is then returned to the user.
		/// </summary>
		/// <param name="username">The username of the person currently logged into the session.</param>
		/// <param name="password">The password of the person currently logged into the session.</param>
		/// <param name="productId">This product identifier is used to parse the results.  This does not effect filtering - filtering will be based upon the username and password provided.</param>
		/// <param name="page">If results span over multiple pages, this will determine if the batches of results after the first batch.  (Example: send page "2" pageSize "10" and it will return the second 10 logins).</param>
		/// <param name="itemsPerPage">The number of items to retrieve per page.</param>
		/// <param name="searchString">An optional string for searching/filtering usernames.  (Only searches on the front of usernames) (Example: if a username is "acme" a search string of "ac" would pull that username out)</param>
		/// <param name="sortCol">The column that the results should be sorted by.</param>
		/// <param name="sortDir">The direction the results should be sorted by (either asc for ascending or desc for descending).</param>
		/// <param name="accountId">An optional parameter to allow you to only bring back results where the parent login is the provided accountId.</param>
		/// <param name="resellerId">An optional parameter to allow you to provide a resellerId for users who are system admins to use for testing against specific resellers.</param>
		/// <returns>Returns an ApiResult where the result is a Generic object: of type Page.  This means that all of the login objects returned are wrapped in a page that contains paging information in addition to a collection/array/list of LoginInfo objects.</returns>
		public static ApiResult<Page<LoginInfo>> GetLogins_PagedSearch(
			string username, string password, Guid? productId = null, 
			int page = 1, int itemsPerPage = 10, string searchString = "",
			string sortCol = "last", string sortDir = "asc",
			Guid? accountId = null, Guid? resellerId = null )
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetLogins_PagedSearch(username, password,
			                                                                             productId, page,
			                                                                             itemsPerPage, searchString,
			                                                                             sortCol, sortDir, accountId,
			                                                                             resellerId);

			// The page arrives as items and is converted to a page of LoginInfo only after Success
			// is checked.
			var result = JSONSerializerHelper.Deserialize<ApiResult<Page<LoginInfoItem>>>(serializedResult, true);

			ApiResult<Page<LoginInfo>> ret = new ApiResult<Page<LoginInfo>>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				// The page conversion needs a non-null Result, so it runs only in the success
				// branch.
				ret.Result = result.Result.ToLoginInfoPage();
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// On failure Result is null, so no page object is returned.
				ret.Result = null; 
			}

			return ret;
		}

		public static ApiResult<List<LoginInfo>> GetLoginsByIdentityName(string username, string password, string identityName)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetLoginsByIdentityName(username, password, identityName);
			var result = JSONSerializerHelper.Deserialize<ApiResult<List<LoginInfoItem>>>(serializedResult, true);

			ApiResult<List<LoginInfo>> ret = new ApiResult<List<LoginInfo>>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";

				// A new list is built so the caller gets LoginInfo objects instead of the internal
				// item type.
				ret.Result = new List<LoginInfo>();

				// Each item is wrapped by the LoginInfo constructor, and the server's order is
				// kept.
				result.Result.ForEach(i => ret.Result.Add(new LoginInfo(i)));
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				ret.Result = null;
			}

			return ret;
		}

		public static ApiResult<List<string>> GetLoginsAllNoPermissions(string username, string password, Guid accountId)
        {
            string serializedResult = Internal.SecurityInterfaceRaw.GetLoginsAllNoPermissions(username, password, accountId);
            var result = JSONSerializerHelper.Deserialize<ApiResult<List<string>>>(serializedResult, true);

            ApiResult<List<string>> ret = new ApiResult<List<string>>();

            if (result.Success)
            {
                ret.Success = true;
                ret.ErrorString = "";

                // The strings are copied into a new list, so the returned list is not the
                // deserializer's instance.
                ret.Result = new List<string>();

                result.Result.ForEach(i => ret.Result.Add(i));
            }
            else
            {
                ret.Success = false;
                ret.ErrorString = result.ErrorString;
                ret.Result = null;
            }

            return ret;
        }

		/// <summary>
		/// Check if username is already in use
		/// </summary>
		/// <param name="username">username to check</param>
		/// <returns>true if username is already in use, false if not</returns>
		public static ApiResult<bool> CheckUserName(string username)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.CheckUserName(username);
			// This goes through ParseDirectResponse, so a malformed reply comes back as a failure
			// instead of throwing.
			return ParseDirectResponse<bool>(serializedResult);
        }

        /// <summary>
		/// Creates a login account.
		/// </summary>
		/// <param name="username">The username of the user creating the login.</param>
		/// <param name="password">The password of the user creating the login.</param>
		/// <param name="login">The LoginInfo information.  Note: Not all information is required.</param>
		/// <returns>Returns the created login info information.</returns>
		public static ApiResult<LoginInfo> CreateLogin(string username, string password, LoginInfo login)
		{
			// The login is converted to its item form before sending. Fields that are not set are
			// sent as they are.
			string serializedResult = Internal.SecurityInterfaceRaw.CreateLogin(username, password, login.ToLoginInfoItem());
			return ParseLoginInfoResponse(serializedResult);
		}

		/// <summary>
		/// Updates a login account
		/// </summary>
		/// <param name="username">The username of the user creating the login.</param>
		/// <param name="password">The password of the user creating the login.</param>
		/// <param name="login">The LoginInfo information.  Note: Not all information is required, but, the ID must be provided in order to update to the correct ID.</param>
		/// <returns>Returns the updated login info information.</returns>
		public static ApiResult<LoginInfo> SetLogin(string username, string password, LoginInfo login)
		{
			// The server uses the Id on the login to choose which record to update.
			string serializedResult = Internal.SecurityInterfaceRaw.SetLogin(username, password, login.ToLoginInfoItem());
			return ParseLoginInfoResponse(serializedResult);
		}

		/// <summary>
        /// Deletes the specified login account.
		/// </summary>
		/// <param name="username">The username of the user deleting the login.</param>
		/// <param name="password">The password of the user deleting the login.</param>
		/// <param name="login">The login information of the login account to delete.</param>
		/// <returns>True when the login account was deleted.</returns>
		public static ApiResult<bool> DeleteLogin(string username, string password, LoginInfo login)
		{
			// Only the Id of the given login is used. Its other fields are ignored when deleting.
			return DeleteLogin(username, password, login.Id);
		}

		/// <summary>
        /// Deletes the login.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="loginId">The login id.</param>
        /// <returns></returns>
		public static ApiResult<bool> DeleteLogin(string username, string password, Guid loginId)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.DeleteLogin(username, password, loginId);
			// A failed parse gives Result false, the same value as a refused delete, so Success
			// must be checked.
			return ParseDirectResponse<bool>(serializedResult);
		}

		/// <summary>
		/// Create an ACL for the specified LoginInfo.
		/// </summary>
		/// <param name="username">The username of the login that is creating this ACL (authentication info).</param>
		/// <param name="password">The password of the login that is creating this ACL (authentication info).</param>
		/// <param name="acl">The LoginAcl object that contains the ACL information that will be created. </param>
		/// <returns>Returns the Login Info for the Login where the ACL was created, while uncessary, this bubbles the information that is generally needed back to the client calling application.</returns>
		public static ApiResult<LoginInfo> CreateAcl(string username, string password, LoginACL acl)
		{
			// The reply is the affected login, not the ACL, so it goes through the login parser.
			string serializedResult = Internal.SecurityInterfaceRaw.CreateAcl(username, password, acl.ToLoginACLItem());
			return ParseLoginInfoResponse(serializedResult);
		}

		/// <summary>
		/// Update an ACL for the specified LoginInfo.
		/// </summary>
		/// <param name="username">The username of the login that is creating this ACL (authentication info).</param>
		/// <param name="password">The password of the login that is creating this ACL (authentication info).</param>
		/// <param name="acl">The LoginAcl object that contains the ACL information that will be updated. </param>
		/// <returns>Returns the Login Info for the Login where the ACL was updated.  This bubbles the information that is returned back to the client calling application.</returns>
		public static ApiResult<LoginInfo> SetAcl(string username, string password, LoginACL acl)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.SetAcl(username, password, acl.ToLoginACLItem());
			return ParseLoginInfoResponse(serializedResult);
		}

		/// <summary>
		/// Deletes the specified ACL from the specified login
		/// </summary>
		/// <param name="username">The username of the login that is creating this ACL (authentication info).</param>
		/// <param name="password">The password of the login that is creating this ACL (authentication info).</param>
		/// <param name="acl">The LoginAcl object that contains the ACL information that will be deleted.</param>
		/// <returns></returns>
		public static ApiResult<LoginInfo> DeleteAcl(string username, string password, LoginACL acl)
		{
			// A delete also returns the updated login, with the ACL already removed on the server.
			string serializedResult = Internal.SecurityInterfaceRaw.DeleteAcl(username, password, acl.ToLoginACLItem());
			return ParseLoginInfoResponse(serializedResult);
		}

		/// <summary>
        /// Sets the users own password.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="newPassword">The new password.</param>
        /// <param name="newDigitPassword">The new digit password.</param>
        /// <returns></returns>
		public static ApiResult<bool> SetMyPassword(string username, string password, string newPassword, string newDigitPassword = "")
		{
			string serializedResult = Internal.SecurityInterfaceRaw.SetMyPassword(username, password, newPassword, newDigitPassword);
			// The server's Result is copied on both branches, so a failure can still carry the
			// value the server sent.
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// This branch keeps the server's Result instead of forcing false, unlike the
				// recovery methods below.
				ret.Result = result.Result;
			}

			return ret;
		}

		/// <summary>
		/// Sets user's username/password
		/// </summary>
		/// <param name="username">Current user's username</param>
		/// <param name="password">Current user's password</param>
		/// <param name="newUsername">New username</param>
		/// <param name="newPassword">New password</param>
		/// <param name="newDigitPassword">New digit password (obsolete functionality)</param>
		/// <returns>True when update is successful False when it isnt</returns>
		public static ApiResult<bool> SetMyUsernameAndPassword(string username, string password, string newUsername, string newPassword, string newDigitPassword = "")
		{
			string serializedResult = Internal.SecurityInterfaceRaw.SetMyUsernameAndPassword(username, password, newUsername, newPassword, newDigitPassword);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// As in SetMyPassword, the server's Result is kept on failure.
				ret.Result = result.Result;
			}

			return ret;
		}

		/// <summary>
        /// Sets the users password.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="login">The login.</param>
        /// <returns></returns>
		public static ApiResult<bool> SetUsersPassword(string username, string password, LoginInfo login )
		{
			// The new password and digit password are read from the login's own fields, and its Id
			// picks the target.
			return SetUsersPassword(username, password, login.Id, login.PassWord, login.DigitPassWord);
		}

		/// <summary>
		/// Sets user's password
		/// </summary>
		/// <param name="username">Current user's username</param>
		/// <param name="password">Current user's password</param>
		/// <param name="loginId">Id of login whose password is to be changed </param>
		/// <param name="newPassword">New password</param>
		/// <param name="newDigitPassword">New digit password (obsolete functionality)</param>
		/// <returns>True when update is successful False when it isnt</returns>
		public static ApiResult<bool> SetUsersPassword(string username, string password, Guid loginId, string newPassword, string newDigitPassword = "")
		{
			string serializedResult = Internal.SecurityInterfaceRaw.SetUsersPassword(username, password, loginId, newPassword, newDigitPassword);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// The server's Result is kept on failure here as well.
				ret.Result = result.Result;
			}

			return ret;
		}

		public static ApiResult<bool> SetUsersUsernameAndPassword(string username, string password, LoginInfo login)
		{
		    // The username and passwords sent are the values currently on the login object. Its Id
		    // picks the target.
		    return SetUsersUsernameAndPassword(username, password, login.Id, login.UserName, login.PassWord, login.DigitPassWord);
		}

		/// <summary>
		/// Sets user's username/password
		/// </summary>
		/// <param name="username">Current user's username</param>
		/// <param name="password">Current user's password</param>
		/// <param name="loginId">Id of login whose username and password are to be changed </param>
		/// <param name="newUsername">New username</param>
		/// <param name="newPassword">New password</param>
		/// <param name="newDigitPassword">New digit password (obsolete functionality)</param>
		/// <returns>True when update is successful False when it isnt</returns>
		public static ApiResult<bool> SetUsersUsernameAndPassword(string username, string password, Guid loginId, string newUsername, string newPassword, string newDigitPassword = "")
		{
			string serializedResult = Internal.SecurityInterfaceRaw.SetUsersUsernameAndPassword(username, password, loginId, newUsername, newPassword, newDigitPassword);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// The server's Result is kept on failure, the same as in the other set methods.
				ret.Result = result.Result;
			}

			return ret;
		}
		
		/// <summary>
		/// Creates a token to reset password that will be put in the password
		/// reset email. The token is valid for a predetermined period of time
		/// after its created.
		/// </summary>
		/// <param name="username">Username </param>
		/// <returns>Token as string </returns>
		public static ApiResult<Guid> GeneratePasswordRecoveryTokenId(string username)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GeneratePasswordRecoveryTokenId(username);
			var result = JSONSerializerHelper.Deserialize<ApiResult<string>>(serializedResult, true);

			ApiResult<Guid> ret = new ApiResult<Guid>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";

				try 
				{
					// new Guid(string) throws on null or badly formatted text. The catch turns
					// that into a failure, even though the server reported success.
					ret.Result = new Guid(result.Result);
				}
				catch 
				{
					// Success was set to true just above. It is overwritten here, so a token that
					// cannot be parsed is never returned as a success.
					ret.Success = false;
					ret.ErrorString = "Could not parse the return value into a TokenId.";
					// Guid.Empty marks "no token" on every failure path of this method.
					ret.Result = Guid.Empty;
				}
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				ret.Result = Guid.Empty;
			}

			return ret;
		}

		/// <summary>
		/// Sending password recovery email
		/// </summary>
		/// <param name="username">Username </param>
		/// <param name="tokenId">Id of the token </param>
		/// <param name="fromAddress">The Reply To address</param>
		/// <param name="emailSubject">Subject line of email </param>
		/// <param name="emailBody">Body of email as html </param>
		/// <param name="tokenReplace">This text will be used in the email message and will be replaced with the ResetLink</param>
		/// <returns>True when request is successful False when it isnt </returns>
		public static ApiResult<bool> SendPasswordRecoveryEmail(string username, Guid tokenId, string fromAddress, string emailSubject, string emailBody, string tokenReplace)
		{
			// The HTML body is sent as a file attachment instead of a plain string parameter.
			FileDetail fileDetail = new FileDetail();
			fileDetail.ContentType = "text/html; charset=utf-8";
			fileDetail.FileContents = System.Text.Encoding.UTF8.GetBytes(emailBody);
			// ContentLength must be the byte count of the encoded body, not emailBody.Length. The
			// two match only when every character encodes to a single byte.
			fileDetail.ContentLength = fileDetail.FileContents.Length;
			fileDetail.Filename = "emailbody.html";

			// tokenReplace is passed alongside the body. The server replaces that text in the body
			// with the reset link.
			string serializedResult = Internal.SecurityInterfaceRaw.SendPasswordRecoveryEmail(username, tokenId, fromAddress, emailSubject, fileDetail.ToFileItem(), tokenReplace);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				// On success Result is always true, whatever value the server sent.
				ret.Result = true;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				ret.Result = false;
			}

			return ret;
		}

		/// <summary>
		/// Check if token is still valid
		/// </summary>
		/// <param name="validationToken">Token to validate</param>
		/// <returns>True if the token is valid, false if the token is expired or not found</returns>
		public static ApiResult<bool> VerifyPasswordRecoveryToken(string validationToken)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.VerifyPasswordRecoveryToken(validationToken);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				// Result is forced to true on success and false on failure, so it always matches
				// Success.
				ret.Result = true;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				ret.Result = false;
			}

			return ret;
		}

		/// <summary>
		/// Reset user password using token
		/// </summary>
		/// <param name="validationToken">Token </param>
		/// <param name="newPassword">New password </param>
		/// <returns>True when update is successful False when it isnt</returns>
		public static ApiResult<bool> ResetUserPasswordUsingToken(string validationToken, string newPassword)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.ResetUserPasswordUsingToken(validationToken, newPassword);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				// Result is forced from Success, not taken from the server's value.
				ret.Result = true;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				ret.Result = false;
			}

			return ret;
		}

		/// <summary>
		/// Reset user username and password using token
		/// </summary>
		/// <param name="validationToken">Token </param>
		/// <param name="newUsername">New username</param>
		/// <param name="newPassword">New password </param>
		/// <returns>True when update is successful False when it isnt</returns>
		public static ApiResult<bool> ResetUserUsernameAndPasswordUsingToken(string validationToken, string newUsername, string newPassword)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.ResetUserUsernameAndPasswordUsingToken(validationToken, newUsername, newPassword);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if ( result.Success )
			{
				ret.Success = true;
				ret.ErrorString = "";
				// Result follows Success, the same as in ResetUserPasswordUsingToken.
				ret.Result = true;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				ret.Result = false;
			}

			return ret;
		}

		/// <summary>
		/// Configures the Security Api for a Custom IdentityProvider.
		/// </summary>
		/// <param name="username">Your Password Recovery API is considered a service account and must be authenticated in order 
		/// to perform various service account based actions. This is your service account username.</param>
		/// <param name="password">This is the password for your service account (Password Recovery).</param>
		/// <param name="providerName">Your IdentityProviders class name.</param>
		/// <param name="newIdentityConfig">The application and account specific settings for your IdentityProvider.</param>
		/// <returns>True when update is successful false when it isnt.</returns>
		public static ApiResult<bool> SetIdentityProvider(string username, string password,
														  string providerName, IdentityProviderInformation newIdentityConfig)
		{
			// Only the name/value list of the configuration object is sent. Other members of
			// IdentityProviderInformation are not transmitted.
			string serializedResult = Internal.SecurityInterfaceRaw.SetIdentityProvider(username, password,
																						providerName,
																						newIdentityConfig.NameValueItemList);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// Failure always gives false. Success passes on the server's value, which may also
				// be false.
				ret.Result = false;
			}

			return ret;
		}

		/// <summary>
		/// Configures the Security Api for a Custom IdentityProvider.
		/// </summary>
		/// <param name="username">Your Password Recovery API is considered a service account and must be authenticated in order 
		/// to perform various service account based actions. This is your service account username.</param>
		/// <param name="password">This is the password for your service account (Password Recovery).</param>
		/// <param name="providerName">Your IdentityProviders class name.</param>
		/// <param name="certificate">The App servers security certificate(cert.pem).</param>
		/// <returns>True when update is successful false when it isnt.</returns>
		public static ApiResult<bool> SetIdentityProvider(string username, string password,
														  string providerName, string certificate)
		{
			// This overload sends the certificate text instead of a settings list. It uses the
			// same endpoint name.
			string serializedResult = Internal.SecurityInterfaceRaw.SetIdentityProvider(username, password,
																						providerName,
																						certificate);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				ret.Result = false;
			}

			return ret;
		}

		/// <summary>
		/// Gets the identity provider config information for the provided IdentityProvider. 
		/// </summary>
		/// <param name="providerName">The name of the IdentityProvider.</param>
		/// <returns>A NameValue List of the Identity Provider options.</returns>
		public static ApiResult<IdentityProviderInformation> GetIdentityProvider(string providerName)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetIdentityProvider(providerName);
			var result = JSONSerializerHelper.Deserialize<ApiResult<List<NameValueItem>>>(serializedResult, true);

			ApiResult<IdentityProviderInformation> ret = new ApiResult<IdentityProviderInformation>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				// The name/value list is wrapped in an IdentityProviderInformation object.
				ret.Result = new IdentityProviderInformation(result.Result);
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// Failure returns an empty information object instead of null, so callers can read
				// it without a null check.
				ret.Result = new IdentityProviderInformation();
			}

			return ret;
		}

		/// <summary>
		/// Gets the identity provider config information for the provided IdentityProvider. 
		/// </summary>
		/// <param name="accountId">Id of the account.</param>
		/// <returns>A NameValue List of the Identity Provider options.</returns>
		public static ApiResult<IdentityProviderInformation> GetIdentityProvider(Guid accountId)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetIdentityProvider(accountId);
			var result = JSONSerializerHelper.Deserialize<ApiResult<List<NameValueItem>>>(serializedResult, true);

			ApiResult<IdentityProviderInformation> ret = new ApiResult<IdentityProviderInformation>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = new IdentityProviderInformation(result.Result);
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// As above, failure gives an empty object rather than null.
				ret.Result = new IdentityProviderInformation();
			}

			return ret;
		}

		/// <summary>
		/// Gets the authentication token
		/// </summary>
		/// <param name="providerName">Name of the Identity provider.</param>
		/// <param name="authenticationString">The authentication string.</param>
		/// <param name="authenticationType">Type of the authentication.</param>
		public static ApiResult<string> GetAuthenticationToken(string providerName, string authenticationString, string authenticationType)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetAuthenticationToken(providerName, authenticationString, authenticationType);
			var result = JSONSerializerHelper.Deserialize<ApiResult<string>>(serializedResult, true);

			ApiResult<string> ret = new ApiResult<string>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// InfoString is forwarded only on failure, so callers can show server details
				// about the refused authentication.
				ret.InfoString = result.InfoString;
				// The token is the empty string on failure, never null.
				ret.Result = string.Empty;
			}

			return ret;
		}

		/// <summary>
		/// Refreshes an authentication token if it is valid
		/// </summary>
		/// <param name="token">Token to refresh.</param>
		/// <param name="websiteSessionId">The website session Id.</param>
		public static ApiResult<string> RefreshAuthenticationToken(string token, string websiteSessionId = null)
		{
			// websiteSessionId may be null. It is passed through unchanged.
			string serializedResult = Internal.SecurityInterfaceRaw.RefreshAuthenticationToken(token, websiteSessionId);
			var result = JSONSerializerHelper.Deserialize<ApiResult<string>>(serializedResult, true);

			ApiResult<string> ret = new ApiResult<string>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// As with GetAuthenticationToken, InfoString is forwarded only on the failure
				// path.
				ret.InfoString = result.InfoString;
				ret.Result = string.Empty;
			}

			return ret;
		}

		/// <summary>
        /// Sets the users name id.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="login">The login.</param>
        /// <returns></returns>
		public static ApiResult<bool> SetUsersNameId(string username, string password, LoginInfo login)
		{
		    // The name id and target Id are both read from the login object.
		    return SetUsersNameId(username, password, login.Id, login.NameId);
		}

		/// <summary>
        /// Sets the users name id.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="loginId">The login id.</param>
        /// <param name="nameId">The name id.</param>
        /// <returns></returns>
		public static ApiResult<bool> SetUsersNameId(string username, string password, Guid loginId, string nameId)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.SetUsersNameId(username, password, loginId, nameId);
			var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(serializedResult, true);

			ApiResult<bool> ret = new ApiResult<bool>();

			if (result.Success)
			{
				ret.Success = true;
				ret.ErrorString = "";
				ret.Result = result.Result;
			}
			else
			{
				ret.Success = false;
				ret.ErrorString = result.ErrorString;
				// The server's Result is kept on failure.
				ret.Result = result.Result;
			}
			
			return ret;
		}

		/// <summary>
		/// Creates a mfa config and delivers the configuration through the provided delivery destination.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="mfaPolicyConfigType">Enum that describes the configuration with which method type this config is to be setup with.</param>
		/// <param name="destination">Destination phone, email address etc. where the code is to be delivered.</param>
		/// <returns>The Id of the newly created config. Will return Guid.Empty if failure.</returns>
		public static ApiResult<MfaConfigCreationResultContainer> CreateMFA(string username, string password,
			MfaPolicyConfigType mfaPolicyConfigType, BaseDeliveryDestination destination)
		{
			// The destination must be converted to its item form before the raw call, which
			// accepts only that form.
			var destitem = Helper.ToDeliveryDesinationItem(destination);
			var serializedResult = Internal.SecurityInterfaceRaw.CreateMFA(username, password, mfaPolicyConfigType, destitem);
			// Transport errors and error results are handled by Helper.ProcessResults. This method
			// adds no checks of its own.
			var result = Helper.ProcessResults<MfaConfigCreationResultContainer>(serializedResult);

			return result;
		}

		/// <summary>
		/// Verify 2 factor authentication.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="number"></param>
		/// <param name="timestamp"></param>
		/// <param name="authenticationType"></param>
		/// <returns></returns>
		public static ApiResult<bool> Verify2FactorAuthentication(string username, string password,
			string number, DateTime timestamp, TwoFactorAuthenticationType authenticationType)
		{
			// number and timestamp are passed through as given, and the time is not converted
			// here.
			var serializedResult = Internal.SecurityInterfaceRaw.Verify2FactorAuthentication(username, password,
				number, timestamp, authenticationType);

			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Authenticate with an MFA user.
		/// </summary>
		/// <param name="username">MFA user Username</param>
		/// <param name="password">MFA user Password</param>
		/// <param name="websiteSessionId">Place holder value to pass into the session information for authentication 
		///	(but whose logic is handled at the application level.)</param>
		/// <returns></returns>
		public static ApiResult<MfaUserConfigsContainer> Authenticate_Mfa(string username, string password,
			string websiteSessionId = null)
		{
			// websiteSessionId may be null. It is only passed to the server.
			var serializedResult = Internal.SecurityInterfaceRaw.Authenticate_Mfa(username, password, websiteSessionId);
			var result = Helper.ProcessResults<MfaUserConfigsContainer>(serializedResult);

			return result;
		}

		/// <summary>
		/// Authenticate with an MFA service.
		/// </summary>
		/// <param name="username">MFA user Username</param>
		/// <param name="password">MFA user Password</param>
		/// <param name="websiteSessionId">Place holder value to pass into the session information for authentication 
		///	(but whose logic is handled at the application level.)</param>
		/// <returns></returns>
		public static ApiResult<MfaUserConfigsContainer> Authenticate_Mfa_Reseller(string username, string password,
			string websiteSessionId = null)
		{
			// Same as Authenticate_Mfa but with the reseller endpoint. The result type is the
			// same.
			var serializedResult = Internal.SecurityInterfaceRaw.Authenticate_Mfa_Reseller(username, password, websiteSessionId);
			var result = Helper.ProcessResults<MfaUserConfigsContainer>(serializedResult);

			return result;
		}

		/// <summary>
		/// Send a MFA Token or code though SMS, phone or email.
		/// </summary>
		/// <param name="username">MFA user Username</param>
		/// <param name="password">MFA user Password</param>
		/// <param name="mfaConfigId">MFA configuration id.</param>
		/// <param name="whiteLabelBrand">The white label brand.</param>
		public static ApiResult<bool> SendToken_Mfa(string username, string password,
			Guid mfaConfigId, string whiteLabelBrand = "PrireNia")
		{
			// whiteLabelBrand defaults to a fixed text and is passed through unchanged.
			var serializedResult = Internal.SecurityInterfaceRaw.SendToken_Mfa(username, password, mfaConfigId, whiteLabelBrand);
			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Validate an Mfa Code or Token. When the user's state is in "Verifying" mode, an add of the method type
		/// takes place and verification is turned off for this type.
		/// </summary>
		/// <param name="username">MFA user Username</param>
		/// <param name="password">MFA user Password</param>
		/// <param name="mfaConfigId">MFA configuration id.</param>
		/// <param name="dateTimeUtc">Datetime the code was generated incorporating possible lag between server and client
		///	Must be universale (UTC) time.</param>
		/// <param name="token">The Code or Token to validate.</param>
		/// <returns></returns>
		public static ApiResult<bool> ValidateToken_Mfa(string username, string password,
			Guid mfaConfigId, DateTime dateTimeUtc, string token)
		{
			// dateTimeUtc is not converted here, so a local time would be sent as it is. The
			// caller must pass UTC.
			var serializedResult = Internal.SecurityInterfaceRaw.ValidateToken_Mfa(username, password, mfaConfigId, dateTimeUtc, token);
			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Reset a user's MFO config settings to state: 'New'
		/// </summary>
		/// <param name="username">MFA user Username</param>
		/// <param name="password">MFA user Password</param>
		/// <param name="loginId">The Login id whose associated MFA configs we are resetting</param>
		public static ApiResult<bool> ResetUserMfaConfigs(string username, string password,
			Guid loginId)
		{
			// Resets every MFA configuration of the given login, not a single one.
			var serializedResult = Internal.SecurityInterfaceRaw.ResetUserMfaConfigs(username, password, loginId);
			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Delete a user's MFO configs
		/// </summary>
		/// <param name="username">MFA user Username</param>
		/// <param name="password">MFA user Password</param>
		/// <param name="loginId">The Login id whose associated MFA configs we are deleting</param>
		public static ApiResult<bool> DeleteUserMfaConfigs(string username, string password,
			Guid loginId)
		{
			// Deletes every MFA configuration of the login. Use DeleteMfaConfig to remove just
			// one.
			var serializedResult = Internal.SecurityInterfaceRaw.DeleteUserMfaConfigs(username, password, loginId);
			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Delete a single user's MFO config
		/// </summary>
		/// <param name="username">MFA user Username</param>
		/// <param name="password">MFA user Password</param>
		/// <param name="mfaConfigId">The id of the MFA config to delete</param>
		public static ApiResult<bool> DeleteMfaConfig(string username, string password,
			Guid mfaConfigId)
		{
			var serializedResult = Internal.SecurityInterfaceRaw.DeleteMfaConfig(username, password, mfaConfigId);
			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Forces a regeneration of the secret key on the ApiKey By ApiKeyId.
		///
		/// Should use this when the secret has been compromised or is deemed insecure.
		/// </summary>
		/// <param name="username">Username to use to authorize the action.</param>
		/// <param name="password">Password to use to authorize the action.</param>
		/// <param name="apiKeyId">The api key ID to regen the secret key for.</param>
		/// <returns></returns>
		public static ApiResult<ApiKeyInfo> RegenerateApiKey(string username, string password, Guid apiKeyId)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.RegenerateApiKey(username, password, apiKeyId);
			// The reply is read as ApiKeyInfoItem and mapped to ApiKeyInfo by the delegate.
			var result = Helper.ProcessResults<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Forces a regeneration of the secret key on the ApiKey By ApiKeyId.
		///
		/// Should use this when the secret has been compromised or is deemed insecure.
		/// </summary>
		/// <param name="apiKey">Api key to use to authorize the action. (admin level only)</param>
		/// <param name="apiKeyId">The api key ID to regen the secret key for.</param>
		/// <returns></returns>
		public static ApiResult<ApiKeyInfo> RegenerateApiKey(string apiKey, Guid apiKeyId)
		{
			// This overload authorizes with an API key instead of a username and password. The
			// mapping is the same.
			string serializedResult = Internal.SecurityInterfaceRaw.RegenerateApiKey(apiKey, apiKeyId);
			var result = Helper.ProcessResults<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Creates a new api key for the purposes of machine to machine communications. The
		/// request is authorized with the authenticated user's AccountId.
		/// </summary>
		/// <param name="username">Username to use to authorize the action.</param>
		/// <param name="password">Password to use to authorize the action.</param>
		/// <param name="accountId">The AccountId of the login that the API key is to authorize as.</param>
		/// <param name="apiKeyInfo">Details of the ApiKey to create.</param>
		public static ApiResult<ApiKeyInfo> CreateApiKey(string username, string password, Guid accountId, ApiKeyInfo apiKeyInfo)
		{
			// The public ApiKeyInfo is converted to its item form before sending.
			ApiKeyInfoItem apiKeyInfoItem = new ApiKeyInfoItem(apiKeyInfo);

			string serializedResult = Internal.SecurityInterfaceRaw.CreateApiKey(username, password, accountId, apiKeyInfoItem);
			var result = Helper.ProcessResults<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Creates a new api key for the purposes of machine to machine communications. The
		/// request is authorized with the ApiKey.
		/// </summary>
		/// <param name="apiKey">Key to use to authorize the action.</param>
		/// <param name="accountId">The AccountId of the login that the API key is to authorize as.</param>
		/// <param name="apiKeyInfo">Details of the ApiKey to create.</param>
		public static ApiResult<ApiKeyInfo> CreateApiKey(string apiKey, Guid accountId, ApiKeyInfo apiKeyInfo)
		{
			ApiKeyInfoItem apiKeyInfoItem = new ApiKeyInfoItem(apiKeyInfo);

			string serializedResult = Internal.SecurityInterfaceRaw.CreateApiKey(apiKey, accountId, apiKeyInfoItem);
			var result = Helper.ProcessResults<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Updates an api key. The api key to update must be provided on the apiKeyInfo object. If it isn't
		/// provided the status cannot be retrieved and the request will fail.
		/// 
		/// To get the id use one of the GetApiKey(...) methods. Note that the key will be obfuscated in the
		/// results provided.
		/// </summary>
		/// <param name="username">Username to use to authorize the action.</param>
		/// <param name="password">Password to use to authorize the action.</param>
		/// <param name="accountId">The AccountId of the login that the API key is to authorize as.</param>
		/// <param name="apiKeyInfo">Details of the ApiKey to update.</param>
		public static ApiResult<ApiKeyInfo> SetApiKey(string username, string password, Guid accountId, ApiKeyInfo apiKeyInfo)
		{
			// The key to update must be set on apiKeyInfo. It is carried into the item form
			// unchanged.
			ApiKeyInfoItem apiKeyInfoItem = new ApiKeyInfoItem(apiKeyInfo);

			string serializedResult = Internal.SecurityInterfaceRaw.SetApiKey(username, password, accountId, apiKeyInfoItem);
			var result = Helper.ProcessResults<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Updates an api key. The api key to update must be provided on the apiKeyInfo object. If it isn't
		/// provided the status cannot be retrieved and the request will fail.
		///
		/// To get the id use one of the GetApiKey(...) methods. Note that the key will be obfuscated in the
		/// results provided.
		/// </summary>
		/// <param name="apiKey">Api key to use to authorize the action (admin level).</param>
		/// <param name="accountId">The AccountId of the login that the API key is to authorize as.</param>
		/// <param name="apiKeyInfo">Details of the ApiKey to update.</param>
		public static ApiResult<ApiKeyInfo> SetApiKey(string apiKey, Guid accountId, ApiKeyInfo apiKeyInfo)
		{
			ApiKeyInfoItem apiKeyInfoItem = new ApiKeyInfoItem(apiKeyInfo);

			string serializedResult = Internal.SecurityInterfaceRaw.SetApiKey(apiKey, accountId, apiKeyInfoItem);
			var result = Helper.ProcessResults<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Deletes a specific API Key.
		/// Use GetApiKey to Get details on what ApiKeys are stored on the server.
		/// </summary>
		/// <param name="username">Username</param>
		/// <param name="password">Password</param>
		/// <param name="apiKeyId">API Key to delete.</param>
		/// <returns>True if the delete operation was successful.</returns>
		public static ApiResult<bool> DeleteApiKey(string username, string password, Guid apiKeyId)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.DeleteApiKey(username, password, apiKeyId);
			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Deletes a specific API Key.
		/// Use GetApiKey to Get details on what ApiKeys are stored on the server.
		/// </summary>
		/// <param name="apiKey">Admin API Key that can be used to modify any API key.</param>
		/// <param name="apiKeyId">API Key to delete.</param>
		/// <returns>True if the delete operation was successful.</returns>
		public static ApiResult<bool> DeleteApiKey(string apiKey, Guid apiKeyId)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.DeleteApiKey(apiKey, apiKeyId);
			var result = Helper.ProcessResults<bool>(serializedResult);

			return result;
		}

		/// <summary>
		/// Gets a list of API keys for the authorized user.
		/// </summary>
		/// <param name="username">Username</param>
		/// <param name="password">Password</param>
		/// <param name="accountId">Filter the results to just the specified account. If no account specified all keys that the login
		/// is authorized for will be returned.</param>
		/// <param name="suppressAcls">If true, will return ApiKeys for all sub login accounts.</param>
		/// <param name="showSecret">If true, will return full key for each ApiKey. Otherwise it isn't possible to sniff the for the
		/// key to authenticate the request.</param>
		/// <returns></returns>
		public static ApiResult<List<ApiKeyInfo>> GetApiKey(string username, string password, Guid accountId, bool suppressAcls, bool showSecret)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetApiKey(username, password, accountId, suppressAcls, showSecret);
			// Each item in the list is mapped with the same ApiKeyInfo constructor as the
			// single-key methods.
			var result = Helper.ProcessResultList<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Gets a list of API keys for the authorized user.
		/// </summary>
		/// <param name="apiKey">Admin API key to authenticate the request with (to see all keys).</param>
		/// <param name="accountId">Filter the results to just the specified account. If no account specified all keys that the login
		/// is authorized for will be returned.</param>
		/// <param name="suppressAcls">If true, will return ApiKeys for all sub login accounts.</param>
		/// <param name="showSecret">If true, will return full key for each ApiKey. Otherwise it isn't possible to sniff the for the
		/// key to authenticate the request.</param>
		/// <returns></returns>
		public static ApiResult<List<ApiKeyInfo>> GetApiKey(string apiKey, Guid accountId, bool suppressAcls, bool showSecret)
		{
			string serializedResult = Internal.SecurityInterfaceRaw.GetApiKey(apiKey, accountId, suppressAcls, showSecret);
			var result = Helper.ProcessResultList<ApiKeyInfo, ApiKeyInfoItem>(serializedResult, (infoItem => new ApiKeyInfo(infoItem)));

			return result;
		}

		/// <summary>
		/// Checks a users website session to see if its been invalidated.
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="websiteSessionId"></param>
		/// <returns>API Result that signifies if the user's website session is valid.  LoginSessionStates are also included.</returns>
		public static ApiResult<LoginSessionState> CheckWebsiteSession(Guid userId, string websiteSessionId)
		{
			// The reply text is turned into a LoginSessionState by ParseWebsiteSessionResponse.
			var serializedResult = Internal.SecurityInterfaceRaw.CheckWebsiteSession(userId, websiteSessionId);

			return ParseWebsiteSessionResponse(serializedResult);
		}

		/// <summary>
		/// Every exception thrown while the response is read, including the one for a null result,
		/// ends here. The caller always gets an ApiResult back and never an exception.
		/// </summary>
		internal static ApiResult<T> ParseDirectResponse<T>(string response)
		{
			try
			{
				// An error reply that deserializes cleanly is returned unchanged, so the server's
				// own Success, ErrorString and InfoString reach the caller.
				var result = JSONSerializerHelper.Deserialize<ApiResult<T>>(response, true);
				// A deserializer result of null (for example from an empty response) is treated as
				// a failure. It goes through the same catch block as malformed JSON.
				if (result == null)
				{
					throw new InvalidOperationException("The response was empty.");
				}

				return result;
			}
			catch (Exception)
			{
				// Malformed and empty responses both produce this fixed message. Result is
				// default(T), so it is null for reference types and false or zero for value types.
				return new ApiResult<T>
					       {
						       Success = false,
						       ErrorString = "Unable to parse the Security API response.",
							   InfoString = "The response was malformed or incompatible.",
						       Result = default(T)
					       };
			}
		}

		/// <summary>
		/// Two stages. Parse failures keep the server's messages. Failures while mapping items to
		/// LoginInfo get a message of their own, so a caller can tell a rejected request from a
		/// response it could not read.
		/// </summary>
		internal static ApiResult<List<LoginInfo>> ParseLoginInfoListResponse(string response)
		{
			// Any failure inside ParseDirectResponse already comes back as an ApiResult with
			// Success false, so only the Success flag needs checking here.
			ApiResult<List<LoginInfoItem>> result = ParseDirectResponse<List<LoginInfoItem>>(response);
			if (!result.Success)
			{
				return new ApiResult<List<LoginInfo>>
				{
					Success = false,
					ErrorString = result.ErrorString,
					InfoString = result.InfoString,
					Result = null
				};
			}

			// If the server reports success but sends no list, Select throws
			// ArgumentNullException. That is caught below and reported as a mapping failure, not
			// as an empty list.
			try
			{
				// InfoString is passed through on success too, so notes from the server are not
				// lost. Items keep their order, and one bad item fails the whole list.
				return new ApiResult<List<LoginInfo>>
				{
					Success = true,
					ErrorString = string.Empty,
					InfoString = result.InfoString,
					Result = result.Result.Select(item => item.ToLoginInfo()).ToList()
				};
			}
			catch (Exception)
			{
				return new ApiResult<List<LoginInfo>>
				{
					Success = false,
					ErrorString = "Unable to map the login-list response.",
					InfoString = "The response was malformed or incompatible.",
					Result = null
				};
			}
		}

		/// <summary>
		/// Same two-stage rule as the list parser, for a single login. CreateLogin, SetLogin and
		/// the ACL methods all depend on it.
		/// </summary>
		internal static ApiResult<LoginInfo> ParseLoginInfoResponse(string response)
		{
			ApiResult<LoginInfoItem> result = ParseDirectResponse<LoginInfoItem>(response);
			if (!result.Success)
			{
				return new ApiResult<LoginInfo>
				{
					Success = false,
					ErrorString = result.ErrorString,
					InfoString = result.InfoString,
					Result = null
				};
			}

			// Any exception while mapping the item, including a missing result on a success reply,
			// turns into a failed ApiResult instead of being thrown.
			try
			{
				return new ApiResult<LoginInfo>
				{
					Success = true,
					ErrorString = string.Empty,
					InfoString = result.InfoString,
					Result = result.Result.ToLoginInfo()
				};
			}
			catch (Exception)
			{
				return new ApiResult<LoginInfo>
				{
					Success = false,
					ErrorString = "Unable to map the login response.",
					InfoString = "The response was malformed or incompatible.",
					Result = null
				};
			}
		}

		/// <summary>
		/// The server sends the session state as text, and it is turned into the enum here.
		/// Helper.ProcessResults handles the transport and error layer first.
		/// </summary>
		internal static ApiResult<LoginSessionState> ParseWebsiteSessionResponse(string response)
		{
			var result = Helper.ProcessResults<string>(response);
			if (!result.Success)
			{
				// On failure Result is left at the enum's default value. Callers must check
				// Success before reading the state.
				return new ApiResult<LoginSessionState>
				{
					Success = false,
					ErrorString = result.ErrorString,
					InfoString = result.InfoString
				};
			}

			LoginSessionState state;
			// The parse ignores case, so "active" and "Active" give the same member. Enum.TryParse
			// also accepts numeric text, and a number such as "7" succeeds even if no member has
			// that value.
			if (!Enum.TryParse(result.Result, true, out state))
			{
				return new ApiResult<LoginSessionState>
				{
					Success = false,
					ErrorString = "The website-session state was not recognized.",
					InfoString = "The response was malformed or incompatible."
				};
			}

			// InfoString from the server is passed on together with the parsed state.
			return new ApiResult<LoginSessionState>
			{
				Success = true,
				ErrorString = string.Empty,
				InfoString = result.InfoString,
				Result = state
			};
		}
	}
}
