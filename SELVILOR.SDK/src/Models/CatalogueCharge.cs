/*
 * Serializable public form of a catalogue charge, filled field by field from CatalogueChargeItem.
 * The only conversion is the SKU, which arrives as a string and is parsed into the Sku enum.
 */
using System;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class CatalogueCharge
    {
        /// <summary>
        /// Null when the charge carries no unit count; the constructor copies null through
        /// unchanged.
        /// </summary>
        public int? UnitCount { get; set; } = null;
        public decimal Amount { get; set; }
        public int TokenAmount { get; set; }
        public Sku Sku { get; set; }
        public string SkuDisplayName { get; set; }
        public string ReportDescription { get; set; }
        public string ReportRateDescription { get; set; }
        public string ReportRateDescriptionTokens { get; set; }
        public bool IsPerPeriod { get; set; }
        public bool BillAhead { get; set; }

        public CatalogueCharge()
        {
        }

        public CatalogueCharge(SELVILOR.SDK.Models.Internal.CatalogueChargeItem charge)
        {
            this.UnitCount = charge.UnitCount;
            this.Amount = charge.Amount;
            this.TokenAmount = charge.TokenAmount;
            // Enum.Parse here is case-sensitive, so a SKU string that does not exactly match a Sku
            // member name throws ArgumentException.
            this.Sku = (Sku)Enum.Parse(typeof(Sku), charge.Sku);
			this.SkuDisplayName = charge.SkuDisplayName;
			this.ReportDescription = charge.ReportDescription;
            this.ReportRateDescription = charge.ReportRateDescription;
			this.ReportRateDescriptionTokens = charge.ReportRateDescriptionTokens;
			this.IsPerPeriod = charge.IsPerPeriod;
            this.BillAhead = charge.BillAhead;
        }
    }
}
