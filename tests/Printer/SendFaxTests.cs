using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using SELVILOR.Printer;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;
using static Tests.Support.PrinterSupport;

namespace Tests.Printer
{
	/// <summary>
	/// The Send Fax dialog (frmFax) over a printed two-page document, in-process under Xvfb against the stand-in.
	/// </summary>
	[Collection("FaxApi")]
	public class SendFaxTests : IDisposable
	{
		static readonly Guid Line = new Guid("b1000000-0000-4000-8000-000000000001"), F2E = new Guid("b1000000-0000-4000-8000-000000000002");
		readonly PrinterSupport printer;
		Exception failure;

		public SendFaxTests(FaxApiFixture api)
		{
			printer = new PrinterSupport(api);
			FaxManagementInterface.RestUrlTemplate = api.RestUrlTemplate;
		}

		public void Dispose()
		{
			PipeServer.DestroyServer();
			printer.Dispose();
		}

		/// <summary>
		/// Prints "Page 1" and "Page 2" as the fax printer hands them over (a G4 TIFF from ghostscript and a spool INI whose
		/// path comes through the pipe server), saves the login and opens the main window; answers it once the document is ready.
		/// </summary>
		static frmMain Printed(string user, string pass)
		{
			string dir = Path.Combine(Path.GetTempPath(), "sendfaxtests"), tif = Path.Combine(dir, "quote.tif"), ini = Path.Combine(dir, "quote.ini");
			Directory.CreateDirectory(dir);
			File.WriteAllText(tif + ".ps", "/Helvetica findfont 60 scalefont setfont 1 1 2 { 100 500 moveto (Page ) show 2 string cvs show showpage } for");
			Process.Start(new ProcessStartInfo("gs", "-q -dNOPAUSE -dBATCH -dSAFER -sDEVICE=tiffg4 -r204x196 -sOutputFile=" + tif + " " + tif + ".ps") { UseShellExecute = false }).WaitForExit();
			File.WriteAllText(ini, "[Document]\nName=Microsoft Word - Quote.docx\nPages=2\n[TIFF]\nCount=1\nFile0=" + tif + "\n");
			SaveLogin(user, pass);
			// A new server: the main windows that other tests left may still listen to the old one.
			PipeServer.DestroyServer();
			PipeServer.Instance.AddMessage(ini);
			frmMain main = OpenMain();
			Assert.True(Pump(() => Get<Button>(main, "cmdStartFax").Enabled && AppState.AppAuth.CurrentProduct != null));
			return main;
		}

		static frmFax OpenFax()
		{
			var fax = new frmFax();
			fax.Show();
			return fax;
		}

		static void Add(frmFax fax, string number, string name)
		{
			Get<TextBox>(fax, "txtFax").Text = number;
			Get<TextBox>(fax, "txtName").Text = name;
			Get<Button>(fax, "cmdAddRecipient").PerformClick();
		}

		static string[] Rows(frmFax fax) =>
			Get<ObjectListView>(fax, "olv").Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[1].Text).ToArray();

