namespace EvneTra
{
    partial class MapReviewPanel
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
            this.components = new System.ComponentModel.Container();
            this.panelVideo = new System.Windows.Forms.Panel();
            this.splitContainer_Map = new System.Windows.Forms.SplitContainer();
            this.splitContainer_Switch = new System.Windows.Forms.SplitContainer();
            this.menuIndoorMap = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TSMIBackToOutdoorMap = new System.Windows.Forms.ToolStripMenuItem();
            this.graphControlIndoorMap = new SelraRix.IndoorPositioning.GraphControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Map)).BeginInit();
            this.splitContainer_Map.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Switch)).BeginInit();
            this.splitContainer_Switch.Panel1.SuspendLayout();
            this.splitContainer_Switch.Panel2.SuspendLayout();
            this.splitContainer_Switch.SuspendLayout();
            this.menuIndoorMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelVideo
            // 
            this.panelVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelVideo.BackColor = System.Drawing.Color.Black;
            this.panelVideo.Location = new System.Drawing.Point(313, 0);
            this.panelVideo.Name = "panelVideo";
            this.panelVideo.Size = new System.Drawing.Size(352, 288);
            this.panelVideo.TabIndex = 0;
            this.panelVideo.Visible = false;
            // 
            // splitContainer_Map
            // 
            this.splitContainer_Map.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Map.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Map.Name = "splitContainer_Map";
            // 
            // splitContainer_Map.Panel2
            // 
            this.splitContainer_Map.Panel2.Resize += new System.EventHandler(this.splitContainer_Map_Panel2_Resize);
            this.splitContainer_Map.Panel2Collapsed = true;
            this.splitContainer_Map.Size = new System.Drawing.Size(665, 511);
            this.splitContainer_Map.SplitterDistance = 415;
            this.splitContainer_Map.TabIndex = 1;
            // 
            // splitContainer_Switch
            // 
            this.splitContainer_Switch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Switch.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Switch.Name = "splitContainer_Switch";
            // 
            // splitContainer_Switch.Panel1
            // 
            this.splitContainer_Switch.Panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.splitContainer_Switch.Panel1.ContextMenuStrip = this.menuIndoorMap;
            this.splitContainer_Switch.Panel1.Controls.Add(this.graphControlIndoorMap);
            this.splitContainer_Switch.Panel1Collapsed = true;
            // 
            // splitContainer_Switch.Panel2
            // 
            this.splitContainer_Switch.Panel2.Controls.Add(this.splitContainer_Map);
            this.splitContainer_Switch.Size = new System.Drawing.Size(665, 511);
            this.splitContainer_Switch.SplitterDistance = 221;
            this.splitContainer_Switch.TabIndex = 0;
            // 
            // menuIndoorMap
            // 
            this.menuIndoorMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMIBackToOutdoorMap});
            this.menuIndoorMap.Name = "menuIndoorMap";
            this.menuIndoorMap.Size = new System.Drawing.Size(149, 26);
            // 
            // TSMIBackToOutdoorMap
            // 
            this.TSMIBackToOutdoorMap.Name = "TSMIBackToOutdoorMap";
            this.TSMIBackToOutdoorMap.Size = new System.Drawing.Size(148, 22);
            this.TSMIBackToOutdoorMap.Text = "返回室外地图";
            this.TSMIBackToOutdoorMap.Click += new System.EventHandler(this.TSMIBackToOutdoorMap_Click);
            // 
            // graphControlIndoorMap
            // 
            this.graphControlIndoorMap.AutoScroll = true;
            this.graphControlIndoorMap.AutoScrollMinSize = new System.Drawing.Size(221, 511);
            this.graphControlIndoorMap.BackColor = System.Drawing.Color.White;
            this.graphControlIndoorMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphControlIndoorMap.Location = new System.Drawing.Point(0, 0);
            this.graphControlIndoorMap.Name = "graphControlIndoorMap";
            this.graphControlIndoorMap.ShowGrid = false;
            this.graphControlIndoorMap.Size = new System.Drawing.Size(221, 511);
            this.graphControlIndoorMap.TabIndex = 0;
            this.graphControlIndoorMap.Zoom = 1F;
            // 
            // MapReviewPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Controls.Add(this.splitContainer_Switch);
            this.Controls.Add(this.panelVideo);
            this.Name = "MapReviewPanel";
            this.Size = new System.Drawing.Size(665, 511);
            this.Load += new System.EventHandler(this.MapReviewPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Map)).EndInit();
            this.splitContainer_Map.ResumeLayout(false);
            this.splitContainer_Switch.Panel1.ResumeLayout(false);
            this.splitContainer_Switch.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Switch)).EndInit();
            this.splitContainer_Switch.ResumeLayout(false);
            this.menuIndoorMap.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelVideo;
        private System.Windows.Forms.SplitContainer splitContainer_Map;
    private System.Windows.Forms.SplitContainer splitContainer_Switch;
        private SelraRix.IndoorPositioning.GraphControl graphControlIndoorMap;
    private System.Windows.Forms.ContextMenuStrip menuIndoorMap;
    private System.Windows.Forms.ToolStripMenuItem TSMIBackToOutdoorMap;
    }
}
