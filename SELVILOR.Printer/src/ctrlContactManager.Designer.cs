namespace SELVILOR.Printer
{
    partial class ctrlContactManager
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.olv = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdSetRecipients = new System.Windows.Forms.Button();
            this.cmdChangeViewMode = new System.Windows.Forms.Button();
            this.ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlMgr = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctrlSearchBox = new SELVILOR.Printer.Controls.ctrlSearchBox();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.cboFilterType = new System.Windows.Forms.ComboBox();
            this.labelCboFilterType = new System.Windows.Forms.Label();
            this.cmdAddContact = new System.Windows.Forms.Button();
            this.cmdEditContact = new System.Windows.Forms.Button();
            this.cmdDeleteContact = new System.Windows.Forms.Button();
            this.cmdUnselectAll = new System.Windows.Forms.Button();
            this.cmdSelectAll = new System.Windows.Forms.Button();
            this.pnlNoMgr = new System.Windows.Forms.Panel();
            this.lblReason = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.olv)).BeginInit();
            this.pnlMgr.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.pnlNoMgr.SuspendLayout();
            this.SuspendLayout();
            // 
            // olv
            // 
            this.olv.AllColumns.Add(this.olvColumn1);
            this.olv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olv.CheckBoxes = true;
            this.olv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1});
            this.olv.EmptyListMsg = "No Contacts Found";
            this.olv.FullRowSelect = true;
            this.olv.Location = new System.Drawing.Point(5, 48);
            this.olv.MultiSelect = false;
            this.olv.Name = "olv";
            this.olv.Size = new System.Drawing.Size(770, 69);
            this.olv.TabIndex = 1;
            this.olv.UseCompatibleStateImageBehavior = false;
            this.olv.UseFiltering = true;
            this.olv.View = System.Windows.Forms.View.Details;
            this.olv.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.olv_CellRightClick);
            this.olv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.olv_ItemChecked);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Location = new System.Drawing.Point(580, 123);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(86, 33);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdSetRecipients
            // 
            this.cmdSetRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSetRecipients.Location = new System.Drawing.Point(689, 123);
            this.cmdSetRecipients.Name = "cmdSetRecipients";
            this.cmdSetRecipients.Size = new System.Drawing.Size(86, 33);
            this.cmdSetRecipients.TabIndex = 11;
            this.cmdSetRecipients.Text = "OK";
            this.cmdSetRecipients.UseVisualStyleBackColor = true;
            this.cmdSetRecipients.Click += new System.EventHandler(this.cmdSetRecipients_Click);
            // 
            // cmdChangeViewMode
            // 
            this.cmdChangeViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdChangeViewMode.Location = new System.Drawing.Point(689, 6);
            this.cmdChangeViewMode.Margin = new System.Windows.Forms.Padding(0);
            this.cmdChangeViewMode.Name = "cmdChangeViewMode";
            this.cmdChangeViewMode.Size = new System.Drawing.Size(86, 34);
            this.cmdChangeViewMode.TabIndex = 9;
            this.cmdChangeViewMode.Text = "Advanced...";
            this.cmdChangeViewMode.UseVisualStyleBackColor = true;
            this.cmdChangeViewMode.Click += new System.EventHandler(this.cmdChangeViewMode_Click);
            // 
            // ctx
            // 
            this.ctx.Name = "ctx";
            this.ctx.Size = new System.Drawing.Size(61, 4);
            this.ctx.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctx_ItemClicked);
            // 
            // pnlMgr
            // 
            this.pnlMgr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMgr.Controls.Add(this.cmdChangeViewMode);
            this.pnlMgr.Controls.Add(this.olv);
            this.pnlMgr.Controls.Add(this.cmdSetRecipients);
            this.pnlMgr.Controls.Add(this.cmdCancel);
            this.pnlMgr.Controls.Add(this.flowLayoutPanel1);
            this.pnlMgr.Location = new System.Drawing.Point(1, 1);
            this.pnlMgr.Name = "pnlMgr";
            this.pnlMgr.Size = new System.Drawing.Size(778, 159);
            this.pnlMgr.TabIndex = 48;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.filterPanel);
            this.flowLayoutPanel1.Controls.Add(this.cmdAddContact);
            this.flowLayoutPanel1.Controls.Add(this.cmdEditContact);
            this.flowLayoutPanel1.Controls.Add(this.cmdDeleteContact);
            this.flowLayoutPanel1.Controls.Add(this.cmdUnselectAll);
            this.flowLayoutPanel1.Controls.Add(this.cmdSelectAll);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(5, 6);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(675, 34);
            this.flowLayoutPanel1.TabIndex = 48;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ctrlSearchBox);
            this.panel1.Location = new System.Drawing.Point(2, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(152, 34);
            this.panel1.TabIndex = 50;
            // 
            // ctrlSearchBox
            // 
            this.ctrlSearchBox.Location = new System.Drawing.Point(3, 6);
            this.ctrlSearchBox.MaximumSize = new System.Drawing.Size(2000, 20);
            this.ctrlSearchBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.ctrlSearchBox.Name = "ctrlSearchBox";
            this.ctrlSearchBox.Size = new System.Drawing.Size(146, 20);
            this.ctrlSearchBox.TabIndex = 2;
            this.ctrlSearchBox.TextChanged += new System.EventHandler(this.ctrlSearchBox_TextChanged);
            // 
            // filterPanel
            // 
            this.filterPanel.Controls.Add(this.cboFilterType);
            this.filterPanel.Controls.Add(this.labelCboFilterType);
            this.filterPanel.Location = new System.Drawing.Point(158, 0);
            this.filterPanel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(169, 34);
            this.filterPanel.TabIndex = 47;
            // 
            // cboFilterType
            // 
            this.cboFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFilterType.FormattingEnabled = true;
            this.cboFilterType.Location = new System.Drawing.Point(41, 6);
            this.cboFilterType.Name = "cboFilterType";
            this.cboFilterType.Size = new System.Drawing.Size(122, 21);
            this.cboFilterType.TabIndex = 3;
            this.cboFilterType.SelectedIndexChanged += new System.EventHandler(this.cboFilterType_SelectedIndexChanged);
            // 
            // labelCboFilterType
            // 
            this.labelCboFilterType.AutoSize = true;
            this.labelCboFilterType.Location = new System.Drawing.Point(6, 9);
            this.labelCboFilterType.Margin = new System.Windows.Forms.Padding(0);
            this.labelCboFilterType.Name = "labelCboFilterType";
            this.labelCboFilterType.Size = new System.Drawing.Size(32, 13);
            this.labelCboFilterType.TabIndex = 39;
            this.labelCboFilterType.Text = "Filter:";
            // 
            // cmdAddContact
            // 
            this.cmdAddContact.Location = new System.Drawing.Point(331, 0);
            this.cmdAddContact.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdAddContact.Name = "cmdAddContact";
            this.cmdAddContact.Size = new System.Drawing.Size(50, 34);
            this.cmdAddContact.TabIndex = 4;
            this.cmdAddContact.Text = "Add...";
            this.cmdAddContact.UseVisualStyleBackColor = true;
            this.cmdAddContact.Click += new System.EventHandler(this.cmdAddContact_Click);
            // 
            // cmdEditContact
            // 
            this.cmdEditContact.Location = new System.Drawing.Point(385, 0);
            this.cmdEditContact.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdEditContact.Name = "cmdEditContact";
            this.cmdEditContact.Size = new System.Drawing.Size(50, 34);
            this.cmdEditContact.TabIndex = 5;
            this.cmdEditContact.Text = "Edit...";
            this.cmdEditContact.UseVisualStyleBackColor = true;
            this.cmdEditContact.Click += new System.EventHandler(this.cmdEditContact_Click);
            // 
            // cmdDeleteContact
            // 
            this.cmdDeleteContact.Location = new System.Drawing.Point(439, 0);
            this.cmdDeleteContact.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdDeleteContact.Name = "cmdDeleteContact";
            this.cmdDeleteContact.Size = new System.Drawing.Size(50, 34);
            this.cmdDeleteContact.TabIndex = 6;
            this.cmdDeleteContact.Text = "Delete";
            this.cmdDeleteContact.UseVisualStyleBackColor = true;
            this.cmdDeleteContact.Click += new System.EventHandler(this.cmdDeleteContact_Click);
            // 
            // cmdUnselectAll
            // 
            this.cmdUnselectAll.Location = new System.Drawing.Point(493, 0);
            this.cmdUnselectAll.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdUnselectAll.Name = "cmdUnselectAll";
            this.cmdUnselectAll.Size = new System.Drawing.Size(86, 34);
            this.cmdUnselectAll.TabIndex = 7;
            this.cmdUnselectAll.Text = "Unselect All";
            this.cmdUnselectAll.UseVisualStyleBackColor = true;
            this.cmdUnselectAll.Click += new System.EventHandler(this.cmdUnselectAll_Click);
            // 
            // cmdSelectAll
            // 
            this.cmdSelectAll.Location = new System.Drawing.Point(583, 0);
            this.cmdSelectAll.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdSelectAll.Name = "cmdSelectAll";
            this.cmdSelectAll.Size = new System.Drawing.Size(86, 34);
            this.cmdSelectAll.TabIndex = 8;
            this.cmdSelectAll.Text = "Select All";
            this.cmdSelectAll.UseVisualStyleBackColor = true;
            this.cmdSelectAll.Click += new System.EventHandler(this.cmdSelectAll_Click);
            // 
            // pnlNoMgr
            // 
            this.pnlNoMgr.Controls.Add(this.lblReason);
            this.pnlNoMgr.Location = new System.Drawing.Point(51, 94);
            this.pnlNoMgr.Name = "pnlNoMgr";
            this.pnlNoMgr.Size = new System.Drawing.Size(458, 44);
            this.pnlNoMgr.TabIndex = 49;
            // 
            // lblReason
            // 
            this.lblReason.AutoSize = true;
            this.lblReason.Location = new System.Drawing.Point(15, 14);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new System.Drawing.Size(297, 13);
            this.lblReason.TabIndex = 0;
            this.lblReason.Text = "You are not authenticated.  Please login to manage Contacts.";
            // 
            // ctrlContactManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlNoMgr);
            this.Controls.Add(this.pnlMgr);
            this.Name = "ctrlContactManager";
            this.Size = new System.Drawing.Size(782, 164);
            ((System.ComponentModel.ISupportInitialize)(this.olv)).EndInit();
            this.pnlMgr.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            this.pnlNoMgr.ResumeLayout(false);
            this.pnlNoMgr.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView olv;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdSetRecipients;
        private System.Windows.Forms.Button cmdChangeViewMode;
        private System.Windows.Forms.ContextMenuStrip ctx;
        private System.Windows.Forms.Panel pnlMgr;
        private System.Windows.Forms.Panel pnlNoMgr;
        private System.Windows.Forms.Label lblReason;
        private SELVILOR.Printer.Controls.ctrlSearchBox ctrlSearchBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel filterPanel;
        private System.Windows.Forms.Label labelCboFilterType;
        private System.Windows.Forms.Button cmdDeleteContact;
        private System.Windows.Forms.Button cmdEditContact;
        private System.Windows.Forms.Button cmdUnselectAll;
        private System.Windows.Forms.Button cmdSelectAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cboFilterType;
        private System.Windows.Forms.Button cmdAddContact;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
    }
}
