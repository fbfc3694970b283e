using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELVILOR.Printer;

namespace Tests.Support
{
	/// <summary>
	/// Runs the printer program's own classes in this process, under Xvfb, against the FaxApi stand-in. Create one per
	/// test (in the test class's constructor, with the collection's FaxApiFixture) and dispose it after: it points the
	/// program at the stand-in with debug, TIFF saving and file deletion off, no documents and no login, and on Dispose
	/// closes the forms left open and puts back the saved settings (Properties.Settings, a user.config) as they were.
	/// Forms are created, shown and pumped on the test's thread.
	/// </summary>
	public sealed class PrinterSupport : IDisposable
	{
		static readonly ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(AppState).Assembly
			.GetType("SELVILOR.Printer.Properties.Settings").GetProperty("Default").GetValue(null);

		readonly Dictionary<string, object> saved = new Dictionary<string, object>();

		public PrinterSupport(FaxApiFixture api)
		{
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

		/// <summary>A form's control (or other designer field, e.g. a ToolStripItem) by its name.</summary>
		public static T Get<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
		}

		public static string Status(frmMain main)
		{
			return Get<ToolStripStatusLabel>(main, "sbStatus").Text;
		}

		/// <summary>
		/// Acts once on the next open form of type T, from a timer on this thread, so that it also runs while a modal
		/// dialog (ShowDialog) holds the thread. Set it up before the click that opens the dialog.
		/// </summary>
		public static void OnDialog<T>(Action<T> act) where T : Form
		{
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				timer.Dispose();
				act(form);
			};
			timer.Start();
		}

		public void Dispose()
		{
			foreach (var form in Application.OpenForms.Cast<Form>().ToList())
				form.Dispose();
			foreach (var p in saved)
				settings[p.Key] = p.Value;
			settings.Save();
			AppState.Debug = AppState.AllowSaveTiff = AppState.DeleteFiles = false;
			AppState.AppDocs.Clear();
			AppState.AppAuth = new AppAuth();
		}
	}
}
