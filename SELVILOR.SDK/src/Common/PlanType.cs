/*
 * Billing plan kinds numbered 0 to 2, so the default value is CreditPrePaid.
 */
using SuperCommon;

namespace SELVILOR.SDK.Common
{
    public enum PlanType
    {
        [DisplayName("Pre-Pay Credit")]
        CreditPrePaid = 0,
        [DisplayName("Pre-Pay Cash")]
        MoneyPrePaid = 1,
        [DisplayName("Month-to-Month Cash")]
        MoneyMonth2Month = 2,
    }
}
