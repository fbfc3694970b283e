using System;
using SuperCommon;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// Every member carries a Tag: the product alias the service knows it by, e.g. FAXING.
	/// </summary>
	public enum ProductType
	{
		[DisplayName("None", Tag = "")]
		None,
		[DisplayName("Fax to Email", Tag = "FAXING")]
		FaxToEmail
	}

	public static class ProductTypeExtensions
	{
		/// <summary>
		/// The transfer form of a product type is its Tag.
		/// </summary>
		public static string ConvertToPolkaProdString(this ProductType type)
		{
			return type.GetDisplayNameAttribute().Tag;
		}

		/// <summary>
		/// The inverse of ConvertToPolkaProdString, ignoring case. Null or an unknown alias reads as
		/// None.
		/// </summary>
		public static ProductType ConvertToSdkProdType(this string alias)
		{
			foreach (ProductType type in Enum.GetValues(typeof(ProductType)))
			{
				if (string.Equals(type.ConvertToPolkaProdString(), alias, StringComparison.OrdinalIgnoreCase)) return type;
			}
			return ProductType.None;
		}
	}
}
