/*
 * Serializable copy of a CatalogueUpgrade that keeps its description and its Sku as a string. Each
 * option charge becomes a CatalogueChargeItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class CatalogueUpgradeItem
    {
        public string Description { get; set; }
        public string Sku { get; set; }
        public List<CatalogueChargeItem> Options;

        public CatalogueUpgradeItem()
        {

        }

        public CatalogueUpgradeItem(CatalogueUpgrade upgrade)
        {
            this.Description = upgrade.Description;
            this.Sku = upgrade.Sku.ToString();
            // A null Options list stays null and does not become an empty list.
            this.Options = upgrade.Options?.Select(x => new CatalogueChargeItem(x))?.ToList();
        }
    }
}
