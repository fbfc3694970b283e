/*
 * Lists the report kinds with display titles. No member has an explicit value, so each takes its
 * position from 0, and inserting or reordering members shifts the number of every member after it.
 */
using SuperCommon;


namespace SELVILOR.SDK.Models
{
	public enum HeReportType
	{
		// Reseller
		[DisplayName("Reseller Periodic Production Fax Summary Report")]
		ResellerPeriodic_FaxForward_Default_ResellerAccountSummary_,

		[DisplayName("Reseller Contract Expiration Report")]
		ResellerPeriodic_FaxForward_Default_ContractExpirationReport_,

		[DisplayName("Reseller Account Receivable Report")]
		ResellerPeriodic_FaxForward_Default_AccountsReceivableReport_,
		
		[DisplayName("Reseller Account Financial Report")]
		ResellerPeriodic_FaxForward_Default_FinancialReport_,

		[DisplayName("Reseller Open Invoice Report")]
		ResellerPeriodic_FaxForward_Default_OpenInvoiceReport_,

		[DisplayName("Reseller All Customer Statement Report")]
		ResellerPeriodic_FaxForward_Default_Statement_,


		// Account
		[DisplayName("Account Production Summary Report")]
		AcctPeriodic_FaxForward_Default_AccountSummary_,

		[DisplayName("Account Financial Report")]
		AcctPeriodic_FaxForward_Default_FinancialReport_,

		[DisplayName("Account HIPAA Audit Log Report")]
		AcctPeriodic_FaxForward_Default_AuditLogDump_,

		/// <summary>
		/// Takes value 9 under the Account heading, although its name starts with Customer rather
		/// than AcctPeriodic. The heading comments have no effect on values.
		/// </summary>
		[DisplayName("Account User Mfa Report")]
		Customer_General_Default_AccountUserMfaReport_,


		// Product
		[DisplayName(DisplayName = "Periodic Fax Forward Product Exception Report")]
		ProdPeriodic_FaxForward_Default_FTException_,

		/// <summary>
		/// Uses the named DisplayName property form, like its neighbours, instead of the positional
		/// argument used above.
		/// </summary>
		[DisplayName(DisplayName = "Periodic Fax Forward Product Detail Report")]
		ProdPeriodic_FaxForward_Default_FTDetail_,

		[DisplayName(DisplayName = "Credit Statement")]
		Customer_Accounting_Credit_Statement_
	}
}
