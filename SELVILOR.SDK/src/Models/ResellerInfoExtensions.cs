/*
 * Converts reseller models between their public and Internal item forms in both directions. Each
 * converter returns null for a null input, which lets ToResellerInfo and ToResellerItem pass
 * nested permission objects through without checks. In the item forms, enum values travel as
 * strings. Reading parses them case-insensitively and falls back or drops the value on failure,
 * while writing stores the enum name. The reseller converters walk the Children tree recursively
 * and hand accounts to ToAccountInfo and ToAccountItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    public static class ResellerInfoExtensions
    {
        public static ResellerAccountCreationPermissions ToResellerAccountCreationPermissions(this ResellerAccountCreationPermissionsItem obj)
        {
            // A null item maps to null, so callers can chain this on an optional property.
            if (obj == null) { return null; }

            // AllowedPlanTypes always starts as a non-null empty list, even when the item's list
            // is null.
            var ret = new ResellerAccountCreationPermissions
            {
                AllowAccountCreation = obj.AllowAccountCreation,
                AllowTestAccountCreation = obj.AllowTestAccountCreation,
                AllowTempProductCreation = obj.AllowTempProductCreation,

                AllowCcPayment = obj.AllowCcPayment,
                MaxCcPayment = obj.MaxCcPayment,
                AllowAchPayment = obj.AllowAchPayment,
                RequireAchPayment = obj.RequireAchPayment,
                AllowCheckPayment = obj.AllowCheckPayment,
                RequirePo = obj.RequirePo,
                AllowedPlanTypes = new List<SELVILOR.SDK.Common.PlanType>()
            };

            // Each string is parsed ignoring case and kept only on success, so ["moneyprepaid",
            // "Bogus"] yields [MoneyPrePaid] with order preserved.
            obj.AllowedPlanTypes?.ForEach(planTypeString =>
            {
                if (Enum.TryParse(planTypeString, true, out SELVILOR.SDK.Common.PlanType planType))
                {
                    ret.AllowedPlanTypes.Add(planType);
                }
            });

            return ret;
        }

        /// <summary>
        /// Inverse of ToResellerAccountCreationPermissions; the flag and payment fields copy one
        /// for one.
        /// </summary>
        public static ResellerAccountCreationPermissionsItem ToResellerAccountCreationPermissionsItem(this ResellerAccountCreationPermissions obj)
        {
            if (obj == null) { return null; }

            // AllowedPlanTypes is written as enum names via ToString. A null list stays null here,
            // whereas the reverse direction yields an empty one.
            return new ResellerAccountCreationPermissionsItem
            {
                AllowAccountCreation = obj.AllowAccountCreation,
                AllowTestAccountCreation = obj.AllowTestAccountCreation,
                AllowTempProductCreation = obj.AllowTempProductCreation,

                AllowCcPayment = obj.AllowCcPayment,
                MaxCcPayment = obj.MaxCcPayment,
                AllowAchPayment = obj.AllowAchPayment,
                RequireAchPayment = obj.RequireAchPayment,
                AllowCheckPayment = obj.AllowCheckPayment,
                RequirePo = obj.RequirePo,
                AllowedPlanTypes = obj.AllowedPlanTypes?.Select(x => x.ToString()).ToList()
            };
        }

        public static ResellerPermissions ToResellerPermissions(this ResellerPermissionsItem obj)
        {
            if (obj == null) { return null; }

            // CanAccessAccounting is the only field carried in either direction.
            return new ResellerPermissions
            {
                CanAccessAccounting = obj.CanAccessAccounting
            };
        }

        public static ResellerPermissionsItem ToResellerPermissionsItem(this ResellerPermissions obj)
        {
            if (obj == null) { return null; }

            return new ResellerPermissionsItem
            {
                CanAccessAccounting = obj.CanAccessAccounting
            };
        }

        /// <summary>
        /// Children and Accounts default to empty lists when null, so the result's lists are never
        /// null. Each child reseller is converted by a recursive call.
        /// </summary>
        public static ResellerInfo ToResellerInfo(this ResellerItem obj)
        {
            if (obj == null) { return null; }

            // MfaPolicy is parsed ignoring case, and a null, empty or unrecognised string becomes
            // Acct2FASetting.None rather than throwing.
            return new ResellerInfo
            {
                Id = obj.Id,
                ParentId = obj.ParentId,
                Name = obj.Name,
                Brand = obj.Brand,
                Permissions = obj.Permissions.ToResellerPermissions(),
                Children = (obj.Children ?? new List<ResellerItem>(0)).Select(x => x.ToResellerInfo()).ToList(),
                Accounts = (obj.Accounts ?? new List<AccountItem>(0)).Select(x => x.ToAccountInfo()).ToList(),
                DefaultBillingPhone = obj.DefaultBillingPhone,
                DefaultBillingEmail = obj.DefaultBillingEmail,
                DefaultBillingBillTo = obj.DefaultBillingBillTo,
                DefaultBillingAttention = obj.DefaultBillingAttention,
                DefaultBillingAddress1 = obj.DefaultBillingAddress1,
                DefaultBillingAddress2 = obj.DefaultBillingAddress2,
                DefaultBillingCity = obj.DefaultBillingCity,
                DefaultBillingState = obj.DefaultBillingState,
                DefaultBillingZip = obj.DefaultBillingZip,
                DefaultBillingCountry = obj.DefaultBillingCountry,
                AccountCreationPermissions = obj.AccountCreationPermissions.ToResellerAccountCreationPermissions(),
                MfaPolicy = Enum.TryParse(obj.MfaPolicy, true, out Acct2FASetting mfaSetting) ? mfaSetting : Acct2FASetting.None,
            };
        }

        /// <summary>
        /// Mirrors ToResellerInfo: null Children and Accounts become empty lists, each child is
        /// converted recursively, and MfaPolicy is written as its enum name, which the reverse
        /// parse reads back.
        /// </summary>
        public static ResellerItem ToResellerItem(this ResellerInfo obj)
        {
            if (obj == null) { return null; }

            return new ResellerItem
            {
                Id = obj.Id,
                ParentId = obj.ParentId,
                Name = obj.Name,
                Children = (obj.Children ?? new List<ResellerInfo>(0)).Select(x => x.ToResellerItem()).ToList(),
                Accounts = (obj.Accounts ?? new List<AccountInfo>(0)).Select(x => x.ToAccountItem()).ToList(),
                MfaPolicy = obj.MfaPolicy.ToString(),
                DefaultBillingPhone = obj.DefaultBillingPhone,
                DefaultBillingEmail = obj.DefaultBillingEmail,
                DefaultBillingBillTo = obj.DefaultBillingBillTo,
                DefaultBillingAttention = obj.DefaultBillingAttention,
                DefaultBillingAddress1 = obj.DefaultBillingAddress1,
                DefaultBillingAddress2 = obj.DefaultBillingAddress2,
                DefaultBillingCity = obj.DefaultBillingCity,
                DefaultBillingState = obj.DefaultBillingState,
                DefaultBillingZip = obj.DefaultBillingZip,
                DefaultBillingCountry = obj.DefaultBillingCountry,
                AccountCreationPermissions = obj.AccountCreationPermissions.ToResellerAccountCreationPermissionsItem()
            };
        }
    }
}
