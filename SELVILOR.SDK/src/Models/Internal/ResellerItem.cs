/*
 * Serializable reseller tree in which each ResellerItem points to its parent by ParentId. It holds
 * its child resellers and its accounts in lists, along with default billing contact fields.
 * ResellerPermissionsItem controls access to accounting. ResellerAccountCreationPermissionsItem
 * controls which accounts the reseller may create and which payment methods it may use.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class ResellerItem
    {
        public Guid Id;
        public Guid ParentId;
        public string Name;
        public string Brand;
        public string MfaPolicy;
        public ResellerPermissionsItem Permissions;
        /// <summary>
        /// Children nest further ResellerItem objects, so one serialized reseller can carry a whole
        /// subtree.
        /// </summary>
        public List<ResellerItem> Children;
        public List<AccountItem> Accounts;

        public string DefaultBillingPhone;
        public string DefaultBillingEmail;
        public string DefaultBillingBillTo;
        public string DefaultBillingAttention;
        public string DefaultBillingAddress1;
        public string DefaultBillingAddress2;
        public string DefaultBillingCity;
        public string DefaultBillingState;
        public string DefaultBillingZip;
        public string DefaultBillingCountry;

        public ResellerAccountCreationPermissionsItem AccountCreationPermissions;
    }

    [Serializable]
    public class ResellerPermissionsItem
    {
        public bool CanAccessAccounting;
    }

    [Serializable]
    public class ResellerAccountCreationPermissionsItem
    {
        public bool AllowAccountCreation;
        public bool AllowTestAccountCreation;
        public bool AllowTempProductCreation;
        /// <summary>
        /// Plan types are held as their name strings, as in CataloguePlanItem.AllowedPlanTypes.
        /// </summary>
        public List<string /*PlanType*/> AllowedPlanTypes;
        public bool AllowCcPayment;
        public decimal MaxCcPayment;
        public bool AllowAchPayment;
        public bool RequireAchPayment;
        public bool AllowCheckPayment;
        public bool RequirePo;
    }
}
