using System;
using System.Windows.Forms;

namespace SELVILOR.Printer
{
	/// <summary>
	/// The login in use (changed through frmLogin) and the advanced settings. A new endpoint or
	/// encoding is applied to the SDK and the startup checks run again.
	/// </summary>
	public partial class frmSettings : WFForm
	{
		public frmSettings()
		{
			InitializeComponent();

			ShowLogin();
			chkDebug.Checked = AppState.Debug;
			chkAllowSaveTiff.Checked = AppState.AllowSaveTiff;
			chkDeleteFiles.Checked = AppState.DeleteFiles;
			txtEndpoint.Text = AppState.APIEndpoint;
			txtEncoding.Text = AppState.APIEncoding;
		}

		private void ShowLogin()
		{
			lblUser.Text = AppState.AppAuth.IsAuthenticated ? AppState.AppAuth.User : "(Not Logged In)";
			lblProduct.Text = AppState.AppAuth.CurrentProduct?.Name ?? "(None)";
		}

		private void cmdChangeLogin_Click(object sender, EventArgs e)
		{
			// frmLogin runs the startup checks for the new login and saves it when asked to.
			using (var login = new frmLogin())
			{
				login.ShowDialog(this);
			}
			ShowLogin();
		}

		private void cmdSave_Click(object sender, EventArgs e)
		{
			var settings = AppState.AppSettings;
			settings.SaveAdvancedSettings(chkDebug.Checked, chkAllowSaveTiff.Checked, chkDeleteFiles.Checked, txtEndpoint.Text, txtEncoding.Text);

			// AppState copied the settings at start, so it takes the saved values over here.
			AppState.Debug = settings.Debug;
			AppState.AllowSaveTiff = settings.AllowSaveTiff;
			AppState.DeleteFiles = settings.DeleteFiles;
			AppState.Debug_StartForm(false);

			if (settings.APIEndpoint != AppState.APIEndpoint || settings.APIEncoding != AppState.APIEncoding)
			{
				Cursor = Cursors.WaitCursor;
				AppState.APIEncoding = settings.APIEncoding;
				ApiHelper.ResetEndpoint(settings.APIEndpoint);
				AppState.AppAuth.StartupProcessing();
				Cursor = Cursors.Default;
			}

			Form_Close(DialogResult.OK);
		}
	}
}
