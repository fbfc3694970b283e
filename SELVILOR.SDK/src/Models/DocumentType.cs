/*
 * Kinds of customer accounting documents, numbered 1 to 9 in sequence, each with a DisplayName
 * label.
 */
using SuperCommon;

namespace SELVILOR.SDK.Models
{
    public enum DocumentType
    {
        /// <summary>
        /// Default for an unset value; unlike the other members, it carries no DisplayName.
        /// </summary>
        UnAssigned = 0,

        [DisplayName("Customer Invoice")]
        CustomerInvoice = 1,
        [DisplayName("Customer Payment")]
        CustomerPayment = 2,
        [DisplayName("Customer Credit Memo")]
        CustomerCreditMemo = 3,
        [DisplayName("Customer Refund")]
        CustomerRefund = 4,
        [DisplayName("Customer Charge Back")]
        CustomerChargeBack = 5,
        [DisplayName("Customer Write Off Memo")]
        CustomerWriteOffMemo = 6,
        [DisplayName("Customer Collections Memo")]
        CustomerCollectionsMemo = 7,
        [DisplayName("Customer Transfer Debit")]
        CustomerTransferDebit = 8,
        [DisplayName("Customer Transfer Credit")]
        CustomerTransferCredit = 9,
    }
}
