namespace EvneTra
{
    partial class VideoDialog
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

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.labelDialogName = new System.Windows.Forms.Label();
            this.labelAV = new System.Windows.Forms.Label();
            this.labelSignal = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panelBottomContainer = new System.Windows.Forms.Panel();
            this.buttonRecord = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelBottomContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDialogName
            // 
            this.labelDialogName.AutoSize = true;
            this.labelDialogName.BackColor = System.Drawing.Color.Transparent;
            this.labelDialogName.ForeColor = System.Drawing.Color.White;
            this.labelDialogName.Location = new System.Drawing.Point(4, 4);
            this.labelDialogName.Name = "labelDialogName";
            this.labelDialogName.TabIndex = 0;
            // 
            // labelAV
            // 
            this.labelAV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAV.AutoSize = true;
            this.labelAV.BackColor = System.Drawing.Color.Transparent;
            this.labelAV.ForeColor = System.Drawing.Color.Lime;
            this.labelAV.Location = new System.Drawing.Point(200, 4);
            this.labelAV.Name = "labelAV";
            this.labelAV.TabIndex = 1;
            // 
            // labelSignal
            // 
            this.labelSignal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSignal.AutoSize = true;
            this.labelSignal.BackColor = System.Drawing.Color.Transparent;
            this.labelSignal.ForeColor = System.Drawing.Color.White;
            this.labelSignal.Location = new System.Drawing.Point(150, 4);
            this.labelSignal.Name = "labelSignal";
            this.labelSignal.TabIndex = 2;
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelStatus.ForeColor = System.Drawing.Color.White;
            this.labelStatus.Location = new System.Drawing.Point(20, 70);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(200, 20);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelBottomContainer
            // 
            this.panelBottomContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(44)))), ((int)(((byte)(56)))));
            this.panelBottomContainer.Controls.Add(this.buttonClose);
            this.panelBottomContainer.Controls.Add(this.buttonRecord);
            this.panelBottomContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottomContainer.Name = "panelBottomContainer";
            this.panelBottomContainer.Size = new System.Drawing.Size(240, 26);
            this.panelBottomContainer.TabIndex = 4;
            this.panelBottomContainer.Visible = false;
            // 
            // buttonRecord
            // 
            this.buttonRecord.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRecord.ForeColor = System.Drawing.Color.White;
            this.buttonRecord.Name = "buttonRecord";
            this.buttonRecord.Size = new System.Drawing.Size(80, 26);
            this.buttonRecord.TabIndex = 0;
            this.buttonRecord.Text = "录像";
            this.buttonRecord.Click += new System.EventHandler(this.buttonRecord_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.ForeColor = System.Drawing.Color.White;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(60, 26);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // VideoDialog
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panelBottomContainer);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelSignal);
            this.Controls.Add(this.labelAV);
            this.Controls.Add(this.labelDialogName);
            this.Name = "VideoDialog";
            this.Size = new System.Drawing.Size(240, 160);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VideoDialog_MouseDown);
            this.panelBottomContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labelDialogName;
        private System.Windows.Forms.Label labelAV;
        private System.Windows.Forms.Label labelSignal;
        private System.Windows.Forms.Label labelStatus;
        public System.Windows.Forms.Panel panelBottomContainer;
        private System.Windows.Forms.Button buttonRecord;
        private System.Windows.Forms.Button buttonClose;
    }
}
