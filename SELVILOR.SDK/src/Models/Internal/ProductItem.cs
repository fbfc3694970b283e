using System;

namespace SELVILOR.SDK.Models.Internal
{
    /// <summary>
    /// ProductType is the product's alias (its Tag), e.g. FAXING.
    /// </summary>
    [Serializable]
    public class ProductItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string FaxNumber { get; set; }
        public string OutboundCSID { get; set; }
        public string OutboundANI { get; set; }
        public string ProductType { get; set; }
    }
}
