/*
 * Extends PlanItem with pricing data. It holds flags for the billing scheme in use, an optional
 * Billing40 catalogue plan id, contract details, a zone, and charge lists for each scheme.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class PlanWithPricingItem : PlanItem
    {
        public bool IsBilling20;
        public bool IsBilling40;
        public bool IsTokenBilling;
        public Guid? Billing40CataloguePlanId;

        public string ContractTerm;
        public DateTime? ContractExpiration;
        public bool IsContract;


        public InternationalZone InternationalZone;

        public List<Billing20Charge> Billing20Charges;
        public List<Billing40Charge> Billing40Charges;

    }
}
