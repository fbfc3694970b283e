/*
 * The constructor copies the given contact's six fields into the controls, and the OK handler
 * writes the control values back into that same object through Fill, so the caller's reference
 * holds the edits once the dialog closes with OK. Fill is the one place that sets all six fields,
 * used both to apply the form and to undo it.
 */
using System;
using System.Windows.Forms;
using SELVILOR.SDK.Models;

namespace SELVILOR.Printer
{
    /// <summary>
    /// Creates or edits one contact. The fields are written into the given contact (the cached one
    /// when editing) and saved through ContactManager; a failed save puts the old values back.
    /// </summary>
    public partial class frmContactDetails : Form
    {
        private Contact _contact;

        public frmContactDetails(ViewMode mode, Contact contact)
        {
            InitializeComponent();
            _contact = contact;
            Text = mode == ViewMode.Create ? "New Contact" : "Edit Contact";
            lblErr.Visible = false;

            // The combo holds the enum values themselves, so SelectedItem can be cast straight
            // back to ContactVisibility, and the items must exist before the contact's type is
            // selected below.
            foreach (ContactVisibility v in Enum.GetValues(typeof(ContactVisibility))) cboType.Items.Add(v);
            txtCompany.Text = contact.CompanyName;
            txtFirstName.Text = contact.FirstName;
            txtLastName.Text = contact.LastName;
            txtFax.Text = contact.FaxNumber;
            txtEmail.Text = contact.Email;
            cboType.SelectedItem = contact.Type;
        }

        private void Fill(string company, string firstName, string lastName, string faxNumber, string email, ContactVisibility type)
        {
            _contact.CompanyName = company;
            _contact.FirstName = firstName;
            _contact.LastName = lastName;
            _contact.FaxNumber = faxNumber;
            _contact.Email = email;
            _contact.Type = type;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            var c = _contact;
            // The snapshot must come before Fill, because c and _contact are the same object and
            // Fill overwrites it.
            string company = c.CompanyName, firstName = c.FirstName, lastName = c.LastName, faxNumber = c.FaxNumber, email = c.Email;
            var type = c.Type;
            Fill(txtCompany.Text, txtFirstName.Text, txtLastName.Text, txtFax.Text, txtEmail.Text, (ContactVisibility)cboType.SelectedItem);

            lblErr.Visible = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                // Only a true result closes the dialog and returns early; a false result and an
                // exception both fall through to restore the snapshot and show the error label.
                if (AppState.ContactManager.SaveContact(c))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                lblErr.Text = "The contact could not be saved.";
            }
            catch (Exception ex)
            {
                lblErr.Text = "The contact could not be saved: " + ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            Fill(company, firstName, lastName, faxNumber, email, type);
            lblErr.Visible = true;
        }
    }
}
