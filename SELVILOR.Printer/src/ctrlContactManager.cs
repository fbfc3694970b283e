/*
 * Hosts a contact picker: a checkbox list of contacts that the user ticks to build a recipient
 * list, with add, edit and delete tools in Advanced mode. Init settles the view mode from the
 * login state, builds the columns and the type filter combo, applies the mode to panels, buttons
 * and column widths, and then loads rows through UpdateOlvData. Rows come from
 * AppState.ContactManager for the chosen ContactFilter, and the search box narrows them further
 * with a text filter. OK copies the checked contacts into SelectedContacts and closes the parent
 * form with OK; Cancel empties that list and closes it with Cancel.
 */
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;

namespace SELVILOR.Printer
{
    public partial class ctrlContactManager : UserControl
    {
        /// <summary>
        /// Starts as None, so the manager panel stays hidden until Init picks a mode.
        /// </summary>
        private ViewMode _viewMode = ViewMode.None;
        public ViewMode ViewMode
        {
            get { return _viewMode; }
            // Raises OnViewModeChange on every assignment, even when the value does not change, so
            // one Init call can raise it up to three times.
            set
            {
                _viewMode = value;
                if (OnViewModeChange != null) OnViewModeChange(this, new EventArgs());
            }
        }

        public event EventHandler OnViewModeChange;

        /// <summary>
        /// Filled only when the user confirms OK and replaced with an empty list on Cancel, so
        /// callers should read it after the parent form closes.
        /// </summary>
        public List<Contact> SelectedContacts = new List<Contact>();
        private bool _initRun = false;
        /// <summary>
        /// Set while PopulateTypeFilterCombo fills the combo, so that choosing its default item
        /// does not trigger a reload.
        /// </summary>
        private bool cboFilterType_SuspendEvent = false;
        
        public ctrlContactManager()
        {
            InitializeComponent();
            olv.Focus();
        }

        /// <summary>
        /// The requested mode can only be lowered here: an API failure or a missing login gives
        /// None, and an authenticated user without CanCreateContact who asked for Advanced gets
        /// Simple.
        /// </summary>
        public void Init(ViewMode mode = ViewMode.Advanced)
        {
            ViewMode = mode;

            if (AppState.AppAuth.ApiFailed) ViewMode = ViewMode.None;

            if (!AppState.AppAuth.IsAuthenticated) ViewMode = ViewMode.None;

            if (AppState.AppAuth.IsAuthenticated && !AppState.AppAuth.CurrentUser.CanCreateContact() && (ViewMode == ViewMode.Advanced)) ViewMode = ViewMode.Simple;

            // InitOlvColumns clears the existing columns first, so running it again rebuilds them
            // instead of adding duplicates.
            if (!_initRun) InitOlvColumns();
            if (!_initRun) PopulateTypeFilterCombo();
            SetupViewMode();
            
            // In None mode no data is loaded, and the status bar is left as it was.
            if (ViewMode.NotIn(ViewMode.Advanced, ViewMode.Simple)) return;
            UpdateOlvData();
            Set_StatusBar($"Viewing {olv.GetItemCount()} contacts.");
        }

        /// <summary>
        /// Clears the rows first, then reloads them for the current type filter and sorts ascending
        /// on the column that was selected before the reload.
        /// </summary>
        public void UpdateOlvData()
        {
            olv.ClearObjects();
            // On the first load this is the company column, which InitOlvColumns selects at its
            // end.
            var oldSortColumn = olv.SelectedColumn;

            var data = AppState.ContactManager.GetContactsBy(SelectedContactFilter);

            olv.SetObjects(data);

            olv.PrimarySortColumn = oldSortColumn;
            olv.PrimarySortOrder = SortOrder.Ascending;
            olv.IsSearchOnSortColumn = true;
            olv.Sort();
        }

        #region olv Setup 

