// Stand-in for the fax service's Contact_* methods that SELVILOR.SDK.Mgt.Internal.ContactInterfaceRaw calls: paged
// searches over the contacts a login sees (the same ones Fax_GetContactList answers), and saving and deleting the
// login's own contacts in St.Contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class Service
	{
		object Contact_GetContactList_ForAdmin_PagedSearch(Request r) => Search(Contacts(SignIn(r), null), MethodParams(r));

		object Contact_GetContactList_PagedSearch(Request r) => Search(Contacts(SignIn(r), r.Guid("ProductId")), MethodParams(r));

		/// <summary>
		/// The contacts of the filtered visibilities (comma separated; all when none is posted) whose names, email or id
		/// contain the search string, as page `page` (from 1) of `count` items.
		/// </summary>
		static Page<ContactItem> Search(List<ContactItem> contacts, Dictionary<string, string> p)
		{
			int page = int.Parse(p["page"]), count = int.Parse(p["count"]);
			p.TryGetValue("searchString", out string text);
			List<ContactVisibility> types = p.TryGetValue("filters", out string filters)
				? filters.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(Parse<ContactVisibility>).ToList() : null;
			List<ContactItem> found = contacts.Where(c => (types == null || types.Contains(c.Type)) && (text == null
				|| new[] { c.FirstName, c.LastName, c.CompanyName, c.Email, c.Id.ToString() }.Any(s => s != null && s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))).ToList();
			return new Page<ContactItem> { PageNumber = page, ItemsPerPage = count, TotalItems = found.Count, Items = found.Skip((page - 1) * count).Take(count).ToList() };
		}

		/// <summary>The posted contact's stored record; null for a new one (an unknown id). Another login's is refused.</summary>
		StoredContact OwnContact(Login login, ContactItem item)
		{
			StoredContact stored = St.Contacts.FirstOrDefault(s => s.Contact.Id == item.Id);
			if (stored != null && stored.Contact.OwnerId != login.Info.Id)
				throw new Fail("The contact belongs to another login.");
			return stored;
		}

		/// <summary>
		/// Adds a new contact (owned by the login, with a new id when it has none) or changes one of the login's own. A
		/// Public contact is seen by the logins of its product: the posted one, else the one it was stored under.
		/// </summary>
		object Contact_SaveContact(Request r)
		{
			Login login = SignIn(r);
			var item = JsonConvert.DeserializeObject<ContactItem>(r["CrmContact"] ?? throw new Fail("No contact was sent."));
			StoredContact stored = OwnContact(login, item);
			Guid? productId = r.Guid("ProductId") ?? stored?.ProductId;
			if (item.Type == ContactVisibility.Public && productId == null)
				throw new Fail("A public contact needs a product.");
			if (stored == null)
			{
				stored = new StoredContact();
				St.Contacts.Add(stored);
				item.Id = item.Id == Guid.Empty ? Guid.NewGuid() : item.Id;
			}
			item.OwnerId = login.Info.Id;
			stored.ProductId = productId;
			stored.Contact = item;
			return true;
		}

		object Contact_DeleteContact(Request r)
		{
			var item = JsonConvert.DeserializeObject<ContactItem>(r["CrmContact"] ?? throw new Fail("No contact was sent."));
			St.Contacts.Remove(OwnContact(SignIn(r), item) ?? throw new Fail("Unknown contact: " + item.Id));
			return true;
		}
	}
}
