// Stand-in for the fax service's security methods that SELVILOR.SDK.Mgt.Internal.SecurityInterfaceRaw calls (Security_*,
// AuthenticateWithToken): sign-in, login and ACL administration, passwords and their recovery, multi-factor configurations
// with real RFC 6238 codes, API keys, the identity provider and website sessions. Mail the service would send (codes,
// recovery links) is kept in State.Outbox; StandIn_LastMail answers the last one sent to an address. An identity
// provider's authentication string (SAML assertion, auth code or service token) is taken as the NameId of the login.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public readonly List<MfaConfig> MfaConfigs = new List<MfaConfig>();
		public readonly Dictionary<Guid, SentCode> EmailCodes = new Dictionary<Guid, SentCode>();
		public readonly List<Mail> Outbox = new List<Mail>();
		public readonly List<LoginEvent> LoginEvents = new List<LoginEvent>();
		public readonly List<Recovery> Recoveries = new List<Recovery>();
		public readonly Dictionary<string, WebSession> WebSessions = new Dictionary<string, WebSession>();
		public readonly Dictionary<string, List<NameValueItem>> IdentityProviders = new Dictionary<string, List<NameValueItem>>();
		public string AccountIdentityProvider;
	}

	/// <summary>A multi-factor method of a login: an authenticator app (Secret set) or codes sent to Destination.</summary>
	class MfaConfig
	{
		public Guid Id, LoginId;
		public DeliveryMethodType DeliveryType;
		public MfaPolicyConfigType PolicyType;
		public string Destination, Secret;
		public SentCode Sent;
		public bool Verified;
	}

	class SentCode
	{
		public string Code;
		public DateTime Utc;
	}

	class Mail
	{
		public string To, From, Subject, Body;
	}

	class LoginEvent
	{
		public Guid LoginId, AccountId;
		public string AppType, Type, Description;
		public DateTime Utc;
	}

	class Recovery
	{
		public Guid TokenId, LoginId;
		public string ValidationToken;
		public DateTime Utc;
	}

	/// <summary>What an authenticator app shows for the secret at that time. Public: the tests play the app with it.</summary>
	public static class Authenticator
	{
		/// <summary>RFC 6238: HMAC-SHA1 over the 30-second step count, dynamically truncated to six digits.</summary>
		public static string Code(string secret, DateTime utc)
		{
			byte[] step = BitConverter.GetBytes((long)(utc - new DateTime(1970, 1, 1)).TotalSeconds / 30);
			Array.Reverse(step);
			byte[] h = new HMACSHA1(Base32.FromBase32String(secret)).ComputeHash(step);
			int o = h[19] & 15;
			return (((h[o] & 0x7f) << 24 | h[o + 1] << 16 | h[o + 2] << 8 | h[o + 3]) % 1000000).ToString("D6");
		}
	}

	class WebSession
	{
		public Guid LoginId;
		public LoginSessionState State;
	}

	partial class Service
	{
		static readonly Random Rng = new Random();

		static Guid Id0(Request r) => r.Guid("Ids0") ?? throw new Fail("No id was given.");

		static DateTime Time(string text) => DateTime.Parse(text, CultureInfo.InvariantCulture);

		/// <summary>The app's code for that time, made within five minutes of now.</summary>
		static bool TotpValid(string secret, DateTime utc, string code) => Math.Abs((DateTime.UtcNow - utc).TotalMinutes) < 5 && Authenticator.Code(secret, utc) == code;

		/// <summary>A code from one of the login's verified authenticator apps, made within five minutes of now.</summary>
		bool TotpMatches(Login login, string number, DateTime utc)
		{
			var apps = St.MfaConfigs.Where(c => c.LoginId == login.Info.Id && c.Secret != null && c.Verified).ToList();
			if (apps.Count == 0)
				throw new Fail("No authenticator app is set up for this login.");
			return apps.Any(c => TotpValid(c.Secret, utc, number));
		}

		static bool SentMatches(SentCode sent, string code) => sent != null && sent.Code == code && DateTime.UtcNow - sent.Utc < TimeSpan.FromMinutes(10);

		SentCode SendCode(string to, string from)
		{
			var sent = new SentCode { Code = Rng.Next(1000000).ToString("D6"), Utc = DateTime.UtcNow };
			// Nothing is mailed in this stub: the code is only added to State.Outbox, where
			// StandIn_LastMail hands it back.
			St.Outbox.Add(new Mail { To = to, From = from, Subject = "Your sign-in code", Body = "Your sign-in code is " + sent.Code + "." });
			return sent;
		}

		string NewToken(Login login)
		{
			string token = Guid.NewGuid().ToString("N");
			St.Sessions[token] = login;
			return token;
		}

		Login ById(Guid? id) => St.Logins.FirstOrDefault(l => l.Info.Id == id) ?? throw new Fail("Unknown login: " + id);

		/// <summary>The login as others see it: without passwords.</summary>
		static LoginInfoItem View(Login l) => new LoginInfoItem { Id = l.Info.Id, UserName = l.Info.UserName, NameId = l.Info.NameId, AclList = l.Info.AclList };

		/// <summary>
		/// Sets what is given: a null user name or password, or an empty digit password, keeps the old one. A new
		/// password ends the login's open website sessions.
		/// </summary>
		bool SetCredentials(Login login, string userName, string password, string digitPassword)
		{
			if (userName != null && (userName == "" || St.Logins.Any(l => l != login && Named(l, userName))))
				throw new Fail("The user name is empty or taken: " + userName);
			login.Info.UserName = userName ?? login.Info.UserName;
			if (!string.IsNullOrEmpty(digitPassword))
				login.Info.DigitPassWord = digitPassword;
			if (password == null)
				return true;
			login.Info.PassWord = password;
			foreach (WebSession s in St.WebSessions.Values.Where(s => s.LoginId == login.Info.Id && s.State == LoginSessionState.Valid))
				s.State = LoginSessionState.PasswordChanged;
			return true;
		}

		void OpenWebSession(Login login, string websiteSessionId)
		{
			if (websiteSessionId == null)
				return;
			foreach (WebSession s in St.WebSessions.Values.Where(s => s.LoginId == login.Info.Id && s.State == LoginSessionState.Valid))
				s.State = LoginSessionState.Taken;
			St.WebSessions[websiteSessionId] = new WebSession { LoginId = login.Info.Id, State = LoginSessionState.Valid };
		}

		// Sign-in

		object Security_Authenticate(Request r)
		{
			Login login = SignIn(r);
			if (!TotpMatches(login, Param(r, "numbers"), Time(Param(r, "timestamp"))))
				throw new Fail("Wrong code.");
			return NewToken(login);
		}

		object AuthenticateWithToken(Request r) => NewToken(SignIn(r));

		object Security_RefreshAuthenticationToken(Request r)
		{
			if (!St.Sessions.TryGetValue(r["Username"], out Login login))
				throw new Fail("Unknown token.");
			St.Sessions.Remove(r["Username"]);
			OpenWebSession(login, r["WebsiteSessionId"]);
			return NewToken(login);
		}

		object Security_GetAuthenticationToken(Request r)
		{
			if (!St.IdentityProviders.ContainsKey(Param(r, "IdentityName") ?? ""))
				throw new Fail("Unknown identity provider: " + Param(r, "IdentityName"));
			// This stub does not check the assertion, auth code or service token. It matches the
			// string as is against each login's NameId.
			string nameId = Param(r, "samlAssertion") ?? Param(r, "authCode") ?? Param(r, "serviceToken");
			return NewToken(St.Logins.FirstOrDefault(l => l.Info.NameId == nameId) ?? throw new Fail("No login has the name id " + nameId));
		}

		object Security_CheckWebsiteSession(Request r) =>
			(St.WebSessions.TryGetValue(r["WebsiteSessionId"], out WebSession s) && s.LoginId == Id0(r) ? s.State : LoginSessionState.None).ToString();

		object Security_LogEvent(Request r)
		{
			Guid loginId = ById(Guid.Parse(Param(r, "loginId"))).Info.Id, accountId = Guid.Parse(Param(r, "accountId"));
			AccountScope(accountId);
			St.LoginEvents.Add(new LoginEvent { LoginId = loginId, AccountId = accountId, AppType = r["AppType"], Type = Param(r, "eventType"), Description = Param(r, "eventDescription"), Utc = DateTime.UtcNow });
			return true;
		}

		// Multi-factor

		object Security_CreateMfaConfig(Request r)
		{
			Login login = SignIn(r);
			var config = new MfaConfig
			{
				Id = Guid.NewGuid(),
				LoginId = login.Info.Id,
				DeliveryType = (DeliveryMethodType)Enum.Parse(typeof(DeliveryMethodType), Param(r, "DeliveryType")),
				PolicyType = (MfaPolicyConfigType)Enum.Parse(typeof(MfaPolicyConfigType), Param(r, "MfaPolicyConfigType")),
				Destination = Param(r, "To.0")
			};
			if (config.PolicyType == MfaPolicyConfigType.TOTP)
			{
				var key = new byte[20];
				Rng.NextBytes(key);
				config.Secret = Base32.ToBase32String(key, false);
			}
			else if (config.Destination == null)
				throw new Fail("No address to send codes to was given.");
			St.MfaConfigs.Add(config);
			return new MfaConfigCreationResultContainer { Id = config.Id, DeliveryType = config.DeliveryType, MfaPolicyConfigType = config.PolicyType, Description = config.Destination ?? "Authenticator app", Secret = config.Secret };
		}

		MfaConfig OwnConfig(Request r)
		{
			Login login = SignIn(r);
			return St.MfaConfigs.FirstOrDefault(c => c.Id == Id0(r) && c.LoginId == login.Info.Id) ?? throw new Fail("Unknown MFA configuration: " + r["Ids0"]);
		}

		object Security_SendToken_Mfa(Request r)
		{
			MfaConfig config = OwnConfig(r);
			if (config.Secret != null)
				throw new Fail("An authenticator app makes its own codes.");
			config.Sent = SendCode(config.Destination, Param(r, "whitelabelbrand"));
			return true;
		}

		/// <summary>A right code verifies the configuration; a sent code is used up.</summary>
		object Security_ValidateToken_Mfa(Request r)
		{
			MfaConfig config = OwnConfig(r);
			DateTime utc = Time(Param(r, "timestamp"));
			bool valid = config.Secret != null ? TotpValid(config.Secret, utc, r["ValidationToken"]) : SentMatches(config.Sent, r["ValidationToken"]);
			if (valid)
			{
				config.Verified = true;
				config.Sent = null;
			}
			return valid;
		}

		/// <summary>The login's configurations; IsAuthenticated when none is verified, so no second factor is due.</summary>
		object Security_Authenticate_Mfa(Request r)
		{
			Login login = SignIn(r);
			OpenWebSession(login, r["WebsiteSessionId"]);
			var configs = St.MfaConfigs.Where(c => c.LoginId == login.Info.Id).ToList();
			return new MfaUserConfigsContainer
			{
				IsAuthenticated = !configs.Any(c => c.Verified),
				UserPolicy = MfaPolicyType.None,
				MfaConfigs = configs.Select(c => new MfaConfigContainer { Id = c.Id, DeliveryType = c.DeliveryType, MfaPolicyConfigType = c.PolicyType, Description = c.Destination ?? "Authenticator app" }).ToList()
			};
		}

		object Security_Authenticate_Mfa_Reseller(Request r) => Security_Authenticate_Mfa(r);

		object Security_DeleteMfaConfig(Request r)
		{
			SignIn(r);
			return St.MfaConfigs.RemoveAll(c => c.Id == Id0(r)) > 0 ? true : throw new Fail("Unknown MFA configuration: " + r["Ids0"]);
		}

		object Security_DeleteUserMfaConfig(Request r)
		{
			SignIn(r);
			Guid loginId = ById(Id0(r)).Info.Id;
			St.MfaConfigs.RemoveAll(c => c.LoginId == loginId);
			return true;
		}

		/// <summary>Back to new: each configuration must be verified again.</summary>
		object Security_ResetUserMfaConfig(Request r)
		{
			SignIn(r);
			Guid loginId = ById(Id0(r)).Info.Id;
			foreach (MfaConfig c in St.MfaConfigs.Where(c => c.LoginId == loginId))
			{
				c.Verified = false;
				c.Sent = null;
			}
			return true;
		}

		object Security_Send2FAEmail(Request r)
		{
			Login login = SignIn(r);
			St.EmailCodes[login.Info.Id] = SendCode(login.User.Email, St.Account.Name);
			return true;
		}

		object Security_Verify2FactorAuthentication(Request r)
		{
			Login login = SignIn(r);
			switch (Param(r, "twofactortype"))
			{
				case "Authenticator":
					return TotpMatches(login, Param(r, "number"), Time(Param(r, "timestamp")));
				case "Email":
					return St.EmailCodes.TryGetValue(login.Info.Id, out SentCode sent) && SentMatches(sent, Param(r, "number"));
				default:
					throw new Fail("Unknown two-factor type: " + Param(r, "twofactortype"));
			}
		}

		object Security_Disable2FactorAuthentication(Request r)
		{
			Login login = SignIn(r);
			St.MfaConfigs.RemoveAll(c => c.LoginId == login.Info.Id);
			return true;
		}

		// Logins

		object Security_GetLoginIdList(Request r)
		{
			SignIn(r);
			return St.Logins.Select(l => l.Info.Id).ToList();
		}

		/// <summary>The logins of the posted Ids (all when none are posted) without their passwords, and without their ACLs
		/// when SuppressAcls is posted.</summary>
		object Security_GetLogins(Request r)
		{
			SignIn(r);
			List<string> ids = r.List("Ids");
			bool suppressAcls = Params(r, "SuppressAcls").Any(bool.Parse);
			return St.Logins.Where(l => ids.Count == 0 || ids.Contains(l.Info.Id.ToString())).Select(View)
				.Select(v => { if (suppressAcls) v.AclList = null; return v; }).ToList();
		}

		/// <summary>User names starting with searchString, sorted by last or first name (else user name).</summary>
		object Security_GetLogins_PagedSearch(Request r)
		{
			SignInAccount(r);
			int page = int.Parse(Param(r, "page")), count = int.Parse(Param(r, "count"));
			Func<Login, string> key = Param(r, "sortCol") == "last" ? l => l.User.LastName : Param(r, "sortCol") == "first" ? (Func<Login, string>)(l => l.User.FirstName) : l => l.Info.UserName;
			var found = St.Logins.Where(l => l.Info.UserName.StartsWith(Param(r, "searchString") ?? "", StringComparison.OrdinalIgnoreCase)).OrderBy(key).ToList();
			if (Param(r, "sortDir") == "desc")
				found.Reverse();
			return new Page<LoginInfoItem> { PageNumber = page, ItemsPerPage = count, TotalItems = found.Count, Items = found.Skip((page - 1) * count).Take(count).Select(View).ToList() };
		}

		object Security_GetLogins_All_NoPermissions(Request r)
		{
			SignInAccount(r);
			if (r["AccountId"] == null)
				throw new Fail("No account was given.");
			return St.Logins.Select(l => l.Info.UserName).ToList();
		}

		object Security_GetLoginCount(Request r)
		{
			SignInAccount(r);
			return St.Logins.Count;
		}

		/// <summary>The logins with a name id, when the account signs in through the named identity provider.</summary>
		object Security_GetLoginInfoByIdentityName(Request r)
		{
			SignIn(r);
			if (St.AccountIdentityProvider != Param(r, "IdentityName"))
				throw new Fail("The account does not use the identity provider " + Param(r, "IdentityName"));
			return St.Logins.Where(l => !string.IsNullOrEmpty(l.Info.NameId)).Select(View).ToList();
		}

		object Security_CheckUserName(Request r) => St.Logins.Any(l => Named(l, r["Username"]));

		object Security_CreateLogin(Request r)
		{
			SignIn(r);
			var item = JsonConvert.DeserializeObject<LoginInfoItem>(r["LoginInfo"]);
			var login = new Login { Info = new LoginInfoItem { Id = Guid.NewGuid(), NameId = item.NameId, AclList = new List<LoginACLItem>() }, User = new UserItem { Id = Guid.NewGuid() }, ApiKeys = new List<ApiKeyInfoItem>() };
			SetCredentials(login, item.UserName ?? "", item.PassWord, item.DigitPassWord);
			foreach (LoginACLItem acl in item.AclList ?? new List<LoginACLItem>())
				AddAcl(login, acl);
			St.Logins.Add(login);
			return View(login);
		}

		/// <summary>Sets the user name and name id; passwords and ACLs have methods of their own.</summary>
		object Security_SetLogin(Request r)
		{
			SignIn(r);
			var item = JsonConvert.DeserializeObject<LoginInfoItem>(r["LoginInfo"]);
			Login login = ById(item.Id);
			SetCredentials(login, item.UserName ?? "", null, null);
			login.Info.NameId = item.NameId;
			return View(login);
		}

		/// <summary>Its session tokens and MFA configurations go with it.</summary>
		object Security_DeleteLogin(Request r)
		{
			SignIn(r);
			Login login = ById(Id0(r));
			St.Logins.Remove(login);
			foreach (string token in St.Sessions.Where(s => s.Value == login).Select(s => s.Key).ToList())
				St.Sessions.Remove(token);
			St.MfaConfigs.RemoveAll(c => c.LoginId == login.Info.Id);
			return true;
		}

		object Security_SetUsersNameId(Request r)
		{
			SignIn(r);
			ById(Guid.Parse(Param(r, "loginId"))).Info.NameId = Param(r, "nameId");
			return true;
		}

		object Security_SetUserInfo(Request r)
		{
			Login login = SignIn(r);
			var user = JsonConvert.DeserializeObject<UserItem>(r["CrmContact"]);
			user.Id = login.User.Id;
			login.User = user;
			return true;
		}

		// Permissions

		void AddAcl(Login login, LoginACLItem acl)
		{
			if (!St.Products.Any(p => p.Id == acl.EntityId))
				throw new Fail("Unknown product: " + acl.EntityId);
			acl.Id = Guid.NewGuid();
			acl.LoginId = login.Info.Id;
			login.Info.AclList.Add(acl);
		}

		object Security_CreateAcl(Request r)
		{
			SignIn(r);
			var acl = JsonConvert.DeserializeObject<LoginACLItem>(r["LoginACL"]);
			Login login = ById(acl.LoginId);
			AddAcl(login, acl);
			return View(login);
		}

		object Security_SetAcl(Request r)
		{
			SignIn(r);
			var acl = JsonConvert.DeserializeObject<LoginACLItem>(r["LoginACL"]);
			Login login = ById(acl.LoginId);
			int i = login.Info.AclList.FindIndex(a => a.Id == acl.Id);
			if (i < 0 || !St.Products.Any(p => p.Id == acl.EntityId))
				throw new Fail("Unknown ACL or product: " + acl.Id + ", " + acl.EntityId);
			login.Info.AclList[i] = acl;
			return View(login);
		}

		object Security_DeleteAcl(Request r)
		{
			SignIn(r);
			var acl = JsonConvert.DeserializeObject<LoginACLItem>(r["LoginACL"]);
			Login login = ById(acl.LoginId);
			if (login.Info.AclList.RemoveAll(a => a.Id == acl.Id) == 0)
				throw new Fail("Unknown ACL: " + acl.Id);
			return View(login);
		}

		// Passwords

		object Security_SetMyPassword(Request r) => SetCredentials(SignIn(r), null, Param(r, "newpassword"), Param(r, "digitpass"));

		object Security_SetMyUsernameAndPassword(Request r) => SetCredentials(SignIn(r), Param(r, "newusername"), Param(r, "newpassword"), Param(r, "digitpass"));

		object Security_SetLoginPassword(Request r)
		{
			SignIn(r);
			return SetCredentials(ById(Guid.Parse(Param(r, "loginId"))), null, Param(r, "newpassword"), Param(r, "newdigitpassword"));
		}

		object Security_SetLoginUsernameAndPassword(Request r)
		{
			SignIn(r);
			return SetCredentials(ById(Guid.Parse(Param(r, "loginId"))), Param(r, "newusername"), Param(r, "newpassword"), Param(r, "newdigitpassword"));
		}

		object Security_GeneratePasswordRecoveryTokenId(Request r)
		{
			var recovery = new Recovery { TokenId = Guid.NewGuid(), LoginId = ByUserName(r["Username"]).Info.Id, ValidationToken = Guid.NewGuid().ToString("N"), Utc = DateTime.UtcNow };
			St.Recoveries.Add(recovery);
			return recovery.TokenId.ToString();
		}

		/// <summary>Mails the uploaded body to the login's e-mail address, tokenReplace replaced by the validation token.</summary>
		object Security_SendPasswordRecoveryEmail(Request r)
		{
			Login login = ByUserName(r["Username"]);
			Recovery recovery = St.Recoveries.FirstOrDefault(x => x.TokenId.ToString() == Param(r, "tokenId") && x.LoginId == login.Info.Id) ?? throw new Fail("Unknown recovery token id.");
			if (string.IsNullOrEmpty(login.User.Email))
				throw new Fail("The login has no e-mail address.");
			string body = Encoding.UTF8.GetString((r.Files.FirstOrDefault(f => f.Name == "Files1") ?? throw new Fail("No e-mail body was sent.")).Contents);
			St.Outbox.Add(new Mail { To = login.User.Email, From = Param(r, "fromAddress"), Subject = Param(r, "emailSubject"), Body = body.Replace(Param(r, "tokenReplace"), recovery.ValidationToken) });
			return true;
		}

		Recovery ByValidationToken(Request r) =>
			St.Recoveries.FirstOrDefault(x => x.ValidationToken == r["ValidationToken"] && DateTime.UtcNow - x.Utc < TimeSpan.FromDays(1)) ?? throw new Fail("The token is unknown, used or expired.");

		object Security_VerifyPasswordRecoveryToken(Request r) => ByValidationToken(r) != null;

		/// <summary>The new password comes as Password (and the new user name as Username); the token is used up.</summary>
		object Security_SetLoginPasswordUsingToken(Request r) => ResetUsingToken(r, null);

		object Security_SetLoginUsernameAndPasswordUsingToken(Request r) => ResetUsingToken(r, r["Username"]);

		object ResetUsingToken(Request r, string userName)
		{
			Recovery recovery = ByValidationToken(r);
			SetCredentials(ById(recovery.LoginId), userName, r["Password"], null);
			St.Recoveries.Remove(recovery);
			return true;
		}

		// API keys

		static ApiKeyInfoItem KeyView(ApiKeyInfoItem k, bool showSecret, bool acls = true) => new ApiKeyInfoItem
		{
			Id = k.Id,
			Name = k.Name,
			ExpirationUtc = k.ExpirationUtc,
			Acls = acls ? k.Acls : null,
			Secret = showSecret ? k.Secret : Masked(k.Secret)
		};

		/// <summary>All but the last four characters as '*'.</summary>
		static string Masked(string secret) => new string('*', secret.Length - 4) + secret.Substring(secret.Length - 4);

		ApiKeyInfoItem OwnKey(Login login, Guid id) => login.ApiKeys.FirstOrDefault(k => k.Id == id) ?? throw new Fail("Unknown API key id: " + id);

		object Security_CreateApiKey(Request r)
		{
			Login login = SignInAccount(r);
			var key = JsonConvert.DeserializeObject<ApiKeyInfoItem>(r["ApiKeyInfo"]);
			key.Id = Guid.NewGuid();
			key.Secret = Guid.NewGuid().ToString("N");
			login.ApiKeys.Add(key);
			return key;
		}

		object Security_GetApiKey(Request r) =>
			SignInAccount(r).ApiKeys.Select(k => KeyView(k, Param(r, "ShowSecret") == "true", Param(r, "SuppressAcls") != "True")).ToList();

		/// <summary>Sets the name, expiry and ACLs; the secret changes only through RegenerateApiKey.</summary>
		object Security_SetApiKey(Request r)
		{
			Login login = SignInAccount(r);
			var item = JsonConvert.DeserializeObject<ApiKeyInfoItem>(r["ApiKeyInfo"]);
			ApiKeyInfoItem key = OwnKey(login, item.Id);
			key.Name = item.Name;
			key.ExpirationUtc = item.ExpirationUtc;
			key.Acls = item.Acls;
			return KeyView(key, false);
		}

		object Security_RegenerateApiKey(Request r)
		{
			ApiKeyInfoItem key = OwnKey(SignIn(r), Id0(r));
			key.Secret = Guid.NewGuid().ToString("N");
			return key;
		}

		object Security_DeleteApiKey(Request r)
		{
			Login login = SignIn(r);
			return login.ApiKeys.Remove(OwnKey(login, Id0(r)));
		}

		// Identity provider

		/// <summary>Stores the provider's configuration; the account then signs in through it.</summary>
		object Security_SetIdentityProvider(Request r)
		{
			SignIn(r);
			string name = Param(r, "IdentityName");
			St.IdentityProviders[name] = JsonConvert.DeserializeObject<List<NameValueItem>>(Param(r, "IdentityConfig"));
			St.AccountIdentityProvider = name;
			return true;
		}

		object Security_GetIdentityProvider(Request r)
		{
			string name = Param(r, "AccountId") == null ? Param(r, "IdentityName") : Param(r, "AccountId") == St.Account.AccountId.ToString() ? St.AccountIdentityProvider : null;
			return St.IdentityProviders.TryGetValue(name ?? "", out List<NameValueItem> config) ? config : throw new Fail("No identity provider was found.");
		}

		// Stand-in only: the mail the service would have sent

		object StandIn_LastMail(Request r) => St.Outbox.LastOrDefault(m => m.To == r["To"]) ?? throw new Fail("No mail was sent to " + r["To"]);
	}
}
