namespace SELVILOR.Printer
{
    partial class frmContactManager2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmContactManager2));
            this.cmdAddContact = new System.Windows.Forms.Button();
            this.cmdEditContact = new System.Windows.Forms.Button();
            this.cmdDeleteContact = new System.Windows.Forms.Button();
            this.sb = new System.Windows.Forms.StatusStrip();
            this.sbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmdSetRecipients = new System.Windows.Forms.Button();
            this.cmdUnselectAll = new System.Windows.Forms.Button();
            this.textBoxSearchField = new System.Windows.Forms.TextBox();
            this.cboFilterType = new System.Windows.Forms.ComboBox();
            this.cmdChangeViewMode = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.labelCboFilterType = new System.Windows.Forms.Label();
            this.ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.cmdSelectAll = new System.Windows.Forms.Button();
            this.olv = new BrightIdeasSoftware.ObjectListView();
            this.sb.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.filterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdAddContact
            // 
            this.cmdAddContact.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cmdAddContact.Location = new System.Drawing.Point(313, 5);
            this.cmdAddContact.Margin = new System.Windows.Forms.Padding(8, 0, 2, 0);
            this.cmdAddContact.Name = "cmdAddContact";
            this.cmdAddContact.Size = new System.Drawing.Size(60, 33);
            this.cmdAddContact.TabIndex = 4;
            this.cmdAddContact.Text = "Add";
            this.cmdAddContact.UseVisualStyleBackColor = true;
            this.cmdAddContact.Click += new System.EventHandler(this.cmdAddContact_Click);
            // 
            // cmdEditContact
            // 
            this.cmdEditContact.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cmdEditContact.Location = new System.Drawing.Point(441, 5);
            this.cmdEditContact.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdEditContact.Name = "cmdEditContact";
            this.cmdEditContact.Size = new System.Drawing.Size(60, 33);
            this.cmdEditContact.TabIndex = 5;
            this.cmdEditContact.Text = "Edit";
            this.cmdEditContact.UseVisualStyleBackColor = true;
            this.cmdEditContact.Click += new System.EventHandler(this.cmdEditContact_Click);
            // 
            // cmdDeleteContact
            // 
            this.cmdDeleteContact.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cmdDeleteContact.Location = new System.Drawing.Point(377, 5);
            this.cmdDeleteContact.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdDeleteContact.Name = "cmdDeleteContact";
            this.cmdDeleteContact.Size = new System.Drawing.Size(60, 33);
            this.cmdDeleteContact.TabIndex = 6;
            this.cmdDeleteContact.Text = "Delete";
            this.cmdDeleteContact.UseVisualStyleBackColor = true;
            this.cmdDeleteContact.Click += new System.EventHandler(this.cmdDeleteContact_Click);
            // 
            // sb
            // 
            this.sb.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.sb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbStatus});
            this.sb.Location = new System.Drawing.Point(0, 353);
            this.sb.Name = "sb";
            this.sb.Size = new System.Drawing.Size(833, 22);
            this.sb.TabIndex = 7;
            this.sb.Text = "statusStrip";
            // 
            // sbStatus
            // 
            this.sbStatus.Name = "sbStatus";
            this.sbStatus.Size = new System.Drawing.Size(110, 17);
            this.sbStatus.Text = "Showing Contacts (0)";
            // 
            // cmdSetRecipients
            // 
            this.cmdSetRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSetRecipients.Location = new System.Drawing.Point(727, 300);
            this.cmdSetRecipients.Name = "cmdSetRecipients";
            this.cmdSetRecipients.Size = new System.Drawing.Size(86, 33);
            this.cmdSetRecipients.TabIndex = 9;
            this.cmdSetRecipients.Text = "OK";
            this.cmdSetRecipients.UseVisualStyleBackColor = true;
            this.cmdSetRecipients.Click += new System.EventHandler(this.cmdSetRecipients_Click);
            // 
            // cmdUnselectAll
            // 
            this.cmdUnselectAll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cmdUnselectAll.Location = new System.Drawing.Point(505, 5);
            this.cmdUnselectAll.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdUnselectAll.Name = "cmdUnselectAll";
            this.cmdUnselectAll.Size = new System.Drawing.Size(86, 33);
            this.cmdUnselectAll.TabIndex = 14;
            this.cmdUnselectAll.Text = "Unselect All";
            this.cmdUnselectAll.UseVisualStyleBackColor = true;
            this.cmdUnselectAll.Click += new System.EventHandler(this.cmdUnselectAll_Click);
            // 
            // textBoxSearchField
            // 
            this.textBoxSearchField.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxSearchField.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxSearchField.Location = new System.Drawing.Point(0, 0);
            this.textBoxSearchField.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxSearchField.Name = "textBoxSearchField";
            this.textBoxSearchField.Size = new System.Drawing.Size(154, 20);
            this.textBoxSearchField.TabIndex = 16;
            this.textBoxSearchField.TextChanged += new System.EventHandler(this.textBoxSearchField_TextChanged);
            this.textBoxSearchField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxSearchField_KeyUp);
            // 
            // cboFilterType
            // 
            this.cboFilterType.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cboFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFilterType.FormattingEnabled = true;
            this.cboFilterType.Location = new System.Drawing.Point(0, 14);
            this.cboFilterType.Name = "cboFilterType";
            this.cboFilterType.Size = new System.Drawing.Size(145, 21);
            this.cboFilterType.TabIndex = 34;
            this.cboFilterType.SelectedIndexChanged += new System.EventHandler(this.cboFilterType_SelectedIndexChanged);
            // 
            // cmdChangeViewMode
            // 
            this.cmdChangeViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdChangeViewMode.Location = new System.Drawing.Point(727, 17);
            this.cmdChangeViewMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 4);
            this.cmdChangeViewMode.Name = "cmdChangeViewMode";
            this.cmdChangeViewMode.Size = new System.Drawing.Size(86, 33);
            this.cmdChangeViewMode.TabIndex = 35;
            this.cmdChangeViewMode.Text = "Advanced...";
            this.cmdChangeViewMode.UseVisualStyleBackColor = true;
            this.cmdChangeViewMode.Visible = false;
            this.cmdChangeViewMode.Click += new System.EventHandler(this.cmdChangeViewMode_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Location = new System.Drawing.Point(635, 300);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(86, 33);
            this.cmdCancel.TabIndex = 37;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // labelCboFilterType
            // 
            this.labelCboFilterType.AutoSize = true;
            this.labelCboFilterType.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCboFilterType.Location = new System.Drawing.Point(0, 0);
            this.labelCboFilterType.Margin = new System.Windows.Forms.Padding(0);
            this.labelCboFilterType.Name = "labelCboFilterType";
            this.labelCboFilterType.Size = new System.Drawing.Size(59, 13);
            this.labelCboFilterType.TabIndex = 39;
            this.labelCboFilterType.Text = "Type Filter:";
            // 
            // ctx
            // 
            this.ctx.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctx.Name = "ctx";
            this.ctx.Size = new System.Drawing.Size(61, 4);
            this.ctx.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctx_ItemClicked);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.textBoxSearchField);
            this.flowLayoutPanel1.Controls.Add(this.filterPanel);
            this.flowLayoutPanel1.Controls.Add(this.cmdAddContact);
            this.flowLayoutPanel1.Controls.Add(this.cmdDeleteContact);
            this.flowLayoutPanel1.Controls.Add(this.cmdEditContact);
            this.flowLayoutPanel1.Controls.Add(this.cmdUnselectAll);
            this.flowLayoutPanel1.Controls.Add(this.cmdSelectAll);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 13);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(688, 41);
            this.flowLayoutPanel1.TabIndex = 40;
            // 
            // filterPanel
            // 
            this.filterPanel.Controls.Add(this.labelCboFilterType);
            this.filterPanel.Controls.Add(this.cboFilterType);
            this.filterPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.filterPanel.Location = new System.Drawing.Point(158, 2);
            this.filterPanel.Margin = new System.Windows.Forms.Padding(4, 2, 2, 1);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(145, 35);
            this.filterPanel.TabIndex = 41;
            // 
            // cmdSelectAll
            // 
            this.cmdSelectAll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cmdSelectAll.Location = new System.Drawing.Point(595, 5);
            this.cmdSelectAll.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdSelectAll.Name = "cmdSelectAll";
            this.cmdSelectAll.Size = new System.Drawing.Size(86, 33);
            this.cmdSelectAll.TabIndex = 42;
            this.cmdSelectAll.Text = "Select All";
            this.cmdSelectAll.UseVisualStyleBackColor = true;
            this.cmdSelectAll.Click += new System.EventHandler(this.cmdSelectAll_Click);
            // 
            // olv
            // 
            this.olv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olv.CheckBoxes = true;
            this.olv.EmptyListMsg = "No Contacts Found";
            this.olv.FullRowSelect = true;
            this.olv.Location = new System.Drawing.Point(12, 54);
            this.olv.MultiSelect = false;
            this.olv.Name = "olv";
            this.olv.Size = new System.Drawing.Size(801, 233);
            this.olv.TabIndex = 41;
            this.olv.UseCompatibleStateImageBehavior = false;
            this.olv.View = System.Windows.Forms.View.Details;
            this.olv.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.olv_CellRightClick);
            this.olv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.olv_ItemChecked);
            // 
            // frmContactManager2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(833, 375);
            this.Controls.Add(this.olv);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdSetRecipients);
            this.Controls.Add(this.sb);
            this.Controls.Add(this.cmdChangeViewMode);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(790, 402);
            this.Name = "frmContactManager2";
            this.Text = "PrireNia Contact Manager";
            this.sb.ResumeLayout(false);
            this.sb.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdAddContact;
        private System.Windows.Forms.Button cmdEditContact;
        private System.Windows.Forms.Button cmdDeleteContact;
        private System.Windows.Forms.StatusStrip sb;
        private System.Windows.Forms.ToolStripStatusLabel sbStatus;
        private System.Windows.Forms.Button cmdSetRecipients;
        private System.Windows.Forms.Button cmdUnselectAll;
        private System.Windows.Forms.TextBox textBoxSearchField;
        private System.Windows.Forms.ComboBox cboFilterType;
        private System.Windows.Forms.Button cmdChangeViewMode;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label labelCboFilterType;
        private System.Windows.Forms.ContextMenuStrip ctx;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel filterPanel;
        private BrightIdeasSoftware.ObjectListView olv;
        private System.Windows.Forms.Button cmdSelectAll;
    }
}
