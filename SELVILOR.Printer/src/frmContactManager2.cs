/*
 * Contact picker dialog. It lists contacts from AppState.ContactManager in a checkbox
 * ObjectListView, lets the user check recipients, and on confirmation returns them through
 * SelectedContacts with DialogResult OK. The constructor must build the columns before
 * SetupViewMode, because Simple mode looks columns up by name. The view mode then decides which
 * columns and edit buttons appear. Add, Edit and Delete act on the single highlighted row and
 * reload the list through UpdateOlvData, which queries the manager with the current type filter.
 * Checkboxes, not row highlighting, decide the recipients.
 */
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELVILOR.SDK;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Mgt;


namespace SELVILOR.Printer
{
    public partial class frmContactManager2 : WFForm
    {
        /// <summary>
        /// Initial layout choice. The constructor overwrites it, and SetupViewMode forces Simple
        /// when the current user cannot create contacts.
        /// </summary>
        public ViewMode ViewMode = ViewMode.Simple;
       
        /// <summary>
        /// Result of the dialog for the caller: the checked contacts after OK, or a fresh empty
        /// list after Cancel.
        /// </summary>
        public List<Contact> SelectedContacts = new List<Contact>();

        List<ContactOwner> owners = new List<ContactOwner>();
        private List<Contact> contacts = new List<Contact>();
        private List<Contact> filteredContacts = new List<Contact>();
        /// <summary>
        /// Type filter used by UpdateOlvData when it queries the contact manager. The combo box's
        /// SelectedIndexChanged handler keeps it in step with the chosen item.
        /// </summary>
        private ContactFilter filterType = ContactFilter.All;
        private string searchString = "";
        private bool cboFilterType_SuspendEvent = false;

        /// <summary>
        /// The mode argument defaults to Simple. Whether Advanced actually takes effect is decided
        /// later by SetupViewMode.
        /// </summary>
        public frmContactManager2(ViewMode mode = ViewMode.Simple)
        {
            InitializeComponent();
            if (this.DesignMode)
            {
                // YOU CANNOT MODIFY UI elements when in design mode
                return;
            }
            
            // Columns must exist before SetupViewMode runs, since Simple mode finds "colType" and
            // "colOwner" by name.
            InitOlvColumns();

            // Setting the first item here raises SelectedIndexChanged, so filterType is set to All
            // before the first data load.
            PopulateTypeFilterCombo();
          

            this.ViewMode = mode;
            SetupViewMode();
            // Data is loaded after the columns and mode are fixed, so the item count reported next
            // reflects the loaded list.
            UpdateOlvData();
            AppState.FormInstance_Set_StatusBar(FormName.ContactMgr, $"Viewing { olv.GetItemCount() } contacts.");

        }

        /// <summary>
        /// Override through which the WFForm base shows status text. It writes the argument's
        /// string form into the only label on the status strip.
        /// </summary>
        protected override void Set_StatusBar_Priv(GenericArg status)
        {
            sbStatus.Text = status.AsString("Status: OK");
        }

        /// <summary>
        /// Reloads the whole list from the contact manager rather than patching single rows. Every
        /// successful add, edit or delete calls it, which also drops any checkmarks already set.
        /// </summary>
        public void UpdateOlvData()
        {

            olv.ClearObjects();
            var objects = AppState.ContactManager.GetContactsBy(filterType);
     
            olv.SetObjects(objects);

        }

