/*
 * Holds catalogue and billing data types. CataloguePlan and CatalogueUpgrade are built from their
 * Internal items, turning each nested charge item into a CatalogueCharge and each name string into
 * an enum. The remaining classes are plain field holders with no conversion logic. CataloguePlan
 * derives its two billing flags from AllowedPlanTypes on each read, so changing that list changes
 * both flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class TokenMatrix
    {
        public List<TokenPrice> Prices;
    }

    [Serializable]
    public class TokenPrice
    {
        public int TokenCount;
        public decimal Price;
        public int LifeSpanMonths;
        public string Name;
    }

    [Serializable]
    public class CataloguePlan : IId
    {
        public Guid Id { get; set; }
        public String Name;
        public String Description;
        public List<CatalogueCharge> Charges;
        public List<CatalogueUpgrade> Upgrades;
        public List<PlanType> AllowedPlanTypes;

        /// <summary>
        /// True only if AllowedPlanTypes contains CreditPrePaid, and a null list gives false. For
        /// [MoneyPrePaid] this is false while AllowDollarBilling is true.
        /// </summary>
        public bool AllowTokenBilling => AllowedPlanTypes?.Contains(PlanType.CreditPrePaid) ?? false;
        /// <summary>
        /// True if either MoneyMonth2Month or MoneyPrePaid is listed; a null list gives false.
        /// </summary>
        public bool AllowDollarBilling => AllowedPlanTypes?.Any(x => x == PlanType.MoneyMonth2Month || x == PlanType.MoneyPrePaid) ?? false;

        public CataloguePlan()
        {
        }

        public CataloguePlan(SELVILOR.SDK.Models.Internal.CataloguePlanItem plan)
        {
            this.Id = plan.Id;
            this.Name = plan.Name;
            this.Description = plan.Description;
            // Null Charges or Upgrades lists stay null rather than becoming empty.
            this.Charges = plan.Charges?.Select(x => new CatalogueCharge(x)).ToList();
            this.Upgrades = plan.Upgrades?.Select(x => new CatalogueUpgrade(x)).ToList();
            // Parses each plan type by exact, case-sensitive name, so one unknown string makes the
            // whole constructor throw.
            this.AllowedPlanTypes = plan.AllowedPlanTypes?.Select(x => (PlanType)Enum.Parse(typeof(PlanType), x)).ToList();
        }
    }

    [Serializable]
    public class CatalogueUpgrade
    {
        public String Description { get; set; }
        public Sku Sku { get; set; }
        public List<CatalogueCharge> Options;

        public CatalogueUpgrade()
        {
        }

        public CatalogueUpgrade(SELVILOR.SDK.Models.Internal.CatalogueUpgradeItem upgrade)
        {
            this.Description = upgrade.Description;
            // Uses the same case-sensitive SKU parse as CatalogueCharge. Options converts each
            // item through the CatalogueCharge constructor.
            this.Sku = (Sku)Enum.Parse(typeof(Sku), upgrade.Sku);
            this.Options = upgrade.Options?.Select(x => new CatalogueCharge(x)).ToList();
        }
    }

    [Serializable]
    public class WorkflowInfo
    {
        public Guid ProductId { get; set; }
        public String WorkFlowDesc { get; set; }
        public SELVILOR.SDK.Models.Internal.FaxIdItem FaxId { get; set; }
        public string WorkFlowState { get; set; }
        public string URL { get; set; }
        public bool ShowInfoColumnName { get; set; }
        public string InfoColumnName { get; set; }
    }

    public class AccountingDocument
    {
        public string Id;
        public string DocumentNumber;
        public DocumentType DocumentType;
        public decimal OpenBalance;
        public DateTime Date;
        public decimal Amount;
        public string URL;
    }

    public static class ChargeExtensions
    {
        public static bool IsRecurring(this ChargeType type)
        {
            return true;
        }
    }
}
