// Stand-in for the fax service's Setup_* methods that SELVILOR.SDK.Mgt.Internal.SetupInterfaceRaw calls: sign-up accounts
// with their products and subscriptions, the numbers it holds, brand information, service reports and version
// compatibility. No licence server is rebuilt: Setup_LicenseCheck refuses every module, Setup_GetLicensedModules lists
// none. Card payments are answered unpaid, so a sign-up goes through only with free trial days.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using Matrix = SELVILOR.SDK.Models.OrchestrateVersionCompatibilityMatrixContainer;

namespace FaxApi
{
	partial class State
	{
		public List<Brand> Brands { get; set; }
		/// <summary>Every software and report release with the versions of other components it works with.</summary>
		public Matrix VersionMatrix { get; set; }
		/// <summary>How often a service is to send its metrics.</summary>
		public TimeSpan MetricsInterval { get; set; }
		public readonly List<ServiceReport> ServiceReports = new List<ServiceReport>();
	}

	/// <summary>Name/value items of a white-label brand, and those of each of its apps (e.g. Printer).</summary>
	class Brand
	{
		public string Name { get; set; }
		public List<NameValueItem> Items { get; set; }
		public Dictionary<string, List<NameValueItem>> Apps { get; set; }
	}

	/// <summary>An OrchestrateServices, OrchestrateMetrics or OrchestrateServiceStatusAlert a login sent.</summary>
	class ServiceReport
	{
		public Guid LoginId;
		public object Report;
	}

	partial class Service
	{
		object Setup_SearchInboundNumbers(Request r) =>
			SearchNumbers(Param(r, "searchtype"), Param(r, "count") == null ? 10 : int.Parse(Param(r, "count")), Params(r, "searchareacode").ToList());

		/// <summary>
		/// A new account with a login of the posted user name and password and a product on the inbound number; its free trial
		/// days must be over 0, since the card payment is answered unpaid.
		/// </summary>
		object Setup_CreateFFAccount(Request r)
		{
			string userName = Param(r, "username");
			if (St.Logins.Any(l => Named(l, userName)))
				throw new Fail("The user name " + userName + " is taken.");
			if (!int.TryParse(Param(r, "freetrialdays"), out int trialDays) || trialDays <= 0)
				throw new Fail("The card payment was not accepted.");
			var contact = JsonConvert.DeserializeObject<ContactItem>(r["CrmContact"]);
			var login = new Login
			{
				Info = new LoginInfoItem { Id = Guid.NewGuid(), UserName = userName, PassWord = Param(r, "password"), NameId = contact.Email, AclList = new List<LoginACLItem>() },
				User = new UserItem { Id = Guid.NewGuid(), FirstName = contact.FirstName, LastName = contact.LastName, CompanyName = contact.CompanyName, Email = contact.Email, Phone = contact.FaxNumber },
				ApiKeys = new List<ApiKeyInfoItem>()
			};
			var account = new StoredAccount { Account = new AccountItem { AccountId = Guid.NewGuid(), Name = contact.CompanyName }, TrialEndsUtc = DateTime.UtcNow.AddDays(trialDays) };
			account.LoginIds.Add(login.Info.Id);
			Grant(login, AddProduct(account, TakeNumber(Param(r, "inboundphone")), Param(r, "ProductType"), null));
			St.Logins.Add(login);
			St.ManagedAccounts.Add(account);
			return true;
		}

		static void Grant(Login login, StoredProduct product) =>
			login.Info.AclList.Add(new LoginACLItem { Id = Guid.NewGuid(), LoginId = login.Info.Id, EntityId = product.Item.Id, ACLType = ACLType.Product });

		StoredAccount OwnAccount(Login login) =>
			St.ManagedAccounts.FirstOrDefault(a => a.LoginIds.Contains(login.Info.Id)) ?? throw new Fail("The login has no sign-up account.");

		object Setup_CreateF2EProduct(Request r)
		{
			Login login = SignIn(r);
			StoredProduct product = AddProduct(OwnAccount(login), TakeNumber(Param(r, "inboundphone")), ProductType.FaxToEmail.ConvertToPolkaProdString(),
				Param(r, "planid") == null ? (Guid?)null : Guid.Parse(Param(r, "planid")));
			Grant(login, product);
			return product.Item;
		}

		StoredProduct OwnProduct(Request r) =>
			OwnAccount(SignIn(r)).Products.FirstOrDefault(p => p.Item.Id == r.Guid("ProductId")) ?? throw new Fail("Unknown product: " + r["ProductId"]);

		/// <summary>True when an active subscription was cancelled, false when it was cancelled already.</summary>
		object Setup_CancelFFSubscription(Request r)
		{
			StoredProduct product = OwnProduct(r);
			if (product.Cancelled)
				return false;
			product.Cancelled = true;
			product.CancelReason = (Param(r, "reasonShort") + " " + Param(r, "reasonLong")).Trim();
			return true;
		}

		/// <summary>True when a cancelled subscription runs again; after the trial it would need a payment, which is unpaid.</summary>
		object Setup_ReEnableFFSubscription(Request r)
		{
			StoredProduct product = OwnProduct(r);
			if (!product.Cancelled)
				return false;
			if (OwnAccount(SignIn(r)).TrialEndsUtc < DateTime.UtcNow)
				throw new Fail("The trial has ended and the subscription is unpaid.");
			product.Cancelled = false;
			product.CancelReason = null;
			return true;
		}

