/*
 * Tests of reseller and setup calls: the reseller tree, account creation from setup infos, plans,
 * products, invoices, catalogues, number searches, sign-up accounts, service reports, branded app
 * info and licences. The constructor gives four interfaces the fixture's template and keeps it in
 * a field for the calls that take an address directly. Info and NewInfo build a minimal setup info
 * under the sub-reseller; account creation uses it up, so each creation asks for a new one.
 * Several calls are made both with a login and with an API key to cover every overload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>ResellerInterface and SetupInterface jobs against the stand-in (its data: stubs/FaxApi/data.json).</summary>
	[Collection("FaxApi")]
	public class ResellerSetupTests
	{
		/// <summary>
		/// The API key used by the key-based overloads.
		/// </summary>
		const string Key = "alice-api-key-0001";
		/// <summary>
		/// Ids of the two resellers, a managed account and three catalogue plans.
		/// </summary>
		static readonly Guid Top = new Guid("5e000000-0000-4000-8000-000000000001"), Sub = new Guid("5e000000-0000-4000-8000-000000000002"),
			ClientCo = new Guid("a6000000-0000-4000-8000-000000000001"), Fax500 = new Guid("a3000000-0000-4000-8000-000000000001"),
			Tokens = new Guid("a3000000-0000-4000-8000-000000000002"), SubPrepaid = new Guid("a3000000-0000-4000-8000-000000000003");

		/// <summary>
		/// Kept for the WithRestUrl calls, which take the address as an argument.
		/// </summary>
		readonly string template;

		public ResellerSetupTests(FaxApiFixture api)
		{
			// As the raw classes are written, some reseller calls take ReportInterface's template and Setup's account calls ProfileInterface's.
			template = ResellerInterface.RestUrlTemplate = ReportInterface.RestUrlTemplate = SetupInterface.RestUrlTemplate = ProfileInterface.RestUrlTemplate = api.RestUrlTemplate;
		}

		/// <summary>
		/// Only the company name is required; the note and single attachment are optional, and
		/// pricing is always a prepaid-credit plan from the Tokens catalogue entry.
		/// </summary>
		static ResellerAccountSetupInfo Info(string company, string note = null, FileDetail file = null) => new ResellerAccountSetupInfo
		{
			Note = note,
			Attachments = file == null ? null : new List<FileDetail> { file },
			ContactInformation = new ResellerAccountSetupContactInformation { AccountCompanyName = company },
			PricingInformation = new ResellerAccountSetupPricingInformation { PlanType = PlanType.CreditPrePaid, CataloguePlanId = Tokens }
		};

		/// <summary>
		/// Each account needs a setup info of its own, since one setup info makes only one account.
		/// </summary>
		static Guid NewInfo(string company) => ResellerInterface.CreateAccountSetupInfo("alice", "alice-pass", Sub, Info(company)).Result.Id;

		[Fact]
		public void Resellers_TreeOfTheAdministeredAndTheirInfo()
		{
			// Single throws unless the login sees exactly one top-level reseller.
			ResellerInfo top = ResellerInterface.GetResellers("alice", "alice-pass").Result.Single();
			ResellerInfo sub = top.Children.Single();
			Assert.Equal(new[] { "Stand-in Reseller", "Sub Reseller" }, new[] { top.Name, sub.Name });
			Assert.Equal("Stand-in Account", top.Accounts.Single().Name);
			Assert.Contains(sub.Accounts, a => a.Name == "Client Co");

			// Edits the sub-reseller and reads the tree again to check the change was stored.
			sub.Name = "Sub Reseller West";
			sub.DefaultBillingCity = "Denver";
			Assert.True(ResellerInterface.SetResellerInfo("alice", "alice-pass", sub).Result);
			sub = ResellerInterface.GetResellers("alice", "alice-pass").Result.Single().Children.Single();
			// The joined string checks name, billing city and ParentId at once; the parent is Top.
			Assert.Equal("Sub Reseller West/Denver/" + Top, sub.Name + "/" + sub.DefaultBillingCity + "/" + sub.ParentId);

			// The second login administers no reseller: an empty tree, and the set call fails.
			Assert.Empty(ResellerInterface.GetResellers("bob", "bob-pass").Result);
			Assert.Contains("no administrator", ResellerInterface.SetResellerInfo("bob", "bob-pass", sub).ErrorString);
		}

		[Fact]
		public void CreateAccount_EachForm_FromASetupInfo()
		{
			// The four overloads: login or API key, each with and without a fax number, in two
			// number formats.
			var made = new[]
			{
				ResellerInterface.CreateAccount(Sub, "alice", "alice-pass", NewInfo("North Ltd")),
				ResellerInterface.CreateAccount(Sub, "alice", "alice-pass", NewInfo("South Ltd"), "415-555-0160"),
				ResellerInterface.CreateAccount(Sub, Key, NewInfo("East Ltd")),
				ResellerInterface.CreateAccount(Sub, Key, NewInfo("West Ltd"), "4155550161")
			};
			Assert.Equal(new[] { "North Ltd", "South Ltd", "East Ltd", "West Ltd" }, made.Select(a => a.Result.Name));
			// The accounts of the sub-reseller, the first child of the first reseller.
			List<AccountInfo> listed = ResellerInterface.GetResellers("alice", "alice-pass").Result[0].Children[0].Accounts;
			Assert.All(made, a => Assert.Contains(listed, l => l.AccountId == a.Result.AccountId));
			// The numbers are taken; a setup info makes one account; the top reseller may create none.
			Assert.Equal(new[] { "+14155550162", "+14155550163" }, ResellerInterface.SearchInboundNumbers(Key, 5, false, new List<string> { "415" }).Result);
			Guid info = NewInfo("Once Ltd");
			// The first use of the setup info succeeds; the second is refused as already used.
			Assert.True(ResellerInterface.CreateAccount(Sub, Key, info).Success);
			Assert.Contains("already", ResellerInterface.CreateAccount(Sub, Key, info).ErrorString);
			// Fails at the top reseller with the same info, with a different error.
			Assert.Contains("may not create", ResellerInterface.CreateAccount(Top, Key, info).ErrorString);
		}

		[Fact]
		public void PlansProductsAndInvoices_OfAManagedAccount()
		{
			// Client Co is under the sub-reseller, whose catalogue includes its parent's plans.
			Assert.Equal("Client Co", ResellerInterface.SetupAccountWithPlan("alice", "alice-pass", ClientCo, Tokens, true).Result.Name);
			// The error names the plan type this plan refuses.
			Assert.Contains("does not allow CreditPrePaid", ResellerInterface.SetupAccountWithPlan(Key, ClientCo, Fax500, true).ErrorString);
			// A month-to-month plan with a 12-month contract.
			var monthly = new ResellerAccountSetupPricingInformation { PlanType = PlanType.MoneyMonth2Month, ContractLength = 12 };
			Assert.True(ResellerInterface.UpdatePlan("alice", "alice-pass", Sub, ClientCo, Fax500, monthly).Success);
			Assert.Contains("does not allow MoneyMonth2Month", ResellerInterface.UpdatePlan(Key, Sub, ClientCo, SubPrepaid, monthly).ErrorString);
			Assert.True(ResellerInterface.UpdatePlanContractExpiration("alice", "alice-pass", Sub, ClientCo, new DateTime(2026, 1, 31, 23, 30, 0)).Success);
			// The trailing true allows a null expiration; without it the call fails with the
			// message below.
			Assert.True(ResellerInterface.UpdatePlanContractExpiration(Key, Sub, ClientCo, null, true).Success);
			Assert.Equal("No contract expiration was given.", ResellerInterface.UpdatePlanContractExpiration(Key, Sub, ClientCo, null).ErrorString);

			// A null plan still makes a product; the number is normalised with a +1 prefix and the
			// CSID is the account name in capitals.
			Product copy = ResellerInterface.CreateProduct("alice", "alice-pass", ClientCo, null, "303-555-0150", true).Result;
			Assert.Equal("+13035550150/CLIENT CO", copy.FaxNumber + "/" + copy.OutboundCSID);
			// An empty number with false makes a product without a fax number.
			Assert.Null(ResellerInterface.CreateProduct(Key, ClientCo, SubPrepaid, "", false).Result.FaxNumber);

			// The open invoices of the top reseller's account (its ledger: the Billing section of data.json).
			var zip = ResellerInterface.GetOpenInvoicesZip("alice", "alice-pass", Top).Result;
			// The zip holds one text entry per open invoice, in this order.
			using (var archive = new ZipArchive(new MemoryStream(zip.FileContents)))
				Assert.Equal(new[] { "INV-1002.txt", "INV-1003.txt" }, archive.Entries.Select(e => e.Name));
			// The sub-reseller's account has no such invoices, and the second login may not read
			// the top reseller's.
			Assert.False(ResellerInterface.GetOpenInvoicesZip("alice", "alice-pass", Sub).Success);
			Assert.False(ResellerInterface.GetOpenInvoicesZip("bob", "bob-pass", Top).Success);
		}

		[Fact]
		public void AccountSetupInfo_CreateGetSetDelete()
		{
			// ContentLength matches the three bytes of content.
			var file = new FileDetail { Filename = "form.pdf", ContentType = "application/pdf", ContentLength = 3, FileContents = new byte[] { 1, 2, 3 } };
			// The setup info records the user behind the API key.
			ResellerAccountSetupInfo info = ResellerInterface.CreateAccountSetupInfo(Key, Top, Info("Info Ltd", "first", file)).Result;
			Assert.Equal(new Guid("c1000000-0000-4000-8000-000000000001"), info.UserId);
			var ids = new List<Guid> { info.Id };
			// With false the attachment comes back without its content; with true the bytes
			// return.
			Assert.Null(ResellerInterface.GetAccountSetupInfo("alice", "alice-pass", Top, ids, false).Result.Single().Attachments.Single().FileContents);
			Assert.Equal(new byte[] { 1, 2, 3 }, ResellerInterface.GetAccountSetupInfo(Key, Top, ids, true).Result.Single().Attachments.Single().FileContents);

			info.Note = "second";
			// The set call returns the stored info with the new note.
			Assert.Equal("second", ResellerInterface.SetAccountSetupInfo("alice", "alice-pass", Top, info).Result.Note);
			Assert.Equal("second", ResellerInterface.GetAccountSetupInfo(Key, Top, false).Result.Single(i => i.Id == info.Id).Note);
			Assert.True(ResellerInterface.DeleteAccountSetupInfo(Key, Top, ids).Result);
			Assert.DoesNotContain(ResellerInterface.GetAccountSetupInfo("alice", "alice-pass", Top, true).Result, i => i.Id == info.Id);
			// Deleting ids that are already gone fails.
			Assert.False(ResellerInterface.DeleteAccountSetupInfo("alice", "alice-pass", Top, ids).Success);
		}

		[Fact]
		public void CatalogueTokenMatrixAndNumbers()
		{
			// The sub-reseller's catalogue lists its parent's Tokens plan as well as its own two.
			List<CataloguePlan> plans = ResellerInterface.GetCatalogue("alice", "alice-pass", Sub).Result;
			Assert.Equal(new[] { "Tokens", "Sub Prepaid", "Fax 500" }, plans.Select(p => p.Name));
			Assert.Equal(new[] { true, false, false }, plans.Select(p => p.AllowTokenBilling));
			// The third plan's first upgrade is the OCR page plan.
			Assert.Equal(Sku.OcrPagePlan, plans[2].Upgrades[0].Sku);
			// The top reseller's catalogue holds a single plan.
			Assert.Equal(1, ResellerInterface.GetCatalogue(Key, Top).Result.Count);
			// Price points in ascending token count.
			Assert.Equal(new[] { 100, 1000 }, ResellerInterface.GetTokenMatrix(Key, Sub).Result.Prices.Select(p => p.TokenCount));
			Assert.Equal(40m, ResellerInterface.GetTokenMatrix("alice", "alice-pass", Top).Result.Prices[1].Price);
			// The second login has no reseller rights, so the matrix call fails.
			Assert.False(ResellerInterface.GetTokenMatrix("bob", "bob-pass", Top).Success);

			// The count of 2 caps the results at two numbers.
			Assert.Equal(new[] { "+12125550140", "+12125550141" }, ResellerInterface.SearchInboundNumbers("alice", "alice-pass", 2, false, new List<string> { "212" }).Result);
			// true asks for toll-free numbers, and an empty area-code list is allowed for them.
			Assert.Equal(new[] { "+18005550180", "+18885550181" }, ResellerInterface.SearchInboundNumbers(Key, 5, true, new List<string>()).Result);
			// SetupInterface takes the number type as a string and needs no login.
			Assert.Equal(3, SetupInterface.SearchInboundNumbers("local", 9, "212").Result.Count);
			Assert.Equal(new[] { "+18005550180" }, SetupInterface.SearchInboundNumbers("tollfree", 1).Result);
			// An unknown number type fails.
			Assert.False(SetupInterface.SearchInboundNumbers("mobile").Success);
		}

		[Fact]
		public void FFAccount_SignUpProductSubscriptionAndDestroy()
		{
			var contact = new Contact { FirstName = "Fay", LastName = "Fox", CompanyName = "Fox Fax", Email = "fay@example.test" };
			var card = new PmtCard { FirstName = "Fay", LastName = "Fox", CardNumber = "4111111111111111", ExpireMonth = 12, ExpireYear = 2030 };
			// One sign-up call with a given trial length; "0" fails on the card payment, "14"
			// succeeds, and repeating it fails because the login is taken.
			ApiResult<bool> signUp(string trialDays) => SetupInterface.CreateFFAccount(contact, card, "fay", "fay-pass", "6175550170", trialDays, "true", "SDK", "FAXING");
			Assert.Equal("The card payment was not accepted.", signUp("0").ErrorString);
			Assert.True(signUp("14").Result);
			Assert.Contains("taken", signUp("14").ErrorString);

			// The number is normalised with a +1 prefix.
			Product f2e = SetupInterface.CreateF2EProduct("fay", "fay-pass", "617-555-0171", "SDK").Result;
			Assert.Equal(ProductType.FaxToEmail, f2e.ProductType);
			Assert.Equal("+16175550171", f2e.FaxNumber);
			Assert.True(SetupInterface.CancelFFSubscription("fay", "fay-pass", f2e.Id, "price").Result);
			// Cancelling an already cancelled subscription gives false, yet the call itself
			// succeeds.
			Assert.False(SetupInterface.CancelFFSubscription("fay", "fay-pass", f2e.Id).Result);
			Assert.True(SetupInterface.ReEnableFFSubscription("fay", "fay-pass", f2e.Id).Result);
			// Another login may not cancel this product.
			Assert.False(SetupInterface.CancelFFSubscription("alice", "alice-pass", f2e.Id).Success);

			Assert.True(SetupInterface.DestroyFFAccount("fay", "fay-pass").Result);
			// After the destroy the login no longer authenticates.
			Assert.False(FaxInterface.Authenticate("fay", "fay-pass").Success);
			// The search expects two local numbers for this area code after the account is gone.
			Assert.Equal(2, SetupInterface.SearchInboundNumbers("local", 5, "617").Result.Count);
		}

		[Fact]
		public void ServiceReportsAndVersionCompatibility()
		{
			var services = new OrchestrateServices { DbVersion = "5.2", OrchestrateInstances = new List<OrchestrateServices.OrchestrateInstance> { new OrchestrateServices.OrchestrateInstance { MachineName = "m1", Version = "5.2.9" } } };
			// The reported database version is what the compatibility call uses when given none.
			Assert.True(SetupInterface.SendActiveServices("bob", "bob-pass", services).Result);
			// Without a version given, the one the services reported counts.
			var matrix = SetupInterface.GetVersionCompatibilityInfo("bob", "bob-pass", null).Result;
			Assert.Equal(new[] { "Orchestrate 5.2.10", "CFT 4.0.0" }, matrix.NewestServiceVersions.Select(v => v.ComponentName + " " + v.Version));
			Assert.Equal("1.1.0", matrix.ReportReleaseVersions.Single().Version);
			// Giving a version overrides the reported one.
			Assert.Equal("4.1.0", SetupInterface.GetVersionCompatibilityInfo("bob", "bob-pass", "5.3").Result.SoftwareReleaseVersions.Single().Version);

			var snapshot = new OrchestrateMetrics.ServiceMetrics { ServiceName = "Inbound", DataSnapshotUtc = DateTime.UtcNow.AddMinutes(-5) };
			TimeSpan? next = SetupInterface.SendServiceMetrics("bob", "bob-pass", new OrchestrateMetrics { Services = new List<OrchestrateMetrics.ServiceMetrics> { snapshot } }).Result;
			// The snapshot is five minutes old and the next send is due between nine and ten
			// minutes from now.
			Assert.InRange(next.Value, TimeSpan.FromMinutes(9), TimeSpan.FromMinutes(10));
			// With no services the call succeeds and returns a null interval.
			ApiResult<TimeSpan?> none = SetupInterface.SendServiceMetrics("bob", "bob-pass", new OrchestrateMetrics());
			Assert.True(none.Success && none.Result == null);

			var alert = new OrchestrateServiceStatusAlert { MachineName = "m1", ServiceName = "Inbound", IsRunning = true, LastCheckedUTC = DateTime.UtcNow };
			// The same alert twice returns true then false; changing IsRunning makes the third
			// return true again.
			var news = new List<bool> { SetupInterface.SendServiceStatusAlert("bob", "bob-pass", alert).Result, SetupInterface.SendServiceStatusAlert("bob", "bob-pass", alert).Result };
			alert.IsRunning = false;
			news.Add(SetupInterface.SendServiceStatusAlert("bob", "bob-pass", alert).Result);
			Assert.Equal(new[] { true, false, true }, news);
			// A wrong password fails the report.
			Assert.False(SetupInterface.SendActiveServices("bob", "wrong", services).Success);
		}

		[Fact]
		public void AppInformation_OfABrand()
		{
			BrandedAppInfo app = SetupInterface.GetBrandedAppInfo("AutoRecv", "prirenia").Result;
			// The app's own value comes before the brand's.
			Assert.Equal("PrireNia Receiver/2.1.0.0/https://receiver.prirenia.example.test//support@prirenia.example.test",
				app.BrandedAppName + "/" + app.CurrentVersion + "/" + app.CompanyHomeUrl + "/" + app.SupportEmail);
			// Names match without regard to case, and the address is passed directly.
			Assert.Equal("AutoRecv", SetupInterface.GetBrandedAppInfoWithRestUrl("autorecv", "PrireNia", template).Result.AppName);
			// An unknown brand fails.
			Assert.False(SetupInterface.GetBrandedAppInfo("AutoRecv", "Nobody").Success);

			// Printer info needs no login.
			FaxPrinterInfo printer = SetupInterface.GetFaxPrinterInfo().Result;
			Assert.Equal("3.4.1.0", printer.LatestVersion);
			Assert.Equal("https://prirenia.example.test/printer-setup.exe", printer.DownloadUrl);
#pragma warning disable 618
			Assert.Equal("https://admin.prirenia.example.test/", SetupInterface.GetPrireNiaPrinterInfo().Result.AdminUrl);
#pragma warning restore 618
		}

		[Fact]
		public void Licences_AreRefused()
		{
			var modules = new List<string> { "CFT_DropFolder", "CFT_Inbound" };
			// Every module comes back false, one entry per module asked for.
			Assert.Equal(new[] { false, false }, SetupInterface.LicenseCheck("alice", "alice-pass", "AutoRecv", modules).Result.Values);
			Assert.DoesNotContain(true, SetupInterface.LicenseCheckWithRestUrl("bob", "bob-pass", "AutoSend", modules, template).Result.Values);
			// The login and template forms both give an empty list of licensed modules.
			Assert.Empty(SetupInterface.GetAllLicensedModules("alice", "alice-pass").Result);
			Assert.Empty(SetupInterface.GetAllLicensedModulesWithRestUrl("bob", "bob-pass", template).Result);
			// A password that does not match the user fails the call.
			Assert.False(SetupInterface.LicenseCheck("alice", "bob-pass", "AutoRecv", modules).Success);
			// The one template the SDK checks before sending.
			Assert.Throws<ArgumentException>(() => SetupInterface.GetAllLicensedModulesWithRestUrl("alice", "alice-pass", " "));
		}
	}
}
