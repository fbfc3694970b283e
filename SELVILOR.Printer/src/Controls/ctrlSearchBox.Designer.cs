namespace SELVILOR.Printer.Controls {
    partial class ctrlSearchBox {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent() {
            txt = new System.Windows.Forms.TextBox();
            pnl = new System.Windows.Forms.Panel();
            imgRight = new System.Windows.Forms.PictureBox();
            imgLeft = new System.Windows.Forms.PictureBox();
            pnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(imgRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(imgLeft)).BeginInit();
            SuspendLayout();
            // 
            // txt
            // 
            txt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txt.Location = new System.Drawing.Point(18, 1);
            txt.Name = "txt";
            txt.Size = new System.Drawing.Size(60, 13);
            txt.TabIndex = 0;
            txt.TextChanged += txt_TextChanged;
            // 
            // pnl
            // 
            pnl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnl.BackColor = System.Drawing.SystemColors.Window;
            pnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            pnl.Controls.Add(txt);
            pnl.Location = new System.Drawing.Point(0, 0);
            pnl.Name = "pnl";
            pnl.Size = new System.Drawing.Size(100, 20);
            pnl.TabIndex = 1;
            // 
            // imgRight
            // 
            imgRight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            imgRight.BackColor = System.Drawing.SystemColors.Window;
            imgRight.Image = Properties.Resources.ion_Close_08;
            imgRight.Location = new System.Drawing.Point(82, 2);
            imgRight.Name = "imgRight";
            imgRight.Size = new System.Drawing.Size(16, 16);
            imgRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            imgRight.TabIndex = 3;
            imgRight.TabStop = false;
            imgRight.Click += imgRight_Click;
            // 
            // imgLeft
            // 
            imgLeft.BackColor = System.Drawing.SystemColors.Window;
            imgLeft.Image = Properties.Resources.ion_Search_12;
            imgLeft.Location = new System.Drawing.Point(2, 2);
            imgLeft.Name = "imgLeft";
            imgLeft.Size = new System.Drawing.Size(16, 16);
            imgLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            imgLeft.TabIndex = 2;
            imgLeft.TabStop = false;
            imgLeft.Click += imgLeft_Click;
            // 
            // ctrlSearchBox
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(imgRight);
            Controls.Add(imgLeft);
            Controls.Add(pnl);
            MaximumSize = new System.Drawing.Size(2000, 20);
            MinimumSize = new System.Drawing.Size(100, 20);
            Name = "ctrlSearchBox";
            Size = new System.Drawing.Size(100, 20);
            pnl.ResumeLayout(false);
            pnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(imgRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(imgLeft)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox txt;
        private System.Windows.Forms.Panel pnl;
        private System.Windows.Forms.PictureBox imgLeft;
        private System.Windows.Forms.PictureBox imgRight;
    }
}
