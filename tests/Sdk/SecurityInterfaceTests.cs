/*
 * Runs SecurityInterface against the fax service that the shared FaxApiFixture starts: sign-in,
 * refusals, MFA, logins, ACLs, passwords, recovery, API keys and identity providers. The
 * constructor points the static SecurityInterface and ProfileInterfaceRaw templates at the fixture
 * before each test. Most tests that change a login first make a throwaway one through the A/AP
 * login with NewLogin and delete it at the end, so the seeded data stays as the other tests expect
 * it. Codes and tokens that the service mails out are read back with FromLastMail, which asks the
 * service for the last mail it kept for an address.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FaxApi;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>
	/// SecurityInterface's jobs against the stand-in (seed: stubs/FaxApi/data.json). Tests that change a login make their own
	/// through alice and delete it at the end.
	/// </summary>
	[Collection("FaxApi")]
	public class SecurityInterfaceTests
	{
		/// <summary>
		/// These ids must match the seeded data file, since assertions compare the service's
		/// replies against them.
		/// </summary>
		static readonly Guid Alice = new Guid("c1000000-0000-4000-8000-000000000001"), Account = new Guid("a1000000-0000-4000-8000-000000000001"),
			Line = new Guid("b1000000-0000-4000-8000-000000000001"), F2E = new Guid("b1000000-0000-4000-8000-000000000002");
		/// <summary>
		/// A/AP sign in as the seeded login that creates and deletes the test logins. Pass is the
		/// password that every NewLogin login starts with.
		/// </summary>
		const string A = "alice", AP = "alice-pass", Pass = "first-pass";

		public SecurityInterfaceTests(FaxApiFixture fixture)
		{
			// xUnit builds a new instance for each test, so both templates are set again before
			// every test. They are static, so they apply process-wide.
			SecurityInterface.RestUrlTemplate = ProfileInterfaceRaw.RestUrlTemplate = fixture.RestUrlTemplate;
		}

		static LoginInfo NewLogin(string prefix)
		{
			// Eight hex characters of a new Guid keep the names unique across tests and runs that
			// share one service. Asserting success here stops the test with the service's error
			// text instead of failing later on a null Result.
			var created = SecurityInterface.CreateLogin(A, AP, new LoginInfo { UserName = prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8), PassWord = Pass });
			Assert.True(created.Success, created.ErrorString);
			return created.Result;
		}

		/// <summary>The first group of the pattern in the body of the last mail the stand-in kept for that address.</summary>
		static string FromLastMail(string to, string pattern)
		{
			var http = new wwHttp();
			http.AddPostKey("To", to);
			// The lookup goes through the same URL template with its own method name and posts the
			// address as "To". The reply is an ApiResult wrapping a string map whose "Body" entry
			// is searched.
			var mail = JsonConvert.DeserializeObject<ApiResult<Dictionary<string, string>>>(http.GetUrl(string.Format(SecurityInterface.RestUrlTemplate, "StandIn_LastMail")));
			// When the pattern does not match, Groups[1].Value is an empty string, so a missing
			// code shows up as a failed check rather than an exception.
			return Regex.Match(mail.Result["Body"], pattern).Groups[1].Value;
		}

		[Fact]
		public void SignIn_ByPasswordKeyAndToken_TracksWebsiteSessionsAndLogsEvents()
		{
			Assert.True(SecurityInterface.Authenticate(A, AP).Success);
			// A single argument signs in by API key instead of user name and password.
			Assert.True(SecurityInterface.Authenticate("alice-api-key-0001").Success);
			// web1 and web2 are two website session ids for the same login.
			string token = SecurityInterface.AuthenticateWithToken(A, AP).Result, web1 = Guid.NewGuid().ToString(), web2 = Guid.NewGuid().ToString();
			string refreshed = SecurityInterface.RefreshAuthenticationToken(token, web1).Result;
			// Refreshing replaced the token: the old one no longer resolves to a login, while the
			// refreshed one resolves to the seeded login.
			Assert.False(SecurityInterface.GetLoginInfo(token, "password").Success);
			Assert.Equal(Alice, SecurityInterface.GetLoginInfo(refreshed, "password").Result.Id);
			Assert.Equal(LoginSessionState.Valid, SecurityInterface.CheckWebsiteSession(Alice, web1).Result);
			SecurityInterface.RefreshAuthenticationToken(refreshed, web2);
			// Refreshing again with web2 moves the login's website session there, so web1 now
			// reads as Taken.
			Assert.Equal(LoginSessionState.Taken, SecurityInterface.CheckWebsiteSession(Alice, web1).Result);
			Assert.True(SecurityInterface.Log_UserLoginEvent(Alice, Account).Result);
			Assert.True(SecurityInterface.Log_UserLoginEvent_Timeout(Alice, Account).Result);
		}

		[Fact]
		public void Refusals_WrongPasswordAndUnknownLogin_GiveTheCodesFailureValues()
		{
			var wrong = SecurityInterface.Authenticate(A, "not-her-pass");
			Assert.False(wrong.Success);
			Assert.Contains("Wrong password", wrong.ErrorString);
			Assert.False(SecurityInterface.Authenticate("nobody", "x").Success);
			// Each refusal comes back as its method's own failure value: -1 for a count,
			// Guid.Empty for a token id, false for a log event, and an empty string for a token.
			Assert.Equal(-1, SecurityInterface.GetLoginCount(A, "not-her-pass").Result);
			Assert.Equal(Guid.Empty, SecurityInterface.GeneratePasswordRecoveryTokenId("nobody").Result);
			Assert.False(SecurityInterface.Log_UserLoginEvent(Guid.NewGuid(), Account).Result);
			var refresh = SecurityInterface.RefreshAuthenticationToken("no-such-token");
			Assert.False(refresh.Success);
			Assert.Equal("", refresh.Result);
		}

		[Fact]
		public void Mfa_MailedCodeAndAuthenticatorApp_VerifyConfigsAndSignIn()
		{
			LoginInfo login = NewLogin("mfa");
			string user = login.UserName, address = user + "@example.test";
			// Two MFA configs are created for the new login: an authenticator-app TOTP one and a
			// mailed-code DigitPass one. Both are used below by their Id.
			var app = SecurityInterface.CreateMFA(user, Pass, MfaPolicyConfigType.TOTP, new BaseDeliveryDestination { DeliveryType = DeliveryMethodType.AuthApp_Default }).Result;
			var mail = SecurityInterface.CreateMFA(user, Pass, MfaPolicyConfigType.DigitPass,
				new EmailDeliveryDestination { DeliveryType = DeliveryMethodType.Email_Default_, To = new List<string> { address }, Cc = new List<string>(), Bcc = new List<string>() }).Result;
			// Authenticate_Mfa reports this login as authenticated even with both configs in
			// place.
			Assert.True(SecurityInterface.Authenticate_Mfa(user, Pass).Result.IsAuthenticated);

			Assert.True(SecurityInterface.SendToken_Mfa(user, Pass, mail.Id).Result);
			Assert.False(SecurityInterface.ValidateToken_Mfa(user, Pass, mail.Id, DateTime.UtcNow, "wrong").Result);
			// The six-digit code is pulled from the mail that SendToken_Mfa sent, after a wrong
			// code has already been refused.
			Assert.True(SecurityInterface.ValidateToken_Mfa(user, Pass, mail.Id, DateTime.UtcNow, FromLastMail(address, @"(\d{6})")).Result);
			// now is captured once, so that the generated codes and the time passed for checking
			// them are the same instant.
			DateTime now = DateTime.UtcNow;
			Assert.True(SecurityInterface.ValidateToken_Mfa(user, Pass, app.Id, now, Authenticator.Code(app.Secret, now)).Result);
			Assert.True(SecurityInterface.Authenticate(user, Pass, Authenticator.Code(app.Secret, now), now).Success);
			// A code from two minutes before now is refused, so the accepted window is narrower
			// than that.
			Assert.False(SecurityInterface.Authenticate(user, Pass, Authenticator.Code(app.Secret, now.AddMinutes(-2)), now).Success);
#pragma warning disable 618
			Assert.True(SecurityInterface.Verify2FactorAuthentication(user, Pass, Authenticator.Code(app.Secret, now), now, TwoFactorAuthenticationType.Authenticator).Result);
#pragma warning restore 618

			var configs = SecurityInterface.Authenticate_Mfa_Reseller(user, Pass).Result;
			// The reseller variant reports the same login as not authenticated and lists both
			// configs.
			Assert.False(configs.IsAuthenticated);
			Assert.Equal(2, configs.MfaConfigs.Count);
			Assert.True(SecurityInterface.ResetUserMfaConfigs(A, AP, login.Id).Result);
			Assert.True(SecurityInterface.Authenticate_Mfa(user, Pass).Result.IsAuthenticated);
			Assert.True(SecurityInterface.DeleteMfaConfig(user, Pass, mail.Id).Result);
			// After the mail config is deleted, the app config is the only one left.
			Assert.Equal(app.Id, Assert.Single(SecurityInterface.Authenticate_Mfa(user, Pass).Result.MfaConfigs).Id);
			Assert.True(SecurityInterface.DeleteUserMfaConfigs(A, AP, login.Id).Result);
			Assert.Empty(SecurityInterface.Authenticate_Mfa(user, Pass).Result.MfaConfigs);
			// The result is not asserted; this call only cleans up.
			SecurityInterface.DeleteLogin(A, AP, login.Id);
		}

		[Fact]
		public void Logins_CreateListSearchChangeAndDelete()
		{
			string name = "login-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			// CheckUserName returns true only once the name is in use.
			Assert.False(SecurityInterface.CheckUserName(name).Result);
			LoginInfo login = SecurityInterface.CreateLogin(A, AP, new LoginInfo { UserName = name, PassWord = Pass }).Result;
			Assert.True(SecurityInterface.CheckUserName(name).Result);
			int count = SecurityInterface.GetLoginCount(A, AP).Result;
			// The count, the id list and the full list must all agree in size.
			Assert.Equal(count, SecurityInterface.GetLoginIdList(A, AP).Result.Count);
			Assert.Equal(count, SecurityInterface.GetLogins(A, AP).Result.Count);
			Assert.Contains(name, SecurityInterface.GetLoginsAllNoPermissions(A, AP, Account).Result);
			Assert.Equal(login.Id, Assert.Single(SecurityInterface.GetLogins_PagedSearch(A, AP, searchString: name).Result.Items).Id);
			// With the extra true argument, the login comes back with a null AclList.
			Assert.Null(Assert.Single(SecurityInterface.GetLogins(A, AP, new List<Guid> { login.Id }, true).Result).AclList);

			login.UserName = name + "-renamed";
			Assert.Equal(login.UserName, SecurityInterface.SetLogin(A, AP, login).Result.UserName);
			login.NameId = name + "@idp.test";
			Assert.True(SecurityInterface.SetUsersNameId(A, AP, login).Result);
			// Once renamed, the login signs in under its new name with the unchanged password and
			// carries the NameId that was set.
			Assert.Equal(login.NameId, SecurityInterface.GetLoginInfo(login.UserName, Pass).Result.NameId);
			Assert.True(SecurityInterface.SetUserProfile(login.UserName, Pass, new User { FirstName = "Erin", Email = "erin@example.test" }).Result);
			Assert.Equal("Erin", SecurityInterface.GetUserProfile(login.UserName, Pass).Result.FirstName);

			Assert.True(SecurityInterface.DeleteLogin(A, AP, login).Result);
			// After deletion the login can no longer sign in.
			Assert.False(SecurityInterface.Authenticate(login.UserName, Pass).Success);
		}

		[Fact]
		public void Acls_CreateSetDelete_ShowInTheLoginsAclList()
		{
			LoginInfo login = NewLogin("acl");
			// CreateAcl returns the login with its ACLs, which here hold just the one that was
			// created.
			LoginACL acl = Assert.Single(SecurityInterface.CreateAcl(A, AP, new LoginACL { LoginId = login.Id, EntityId = Line, ACLType = ACLType.Product }).Result.AclList);
			Assert.Equal(Line, acl.EntityId);
			acl.EntityId = F2E;
			// SetAcl's result is not checked; the change is confirmed by reading the login back.
			SecurityInterface.SetAcl(A, AP, acl);
			Assert.Equal(F2E, Assert.Single(Assert.Single(SecurityInterface.GetLogins(A, AP, new List<Guid> { login.Id }).Result).AclList).EntityId);
			// DeleteAcl also returns the login, now with an empty AclList.
			Assert.Empty(SecurityInterface.DeleteAcl(A, AP, acl).Result.AclList);
			SecurityInterface.DeleteLogin(A, AP, login.Id);
		}

		[Fact]
		public void Passwords_SetByOwnerAndByAdmin_OldStopsNewSignsIn()
		{
			LoginInfo login = NewLogin("pw");
			string user = login.UserName, web = Guid.NewGuid().ToString();
			// Signing in with a website session id creates the session that is checked after the
			// password change.
			SecurityInterface.Authenticate_Mfa(user, Pass, web);
			Assert.True(SecurityInterface.SetMyPassword(user, Pass, "pass-2").Result);
			Assert.False(SecurityInterface.Authenticate(user, Pass).Success);
			// Changing the password marks the open website session as PasswordChanged.
			Assert.Equal(LoginSessionState.PasswordChanged, SecurityInterface.CheckWebsiteSession(login.Id, web).Result);
			Assert.True(SecurityInterface.SetMyUsernameAndPassword(user, "pass-2", user + "b", "pass-3").Result);
			// The admin sets the password by login id, so the name stays user+"b" and only the
			// password becomes pass-4.
			Assert.True(SecurityInterface.SetUsersPassword(A, AP, login.Id, "pass-4").Result);
			Assert.True(SecurityInterface.Authenticate(user + "b", "pass-4").Success);
			Assert.True(SecurityInterface.SetUsersUsernameAndPassword(A, AP, login.Id, user + "c", "pass-5").Result);
			Assert.False(SecurityInterface.Authenticate(user + "b", "pass-4").Success);
			Assert.True(SecurityInterface.Authenticate(user + "c", "pass-5").Success);
			SecurityInterface.DeleteLogin(A, AP, login.Id);
		}

		static string MailRecoveryToken(string user, string address)
		{
			Guid tokenId = SecurityInterface.GeneratePasswordRecoveryTokenId(user).Result;
			// The last argument names the placeholder in the HTML body that the token replaces in
			// the sent mail, which the pattern then reads back.
			Assert.True(SecurityInterface.SendPasswordRecoveryEmail(user, tokenId, "help@example.test", "Reset", "<p>Reset with TOKEN</p>", "TOKEN").Result);
			return FromLastMail(address, "Reset with (\\w+)");
		}

		[Fact]
		public void PasswordRecovery_MailedTokenResetsPasswordThenUserName()
		{
			LoginInfo login = NewLogin("rec");
			string user = login.UserName, address = user + "@example.test";
			// The recovery mail goes to the profile's email, so it has to be set first.
			SecurityInterface.SetUserProfile(user, Pass, new User { Email = address });
			string token = MailRecoveryToken(user, address);
			Assert.True(SecurityInterface.VerifyPasswordRecoveryToken(token).Result);
			Assert.True(SecurityInterface.ResetUserPasswordUsingToken(token, "new-1").Result);
			// A token stops verifying once it has been used, so the later reset of the user name
			// needs a freshly mailed one.
			Assert.False(SecurityInterface.VerifyPasswordRecoveryToken(token).Result);
			Assert.False(SecurityInterface.Authenticate(user, Pass).Success);
			Assert.True(SecurityInterface.Authenticate(user, "new-1").Success);
			Assert.True(SecurityInterface.ResetUserUsernameAndPasswordUsingToken(MailRecoveryToken(user, address), user + "-2", "new-2").Result);
			Assert.False(SecurityInterface.Authenticate(user, "new-1").Success);
			Assert.True(SecurityInterface.Authenticate(user + "-2", "new-2").Success);
			SecurityInterface.DeleteLogin(A, AP, login.Id);
		}

		[Fact]
		public void ApiKeys_CreateGetSetRegenerateDelete_ReplacedKeysNoLongerSignIn()
		{
			LoginInfo login = NewLogin("key");
			ApiKeyInfo key = SecurityInterface.CreateApiKey(login.UserName, Pass, Account, new ApiKeyInfo { Name = "first" }).Result;
			Assert.True(SecurityInterface.Authenticate(key.Secret).Success);
			ApiKeyInfo listed = Assert.Single(SecurityInterface.GetApiKey(login.UserName, Pass, Account, false, false).Result);
			// Listed without the two true flags, the key's secret differs from the one returned at
			// creation.
			Assert.NotEqual(key.Secret, listed.Secret);
			listed.Name = "renamed";
			// The key's own secret serves as credentials for changing the key.
			Assert.Equal("renamed", SecurityInterface.SetApiKey(key.Secret, Account, listed).Result.Name);
			// With both flags true, the real secret comes back.
			Assert.Equal(key.Secret, Assert.Single(SecurityInterface.GetApiKey(key.Secret, Account, true, true).Result).Secret);
			ApiKeyInfo regenerated = SecurityInterface.RegenerateApiKey(login.UserName, Pass, key.Id).Result;
			// Regenerating the key replaces its secret, so the old one no longer signs in.
			Assert.False(SecurityInterface.Authenticate(key.Secret).Success);
			// The key is deleted using its own new secret, after which that secret no longer signs
			// in either.
			Assert.True(SecurityInterface.DeleteApiKey(regenerated.Secret, key.Id).Result);
			Assert.False(SecurityInterface.Authenticate(regenerated.Secret).Success);
			SecurityInterface.DeleteLogin(A, AP, login.Id);
		}

		[Fact]
		public void IdentityProvider_SetThenGet_AndItsNameIdsSignIn()
		{
			var config = new IdentityProviderInformation(new List<NameValueItem> { new NameValueItem("Issuer", "stand-in-idp") });
			Assert.True(SecurityInterface.SetIdentityProvider(A, AP, "StandInIdP", config).Result);
			Assert.Equal("stand-in-idp", Assert.Single(SecurityInterface.GetIdentityProvider("StandInIdP").Result.NameValueItemList).Value);
			// The provider can also be looked up by account id and returns the same single item.
			Assert.Equal("Issuer", Assert.Single(SecurityInterface.GetIdentityProvider(Account).Result.NameValueItemList).Name);
			Assert.Contains(SecurityInterface.GetLoginsByIdentityName(A, AP, "StandInIdP").Result, l => l.Id == Alice);
			string token = SecurityInterface.GetAuthenticationToken("StandInIdP", "alice@example.test", "saml").Result;
			// The token obtained for the provider's identity name is passed where a user name
			// goes, with "password" as the second argument, and resolves to the seeded login.
			Assert.Equal(Alice, SecurityInterface.GetLoginInfo(token, "password").Result.Id);
		}
	}
}
