// Stand-in for the fax service's stored data: the account, its logins, products and contacts (seeded from data.json)
// and what requests add (sessions, sent faxes). Other method families add their data in a partial State of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public AccountItem Account { get; set; }
		public List<Login> Logins { get; set; }
		public List<F2EProductItem> Products { get; set; }
		public List<StoredContact> Contacts { get; set; }
		public readonly Dictionary<string, Login> Sessions = new Dictionary<string, Login>();
		public readonly List<FaxJob> Faxes = new List<FaxJob>();
	}

	/// <summary>A login of the account: its sign-in record (with password and ACLs), its user profile and API keys.</summary>
	class Login
	{
		public LoginInfoItem Info { get; set; }
		public UserItem User { get; set; }
		public List<ApiKeyInfoItem> ApiKeys { get; set; }

		public bool HasRight(Guid productId) => Info.AclList.Any(a => a.ACLType == ACLType.Product && a.EntityId == productId);
	}

	/// <summary>
	/// A contact and where it is seen: Global ones by every login, Public ones by the logins with a right to its
	/// product, Private ones by their owner only.
	/// </summary>
	class StoredContact
	{
		public Guid? ProductId { get; set; }
		public ContactItem Contact { get; set; }
	}

	/// <summary>A fax sent through Fax_SendFax.</summary>
	class FaxJob
	{
		public Guid Id, ProductId, LoginId;
		public List<string> Numbers, Names;
		public List<FilePart> Files;
		public int PageCount;
		public DateTime CreatedUtc;
		public Direction Direction;
		public string State, Csid, Ani, FaxQuality, JobName, Header, BillingCode, FeedbackEmail;
	}
}
