// Stand-in for the fax service's Reseller_* methods that SELVILOR.SDK.Mgt.Internal.ResellerInterfaceRaw calls: resellers
// (a tree by ParentId under St.Reseller, administered by the logins in AdminIds and by those of its ancestors), their
// accounts with plans and products, catalogue plans, account setup infos, and the inbound numbers the service holds.
// The token matrix (St.TokenMatrix), the top reseller's catalogue and the open invoices (St.Billing) are the ones the
// Report and Accounting methods keep.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public List<StoredReseller> Resellers { get; set; }
		/// <summary>The plans, products and terms of the resellers' accounts and of sign-up accounts.</summary>
		public List<StoredAccount> ManagedAccounts { get; set; }
		/// <summary>Inbound numbers not yet given to a product, as +1 and ten digits.</summary>
		public List<string> NumberPool { get; set; }

		/// <summary>The first of Resellers is St.Reseller, which offers the Billing catalogue.</summary>
		[OnDeserialized]
		void JoinResellers(StreamingContext context)
		{
			Resellers[0].Reseller = Reseller;
			Resellers[0].Catalogue = Billing.Catalogue;
		}
	}

	class StoredReseller
	{
		public ResellerItem Reseller { get; set; }
		public List<Guid> AdminIds { get; set; } = new List<Guid>();
		public List<CataloguePlanItem> Catalogue { get; set; } = new List<CataloguePlanItem>();
		public List<ResellerAccountSetupInfo> SetupInfos { get; set; } = new List<ResellerAccountSetupInfo>();
	}

	/// <summary>An account of a reseller (in its Accounts) or made by Setup_CreateFFAccount (with LoginIds), and its products.</summary>
	class StoredAccount
	{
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

		/// <summary>The plans the reseller offers: its own catalogue and its ancestors'.</summary>
		IEnumerable<CataloguePlanItem> OfferedPlans(StoredReseller reseller) => Lineage(reseller).SelectMany(x => x.Catalogue);

		StoredReseller Administered(Login login, Guid? resellerId)
		{
			StoredReseller reseller = St.Resellers.FirstOrDefault(x => x.Reseller.Id == resellerId) ?? throw new Fail("Unknown reseller: " + resellerId);
			if (!Lineage(reseller).Any(x => x.AdminIds.Contains(login.Info.Id)))
				throw new Fail("The login is no administrator of reseller " + reseller.Reseller.Name + ".");
			return reseller;
		}

		StoredReseller ManagedReseller(Request r) => Administered(SignIn(r), r.Guid("ResellerId"));

		StoredReseller OwnerOf(Guid? accountId) => St.Resellers.FirstOrDefault(x => x.Reseller.Accounts.Any(a => a.AccountId == accountId));

		/// <summary>The account's saved state (plan, contract, products), if any was saved.</summary>
		StoredAccount SavedAccount(Guid? accountId) => St.ManagedAccounts.FirstOrDefault(a => a.Account.AccountId == accountId);

		/// <summary>The posted account, of a reseller the login administers (and under the posted reseller, if one is).</summary>
		StoredAccount ManagedAccount(Request r)
		{
			Login login = SignIn(r);
			Guid? id = r.Guid("AccountId");
			StoredReseller owner = Administered(login, (OwnerOf(id) ?? throw new Fail("Unknown account: " + id)).Reseller.Id);
			if (r.Guid("ResellerId") != null && !Lineage(owner).Any(x => x.Reseller.Id == r.Guid("ResellerId")))
				throw new Fail("The account is not under reseller " + r["ResellerId"] + ".");
			StoredAccount account = SavedAccount(id);
			if (account == null)
				St.ManagedAccounts.Add(account = new StoredAccount { Account = owner.Reseller.Accounts.First(a => a.AccountId == id) });
			return account;
		}

		/// <summary>A plan of the catalogue the account's reseller offers, which must allow the plan type when one is given.</summary>
		CataloguePlanItem OfferedPlan(StoredAccount account, Guid? planId, PlanType? planType)
		{
			CataloguePlanItem plan = OfferedPlans(OwnerOf(account.Account.AccountId))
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
			return reseller.Reseller;
		}

		/// <summary>Sets the name, MFA policy and billing defaults; the place in the tree, accounts, brand and permissions stay.</summary>
		object Reseller_SetResellerInfo(Request r)
		{
			var item = JsonConvert.DeserializeObject<ResellerItem>(r["ResellerInfo"]);
			StoredReseller stored = Administered(SignIn(r), item.Id);
			foreach (FieldInfo field in typeof(ResellerItem).GetFields().Where(f => f.Name == "Name" || f.Name == "MfaPolicy" || f.Name.StartsWith("DefaultBilling")))
				field.SetValue(stored.Reseller, field.GetValue(item));
			return true;
		}

		/// <summary>The open invoices of the reseller's accounts: only the stand-in's own account keeps a ledger (Accounting.cs).</summary>
		object Reseller_GetOpenInvoicesZip(Request r)
		{
			StoredReseller reseller = ManagedReseller(r);
			if (!reseller.Reseller.Accounts.Any(a => a.AccountId == St.Account.AccountId))
				throw new Fail("No account of reseller " + reseller.Reseller.Name + " has a ledger.");
			return Accounting_GetOpenInvoicesZip(r);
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
				Account = new AccountItem { AccountId = Guid.NewGuid(), Name = info.ContactInformation?.AccountCompanyName },
				PlanId = info.PricingInformation?.CataloguePlanId,
				Pricing = info.PricingInformation
			};
			if (Param(r, "InboundPhone") != null)
				AddProduct(account, TakeNumber(Param(r, "InboundPhone")), "", account.PlanId);
			St.ManagedAccounts.Add(account);
			reseller.Reseller.Accounts.Add(account.Account);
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

		object Reseller_GetCatalogue(Request r) => OfferedPlans(ManagedReseller(r)).ToList();

		object Reseller_GetTokenMatrix(Request r)
		{
			ManagedReseller(r);
			return St.TokenMatrix;
		}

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
