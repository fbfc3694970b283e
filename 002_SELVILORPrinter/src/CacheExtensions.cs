using System.Linq;

using SELVILOR.SDK.Models;


namespace SELVILOR.Printer
{
	/// <summary>
	/// Model lookups that need the app's caches (logins, products).
	/// </summary>
	public static class CacheExtensions
	{
		/// <summary>
		/// The login that owns the contact, or null when it is not among the logins this user sees.
		/// </summary>
		public static ContactOwner ContactOwner(this Contact c)
		{
			var me = AppState.AppAuth.CurrentUser;
			var owner = me != null && me.Id == c.OwnerId ? me : AppState.SecurityManager.Logins?.FirstOrDefault(i => i.Id == c.OwnerId);
			if (owner == null)
			{
				return null;
			}
			return new ContactOwner() { OwnerId = c.OwnerId, ContactId = c.Id, Name = owner.UserName, Type = c.Type };
		}

		/// <summary>
		/// The product a product ACL names, from the account's products; null for other ACLs or an
		/// unknown product.
		/// </summary>
		public static Product GetProduct(this LoginACL acl)
		{
			return acl.ACLType == ACLType.Product ? AppState.ProfileManager.GetProduct(acl.EntityId) : null;
		}
	}
}
