namespace EvneTra
{
    partial class DispatchLayout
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelReceived = new System.Windows.Forms.Panel();
            this.dispatchLeft1 = new EvneTra.DispatchLeft();
            this.m_dialogSend = new EvneTra.ConferenceDialogSend();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dispatchLeft1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_dialogSend);
            this.splitContainer1.Panel2.Controls.Add(this.panelReceived);
            this.splitContainer1.Size = new System.Drawing.Size(696, 502);
            this.splitContainer1.SplitterDistance = 270;
            this.splitContainer1.TabIndex = 0;
            // 
            // panelReceived
            // 
            this.panelReceived.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelReceived.AutoScroll = true;
            this.panelReceived.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelReceived.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelReceived.Location = new System.Drawing.Point(3, 3);
            this.panelReceived.Name = "panelReceived";
            this.panelReceived.Size = new System.Drawing.Size(416, 245);
            this.panelReceived.TabIndex = 5;
            // 
            // dispatchLeft1
            // 
            this.dispatchLeft1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dispatchLeft1.BackColor = System.Drawing.Color.Transparent;
            this.dispatchLeft1.Location = new System.Drawing.Point(3, 3);
            this.dispatchLeft1.Name = "dispatchLeft1";
            this.dispatchLeft1.Size = new System.Drawing.Size(264, 496);
            this.dispatchLeft1.TabIndex = 0;
            // 
            // m_dialogSend
            // 
            this.m_dialogSend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dialogSend.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_dialogSend.LocalMsgId = 0;
            this.m_dialogSend.Location = new System.Drawing.Point(3, 254);
            this.m_dialogSend.Name = "m_dialogSend";
            this.m_dialogSend.Size = new System.Drawing.Size(416, 245);
            this.m_dialogSend.TabIndex = 6;
            // 
            // DispatchLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DispatchLayout";
            this.Size = new System.Drawing.Size(696, 502);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private DispatchLeft dispatchLeft1;
        private ConferenceDialogSend m_dialogSend;
        private System.Windows.Forms.Panel panelReceived;

    }


}
