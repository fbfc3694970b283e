/*
 * Calls ContactInterface's search, save and delete directly against its own API fixture, in a
 * collection that does not run in parallel with others. The constructor points both FaxInterface
 * and ContactInterface at the fixture's URL template. A single test searches with paging, text and
 * visibility filters, adds and edits a Private contact, then checks that only its owner can delete
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>A stand-in of its own, since these jobs add and delete contacts.</summary>
	[CollectionDefinition("FaxApiContacts", DisableParallelization = true)]
	public class FaxApiContactsCollection : ICollectionFixture<FaxApiFixture>
	{
	}

	/// <summary>The SDK's contact admin calls through ContactInterface against the stand-in (seed: stubs/FaxApi/data.json).</summary>
	[Collection("FaxApiContacts")]
	public class ContactInterfaceTests
	{
		const string U = "alice", P = "alice-pass";
		static readonly Guid Line = new Guid("b1000000-0000-4000-8000-000000000001");

		public ContactInterfaceTests(FaxApiFixture fx)
		{
			// The URL templates are static, so each test instance sets them again.
			FaxInterface.RestUrlTemplate = ContactInterface.RestUrlTemplate = fx.RestUrlTemplate;
		}

		static string[] Names(ApiResult<Page<Contact>> page) => page.Result.Items.Select(c => c.FirstName).ToArray();

		[Fact]
		public void SearchSaveAndDelete()
		{
			// alice sees Head (Global), Support and Sales (Public, her products) and Carol (her Private).
			var second = ContactInterface.SearchContactList_ForAdmin(U, P, 2, 3);
			// Page 2 with page size 3 of four contacts holds one item, Carol.
			Assert.Equal(new[] { 4, 2 }, new[] { second.Result.TotalItems, second.Result.PageNumber });
			Assert.Equal(new[] { "Carol" }, Names(second));
			// The text "DESK" matches case-insensitively, and the Public filter keeps the two
			// desks.
			Assert.Equal(new[] { "Support", "Sales" }, Names(ContactInterface.SearchContactList_ForAdmin(U, P, searchString: "DESK", filters: new List<ContactVisibility> { ContactVisibility.Public })));
			Assert.Equal(new[] { "Support", "Carol" }, Names(ContactInterface.SearchContactList(U, P, Line, filters: new List<ContactVisibility> { ContactVisibility.Public, ContactVisibility.Private })));

			Assert.True(ContactInterface.SaveContact(U, P, new Contact { Type = ContactVisibility.Private, FirstName = "Erin", FaxNumber = "+15550100106" }).Result);
			// Search by text finds the saved contact and returns its Id, which the later update
			// and delete need.
			Contact erin = ContactInterface.SearchContactList(U, P, searchString: "erin").Result.Items.Single();
			erin.Email = "erin@example.test";
			Assert.True(ContactInterface.SaveContact(U, P, erin).Result);
			Assert.Equal(erin.Id, ContactInterface.SearchContactList_ForAdmin(U, P, searchString: "erin@").Result.Items.Single().Id);

			// Only the owner may delete: bob is refused alice's contact.
			var refused = ContactInterface.DeleteContact("bob", "bob-pass", erin);
			// The refusal comes back with a false result and a non-empty error string rather than
			// an exception.
			Assert.False(refused.Result);
			Assert.NotEmpty(refused.ErrorString);
			Assert.True(ContactInterface.DeleteContact(U, P, erin).Result);
			// The full list confirms the owner's delete went through.
			Assert.DoesNotContain("Erin", ContactInterface.GetAllContactList(U, P).Result.Select(c => c.FirstName));
		}
	}
}
