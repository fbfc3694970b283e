using BrightIdeasSoftware;

namespace SELVILOR.Printer
{
    partial class frmMain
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.cmdStartFax = new System.Windows.Forms.Button();
            this.cmdAddDoc = new System.Windows.Forms.Button();
            this.cmdDeleteDoc = new System.Windows.Forms.Button();
            this.cmdSettings = new System.Windows.Forms.Button();
            this.ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.olv = new BrightIdeasSoftware.ObjectListView();
            this.sb = new System.Windows.Forms.StatusStrip();
            this.sbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.olv)).BeginInit();
            this.sb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdStartFax
            // 
            this.cmdStartFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdStartFax.Location = new System.Drawing.Point(25, 408);
            this.cmdStartFax.Name = "cmdStartFax";
            this.cmdStartFax.Size = new System.Drawing.Size(62, 53);
            this.cmdStartFax.TabIndex = 0;
            this.cmdStartFax.Text = "Start Fax";
            this.cmdStartFax.UseVisualStyleBackColor = true;
            this.cmdStartFax.Click += new System.EventHandler(this.cmdStartFax_Click);
            // 
            // cmdAddDoc
            // 
            this.cmdAddDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdAddDoc.Location = new System.Drawing.Point(126, 408);
            this.cmdAddDoc.Name = "cmdAddDoc";
            this.cmdAddDoc.Size = new System.Drawing.Size(62, 53);
            this.cmdAddDoc.TabIndex = 1;
            this.cmdAddDoc.Text = "Add Doc";
            this.cmdAddDoc.UseVisualStyleBackColor = true;
            this.cmdAddDoc.Click += new System.EventHandler(this.cmdAddDoc_Click);
            // 
            // cmdDeleteDoc
            // 
            this.cmdDeleteDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDeleteDoc.Location = new System.Drawing.Point(226, 408);
            this.cmdDeleteDoc.Name = "cmdDeleteDoc";
            this.cmdDeleteDoc.Size = new System.Drawing.Size(62, 53);
            this.cmdDeleteDoc.TabIndex = 2;
            this.cmdDeleteDoc.Text = "Delete";
            this.cmdDeleteDoc.UseVisualStyleBackColor = true;
            this.cmdDeleteDoc.Click += new System.EventHandler(this.cmdDeleteDoc_Click);
            // 
            // cmdSettings
            // 
            this.cmdSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSettings.Location = new System.Drawing.Point(327, 408);
            this.cmdSettings.Name = "cmdSettings";
            this.cmdSettings.Size = new System.Drawing.Size(62, 53);
            this.cmdSettings.TabIndex = 3;
            this.cmdSettings.Text = "Settings";
            this.cmdSettings.UseVisualStyleBackColor = true;
            this.cmdSettings.Click += new System.EventHandler(this.cmdSettings_Click);
            // 
            // ctx
            // 
            this.ctx.Name = "ctx";
            this.ctx.Size = new System.Drawing.Size(61, 4);
            this.ctx.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctx_ItemClicked);
            // 
            // olv
            // 
            this.olv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olv.EmptyListMsg = "No Documents";
            this.olv.FullRowSelect = true;
            this.olv.Location = new System.Drawing.Point(12, 123);
            this.olv.MultiSelect = false;
            this.olv.Name = "olv";
            this.olv.Size = new System.Drawing.Size(388, 262);
            this.olv.TabIndex = 5;
            this.olv.UseCompatibleStateImageBehavior = false;
            this.olv.View = System.Windows.Forms.View.Details;
            this.olv.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.olv_CellRightClick);
            // 
            // sb
            // 
            this.sb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbStatus});
            this.sb.Location = new System.Drawing.Point(0, 476);
            this.sb.Name = "sb";
            this.sb.Size = new System.Drawing.Size(412, 22);
            this.sb.TabIndex = 8;
            this.sb.Text = "statusStrip1";
            // 
            // sbStatus
            // 
            this.sbStatus.Name = "sbStatus";
            this.sbStatus.Size = new System.Drawing.Size(58, 17);
            this.sbStatus.Text = "Status: Ok";
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.White;
            this.picLogo.Image = global::SELVILOR.Printer.Properties.Resources.wf_logo_385_98;
            this.picLogo.Location = new System.Drawing.Point(12, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(388, 100);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLogo.TabIndex = 6;
            this.picLogo.TabStop = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 498);
            this.Controls.Add(this.sb);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.olv);
            this.Controls.Add(this.cmdSettings);
            this.Controls.Add(this.cmdDeleteDoc);
            this.Controls.Add(this.cmdAddDoc);
            this.Controls.Add(this.cmdStartFax);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(420, 525);
            this.Name = MODNAME;
            this.Text = "PrireNia Printer";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.olv)).EndInit();
            this.sb.ResumeLayout(false);
            this.sb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        //the menu buttons...
        private System.Windows.Forms.Button cmdStartFax;
        private System.Windows.Forms.Button cmdAddDoc;
        private System.Windows.Forms.Button cmdDeleteDoc;
        private System.Windows.Forms.Button cmdSettings;
        //item right-click context menu
        private System.Windows.Forms.ContextMenuStrip ctx;
        private System.Windows.Forms.ToolTip tt;
        //the main viewing grid of our documents
        private BrightIdeasSoftware.ObjectListView olv;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.StatusStrip sb;
        private System.Windows.Forms.ToolStripStatusLabel sbStatus;
    }
}
