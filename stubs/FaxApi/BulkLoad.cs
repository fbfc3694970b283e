// Stand-in for the fax service's Profile_* and Security_* methods that SELVILOR.SDK.Mgt.BulkLoader calls through
// ProfileInterfaceRaw and SecurityInterfaceRaw: the account's product ids and products, login ids and logins, cover pages.
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public List<FaxCoverPageItem> CoverPages { get; set; }
	}

	partial class Service
	{
		object Profile_GetProductIdList(Request r)
		{
			SignIn(r);
			return St.Products.Select(p => p.Id).ToList();
		}

		/// <summary>The products of the posted Ids; all of them when none are posted.</summary>
		object Profile_GetProductList(Request r)
		{
			SignIn(r);
			List<string> ids = r.List("Ids");
			return St.Products.Where(p => ids.Count == 0 || ids.Contains(p.Id.ToString())).ToList();
		}

		object Profile_GetCoverPages(Request r)
		{
			SignIn(r);
			return St.CoverPages;
		}

		object Security_GetLoginIdList(Request r)
		{
			SignIn(r);
			return St.Logins.Select(l => l.Info.Id).ToList();
		}

		/// <summary>The logins of the posted Ids (all when none are posted) without their passwords, and without their ACLs
		/// when SuppressAcls is posted.</summary>
		object Security_GetLogins(Request r)
		{
			SignIn(r);
			List<string> ids = r.List("Ids");
			bool suppressAcls = r.List<NameValueItem>("MethodParams").Any(p => p.Name == "SuppressAcls" && bool.Parse(p.Value));
			return St.Logins.Where(l => ids.Count == 0 || ids.Contains(l.Info.Id.ToString())).Select(l => new LoginInfoItem
				{ Id = l.Info.Id, UserName = l.Info.UserName, NameId = l.Info.NameId, AclList = suppressAcls ? null : l.Info.AclList }).ToList();
		}
	}
}
