/*
 * Drives the printer app's main window and settings forms against the service of FaxApiFixture,
 * checking the status text, the signed-in user and the saved login. Each test first saves a login,
 * then opens a form and acts on its controls by name. The asserts read the static AppState. A new
 * PrinterSupport is built from the fixture for each test and disposed after it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SELVILOR.Printer;
using SELVILOR.SDK.Fax;
using Tests.Support;
using Xunit;
using P = Tests.Support.PrinterSupport;

namespace Tests.Printer
{
	/// <summary>
	/// xUnit runs the classes of the FaxApi collection one at a time and hands them the same
	/// FaxApiFixture; these tests change static AppState and SDK settings.
	/// </summary>
	[Collection("FaxApi")]
	public class StartupTests : IDisposable
	{
		/// <summary>
		/// The main window shows this status once every startup check has passed; the tests wait
		/// for it before acting.
		/// </summary>
		const string Ok = "Status: OK.  User and Product selected.";
		readonly FaxApiFixture api;
		readonly PrinterSupport printer;

		public StartupTests(FaxApiFixture api)
		{
			this.api = api;
			printer = new PrinterSupport(api);
		}

		public void Dispose()
		{
			printer.Dispose();
		}

		// With a remembered login the main window runs the startup checks (ping, sign-in, product, login info, products).
		[Fact]
		public void SavedLogin_StartupChecksPass()
		{
			P.SaveLogin("alice", "alice-pass");
			var main = P.OpenMain();
			// The current status is the failure message, so a timeout shows the last status
			// reached.
			Assert.True(P.Pump(() => P.Status(main) == Ok), P.Status(main));
			Assert.Equal("alice", AppState.AppAuth.CurrentUser.UserName);
			// A product read that fails is made again at the next read.
			AppState.ProfileManager.FlushCache();
			string endpoint = AppState.APIEndpoint;
			// The real endpoint is kept so it can be restored; while the SDK points at loopback
			// port 1, the product read is expected to throw.
			ApiHelper.ResetEndpoint("http://127.0.0.1:1");
			Assert.ThrowsAny<Exception>(() => AppState.ProfileManager.Products);
			ApiHelper.ResetEndpoint(endpoint);
			// With the endpoint restored, the same read returns both products, so the failed read
			// was not cached.
			Assert.Equal(2, AppState.ProfileManager.Products.Count);
		}

		[Fact]
		public void WrongPassword_StatusSaysAuthenticationFailed()
		{
			P.SaveLogin("alice", "not-her-pass");
			var main = P.OpenMain();
			Assert.True(P.Pump(() => P.Status(main) == "Status: User Authentication failed. Check your settings."), P.Status(main));
			Assert.False(AppState.AppAuth.IsAuthenticated);
		}

		// Settings, advanced: a new endpoint is saved, applied to the SDK and the startup checks run against it.
		[Fact]
		public void EndpointSetting_PointsAtTheService()
		{
			P.SaveLogin("alice", "alice-pass");
			string endpoint = AppState.APIEndpoint;
			// The SDK starts at an unusable endpoint, so the sign-in that passes afterwards can
			// only use the endpoint saved through the form.
			ApiHelper.ResetEndpoint("http://127.0.0.1:1");
			var settings = new frmSettings();
			settings.Show();
			P.Get<TextBox>(settings, "txtEndpoint").Text = endpoint;
			P.Get<Button>(settings, "cmdSave").PerformClick();
			Assert.Equal(endpoint, AppState.AppSettings.APIEndpoint);
			Assert.Equal(api.RestUrlTemplate, FaxInterface.RestUrlTemplate);
			Assert.True(AppState.AppAuth.IsAuthenticated);
		}

		// Settings, Change Login: frmLogin signs the new login in and, with Remember Me, saves it.
		[Fact]
		public void ChangeLogin_ThroughSettings_IsRemembered()
		{
			P.SaveLogin("alice", "alice-pass");
			var main = P.OpenMain();
			Assert.True(P.Pump(() => P.Status(main) == Ok), P.Status(main));
			string shown = null;
			// Both handlers are registered before cmdSettings is clicked. The settings handler
			// clicks Change Login, and the login handler answers the frmLogin that this opens.
			P.OnDialog<frmLogin>(login =>
			{
				P.Get<TextBox>(login, "txtUserName").Text = "bob";
				P.Get<TextBox>(login, "txtPass").Text = "bob-pass";
				P.Get<CheckBox>(login, "chkRememberMe").Checked = true;
				P.Get<Button>(login, "cmdLogin").PerformClick();
			});
			P.OnDialog<frmSettings>(settings =>
			{
				P.Get<Button>(settings, "cmdChangeLogin").PerformClick();
				// The user label is read before Save is clicked, so it shows what Change Login
				// set.
				shown = P.Get<Label>(settings, "lblUser").Text;
				P.Get<Button>(settings, "cmdSave").PerformClick();
			});
			P.Get<Button>(main, "cmdSettings").PerformClick();
			Assert.Equal("bob", shown);
			Assert.Equal("bob", AppState.AppAuth.CurrentUser.UserName);
			Assert.Equal(Ok, P.Status(main));
			Assert.Equal("bob", AppState.AppSettings.User);
			Assert.Equal("bob-pass", AppState.AppSettings.Pass);
		}

		[Fact]
		public void DebugOn_LogWindowShowsStartupSteps()
		{
			// Debug is turned on before the main window opens, and exactly one frmDebug must then
			// be open, as Single requires.
			AppState.Debug = true;
			P.SaveLogin("alice", "alice-pass");
			var main = P.OpenMain();
			var log = P.Get<TextBox>(Application.OpenForms.OfType<frmDebug>().Single(), "txtLog");
			Assert.True(P.Pump(() => P.Status(main) == Ok && log.Text.Contains("...alice is authenticated...")), log.Text);
			Assert.Contains("AppAuth.StartupChecks() started...", log.Text);
			Assert.Contains("...API is ok...", log.Text);
		}
	}
}
