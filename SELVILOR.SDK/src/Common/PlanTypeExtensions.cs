/*
 * Sorts a PlanType into overlapping groups by payment kind (credit or money) and by billing timing
 * (prepaid or month-to-month).
 */
namespace SELVILOR.SDK.Common
{
    public static class PlanTypeExtensions
    {
        public static bool IsCredit(this PlanType planType)
        {
            return planType == PlanType.CreditPrePaid;
        }

        public static bool IsMoney(this PlanType planType)
        {
            return planType == PlanType.MoneyMonth2Month || planType == PlanType.MoneyPrePaid;
        }

        public static bool IsPrePaid(this PlanType planType)
        {
            // Both prepaid kinds match here, so each of them also passes either IsMoney or
            // IsCredit.
            return planType == PlanType.MoneyPrePaid || planType == PlanType.CreditPrePaid;
        }

        public static bool IsMonthToMonth(this PlanType planType)
        {
            return planType == PlanType.MoneyMonth2Month;
        }
    }
}
