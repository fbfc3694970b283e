/*
 * Exercises AccountingInterface's billing calls (plans, standing, documents, charges, credit cards
 * and payments) against the service of FaxApiFixture, for one account and plan signed in as alice.
 * Calls are made with a user and password, with the API key, or with a Credential built from
 * either. Several tests change server data such as plans, charges and cards. Those tests read
 * counts or totals first and compare against them, instead of relying on fixed values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>The SDK's billing jobs through AccountingInterface against the stand-in (its "Billing" seed in stubs/FaxApi/data.json).</summary>
	[Collection("FaxApi")]
	public class AccountingInterfaceTests
	{
		/// <summary>
		/// All three constants sign in the same login: by password, or by the API key alone.
		/// </summary>
		const string User = "alice", Pass = "alice-pass", Key = "alice-api-key-0001";
		static readonly Guid Account = new Guid("a1000000-0000-4000-8000-000000000001"), Plan = new Guid("a2000000-0000-4000-8000-000000000001"),
			F2E = new Guid("b1000000-0000-4000-8000-000000000002");

		public AccountingInterfaceTests(FaxApiFixture api)
		{
			// The URL template is static on AccountingInterface, so each test's constructor points
			// it at the fixture's server.
			AccountingInterface.RestUrlTemplate = api.RestUrlTemplate;
		}

		/// <summary>
		/// These helpers unwrap .Result directly. Tests that check Success or ErrorString call
		/// AccountingInterface themselves.
		/// </summary>
		static List<AccountingDocument> Documents(params DocumentType[] types) => AccountingInterface.GetDocuments(User, Pass, types.ToList(), Account).Result;

		static AccountStanding Standing() => AccountingInterface.GetStanding(User, Pass, Account).Result;

		/// <summary>
		/// The current month's fax line count, used to see the numbers bought through
		/// CreateNewNumberChargeAndNumbers.
		/// </summary>
		static int FaxLines() => AccountingInterface.GetCurrentMonthBillingDetails(User, Pass, Account, Plan).Result.FaxLineCount;

		[Fact]
		public void Plan_ReadPricedFromTheCatalogueAndChanged()
		{
			Assert.Equal("Fax 500", AccountingInterface.GetPlanInfo(User, Pass, Account, Plan).Result.Name);
			Assert.Equal(ProductType.FaxToEmail, AccountingInterface.GetPlanInfo(Key, Account, Plan).Result.ProductType);
			// An unknown plan id gives a null Result.
			Assert.Null(AccountingInterface.GetPlanInfo(new Credential(Key), Account, Guid.NewGuid()).Result);
			Assert.Equal(Sku.FaxPeriodPlan, AccountingInterface.GetCatalogueForPlan(User, Pass, Account, Plan).Result.Charges[0].Sku);
			Assert.False(AccountingInterface.IsCustom(User, Pass, Account).Result);

			var custom = new PlanWithPricing { Id = Guid.NewGuid(), Name = "Custom", ProductType = ProductType.FaxToEmail, IsBilling20 = true,
				Billing20Charges = new List<Billing20Charge> { new Billing20Charge { Type = ChargeType.PlanCharge, UnitPrice = 20m } } };
			// Setting a plan that is not in the catalogue makes the account custom, and
			// GetCatalogueForPlan then fails for that plan's id.
			Assert.True(AccountingInterface.SetPlan(User, Pass, Account, custom).Result);
			Assert.True(AccountingInterface.IsCustom(User, Pass, Account).Result);
			Assert.False(AccountingInterface.GetCatalogueForPlan(User, Pass, Account, custom.Id).Success);
			Assert.True(AccountingInterface.SetInternationalZone(User, Pass, Account, InternationalZone.Zone2).Result);
			// Every plan read back keeps the price as sent and carries the zone just set. The
			// count of 2 is the same under all three sign-in forms.
			List<PlanWithPricing> plans = AccountingInterface.GetPlanInfo(User, Pass, Account).Result;
			Assert.Equal(20m, plans.Single(p => p.Id == custom.Id).Billing20Charges[0].UnitPrice);
			Assert.All(plans, p => Assert.Equal(InternationalZone.Zone2, p.InternationalZone));
			Assert.Equal(2, AccountingInterface.GetPlanInfo(Key, Account).Result.Count);
			Assert.Equal(2, AccountingInterface.GetPlanInfo(new Credential(User, Pass), Account).Result.Count);

			Assert.True(AccountingInterface.EnableAI(User, Pass, Account, F2E).Result);
			Assert.True(AccountingInterface.SetOption(User, Pass, "LedgerAutomationOption", LedgerAutomationOption.AutoCreditApply, Account).Result);
			Assert.Equal(LedgerAutomationOption.AutoCreditApply, Standing().LedgerAutomationOption);
		}

		[Fact]
		public void Standing_OwesTheOpenInvoices()
		{
			// The documents come back in the order of the types asked for: invoices first, then
			// the payment.
			Assert.Equal(new[] { "INV-1001", "INV-1002", "INV-1003", "PMT-1001" },
				Documents(DocumentType.CustomerInvoice, DocumentType.CustomerPayment).Select(d => d.DocumentNumber));
			AccountStanding standing = Standing();
			Assert.Equal(Account, standing.AccountId);
			Assert.Equal(22.35m, standing.Standing_Total);
			Assert.Equal(250m, standing.CreditLimit);
			var month = AccountingInterface.GetCurrentMonthBillingDetails(User, Pass, Account, Plan).Result;
			// The billing period is the current UTC calendar month. For a run in March it is 1
			// March to 31 March; the last day is the first day plus one month, minus one day.
			var first = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
			Assert.Equal(first, month.CurrentBillingPeriodStart);
			Assert.Equal(first.AddMonths(1).AddDays(-1), month.CurrentBillingPeriodEnd);
			Assert.True(AccountingInterface.ShowBilling(User, Pass, Account).Result);
			Assert.Empty(AccountingInterface.GetCharges20(User, Pass, "TEXT").Result);

			// One unique temp path serves both as the zip's name (with .zip added) and as the
			// folder it is extracted to. Both are deleted at the end.
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			File.WriteAllBytes(dir + ".zip", AccountingInterface.GetOpenInvoicesZip(User, Pass, Account).Result.FileContents);
			ZipFile.ExtractToDirectory(dir + ".zip", dir);
			// Only INV-1002 and INV-1003 are in the zip. Directory.GetFiles gives no fixed order,
			// so the names are sorted before comparing.
			Assert.Equal(new[] { "INV-1002.txt", "INV-1003.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
			Assert.Contains("Open balance 12", File.ReadAllText(Path.Combine(dir, "INV-1002.txt")));
			Directory.Delete(dir, true);
			File.Delete(dir + ".zip");
		}

		[Fact]
		public void GetDocuments_StopsAtAFailingTypeAndNamesIt()
		{
			// UnAssigned sits between two good types. The payment read before it is kept, and the
			// call stops there, so the invoices after it are not returned. Success is false and
			// the error names the failing type.
			var result = AccountingInterface.GetDocuments(User, Pass, new List<DocumentType> { DocumentType.CustomerPayment, DocumentType.UnAssigned, DocumentType.CustomerInvoice }, Account);
			Assert.False(result.Success);
			Assert.Equal("Failed to retrieve documents of type UnAssigned", result.ErrorString);
			Assert.Equal("PMT-1001", Assert.Single(result.Result).DocumentNumber);
		}

		[Fact]
		public void Charges_AreSeenOnTheLedgerOfTheirProduct()
		{
			// The ledger is counted first and the new charges are taken with Skip(before), so
			// charges from earlier tests don't matter as long as new ones are appended.
			int before = AccountingInterface.GetCharges20(User, Pass, "FAXING").Result.Count, lines = FaxLines();
			var charge = new Billing20Charge { Type = ChargeType.MiscCharge, UnitPrice = 1.5m, Quantity = 2, Description = "Cables" };
			Assert.True(AccountingInterface.CreateAccountCharge(User, Pass, Account, Plan, ProductType.FaxToEmail, charge).Result);
			// The API-key overload is called with a null plan id and still succeeds.
			Assert.True(AccountingInterface.CreateAccountCharge(Key, Account, null, ProductType.FaxToEmail, charge).Result);
			Assert.True(AccountingInterface.CreateAccountCharge(new Credential(Key), Account, Plan, ProductType.FaxToEmail, charge).Result);
			var numbers = new List<string> { "+15550199001", "+15550199002" };
			// Buying two numbers returns them as given. It adds one NewNumberPurchase charge of
			// quantity 2 and raises the fax line count by 2.
			Assert.Equal(numbers, AccountingInterface.CreateNewNumberChargeAndNumbers(User, Pass, Account, Plan, 2, 3m, numbers, "alice@example.test").Result);
			Assert.True(AccountingInterface.CreatePortingCharge(User, Pass, Account, Plan, 1, 25m).Result);
			Assert.True(AccountingInterface.CreatePortingCharge(Key, Account, Plan, 3, 25m).Result);

			List<Billing20Charge> added = AccountingInterface.GetCharges20(User, Pass, "FAXING").Result.Skip(before).ToList();
			// The six charges read back in call order: three misc, one purchase, then port fees of
			// quantity 1 and 3.
			Assert.Equal(new[] { ChargeType.MiscCharge, ChargeType.MiscCharge, ChargeType.MiscCharge, ChargeType.NewNumberPurchase, ChargeType.NewNumberPortFee, ChargeType.NewNumberPortFee },
				added.Select(c => c.Type).ToArray());
			Assert.Equal("Cables", added[0].Description);
			Assert.Equal(2, added[3].Quantity);
			Assert.Equal(3, added[5].Quantity);
			Assert.Equal(lines + 2, FaxLines());

			// A price reads back as sent under a decimal-comma culture.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// Under de-DE, 2.5 is written 2,5, so reading back exactly 2.5 shows that the price
			// travels without the culture's decimal comma. The culture is restored in finally for
			// the rest of the thread.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try { Assert.True(AccountingInterface.CreatePortingCharge(User, Pass, Account, Plan, 1, 2.5m).Result); }
			finally { Thread.CurrentThread.CurrentCulture = culture; }
			Assert.Equal(2.5m, AccountingInterface.GetCharges20(User, Pass, "FAXING").Result.Last().UnitPrice);
		}

		[Fact]
		public void CreditCards_AddedChosenAsDefaultAndDeleted()
		{
			string seeded = AccountingInterface.GetDefaultCreditCard(User, Pass, Account).Result.Id;
			// The number is given with spaces, so the card is found again by its last four digits
			// only.
			var card = new PmtCard { FirstName = "Alice", LastName = "Archer", CardNumber = "4000 0000 0000 0077", ExpireMonth = 1, ExpireYear = 2031, CCV = "123" };
			Assert.True(AccountingInterface.SetCreditCard(User, Pass, card, Account).Result);
			PmtCard added = AccountingInterface.GetCreditCards(User, Pass, Account).Result.Single(c => c.CardNumber.EndsWith("0077"));
			Assert.Equal("Alice", added.FirstName);
			// The CCV that was sent is not returned when the cards are read back.
			Assert.Null(added.CCV);
			Assert.True(AccountingInterface.SetDefaultCreditCard(User, Pass, new Guid(added.Id), Account).Result);
			Assert.Equal(added.Id, AccountingInterface.GetDefaultCreditCard(User, Pass, Account).Result.Id);
			Assert.True(AccountingInterface.DeleteCreditCard(User, Pass, new Guid(added.Id), Account).Result);
			Assert.DoesNotContain(AccountingInterface.GetCreditCards(User, Pass, Account).Result, c => c.Id == added.Id);
			// Deleting the new default card makes the seeded card the default again.
			Assert.Equal(seeded, AccountingInterface.GetDefaultCreditCard(User, Pass, Account).Result.Id);
		}

		[Fact]
		public void Payments_AreAnsweredUnpaidAndTheBalanceStaysOwed()
		{
			// The owed total and the open invoices are taken first, so the end can show that
			// neither payment attempt changed them.
			decimal owed = Standing().Standing_Total;
			List<AccountingDocument> open = Documents(DocumentType.CustomerInvoice).Where(d => d.OpenBalance > 0).ToList();
			var paid = AccountingInterface.MakePayment(User, Pass, open, accountId: Account);
			Assert.False(paid.Success);
			Assert.StartsWith("Unpaid", paid.ErrorString);
			var card = new PmtCard { FirstName = "Alice", CardNumber = "4000000000000077", ExpireMonth = 1, ExpireYear = 2031 };
			// A card payment of the full owed amount also fails.
			Assert.False(AccountingInterface.CreateInvoiceAndMakePayment(open, User, Pass, card, owed, 0, Account).Success);
			Assert.Equal(owed, Standing().Standing_Total);
			Assert.Equal(open.Select(d => d.OpenBalance), Documents(DocumentType.CustomerInvoice).Where(d => d.OpenBalance > 0).Select(d => d.OpenBalance));
		}
	}
}