        /// <summary>
        /// Each Tag holds the column's full width, so that SetupViewMode can restore Advanced
        /// widths after Simple mode has set some of them to zero.
        /// </summary>
        private void InitOlvColumns()
        {
            olv.AllColumns.Clear();
            olv.Columns.Clear();
            olv.ClearObjects();
            

            olv.TintSortColumn = true;
            olv.UseCustomSelectionColors = true;
            olv.HighlightBackgroundColor = AppState.PrireNiaRed;
            olv.HighlightForegroundColor = System.Drawing.Color.White;

            // Col: CompanyName 
            var colCompany = new OLVColumn()
            {
                Name = "colCompany",
                Text = "Company Name",
            };
            colCompany.Sortable = true;
            colCompany.Width = 190;
            colCompany.Tag = 190;
            colCompany.Searchable = true;
            colCompany.UseFiltering = true;
            olv.AllColumns.Add(colCompany);
            olv.Columns.Add(colCompany);
            // Fills the "Company Name" column from FullName() with no argument, while the Name
            // column below passes false.
            colCompany.AspectGetter = delegate (object obj) { return ((Contact)obj).FullName(); };

            // Col: Name (First + Last) 
            var colName = new OLVColumn()
            {
                Name = "colName",
                Text = "Name",
            };
            colName.Sortable = true;
            colName.Width = 120;
            colName.Tag = 120;
            colName.Searchable = true;
            colName.UseFiltering = true;
            olv.AllColumns.Add(colName);
            olv.Columns.Add(colName);
            colName.AspectGetter = delegate (object obj) { return ((Contact)obj).FullName(false); };

            // Col: Fax 
            var colFax = new OLVColumn()
            {
                Name = "colFax",
                Text = "Fax",
            };
            colFax.Sortable = true;
            colFax.Width = 100;
            colFax.Tag = 100;
            colFax.Searchable = false;
            colFax.UseFiltering = false;
            olv.AllColumns.Add(colFax);
            olv.Columns.Add(colFax);
            colFax.AspectGetter = delegate (object obj) { return StringHelper.GetDisplayPhoneNumber(((Contact)obj).FaxNumber); };

            // Col: Email
            var colEmail = new OLVColumn()
            {
                Name = "colEmail",
                Text = "Email",
            };
            colEmail.Sortable = false;
            colEmail.Width = 150;
            colEmail.Tag = 150;
            colEmail.Searchable = false;
            colEmail.UseFiltering = false;
            olv.AllColumns.Add(colEmail);
            olv.Columns.Add(colEmail);
            colEmail.AspectGetter = delegate (object obj) { return ((Contact)obj).Email; };

            // Col: Type 
            var colType = new OLVColumn()
            {
                Name = "colType",
                Text = "Type",
            };
            colType.Sortable = true;
            colType.Width = 50;
            colType.Tag = 50;
            colType.Hideable = true;
            colType.Searchable = false;
            colType.UseFiltering = false;
            olv.AllColumns.Add(colType);
            olv.Columns.Add(colType);
            colType.AspectGetter = delegate (object obj) { return ((Contact)obj).Type; };

            // Col: Owner  
            var colOwner = new OLVColumn()
            {
                Name = "colOwner",
                Text = "Owner",
            };
            colOwner.Sortable = false;
            colOwner.Width = 130;
            colOwner.Tag = 130;
            colOwner.Hideable = true;
            colOwner.Searchable = false;
            colOwner.UseFiltering = false;
            olv.AllColumns.Add(colOwner);
            olv.Columns.Add(colOwner);
            // Contacts with no owner show an empty cell rather than failing on a null owner.
            colOwner.AspectGetter = delegate (object obj) { return ((Contact)obj).ContactOwner() == null ? "" : ((Contact)obj).ContactOwner().Name; };

            olv.SelectedColumn = (OLVColumn)olv.Columns["colCompany"];
        }
        
