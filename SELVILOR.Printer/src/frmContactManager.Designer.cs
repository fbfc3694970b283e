namespace SELVILOR.Printer
{
    partial class frmContactManager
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
            this.ctrl = new SELVILOR.Printer.ctrlContactManager();
            this.sb = new System.Windows.Forms.StatusStrip();
            this.sbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.sb.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctrl
            // 
            this.ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrl.Location = new System.Drawing.Point(0, 0);
            this.ctrl.Name = "ctrl";
            this.ctrl.Size = new System.Drawing.Size(833, 353);
            this.ctrl.TabIndex = 0;
            // 
            // sb
            // 
            this.sb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbStatus});
            this.sb.Location = new System.Drawing.Point(0, 353);
            this.sb.Name = "sb";
            this.sb.Size = new System.Drawing.Size(833, 22);
            this.sb.TabIndex = 1;
            this.sb.Text = "statusStrip1";
            // 
            // sbStatus
            // 
            this.sbStatus.Name = "sbStatus";
            this.sbStatus.Size = new System.Drawing.Size(62, 17);
            this.sbStatus.Text = "Status: OK";
            // 
            // frmContactManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(833, 375);
            this.Controls.Add(this.ctrl);
            this.Controls.Add(this.sb);
            this.Icon = global::SELVILOR.Printer.Properties.Resources.wflogo_icon;
            this.MinimumSize = new System.Drawing.Size(790, 402);
            this.Name = "frmContactManager";
            this.Text = "PrireNia Contact Manager";
            this.sb.ResumeLayout(false);
            this.sb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ctrlContactManager ctrl;
        private System.Windows.Forms.StatusStrip sb;
        private System.Windows.Forms.ToolStripStatusLabel sbStatus;
    }
}
