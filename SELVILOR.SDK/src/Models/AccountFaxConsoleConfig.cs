/*
 * Holds account-level fax console flags and a list of per-product settings. Clone builds a new
 * instance whose product list is rebuilt from each entry's own Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class AccountFaxConsoleConfig
    {
        public bool IsCustom;
        public bool ShowCategoryUpgradeOption;
        public bool EnableAuditLog;
        public List<ProductFaxConsoleConfig> ProductConfigs;
        public AccountFaxConsoleConfig()
        {

        }
        /// <summary>
        /// A null ProductConfigs stays null in the copy rather than becoming an empty list, because
        /// the Select call is null-conditional.
        /// </summary>
        public AccountFaxConsoleConfig Clone()
        {
            var x = new AccountFaxConsoleConfig()
            {
                IsCustom = this.IsCustom,
                ShowCategoryUpgradeOption = this.ShowCategoryUpgradeOption,
                EnableAuditLog = this.EnableAuditLog,
                ProductConfigs = this.ProductConfigs?.Select(pc => pc.Clone())?.ToList()
            };
            return x;
        }

    }
}
