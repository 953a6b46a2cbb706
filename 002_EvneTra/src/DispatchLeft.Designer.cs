namespace EvneTra
{
    partial class DispatchLeft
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labellasttime = new System.Windows.Forms.Label();
            this.dialogInfo = new EvneTra.ConferenceDialogInfo();
            this.SuspendLayout();
            // 
            // labellasttime
            // 
            this.labellasttime.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labellasttime.Location = new System.Drawing.Point(3, 2);
            this.labellasttime.Name = "labellasttime";
            this.labellasttime.Size = new System.Drawing.Size(249, 22);
            this.labellasttime.TabIndex = 1;
            this.labellasttime.Text = "02:00:00";
            this.labellasttime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dialogInfo
            // 
            this.dialogInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dialogInfo.BackColor = System.Drawing.Color.White;
            this.dialogInfo.Location = new System.Drawing.Point(0, 25);
            this.dialogInfo.Name = "dialogInfo";
            this.dialogInfo.Size = new System.Drawing.Size(255, 438);
            this.dialogInfo.TabIndex = 0;
            // 
            // DispatchLeft
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labellasttime);
            this.Controls.Add(this.dialogInfo);
            this.Name = "DispatchLeft";
            this.Size = new System.Drawing.Size(255, 463);
            this.ResumeLayout(false);

        }

        #endregion
        private ConferenceDialogInfo dialogInfo;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label labellasttime;

        private Conference.Conf m_conf;
        private int iTime = 2 * 60 * 60;
    }
}
