// Stand-in for the fax service's billing methods (Accounting_*) that SELVILOR.SDK.Mgt.Internal.AccountingInterfaceRaw
// calls. Billing is not rebuilt: the account's plans, catalogue, ledger charges, cards, options and documents are kept
// (seeded from the "Billing" section of data.json) and changed by the writes, but no payment is ever taken: the payment
// methods answer unpaid and the documents keep their open balances.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public BillingState Billing { get; set; }
	}

	/// <summary>The account's billing: plans and the catalogue they come from, ledger charges, cards, options, documents.</summary>
	class BillingState
	{
		public string AccountNumber { get; set; }
		public List<PlanWithPricingItem> Plans { get; set; }
		public List<CataloguePlanItem> Catalogue { get; set; }
		public List<NameValueItem> Options { get; set; }
		public List<AccountingDocument> Documents { get; set; }
		public List<PmtCardItem> Cards { get; set; }
		public string DefaultCardId { get; set; }
		public readonly List<LedgerCharge> Charges = new List<LedgerCharge>();
		/// <summary>Numbers bought through Accounting_CreateNewNumberChargeAndNumbers.</summary>
		public readonly List<string> Numbers = new List<string>();
		/// <summary>The products Accounting_EnableAI turned on.</summary>
		public readonly List<ProductFaxConsoleConfig> AiConfigs = new List<ProductFaxConsoleConfig>();
	}

	/// <summary>A charge on the account's ledger, not yet invoiced.</summary>
	class LedgerCharge
	{
		public string ProductAlias;
		public Billing20Charge Charge;
	}

	partial class Service
	{
		/// <summary>Signs in and answers the billing of the login's account; a posted AccountId must be that account.</summary>
		BillingState Billing(Request r)
		{
			SignInAccount(r);
			return St.Billing;
		}

		PlanWithPricingItem Plan(BillingState b, Request r) =>
			b.Plans.FirstOrDefault(p => p.Id == r.Guid("PlanId")) ?? throw new Fail("Unknown plan: " + r["PlanId"]);

		object Accounting_GetPlanInfo(Request r)
		{
			Guid? planId = r.Guid("PlanId");
			return Billing(r).Plans.Where(p => planId == null || p.Id == planId).ToList();
		}

		/// <summary>Adds the posted plan to the account, or replaces the plan of the same id.</summary>
		object Accounting_SetPlan(Request r)
		{
			BillingState b = Billing(r);
			var plan = JsonConvert.DeserializeObject<PlanWithPricingItem>(r["PlanInfo"] ?? throw new Fail("No plan was given."));
			b.Plans.RemoveAll(p => p.Id == plan.Id);
			b.Plans.Add(plan);
			return true;
		}

		/// <summary>Custom: a plan of the account is priced on its own, not from a catalogue plan.</summary>
		object Accounting_IsCustom(Request r)
		{
			BillingState b = Billing(r);
			return b.Plans.Any(p => !b.Catalogue.Any(c => c.Id == p.Billing40CataloguePlanId));
		}

		object Accounting_GetCatalogueForPlan(Request r)
		{
			BillingState b = Billing(r);
			PlanWithPricingItem plan = Plan(b, r);
			return b.Catalogue.FirstOrDefault(c => c.Id == plan.Billing40CataloguePlanId) ?? throw new Fail("Plan " + plan.Name + " is custom: it has no catalogue plan.");
		}

		/// <summary>Turns AI on for the product (each of the account's products when none is given); needs a card on file.</summary>
		object Accounting_EnableAI(Request r)
		{
			BillingState b = Billing(r);
			if (b.Cards.Count == 0)
				throw new Fail("No payment method on file.");
			Guid? productId = r.Guid("ProductId");
			foreach (F2EProductItem product in St.Products.Where(p => productId == null || p.Id == productId))
			{
				b.AiConfigs.RemoveAll(c => c.ProductId == product.Id);
				b.AiConfigs.Add(new ProductFaxConsoleConfig { ProductId = product.Id, AiEnabled = true, AiEnabledUtc = DateTime.UtcNow });
			}
			return true;
		}

		/// <summary>The zone is the account's: every plan of it takes the new zone.</summary>
		object Accounting_SetInternationalZone(Request r)
		{
			BillingState b = Billing(r);
			if (!Enum.TryParse(Param(r, "Zone"), out InternationalZone zone) || !Enum.IsDefined(typeof(InternationalZone), zone))
				throw new Fail("Unknown international zone: " + Param(r, "Zone"));
			b.Plans.ForEach(p => p.InternationalZone = zone);
			return true;
		}

		object Accounting_SetOptions(Request r)
		{
			BillingState b = Billing(r);
			NameValueItem option = r.List<NameValueItem>("MethodParams").FirstOrDefault() ?? throw new Fail("No option was given.");
			b.Options.RemoveAll(o => string.Equals(o.Name, option.Name, StringComparison.OrdinalIgnoreCase));
			b.Options.Add(option);
			return true;
		}

		object Accounting_ShowBilling(Request r) =>
			bool.Parse(Billing(r).Options.FirstOrDefault(o => o.Name == "ShowBilling")?.Value ?? "True");

		/// <summary>The account, its options, the unbilled ledger and the open balance of its invoices by days since their date.</summary>
		object Accounting_GetStanding(Request r)
		{
			BillingState b = Billing(r);
			var standing = new List<NameValueItem>
			{
				new NameValueItem("AccountId", St.Account.AccountId.ToString()),
				new NameValueItem("AccountName", St.Account.Name),
				new NameValueItem("AccountNumber", b.AccountNumber),
				new NameValueItem("UnBilledJobCost", b.Charges.Sum(c => c.Charge.UnitPrice * (c.Charge.Quantity ?? 1)).ToString("0.00"))
			};
			standing.AddRange(b.Options);
			int Age(AccountingDocument d) => (DateTime.Today - d.Date.Date).Days;
			string owed(int from, int to) => b.Documents.Where(d => d.DocumentType == DocumentType.CustomerInvoice && Age(d) >= from && Age(d) <= to).Sum(d => d.OpenBalance).ToString("0.00");
			standing.Add(new NameValueItem("Standing_Total", owed(int.MinValue, int.MaxValue)));
			standing.Add(new NameValueItem("Standing_Current", owed(int.MinValue, 0)));
			standing.Add(new NameValueItem("Standing_OneToThirty", owed(1, 30)));
			standing.Add(new NameValueItem("Standing_ThirtyToSixty", owed(31, 60)));
			standing.Add(new NameValueItem("Standing_SixtyToNinety", owed(61, 90)));
			standing.Add(new NameValueItem("Standing_OverNinety", owed(91, int.MaxValue)));
			return standing;
		}

		/// <summary>This calendar month: the account's lines (products with a number and numbers bought) and the pages faxed.</summary>
		object Accounting_CurrentMonthBillingDetails(Request r)
		{
			BillingState b = Billing(r);
			Plan(b, r);
			var start = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
			return new List<NameValueItem>
			{
				new NameValueItem("CurrentBillingPeriodStart", start.ToString("yyyy-MM-dd")),
				new NameValueItem("CurrentBillingPeriodEnd", start.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd")),
				new NameValueItem("FaxLines", (St.Products.Count(p => !string.IsNullOrEmpty(p.FaxNumber)) + b.Numbers.Count).ToString()),
				new NameValueItem("Pages", St.Faxes.Where(f => f.CreatedUtc >= start).Sum(f => f.PageCount).ToString())
			};
		}

		object Accounting_GetCharges20(Request r)
		{
			string alias = Param(r, "ProductAlias");
			return Billing(r).Charges.Where(c => string.Equals(c.ProductAlias, alias, StringComparison.OrdinalIgnoreCase)).Select(c => c.Charge).ToList();
		}

		object Accounting_GetDocuments(Request r)
		{
			BillingState b = Billing(r);
			var type = (DocumentType)Enum.Parse(typeof(DocumentType), r["DocumentType"]);
			if (type == DocumentType.UnAssigned)
				throw new Fail("No document type was given.");
			return b.Documents.Where(d => d.DocumentType == type).ToList();
		}

		/// <summary>A zip holding one text page per invoice with an open balance.</summary>
		object Accounting_GetOpenInvoicesZip(Request r)
		{
			BillingState b = Billing(r);
			var zip = new MemoryStream();
			using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
				foreach (AccountingDocument d in b.Documents.Where(d => d.DocumentType == DocumentType.CustomerInvoice && d.OpenBalance > 0))
					using (var w = new StreamWriter(archive.CreateEntry(d.DocumentNumber + ".txt").Open(), Encoding.UTF8))
						w.Write("Invoice " + d.DocumentNumber + "\r\nAccount " + b.AccountNumber + "\r\nDate " + d.Date.ToString("yyyy-MM-dd")
							+ "\r\nAmount " + d.Amount.ToString("0.00") + "\r\nOpen balance " + d.OpenBalance.ToString("0.00") + "\r\n");
			byte[] bytes = zip.ToArray();
			return new FileItem { Filename = "OpenInvoices-" + b.AccountNumber + ".zip", ContentType = "application/zip", ContentLength = bytes.Length, FileContents = bytes };
		}

		static void AddCharge(BillingState b, string alias, Billing20Charge charge) =>
			b.Charges.Add(new LedgerCharge { ProductAlias = alias, Charge = charge });

		/// <summary>A ledger charge from the posted template; the time period only matters for periods the account set up, and it has none.</summary>
		object Accounting_CreateLedgerCharge(Request r)
		{
			BillingState b = Billing(r);
			if (r["PlanId"] != null)
				Plan(b, r);
			string alias = Param(r, "ProductAlias");
			if (string.IsNullOrEmpty(alias))
				throw new Fail("No product alias was given.");
			var charge = JsonConvert.DeserializeObject<Billing20Charge>(r["ChargeTemplate"] ?? throw new Fail("No charge was given."));
			AddCharge(b, alias, charge);
			return true;
		}

		/// <summary>Charges the plan's product for the numbers, which must be as many as the quantity and not in use, and adds them.</summary>
		object Accounting_CreateNewNumberChargeAndNumbers(Request r)
		{
			BillingState b = Billing(r);
			PlanWithPricingItem plan = Plan(b, r);
			List<string> numbers = r.List("Numbers");
			int quantity = int.Parse(r["Quantity"]);
			if (numbers.Count != quantity)
				throw new Fail(quantity + " numbers were charged but " + numbers.Count + " given.");
			string used = numbers.FirstOrDefault(n => b.Numbers.Contains(n) || St.Products.Any(p => p.FaxNumber == n));
			if (used != null)
				throw new Fail("The number is in use: " + used);
			AddCharge(b, plan.ProductType, new Billing20Charge { Type = ChargeType.NewNumberPurchase, Quantity = quantity, UnitPrice = decimal.Parse(r["UnitPrice"], CultureInfo.InvariantCulture), Description = "New numbers: " + string.Join(", ", numbers) });
			b.Numbers.AddRange(numbers);
			return numbers;
		}

		object Accounting_CreatePortingCharge(Request r)
		{
			BillingState b = Billing(r);
			PlanWithPricingItem plan = Plan(b, r);
			int quantity = int.Parse(r["Quantity"]);
			AddCharge(b, plan.ProductType, new Billing20Charge { Type = ChargeType.NewNumberPortFee, Quantity = quantity, UnitPrice = decimal.Parse(r["UnitPrice"], CultureInfo.InvariantCulture), Description = "Porting of " + quantity + " number(s)" });
			return true;
		}

		object Accounting_GetCreditCards(Request r) => Billing(r).Cards;

		/// <summary>Adds the card (or replaces the one of its id), keeping only the last four digits and no CCV; the first card is the default.</summary>
		object Accounting_SetCreditCard(Request r)
		{
			BillingState b = Billing(r);
			var card = JsonConvert.DeserializeObject<PmtCardItem>(r["PmtCard"] ?? throw new Fail("No card was given."));
			string digits = new string((card.CardNumber ?? "").Where(char.IsDigit).ToArray());
			if (digits.Length < 12)
				throw new Fail("Invalid card number.");
			card.Id = string.IsNullOrEmpty(card.Id) ? Guid.NewGuid().ToString() : card.Id;
			card.CardNumber = Masked(digits);
			card.CCV = null;
			b.Cards.RemoveAll(c => c.Id == card.Id);
			b.Cards.Add(card);
			b.DefaultCardId = b.DefaultCardId ?? card.Id;
			return true;
		}

		PmtCardItem Card(BillingState b, Request r) =>
			b.Cards.FirstOrDefault(c => string.Equals(c.Id, r["Ids0"], StringComparison.OrdinalIgnoreCase)) ?? throw new Fail("Unknown card: " + r["Ids0"]);

		object Accounting_SetDefaultCreditCard(Request r)
		{
			BillingState b = Billing(r);
			b.DefaultCardId = Card(b, r).Id;
			return true;
		}

		object Accounting_GetDefaultCreditCard(Request r)
		{
			BillingState b = Billing(r);
			return b.Cards.FirstOrDefault(c => c.Id == b.DefaultCardId) ?? throw new Fail("No card on file.");
		}

		/// <summary>Removes the card; when it was the default, the first card left becomes the default.</summary>
		object Accounting_DeleteCreditCard(Request r)
		{
			BillingState b = Billing(r);
			PmtCardItem card = Card(b, r);
			b.Cards.Remove(card);
			if (b.DefaultCardId == card.Id)
				b.DefaultCardId = b.Cards.FirstOrDefault()?.Id;
			return true;
		}

		/// <summary>Payments are not taken: answered unpaid, the invoices keep their open balances.</summary>
		object Accounting_MakePayment(Request r) => Unpaid(Billing(r), r);

		object Accounting_CreateInvoiceAndMakePayment(Request r) => Unpaid(Billing(r), r);

		static object Unpaid(BillingState b, Request r)
		{
			List<string> ids = r.List("Ids");
			decimal owed = b.Documents.Where(d => ids.Contains(d.Id)).Sum(d => d.OpenBalance);
			throw new Fail("Unpaid: the payment was declined; " + owed.ToString("0.00") + " stays owed.");
		}
	}
}
