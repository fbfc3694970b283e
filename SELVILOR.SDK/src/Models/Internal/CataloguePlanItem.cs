/*
 * Serializable snapshot of a CataloguePlan that keeps its id, name and description. It turns each
 * charge and upgrade into its item form and each allowed plan type into its name string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class CataloguePlanItem
    {
        public Guid Id;
        public string Name;
        public string Description;
        public bool AllowTokenBilling;

        public List<CatalogueChargeItem> Charges;
        public List<CatalogueUpgradeItem> Upgrades;

        public List<string /*Common.PlanType*/> AllowedPlanTypes;


        public CataloguePlanItem()
        {
        }

        /// <summary>
        /// A null collection on the plan stays null here and does not become an empty list.
        /// AllowTokenBilling is not copied and keeps its default of false.
        /// </summary>
        public CataloguePlanItem(CataloguePlan plan)
        {
            this.Id = plan.Id;
            this.Name = plan.Name;
            this.Description = plan.Description;
            this.Charges = plan.Charges?.Select(x => new CatalogueChargeItem(x))?.ToList();
            this.Upgrades = plan.Upgrades?.Select(x => new CatalogueUpgradeItem(x))?.ToList();
            this.AllowedPlanTypes = plan.AllowedPlanTypes?.Select(x => x.ToString())?.ToList();
        }
    }
}
