/*
 * Drives the contact manager windows through their named controls against a fresh fax API fixture
 * per test, covering listing, view modes, filtering, login changes, add, edit and delete, picking
 * fax recipients and the state with no sign-in. The constructor builds the fixture and a
 * PrinterSupport over it and empties the shared contact cache, and Dispose tears both down. Rows
 * are found through the Contact held in each item's Tag, so tests match rows by first name rather
 * than by position. Every dialog handler (OnDialog, Answer, OnDetails) is registered before the
 * click that opens the dialog, because the handler has to be waiting when that click shows it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using SELVILOR.Printer;
using SELVILOR.Printer.Controls;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;
using P = Tests.Support.PrinterSupport;

namespace Tests.Printer
{
	/// <summary>Runs alone: each test starts a stand-in of its own, since these jobs add and delete contacts.</summary>
	[CollectionDefinition("FaxApiContactManager", DisableParallelization = true)]
	public class FaxApiContactManagerCollection
	{
	}

	/// <summary>The contact manager (frmContactManager hosting ctrlContactManager) against the stand-in's seeded contacts.</summary>
	[Collection("FaxApiContactManager")]
	public class ContactManagerTests : IDisposable
	{
		/// <summary>
		/// Built per test instance, and xUnit makes a new instance for each test, so every test
		/// starts from the fixture's seeded contacts and sees no changes made by another test.
		/// </summary>
		readonly FaxApiFixture api = new FaxApiFixture();
		readonly PrinterSupport printer;

		public ContactManagerTests()
		{
			// Wraps this test's fixture; it is disposed before the fixture in Dispose.
			printer = new PrinterSupport(api);
			// AppState is static and outlives a test, so without this flush the list could show
			// contacts cached from an earlier test's fixture.
			AppState.ContactManager.FlushCache();
		}

		public void Dispose()
		{
			// Reverse order of creation: the printer support goes before the fixture it was built
			// on.
			printer.Dispose();
			api.Dispose();
		}

		static ctrlContactManager Open(ViewMode mode)
		{
			// The form is shown so that its hosted control, named "ctrl", loads and fills its list
			// before the test reads it.
			var form = new frmContactManager(mode);
			form.Show();
			return P.Get<ctrlContactManager>(form, "ctrl");
		}

		static ObjectListView Olv(ctrlContactManager c) => P.Get<ObjectListView>(c, "olv");

		/// <summary>
		/// Single throws when no row or more than one row has that first name, so the names a test
		/// adds must be unique in the list.
		/// </summary>
		static ListViewItem Row(ctrlContactManager c, string firstName) => Olv(c).Items.Cast<ListViewItem>().Single(i => ((Contact)i.Tag).FirstName == firstName);

		/// <summary>
		/// Sorted by name, so the assertions hold whatever order or sort column the list uses.
		/// </summary>
		static string[] Rows(ctrlContactManager c) => Olv(c).Items.Cast<ListViewItem>().Select(i => ((Contact)i.Tag).FirstName).OrderBy(n => n).ToArray();

		/// <summary>Answers the next message box with the button of that text.</summary>
		static void Answer(string button) =>
			P.OnDialog<Form>(box => box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick(), "MessageBoxForm");

		/// <summary>Right-clicks the contact's row and picks the item of that text from the menu it opens.</summary>
		static void Menu(ctrlContactManager c, string firstName, string item)
		{
			// The right-click selects the row and opens the "ctx" menu for it; the menu item is
			// then matched by its exact text.
			P.RightClick(Olv(c), Row(c, firstName).Index);
			P.Click(P.Get<ContextMenuStrip>(c, "ctx").Items.Cast<ToolStripItem>().Single(i => i.Text == item));
		}

		/// <summary>Fills the details dialog when it opens and presses OK; it stays open when the save is refused.</summary>
		static void OnDetails(Action<frmContactDetails> fill)
		{
			P.OnDialog<frmContactDetails>(d =>
			{
				fill(d);
				P.Get<Button>(d, "cmdOK").PerformClick();
				// A refused save leaves the dialog open, and closing it here lets the click that
				// opened it return.
				if (d.Visible) d.Close();
			});
		}

		static void Add(ctrlContactManager c, string firstName)
		{
			OnDetails(d =>
			{
				P.Get<TextBox>(d, "txtFirstName").Text = firstName;
				P.Get<TextBox>(d, "txtFax").Text = "+15550100199";
				// New contacts are saved as Private, which lets the signed-in login edit and
				// delete them later in the test.
				P.Get<ComboBox>(d, "cboType").SelectedItem = ContactVisibility.Private;
			});
			// OnDetails above is already waiting for the details dialog this click opens.
			P.Get<Button>(c, "cmdAddContact").PerformClick();
		}

		// Advanced for a login that may create contacts; one whose rights are all inherited is held to Simple.
		[Fact]
		public void List_SimpleAndAdvancedViews()
		{
			Assert.True(P.SignIn("alice", "alice-pass"));
			var advanced = Open(ViewMode.Advanced);
			// The seed gives this login four visible contacts, sorted here by name.
			Assert.Equal(new[] { "Carol", "Head", "Sales", "Support" }, Rows(advanced));
			Assert.Equal(ViewMode.Advanced, advanced.ViewMode);
			Assert.True(P.Get<Button>(advanced, "cmdAddContact").Visible);

			// With every access entry marked inherited, a request for Advanced falls back to
			// Simple: the four rows stay, but the add and view-mode buttons are hidden.
			AppState.AppAuth.CurrentUser.AclList.ForEach(a => a.Inherited = true);
			var simple = Open(ViewMode.Advanced);
			Assert.Equal(ViewMode.Simple, simple.ViewMode);
			Assert.Equal(4, Olv(simple).GetItemCount());
			Assert.False(P.Get<Button>(simple, "cmdAddContact").Visible);
			Assert.False(P.Get<Button>(simple, "cmdChangeViewMode").Visible);
		}

		// A sign-in through frmLogin drops the contacts fetched for the former login.
		[Fact]
		public void LoginChange_ListsTheNewLoginsContacts()
		{
			Assert.True(P.SignIn("alice", "alice-pass"));
			Assert.Contains("Carol", Rows(Open(ViewMode.Advanced)));
			// Signing in through frmLogin is what drops the contacts cached for the first login,
			// so the next Open lists only the new login's three contacts.
			var login = new frmLogin();
			login.Show();
			P.Get<TextBox>(login, "txtUserName").Text = "bob";
			P.Get<TextBox>(login, "txtPass").Text = "bob-pass";
			P.Get<Button>(login, "cmdLogin").PerformClick();
			Assert.Equal(new[] { "Dave", "Head", "Sales" }, Rows(Open(ViewMode.Advanced)));
			// A login created now, with the caches dropped, is listed once.
			SecurityInterface.RestUrlTemplate = api.RestUrlTemplate;
			// A GUID suffix gives a user name no earlier run or seed has used.
			var created = AppState.SecurityManager.CreateLogin(new LoginInfo { UserName = "bob-" + Guid.NewGuid().ToString("N"), PassWord = "p-1234567" });
			Assert.True(created.Success, created.ErrorString);
			// Single checks that the new login appears exactly once in the refreshed list of
			// logins.
			Assert.Single(AppState.SecurityManager.Logins, l => l.Id == created.Result.Id);
		}

		// The search box and the visibility filter narrow the list together.
		[Fact]
		public void SearchAndVisibilityFilter()
		{
			Assert.True(P.SignIn("alice", "alice-pass"));
			var c = Open(ViewMode.Advanced);
			var search = P.Get<ctrlSearchBox>(c, "ctrlSearchBox");
			var filter = P.Get<ComboBox>(c, "cboFilterType");
			// Trace: "desk" keeps Sales and Support; Private with that text keeps none; Private
			// alone keeps Carol; Global keeps Head; All brings back the four.
			search.Text = "desk";
			Assert.Equal(new[] { "Sales", "Support" }, Rows(c));
			filter.SelectedItem = ContactFilter.Private;
			Assert.Empty(Rows(c));
			search.Text = "";
			Assert.Equal(new[] { "Carol" }, Rows(c));
			filter.SelectedItem = ContactFilter.Global;
			Assert.Equal(new[] { "Head" }, Rows(c));
			filter.SelectedItem = ContactFilter.All;
			Assert.Equal(4, Olv(c).GetItemCount());
		}

		// Add (twice: each new contact gets its own id), edit and delete from the menu; bob's contact is refused.
		[Fact]
		public void AddEditDelete_OwnContactsOnly()
		{
			Assert.True(P.SignIn("alice", "alice-pass"));
			var c = Open(ViewMode.Advanced);
			Add(c, "Erin");
			Add(c, "Frank");
			// Two adds give six rows, which shows the second add did not replace the first.
			Assert.Equal(new[] { "Carol", "Erin", "Frank", "Head", "Sales", "Support" }, Rows(c));

			// The handler waits for the details dialog opened by the Edit menu item below.
			OnDetails(d => P.Get<TextBox>(d, "txtEmail").Text = "erin@example.test");
			Menu(c, "Erin", "Edit...");
			Assert.Contains("erin@example.test", Row(c, "Erin").SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
			// Confirms the delete prompt before the Delete item raises it.
			Answer("Yes");
			Menu(c, "Frank", "Delete");
			// Read back from the service, so the test checks what was stored and not only what the
			// list shows.
			var stored = ContactInterface.GetContactList("alice", "alice-pass").Result;
			Assert.Equal("erin@example.test", stored.Single(x => x.FirstName == "Erin").Email);
			Assert.DoesNotContain(stored, x => x.FirstName == "Frank");

			string error = null;
			P.OnDialog<frmContactDetails>(d =>
			{
				P.Get<TextBox>(d, "txtEmail").Text = "mine@example.test";
				P.Get<Button>(d, "cmdOK").PerformClick();
				// The label's text is kept only when it is visible, so the assertion below checks
				// both that an error was shown and its text.
				error = P.Get<Label>(d, "lblErr").Visible ? P.Get<Label>(d, "lblErr").Text : null;
				d.Close();
			});
			// Sales belongs to the other login: the edit is refused and the delete leaves the row,
			// as the two assertions after it show.
			Menu(c, "Sales", "Edit...");
			Assert.Equal("The contact could not be saved.", error);
			Answer("Yes");
			Menu(c, "Sales", "Delete");
			Assert.Equal(new[] { "Carol", "Erin", "Head", "Sales", "Support" }, Rows(c));
			// The other login's copy keeps its stored email, so the refused edit changed nothing
			// on the service.
			Assert.Equal("sales@example.test", ContactInterface.GetContactList("bob", "bob-pass").Result.Single(x => x.FirstName == "Sales").Email);
		}

		// From frmFax: ticked contacts and OK become recipients; Cancel adds none.
		[Fact]
		public void TickedContacts_BecomeRecipients()
		{
			Assert.True(P.SignIn("alice", "alice-pass"));
			var fax = new frmFax();
			fax.Show();
			// Runs when cmdContacts opens the manager: it ticks two rows, answers the confirmation
			// with Yes and sets them as recipients.
			P.OnDialog<frmContactManager>(m =>
			{
				var c = P.Get<ctrlContactManager>(m, "ctrl");
				Row(c, "Carol").Checked = Row(c, "Head").Checked = true;
				Answer("Yes");
				P.Get<Button>(c, "cmdSetRecipients").PerformClick();
			});
			P.Get<Button>(fax, "cmdContacts").PerformClick();
			// Each recipient joins the contact's name with its fax number; the entries are sorted
			// before the comparison.
			Assert.Equal(new[] { "Carol Clark:+15550100104", "Head Office:+15550100101" }, fax.Recipients.Select(r => r.Name + ":" + r.Fax).OrderBy(r => r));

			P.OnDialog<frmContactManager>(m =>
			{
				var c = P.Get<ctrlContactManager>(m, "ctrl");
				Row(c, "Support").Checked = true;
				P.Get<Button>(c, "cmdCancel").PerformClick();
			});
			P.Get<Button>(fax, "cmdContacts").PerformClick();
			// Cancel adds no recipient, and the two picked before stay on the fax.
			Assert.Equal(2, fax.Recipients.Count);
		}

		// frmContactManager2: the simple view hides Type and Owner and keeps the ticked contacts; the advanced view's menu edits.
		[Fact]
		public void ContactManager2_SimpleViewTicks_AdvancedMenuEdits()
		{
			Assert.True(P.SignIn("alice", "alice-pass"));
			var simple = new frmContactManager2();
			simple.Show();
			var olv = P.Get<ObjectListView>(simple, "olv");
			// The simple view has four columns, without Type and Owner; the advanced view below
			// has six.
			Assert.Equal(new[] { "colCompany", "colName", "colFax", "colEmail" }, olv.Columns.Cast<ColumnHeader>().Select(c => c.Name));
			olv.Items.Cast<ListViewItem>().Single(i => ((Contact)i.Tag).FirstName == "Carol").Checked = true;
			Answer("Yes");
			P.Get<Button>(simple, "cmdSetRecipients").PerformClick();
			// SelectedContacts holds just the one ticked contact once the recipients are set.
			Assert.Equal("Carol", Assert.Single(simple.SelectedContacts).FirstName);

			var advanced = new frmContactManager2(ViewMode.Advanced);
			advanced.Show();
			olv = P.Get<ObjectListView>(advanced, "olv");
			Assert.Equal(6, olv.Columns.Count);
			OnDetails(d => P.Get<TextBox>(d, "txtEmail").Text = "carol.clark@example.test");
			P.RightClick(olv, olv.Items.Cast<ListViewItem>().Single(i => ((Contact)i.Tag).FirstName == "Carol").Index);
			P.Click(P.Get<ContextMenuStrip>(advanced, "ctx").Items.Cast<ToolStripItem>().Single(i => i.Text == "Edit..."));
			Assert.Contains(olv.Items.Cast<ListViewItem>(), i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == "carol.clark@example.test"));
			Assert.Equal("carol.clark@example.test", ContactInterface.GetContactList("alice", "alice-pass").Result.Single(x => x.FirstName == "Carol").Email);
		}

		[Fact]
		public void NoLogin_ShowsTheReasonPanel()
		{
			// With no sign-in the requested Simple mode becomes None, the reason panel replaces
			// the manager panel and the list is empty.
			var c = Open(ViewMode.Simple);
			Assert.Equal(ViewMode.None, c.ViewMode);
			Assert.True(P.Get<Panel>(c, "pnlNoMgr").Visible);
			Assert.False(P.Get<Panel>(c, "pnlMgr").Visible);
			Assert.Equal("User is not Autheniticated.", P.Get<Label>(c, "lblReason").Text);
			Assert.Equal(0, Olv(c).GetItemCount());
		}
	}
}
