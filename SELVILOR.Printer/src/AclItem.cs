/*
 * Wraps a LoginACL entry together with the login and product it applies to, and exposes the
 * entry's role level, inheritance flag and a readable access text for display. The wrapped entry
 * is fixed at construction and can only be read afterwards through GetAcl.
 */
using System;

//SDK
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;


namespace SELVILOR.Printer
{
	public class AclItem
	{
		public enum AspectType { User, Product }

		public AspectType Aspect { get; set; }

		public LoginInfo Login;
		public Product Product;
		/// <summary>
		/// Each instance gets a fresh Guid, so two items built from the same entry still differ.
		/// </summary>
		public Guid LocalId = Guid.NewGuid();

		private LoginACL _acl;


		public AclItem(LoginInfo login, LoginACL acl, Product target, AspectType aspect = AspectType.Product)
		{
			Aspect = aspect;

			Login = login;
			_acl = acl;
			Product = target;
		}


		public string AccessDescription
		{
			get
			{
				var desc = UserRoleLevel.ToDisplayName();
				if (IsInherited)
				{
					desc += " (Inherited - Read Only)";
				}
				return desc;
			}
		}


		public UserRoleLevel UserRoleLevel
		{
			get
			{
				return _acl.UserRoleLevel;
			}
		}


		public bool IsInherited
		{
			get
			{
				return _acl.Inherited;
			}
		}


		public AccountInfo InheritedSource
		{
			get
			{
				if (AppState.ProfileManager.Account.AccountId == _acl.SrcAclId)
				{
					return AppState.ProfileManager.Account;
				}
				else
				{
					return null;
				}
			}
		}


		public LoginACL GetAcl()
		{
			return _acl;
		}
	}
}
