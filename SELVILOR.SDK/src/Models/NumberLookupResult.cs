/*
 * Result of checking a phone number: whether it is international, its zone, whether the plan
 * allows calling it, and a reason string.
 */
using System;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class NumberLookupResult
    {
        public string Number { get; set; }
        public bool IsInternational { get; set; }
        public bool IsCallableWithinPlan { get; set; }
        public InternationalZone Zone { get; set; }
        public string Reason { get; set; }
    }
}
