// Stand-in for the fax service's Reseller_* methods that SELVILOR.SDK.Mgt.Internal.ResellerInterfaceRaw calls: resellers
// (a tree by ParentId, administered by the logins in AdminIds and by those of its ancestors), their accounts, catalogue
// plans, token matrices, account setup infos and open invoices, and the inbound numbers the service holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public List<StoredReseller> Resellers { get; set; }
		public List<StoredAccount> ResellerAccounts { get; set; }
		/// <summary>Inbound numbers not yet given to a product, as +1 and ten digits.</summary>
		public List<string> NumberPool { get; set; }
	}

	class StoredReseller
	{
		public ResellerItem Reseller { get; set; }
		public List<Guid> AdminIds { get; set; } = new List<Guid>();
		public List<CataloguePlanItem> Catalogue { get; set; } = new List<CataloguePlanItem>();
		public TokenMatrix TokenMatrix { get; set; }
		public List<Invoice> Invoices { get; set; } = new List<Invoice>();
		public List<ResellerAccountSetupInfo> SetupInfos { get; set; } = new List<ResellerAccountSetupInfo>();
	}

	class Invoice
	{
		public string Number { get; set; }
		public DateTime Date { get; set; }
		public decimal Amount { get; set; }
		public bool Paid { get; set; }
	}

	/// <summary>An account made by a reseller (ResellerId) or by Setup_CreateFFAccount (its LoginIds), with its products.</summary>
	class StoredAccount
	{
		public Guid? ResellerId { get; set; }
		public AccountItem Account { get; set; }
		public List<Guid> LoginIds { get; set; } = new List<Guid>();
		public List<StoredProduct> Products { get; set; } = new List<StoredProduct>();
		public Guid? PlanId { get; set; }
		public bool UseTokenBilling { get; set; }
		public ResellerAccountSetupPricingInformation Pricing { get; set; }
		public DateTime? ContractExpiration { get; set; }
		public DateTime? TrialEndsUtc { get; set; }
	}

	class StoredProduct
	{
		public ProductItem Item { get; set; }
		public Guid? PlanId { get; set; }
		public bool Cancelled { get; set; }
		public string CancelReason { get; set; }
	}

	partial class Service
	{
		/// <summary>The value of the MethodParams item of that name (any case), or null.</summary>
		static string Param(Request r, string name) => Params(r, name).FirstOrDefault();

		static IEnumerable<string> Params(Request r, string name) =>
			r.List<NameValueItem>("MethodParams").Where(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value);

		static readonly string[] TollFreeCodes = { "800", "833", "844", "855", "866", "877", "888" };

		/// <summary>Up to count held numbers, toll-free or local ones, within the area codes when any are given.</summary>
		List<string> SearchNumbers(string type, int count, List<string> areaCodes)
		{
			bool tollFree = string.Equals(type, "TollFree", StringComparison.OrdinalIgnoreCase);
			if (!tollFree && !string.Equals(type, "Local", StringComparison.OrdinalIgnoreCase))
				throw new Fail("Unknown search type: " + type);
			return St.NumberPool.Where(n => TollFreeCodes.Contains(n.Substring(2, 3)) == tollFree && (areaCodes.Count == 0 || areaCodes.Contains(n.Substring(2, 3))))
				.Take(count).ToList();
		}

		/// <summary>Takes a held number (given with or without +1) out of the pool.</summary>
		string TakeNumber(string phone)
		{
			string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
			string number = St.NumberPool.FirstOrDefault(n => digits.Length >= 10 && n.EndsWith(digits)) ?? throw new Fail("The number " + phone + " is not available.");
			St.NumberPool.Remove(number);
			return number;
		}

		StoredProduct AddProduct(StoredAccount account, string number, string productType, Guid? planId)
		{
			var product = new StoredProduct
			{
				PlanId = planId,
				Item = new ProductItem { Id = Guid.NewGuid(), Name = account.Account.Name + " " + number, FaxNumber = number, OutboundCSID = account.Account.Name, OutboundANI = number, ProductType = productType }
			};
			account.Products.Add(product);
			return product;
		}

		/// <summary>The reseller and its ancestors, nearest first.</summary>
		IEnumerable<StoredReseller> Lineage(StoredReseller reseller)
		{
			for (; reseller != null; reseller = St.Resellers.FirstOrDefault(x => x.Reseller.Id == reseller.Reseller.ParentId))
				yield return reseller;
		}

		StoredReseller Administered(Login login, Guid? resellerId)
		{
			StoredReseller reseller = St.Resellers.FirstOrDefault(x => x.Reseller.Id == resellerId) ?? throw new Fail("Unknown reseller: " + resellerId);
			if (!Lineage(reseller).Any(x => x.AdminIds.Contains(login.Info.Id)))
				throw new Fail("The login is no administrator of reseller " + reseller.Reseller.Name + ".");
			return reseller;
		}

		StoredReseller ManagedReseller(Request r) => Administered(SignIn(r), r.Guid("ResellerId"));

		/// <summary>The posted account, of a reseller the login administers (and under the posted reseller, if one is).</summary>
		StoredAccount ManagedAccount(Request r)
		{
			Login login = SignIn(r);
			StoredAccount account = St.ResellerAccounts.FirstOrDefault(a => a.ResellerId != null && a.Account.AccountId == r.Guid("AccountId"))
				?? throw new Fail("Unknown account: " + r["AccountId"]);
			StoredReseller owner = Administered(login, account.ResellerId);
			if (r.Guid("ResellerId") != null && !Lineage(owner).Any(x => x.Reseller.Id == r.Guid("ResellerId")))
				throw new Fail("The account is not under reseller " + r["ResellerId"] + ".");
			return account;
		}

		/// <summary>A plan of the catalogue the account's reseller offers, which must allow the plan type when one is given.</summary>
		CataloguePlanItem OfferedPlan(StoredAccount account, Guid? planId, PlanType? planType)
		{
			CataloguePlanItem plan = Lineage(St.Resellers.First(x => x.Reseller.Id == account.ResellerId)).SelectMany(x => x.Catalogue)
				.FirstOrDefault(p => p.Id == planId) ?? throw new Fail("The plan " + planId + " is not in the reseller's catalogue.");
			if (planType != null && new CataloguePlan(plan).AllowedPlanTypes?.Contains(planType.Value) != true)
				throw new Fail("The plan " + plan.Name + " does not allow " + planType + ".");
			return plan;
		}

		/// <summary>The resellers the login administers, each with its sub-resellers and accounts.</summary>
		object Reseller_GetResellers(Request r)
		{
			Guid loginId = SignIn(r).Info.Id;
			return St.Resellers.Where(x => x.AdminIds.Contains(loginId) && !Lineage(x).Skip(1).Any(a => a.AdminIds.Contains(loginId))).Select(Tree).ToList();
		}

		ResellerItem Tree(StoredReseller reseller)
		{
			reseller.Reseller.Children = St.Resellers.Where(x => x.Reseller.ParentId == reseller.Reseller.Id).Select(Tree).ToList();
			reseller.Reseller.Accounts = St.ResellerAccounts.Where(a => a.ResellerId == reseller.Reseller.Id).Select(a => a.Account).ToList();
			return reseller.Reseller;
		}

		/// <summary>Sets the name, MFA policy and billing defaults; the place in the tree, brand and permissions stay.</summary>
		object Reseller_SetResellerInfo(Request r)
		{
			var item = JsonConvert.DeserializeObject<ResellerItem>(r["ResellerInfo"]);
			StoredReseller stored = Administered(SignIn(r), item.Id);
			item.ParentId = stored.Reseller.ParentId;
			item.Brand = stored.Reseller.Brand;
			item.Permissions = stored.Reseller.Permissions;
			item.AccountCreationPermissions = stored.Reseller.AccountCreationPermissions;
			stored.Reseller = item;
			return true;
		}

		/// <summary>A zip of one text file per unpaid invoice of the reseller.</summary>
		object Reseller_GetOpenInvoicesZip(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			var zip = new MemoryStream();
			using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
				foreach (Invoice invoice in reseller.Invoices.Where(i => !i.Paid))
					using (var writer = new StreamWriter(archive.CreateEntry(invoice.Number + ".txt").Open(), Encoding.UTF8))
						writer.Write("Invoice " + invoice.Number + "\r\nDate: " + invoice.Date.ToString("yyyy-MM-dd") + "\r\nBill to: " + reseller.Reseller.DefaultBillingBillTo
							+ "\r\nAmount due: " + invoice.Amount.ToString("0.00", CultureInfo.InvariantCulture) + "\r\n");
			return new FileItem { Filename = "OpenInvoices.zip", ContentType = "application/zip", ContentLength = (int)zip.Length, FileContents = zip.ToArray() };
		}

		object Reseller_SetupAccountWithPlan(Request r)
		{
			StoredAccount account = ManagedAccount(r);
			account.UseTokenBilling = Param(r, "UseTokenBilling") == "True";
			account.PlanId = OfferedPlan(account, r.Guid("PlanId"), account.UseTokenBilling ? PlanType.CreditPrePaid : (PlanType?)null).Id;
			return account.Account;
		}

		object Reseller_UpdatePlan(Request r)
		{
			StoredAccount account = ManagedAccount(r);
			var info = JsonConvert.DeserializeObject<ResellerAccountSetupInfo>(r["AccountSetupInfo"]);
			account.PlanId = OfferedPlan(account, r.Guid("PlanId"), info.PricingInformation?.PlanType).Id;
			account.Pricing = info.PricingInformation;
			return account.Account;
		}

		object Reseller_UpdatePlanContractExpiration(Request r)
		{
			StoredAccount account = ManagedAccount(r);
			string date = Param(r, "ContractExpiration");
			if (Param(r, "ClearContractExpiration") == "true")
				account.ContractExpiration = null;
			else
				account.ContractExpiration = DateTime.ParseExact(date ?? throw new Fail("No contract expiration was given."), "yyyy-MM-dd", CultureInfo.InvariantCulture);
			return account.Account;
		}

		/// <summary>An account from a setup info of the reseller, named after its company, with a product on the inbound number if one is given.</summary>
		object Reseller_CreateAccount(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			if (reseller.Reseller.AccountCreationPermissions?.AllowAccountCreation != true)
				throw new Fail("Reseller " + reseller.Reseller.Name + " may not create accounts.");
			ResellerAccountSetupInfo info = SetupInfo(reseller, r.Guid("Ids0"));
			if (info.AccountId != Guid.Empty)
				throw new Fail("The setup info made account " + info.AccountId + " already.");
			var account = new StoredAccount
			{
				ResellerId = reseller.Reseller.Id,
				Account = new AccountItem { AccountId = Guid.NewGuid(), Name = info.ContactInformation?.AccountCompanyName },
				PlanId = info.PricingInformation?.CataloguePlanId,
				Pricing = info.PricingInformation
			};
			if (Param(r, "InboundPhone") != null)
				AddProduct(account, TakeNumber(Param(r, "InboundPhone")), "", account.PlanId);
			St.ResellerAccounts.Add(account);
			info.AccountId = account.Account.AccountId;
			return account.Account;
		}

		/// <summary>A product on the inbound number (none if empty); with CopyProduct it takes the type, CSID and plan of the account's first one.</summary>
		object Reseller_CreateProduct(Request r)
		{
			StoredAccount account = ManagedAccount(r);
			Guid? planId = r.Guid("PlanId") == null ? null : (Guid?)OfferedPlan(account, r.Guid("PlanId"), null).Id;
			StoredProduct like = Param(r, "CopyProduct") != "True" ? null : account.Products.FirstOrDefault() ?? throw new Fail("The account has no product to copy.");
			string phone = Param(r, "InboundPhone");
			StoredProduct product = AddProduct(account, string.IsNullOrEmpty(phone) ? null : TakeNumber(phone), like?.Item.ProductType ?? "", planId ?? like?.PlanId);
			product.Item.OutboundCSID = like?.Item.OutboundCSID ?? product.Item.OutboundCSID;
			return product.Item;
		}

		object Reseller_SearchInboundNumbers(Request r)
		{
			SignIn(r);
			return SearchNumbers(Param(r, "SearchType"), int.Parse(Param(r, "Count")), Params(r, "SearchAreaCodes").ToList());
		}

		object Reseller_GetCatalogue(Request r) => Lineage(ManagedReseller(r)).SelectMany(x => x.Catalogue).ToList();

		object Reseller_GetTokenMatrix(Request r) =>
			Lineage(ManagedReseller(r)).Select(x => x.TokenMatrix).FirstOrDefault(m => m != null) ?? throw new Fail("No token matrix is set.");

		static ResellerAccountSetupInfo SetupInfo(StoredReseller reseller, Guid? id) =>
			reseller.SetupInfos.FirstOrDefault(i => i.Id == id) ?? throw new Fail("Unknown account setup info: " + id);

		/// <summary>Stores the info under a new id, made by the signed-in login, with no account yet.</summary>
		object Reseller_CreateAccountSetupInfo(Request r)
		{
			Login login = SignIn(r);
			StoredReseller reseller = Administered(login, r.Guid("ResellerId"));
			var info = JsonConvert.DeserializeObject<ResellerAccountSetupInfo>(r["AccountSetupInfo"]);
			info.Id = Guid.NewGuid();
			info.UserId = login.Info.Id;
			info.AccountId = Guid.Empty;
			reseller.SetupInfos.Add(info);
			return info;
		}

		/// <summary>Replaces the stored info of that id; who made it and the account made from it stay.</summary>
		object Reseller_SetAccountSetupInfo(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			var info = JsonConvert.DeserializeObject<ResellerAccountSetupInfo>(r["AccountSetupInfo"]);
			ResellerAccountSetupInfo stored = SetupInfo(reseller, info.Id);
			info.UserId = stored.UserId;
			info.AccountId = stored.AccountId;
			reseller.SetupInfos[reseller.SetupInfos.IndexOf(stored)] = info;
			return info;
		}

		/// <summary>The reseller's infos (those of the Ids, if given); without IncludeFiles the attachments carry no contents.</summary>
		object Reseller_GetAccountSetupInfo(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			List<string> ids = r.List("Ids");
			bool files = r["IncludeFiles"] == "True";
			return reseller.SetupInfos.Where(i => ids.Count == 0 || ids.Contains(i.Id.ToString())).Select(i =>
			{
				ResellerAccountSetupInfo copy = i.Copy(false);
				copy.Attachments?.ForEach(a => a.FileContents = files ? a.FileContents : null);
				return copy;
			}).ToList();
		}

		object Reseller_DeleteAccountSetupInfo(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			foreach (string id in r.List("Ids"))
				reseller.SetupInfos.Remove(SetupInfo(reseller, Guid.Parse(id)));
			return true;
		}
	}
}
