/*
 * Serializable flat copy of a catalogue charge, with fields matching those of CatalogueCharge.
 * CataloguePlanItem and CatalogueUpgradeItem build one of these for each charge they hold. The
 * parameterless constructor leaves every field at its default value.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class CatalogueChargeItem
    {
        public int? UnitCount { get; set; }
        public Decimal Amount { get; set; }
        public int TokenAmount { get; set; }
        public string Sku { get; set; }
        public string SkuDisplayName { get; set; }
        public string ReportDescription { get; set; }
        public string ReportRateDescription { get; set; }
        public string ReportRateDescriptionTokens { get; set; }
        public bool IsPerPeriod { get; set; }
        public bool BillAhead { get; set; }

        public CatalogueChargeItem()
        {

        }

        /// <summary>
        /// Copies the charge field by field, so charge must not be null. Its members are read
        /// directly and a null charge throws.
        /// </summary>
        public CatalogueChargeItem(CatalogueCharge charge)
        {
            this.UnitCount = charge.UnitCount;
            this.Amount = charge.Amount;
            this.TokenAmount = charge.TokenAmount;
            // The Sku is kept as its ToString text, so this item carries only a string, whatever
            // type the charge uses.
            this.Sku = charge.Sku.ToString();
            this.ReportDescription = charge.ReportDescription;
            this.ReportRateDescription = charge.ReportRateDescription;
            this.ReportRateDescriptionTokens = charge.ReportRateDescriptionTokens;
            this.IsPerPeriod = charge.IsPerPeriod;
            this.BillAhead = charge.BillAhead;
            this.SkuDisplayName = charge.SkuDisplayName;
        }
    }
}
