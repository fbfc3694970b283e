using System;
using System.Linq;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// Names, rights and merges on the models, as the printer's screens use them.
	/// </summary>
	public static class ModelExtensions
	{
		/// <summary>
		/// The company name first (falling back to "First Last"), or with companyFirst false the
		/// person's name first (falling back to the company).
		/// </summary>
		public static string FullName(this Contact c, bool companyFirst = true)
		{
			var person = StringHelper.FormatPersonName(c.FirstName, c.LastName);
			var company = (c.CompanyName ?? "").Trim();
			if (companyFirst)
			{
				return company != "" ? company : person;
			}
			return person != "" ? person : company;
		}

		/// <summary>
		/// The name a fax to this contact is addressed to: the person, else the company.
		/// </summary>
		public static string ToFullName(this Contact c)
		{
			return c.FullName(false);
		}

		/// <summary>
		/// A login may create contacts when it holds an ACL of its own: inherited ACLs are
		/// read-only. False for no login, or one fetched without its ACLs.
		/// </summary>
		public static bool CanCreateContact(this LoginInfo login)
		{
			return login?.AclList != null && login.AclList.Any(a => !a.Inherited);
		}

		/// <summary>
		/// A login may change its own contacts and new ones (no owner yet). False for no login.
		/// </summary>
		public static bool IsEditable(this LoginInfo login, Contact c)
		{
			return login != null && (c.OwnerId == Guid.Empty || c.OwnerId == login.Id);
		}

		/// <summary>
		/// The product with the detail's values where the detail has them; a null detail (failed
		/// lookup) gives the basic product.
		/// </summary>
		public static Product GetMergedProduct(this Product basic, Product detail)
		{
			if (detail == null)
			{
				return basic;
			}
			return new Product
			{
				Id = basic.Id,
				Name = detail.Name ?? basic.Name,
				FaxNumber = detail.FaxNumber ?? basic.FaxNumber,
				OutboundCSID = detail.OutboundCSID ?? basic.OutboundCSID,
				OutboundANI = detail.OutboundANI ?? basic.OutboundANI,
				ProductType = basic.ProductType
			};
		}
	}
}