        /// <summary>
        /// Both panels are docked to fill the control, so their Visible flags decide which of the
        /// two is seen.
        /// </summary>
        private void SetupViewMode()
        {
            if (ViewMode == ViewMode.None)
            {
                pnlMgr.Visible = false;
                pnlNoMgr.Visible = true;
                // When more than one cause applies, the message is picked in this order: API
                // failure first, then missing login, then missing permission.
                if (AppState.AppAuth.ApiFailed) 
                {
                    lblReason.Text = "The API is not available at this time.";
                }
                else if (!AppState.AppAuth.IsAuthenticated)
                {
                    lblReason.Text = "User is not Autheniticated.";
                }
                else if(!AppState.AppAuth.CurrentUser.CanCreateContact())
                {
                    lblReason.Text = "User does not have permission to edit contacts.";
                }
                else
                {
                    lblReason.Text = $"Contact Manager is not available.";
                }
            }
            else
            {
                pnlMgr.Visible = true;
                pnlNoMgr.Visible = false;
            }

            pnlNoMgr.Dock = DockStyle.Fill;
            pnlMgr.Dock = DockStyle.Fill;

            // Check to allow simple view due to basic user rights
            if (ViewMode != ViewMode.None && !AppState.AppAuth.CurrentUser.CanCreateContact())
            {
                cmdChangeViewMode.Visible = false;
                ViewMode = ViewMode.Simple;
            }
            

            // None has no case here, so column widths and tool buttons keep their last state
            // behind the hidden panel.
            switch (ViewMode)
            {
                case ViewMode.Advanced:
                    cmdChangeViewMode.Text = "Simple...";

                    // Brings back every column width from its Tag. For example, colType returns to
                    // 50 after Simple mode had set it to 0.
                    olv.Columns.OfType<OLVColumn>().ToList()
                        .ForEach(i => i.Width = (int)i.Tag);

                    // Show the type filter
                    filterPanel.Visible = true;

                    cmdAddContact.Visible = true;
                    cmdEditContact.Visible = true;
                    cmdDeleteContact.Visible = true;
                    break;

                // Only the Type and Owner columns are hidden, by setting their width to zero; the
                // rows are not reloaded.
                case ViewMode.Simple:
                    cmdChangeViewMode.Text = "Advanced...";
                    ((OLVColumn)olv.Columns["colType"]).Width = 0;
                    ((OLVColumn)olv.Columns["colOwner"]).Width = 0;
                    
                    // Hide the type filter
                    filterPanel.Visible = false;

                    cmdAddContact.Visible = false;
                    cmdEditContact.Visible = false;
                    cmdDeleteContact.Visible = false;
                    break;
            }

        }

        #endregion

        #region Class Methods

        public void Set_StatusBar(string status)
        {
            AppState.FormInstance_Set_StatusBar(FormName.ContactMgr, status);
        }

        private ContactFilter SelectedContactFilter
        {
            get
            {
                // Reads the combo's selected item, which PopulateTypeFilterCombo sets to All at
                // index 0.
                return (ContactFilter)cboFilterType.SelectedItem;
            }
        }

        private void PopulateTypeFilterCombo()
        {
            cboFilterType_SuspendEvent = true;
            cboFilterType.Items.Clear();
            cboFilterType.Items.Add(ContactFilter.All);
            cboFilterType.Items.Add(ContactFilter.Global);
            cboFilterType.Items.Add(ContactFilter.Public);
            cboFilterType.Items.Add(ContactFilter.Private);
            cboFilterType.SelectedIndex = 0;
            cboFilterType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFilterType_SuspendEvent = false;
        }

        #endregion

        #region Events 

        private void cmdAddContact_Click(object sender, EventArgs e)
        {
            // The new, empty Contact is handed to the details form, and the list reloads only when
            // that form returns OK.
            var f = new frmContactDetails(ViewMode.Create, new Contact());
            DialogResult dr = f.ShowDialog();
            if (dr == DialogResult.OK)
            {
                UpdateOlvData();
            }
            f.Dispose();
        }

        private void cmdEditContact_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click is ignored. The context menu relies on this too,
            // because it calls this handler.
            if (olv.SelectedObject == null) return;

            frmContactDetails f = null;
            try
            {
                // Any exception from the form is logged and swallowed. The form is disposed in
                // finally, and f may still be null there if its constructor threw.
                f = new frmContactDetails(ViewMode.Edit, (Contact)olv.SelectedObject);
                DialogResult dr = f.ShowDialog();
                if (dr == DialogResult.OK) UpdateOlvData();
            }
            catch (Exception ex)
            {
                AppState.Debug_WriteLine("Exception in cmdEditContact_Click(): " + ex.Message);
            }
            finally
            {
                f?.Dispose();
            }
        }

