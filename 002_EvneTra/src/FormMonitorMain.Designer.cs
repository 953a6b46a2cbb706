namespace EvneTra
{
    partial class FormMonitorMain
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.leftPanelShiftButton = new EvneTra.LeftPanelShiftButton();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.panelVideoPreview = new System.Windows.Forms.Panel();
            this.videoPanel = new EvneTra.VideoPanel();
            this.panelVideoTool = new System.Windows.Forms.Panel();
            this.labelVideoArrange = new System.Windows.Forms.Label();
            this.comboBoxVideoArrange = new System.Windows.Forms.ComboBox();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyIconMonitor = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemShow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEventManager = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.SuspendLayout();
            this.panelVideoPreview.SuspendLayout();
            this.panelVideoTool.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.contextMenuStripTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // leftPanelShiftButton
            // 
            this.leftPanelShiftButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanelShiftButton.Location = new System.Drawing.Point(0, 0);
            this.leftPanelShiftButton.Name = "leftPanelShiftButton";
            this.leftPanelShiftButton.Size = new System.Drawing.Size(84, 746);
            this.leftPanelShiftButton.TabIndex = 0;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(84, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Size = new System.Drawing.Size(1196, 746);
            this.splitContainerMain.SplitterDistance = 300;
            this.splitContainerMain.TabIndex = 1;
            // 
            // panelVideoPreview
            // 
            this.panelVideoPreview.Controls.Add(this.videoPanel);
            this.panelVideoPreview.Controls.Add(this.panelVideoTool);
            this.panelVideoPreview.Name = "panelVideoPreview";
            this.panelVideoPreview.TabIndex = 0;
            // 
            // videoPanel
            // 
            this.videoPanel.BackColor = System.Drawing.Color.Black;
            this.videoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.videoPanel.Name = "videoPanel";
            this.videoPanel.TabIndex = 0;
            // 
            // panelVideoTool
            // 
            this.panelVideoTool.Controls.Add(this.comboBoxVideoArrange);
            this.panelVideoTool.Controls.Add(this.labelVideoArrange);
            this.panelVideoTool.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelVideoTool.Name = "panelVideoTool";
            this.panelVideoTool.Size = new System.Drawing.Size(800, 30);
            this.panelVideoTool.TabIndex = 1;
            // 
            // labelVideoArrange
            // 
            this.labelVideoArrange.AutoSize = true;
            this.labelVideoArrange.Location = new System.Drawing.Point(6, 8);
            this.labelVideoArrange.Name = "labelVideoArrange";
            this.labelVideoArrange.TabIndex = 0;
            // 
            // comboBoxVideoArrange
            // 
            this.comboBoxVideoArrange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVideoArrange.Location = new System.Drawing.Point(90, 4);
            this.comboBoxVideoArrange.Name = "comboBoxVideoArrange";
            this.comboBoxVideoArrange.Size = new System.Drawing.Size(100, 21);
            this.comboBoxVideoArrange.TabIndex = 1;
            this.comboBoxVideoArrange.SelectedIndexChanged += new System.EventHandler(this.comboBoxVideoArrange_SelectedIndexChanged);
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMsg});
            this.statusStripMain.Location = new System.Drawing.Point(0, 746);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(1280, 22);
            this.statusStripMain.TabIndex = 2;
            // 
            // toolStripStatusLabelMsg
            // 
            this.toolStripStatusLabelMsg.Name = "toolStripStatusLabelMsg";
            this.toolStripStatusLabelMsg.Spring = true;
            this.toolStripStatusLabelMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // notifyIconMonitor
            // 
            this.notifyIconMonitor.ContextMenuStrip = this.contextMenuStripTray;
            this.notifyIconMonitor.Icon = global::EvneTra.Properties.Resources.MonitorIcon;
            this.notifyIconMonitor.Visible = true;
            this.notifyIconMonitor.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconMonitor_MouseDoubleClick);
            // 
            // contextMenuStripTray
            // 
            this.contextMenuStripTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemShow,
            this.toolStripMenuItemEventManager,
            this.toolStripMenuItemExit});
            this.contextMenuStripTray.Name = "contextMenuStripTray";
            // 
            // toolStripMenuItemShow
            // 
            this.toolStripMenuItemShow.Name = "toolStripMenuItemShow";
            this.toolStripMenuItemShow.Click += new System.EventHandler(this.toolStripMenuItemShow_Click);
            // 
            // toolStripMenuItemEventManager
            // 
            this.toolStripMenuItemEventManager.Name = "toolStripMenuItemEventManager";
            this.toolStripMenuItemEventManager.Click += new System.EventHandler(this.toolStripMenuItemEventManager_Click);
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // FormMonitorMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1096, 658);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.leftPanelShiftButton);
            this.Controls.Add(this.statusStripMain);
            this.Icon = global::EvneTra.Properties.Resources.MonitorIcon;
            this.Name = "FormMonitorMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMonitorMain_FormClosing);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.panelVideoPreview.ResumeLayout(false);
            this.panelVideoTool.ResumeLayout(false);
            this.panelVideoTool.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.contextMenuStripTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public EvneTra.LeftPanelShiftButton leftPanelShiftButton;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.Panel panelVideoPreview;
        private EvneTra.VideoPanel videoPanel;
        private System.Windows.Forms.Panel panelVideoTool;
        private System.Windows.Forms.Label labelVideoArrange;
        private System.Windows.Forms.ComboBox comboBoxVideoArrange;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMsg;
        private System.Windows.Forms.NotifyIcon notifyIconMonitor;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTray;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShow;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEventManager;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
    }
}
