/*
 * Ledger automation choices, each with a display label, with None at 0 as the default.
 */
using SuperCommon;


namespace SELVILOR.SDK.Models
{
	public enum LedgerAutomationOption
	{
		[DisplayName("None")]
		None,

		[DisplayName("Auto Apply Credits")]
		AutoCreditApply,

		[DisplayName("Auto Payment Collection")]
		AutoPaymentCollection
	}
}