        private void cmdDeleteContact_Click(object sender, EventArgs e)
        {
            if (olv.SelectedObject == null) return;

            // The second button, No, is the default, so pressing Enter does not delete.
            DialogResult result = MessageBox.Show(this, "Ok to Delete (1) Contact?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                Contact c = ((Contact)olv.SelectedObject);
                try
                {
                    // The list reloads only when DeleteContact returns true. Errors are written to
                    // the debug log and the list is left as it was.
                    if (AppState.ContactManager.DeleteContact(c))
                    {
                        UpdateOlvData();
                    }
                }
                catch (Exception ex)
                {
                    AppState.Debug_WriteLine($"Error Ocurred while deleting contact. { ex.Message}");
                }
            }

        }

        private void cmdClearRecipients_Click(object sender, EventArgs e)
        {
            olv.UncheckAll();
        }

        private void cmdSetRecipients_Click(object sender, EventArgs e)
        {
            // The count shown is the number of checked rows, which may differ from the single
            // highlighted row.
            var result = MessageBox.Show(this, $"Ok to Add ({olv.CheckedObjects.Count}) Contact(s) to the recipient list?", "Confirm Recipients", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if(result == DialogResult.Yes)

            {
                SelectedContacts = olv.CheckedObjects.OfType<Contact>().ToList();
                ((WFForm)ParentForm).Form_Close(DialogResult.OK);
            }
        }

        private void cboFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFilterType_SuspendEvent) return;

            // The type filter picks the rows loaded; the search box's ModelFilter applies on top.
            UpdateOlvData();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // A new empty list replaces any earlier selection, so a caller that reads after Cancel
            // gets no contacts.
            SelectedContacts = new List<Contact>();
            ((WFForm)ParentForm).Form_Close(DialogResult.Cancel);
        }

        private void olv_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            if (olv.SelectedObject == null) return;
            // The menu opens only in Advanced mode with a row selected, matching the Edit and
            // Delete buttons that are shown only in that mode.
            if (ViewMode != ViewMode.Advanced) return;

            // Items are rebuilt on every right-click, so their text always matches the strings
            // compared in ctx_ItemClicked.
            ctx.Items.Clear();
            ctx.Items.Add("Edit...");
            ctx.Items.Add("Delete");

            ctx.Show((Control)sender, e.Location);
        }

        private void ctx_ItemClicked(object sender, ToolStripItemClickedEventArgs evtArgs)
        {
            ctx.Close();
            Contact selectedContact = null;
            if (olv.SelectedObject is Contact)
            {
                selectedContact = (Contact)olv.SelectedObject; 
            }

            if (selectedContact == null) return;

            // Items are matched by their lowercased text, so renaming "Edit..." or "Delete" in
            // olv_CellRightClick means changing these cases as well.
            switch (evtArgs.ClickedItem.Text.ToLower())
            {
                case "edit...":
                    cmdEditContact_Click(sender, new EventArgs());

                    break;

                case "delete":
                    cmdDeleteContact_Click(sender, new EventArgs());
                    break;

                default: break;
            }
        }

        private void cmdSelectAll_Click(object sender, EventArgs e)
        {
            olv.CheckAll();
            // Checking rows in bulk is followed by a direct call to refresh the count. The handler
            // ignores both of its arguments, so passing null is fine here.
            olv_ItemChecked(null, null);
        }

        private void cmdUnselectAll_Click(object sender, EventArgs e)
        {
            olv.UncheckAll();
            olv_ItemChecked(null, null);
        }

        private void olv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // With 12 rows and 3 of them checked, this shows "Viewing 12 contacts. 3 selected."
            Set_StatusBar($"Viewing {olv.GetItemCount()} contacts. {olv.CheckedItems.Count} selected.");
        }

        /// <summary>
        /// Switches only between Advanced and Simple; in None mode the click does nothing. The data
        /// is not reloaded, only the layout.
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

        private void ctrlSearchBox_TextChanged(object sender, EventArgs e)
        {
            // The filter is cleared before the new one is set, so the list refilters even when the
            // new filter would look the same. This text filter applies on top of the rows loaded
            // for the type filter.
            olv.ModelFilter = null;
            olv.ModelFilter = TextMatchFilter.Contains(olv, ctrlSearchBox.Text);
        }

        #endregion
    }
}
