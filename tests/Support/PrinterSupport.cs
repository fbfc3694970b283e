using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELVILOR.Printer;
using SELVILOR.SDK.Common.Imaging;

namespace Tests.Support
{
	/// <summary>
	/// Runs the printer program's own classes in this process, under Xvfb, against the FaxApi stand-in. Create one per
	/// test (in the test class's constructor, with the collection's FaxApiFixture) and dispose it after: it points the
	/// program at the stand-in with debug, TIFF saving and file deletion off, no documents and no login. On Dispose it
	/// drops the dialog answers not used, closes the forms left open (and so stops the pipe server), puts back the saved
	/// settings (Properties.Settings, a user.config) and the program's temp folder, and deletes <see cref="Folder"/>.
	/// Forms are created, shown and pumped on the test's thread. Mono's own dialogs (file, message box) are reached
	/// through their private fields.
	/// </summary>
	public sealed class PrinterSupport : IDisposable
	{
		static readonly ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(AppState).Assembly
			.GetType("SELVILOR.Printer.Properties.Settings").GetProperty("Default").GetValue(null);

		static readonly List<System.Windows.Forms.Timer> waiting = new List<System.Windows.Forms.Timer>();

		readonly Dictionary<string, object> saved = new Dictionary<string, object>();

		/// <summary>A fresh folder for the test's files.</summary>
		public string Folder { get; } = Path.Combine(Path.GetTempPath(), "PrinterTest" + Guid.NewGuid().ToString("N"));

		public PrinterSupport(FaxApiFixture api)
		{
			Directory.CreateDirectory(Folder);
			foreach (SettingsProperty p in settings.Properties)
				saved[p.Name] = settings[p.Name];
			AppState.APIEncoding = "json";
			ApiHelper.ResetEndpoint(api.RestUrlTemplate.Substring(0, api.RestUrlTemplate.IndexOf("/REST/")));
			AppState.Debug = AppState.AllowSaveTiff = AppState.DeleteFiles = false;
			AppState.AppDocs.Clear();
			AppState.AppAuth = new AppAuth();
		}

		/// <summary>Saves the login as remembered and takes it up as the program does at start (AppState's constructor).</summary>
		public static void SaveLogin(string user, string pass)
		{
			AppState.AppSettings.SaveUserSettings(user, pass, Guid.Empty);
			AppState.AppAuth = new AppAuth { User = AppState.AppSettings.User, Pass = AppState.AppSettings.Pass, ProdId = AppState.AppSettings.ProdId };
		}

		/// <summary>Signs the login in (not remembered) through the program's startup checks; false when they fail.</summary>
		public static bool SignIn(string user, string pass)
		{
			AppState.AppAuth = new AppAuth { User = user, Pass = pass };
			return AppState.AppAuth.StartupProcessing();
		}

		/// <summary>Creates and shows the main window; its startup checks run on their own thread.</summary>
		public static frmMain OpenMain()
		{
			var main = new frmMain();
			main.Show();
			return main;
		}

		/// <summary>Pumps this thread's messages until the condition holds (true) or 20 s pass (false).</summary>
		public static bool Pump(Func<bool> until)
		{
			var end = DateTime.Now.AddSeconds(20);
			while (!until())
			{
				if (DateTime.Now > end) return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>A form's control (or other field, e.g. a ToolStripItem) by its name, declared on its type or a base.</summary>
		public static T Get<T>(object form, string name)
		{
			for (var type = form.GetType(); ; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (field != null) return (T)field.GetValue(form);
			}
		}

		/// <summary>The list's rows, each as its cells' texts joined with '|'.</summary>
		public static List<string> Rows(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))).ToList();
		}

		/// <summary>Right-clicks the row, as the mouse does (ObjectListView selects it and raises CellRightClick).</summary>
		public static void RightClick(ListView list, int row)
		{
			var at = list.Items[row].Bounds.Location;
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, at.X + 2, at.Y + 2, 0) });
		}

		public static string Status(frmMain main)
		{
			return Get<ToolStripStatusLabel>(main, "sbStatus").Text;
		}

		/// <summary>
		/// Acts once on the next open form of type T (and of the type name, if given), from a timer on this thread, so
		/// that it also runs while a modal dialog (ShowDialog) holds the thread. Set it up before the click that opens it.
		/// </summary>
		public static void OnDialog<T>(Action<T> act, string typeName = null) where T : Form
		{
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
				if (form == null) return;
				waiting.Remove(timer);
				timer.Dispose();
				act(form);
			};
			waiting.Add(timer);
			timer.Start();
		}

		/// <summary>Clicks the menu item as the mouse does, so that its menu raises ItemClicked (Mono's PerformClick doesn't).</summary>
		public static void Click(ToolStripItem item)
		{
			typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(item.Owner, new object[] { new ToolStripItemClickedEventArgs(item) });
		}

		/// <summary>Answers the next open or save file dialog with the path.</summary>
		public static void ChooseFile(string path)
		{
			OnDialog<Form>(f =>
			{
				var dialog = Get<FileDialog>(f, "owner");
				Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
				Get<Button>(dialog, "openSaveButton").PerformClick();
			}, "DialogForm");
		}

		/// <summary>Hands the next message box's caption and text to seen, then closes the box.</summary>
		public static void OnMessageBox(Action<string[]> seen)
		{
			OnDialog<Form>(f =>
			{
				seen(new[] { f.Text, Get<string>(f, "msgbox_text") });
				f.Close();
			}, "MessageBoxForm");
		}

		/// <summary>Writes a fax TIFF (204x196 dpi, G4) of the given number of pages, each with a bar in its own place.</summary>
		public static string FaxTiff(string path, int pages)
		{
			var images = new List<PageImage>();
			for (int i = 0; i < pages; i++)
			{
				var page = new Bitmap(1728, 2000);
				page.SetResolution(204, 196);
				using (var g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					g.FillRectangle(Brushes.Black, 100, 100 + 150 * i, 800, 100);
				}
				images.Add(new PageImage(page));
			}
			ImageUtility.SaveAsFaxTiff(images, path, FaxQuality.Fine, PaperSize.Auto);
			return path;
		}

		/// <summary>
		/// Prints the TIFF through the fax printer's stand-in (stubs/faxprinter/print.sh): it writes the spool INI beside
		/// the TIFF and starts the program, which hands the INI path to the main window open here (Main, PipeClient).
		/// </summary>
		public static void Print(string tiff)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string args = "\"" + Path.Combine(dir, "print.sh") + "\" \"" + tiff + "\" \"" + Path.Combine(dir, "SELVILOR.Printer.exe") + "\"";
			using (var sh = Process.Start(new ProcessStartInfo("sh", args) { UseShellExecute = false }))
			{
				// It only hands over; should it find no instance here, it would start one of its own.
				if (!sh.WaitForExit(30000)) sh.Kill();
			}
		}

		public void Dispose()
		{
			waiting.ForEach(t => t.Dispose());
			waiting.Clear();
			foreach (var form in Application.OpenForms.Cast<Form>().Reverse().ToList())
				form.Close();
			Directory.CreateDirectory(AppState.TempDirectory);
			Directory.Delete(Folder, true);
			foreach (var p in saved)
				settings[p.Key] = p.Value;
			settings.Save();
			AppState.Debug = AppState.AllowSaveTiff = AppState.DeleteFiles = false;
			AppState.AppDocs.Clear();
			AppState.AppAuth = new AppAuth();
		}
	}
}
