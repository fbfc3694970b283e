namespace SELVILOR.Printer
{
	partial class frmSettings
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
			this.grpLogin = new System.Windows.Forms.GroupBox();
			this.cmdChangeLogin = new System.Windows.Forms.Button();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.grpAdvanced = new System.Windows.Forms.GroupBox();
			this.txtEncoding = new System.Windows.Forms.TextBox();
			this.txtEndpoint = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.chkDeleteFiles = new System.Windows.Forms.CheckBox();
			this.chkAllowSaveTiff = new System.Windows.Forms.CheckBox();
			this.chkDebug = new System.Windows.Forms.CheckBox();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.grpLogin.SuspendLayout();
			this.grpAdvanced.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpLogin
			// 
			this.grpLogin.Controls.Add(this.cmdChangeLogin);
			this.grpLogin.Controls.Add(this.lblProduct);
			this.grpLogin.Controls.Add(this.lblUser);
			this.grpLogin.Controls.Add(this.label2);
			this.grpLogin.Controls.Add(this.label1);
			this.grpLogin.Location = new System.Drawing.Point(12, 12);
			this.grpLogin.Name = "grpLogin";
			this.grpLogin.Size = new System.Drawing.Size(336, 104);
			this.grpLogin.TabIndex = 0;
			this.grpLogin.TabStop = false;
			this.grpLogin.Text = "Login";
			// 
			// cmdChangeLogin
			// 
			this.cmdChangeLogin.Location = new System.Drawing.Point(15, 70);
			this.cmdChangeLogin.Name = "cmdChangeLogin";
			this.cmdChangeLogin.Size = new System.Drawing.Size(110, 23);
			this.cmdChangeLogin.TabIndex = 0;
			this.cmdChangeLogin.Text = "Change Login...";
			this.cmdChangeLogin.UseVisualStyleBackColor = true;
			this.cmdChangeLogin.Click += new System.EventHandler(this.cmdChangeLogin_Click);
			// 
			// lblProduct
			// 
			this.lblProduct.AutoSize = true;
			this.lblProduct.Location = new System.Drawing.Point(80, 46);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(0, 13);
			this.lblProduct.TabIndex = 4;
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(80, 24);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(0, 13);
			this.lblUser.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Product:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "User:";
			// 
			// grpAdvanced
			// 
			this.grpAdvanced.Controls.Add(this.txtEncoding);
			this.grpAdvanced.Controls.Add(this.txtEndpoint);
			this.grpAdvanced.Controls.Add(this.label4);
			this.grpAdvanced.Controls.Add(this.label3);
			this.grpAdvanced.Controls.Add(this.chkDeleteFiles);
			this.grpAdvanced.Controls.Add(this.chkAllowSaveTiff);
			this.grpAdvanced.Controls.Add(this.chkDebug);
			this.grpAdvanced.Location = new System.Drawing.Point(12, 124);
			this.grpAdvanced.Name = "grpAdvanced";
			this.grpAdvanced.Size = new System.Drawing.Size(336, 160);
			this.grpAdvanced.TabIndex = 1;
			this.grpAdvanced.TabStop = false;
			this.grpAdvanced.Text = "Advanced";
			// 
			// txtEncoding
			// 
			this.txtEncoding.Location = new System.Drawing.Point(100, 125);
			this.txtEncoding.Name = "txtEncoding";
			this.txtEncoding.Size = new System.Drawing.Size(80, 20);
			this.txtEncoding.TabIndex = 4;
			// 
			// txtEndpoint
			// 
			this.txtEndpoint.Location = new System.Drawing.Point(100, 97);
			this.txtEndpoint.Name = "txtEndpoint";
			this.txtEndpoint.Size = new System.Drawing.Size(220, 20);
			this.txtEndpoint.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(75, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "API Encoding:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(75, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "API Endpoint:";
			// 
			// chkDeleteFiles
			// 
			this.chkDeleteFiles.AutoSize = true;
			this.chkDeleteFiles.Location = new System.Drawing.Point(15, 70);
			this.chkDeleteFiles.Name = "chkDeleteFiles";
			this.chkDeleteFiles.Size = new System.Drawing.Size(136, 17);
			this.chkDeleteFiles.TabIndex = 2;
			this.chkDeleteFiles.Text = "Delete temporary files";
			this.chkDeleteFiles.UseVisualStyleBackColor = true;
			// 
			// chkAllowSaveTiff
			// 
			this.chkAllowSaveTiff.AutoSize = true;
			this.chkAllowSaveTiff.Location = new System.Drawing.Point(15, 47);
			this.chkAllowSaveTiff.Name = "chkAllowSaveTiff";
			this.chkAllowSaveTiff.Size = new System.Drawing.Size(137, 17);
			this.chkAllowSaveTiff.TabIndex = 1;
			this.chkAllowSaveTiff.Text = "Allow saving TIFF files";
			this.chkAllowSaveTiff.UseVisualStyleBackColor = true;
			// 
			// chkDebug
			// 
			this.chkDebug.AutoSize = true;
			this.chkDebug.Location = new System.Drawing.Point(15, 24);
			this.chkDebug.Name = "chkDebug";
			this.chkDebug.Size = new System.Drawing.Size(112, 17);
			this.chkDebug.TabIndex = 0;
			this.chkDebug.Text = "Debug log window";
			this.chkDebug.UseVisualStyleBackColor = true;
			// 
			// cmdSave
			// 
			this.cmdSave.Location = new System.Drawing.Point(192, 294);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(75, 23);
			this.cmdSave.TabIndex = 2;
			this.cmdSave.Text = "OK";
			this.cmdSave.UseVisualStyleBackColor = true;
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(273, 294);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			// 
			// frmSettings
			// 
			this.AcceptButton = this.cmdSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(360, 329);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdSave);
			this.Controls.Add(this.grpAdvanced);
			this.Controls.Add(this.grpLogin);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PrireNia Settings";
			this.grpLogin.ResumeLayout(false);
			this.grpLogin.PerformLayout();
			this.grpAdvanced.ResumeLayout(false);
			this.grpAdvanced.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox grpLogin;
		private System.Windows.Forms.Button cmdChangeLogin;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpAdvanced;
		private System.Windows.Forms.TextBox txtEncoding;
		private System.Windows.Forms.TextBox txtEndpoint;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkDeleteFiles;
		private System.Windows.Forms.CheckBox chkAllowSaveTiff;
		private System.Windows.Forms.CheckBox chkDebug;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Button cmdCancel;
	}
}