		/// <summary>Removes the login's account, its logins and products; their numbers go back to the pool.</summary>
		object Setup_DestroyFFAccount(Request r)
		{
			StoredAccount account = OwnAccount(SignIn(r));
			St.ManagedAccounts.Remove(account);
			St.Logins.RemoveAll(l => account.LoginIds.Contains(l.Info.Id));
			St.NumberPool.AddRange(account.Products.Select(p => p.Item.FaxNumber).Where(n => n != null));
			return true;
		}

		/// <summary>The app's items first, then the brand's, so that an app's value wins (BrandedAppInfo keeps the first).</summary>
		List<NameValueItem> BrandItems(string brandName, string appName)
		{
			Brand brand = St.Brands.FirstOrDefault(b => string.Equals(b.Name, brandName, StringComparison.OrdinalIgnoreCase)) ?? throw new Fail("Unknown brand: " + brandName);
			KeyValuePair<string, List<NameValueItem>> app = brand.Apps.FirstOrDefault(a => string.Equals(a.Key, appName, StringComparison.OrdinalIgnoreCase));
			if (app.Key == null)
				throw new Fail("Brand " + brand.Name + " has no app " + appName + ".");
			return new[] { new NameValueItem("WhiteLabelBrand", brand.Name), new NameValueItem("AppName", app.Key) }.Concat(app.Value).Concat(brand.Items).ToList();
		}

		object Setup_GetBrandedAppInfo(Request r) => BrandItems(Param(r, "whitelabelbrand"), Param(r, "appname"));

		object Setup_GetFaxPrinterInfo(Request r) => BrandItems(Param(r, "whitelabelbrand"), "Printer");

		object Setup_GetPrireNiaPrinterInfo(Request r) => Setup_GetFaxPrinterInfo(r);

		object Setup_GetLicensedModules(Request r)
		{
			SignIn(r);
			return new List<HeAppModule>();
		}

		object Setup_LicenseCheck(Request r)
		{
			SignIn(r);
			return r.List("StringParams").Select(m => new NameValueItem(m, "False")).ToList();
		}

		T Report<T>(Request r, Login login)
		{
			var report = JsonConvert.DeserializeObject<T>(r[typeof(T).Name]);
			St.ServiceReports.Add(new ServiceReport { LoginId = login.Info.Id, Report = report });
			return report;
		}

		IEnumerable<T> Reports<T>(Login login) => St.ServiceReports.Where(s => s.LoginId == login.Info.Id).Select(s => s.Report).OfType<T>();

		object Setup_SendActiveServices(Request r)
		{
			Report<OrchestrateServices>(r, SignIn(r));
			return true;
		}

		/// <summary>The time left until the next metrics are due: an interval after the newest service snapshot sent ("" without services).</summary>
		object Setup_SendServiceMetrics(Request r)
		{
			List<OrchestrateMetrics.ServiceMetrics> services = Report<OrchestrateMetrics>(r, SignIn(r)).Services;
			if (services == null || services.Count == 0)
				return "";
			TimeSpan left = services.Max(s => s.DataSnapshotUtc) + St.MetricsInterval - DateTime.UtcNow;
			return (left < TimeSpan.Zero ? TimeSpan.Zero : left).ToString(@"hh\:mm\:ss");
		}

		/// <summary>True when the status is news: the first of that service, or one whose running state changed.</summary>
		object Setup_SendServiceStatusAlert(Request r)
		{
			Login login = SignIn(r);
			List<OrchestrateServiceStatusAlert> earlier = Reports<OrchestrateServiceStatusAlert>(login).ToList();
			OrchestrateServiceStatusAlert status = Report<OrchestrateServiceStatusAlert>(r, login);
			OrchestrateServiceStatusAlert previous = earlier.LastOrDefault(p => p.MachineName == status.MachineName && p.NodeName == status.NodeName && p.ServiceName == status.ServiceName);
			return previous == null || previous.IsRunning != status.IsRunning;
		}

		/// <summary>
		/// The releases that work with the database version (the one given, else the one the login's services last reported;
		/// with neither, all) and the newest version of each component among them.
		/// </summary>
		object Setup_GetVersionCompatibilityInfo(Request r)
		{
			Login login = SignIn(r);
			string db = Param(r, "dbVersion");
			if (string.IsNullOrEmpty(db))
				db = Reports<OrchestrateServices>(login).LastOrDefault()?.DbVersion;
			bool fits(List<Matrix.VersionCompatibility> dependencies) =>
				db == null || dependencies.Where(d => d.ComponentName == "Database").All(d => d.Versions.Contains(db));
			List<Matrix.SoftwareReleaseVersionContainer> software = St.VersionMatrix.SoftwareReleaseVersions.Where(s => fits(s.Dependencies)).ToList();
			return new Matrix
			{
				SoftwareReleaseVersions = software,
				ReportReleaseVersions = St.VersionMatrix.ReportReleaseVersions.Where(s => fits(s.Dependencies)).ToList(),
				NewestServiceVersions = software.GroupBy(s => s.ComponentName).Select(g => new Matrix.NewestServiceVersionContainer
					{ ComponentName = g.Key, Version = g.Select(s => s.Version).OrderBy(Version.Parse).Last() }).ToList()
			};
		}
	}
}