        /// <summary>
        /// Resets the list and defines six columns in a fixed order. Each column goes into
        /// AllColumns, the master list that RebuildColumns reads, and into Columns, so it is both
        /// known and visible at start.
        /// </summary>
        private void InitOlvColumns()
        {
            this.olv.AllColumns.Clear();
            this.olv.Columns.Clear();
            this.olv.ClearObjects();
            olv.TintSortColumn = true;
            // Custom highlight colours apply only because UseCustomSelectionColors is switched on
            // first.
            olv.UseCustomSelectionColors = true;
            olv.HighlightBackgroundColor = AppState.PrireNiaRed;
            olv.HighlightForegroundColor = System.Drawing.Color.White;


            // The first three columns (company, name, fax) can be sorted. Email, type and owner
            // cannot.
            OLVColumn colCompanyName = new OLVColumn() { Name = "colCompany", Text = "Company Name", Width = 60 };
            colCompanyName.Sortable = true;
            olv.AllColumns.Add(colCompanyName);
            olv.Columns.Add(colCompanyName);
            colCompanyName.AspectGetter = delegate (object obj) { return ((Contact)obj).FullName(true); };

            OLVColumn colName = new OLVColumn() { Name = "colName", Text = "Name", Width = 60 };
            colName.Sortable = true;
            olv.AllColumns.Add(colName);
            olv.Columns.Add(colName);
            colName.AspectGetter = delegate (object obj) { return ((Contact)obj).FullName(false); };

            OLVColumn colFax = new OLVColumn() { Name = "colFax", Text = "Fax", Width = 60 };
            colFax.Sortable = true;
            olv.AllColumns.Add(colFax);
            olv.Columns.Add(colFax);
            colFax.AspectGetter = delegate (object obj) { return ((Contact)obj).FaxNumber; };

            OLVColumn colEmail = new OLVColumn() { Name = "colEmail", Text = "Email", Width = 60 };
            colEmail.Sortable = false;
            olv.AllColumns.Add(colEmail);
            olv.Columns.Add(colEmail);
            colEmail.AspectGetter = delegate (object obj) { return ((Contact)obj).Email; };

            OLVColumn colType = new OLVColumn() { Name = "colType", Text = "Type", Width = 60 };
            colType.Sortable = false;
            olv.AllColumns.Add(colType);
            olv.Columns.Add(colType);
            colType.AspectGetter = delegate (object obj) { return ((Contact)obj).Type; };

            OLVColumn colOwner = new OLVColumn() { Name = "colOwner", Text = "Owner", Width = 60 };
            colOwner.Sortable = false;
            olv.AllColumns.Add(colOwner);
            olv.Columns.Add(colOwner);
            // Calls ContactOwner() and shows an empty cell when it returns null, so contacts with
            // no owner still display.
            colOwner.AspectGetter = delegate (object obj) { return  ((Contact)obj).ContactOwner() == null ? "" : ((Contact)obj).ContactOwner().Name; };

        }


        /// <summary>
        /// Applies ViewMode to the UI. Advanced shows every column plus the filter panel and the
        /// Add, Edit and Delete buttons. Simple hides the type and owner columns and those
        /// controls. The toggle button's caption names the mode it will switch to.
        /// </summary>
        private void SetupViewMode()
        {
            // Users without create permission are locked into Simple, and the toggle button is
            // hidden so they cannot leave it.
            if (!AppState.AppAuth.CurrentUser.CanCreateContact())
            {
                this.cmdChangeViewMode.Visible = false;
                ViewMode = ViewMode.Simple;
            }
            switch(ViewMode)
            {
                case ViewMode.Advanced:
                    this.cmdChangeViewMode.Text = "Simple...";
                    this.olv.AllColumns.ForEach(i => i.IsVisible = true);
                    this.olv.RebuildColumns();
                    this.filterPanel.Visible = true;
                    this.cmdAddContact.Visible = true;
                    this.cmdEditContact.Visible = true;
                    this.cmdDeleteContact.Visible = true;
                    break;

                case ViewMode.Simple:
                    this.cmdChangeViewMode.Text = "Advanced...";
                    ((OLVColumn)olv.Columns["colType"]).IsVisible = false;
                    ((OLVColumn)olv.Columns["colOwner"]).IsVisible = false;
                    // Changing IsVisible has no effect on screen until RebuildColumns reconciles
                    // Columns with AllColumns.
                    this.olv.RebuildColumns();
                    this.filterPanel.Visible = false;
                    this.cmdAddContact.Visible = false;
                    this.cmdEditContact.Visible = false;
                    this.cmdDeleteContact.Visible = false;
                    break;
            }

        }

