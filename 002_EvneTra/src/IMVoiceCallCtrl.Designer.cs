namespace EvneTra
{
    partial class IMVoiceCallCtrl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            this.linkLabelVoiceCall = new System.Windows.Forms.LinkLabel();
            this.linkLabelDownload = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkLabelVoiceCall
            // 
            this.linkLabelVoiceCall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelVoiceCall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelVoiceCall.Image = global::EvneTra.Properties.Resources.IMInitiateVoiceCall;
            this.linkLabelVoiceCall.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelVoiceCall.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelVoiceCall.LinkColor = System.Drawing.Color.White;
            this.linkLabelVoiceCall.Location = new System.Drawing.Point(1, 1);
            this.linkLabelVoiceCall.Name = "linkLabelVoiceCall";
            this.linkLabelVoiceCall.Size = new System.Drawing.Size(241, 20);
            this.linkLabelVoiceCall.TabIndex = 0;
            this.linkLabelVoiceCall.TabStop = true;
            this.linkLabelVoiceCall.Text = "发起语音通话";
            this.linkLabelVoiceCall.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabelVoiceCall.Click += new System.EventHandler(this.linkLabelVoiceCall_Click);
            this.linkLabelVoiceCall.MouseEnter += new System.EventHandler(this.linkLabelVoiceCall_MouseEnter);
            this.linkLabelVoiceCall.MouseLeave += new System.EventHandler(this.linkLabelVoiceCall_MouseLeave);
            // 
            // linkLabelDownload
            // 
            this.linkLabelDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelDownload.AutoSize = true;
            this.linkLabelDownload.LinkColor = System.Drawing.Color.DodgerBlue;
            this.linkLabelDownload.Location = new System.Drawing.Point(248, 5);
            this.linkLabelDownload.Name = "linkLabelDownload";
            this.linkLabelDownload.Size = new System.Drawing.Size(29, 12);
            this.linkLabelDownload.TabIndex = 1;
            this.linkLabelDownload.TabStop = true;
            this.linkLabelDownload.Text = "下载";
            this.linkLabelDownload.Visible = false;
            this.linkLabelDownload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDownload_LinkClicked);
            // 
            // IMVoiceCallCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.SkyBlue;
            this.Controls.Add(this.linkLabelDownload);
            this.Controls.Add(this.linkLabelVoiceCall);
            this.DoubleBuffered = true;
            this.Name = "IMVoiceCallCtrl";
            this.Size = new System.Drawing.Size(280, 22);
            this.Load += new System.EventHandler(this.IMVoiceCallCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel linkLabelVoiceCall;
        private System.Windows.Forms.LinkLabel linkLabelDownload;
    }
}
