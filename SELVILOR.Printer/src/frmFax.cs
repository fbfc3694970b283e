/*
 * A Windows Forms dialog that collects fax recipients, a job name and a header, previews the
 * document pages held in AppState.AppDocs, and sends everything through ApiHelper.SendFax on a
 * background task. The constructor builds the controls, takes the pages from the shared app state,
 * fills the preview and collapses the page viewer. It then runs InitView for the login, product
 * and button state, and builds and binds the recipient list. The Add button, the contacts dialog
 * and the context-menu delete all change Recipients, and each is followed by Update_Olv and
 * UpdateSendFaxLabel. Sending is only possible with at least one recipient and a logged-in user,
 * and the dialog result becomes OK only after a successful send.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;

using BrightIdeasSoftware;

namespace SELVILOR.Printer
{
    /// <summary>
    /// Status text, cursor, message boxes, background tasks and closing all go through members
    /// inherited from WFForm, such as Set_StatusBar, Set_Cursor, Show_MessageBox, Run_ThreadedTask
    /// and Form_Close.
    /// </summary>
    public class frmFax : WFForm
    {
        /// <summary>
        /// Read only by UpdateImageViewDisplay. False collapses the form to the send and preview
        /// columns, and true widens it to show ctrlImageViewer. The hide-button and double-click
        /// handlers set it before calling that method.
        /// </summary>
        public bool ImageViewVisible = false;

        /// <summary>
        /// The constructor replaces this with the AppState.AppDocs.Pages list itself, not a copy,
        /// so both names refer to one list. It supplies the page count for the info label and the
        /// display names for the selection status.
        /// </summary>
        public List<DocPage> FaxPages = new List<DocPage>();

        /// <summary>
        /// The only list this form edits. olv shows it and SendFax turns it into the number and
        /// name lists. The same number may appear more than once.
        /// </summary>
        public List<Recipient> Recipients = new List<Recipient>();


        private IContainer components = null;

        public frmFax()
        {
            InitializeComponent();

            // When DesignMode is true, everything that reads AppState is skipped.
            if(this.DesignMode) {
                return;
            }

            // The preview gets its own copy of the page paths here, so later changes to FaxPages
            // do not reach ctrlPreview.Files.
            this.FaxPages = AppState.AppDocs.Pages;
            this.ctrlPreview.Files = this.FaxPages.Select(i => i.PagePath).ToList();
            
            // Cancel is the preset result, so closing the window any other way reports Cancel.
            // Only a successful SendFax passes OK to Form_Close.
            this.DialogResult = DialogResult.Cancel;

            this.ImageViewVisible = false;
            // The page viewer starts collapsed. Double-clicking a preview page opens it.
            this.UpdateImageViewDisplay();
            
            this.InitView();

            // Create_Olv_Columns ends in Update_Olv, which binds the recipients and re-evaluates
            // the Send button.
            this.Create_Olv_Columns();
        }
        
        /// <summary>
        /// Writes the argument's text to sbStatus, with "Status: OK" passed to AsString as the
        /// default.
        /// </summary>
        protected override void Set_StatusBar_Priv(GenericArg status) { 
            this.sbStatus.Text = status.AsString("Status: OK");
        }
        
        /// <summary>
        /// Refreshes the user label, the product combo, the count label and the Send button. It
        /// runs from the constructor and again after the settings dialog, so every step must be
        /// safe to repeat.
        /// </summary>
        private void InitView()
        {
            if (!AppState.AppAuth.IsAuthenticated)
            {
                this.lblCurrentUser.Text = "(Not Logged In)";
            }
            else
            {
                // A logged-in user without a loaded CurrentUser is shown by AppAuth.User instead.
                this.lblCurrentUser.Text = AppState.AppAuth.CurrentUser?.UserName ?? AppState.AppAuth.User;
            }

            this.LoadProductCombo();

            this.UpdateSendFaxLabel();

            if (this.Recipients.Count == 0 || !AppState.AppAuth.IsAuthenticated) {
                this.cmdSendFax.Enabled = false;
            }
            else {
                this.cmdSendFax.Enabled = true;
            }
        }
        
        private void LoadProductCombo() {
            
            // The combo is cleared first because InitView runs again after the login changes.
            // Without this, the entries would be added twice.
            this.cboProduct.Items.Clear();
            
            if (!AppState.AppAuth.IsAuthenticated)
            {
                this.cboProduct.Enabled = false;
                return;
            }

            // Check for ALL Products
            if (AppState.AppAuth.AllProducts == null) {
                // The product list is loaded only when none has been loaded yet. If it is still
                // null after this call, the combo is disabled below and the list stays empty.
                AppState.AppAuth.LoadAndSelectProduct();
            }

            // If NOT loaded, return
            if (AppState.AppAuth.AllProducts == null)
            {
                this.cboProduct.Enabled = false;
                return;
            }
            else {
                this.cboProduct.Enabled = true;
            }

            this.cboProduct.DisplayMember = "DisplayText";

            // The "<None>" entry carries a null Product. cboProduct_SelectedValueChanged ignores
            // null, so choosing it leaves AppAuth.ProdId as it was.
            this.cboProduct.Items.Add(new ListItem<Product>(null, "<None>"));
            // "<None>" is selected first, so it stays selected when no product in the loop matches
            // CurrentProduct.
            this.cboProduct.SelectedItem = this.cboProduct.Items[0];

            foreach (Product p in AppState.AppAuth.AllProducts) {
                ListItem<Product> x = new ListItem<Product>(p, p.Name);
                // The " (Default)" marker compares Ids with AppSettings.ProdId. The selection
                // below is a separate test, an == comparison with AppAuth.CurrentProduct, so the
                // marked item and the selected item can differ.
                if (p.Id == AppState.AppSettings.ProdId) {
                    x.DisplayText += " (Default)";
                }
                this.cboProduct.Items.Add(x);
                // Setting SelectedItem raises SelectedValueChanged. Filling the list can therefore
                // write the current product's Id back into AppAuth.ProdId.
                if (x.Item == AppState.AppAuth.CurrentProduct){
                    this.cboProduct.SelectedItem = x;
                }
            }
        }
        
        private void UpdateSendFaxLabel() {
            // For example, 3 pages and 2 recipients give "Total Pages: 3  Recipients: 2", with two
            // spaces between the parts.
            this.lblSendFaxInfo.Text = "Total Pages: " + this.FaxPages.Count.ToString() + "  Recipients: " + this.Recipients.Count.ToString();
        }

        private void UpdateImageViewDisplay()
        {
            if (!this.ImageViewVisible)
            {
                // With the designer sizes this is 300 + 1 + 190 + 7 = 498. Minimum and maximum
                // width are equal, so the collapsed form cannot be resized sideways, only between
                // 600 and 3000 high.
                int MinimumWidth = pnlSend.Width + pnlSplit2.Width + pnlPreview.Width + 7;  //7 is the splitter panel widths, 1ea.

                this.pnlImageView.Visible = false;
                this.pnlSplit1.Visible = false;

                this.MinimumSize = new Size(MinimumWidth, 600);
                this.MaximumSize = new Size(MinimumWidth, 3000);

                // Only the width changes. The current height is kept, within the 600 to 3000 range
                // set just above.
                this.Size = new Size(MinimumWidth, this.Size.Height);
            }
            else {
                // A MaximumSize of (0, 0) means no limit. It is lifted before Size is set, because
                // the fixed maximum from the hidden state would otherwise clamp the form back to
                // the narrow width.
                this.MaximumSize = new Size(0, 0);
                this.MinimumSize = new Size(900, 600);

                // The width is fixed at 900 here, and the height is kept as it is.
                this.Size = new Size(900, this.Size.Height);
                this.pnlImageView.Visible = true;
                this.pnlSplit1.Visible = true;

                // This runs after the panel is shown and the form is widened, so the fit uses the
                // new viewer size.
                this.ctrlImageViewer.ZoomToFit();
            }
        }

        #region Olv Controller

        private void Update_Olv()
        {
            // b carries Update_Olv_Priv as its action. Update_Olv_Priv then calls
            // arg.callbackMethod only if one is set.
            GenericArg b = new GenericArg(Update_Olv_Priv, null);
            
            // Update_Olv may be called from a worker thread. Invoke runs the refresh on the UI
            // thread and waits for it to finish.
            if (this.InvokeRequired)
            {
                this.Invoke(b.actionMethod, b);
            }
            else
            {
                Update_Olv_Priv(b);
            }
        }

        private void Update_Olv_Priv(GenericArg arg)
        {
            // The whole list is cleared and rebound, so adding to or removing from Recipients
            // shows in olv only once this has run.
            this.olv.ClearObjects();
            this.olv.SetObjects(this.Recipients);
            
            // This is the same send rule as in InitView: at least one recipient and a logged-in
            // user. Keep the two in step.
            if (this.Recipients.Count == 0 || !AppState.AppAuth.IsAuthenticated)
            {
                this.cmdSendFax.Enabled = false;
            }
            else
            {
                this.cmdSendFax.Enabled = true;
            }

            // The callback runs after the list and the button have been refreshed.
            if (arg.callbackMethod != null) {
                arg.callbackMethod(arg);
            }
        }
        
        private void Create_Olv_Columns()
        {
            // The styling below is applied on every call, while the columns are only added when
            // there are none.
            this.olv.ClearObjects();

            this.olv.TintSortColumn = true;
            this.olv.UseCustomSelectionColors = true;
            this.olv.HighlightBackgroundColor = AppState.PrireNiaRed;
            this.olv.HighlightForegroundColor = Color.White;

            // Columns are only built once, even if this method is called again.
            if (this.olv.Columns.Count == 0)
            {
                this.olv.Columns.Clear();

                // Create the Olv Fax column
                OLVColumn c1 = new OLVColumn("Fax", "Fax");
                // Each column's width is taken from olv's width at the time of the call, so
                // resizing afterwards does not change them.
                c1.Width = this.olv.Width / 2;
                this.olv.Columns.Add(c1);
                // The Fax cell is reformatted through GetDisplayPhoneNumber each time it is drawn.
                // The Name column has no getter and is filled from the aspect name "Name" given to
                // its constructor.
                c1.AspectGetter = delegate(Object obj) {
                    var x = (Recipient)obj;

                    return StringHelper.GetDisplayPhoneNumber(x.Fax, true);
                };

                // Create the Olv Name column
                OLVColumn c2 = new OLVColumn("Name", "Name");
                // With the designer width of 273 the columns are 136 and 126 pixels wide.
                c2.Width = (this.olv.Width / 2) - 10;
                this.olv.Columns.Add(c2);
            }

            this.Update_Olv();
        }

        #endregion

        /// <summary>
        /// Only the first condition that holds sets the text, so one message is shown even when
        /// several checks would fail.
        /// </summary>
        public void Update_StatusBar()
        {
            // The first match wins. An API failure is reported before any login or product
            // problem.
            if (AppState.AppAuth.ApiFailed)
            {
                this.Set_StatusBar("Status: API call failed.");
            }
            else if (!AppState.AppAuth.IsAuthenticated)
            {
                this.Set_StatusBar("Status: User Authentication failed. Check your settings.");
            }
            else if (AppState.AppAuth.CurrentUser == null)
            {
                this.Set_StatusBar("Status: Could not find user info. Check your settings.");
            }
            else if (AppState.AppAuth.CurrentProduct == null)
            {
                this.Set_StatusBar("Status: No product found for user. Check your settings.");
            }
            else
            {
                this.Set_StatusBar("Status: OK.  User and Product selected.");
            }
        }

        /// <summary>
        /// Sets AppAuth.ApiFailed, which Update_StatusBar checks before anything else. Both the
        /// message box and the status go to the Main form through AppState, not to this dialog.
        /// </summary>
        private void Ping(GenericArg arg)
        {
            ApiResult<string> result = ApiHelper.Ping(arg.AsString("Ping"));

            if (!result.Success)
            {
                AppState.AppAuth.ApiFailed = true;

                AppState.FormInstance_Show_MessageBox(FormName.Main,
                    new MessageBoxDesc("There was a problem communicating with the Fax API.  Please check your network connection, and the API endpoint advanced settings.",
                        "API Error",
                         MessageBoxButtons.OK));

                AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: API call failed.");
            }
            else
            {
                AppState.AppAuth.ApiFailed = false;
                AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: API responded normally.");
            }
        }

        private void SendFax(GenericArg arg) 
        {
            // If ApiHelper.SendFax returns null, neither message below is shown, and the status
            // keeps the "Sending" text.
            ApiResult<string> res = null;

            try
            {
                this.Set_Cursor(Cursors.WaitCursor);
                
                // The page count in this text comes from AppState.AppDocs.Pages, the same list the
                // send call uses.
                this.Set_StatusBar("Status: Sending " + AppState.AppDocs.Pages.Count.ToString() + " pages to " + Recipients.Count.ToString() + " recipients.");

                // The pages come from AppState.AppDocs.Pages, not from FaxPages.
                res = ApiHelper.SendFax(AppState.AppDocs.Pages.ToFilePaths(),
                                    Recipients.ToFaxNumberList(),
                                    Recipients.ToNameList(),
                                    this.txtJobName.Text,
                                    this.txtHeader.Text,
                                    "", "");
            }
            catch (Exception ex){
                // An exception is turned into a failed result carrying its message, so it is
                // reported through the same failure box as an API error.
                res = new ApiResult<string>(false, ex.Message);
            }
            finally{
                // The cursor is restored whether or not the send call throws.
                Set_Cursor(Cursors.Default);
            }

            if (res != null)
            {
                if (res.Success)
                {
                    this.Show_MessageBox(new MessageBoxDesc("Fax Sent Successfully", "Fax Sent", MessageBoxButtons.OK, MessageBoxIcon.Asterisk));
                    this.Set_StatusBar("Status: Fax Sent");
                    // The dialog closes with OK only after a successful send. On failure it stays
                    // open so the user can try again.
                    this.Form_Close(DialogResult.OK);
                }
                else
                {
                    this.Show_MessageBox(new MessageBoxDesc("Fax Sent Failed: " + res.ErrorString, "Fax Failed", MessageBoxButtons.OK, MessageBoxIcon.Error));
                    this.Set_StatusBar("Status: Fax Failed");
                }
            }
        }
        
        #region Control Event Handlers
        /// <summary>
        /// Adds the recipient without refreshing anything. Callers must run Update_Olv and
        /// UpdateSendFaxLabel afterwards, as both callers do.
        /// </summary>
        private Recipient addRecipientToList(string name, string fax)
        {
            Recipient r = new Recipient(name, fax);
            this.Recipients.Add(r);
            return r;
        }

        private void cmdAddRecipient_Click(object sender, EventArgs e)
        {
            // A true Result means the number is accepted. On false, parseRes.Exception holds the
            // message shown in the status bar.
            FFResult<bool> parseRes = StringHelper.CheckNpaNxxNumberStrict(this.txtFax.Text);
            if (parseRes.Result) {
                // The number is stored in its display format, not as typed. Name is optional and
                // may be empty. The same number can be added more than once.
                Recipient r = this.addRecipientToList(this.txtName.Text, StringHelper.GetDisplayPhoneNumber(this.txtFax.Text, true));
                this.Update_Olv();
                this.txtFax.Text = "";
                this.txtName.Text = "";

                this.Set_StatusBar("Status: Recipient Added.");
                AppState.Debug_WriteLine("Recipient added: " + r.ToString());
            }
            else {
                // The input fields are only cleared on success, so a rejected number stays in the
                // box to be corrected.
                this.Set_StatusBar(parseRes.Exception.Message);
                AppState.Debug_WriteLine("Recipient not added: " + parseRes.Exception.Message);
            }
            
            
            // Runs on both branches, so the count label is refreshed even when nothing was added.
            this.UpdateSendFaxLabel();
        }

        private void olv_CellRightClick(Object sender, CellRightClickEventArgs e)
        {
            // The menu is only shown over a selected row. It is rebuilt every time.
            if(this.olv.SelectedObject == null){
                return;
            }
            this.ctx.Items.Clear();
            this.ctx.Items.Add("Delete");

            // e.Location is used relative to the control that raised the event.
            this.ctx.Show((Control)sender, e.Location);
        }

        private void ctx_ItemClicked(object sender, ToolStripItemClickedEventArgs evtArgs)
        {
            Recipient r = null;
            // Anything that is not a Recipient leaves r null, and the handler returns without
            // acting.
            if (this.olv.SelectedObject is Recipient) {
                r = (Recipient)this.olv.SelectedObject;
            }
            if (r == null){
                return;
            }

            // The action is chosen by the lower-cased item text, so renaming "Delete" in
            // olv_CellRightClick must be matched in the case below.
            var clickedItem = evtArgs.ClickedItem.Text.ToLower();

            switch (clickedItem)
            {
                case "delete":

                    // List.Remove removes the first element equal to r and ignores the rest, so a
                    // duplicate number needs one delete per copy.
                    this.Recipients.Remove(r);
                    this.Update_Olv();

                    this.UpdateSendFaxLabel();

                    this.Set_StatusBar("Status: Recipient Deleted.");
                    AppState.Debug_WriteLine("Recipient deleted: " + r.ToString());

                    break;

                default:
                    return;
            }
        }

        // This is used to change the username and password.
        // It shows a Settings dialog, which is also accessiable from the Main dlg as a Settings button.
        private void cmdChangeLogin_Click(object sender, EventArgs e)
        {
            // The settings dialog is modal and is disposed as soon as it closes. Everything below
            // runs after the user has left it.
            frmSettings fS = new frmSettings();
            fS.ShowDialog(this);
            fS.Dispose();

            // The settings dialog may have changed the login, so the status and the whole view,
            // including the product list, are refreshed.
            this.Update_StatusBar();
            this.InitView();
        }

        private void cboProduct_SelectedValueChanged(object sender, EventArgs e)
        {
            // Set the selected product
            try {
                // If nothing is selected, selectedItem is null and reading Item throws. The empty
                // catch swallows that, along with a failed cast.
                var selectedItem = ((ListItem<Product>)this.cboProduct.SelectedItem);
                var p = selectedItem.Item;
                if (p != null)
                {
                    AppState.AppAuth.ProdId = p.Id;
                }
            }
            catch {
                // Do nothing
            }          
        }

        private void ctrlImageViewer_HideButtonClicked(object sender, EventArgs e)
        {
            ImageViewVisible = false;
            this.UpdateImageViewDisplay();
        }

        private void ctrlPreview_SelectedFileDoubleClicked(object sender, EventArgs e)
        {
            ImageViewVisible = true;
            this.UpdateImageViewDisplay();
        }

        private void ctrlPreview_SelectedFileChanged(object sender, EventArgs e)
        {
            // The viewer gets the path even while it is hidden, so it already shows the right page
            // when it is opened.
            this.ctrlImageViewer.ImagePath = this.ctrlPreview.SelectedFile;
            var fileName = "";
            try {
                // Paths are compared case-insensitively. If no page matches, the name stays empty
                // and the status shows only "Selected: ".
                fileName = this.FaxPages.FirstOrDefault(i => i.PagePath.ToLower() == this.ctrlPreview.SelectedFile.ToLower()).PageDisplayName;
            }
            catch {
            }
            this.Set_StatusBar("Selected: " + fileName);
        }

        private void cmdCancel_Click(object sender, EventArgs e) {
            this.Form_Close(DialogResult.Cancel);
        }

        private void cmdSendFax_Click(object sender, EventArgs e)
        {
            // Send the fax on a threaded task
            GenericArg b = new GenericArg(SendFax, null);
            // SendFax runs off the UI thread, so the dialog stays responsive during the upload.
            this.Run_ThreadedTask(b);
        }

        private void cmdContacts_Click(object sender, EventArgs e)
        {
            frmContactManager contactMgrDlg = null;
            try
            {
                // The wait cursor only covers building the contacts dialog. It is reset before
                // ShowDialog, so it is not shown while the user works in that dialog.
                AppState.FormInstance_Set_Cursor(FormName.Fax, Cursors.WaitCursor);
                contactMgrDlg = new frmContactManager(ViewMode.Simple);
                AppState.FormInstance_Set_Cursor(FormName.Fax, Cursors.Default);

                DialogResult dlgRes = contactMgrDlg.ShowDialog(this);
                if (dlgRes == DialogResult.OK)
                {
                    // The full name of each chosen contact becomes the recipient name, and its
                    // FaxNumber is stored as given, not reformatted.
                    var newRecipients = contactMgrDlg.SelectedContacts;

                    // Contacts are added without the strict number check used by the Add button,
                    // and without a duplicate check.
                    newRecipients.ForEach(i => {
                        this.addRecipientToList(i.ToFullName(), i.FaxNumber);
                    });

                    this.Update_Olv();
                    this.UpdateSendFaxLabel();
                }
            }
            catch (Exception ex)
            {
                // Any exception is only written to the debug log. The user gets no message, and
                // recipients added before the error stay in the list.
                AppState.Debug_WriteLine("Exception in cmdContacts_Click(): " + ex.Message);
            }
            finally
            {
                contactMgrDlg.Dispose();
            }             
        }

        #endregion

        #region Windows Form Designer Code
        /// <summary>
        /// components owns ctx, which was created with this.components, so the context menu is
        /// disposed here along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls are laid out from the last one added back to the first. So sb takes the
        /// bottom, pnlPreview the right, pnlSend the left, the two 1-pixel splitters sit beside
        /// them, and pnlImageView fills what is left. The 300, 1 and 190 widths are the ones
        /// UpdateImageViewDisplay adds up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFax));
            this.lblCurrentUser = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlLoginArea = new System.Windows.Forms.Panel();
            this.pnlSplit3 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cboProduct = new System.Windows.Forms.ComboBox();
            this.cmdChangeLogin = new System.Windows.Forms.Button();
            this.pnlRecipientsArea = new System.Windows.Forms.Panel();
            this.cmdContacts = new System.Windows.Forms.Button();
            this.txtJobName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtHeader = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmdAddRecipient = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.olv = new BrightIdeasSoftware.ObjectListView();
            this.pnlSend = new System.Windows.Forms.Panel();
            this.pnlSendFaxButtonArea = new System.Windows.Forms.Panel();
            this.lblSendFaxInfo = new System.Windows.Forms.Label();
            this.cmdSendFax = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.ctrlPreview = new SELVILOR.Printer.ctrlPreviewPanel();
            this.pnlImageView = new System.Windows.Forms.Panel();
            this.ctrlImageViewer = new SELVILOR.Printer.ctrlImageViewer();
            this.sb = new System.Windows.Forms.StatusStrip();
            this.sbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlSplit1 = new System.Windows.Forms.Panel();
            this.pnlSplit2 = new System.Windows.Forms.Panel();
            this.ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlLoginArea.SuspendLayout();
            this.pnlRecipientsArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv)).BeginInit();
            this.pnlSend.SuspendLayout();
            this.pnlSendFaxButtonArea.SuspendLayout();
            this.pnlPreview.SuspendLayout();
            this.pnlImageView.SuspendLayout();
            this.sb.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCurrentUser
            // 
            this.lblCurrentUser.AutoSize = true;
            this.lblCurrentUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentUser.Location = new System.Drawing.Point(52, 33);
            this.lblCurrentUser.Name = "lblCurrentUser";
            this.lblCurrentUser.Size = new System.Drawing.Size(91, 13);
            this.lblCurrentUser.TabIndex = 5;
            this.lblCurrentUser.Text = "(Not logged in)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Currently Logged in as:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SELVILOR.Printer.Properties.Resources.user;
            this.pictureBox1.Location = new System.Drawing.Point(13, 14);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // pnlLoginArea
            // 
            this.pnlLoginArea.Controls.Add(this.pnlSplit3);
            this.pnlLoginArea.Controls.Add(this.label3);
            this.pnlLoginArea.Controls.Add(this.cboProduct);
            this.pnlLoginArea.Controls.Add(this.cmdChangeLogin);
            this.pnlLoginArea.Controls.Add(this.label1);
            this.pnlLoginArea.Controls.Add(this.lblCurrentUser);
            this.pnlLoginArea.Controls.Add(this.pictureBox1);
            this.pnlLoginArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLoginArea.Location = new System.Drawing.Point(0, 0);
            this.pnlLoginArea.Name = "pnlLoginArea";
            this.pnlLoginArea.Size = new System.Drawing.Size(300, 114);
            this.pnlLoginArea.TabIndex = 6;
            // 
            // pnlSplit3
            // 
            this.pnlSplit3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlSplit3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSplit3.Location = new System.Drawing.Point(0, 113);
            this.pnlSplit3.Name = "pnlSplit3";
            this.pnlSplit3.Size = new System.Drawing.Size(300, 1);
            this.pnlSplit3.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(202, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Currently Selected Product (Fax Number):";
            // 
            // cboProduct
            // 
            this.cboProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProduct.FormattingEnabled = true;
            this.cboProduct.Location = new System.Drawing.Point(13, 79);
            this.cboProduct.Name = "cboProduct";
            this.cboProduct.Size = new System.Drawing.Size(273, 21);
            this.cboProduct.TabIndex = 7;
            this.cboProduct.SelectedValueChanged += new System.EventHandler(this.cboProduct_SelectedValueChanged);
            // 
            // cmdChangeLogin
            // 
            this.cmdChangeLogin.Location = new System.Drawing.Point(214, 15);
            this.cmdChangeLogin.Name = "cmdChangeLogin";
            this.cmdChangeLogin.Size = new System.Drawing.Size(72, 33);
            this.cmdChangeLogin.TabIndex = 6;
            this.cmdChangeLogin.Text = "Change";
            this.cmdChangeLogin.UseVisualStyleBackColor = true;
            this.cmdChangeLogin.Click += new System.EventHandler(this.cmdChangeLogin_Click);
            // 
            // pnlRecipientsArea
            // 
            this.pnlRecipientsArea.Controls.Add(this.cmdContacts);
            this.pnlRecipientsArea.Controls.Add(this.txtJobName);
            this.pnlRecipientsArea.Controls.Add(this.label7);
            this.pnlRecipientsArea.Controls.Add(this.txtHeader);
            this.pnlRecipientsArea.Controls.Add(this.label6);
            this.pnlRecipientsArea.Controls.Add(this.label5);
            this.pnlRecipientsArea.Controls.Add(this.cmdAddRecipient);
            this.pnlRecipientsArea.Controls.Add(this.txtName);
            this.pnlRecipientsArea.Controls.Add(this.txtFax);
            this.pnlRecipientsArea.Controls.Add(this.label4);
            this.pnlRecipientsArea.Controls.Add(this.label2);
            this.pnlRecipientsArea.Controls.Add(this.olv);
            this.pnlRecipientsArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRecipientsArea.Location = new System.Drawing.Point(0, 114);
            this.pnlRecipientsArea.Name = "pnlRecipientsArea";
            this.pnlRecipientsArea.Size = new System.Drawing.Size(300, 360);
            this.pnlRecipientsArea.TabIndex = 7;
            // 
            // cmdContacts
            // 
            this.cmdContacts.Location = new System.Drawing.Point(214, 16);
            this.cmdContacts.Name = "cmdContacts";
            this.cmdContacts.Size = new System.Drawing.Size(72, 33);
            this.cmdContacts.TabIndex = 17;
            this.cmdContacts.Text = "Contacts";
            this.cmdContacts.UseVisualStyleBackColor = true;
            this.cmdContacts.Click += new System.EventHandler(this.cmdContacts_Click);
            // 
            // txtJobName
            // 
            this.txtJobName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtJobName.Location = new System.Drawing.Point(15, 327);
            this.txtJobName.Name = "txtJobName";
            this.txtJobName.Size = new System.Drawing.Size(271, 20);
            this.txtJobName.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 311);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Job Name (Optional):";
            // 
            // txtHeader
            // 
            this.txtHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtHeader.Location = new System.Drawing.Point(15, 275);
            this.txtHeader.Name = "txtHeader";
            this.txtHeader.Size = new System.Drawing.Size(271, 20);
            this.txtHeader.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 259);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(113, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Fax Header (Optional):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(155, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Recipients (Right Click to alter):";
            // 
            // cmdAddRecipient
            // 
            this.cmdAddRecipient.Location = new System.Drawing.Point(214, 64);
            this.cmdAddRecipient.Name = "cmdAddRecipient";
            this.cmdAddRecipient.Size = new System.Drawing.Size(72, 33);
            this.cmdAddRecipient.TabIndex = 11;
            this.cmdAddRecipient.Text = "Add";
            this.cmdAddRecipient.UseVisualStyleBackColor = true;
            this.cmdAddRecipient.Click += new System.EventHandler(this.cmdAddRecipient_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(15, 71);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(180, 20);
            this.txtName.TabIndex = 10;
            // 
            // txtFax
            // 
            this.txtFax.Location = new System.Drawing.Point(15, 23);
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(180, 20);
            this.txtFax.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Name (Optional):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Fax Number:";
            // 
            // olv
            // 
            this.olv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olv.EmptyListMsg = "No Recipients";
            this.olv.FullRowSelect = true;
            this.olv.Location = new System.Drawing.Point(13, 123);
            this.olv.MultiSelect = false;
            this.olv.Name = "olv";
            this.olv.Size = new System.Drawing.Size(273, 121);
            this.olv.TabIndex = 6;
            this.olv.UseCompatibleStateImageBehavior = false;
            this.olv.View = System.Windows.Forms.View.Details;
            this.olv.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.olv_CellRightClick);
            // 
            // pnlSend
            // 
            this.pnlSend.Controls.Add(this.pnlRecipientsArea);
            this.pnlSend.Controls.Add(this.pnlLoginArea);
            this.pnlSend.Controls.Add(this.pnlSendFaxButtonArea);
            this.pnlSend.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSend.Location = new System.Drawing.Point(0, 0);
            this.pnlSend.MinimumSize = new System.Drawing.Size(300, 350);
            this.pnlSend.Name = "pnlSend";
            this.pnlSend.Size = new System.Drawing.Size(300, 551);
            this.pnlSend.TabIndex = 8;
            // 
            // pnlSendFaxButtonArea
            // 
            this.pnlSendFaxButtonArea.Controls.Add(this.lblSendFaxInfo);
            this.pnlSendFaxButtonArea.Controls.Add(this.cmdSendFax);
            this.pnlSendFaxButtonArea.Controls.Add(this.cmdCancel);
            this.pnlSendFaxButtonArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSendFaxButtonArea.Location = new System.Drawing.Point(0, 474);
            this.pnlSendFaxButtonArea.Name = "pnlSendFaxButtonArea";
            this.pnlSendFaxButtonArea.Size = new System.Drawing.Size(300, 77);
            this.pnlSendFaxButtonArea.TabIndex = 8;
            // 
            // lblSendFaxInfo
            // 
            this.lblSendFaxInfo.AutoSize = true;
            this.lblSendFaxInfo.Location = new System.Drawing.Point(12, 10);
            this.lblSendFaxInfo.Name = "lblSendFaxInfo";
            this.lblSendFaxInfo.Size = new System.Drawing.Size(144, 13);
            this.lblSendFaxInfo.TabIndex = 2;
            this.lblSendFaxInfo.Text = "Total Pages: 1  Recipients: 4";
            // 
            // cmdSendFax
            // 
            this.cmdSendFax.Location = new System.Drawing.Point(10, 31);
            this.cmdSendFax.Name = "cmdSendFax";
            this.cmdSendFax.Size = new System.Drawing.Size(75, 38);
            this.cmdSendFax.TabIndex = 1;
            this.cmdSendFax.Text = "Send Fax";
            this.cmdSendFax.UseVisualStyleBackColor = true;
            this.cmdSendFax.Click += new System.EventHandler(this.cmdSendFax_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(214, 31);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 38);
            this.cmdCancel.TabIndex = 0;
            this.cmdCancel.Text = "Cancel Fax";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // pnlPreview
            // 
            this.pnlPreview.Controls.Add(this.ctrlPreview);
            this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlPreview.Location = new System.Drawing.Point(702, 0);
            this.pnlPreview.MaximumSize = new System.Drawing.Size(190, 0);
            this.pnlPreview.MinimumSize = new System.Drawing.Size(190, 350);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(190, 551);
            this.pnlPreview.TabIndex = 9;
            // 
            // ctrlPreview
            // 
            this.ctrlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlPreview.Files = ((System.Collections.Generic.List<string>)(resources.GetObject("ctrlPreview.Files")));
            this.ctrlPreview.Location = new System.Drawing.Point(0, 0);
            this.ctrlPreview.MinimumSize = new System.Drawing.Size(190, 180);
            this.ctrlPreview.Name = "ctrlPreview";
            this.ctrlPreview.Size = new System.Drawing.Size(190, 551);
            this.ctrlPreview.TabIndex = 0;
            this.ctrlPreview.SelectedFileChanged += new System.EventHandler(this.ctrlPreview_SelectedFileChanged);
            this.ctrlPreview.SelectedFileDoubleClicked += new System.EventHandler(this.ctrlPreview_SelectedFileDoubleClicked);
            // 
            // pnlImageView
            // 
            this.pnlImageView.Controls.Add(this.ctrlImageViewer);
            this.pnlImageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImageView.Location = new System.Drawing.Point(301, 0);
            this.pnlImageView.MinimumSize = new System.Drawing.Size(350, 350);
            this.pnlImageView.Name = "pnlImageView";
            this.pnlImageView.Size = new System.Drawing.Size(400, 551);
            this.pnlImageView.TabIndex = 10;
            // 
            // ctrlImageViewer
            // 
            this.ctrlImageViewer.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ctrlImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlImageViewer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrlImageViewer.Image = null;
            this.ctrlImageViewer.Location = new System.Drawing.Point(0, 0);
            this.ctrlImageViewer.MinimumSize = new System.Drawing.Size(350, 350);
            this.ctrlImageViewer.Name = "ctrlImageViewer";
            this.ctrlImageViewer.OpenButton = false;
            this.ctrlImageViewer.Rotation = 0;
            this.ctrlImageViewer.RotationButtons = false;
            this.ctrlImageViewer.Scrollbars = true;
            this.ctrlImageViewer.Size = new System.Drawing.Size(400, 551);
            this.ctrlImageViewer.TabIndex = 0;
            this.ctrlImageViewer.Zoom = 100D;
            this.ctrlImageViewer.HideButtonClicked += new System.EventHandler(this.ctrlImageViewer_HideButtonClicked);
            // 
            // sb
            // 
            this.sb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbStatus});
            this.sb.Location = new System.Drawing.Point(0, 551);
            this.sb.Name = "sb";
            this.sb.Size = new System.Drawing.Size(892, 22);
            this.sb.TabIndex = 11;
            this.sb.Text = "statusStrip1";
            // 
            // sbStatus
            // 
            this.sbStatus.Name = "sbStatus";
            this.sbStatus.Size = new System.Drawing.Size(62, 17);
            this.sbStatus.Text = "Status : OK";
            // 
            // pnlSplit1
            // 
            this.pnlSplit1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlSplit1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSplit1.Enabled = false;
            this.pnlSplit1.Location = new System.Drawing.Point(300, 0);
            this.pnlSplit1.Name = "pnlSplit1";
            this.pnlSplit1.Size = new System.Drawing.Size(1, 551);
            this.pnlSplit1.TabIndex = 12;
            // 
            // pnlSplit2
            // 
            this.pnlSplit2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlSplit2.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSplit2.Enabled = false;
            this.pnlSplit2.Location = new System.Drawing.Point(701, 0);
            this.pnlSplit2.Name = "pnlSplit2";
            this.pnlSplit2.Size = new System.Drawing.Size(1, 551);
            this.pnlSplit2.TabIndex = 13;
            // 
            // ctx
            // 
            this.ctx.Name = "ctx";
            this.ctx.Size = new System.Drawing.Size(61, 4);
            this.ctx.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctx_ItemClicked);
            // 
            // frmFax
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 573);
            this.Controls.Add(this.pnlImageView);
            this.Controls.Add(this.pnlSplit2);
            this.Controls.Add(this.pnlSplit1);
            this.Controls.Add(this.pnlSend);
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.sb);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "frmFax";
            this.Text = "Send Fax";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlLoginArea.ResumeLayout(false);
            this.pnlLoginArea.PerformLayout();
            this.pnlRecipientsArea.ResumeLayout(false);
            this.pnlRecipientsArea.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv)).EndInit();
            this.pnlSend.ResumeLayout(false);
            this.pnlSendFaxButtonArea.ResumeLayout(false);
            this.pnlSendFaxButtonArea.PerformLayout();
            this.pnlPreview.ResumeLayout(false);
            this.pnlImageView.ResumeLayout(false);
            this.sb.ResumeLayout(false);
            this.sb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label lblCurrentUser;
        private Label label1;
        private PictureBox pictureBox1;
        private Panel pnlLoginArea;
        private Button cmdChangeLogin;
        private Label label3;
        private ComboBox cboProduct;
        private Panel pnlRecipientsArea;
        private Panel pnlSend;
        
        private Panel pnlPreview;
        private Panel pnlImageView;

        private StatusStrip sb;
        private ToolStripStatusLabel sbStatus;

        private Panel pnlSendFaxButtonArea;
        private Button cmdSendFax;
        private Button cmdCancel;

        /// <summary>
        /// The two viewers are linked only through this form's handlers. SelectedFileChanged sets
        /// ImagePath, a double-click shows the viewer, and HideButtonClicked hides it again.
        /// </summary>
        private ctrlPreviewPanel ctrlPreview;
        private ctrlImageViewer ctrlImageViewer;
        private Panel pnlSplit1;
        private Panel pnlSplit2;
        private Label lblSendFaxInfo;
        private TextBox txtFax;
        private Label label4;
        private Label label2;
        /// <summary>
        /// Bound to Recipients by Update_Olv_Priv, with its two columns added by
        /// Create_Olv_Columns.
        /// </summary>
        private ObjectListView olv;
        private TextBox txtJobName;
        private Label label7;
        private TextBox txtHeader;
        private Label label6;
        private Label label5;
        private Button cmdAddRecipient;
        private TextBox txtName;
        /// <summary>
        /// Its items are rebuilt on each right-click, and ctx_ItemClicked picks the action by item
        /// text.
        /// </summary>
        private ContextMenuStrip ctx;
        private Panel pnlSplit3;
        private Button cmdContacts;
    }
}