        /// <summary>
        /// Fills the search box's suggestion list with one formatted first and last name per entry
        /// in the contacts field. The new collection is assigned only at the end, so an exception
        /// leaves the previous suggestions in place.
        /// </summary>
        private void setupAutoCompleteCollection()
        {
            try
            {
                
   
                    var autoCompleteCollectionRetrieved = new AutoCompleteStringCollection();

                    foreach (Contact c in contacts)
                    {
                        autoCompleteCollectionRetrieved.Add(StringHelper.FormatPersonName(c.FirstName, c.LastName));
                    }
    


                    textBoxSearchField.AutoCompleteCustomSource = autoCompleteCollectionRetrieved;
                
            }
            catch (Exception exc)
            {


            }
        }

        private void PopulateTypeFilterCombo()
        {
            cboFilterType.Items.Clear();
            cboFilterType.Text = "";
            cboFilterType.Items.Add(ContactFilter.All);
            cboFilterType.Items.Add(ContactFilter.Global);
            cboFilterType.Items.Add(ContactFilter.Public);
            cboFilterType.Items.Add(ContactFilter.Private);
            // Index 0 is ContactFilter.All, matching the order in which the items were added
            // above.
            cboFilterType.SelectedIndex = 0;
        }


        private void cmdAddContact_Click(object sender, EventArgs e)
        {

            // Opens the details dialog in Create mode with a new, empty Contact. The list reloads
            // only when that dialog returns OK.
            var contactDetail = new frmContactDetails(ViewMode.Create, new SDK.Models.Contact());
            var dlgRes = contactDetail.ShowDialog();
            if (dlgRes == System.Windows.Forms.DialogResult.OK)
            {

                UpdateOlvData();

            }

            // A dialog shown with ShowDialog is not disposed when it closes, so it is released
            // here.
            contactDetail.Dispose();
        }

        private void cmdEditContact_Click(object sender, EventArgs e)
        {

            // Edit needs a highlighted row. MultiSelect is off, so SelectedObject holds at most
            // one contact.
            if (olv.SelectedObject == null) return;
            frmContactDetails contactDetail = null;
            try
            {
                contactDetail = new frmContactDetails(ViewMode.Edit, (Contact)olv.SelectedObject);
                var dlg = contactDetail.ShowDialog();
                if (dlg == System.Windows.Forms.DialogResult.OK)
                {
                    this.UpdateOlvData();
                }
            }
            catch (Exception exc)
            {
                AppState.Debug_WriteLine("Error Ocurred while editing contact. " + exc.Message);
            }
            finally
            {
                // The null-conditional covers the case where the constructor threw before
                // contactDetail was assigned.
                contactDetail?.Dispose();
            }
        }

        private void cmdDeleteContact_Click(object sender, EventArgs e)
        {

            if (olv.SelectedObject == null) return;
            // The second button (No) is the default, so pressing Enter does not delete.
            var dr = MessageBox.Show(this, "Ok to Delete (1) Contact?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {

                var selectedContact = (Contact)olv.SelectedObject;
                try
                {

                    // The list reloads only when DeleteContact reports success. Exceptions are
                    // only written to the debug log, and the dialog stays open.
                    if (AppState.ContactManager.DeleteContact(selectedContact))
                    {
                        this.UpdateOlvData();
                    }
                }
                catch (Exception exc)
                {

                    AppState.Debug_WriteLine("Error Ocurred while deleting contact. " + exc.Message);
                }

            }
        }


        private void cmdClearRecipients_Click(object sender, EventArgs e)
        {
            olv.UncheckAll();

        }

        private void cmdSetRecipients_Click(object sender, EventArgs e)
        {

            // Counts checked rows, not the highlighted row. For example, 3 checked rows produce
            // "Ok to Add (3) Contact(s)". No is the default button.
            var dr = MessageBox.Show(this, $"Ok to Add ({ olv.CheckedObjects.Count }) Contact(s) to the recipient list?", "Confirm Recipients", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {

                // OfType keeps only Contact objects from the checked set before they are copied
                // into the result list.
                SelectedContacts = olv.CheckedObjects.OfType<Contact>().ToList();
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();

            }

        }

        private void filterTableData(ContactFilter filter, string searchText)
        {
        }

        /// <summary>
        /// Pressing Return clears the active control, taking focus out of the search box.
        /// </summary>
        private void textBoxSearchField_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.ActiveControl = null;
            }
        }

