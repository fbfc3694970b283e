using System;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// A plan's contract duration. Its member name is the parameter name the service reads.
    /// </summary>
    [Serializable]
    public class EditPlanDurationPackage
    {
        public DateTime? ContractExpiration { get; set; }
    }
}
