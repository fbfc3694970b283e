/*
 * Main window that lists pending fax documents in an ObjectListView and lets the user add, delete,
 * save or send them. Documents reach the shared AppState.AppDocs.Documents list by two routes,
 * both run as tasks started with Run_ThreadedTask: INI paths dequeued from PipeServer messages are
 * loaded with Doc.Load, and files picked in the open dialog are loaded through
 * ApiHelper.LoadLocalFile. Every refresh of the grid and buttons goes through Update_View, which
 * hands Update_View_Priv to Run_TaskOnSTAThread. Status text goes through Set_StatusBar or
 * AppState.FormInstance_Set_StatusBar. The constructor subscribes to the pipe server and drains
 * any messages already queued, and closing the form destroys the server and can delete the temp
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;

namespace SELVILOR.Printer
{
    public partial class frmMain : WFForm
    {
        /// <summary>
        /// InitializeComponent assigns this constant to the form's Name.
        /// </summary>
        public const string MODNAME = "frmMain";

        public frmMain()
        {
            InitializeComponent();
            // In the designer the constructor stops here, before logging, background startup and
            // the pipe subscription begin.
            if (DesignMode) return;

            //because this is the startup form, 'true' starts a fresh logger
            AppState.Debug_StartForm(destroyexisting:true);

            // Startup_Threaded receives no argument; it runs authentication startup and then
            // refreshes the view and the status bar.
            var ta = new GenericArg(Startup_Threaded, null);
            Run_ThreadedTask(ta);

            //start the pipe server to receive messages from the local client 
            //process (ie: the fax printer)
            PipeServer.Instance.OnMessageReceived += PipeServer_OnMessageReceived;

            // Messages queued before the handler was attached are drained now by calling the
            // handler directly with null args.
            if (PipeServer.Instance.MessageCount > 0)
                PipeServer_OnMessageReceived(null);

            // The buttons start disabled until Update_View_Priv has checked the document list and
            // enables the ones that apply.
            cmdAddDoc.Enabled = false;
            cmdDeleteDoc.Enabled = false;
            cmdSettings.Enabled = false;
            cmdStartFax.Enabled = false;

            Create_Olv_Columns();
        }

        /// <summary>
        /// Sets the selection colours, adds the three columns only when none exist, and binds olv
        /// to the shared document list. Column widths are fractions of the list width at that
        /// moment: with olv 388 pixels wide, integer division gives Document and Status 129 each
        /// and Pages 97.
        /// </summary>
        private void Create_Olv_Columns()
        {
            olv.ClearObjects();
            //set the selection colors
            olv.UseCustomSelectionColors = true;
            olv.HighlightBackgroundColor = AppState.PrireNiaRed;
            olv.HighlightForegroundColor = System.Drawing.Color.White;
            
            //set up our columns if not already set
            if (olv.Columns.Count == 0)
            {
                olv.Columns.Clear();

                // The second OLVColumn argument is the aspect name that ObjectListView reads from
                // each Doc, so it must match a Doc member name exactly.
                var col = new OLVColumn("Document", "DocName");
                col.Width = olv.Width / 3;
                olv.Columns.Add(col);

                col = new OLVColumn("Pages", "PageCount");
                col.Width = olv.Width / 4;
                olv.Columns.Add(col);

                col = new OLVColumn("Status", "DocumentStatus");
                col.Width = olv.Width / 3;
                olv.Columns.Add(col);
            }

            //add the objects
            olv.SetObjects(AppState.AppDocs.Documents);
        }

        /// <summary>
        /// The status text comes from the GenericArg, and "Status: OK" is passed to AsString as the
        /// default.
        /// </summary>
        protected override void Set_StatusBar_Priv(GenericArg status)
        {
            sbStatus.Text = status.AsString("Status: OK");
        }

        /// <summary>
        /// Checks conditions in a fixed order (API failure, failed authentication, missing user,
        /// missing product) and shows the message for the first one that holds, so an API failure
        /// hides every later check.
        /// </summary>
        public void Update_StatusBar()
        {
            if (AppState.AppAuth.ApiFailed)
                Set_StatusBar("Status: API call failed.");
            else if (!AppState.AppAuth.IsAuthenticated)
                Set_StatusBar("Status: User Authentication failed. Check your settings.");
            else if (AppState.AppAuth.CurrentUser == null)
                Set_StatusBar("Status: Could not find user info. Check your settings.");
            else if (AppState.AppAuth.CurrentProduct == null)
                Set_StatusBar("Status: No product found for user. Check your settings.");
            else
                Set_StatusBar("Status: OK.  User and Product selected.");
        }

        /// <summary>
        /// Every refresh in this form goes through here, including those from background tasks,
        /// instead of calling Update_View_Priv directly.
        /// </summary>
        private void Update_View(bool refreshOlv = true)
        {

            var ta = new GenericArg(Update_View_Priv, refreshOlv);
            Run_TaskOnSTAThread(ta);
        }

        private void Update_View_Priv(GenericArg arg)
        {
            //update the olv
            var refreshOlv = arg.AsBool(true).Value;
            // Clearing the list and setting the objects again rebinds olv to the current contents,
            // so adds and removes both show.
            if (refreshOlv)
            {
                olv.ClearObjects();
                olv.SetObjects(AppState.AppDocs.Documents);
            }

            //check for documents to see if any menu buttons should be enabled
            //have to check after we set to use threading
            cmdSettings.Enabled = true;

            // With documents present, Start Fax is enabled only when every document is Ready. For
            // example, three documents with one still Processing give a Ready count of 2 against
            // 3, which leaves it disabled.
            if (AppState.AppDocs.Documents.Count > 0)
            {
                cmdDeleteDoc.Enabled = true;
                cmdAddDoc.Enabled = true;
                if (AppState.AppDocs.Documents
                    .Count(i => i.DocumentStatus == DocumentStatus.Ready)
                    == AppState.AppDocs.Documents.Count)
                {
                    cmdStartFax.Enabled = true;
                }
                else
                {
                    cmdStartFax.Enabled = false;
                }
            }

            // An empty list leaves only Add Doc and Settings enabled.
            if (AppState.AppDocs.Documents.Count == 0)
            {
                cmdDeleteDoc.Enabled = false;
                cmdAddDoc.Enabled = true;
                cmdStartFax.Enabled = false;
            }
        }

        /// <summary>
        /// Each notification starts a task that drains the whole queue, so one task can handle
        /// several messages.
        /// </summary>
        private void PipeServer_OnMessageReceived(MessageReceivedArgs args)
        {
            //Start a thread, call our main logic
            //function, then execute the callback if there is one.
            var ta = new GenericArg(ProcessMessages_Priv, args);
            Run_ThreadedTask(ta);
        }

        private void ProcessMessages_Priv(GenericArg arg)
        {
            AppState.Debug_WriteLine("frmMain ProcessMessages_Priv() msg count:" + PipeServer.Instance.MessageCount.ToString());

            //process all the queued messages from the pipe server
            while (PipeServer.Instance.MessageCount > 0)
            {
                // Because the loop dequeues one message at a time while MessageCount is positive,
                // messages that arrive during the loop are handled in the same pass.
                var message = PipeServer.DequeueMessage();
                ProcessMessage_Priv(message);
            }

            //refresh the OLV with new documents
            Update_View(true);

            //do the callback if we have one
            if (arg.callbackMethod != null) 
                arg.callbackMethod(arg);
        }

        /// <summary>
        /// Turns one pipe message into a Ready Doc. The message content is an INI file path,
        /// Doc.Load reads it as a TwoPilots source, every listed file must exist, and
        /// Doc.ProcessDocFile then works on the doc in the temp directory before the doc joins the
        /// shared list. Any failure is logged and shown on the status bar.
        /// </summary>
        private void ProcessMessage_Priv(Message msg)
        {
            try
            {
                AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Processing a printed file.  Please wait...");

                //the message that comes in is the path to the ini file,
                //normally in the temp folder
                var filePath = msg.Content;

                AppState.Debug_WriteLine("frmMain ProcessMessage(): " + filePath);

                // A missing INI file ends processing through the catch below.
                if (!File.Exists(filePath))
                    throw new FileNotFoundException(
                        "The INI file embeded in the message \"" 
                        + filePath 
                        + "\" was NOT FOUND.");

                var doc = new Doc();
                //here is where we create the new Doc item our printed 
                //document goes in based on the ini file.
                doc.Load(filePath, DocumentSource.TwoPilots);

                // Compares the file count with the count of files that exist, so a single missing
                // file rejects the whole document.
                if (doc.Files.Count != doc.Files.Count(i => File.Exists(i)))
                    throw new FileNotFoundException("Some files in the file list were NOT FOUND.");

                //mark it as ready for processing
                doc.DocumentStatus = DocumentStatus.Ready;

                //merge it into the temp directory as a single tiff file
                Doc.ProcessDocFile(doc, AppState.TempDirectory);

                // The doc is added only after every earlier step succeeds, so a failure before
                // this point leaves the list unchanged.
                AppState.AppDocs.Documents.Add(doc);

                //refresh the OLV with new documents
                Update_View();

                AppState.Debug_WriteLine(" frmMain ProcessMessage(): Successfully processed " + doc.DocName);
                AppState.FormInstance_Set_StatusBar(
                    FormName.Main,
                    "Status: Successfully processed " + doc.DocName);
            }
            catch (Exception ex)
            {
                AppState.Debug_WriteLine("***Error in frmMain ProcessMessage() : " + ex.Message);
                AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Error processing printed document.");
            }
            finally
            {

            }
        }

        /// <summary>
        /// Pings using arg.argument as text and records the result in AppAuth.ApiFailed, which
        /// Update_StatusBar checks first. On failure an error box is also raised on the main form.
        /// </summary>
        private void Ping_Threaded(GenericArg arg)
        { 
            var result = ApiHelper.Ping(arg.argument.ToString());
            if (!result.Success)
            {
                AppState.AppAuth.ApiFailed = true;
                
                AppState.FormInstance_Show_MessageBox(
                    FormName.Main,
                    new MessageBoxDesc(
                        "There was a problem communicating with the Fax API.  " +
                        "Please check your network connection, and the API endpoint advanced settings.",
                        "API Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly));

                AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: API call failed.");
            }
            else
            {
                AppState.AppAuth.ApiFailed = false;
                AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: API responded normally.");
            }
        }

        /// <summary>
        /// This is the constructor's background task. After AppAuth.StartupProcessing, a set
        /// ApiFailed flag raises the error box. Then the view and the status bar are refreshed so
        /// the buttons reflect the loaded state.
        /// </summary>
        private void Startup_Threaded(GenericArg arg)
        {
            AppState.AppAuth.StartupProcessing();

            if (AppState.AppAuth.ApiFailed)
            {
                AppState.FormInstance_Show_MessageBox(
                    FormName.Main,
                    new MessageBoxDesc(
                        "There was a problem communicating with the Fax API.  " +
                        "Please check your network connection, and the API endpoint advanced settings.",
                        "API Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly));
            }

            Update_View(true);
            Update_StatusBar();
        }

        /// <summary>
        /// An argument that is not a Doc is ignored. Otherwise the doc is listed at once so it
        /// shows as Processing while it loads.
        /// </summary>
        private void ProcessLocalFile_Threaded(GenericArg arg)
        {
            Doc doc = null;
            if (arg.argument is Doc) doc = (Doc)arg.argument;
            else return;

            //add it to the list
            AppState.AppDocs.Documents.Add(doc);
            Update_View(true);

            try
            {
                // The returned doc is added below only when the list lacks it, which covers a
                // result that is a different instance from the one already listed.
                doc = ApiHelper.LoadLocalFile(doc, FileFormat.Tiff);

                // Only documents that come back Ready are marked Selected.
                if (doc.DocumentStatus == DocumentStatus.Ready)
                    doc.Selected = true;

                //add the revised one if it is not already in the list
                if (!AppState.AppDocs.Documents.Contains(doc))
                    AppState.AppDocs.Documents.Add(doc);

                Set_StatusBar("Status: " + doc.DocName
                    + " processed "
                    + (doc.DocumentStatus == DocumentStatus.Failed
                        ? "UnSuccessfully."
                        : "Successfully."));
            }
            catch (Exception e)
            {
                // On error the doc is taken back out of the list if it is there.
                if (AppState.AppDocs.Documents.Contains(doc)) 
                    AppState.AppDocs.Documents.Remove(doc);

                Set_StatusBar("Status: Error processing document.");
                AppState.Debug_WriteLine("***Error in frmMain bw_DoWork() TaskType.ProcessLocalFile: " + e.Message);
            }

            // This final refresh shows the outcome after both success and failure.
            Update_View(true);
        }

        /// <summary>
        /// The settings dialog is modal, so the status bar is recomputed only after it has been
        /// closed and disposed.
        /// </summary>
        private void cmdSettings_Click(object sender, EventArgs evtArgs)
        {
            frmSettings ff = new frmSettings();
            ff.ShowDialog(this);
            ff.Dispose();

            Update_StatusBar(); 
        }

        /// <summary>
        /// The extension is lowercased and then checked against AppState.SupportedFileExtentions,
        /// so "Report.PDF" is tested as ".pdf". The dialog filters do not restrict the choice,
        /// because "All Files" is the first entry.
        /// </summary>
        private void cmdAddDoc_Click(object sender, EventArgs evtArgs)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = false;
                ofd.InitialDirectory = AppState.LastUserPath;
                ofd.Filter =
                    "All Files (*.*)|*.*"
                    + "|Image Files|*.jpeg;*.jpg;*.png;*.gif;*.tiff;*.tif;*.bmp"
                    + "|PostScript (pdf, ps and eps)|*.pdf;*.ps;*.eps"
                    + "|Microsoft Office Files|*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.pub"
                    + "|Text Files (txt, rtf, html)|*.txt;*.rtf;*.html";

                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        var sourcePath = ofd.FileName;
                        // The folder is stored so later open and save dialogs start there.
                        AppState.LastUserPath = Path.GetDirectoryName(sourcePath);

                        if (!AppState.SupportedFileExtentions.Contains(Path.GetExtension(sourcePath).ToLower()))
                        {
                            MessageBox.Show(this,
                                "The selected file is not one of the supported Fax Document types.",
                                "Document Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            // The new doc is marked Processing before the task starts, so its row
                            // shows that state until LoadLocalFile returns.
                            var doc = new Doc();

                            doc.DocName = Path.GetFileName(sourcePath);
                            doc.SourceDocPath = sourcePath;
                            doc.DocumentSource = DocumentSource.LocalFileSystem;

                            //create a new doc item, set to processing and start the thread
                            //to wait for the process to finish
                            doc.DocumentStatus = DocumentStatus.Processing;

                            var ta = new GenericArg(ProcessLocalFile_Threaded, doc);
                            //START THE TASK
                            Run_ThreadedTask(ta);
                        }
                    }
                    catch (Exception ex)
                    {
                        AppState.Debug_WriteLine("Exception in cmdAddDoc_Click(): " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the row selected in olv (MultiSelect is off in the designer) and refreshes the
        /// view; exceptions are only logged.
        /// </summary>
        private void cmdDeleteDoc_Click(object sender, EventArgs evtArgs)
        {
            try
            {
                var selectedDoc = (Doc)olv.SelectedObject;
                AppState.AppDocs.Documents.Remove(selectedDoc);
                Update_View(true);
            }
            catch (Exception ex)
            {
                AppState.Debug_WriteLine("Exception in cmdDeleteDoc_Click(): " + ex.Message);
            }
        }

        /// <summary>
        /// Hides the main form while frmFax is shown modally, and the finally block makes it
        /// visible again whatever happens. Only an OK result clears all documents.
        /// </summary>
        private void cmdStartFax_Click(object sender, EventArgs evtArgs)
        {
            frmFax ff = null;
            
            try
            {   
                this.Visible = false;

                ff = new frmFax();

                DialogResult dr = ff.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    AppState.AppDocs.Clear();
                    Update_View(true);
                }

                ff.Dispose();
            }
            catch (Exception ex)
            {
                AppState.Debug_WriteLine("Exception in cmdStartFax_Click(): " + ex.Message);
            }
            finally
            {
                ff?.Dispose();
                this.Visible = true;
            }
           
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs evtArgs)
        {
            // The pipe server is stopped when the main form closes, and with DeleteFiles the
            // program's temp folder goes too.
            PipeServer.DestroyServer();
            // The recursive flag removes the folder together with all files and subfolders in it.
            if (AppState.DeleteFiles) Directory.Delete(AppState.TempDirectory, true);
        }

        /// <summary>
        /// The menu is rebuilt on each right click, and the save item is added only when
        /// AppState.AllowSaveTiff is set.
        /// </summary>
        private void olv_CellRightClick(object sender, BrightIdeasSoftware.CellRightClickEventArgs e)
        {
            if (olv.SelectedObject != null)
            {
                ctx.Items.Clear();
                ctx.Items.Add("Delete");
                if (AppState.AllowSaveTiff) ctx.Items.Add("Save File(s) As...");

                ctx.Show(sender as Control, e.Location);
            }
        }

        /// <summary>
        /// Dispatches on the lowercased item text, so the case labels must match the texts added in
        /// olv_CellRightClick. Nothing happens when the selection is not a Doc.
        /// </summary>
        private void ctx_ItemClicked(object sender, ToolStripItemClickedEventArgs evtArgs)
        {
            ctx.Close();
            Doc doc = null;
            if (olv.SelectedObject is Doc) doc = (Doc)olv.SelectedObject;

            if (doc == null) return;

            switch (evtArgs.ClickedItem.Text.ToLower())
            {
                case "delete":
                    try
                    {
                        AppState.AppDocs.Documents.Remove(doc);
                        Update_View(true);
                    }
                    catch (Exception ex)
                    {
                        AppState.Debug_WriteLine("Exception in ctx_ItemClicked() delete document action: " + ex.Message);
                    }
                    break;
                case "save file(s) as...":
                    try
                    {
                        SaveDoc(doc);
                    }
                    catch (Exception ex)
                    {
                        AppState.Debug_WriteLine("Exception in ctx_ItemClicked() save as action: " + ex.Message);
                    }
                    break;
            }

        }

        /// <summary>
        /// Passes the chosen path to Doc.CombineAndSaveAs and reports success or failure on the
        /// status bar. The exception from a failed save is not logged.
        /// </summary>
        private void SaveDoc(Doc doc)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.InitialDirectory = AppState.LastUserPath;
                sfd.Filter = "Tiff files (*.tiff)|*.tiff|Tiff files (*.pdf)|*.pdf";
                sfd.FileName = doc.DocName;

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        var destFilePath = sfd.FileName;

                        Doc.CombineAndSaveAs(doc, destFilePath);

                        Set_StatusBar("Status: Document Saved.");

                    }
                    catch (Exception ex)
                    {
                        Set_StatusBar("Status: Failed to Save document.");
                    }
                }
            }
        }
    }
}
