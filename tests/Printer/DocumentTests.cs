/*
 * Checks the main window's document list: printed documents arriving through the fax printer path,
 * documents added with Add Doc and converted by the service, refused and failed files, deleting,
 * saving as one TIFF and removing the temp folder at exit. The API fixture is shared through the
 * "FaxApi" collection, and each test gets its own PrinterSupport, disposed afterwards. Main saves
 * a login and waits until the startup status names both user and product; Printed makes a TIFF,
 * prints it and waits for the success status. P.Pump is used wherever a status or row only appears
 * after processing, and its failure message is the current status.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELVILOR.Printer;
using Tests.Support;
using Xunit;
using P = Tests.Support.PrinterSupport;

namespace Tests.Printer
{
	/// <summary>
	/// A collection fixture, so the service and its data are shared with the other classes in this
	/// collection.
	/// </summary>
	[Collection("FaxApi")]
	public class DocumentTests : IDisposable
	{
		readonly PrinterSupport printer;

		public DocumentTests(FaxApiFixture api)
		{
			printer = new PrinterSupport(api);
		}

		public void Dispose()
		{
			printer.Dispose();
		}

		// The main window, signed in as alice, with its startup checks done.
		static frmMain Main()
		{
			// The login is saved before the window opens so that its startup checks sign in with
			// it.
			P.SaveLogin("alice", "alice-pass");
			var main = P.OpenMain();
			Assert.True(P.Pump(() => P.Status(main) == "Status: OK.  User and Product selected."), P.Status(main));
			return main;
		}

		static ListView List(frmMain main)
		{
			return P.Get<ListView>(main, "olv");
		}

		/// <summary>Waits for the list to show those rows: Add Doc sets the status before it refreshes the list.</summary>
		static void RowsBecome(frmMain main, params string[] rows) =>
			Assert.True(P.Pump(() => P.Rows(List(main)).SequenceEqual(rows)), string.Join(", ", P.Rows(List(main))));

		string Printed(frmMain main, string name, int pages)
		{
			// Builds a TIFF with that many pages in this test's folder; the returned path lets
			// tests delete it or count its frames.
			string tiff = P.FaxTiff(Path.Combine(printer.Folder, name), pages);
			P.Print(tiff);
			Assert.True(P.Pump(() => P.Status(main) == "Status: Successfully processed " + name), P.Status(main));
			return tiff;
		}

		static int Frames(string tiff)
		{
			// Disposing the image releases its hold on the file, so later steps can delete the
			// file or folder.
			using (var image = Image.FromFile(tiff))
				return image.GetFrameCount(FrameDimension.Page);
		}

		// The fax printer's stand-in hands its spool INI to the running program, which lists the document and splits it.
		[Fact]
		public void PrintedDocument_IsListedReady_OneFaxTiffPerPage()
		{
			var main = Main();
			// The braces in the name show that such characters pass through to the listed row; two
			// pages give two single-frame files in the temp directory.
			Printed(main, "Scan {1} Report.tif", 2);
			Assert.Equal(new[] { "Scan {1} Report.tif|2|Ready" }, P.Rows(List(main)));
			var files = AppState.AppDocs.Documents.Single().Files;
			Assert.Equal(2, files.Count);
			Assert.All(files, f => Assert.Equal(AppState.TempDirectory, Path.GetDirectoryName(f)));
			Assert.All(files, f => Assert.Equal(1, Frames(f)));
		}

		[Fact]
		public void PrintedDocument_MissingFile_IsRefused()
		{
			var main = Main();
			string tiff = Printed(main, "Gone.tif", 1);
			File.Delete(tiff);
			// The INI for the deleted TIFF is sent again, and the error leaves the one document
			// from the first print.
			PipeClient.SendMessage(Path.ChangeExtension(tiff, ".ini"), false);
			Assert.True(P.Pump(() => P.Status(main) == "Status: Error processing printed document."), P.Status(main));
			Assert.Single(AppState.AppDocs.Documents);
		}

		// Add Doc: the file goes to ConvertToFaxDocument and comes back as fax pages (here without a resolution).
		[Fact]
		public void AddDoc_ConvertedByTheService_ComesBackAsPages()
		{
			var main = Main();
			string file = P.FaxTiff(Path.Combine(printer.Folder, "Letter.tif"), 2);
			P.ChooseFile(file);
			P.Get<Button>(main, "cmdAddDoc").PerformClick();
			Assert.True(P.Pump(() => P.Status(main) == "Status: Letter.tif processed Successfully."), P.Status(main));
			// Waits for the rows too, since the status is set before the list is refreshed.
			RowsBecome(main, "Letter.tif|2|Ready");
			Assert.Equal(2, AppState.AppDocs.Documents.Single().Files.Count);
		}

		[Fact]
		public void AddDoc_UnsupportedType_IsRefusedWithMessage()
		{
			var main = Main();
			string file = Path.Combine(printer.Folder, "data.xyz");
			File.WriteAllText(file, "x");
			string text = null;
			P.ChooseFile(file);
			// Keeps the box's second string, its text, and the empty document list shows nothing
			// was added.
			P.OnMessageBox(b => text = b[1]);
			P.Get<Button>(main, "cmdAddDoc").PerformClick();
			Assert.Equal("The selected file is not one of the supported Fax Document types.", text);
			Assert.Empty(AppState.AppDocs.Documents);
		}

		// A type the program sends but the service can't convert: the document stays listed as Failed, not sendable.
		[Fact]
		public void AddDoc_ConversionFails_DocumentMarkedFailed()
		{
			var main = Main();
			string file = Path.Combine(printer.Folder, "notes.txt");
			File.WriteAllText(file, "hello");
			P.ChooseFile(file);
			P.Get<Button>(main, "cmdAddDoc").PerformClick();
			Assert.True(P.Pump(() => P.Status(main) == "Status: notes.txt processed UnSuccessfully."), P.Status(main));
			// A failed conversion is listed with zero pages, and Start Fax stays disabled.
			RowsBecome(main, "notes.txt|0|Failed");
			Assert.False(P.Get<Button>(main, "cmdStartFax").Enabled);
		}

		[Fact]
		public void DeleteDocument_ByButtonAndByMenu()
		{
			var main = Main();
			Printed(main, "a.tif", 1);
			Printed(main, "b.tif", 1);
			// Deletes the first of the two documents by button and the second through the one-item
			// context menu.
			List(main).Items[0].Selected = true;
			P.Get<Button>(main, "cmdDeleteDoc").PerformClick();
			Assert.Equal(new[] { "b.tif|1|Ready" }, P.Rows(List(main)));
			P.RightClick(List(main), 0);
			var menu = P.Get<ContextMenuStrip>(main, "ctx");
			Assert.Equal(new[] { "Delete" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
			P.Click(menu.Items[0]);
			Assert.Empty(P.Rows(List(main)));
			Assert.Empty(AppState.AppDocs.Documents);
		}

		// With AllowSaveTiff the menu offers the save; the pages go into one TIFF.
		[Fact]
		public void SaveDocument_AllPagesInOneTiff()
		{
			// Set before the window opens, so the context menu has the save item at index 1.
			AppState.AllowSaveTiff = true;
			var main = Main();
			Printed(main, "Three.tif", 3);
			P.RightClick(List(main), 0);
			var save = P.Get<ContextMenuStrip>(main, "ctx").Items[1];
			Assert.Equal("Save File(s) As...", save.Text);
			string saved = Path.Combine(printer.Folder, "Saved.tiff");
			P.ChooseFile(saved);
			P.Click(save);
			// The menu is closed once the save item is clicked.
			Assert.False(save.Owner.Visible);
			Assert.Equal("Status: Document Saved.", P.Status(main));
			Assert.Equal(3, Frames(saved));
			// A folder that isn't there can't be written to.
			P.RightClick(List(main), 0);
			// A folder that does not exist makes the save fail and sets the failure status.
			P.ChooseFile(Path.Combine(printer.Folder, "missing", "Saved.tiff"));
			P.Click(P.Get<ContextMenuStrip>(main, "ctx").Items[1]);
			Assert.Equal("Status: Failed to Save document.", P.Status(main));
		}

		[Fact]
		public void DeleteFiles_TempFolderGoesAtExit()
		{
			// With DeleteFiles set, closing the main window removes the whole temp directory.
			AppState.DeleteFiles = true;
			var main = Main();
			Printed(main, "c.tif", 1);
			Assert.NotEmpty(Directory.GetFiles(AppState.TempDirectory));
			main.Close();
			Assert.False(Directory.Exists(AppState.TempDirectory));
		}
	}
}
