// Stand-in for the fax service's Security_* methods that SELVILOR.SDK.Mgt.BulkLoader calls through SecurityInterfaceRaw:
// the account's login ids and logins.
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class Service
	{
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
