// Stand-in for the fax service's report methods (Report_*) that SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw calls. No report
// renderer is rebuilt: a report is a CSV listing computed from the state for the asked period and scope (faxes, products,
// logins with their MFA methods and events, billing documents); a dashboard is the page counts of the current and previous
// month; the PDF methods answer a plain PDF (Pdf.FromText) of the reseller's catalogue and token matrix (both the reseller
// and its matrix seeded in data.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public ResellerItem Reseller { get; set; }
		public TokenMatrix TokenMatrix { get; set; }
	}

	partial class Service
	{
		object Report_GetF2EPeriodicDetailReport(Request r) =>
			FaxReport(SignIn(r), r.Guid("ProductId").Value, ReportTime(r["StartDate"]), ReportTime(r["EndDate"]), false, "F2EPeriodicDetailReport");

		object Report_GetF2EPeriodicExceptionReport(Request r) =>
			FaxReport(SignIn(r), r.Guid("ProductId").Value, ReportTime(r["StartDate"]), ReportTime(r["EndDate"]), true, "F2EPeriodicExceptionReport");

		/// <summary>The account's logins; a posted AccountId must be the account.</summary>
		object Report_GetF2EUserMfaReport(Request r)
		{
			SignIn(r);
			if (r.Guid("AccountId") != null)
				AccountScope(r.Guid("AccountId"));
			return LoginReport("F2EUserMfaReport");
		}

		/// <summary>The report of the ReportType in MethodParams over the scope (ProductId, AccountId, ResellerId or AddendumId) and
		/// period (ReportStartUtc to ReportEndUtc) that it takes there.</summary>
		object Report_GetReport(Request r)
		{
			Login login = SignIn(r);
			Dictionary<string, string> p = MethodParams(r);
			string Param(string key) => p.TryGetValue(key, out string v) ? v : throw new Fail("No " + key + " was given.");
			Guid Id(string key) => Guid.Parse(Param(key));
			if (!Enum.TryParse(p.TryGetValue("ReportType", out string typeName) ? typeName : "", out HeReportType type))
				throw new Fail("Unknown report type: " + typeName);
			string name = type.ToString().Trim('_');
			DateTime Start() => ReportTime(Param("ReportStartUtc"));
			DateTime End() => ReportTime(Param("ReportEndUtc"));
			switch (type)
			{
				case HeReportType.ProdPeriodic_FaxForward_Default_FTDetail_:
				case HeReportType.ProdPeriodic_FaxForward_Default_FTException_:
					if (!login.HasRight(Id("ProductId")))
						throw new Fail("Unknown product: " + Id("ProductId"));
					return FaxReport(login, Id("ProductId"), Start(), End(), type == HeReportType.ProdPeriodic_FaxForward_Default_FTException_, name);
				case HeReportType.Customer_General_Default_AccountUserMfaReport_:
					AccountScope(Id("AccountId"));
					return LoginReport(name);
				case HeReportType.AcctPeriodic_FaxForward_Default_AccountSummary_:
					AccountScope(Id("AccountId"));
					return Csv(name, "Product,FaxNumber,InFaxes,InPages,OutFaxes,OutPages", St.Products.Select(pr =>
					{
						List<FaxJob> faxes = ReportFaxes(null, pr.Id, Start(), End()).ToList();
						IEnumerable<FaxJob> inbound = faxes.Where(f => f.Direction == Direction.Inbound), outbound = faxes.Where(f => f.Direction == Direction.Outbound);
						return new object[] { pr.Name, pr.FaxNumber, inbound.Count(), inbound.Sum(f => f.PageCount), outbound.Count(), outbound.Sum(f => f.PageCount) };
					}));
				case HeReportType.AcctPeriodic_FaxForward_Default_AuditLogDump_:
					AccountScope(Id("AccountId"));
					return Csv(name, "Date,Login,Event,Detail", ReportFaxes(null, null, Start(), End()).Select(f => (f.CreatedUtc, f.LoginId, "Fax" + f.Direction, string.Join(" ", f.Numbers) + " " + f.Id))
						.Concat(St.LoginEvents.Where(e => e.Utc >= Start() && e.Utc <= End()).Select(e => (e.Utc, e.LoginId, e.Type, e.Description))).OrderBy(e => e.Item1)
						.Select(e => new object[] { e.Item1.ToString("yyyy-MM-dd HH:mm:ss"), St.Logins.FirstOrDefault(l => l.Info.Id == e.Item2)?.Info.UserName, e.Item3, e.Item4 }));
				case HeReportType.AcctPeriodic_FaxForward_Default_FinancialReport_:
					AccountScope(Id("AccountId"));
					return DocumentReport(name, St.Billing.Documents, Start(), End(), false);
				case HeReportType.Customer_Accounting_Credit_Statement_:
					if (!St.Billing.Plans.Any(pl => pl.Id == Id("AddendumId")))
						throw new Fail("Unknown plan: " + Id("AddendumId"));
					return DocumentReport(name, St.Billing.Documents, Start(), End(), false);
				case HeReportType.ResellerPeriodic_FaxForward_Default_ResellerAccountSummary_:
					return Csv(name, "Account,InPages,OutPages", Administered(login, Id("ResellerId")).Reseller.Accounts.Select(a => new object[] { a.Name,
						AccountFaxes(a.AccountId).Where(f => f.Direction == Direction.Inbound && f.CreatedUtc >= Start() && f.CreatedUtc <= End()).Sum(f => f.PageCount),
						AccountFaxes(a.AccountId).Where(f => f.Direction == Direction.Outbound && f.CreatedUtc >= Start() && f.CreatedUtc <= End()).Sum(f => f.PageCount) }));
				case HeReportType.ResellerPeriodic_FaxForward_Default_ContractExpirationReport_:
					return Csv(name, "Account,Plan,ContractExpiration", Administered(login, Id("ResellerId")).Reseller.Accounts
						.SelectMany(a => Contracts(a.AccountId).Select(c => new object[] { a.Name, c.Plan, c.Expiration.ToString("yyyy-MM-dd") })));
				case HeReportType.ResellerPeriodic_FaxForward_Default_AccountsReceivableReport_:
					List<AccountingDocument> ledger = Ledger(Administered(login, Id("ResellerId")));
					DateTime asOf = ReportTime(Param("FinancialUTC"));
					return Csv(name, "Date,Number,Type,OpenBalance,AgeDays", ledger.Where(d => d.OpenBalance > 0 && d.Date <= asOf).OrderBy(d => d.Date)
						.Select(d => new object[] { d.Date.ToString("yyyy-MM-dd"), d.DocumentNumber, d.DocumentType, d.OpenBalance, (int)(asOf - d.Date).TotalDays }));
				case HeReportType.ResellerPeriodic_FaxForward_Default_OpenInvoiceReport_:
					return DocumentReport(name, Ledger(Administered(login, Id("ResellerId"))), DateTime.MinValue, DateTime.MaxValue, true);
				case HeReportType.ResellerPeriodic_FaxForward_Default_FinancialReport_:
				case HeReportType.ResellerPeriodic_FaxForward_Default_Statement_:
					return DocumentReport(name, Ledger(Administered(login, Id("ResellerId"))), Start(), End(), false);
				default:
					throw new Fail("Unknown report type: " + typeName);
			}
		}

		/// <summary>The current and previous month's page counts of the account, in all and by product.</summary>
		object Report_GetAccountDashboard(Request r)
		{
			SignIn(r);
			AccountScope(r.Guid("AccountId"));
			AccountSummary summary = PageSummary<AccountSummary>(AllFaxes);
			summary.ContractExpiration = Contracts(St.Account.AccountId).Select(c => (DateTime?)c.Expiration).Max();
			summary.LastBillingAmount = LastBilling(St.Account.AccountId);
			summary.Products = St.Products.Select(pr =>
			{
				ProductSummary s = PageSummary<ProductSummary>(AllFaxes.Where(f => f.ProductId == pr.Id));
				s.ProductId = pr.Id;
				s.Name = pr.Name;
				s.FaxNumber = pr.FaxNumber;
				s.Csid = pr.OutboundCSID;
				return s;
			}).ToList();
			return summary;
		}

		/// <summary>The current and previous month's page counts of the reseller's accounts, in all and by account.</summary>
		object Report_GetResellerDashboard(Request r)
		{
			ResellerItem reseller = ManagedReseller(r).Reseller;
			ResellerSummary summary = PageSummary<ResellerSummary>(reseller.Accounts.SelectMany(a => AccountFaxes(a.AccountId)));
			summary.Accounts = reseller.Accounts.Select(a =>
			{
				AccountSummaryLight s = PageSummary<AccountSummaryLight>(AccountFaxes(a.AccountId));
				s.AccountId = a.AccountId;
				s.Name = a.Name;
				s.FaxLineCount = a.AccountId == St.Account.AccountId ? St.Products.Count
					: SavedAccount(a.AccountId)?.Products.Count(p => !p.Cancelled) ?? 0;
				s.LastBillingAmount = LastBilling(a.AccountId);
				return s;
			}).ToList();
			summary.LastBillingAmount = summary.Accounts.Sum(a => a.LastBillingAmount);
			return summary;
		}

		/// <summary>The catalogue's plans sold for money (CreditMode False) or for tokens, only PlanName's when posted.</summary>
		object Report_GetResellerPlanCataloguePdf(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			Dictionary<string, string> p = MethodParams(r);
			return PdfItem("PlanCatalogue.pdf", Pdf.FromText(CatalogueLines(reseller, bool.Parse(p["CreditMode"]), p.TryGetValue("PlanName", out string plan) ? plan : null)));
		}

		object Report_GetResellerTokenMatrixPdf(Request r)
		{
			ManagedReseller(r);
			return PdfItem("TokenMatrix.pdf", Pdf.FromText(TokenMatrixLines()));
		}

		/// <summary>The money catalogue, then the token matrix from a new page.</summary>
		object Report_GetResellerPlanCatalogueWithTokenMatrixPdf(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			return PdfItem("PlanCatalogueWithTokenMatrix.pdf", Pdf.FromText(CatalogueLines(reseller, false, null), TokenMatrixLines()));
		}

		static DateTime ReportTime(string text) => DateTime.Parse(text ?? throw new Fail("No report period was given."), CultureInfo.InvariantCulture);

		void AccountScope(Guid? id)
		{
			if (id != St.Account.AccountId)
				throw new Fail("Unknown account: " + id);
		}

		/// <summary>The billing documents of the reseller's accounts: only the stand-in's own account keeps a ledger (Accounting.cs).</summary>
		List<AccountingDocument> Ledger(StoredReseller reseller) =>
			reseller.Reseller.Accounts.Any(a => a.AccountId == St.Account.AccountId) ? St.Billing.Documents : new List<AccountingDocument>();

		/// <summary>The account's plans with a contract expiration: the one saved through the Reseller methods (St.ManagedAccounts)
		/// and, for the stand-in's own account, its billing plans (Accounting.cs).</summary>
		IEnumerable<(string Plan, DateTime Expiration)> Contracts(Guid accountId)
		{
			StoredAccount saved = SavedAccount(accountId);
			IEnumerable<(string, DateTime)> plans = St.Billing.Plans.Where(pl => accountId == St.Account.AccountId && pl.ContractExpiration != null)
				.Select(pl => (pl.Name, pl.ContractExpiration.Value));
			return saved?.ContractExpiration == null ? plans : plans.Prepend((OfferedPlans(OwnerOf(accountId)).FirstOrDefault(pl => pl.Id == saved.PlanId)?.Name,
				saved.ContractExpiration.Value));
		}

		/// <summary>The faxes of the account: all faxes kept here are the one account's.</summary>
		IEnumerable<FaxJob> AccountFaxes(Guid accountId) => AllFaxes.Where(f => accountId == St.Account.AccountId);

		/// <summary>The faxes on products the login has a right to (any login's when null), on the product when given, from start
		/// to end, oldest first.</summary>
		IEnumerable<FaxJob> ReportFaxes(Login login, Guid? productId, DateTime start, DateTime end) => AllFaxes.Where(f => (login == null || login.HasRight(f.ProductId))
			&& (productId ?? f.ProductId) == f.ProductId && f.CreatedUtc >= start && f.CreatedUtc <= end).OrderBy(f => f.CreatedUtc);

		/// <summary>The product's faxes in the period; with exceptions only those not forwarded, having no file to forward.</summary>
		List<FileItem> FaxReport(Login login, Guid productId, DateTime start, DateTime end, bool exceptions, string name) =>
			Csv(name, "Date,Direction,Number,Pages,State,FaxId", ReportFaxes(login, productId, start, end).Where(f => !exceptions || !HasFile(f))
				.Select(f => new object[] { f.CreatedUtc.ToString("yyyy-MM-dd HH:mm:ss"), f.Direction, string.Join(" ", f.Numbers), f.PageCount, f.State, f.Id }));

		/// <summary>The logins with their multi-factor methods (St.MfaConfigs).</summary>
		List<FileItem> LoginReport(string name) => Csv(name, "UserName,Name,Email,MfaMethods", St.Logins.Select(l => new object[] { l.Info.UserName, l.User.FirstName + " " + l.User.LastName,
			l.User.Email, string.Join("; ", St.MfaConfigs.Where(c => c.LoginId == l.Info.Id).Select(c => c.PolicyType + " " + c.DeliveryType + (c.Verified ? "" : " (not verified)"))) }));

		/// <summary>The billing documents dated in the period; with open only those with an open balance.</summary>
		List<FileItem> DocumentReport(string name, List<AccountingDocument> documents, DateTime start, DateTime end, bool open) =>
			Csv(name, "Date,Number,Type,Amount,OpenBalance", documents.Where(d => d.Date >= start && d.Date <= end && (!open || d.OpenBalance > 0)).OrderBy(d => d.Date)
				.Select(d => new object[] { d.Date.ToString("yyyy-MM-dd"), d.DocumentNumber, d.DocumentType, d.Amount, d.OpenBalance }));

		/// <summary>A report as one CSV file: the header line, then a line a row.</summary>
		static List<FileItem> Csv(string name, string header, IEnumerable<object[]> rows)
		{
			byte[] csv = Encoding.UTF8.GetBytes(header + "\r\n" + string.Concat(rows.Select(row =>
				string.Join(",", row.Select(v => "\"" + Convert.ToString(v, CultureInfo.InvariantCulture).Replace("\"", "\"\"") + "\"")) + "\r\n")));
			return new List<FileItem> { new FileItem { Filename = name + ".csv", ContentType = "text/csv", ContentLength = csv.Length, FileContents = csv } };
		}

		/// <summary>The amount of the account's latest invoice.</summary>
		decimal? LastBilling(Guid accountId) => accountId != St.Account.AccountId ? null
			: St.Billing.Documents.Where(d => d.DocumentType == DocumentType.CustomerInvoice).OrderBy(d => d.Date).LastOrDefault()?.Amount;

		/// <summary>
		/// A summary (AccountSummary, ProductSummary, AccountSummaryLight, ResellerSummary) with its CurrentMonth... and
		/// PreviousMonth... InPages, OutPages and Pages, and the daily Volume where it has one, counted from the faxes.
		/// </summary>
		static T PageSummary<T>(IEnumerable<FaxJob> faxes) where T : new()
		{
			var summary = new T();
			var month = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
			foreach (var (name, start) in new[] { ("CurrentMonth", month), ("PreviousMonth", month.AddMonths(-1)) })
			{
				List<FaxPageVolume> days = faxes.Where(f => f.CreatedUtc >= start && f.CreatedUtc < start.AddMonths(1)).GroupBy(f => f.CreatedUtc.Date).OrderBy(g => g.Key)
					.Select(g => new FaxPageVolume { Date = g.Key, In = g.Where(f => f.Direction == Direction.Inbound).Sum(f => f.PageCount), Out = g.Where(f => f.Direction == Direction.Outbound).Sum(f => f.PageCount) }).ToList();
				typeof(T).GetProperty(name + "Volume")?.SetValue(summary, days);
				typeof(T).GetProperty(name + "InPages").SetValue(summary, days.Sum(d => d.In));
				typeof(T).GetProperty(name + "OutPages").SetValue(summary, days.Sum(d => d.Out));
				typeof(T).GetProperty(name + "Pages").SetValue(summary, days.Sum(d => d.In + d.Out));
			}
			return summary;
		}

		/// <summary>The plans of the catalogue the reseller offers (its own and its ancestors') sold for tokens (credit mode) or money,
		/// named planName when given; each with its charges.</summary>
		List<string> CatalogueLines(StoredReseller reseller, bool creditMode, string planName)
		{
			var lines = new List<string> { "Plan catalogue" + (creditMode ? " (prices in tokens)" : "") };
			foreach (CataloguePlanItem plan in OfferedPlans(reseller).Where(c => (planName == null || c.Name == planName)
				&& (creditMode ? c.AllowTokenBilling || c.AllowedPlanTypes.Contains("CreditPrePaid") : c.AllowedPlanTypes.Any(t => t.StartsWith("Money")))))
			{
				lines.Add("");
				lines.Add(plan.Name + ": " + plan.Description);
				lines.AddRange(plan.Charges.Select(c => "  " + c.SkuDisplayName + ", " + c.UnitCount + " unit(s): "
					+ (creditMode ? c.TokenAmount + " tokens" : c.Amount.ToString("0.00", CultureInfo.InvariantCulture))));
			}
			if (lines.Count == 1)
				throw new Fail("No plan of the catalogue matches" + (planName == null ? "." : ": " + planName));
			return lines;
		}

		List<string> TokenMatrixLines() => new[] { "Token matrix", "" }.Concat(St.TokenMatrix.Prices.Select(p =>
			p.Name + ": " + p.TokenCount + " tokens for " + p.Price.ToString("0.00", CultureInfo.InvariantCulture) + ", valid " + p.LifeSpanMonths + " months")).ToList();
	}
}
