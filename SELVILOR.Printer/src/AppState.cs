/*
 * Static holder for paths, colours, supported file extensions, the settings, auth, documents and
 * managers, and helpers that reach open forms by FormName. The static constructor creates a
 * temporary folder for this run, loads AppSettings, and copies the saved credentials and advanced
 * settings into AppAuth and the static properties, so they are filled before any other member is
 * used. The form helpers find the first open form of the matching type, do nothing when none is
 * open and swallow exceptions from the form call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

//SDK References
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;


namespace SELVILOR.Printer
{
	//Application-wide app-level state.
	//=================================
	public static class AppState
	{

		#region Local State

		//Assembly paths
		public static string StartupPath;
		public static string UserDocPath;
		public static string LastUserPath;
		public static string TempDirectory;

		public static Color PrireNiaRed = ColorTranslator.FromHtml("#E04040");
		public static Color PrireNiaGrey = ColorTranslator.FromHtml("#F5F5F5");
		public static Color PrimaryColor = ColorTranslator.FromHtml("#E04040");
		public static Color TextBoxBorderColor = Color.FromArgb(255, 220, 220, 220);
		public static string FaxQuality = "Fine";
		/// <summary>
		/// Entries are lowercase and include the leading dot.
		/// </summary>
		public static string[] SupportedFileExtentions = new string[] { ".jpeg", ".jpg", ".png", ".gif", ".tiff", ".tif", ".bmp", ".pdf", ".ps", ".eps", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".pub", ".rtf", ".txt", ".html" };

		public static string APIEncoding { get; set; } = "";

		public static string APIEndpoint { get; set; } = "";

		public static bool AllowSaveTiff { get; set; } = false;

		public static bool DeleteFiles { get; set; } = false;

		public static bool Debug { get; set; } = false;

		#endregion


		#region More Accessable State

		/// <summary>
		/// Set in the static constructor from the saved settings; AppAuth.Logout later replaces it.
		/// </summary>
		public static AppAuth AppAuth { get; set; } = null;

		public static AppSettings AppSettings { get; private set; } = null;

		public static AppDocs AppDocs { get; set; } = new AppDocs();

		public static ContactManager ContactManager { get; set; } = new ContactManager();

		public static SecurityManager SecurityManager { get; set; } = new SecurityManager();

		public static ProfileManager ProfileManager { get; set; } = new ProfileManager();

		#endregion


		static AppState()
		{
			//Get the Startup path of the app...
			StartupPath = Application.StartupPath;
			UserDocPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			LastUserPath = UserDocPath;

			//Create a temp path to copy/convert the fax files
			TempDirectory = Path.Combine(Path.GetTempPath(), "PrireNia" + StringHelper.GenerateRandomString(8, GenerationStyle.AlphaNumeric));
			// The folder name ends in eight random alphanumeric characters, so each run normally
			// gets its own folder under the system temp path.
			if (!Directory.Exists(TempDirectory))
			{
				Directory.CreateDirectory(TempDirectory);
			}

			//Init Settings
			AppSettings = new AppSettings();

			//Init Auth
			AppAuth = new AppAuth();
			// AppSettings must exist before these reads; missing or unreadable values arrive as
			// "None" or Guid.Empty.
			AppAuth.User = AppSettings.User;
			AppAuth.Pass = AppSettings.Pass;
			AppAuth.ProdId = AppSettings.ProdId;

			//Advanced Settings
			APIEncoding = AppSettings.APIEncoding;
			APIEndpoint = AppSettings.APIEndpoint;
			Debug = AppSettings.Debug;
			AllowSaveTiff = AppSettings.AllowSaveTiff;
			DeleteFiles = AppSettings.DeleteFiles;
		}

		public static string RestUrlTemplate
		{
			// Recomputed on each read; with APIEncoding "json" the result ends in
			// "/REST/{0}/json", where {0} is a composite-format placeholder.
			get { return APIEndpoint + "/REST/{0}/" + APIEncoding; }
		}




		#region Cross-Form Helper Functions

		//System-wide Functions
		public static void Debug_StartForm(bool destroyexisting = true)
		{
			// With Debug off no debug window is opened; otherwise any existing one is closed first
			// by default and a new one is shown.
			if(!Debug)
			{
				return;
			}

			//Destroy first...
			if (destroyexisting)
			{
				FormInstance_Destroy(FormName.Debug);
			}

			//Now -- check first...
			try
			{
				if (FormInstance_Get(FormName.Debug) == null)
				{
					frmDebug dbg = new frmDebug();
					dbg.Show();
				}
			}
			catch { }
		}

		public static void Debug_WriteLine(string message)
		{
			try
			{
				// Messages are dropped unless Debug is on and the debug window is open.
				if (Debug && FormInstance_Get(FormName.Debug) != null)
				{
					((frmDebug)FormInstance_Get(FormName.Debug)).WriteLine(message);
				}
			}
			catch { }
		}

		

		public static WFForm FormInstance_Get(FormName name)
		{
			try
			{
				// First throws when no form of the type is open, and the catch turns that into
				// null, as it does for an unknown name.
				switch (name)
				{
					case (FormName.ContactMgr):
						{
							return Application.OpenForms.OfType<frmContactManager>().First();
						}
					case (FormName.Fax):
						{
							return Application.OpenForms.OfType<frmFax>().First();
						}
					case (FormName.Main):
						{
							return Application.OpenForms.OfType<frmMain>().First();
						}
					case FormName.Debug:
						{
							return Application.OpenForms.OfType<frmDebug>().First();
						}
					case FormName.Settings:
						{
							return Application.OpenForms.OfType<frmSettings>().First();
						}
					default:
						{
							return null;
						}
				}
			}
			catch
			{
				return null;
			}
		}

		//Close Forms...
		public static void FormInstance_Destroy(FormName name)
		{
			// Closes with Cancel and then disposes, ignoring exceptions from each step, so a
			// failed close still disposes the form.
			WFForm c = FormInstance_Get(name);
			if (c != null)
			{
				try { c.Form_Close(DialogResult.Cancel); }
				catch { }

				try { c.Dispose(); }
				catch { }
			}
		}

		public static void FormInstance_Set_StatusBar(FormName name, string status)
		{
			WFForm c = FormInstance_Get(name);
			if(c != null)
			{
				try { c.Set_StatusBar(status); } catch { }
			}
		}

		public static void FormInstance_Set_Cursor(FormName name, Cursor cursor)
		{
			WFForm c = FormInstance_Get(name);
			if (c != null)
			{
				try { c.Set_Cursor(cursor); }
				catch { }
			}
		}

		public static void FormInstance_Form_Close(FormName name, DialogResult result)
		{
			WFForm c = FormInstance_Get(name);
			if (c != null)
			{
				try { c.Form_Close(result); }
				catch { }
			}
		}

		public static void FormInstance_Show_MessageBox(FormName name, MessageBoxDesc msg)
		{
			WFForm c = FormInstance_Get(name);
			if(c != null)
			{
				try { c.Show_MessageBox(msg); }
				catch { }
			}
		}
		#endregion

	}
}