		/// <summary>Raises a control's event as the user's mouse would.</summary>
		static void Raise(Control c, string on, EventArgs e) =>
			c.GetType().GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });

		/// <summary>As OnDialog, but a failure closes the dialog and is kept in <see cref="failure"/>, so the test goes on.</summary>
		void Within<T>(Action<T> act) where T : Form
		{
			OnDialog<T>(f => { try { act(f); } catch (Exception e) { failure = e; f.Close(); } });
		}

		[Fact]
		public void Pages_ListedInPreview_SelectedOneShownInViewer()
		{
			Printed("alice", "alice-pass");
			frmFax fax = OpenFax();
			var preview = Get<ctrlPreviewPanel>(fax, "ctrlPreview");
			Assert.Equal(AppState.AppDocs.Pages.Select(p => p.PagePath), preview.Files);
			Assert.Equal(2, preview.Files.Count);

			var lv = Get<ListView>(preview, "lv");
			lv.Items[1].Selected = true;
			Assert.Equal("Selected: Quote.docx (Page 2)", Get<ToolStripStatusLabel>(fax, "sbStatus").Text);
			var viewer = Get<ctrlImageViewer>(fax, "ctrlImageViewer");
			using (var page = Image.FromFile(preview.Files[1]))
				Assert.Equal(page.Size, viewer.Image.Size);

			// A double-click opens the viewer beside the list, its hide button folds it away.
			Raise(lv, "OnDoubleClick", EventArgs.Empty);
			Assert.True(Get<Panel>(fax, "pnlImageView").Visible);
			Get<ToolStripButton>(viewer, "btnHide").PerformClick();
			Assert.False(Get<Panel>(fax, "pnlImageView").Visible);
		}

		[Fact]
		public void Recipients_AddChecksTheNumber_DeleteRemovesOne()
		{
			Printed("alice", "alice-pass");
			frmFax fax = OpenFax();
			Add(fax, "212-155-1234", "Bad");
			Assert.Equal(StringHelper.CheckNpaNxxNumberStrict("212-155-1234").Exception.Message, Get<ToolStripStatusLabel>(fax, "sbStatus").Text);
			Assert.Equal("212-155-1234", Get<TextBox>(fax, "txtFax").Text);
			Assert.Empty(Rows(fax));
			Assert.False(Get<Button>(fax, "cmdSendFax").Enabled);

			Add(fax, "2125551234", "Sales");
			Add(fax, "646 555 9876", "");
			Assert.Equal(new[] { "+1 (212) 555-1234|Sales", "+1 (646) 555-9876|" }, Rows(fax));
			Assert.Equal("Total Pages: 2  Recipients: 2", Get<Label>(fax, "lblSendFaxInfo").Text);
			Assert.True(Get<Button>(fax, "cmdSendFax").Enabled);

			// Right-click the first row and choose Delete.
			RightClick(Get<ObjectListView>(fax, "olv"), 0);
			Click(Get<ContextMenuStrip>(fax, "ctx").Items.Cast<ToolStripItem>().Single(i => i.Text == "Delete"));
			Assert.Equal(new[] { "+1 (646) 555-9876|" }, Rows(fax));
			Assert.Equal("Total Pages: 2  Recipients: 1", Get<Label>(fax, "lblSendFaxInfo").Text);
		}

		[Fact]
		public void Product_ListsTheProducts_MarksTheDefault_ChangeReloads()
		{
			Printed("alice", "alice-pass");
			AppState.AppSettings.SaveUserSettings("alice", "alice-pass", F2E);
			frmFax fax = OpenFax();
			var combo = Get<ComboBox>(fax, "cboProduct");
			Assert.Equal(new[] { "<None>", "Fax Line", "Fax to Email (Default)" }, combo.Items.Cast<ListItem<Product>>().Select(i => i.DisplayText));
			Assert.Equal(Line, ((ListItem<Product>)combo.SelectedItem).Item.Id);
			combo.SelectedIndex = 2;
			Assert.Equal(F2E, AppState.AppAuth.CurrentProduct.Id);

			// Change: Settings, there the login changes to bob, and the dialog shows him.
			Within<frmSettings>(settings =>
			{
				Within<frmLogin>(login =>
				{
					Get<TextBox>(login, "txtUserName").Text = "bob";
					Get<TextBox>(login, "txtPass").Text = "bob-pass";
					Get<Button>(login, "cmdLogin").PerformClick();
				});
				Get<Button>(settings, "cmdChangeLogin").PerformClick();
				settings.Close();
			});
			Get<Button>(fax, "cmdChangeLogin").PerformClick();
			Assert.Null(failure);
			Assert.Equal("bob", Get<Label>(fax, "lblCurrentUser").Text);
			Assert.Equal(new[] { "<None>", "Fax to Email" }, combo.Items.Cast<ListItem<Product>>().Select(i => i.DisplayText));
		}

		[Fact]
		public void Send_EveryPageToEveryRecipient_ClosesWithOk_ClearsTheList()
		{
			// bob's sign-in takes the one product he has a right to.
			frmMain main = Printed("bob", "bob-pass");
			Assert.Equal(F2E, AppState.AppAuth.CurrentProduct.Id);
			string[] box = null;
			Within<frmFax>(fax =>
			{
				Add(fax, "2125551234", "Sales");
				Add(fax, "6465559876", "Office");
				OnMessageBox(b => box = b);
				Get<Button>(fax, "cmdSendFax").PerformClick();
			});
			Get<Button>(main, "cmdStartFax").PerformClick();
			Assert.Null(failure);
			Assert.Equal(new[] { "Fax Sent", "Fax Sent Successfully" }, box);
			Assert.Empty(AppState.AppDocs.Documents);
			Assert.Equal(0, Get<ObjectListView>(main, "olv").GetItemCount());

			FaxDesc sent = FaxManagementInterface.GetFaxesByStatus("bob", "bob-pass", F2E, ApplicationName.Printer, ApplicationState.None,
				Direction.Outbound, count: 1, onlyFaxesWithAvailableFile: true).Result.Single();
			Assert.Equal("+1 (212) 555-1234, +1 (646) 555-9876", sent.FaxNumber);
			Assert.Equal(2, sent.PageCount);
		}

		[Fact]
		public void Send_Refused_ShowsTheServicesError_StaysOpen_CancelCloses()
		{
			frmMain main = Printed("alice", "alice-pass");
			frmFax fax = OpenFax();
			Add(fax, "2125551234", "");
			// The service can't read the first page: it was spoiled after printing.
			File.WriteAllText(AppState.AppDocs.Pages[0].PagePath, "not an image");
			string[] box = null;
			OnMessageBox(b => box = b);
			Get<Button>(fax, "cmdSendFax").PerformClick();
			Assert.True(Pump(() => Get<ToolStripStatusLabel>(fax, "sbStatus").Text == "Status: Fax Failed"));
			Assert.Equal(new[] { "Fax Failed", "Fax Sent Failed: The image could not be read." }, box);
			Assert.True(fax.Visible);
			// A page that can't be read here fails the same way.
			File.Delete(AppState.AppDocs.Pages[1].PagePath);
			box = null;
			OnMessageBox(b => box = b);
			Get<Button>(fax, "cmdSendFax").PerformClick();
			Assert.True(Pump(() => box != null));
			Assert.Equal("Fax Failed", box[0]);

			Get<Button>(fax, "cmdCancel").PerformClick();
			Assert.Equal(DialogResult.Cancel, fax.DialogResult);
			Assert.False(fax.Visible);
			// With a page that can't be shown, the fax window can't open and the main window comes back.
			Get<Button>(main, "cmdStartFax").PerformClick();
			Assert.True(main.Visible);
		}
	}
}