        private void cmdClearSearchField_Click(object sender, EventArgs e)
        {
            textBoxSearchField.Text = "";
            searchString = "";
            filterTableData(filterType, searchString);

            this.ActiveControl = textBoxSearchField;

        }
        /// <summary>
        /// Each keystroke stores the text and passes it, together with the current type filter, to
        /// filterTableData.
        /// </summary>
        private void textBoxSearchField_TextChanged(object sender, EventArgs e)
        {
            searchString = textBoxSearchField.Text;
            filterTableData(filterType, searchString);

        }

        /// <summary>
        /// The handler does nothing while cboFilterType_SuspendEvent is set. Otherwise the selected
        /// enum item becomes the new filterType.
        /// </summary>
        private void cboFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFilterType_SuspendEvent) return;

            filterType = (ContactFilter)cboFilterType.SelectedItem;
            filterTableData(filterType, searchString);
        }

        /// <summary>
        /// Replaces SelectedContacts with an empty list, so a cancelled dialog never hands back
        /// earlier checks.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            SelectedContacts = new System.Collections.Generic.List<SELVILOR.SDK.Models.Contact>();
            Close();
        }

        /// <summary>
        /// The context menu is offered only in Advanced mode and only when a row is highlighted.
        /// </summary>
        private void olv_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            if (olv.SelectedObject != null && ViewMode == ViewMode.Advanced)
            {
                // Items are rebuilt on every right-click. Their captions must match the lowercase
                // cases in ctx_ItemClicked.
                ctx.Items.Clear();
                ctx.Items.Add("Edit...");
                ctx.Items.Add("Delete");
                ctx.Show((Control)sender, e.Location);
          
            }
        }


        /// <summary>
        /// Closes the menu and dispatches on the clicked caption, compared in lowercase. It reuses
        /// the Edit and Delete button handlers, which act on the highlighted row, so it returns
        /// early when no Contact is highlighted.
        /// </summary>
        private void ctx_ItemClicked(object sender, ToolStripItemClickedEventArgs evtArgs)
        {
            ctx.Close();
            Contact selectedContact = null;
            if (olv.SelectedObject is Contact)
            {
                selectedContact = (Contact)olv.SelectedObject;
            }
            if(selectedContact == null)
            {
                return;
            }


            switch (evtArgs.ClickedItem.Text.ToLower())
            {
                case "edit...":
                    cmdEditContact_Click(sender, new EventArgs());
                    break;
                case "delete":
                    cmdDeleteContact_Click(sender, new EventArgs());
                    break;
            }
        }

        /// <summary>
        /// Select All and Unselect All change the checkboxes that decide recipients, not the row
        /// highlight used by Edit and Delete.
        /// </summary>
        private void cmdSelectAll_Click(object sender, EventArgs e)
        {
            olv.CheckAll();
        }

        private void cmdUnselectAll_Click(object sender, EventArgs e)
        {
            olv.UncheckAll();
        }

        /// <summary>
        /// Raised once per item whose check state changes, so Select All refreshes the count
        /// repeatedly. It ends with the total, e.g. "5 Contact(s) selected."
        /// </summary>
        private void olv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            Set_StatusBar($"{ olv.CheckedItems.Count } Contact(s) selected.");
        }

        /// <summary>
        /// Flips between the two modes and reapplies the layout through SetupViewMode.
        /// </summary>
        private void cmdChangeViewMode_Click(object sender, EventArgs e)
        {
            if (ViewMode == ViewMode.Advanced)
            {
                ViewMode = ViewMode.Simple;
                SetupViewMode();
            }
            else if(ViewMode == ViewMode.Simple)
            {
                ViewMode = ViewMode.Advanced;
                SetupViewMode();
            }
           
        }
    }
}
