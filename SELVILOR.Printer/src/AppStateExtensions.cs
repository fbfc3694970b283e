using SELVILOR.SDK.Models;


namespace SELVILOR.Printer
{
	/// <summary>
	/// Model lookups that need the app's state (signed-in login, product cache).
	/// </summary>
	public static class AppStateExtensions
	{
		/// <summary>
		/// The signed-in login when it owns the contact; null for any other owner (the app does not
		/// load other logins: SecurityInterface is not pointed at the endpoint).
		/// </summary>
		public static ContactOwner ContactOwner(this Contact c)
		{
			var me = AppState.AppAuth.CurrentUser;
			if (me == null || me.Id != c.OwnerId)
			{
				return null;
			}
			return new ContactOwner() { OwnerId = c.OwnerId, ContactId = c.Id, Name = me.UserName, Type = c.Type };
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
