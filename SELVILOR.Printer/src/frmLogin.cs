using System;
using System.Windows.Forms;

namespace SELVILOR.Printer
{
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();

            // The error label stays hidden until a sign-in fails, and each attempt hides it again
            // first.
            lblErr.Visible = false;

            //fill in the field values if we have something already saved
            if (AppState.AppAuth.IsUsernameValid) txtUserName.Text = AppState.AppAuth.User;
            // Fields are prefilled only from values AppAuth reports as valid, so an unset stored
            // value leaves the box blank.
            if (AppState.AppAuth.IsPasswordValid) txtPass.Text = AppState.AppAuth.Pass;

            chkRememberMe.Checked = AppState.AppAuth.IsUserRemembered;
        }

        /// <summary>
        /// Credentials are copied into AppAuth only after Authenticate returns true, so a failed
        /// attempt leaves the stored values unchanged.
        /// </summary>
        private void cmdLogin_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            lblErr.Visible = false;

            try
            {
                //put the entered creds in the app 
                //creds will be saved in memory even if remember 
                //me is false
                if (ApiHelper.Authenticate(txtUserName.Text, txtPass.Text))
                {
                    //only saving the creds if they logged in successfully
                    AppState.AppAuth.User = txtUserName.Text;
                    AppState.AppAuth.Pass = txtPass.Text;

                    //what was cached belongs to the former login
                    AppState.ContactManager.FlushCache();
                    AppState.ProfileManager.FlushCache();
                    AppState.SecurityManager.FlushCache();

                    //pull the user info and product data
                    AppState.AppAuth.StartupProcessing();

                    // Settings are persisted only when the box is ticked, and the product id is
                    // passed as Guid.Empty.
                    if (chkRememberMe.Checked)
                    {
                        AppState.AppSettings.SaveUserSettings(
                            AppState.AppAuth.User,
                            AppState.AppAuth.Pass,
                            prodId: Guid.Empty);
                    }

                    AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: User Authenticated.");

                    // The form closes only on success, so a failed sign-in stays open for another
                    // try.
                    Close();
                }
                else
                {
                    //bad username or password
                    lblErr.Visible = true;
                    lblErr.Text = "User Name or Password is incorrect.";
                }


            }
            catch (Exception ex)
            {
                lblErr.Visible = true;
                lblErr.Text = ex.Message;
            }
            finally
            {
                // This runs in finally so the wait cursor is reset whether the calls return or
                // throw.
                Cursor = Cursors.Default;
            }
        }

        private void cmdForgotPassword_Click(object sender, EventArgs e)
        {
            //opens browser to the forgot password part of PrireNia Home
            System.Diagnostics.Process.Start("https://home.faxportal.example/app/profile/showprec");
        }

        private void cmdSignUp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://home.faxportal.example");
        }

    }
}
