namespace EvneTra
{
    partial class ConferenceRinging
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelIcon;
        private System.Windows.Forms.Label labelRingingStatusText;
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelRingingStatusText = new System.Windows.Forms.Label();
            this.labelIcon = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelRingingStatusText
            // 
            this.labelRingingStatusText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRingingStatusText.ForeColor = System.Drawing.Color.White;
            this.labelRingingStatusText.Location = new System.Drawing.Point(25, 6);
            this.labelRingingStatusText.Name = "labelRingingStatusText";
            this.labelRingingStatusText.Size = new System.Drawing.Size(160, 16);
            this.labelRingingStatusText.TabIndex = 0;
            this.labelRingingStatusText.Text = "发起振铃提醒";
            // 
            // labelIcon
            // 
            this.labelIcon.Image = global::EvneTra.Properties.Resources.RingingIcon;
            this.labelIcon.Location = new System.Drawing.Point(1, 2);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(20, 20);
            this.labelIcon.TabIndex = 0;
            // 
            // ConferenceRinging
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.SkyBlue;
            this.Controls.Add(this.labelRingingStatusText);
            this.Controls.Add(this.labelIcon);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "ConferenceRinging";
            this.Size = new System.Drawing.Size(188, 24);
            this.Load += new System.EventHandler(this.ConferenceRinging_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
