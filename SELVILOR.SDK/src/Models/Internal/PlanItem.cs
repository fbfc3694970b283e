using System;

namespace SELVILOR.SDK.Models.Internal
{
    /// <summary>
    /// ProductType is the product's alias (its Tag), e.g. FAXING.
    /// </summary>
    [Serializable]
    public class PlanItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Description { get; set; }
        public string ProductType { get; set; }
        public string Detail { get; set; }
    }
}
