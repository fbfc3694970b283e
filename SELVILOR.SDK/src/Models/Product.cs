using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// A product (fax line) of an account. OutboundCSID and OutboundANI are what its sent faxes
    /// show. ProductType travels as its alias string.
    /// </summary>
    [Serializable]
    public class Product
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string FaxNumber { get; set; }
        public string OutboundCSID { get; set; }
        public string OutboundANI { get; set; }
        public ProductType ProductType { get; set; }

        public Product()
        {
        }

        /// <summary>
        /// Also takes an F2EProductItem. A null item throws.
        /// </summary>
        public Product(ProductItem item)
        {
            Id = item.Id;
            Name = item.Name;
            FaxNumber = item.FaxNumber;
            OutboundCSID = item.OutboundCSID;
            OutboundANI = item.OutboundANI;
            ProductType = item.ProductType.ConvertToSdkProdType();
        }

        public ProductItem ToProductItem()
        {
            return new ProductItem
            {
                Id = Id,
                Name = Name,
                FaxNumber = FaxNumber,
                OutboundCSID = OutboundCSID,
                OutboundANI = OutboundANI,
                ProductType = ProductType.ConvertToPolkaProdString()
            };
        }
    }

    public static class ProductExtensions
    {
        /// <summary>
        /// Null in, null out, so it can be called on the Result of a failed call.
        /// </summary>
        public static Product ToProduct(this ProductItem item)
        {
            return item == null ? null : new Product(item);
        }
    }
}
