/*
 * Plain serializable set of account-creation and payment permission flags. ResellerInfoExtensions
 * converts it to and from ResellerAccountCreationPermissionsItem.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class ResellerAccountCreationPermissions
    {
        public bool AllowAccountCreation;
        public bool AllowTestAccountCreation;
        public bool AllowTempProductCreation;
        /// <summary>
        /// When converting from the item, strings that are not PlanType names are dropped.
        /// </summary>
        public List<SELVILOR.SDK.Common.PlanType> AllowedPlanTypes;

        public bool AllowCcPayment;
        public decimal MaxCcPayment;
        public bool AllowAchPayment;
        public bool RequireAchPayment;
        public bool AllowCheckPayment;
        public bool RequirePo;
    }
}
