/*
 * Holds data models for branding settings, fax printer links, multi-factor settings, product page
 * volumes, priced plans and reseller account setup, plus mappings between some of them and their
 * internal item types. BrandedAppInfo turns a list of name-value items into a dictionary with
 * lower-cased keys and serves typed properties from it, each with a fixed default. PlanWithPricing
 * and its extension class convert to and from PlanWithPricingItem and translate the product type
 * in each direction. The Copy and Clone methods build new objects, and each one rebuilds nested
 * lists and blocks to a different depth, as noted at each method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// Every property reads the dictionary again on each access and nothing is cached, so changes
	/// made to ItemValues after construction show up at once.
	/// </summary>
	public class BrandedAppInfo
	{
		/// <summary>
		/// Keys must be lower case for the properties to find them, because GetValue lowers the
		/// requested name but never the stored keys. The list constructor lowers them, but entries
		/// added straight to this public field are not lowered.
		/// </summary>
		public Dictionary<string, string> ItemValues = new Dictionary<string,string>();

		public BrandedAppInfo() 
		{}

		public BrandedAppInfo( List<NameValueItem> info )
		{
			ItemValues = new Dictionary<string, string>();
			// Dictionary.Add throws on a repeated key and the catch drops that item, so the first
			// one wins: "AppName"="A" followed by "appname"="B" stores appname -> "A". An item
			// with a null Name also throws inside the try and is skipped. A null list makes ToList
			// throw before the loop starts.
			info.ToList().ForEach( i=> { try { ItemValues.Add( i.Name.ToLower(), i.Value); } catch {} } );
		}
		
		string GetValue(string name, string defVal)
		{
			name = name.ToLower();
			// If ItemValues has been set to null, ContainsKey throws, the catch swallows it and
			// the default is returned. A key that is present with a null value returns null, not
			// the default.
			try { if (ItemValues.ContainsKey(name)) return ItemValues[name]; }catch{}
			return defVal;
		}
		public string WhiteLabelBrand { get {return GetValue("WhiteLabelBrand",""); } }
		public string AppName { get {return GetValue("AppName",""); } }
		public string BrandedAppName { get {return GetValue("BrandedAppName", ""); } }
		public string CurrentVersion { get {return GetValue("CurrentVersion","0.0.0.0"); } }
		/// <summary>
		/// A missing item falls back to DateTime.Now formatted and parsed back in the current
		/// culture, which gives the present time to the second. A stored value is parsed the same
		/// way, and one that DateTime.Parse cannot read throws FormatException from this getter,
		/// because the parse is outside GetValue's try.
		/// </summary>
		public DateTime CurrentVersionDtm { get {return DateTime.Parse(GetValue("CurrentVersionDtm",DateTime.Now.ToString())); } }
		public string CompanyName { get {return GetValue("CompanyName",""); } }
		public string CompanyPhone { get {return GetValue("CompanyPhone",""); } }
		public string PrimaryColor { get {return GetValue("PrimaryColor",""); } }
		public string SecondaryColor { get {return GetValue("SecondaryColor",""); } }
		public string ImageUrl { get {return GetValue("ImageUrl",""); } }
		public string SupportPhone { get {return GetValue("SupportPhone",""); } }
		public string SupportEmail { get {return GetValue("SupportEmail",""); } }
		public string SupportUrl { get {return GetValue("SupportUrl",""); } }
		public string CompanyHomeUrl { get {return GetValue("CompanyHomeUrl",""); } }
		public string AppHomeUrl { get {return GetValue("AppHomeUrl",""); } }
		public string TermsUrl { get {return GetValue("TermsUrl",""); } }
		public string DownloadUrl { get {return GetValue("DownloadUrl",""); } }
		public string UpdateUrl { get {return GetValue("UpdateUrl",""); } }
		public string DocumentationUrl { get {return GetValue("DocumentationUrl",""); } }
		public string FaxRouterFromEmail { get {return GetValue("FaxRouterFromEmail",""); } }
		public string FaxRouterFromName { get {return GetValue("FaxRouterFromName",""); } }
		public string ReportFromEmail { get {return GetValue("ReportFromEmail",""); } }
		public string ReportFromName { get {return GetValue("ReportFromName",""); } }
		public string ErrorFromEmail { get {return GetValue("ErrorFromEmail",""); } }
		public string ErrorFromName { get {return GetValue("ErrorFromName",""); } }
		public string AccountingFromEmail { get {return GetValue("AccountingFromEmail",""); } }
		public string AccountingFromName { get {return GetValue("AccountingFromName",""); } }
	}

	public class FaxPrinterInfo
	{
		public string			WhiteLabelBrand;
		public string			LatestVersion;
		public string			DownloadUrl;
		public string			Install_DownloadUrl;
		public string			Update_DownloadUrl;
		public string			SignupUrl;
		public string			HomeUrl;
		public string			AdminUrl;
	}

	[Serializable]
	public class License
	{
		public bool	IsValid;
	}

	[Serializable]
	public class MfaUserConfigsContainer
	{
		public bool IsAuthenticated;
		public MfaPolicyType UserPolicy;
		public List<MfaConfigContainer> MfaConfigs;
		public bool AskedToEnableMFA;
		public DateTime? LockedOutUntil;
	}

	[Serializable]
	public class MfaConfigContainer
	{
		public Guid Id;
		public DeliveryMethodType DeliveryType;
		public MfaPolicyConfigType MfaPolicyConfigType;
		public string Description;
	}

	/// <summary>
	/// Only the creation result carries Secret, so a list of plain MfaConfigContainer objects, such
	/// as MfaConfigs, holds none.
	/// </summary>
	[Serializable]
	public class MfaConfigCreationResultContainer : MfaConfigContainer
	{
		public string Secret;
	}

	/// <summary>
	/// The page counts are stored separately from the FaxPageVolume lists, and nothing here derives
	/// one from the other.
	/// </summary>
	[Serializable]
	public class ProductSummary
	{
		public Guid      			ProductId { get; set; }
		public string				Name { get; set; }
		public string				FaxNumber { get; set; }
		public string				Csid { get; set; }

		public List<FaxPageVolume>      CurrentMonthVolume { get; set; }
		public List<FaxPageVolume>      PreviousMonthVolume { get; set; }

		public int					PreviousMonthInPages { get; set; }
		public int					PreviousMonthOutPages { get; set; }
		public int					PreviousMonthPages { get; set; }
		public int					CurrentMonthInPages { get; set; }
		public int					CurrentMonthOutPages { get; set; }
		public int					CurrentMonthPages { get; set; }
	}

	[Serializable]
	public class PdfSplitArgs
	{
		public int StartPage { get; set; }
		public int EndPage { get; set;}
	}

	[Serializable]
	public class PlanWithPricing : Plan
	{
		public bool						IsBilling20;
		public bool						IsBilling40;
		public bool						IsTokenBilling;

		public Guid?					Billing40CataloguePlanId;
		public string					ContractTerm;
		public DateTime?				ContractExpiration;
		public bool						IsContract;

		public InternationalZone InternationalZone;
		public List<Billing20Charge>	Billing20Charges;
		public List<Billing40Charge>	Billing40Charges;

		public PlanWithPricing() { }

		/// <summary>
		/// The charge lists are assigned, not copied, so the new plan and the item share the same
		/// List objects, and adding to one shows in the other.
		/// </summary>
		public PlanWithPricing( PlanWithPricingItem item )
		{
			Id = item.Id;
			Name = item.Name;
			Alias = item.Alias;
			Description = item.Description;
			// ToPlanWithPricingItem converts back with ConvertToPolkaProdString.
			ProductType = item.ProductType.ConvertToSdkProdType();
			Detail = item.Detail;
			IsBilling20 = item.IsBilling20;
			IsBilling40 = item.IsBilling40;
			IsTokenBilling = item.IsTokenBilling;
			Billing40CataloguePlanId = item.Billing40CataloguePlanId;
			ContractTerm = item.ContractTerm;
			ContractExpiration = item.ContractExpiration;
			IsContract = item.IsContract;
			InternationalZone = item.InternationalZone;
			Billing20Charges = item.Billing20Charges;
			Billing40Charges = item.Billing40Charges;
		}

		/// <summary>
		/// Unlike the item constructor, this builds new charge lists filled with each charge's Copy
		/// result, so adding to or removing from the copy's lists leaves the original lists
		/// unchanged. A null list stays null, and Detail and InternationalZone are assigned as they
		/// are.
		/// </summary>
		public PlanWithPricing Copy()
		{
			return new PlanWithPricing {
				Id = Id,
				Name = Name,
				Alias = Alias,
				Description = Description,
				ProductType = ProductType,
				Detail = Detail,
				IsBilling20 = IsBilling20,
				IsBilling40 = IsBilling40,
				IsTokenBilling = IsTokenBilling,
				Billing40CataloguePlanId = Billing40CataloguePlanId,
				ContractTerm = ContractTerm,
				ContractExpiration = ContractExpiration,
				IsContract = IsContract,
				InternationalZone = InternationalZone,
				Billing20Charges = Billing20Charges?.Select(x => x.Copy()).ToList(),
				Billing40Charges = Billing40Charges?.Select(x => x.Copy()).ToList()
			};
		}
	}

	public static class PlanWithPricingExtensions
	{
		public static PlanWithPricing ToPlanInfo( this PlanWithPricingItem item )
		{
			// A null item gives null instead of throwing, so optional results can be mapped
			// directly.
			if (item == null) return null;
			return new PlanWithPricing( item );
		}

		public static PlanWithPricingItem ToPlanWithPricingItem( this PlanWithPricing plan )
		{
			if (plan == null) return null;
			// The charge lists are handed over by reference, so after the call the plan and the
			// item share them.
			return new PlanWithPricingItem
			{
				Id = plan.Id,
				Alias = plan.Alias,
				Description = plan.Description,
				ProductType = plan.ProductType.ConvertToPolkaProdString(),
				Name = plan.Name,
				Detail = plan.Detail,
				IsBilling20 = plan.IsBilling20,
				IsBilling40 = plan.IsBilling40,
				IsTokenBilling = plan.IsTokenBilling,
				Billing40CataloguePlanId = plan.Billing40CataloguePlanId,
				ContractTerm = plan.ContractTerm,
				ContractExpiration = plan.ContractExpiration,
				IsContract = plan.IsContract,
				InternationalZone = plan.InternationalZone,
				Billing20Charges = plan.Billing20Charges,
				Billing40Charges = plan.Billing40Charges,
			};
		}
	}

	[Serializable]
	public class ProductFaxConsoleConfig
	{
		public Guid ProductId;
		public Guid PlanId;
		public bool AiEnabled;
		public DateTime AiEnabledUtc;

		/// <summary>
		/// Every field is a value type, so this member-wise copy cannot be changed through the
		/// source.
		/// </summary>
		public ProductFaxConsoleConfig Clone()
		{
			return new ProductFaxConsoleConfig
			{
				ProductId = this.ProductId,
				PlanId = this.PlanId,
				AiEnabled = this.AiEnabled,
				AiEnabledUtc = this.AiEnabledUtc
			};
		}
	}

	[Serializable]
	public class ResellerAccountSetupContactInformation
	{
		public string AdminFirstName;
		public string AdminLastName;
		public string AdminEmail;
		public string AdminPhone;
		public string BillingPhone;
		public string BillingEmail;
		public string BillingCompany;
		public string BillingAttention;
		public string BillingAddress1;
		public string BillingAddress2;
		public string BillingCity;
		public string BillingState;
		public string BillingZip;
		public string BillingCountry;
		public string AccountPhone;
		public string AccountEmail;
		public string AccountCompanyName;
		public string AccountAddress1;
		public string AccountAddress2;
		public string AccountCity;
		public string AccountState;
		public string AccountZip;
		public string AccountCountry;
		public string PoNumber;
		public bool UpdatePoNumber;
		/// <summary>
		/// Every field is a string or a bool, and strings cannot be changed in place, so changes to
		/// the original cannot reach this field-by-field copy.
		/// </summary>
		public ResellerAccountSetupContactInformation Copy()
		{
			return new ResellerAccountSetupContactInformation()
			{
				AdminFirstName = AdminFirstName,
				AdminLastName = AdminLastName,
				AdminEmail = AdminEmail,
				AdminPhone = AdminPhone,
				BillingPhone = BillingPhone,
				BillingEmail = BillingEmail,
				BillingAttention = BillingAttention,
				BillingCompany = BillingCompany,
				BillingAddress1 = BillingAddress1,
				BillingAddress2 = BillingAddress2,
				BillingCity = BillingCity,
				BillingState = BillingState,
				BillingZip = BillingZip,
				BillingCountry = BillingCountry,
				AccountPhone = AccountPhone,
				AccountEmail = AccountEmail,
				AccountCompanyName = AccountCompanyName,
				AccountAddress1 = AccountAddress1,
				AccountAddress2 = AccountAddress2,
				AccountCity = AccountCity,
				AccountState = AccountState,
				AccountZip = AccountZip,
				AccountCountry = AccountCountry,
				PoNumber = PoNumber,
				UpdatePoNumber = UpdatePoNumber
			};
		}
	}

	[Serializable]
	public class ResellerAccountSetupInfo
	{
		public Guid Id;
		public string Note;
		public Guid UserId;
		public Guid AccountId;
		public List<FileDetail> Attachments;
		public ResellerAccountSetupContactInformation ContactInformation = null;
		public ResellerAccountSetupPricingInformation PricingInformation = null;
		public bool CreateTempFaxLine;
		/// <summary>
		/// When copyAttachmentsFileContent is true, each attachment goes through ToFileItem and
		/// back through ToFileDetail. When it is false, a new FileDetail is built from the same
		/// eight values, and FileContents is assigned as it is. In both cases a null Attachments
		/// stays null, and the contact and pricing blocks go through their own Copy or stay null.
		/// </summary>
		public ResellerAccountSetupInfo Copy(bool copyAttachmentsFileContent)
		{
			return new ResellerAccountSetupInfo
			{
				Id = Id,
				Note = Note,
				UserId = UserId,
				AccountId = AccountId,
				Attachments = copyAttachmentsFileContent ? Attachments?.Select(x => x.ToFileItem().ToFileDetail()).ToList() : Attachments?.Select(x => new FileDetail
				{
					ContentDisposition = x.ContentDisposition,
					ContentEncoding = x.ContentEncoding,
					ContentLength = x.ContentLength,
					ContentType = x.ContentType,
					FileContents = x.FileContents,
					Filename = x.Filename,
					LocalPath = x.LocalPath,
					Url = x.Url
				}).ToList(),
				ContactInformation = ContactInformation?.Copy(),
				PricingInformation = PricingInformation?.Copy(),
				CreateTempFaxLine = CreateTempFaxLine
			};
		}
	}

	[Serializable]
	public class ResellerAccountSetupPricingInformation
	{
		public PlanType? PlanType;
		public Guid? CataloguePlanId;
		public int ContractLength;
		public string TokenPriceSku;
		public decimal PrePayDollarAmount;
		public List<Billing40Charge> ChosenUpgrades;
		public List<Billing40Charge> ChosenAddons;
		public List<Sushi> SushiMenu;
		/// <summary>
		/// Each list is rebuilt with ?.Copy on its entries, so a null list stays null and a null
		/// entry stays null instead of throwing.
		/// </summary>
		public ResellerAccountSetupPricingInformation Copy()
		{
			return new ResellerAccountSetupPricingInformation()
			{
				PlanType = PlanType,
				CataloguePlanId = CataloguePlanId,
				ContractLength = ContractLength,
				TokenPriceSku = TokenPriceSku,
				PrePayDollarAmount = PrePayDollarAmount,
				ChosenUpgrades = ChosenUpgrades?.Select(x => x?.Copy()).ToList(),
				ChosenAddons = ChosenAddons?.Select(x => x?.Copy()).ToList(),
				SushiMenu = SushiMenu?.Select(x => x?.Copy()).ToList()
			};
		}

		/// <summary>
		/// Pairs a quantity with one Billing40Charge, and SushiMenu holds a list of these pairs.
		/// </summary>
		[Serializable]
		public class Sushi
		{
			public int Quantity;
			public Billing40Charge Charge;
			public Sushi() { }
			public Sushi(int quantity, Billing40Charge charge)
			{
				Quantity = quantity;
				Charge = charge;
			}
			/// <summary>
			/// The charge goes through its own Copy, and a null charge stays null.
			/// </summary>
			public Sushi Copy()
			{
				return new Sushi()
				{
					Quantity = Quantity,
					Charge = Charge?.Copy()
				};
			}
		}
	}

	/// <summary>
	/// Children nests objects of this same type, so one ResellerInfo can carry a whole hierarchy
	/// together with each node's Accounts.
	/// </summary>
	[Serializable]
	public class ResellerInfo : IId
	{
		public ResellerAccountCreationPermissions AccountCreationPermissions;
		public Guid Id { get; set; }
		public Guid ParentId { get; set; }
		public string Name { get; set; }
		public Acct2FASetting MfaPolicy { get; set; }
        public string Brand { get; set; }
        public ResellerPermissions Permissions { get; set; } 
		public List<ResellerInfo> Children { get; set; }
		public List<AccountInfo> Accounts { get; set; }

		// Default billing account contact information
		public string DefaultBillingPhone { get; set; }
		public string DefaultBillingEmail { get; set; }
		public string DefaultBillingBillTo { get; set; }
		public string DefaultBillingAttention { get; set; }
		public string DefaultBillingAddress1 { get; set; }
		public string DefaultBillingAddress2 { get; set; }
		public string DefaultBillingCity { get; set; }
		public string DefaultBillingState { get; set; }
		public string DefaultBillingZip { get; set; }
		public string DefaultBillingCountry { get; set; }

		/// <summary>
		/// Never returns null: an unset Name gives an empty string.
		/// </summary>
		public override string ToString()
		{
			return Name ?? "";
		}
	}

	[Serializable]
	public class ResellerPermissions
	{
		public bool CanAccessAccounting;
	}
}
