using System;
namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// A single billing line.
    /// </summary>
    [Serializable]
    public class Billing20Charge
    {
        public decimal UnitPrice;

        /// <summary>
        /// Null means no quantity was given for the charge.
        /// </summary>
        public Nullable<int> Quantity;
        public ChargeType Type;
        public string LedgerEntryTextTemplate;
        public string Description;
        public bool BillAhead = false;
        public int TokenAmount = 0;
        
        public Billing20Charge() { }
        //DO NOT CHANGE THIS CLASS WITHOUT ALSO CHANGING THE RETURNS OF THIS FUNCTION IN THE BILLING API
        public Billing20Charge Copy()
        {
            return new Billing20Charge()
            {
                UnitPrice = this.UnitPrice,
                Quantity = this.Quantity,
                Type = this.Type,
                LedgerEntryTextTemplate = this.LedgerEntryTextTemplate,
                Description = this.Description,
                BillAhead = this.BillAhead,
                TokenAmount = this.TokenAmount
            };
        }
    }

    /// <summary>
    /// A charge priced per SKU, with text fragments for building report lines.
    /// </summary>
    [Serializable]
    public class Billing40Charge
    {
        #region public
        public int? UnitCount; // number of units, per SKU
        public decimal Amount; // Amount charged
        public int TokenAmount;
        public Sku Sku; // Which sku
        public string ReportDescription; // Description for the report line
        public string ReportRateDescription; // Description for the rate to append to the report line
        public string ReportRateDescriptionTokens; // Description for the tokens rate to append to the report line
        /// <summary>
        /// The charge repeats every billing period instead of occurring once.
        /// </summary>
        public bool IsPerPeriod;
        public bool BillAhead;
        #endregion
        /// <summary>
        /// Shallow copy. Sku is assigned as is, so any reference data inside it is shared with the
        /// original.
        /// </summary>
        public Billing40Charge Copy()
        {
            return new Billing40Charge()
            {
                UnitCount = this.UnitCount,
                Amount = this.Amount,
                TokenAmount = this.TokenAmount,
                Sku = this.Sku,
                ReportDescription = this.ReportDescription,
                ReportRateDescription = this.ReportRateDescription,
                ReportRateDescriptionTokens = this.ReportRateDescriptionTokens,
                IsPerPeriod = this.IsPerPeriod,
                BillAhead = this.BillAhead
            };
        }
    }
}
