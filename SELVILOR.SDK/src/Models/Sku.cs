/*
 * Lists billable items, each with a display label and a description, grouped by product in the
 * order written. Members take implicit values from 0 in that order, while StringEnumConverter
 * writes them to JSON by name. Renaming a member therefore breaks stored JSON, and inserting or
 * reordering members changes the numbers. The five product licence groups repeat one pattern: a
 * one-time account purchase, then a per-period account licence, then a per-period per-product
 * licence.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SuperCommon;


namespace SELVILOR.SDK.Models
{
	[Serializable]
	[JsonConverter(typeof(StringEnumConverter))]
	public enum Sku
	{
		// FAX
		[DisplayName("Fax Plan (Allocated Pages)", "Per Period Fax Plan (allocated pages) (requires overage charge)")]
		FaxPeriodPlan,

		/// <summary>
		/// Value 1. Because it is priced per page it needs no overage item, unlike FaxPeriodPlan at
		/// 0, whose description requires one.
		/// </summary>
		[DisplayName("Fax Plan (Per Page)", "Per Page Fax Plan")]
		FaxPagePlan,

		/// <summary>
		/// Value 2, the overage charge that pairs with the allocated pages of FaxPeriodPlan.
		/// </summary>
		[DisplayName("Fax Overage Pages", "Per Page charges for exceeding period's allocated page amount")]
		FaxOveragePages,


		// OCR
		[DisplayName("Ocr Plan (Allocated Pages)", "Per Period Ocr Plan (allocated pages) (requires overage charge)")]
		OcrPeriodPlan,

		/// <summary>
		/// Value 4, mirroring FaxPagePlan three places earlier, so each OCR item is its fax
		/// counterpart plus 3.
		/// </summary>
		[DisplayName("Ocr Plan (Per Page)", "Per Page Ocr Plan")]
		OcrPagePlan,
		
		/// <summary>
		/// Value 5. Its description text is the same as that of FaxOveragePages.
		/// </summary>
		[DisplayName("Ocr Overage Pages", "Per Page charges for exceeding period's allocated page amount")]
		OcrOveragePages,


		// Domains
		[DisplayName("Domain Hosting and Maintenance", "Per Period Charge for hosting a domain")]
		DomainHostingAndMaintenance,


		// White Label Portal
		[DisplayName("White Label Portal Hosting", "Per Period Charge for hosting a white label website")]
		WhiteLabelPortalHosting,
		
		
		// One Time and Per Period Fees
		[DisplayName("Other Service Fee", "Other Per Period Charge")]
		OtherServiceFee,

		/// <summary>
		/// Value 9, a one-time setup fee, separate from WhiteLabelPortalHosting at 7, which recurs
		/// each period.
		/// </summary>
		[DisplayName("White Label Setup", "Fee for adding a new White Label")]
		WhiteLabelSetup,

		[DisplayName("Onboarding", "Fee for account setup")]
		Onboarding,

		[DisplayName("Professional Services", "Fee for professional services")]
		ProfessionalServices,

		[DisplayName("Porting", "Fee for porting a number")]
		Porting,

		[DisplayName("New Number", "Fee for adding a new number to the addendum")]
		NewNumber,

		[DisplayName("Setup", "Misc setup fee")]
		Setup,

		/// <summary>
		/// Value 15. OtherFee is a plain fee, while OtherServiceFee at 8 recurs each period.
		/// </summary>
		[DisplayName("Other Fee", "Other fee")]
		OtherFee,

		[DisplayName("SSO Setup", "Fee for setting up SSO")]
		SsoSetup,

		[DisplayName("Cloud Fax Toolkit Setup", "Fee for setting up CFT")]
		CloudFaxToolkitSetup,

		[DisplayName("Number Hosting", "Charge Per Product Per Period for owning a fax number")]
		NumberHosting,

		/// <summary>
		/// Value 19. It covers the whole addendum, whereas ProductRetention at 20 is charged per
		/// product.
		/// </summary>
		[DisplayName("Retention", "Per Period charge for retention for an entire addendum")]
		RetentionPlan,

		[DisplayName("Retention (Per Product)", "Per Product Per Period charge for retention for a product")]
		ProductRetention,



		// CFT
		[DisplayName("CFT Account License (Purchase)", "One time purchase of a CFT License for the entire account")]
		CftAccountLicensePurchase,

		/// <summary>
		/// Value 22, between the purchase at 21 and the per-product licence at 23. The same step of
		/// 3 gives Printer 24 to 26, RFConnect 27 to 29, MobileApp 30 to 32 and SharpOSA 33 to 35.
		/// </summary>
		[DisplayName("CFT Account License (Per Period)", "Per Period Charge for a CFT License for the entire account")]
		CftAccountLicense,

		[DisplayName("CFT Product License (Per Period)", "Per Period Per Product Charge for a CFT License for a product")]
		CftProductLicense,



		// Printer Driver
		[DisplayName("Print Driver Account License (Purchase)", "One time purchase of a Printer License for the entire account")]
		PrinterAccountLicensePurchase,

		[DisplayName("Print Driver Account License (Per Period)", "Per Period Charge for a Printer License for the entire account")]
		PrinterAccountLicense,

		[DisplayName("Print Driver Product License (Per Period)", "Per Period Per Product Charge for a Printer License for a product")]
		PrinterProductLicense,



		// RFConnect
		[DisplayName("RF Connect Account License (Purchase)", "One time purchase of a RFConnect License for the entire account")]
		RfConnectAccountLicensePurchase,

		[DisplayName("RF Connect Account License (Per Period)", "Per Period Charge for a RFConnect License for the entire account")]
		RfConnectAccountLicense,

		[DisplayName("RF Connect Product License (Per Period)", "Per Period Per Product Charge for a RFConnect License for a product")]
		RfConnectProductLicense,



		// MobileApp
		[DisplayName("Mobile App Account License (Purchase)", "One time purchase of a MobileApp License for the entire account")]
		MobileAppAccountLicensePurchase,

		[DisplayName("Mobile App Account License (Per Period)", "Per Period Charge for a MobileApp License for the entire account")]
		MobileAppAccountLicense,

		[DisplayName("Mobile App Product License (Per Period)", "Per Period Per Product Charge for a MobileApp License for a product")]
		MobileAppProductLicense,



		// SharpOSA
		[DisplayName("Sharp OSA Account License (Purchase)", "One time purchase of a SharpOSA License for the entire account")]
		SharpOsaAccountLicensePurchase,

		[DisplayName("Sharp OSA Account License (Per Period)", "Per Period Charge for a SharpOSA License for the entire account")]
		SharpOsaAccountLicense,

		/// <summary>
		/// Value 35, the last product licence item before the account user licences.
		/// </summary>
		[DisplayName("Sharp OSA Product License (Per Period)", "Per Period Per Product Charge for a SharpOSA License for a product")]
		SharpOsaProductLicense,



		// Account User Licenses
		[DisplayName("Account User License (Per Period)", "Per Period Account Charge Allowing X Number of Users On This Account")]
		AccountUserLicense,

		/// <summary>
		/// Value 37 and the last member, so appending new items after it keeps every existing value
		/// unchanged.
		/// </summary>
		[DisplayName("Enterprise Account User License (Per User)", "Per Period Per User Charge for Users On This Account")]
		EnterpriseAccountUserLicense
	}
}
