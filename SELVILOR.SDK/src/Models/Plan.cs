/*
 * Plan builds the caller's model from a PlanItem, turning the ProductType alias string into the
 * enum. Plan only converts in this one direction.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// A service plan. ProductType travels as its alias string.
    /// </summary>
    [Serializable]
    public class Plan
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Description { get; set; }
        public ProductType ProductType { get; set; }
        public string Detail { get; set; }

        public Plan()
        {
        }

        public Plan(PlanItem item)
        {
            Id = item.Id;
            Name = item.Name;
            Alias = item.Alias;
            Description = item.Description;
            // Each member's Tag is compared to the alias, ignoring case. For example, "faxing"
            // gives FaxToEmail, while null or an unknown alias such as "faxing2" gives None.
            ProductType = item.ProductType.ConvertToSdkProdType();
            Detail = item.Detail;
        }
    }
}
