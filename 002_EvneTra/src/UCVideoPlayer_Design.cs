/*
 * Builds the player's child controls: a label filling the control as the video surface, and a
 * context menu whose two check-on-click items both go to mMenuItem_Click. The menu lives in the
 * components container, which Dispose releases.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvneTra
{
    partial class UCVideoPlayer
    {
        #region 组件设计器生成的代码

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

                /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mLabPlay = new System.Windows.Forms.Label();
            this.mContextMenuPlayer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mMenuItemSaveRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.mMenuItemFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.mContextMenuPlayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // mLabPlay
            // 
            this.mLabPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLabPlay.Location = new System.Drawing.Point(0, 0);
            this.mLabPlay.Margin = new System.Windows.Forms.Padding(0);
            this.mLabPlay.Name = "mLabPlay";
            this.mLabPlay.Size = new System.Drawing.Size(400, 300);
            this.mLabPlay.TabIndex = 0;
            this.mLabPlay.Paint += new System.Windows.Forms.PaintEventHandler(this.mLabPlay_Paint);
            // 
            // mContextMenuPlayer
            // 
            this.mContextMenuPlayer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mMenuItemSaveRecord,
            this.mMenuItemFullScreen});
            this.mContextMenuPlayer.Name = "mContextMenuPlayer";
            this.mContextMenuPlayer.Size = new System.Drawing.Size(125, 48);
            // 
            // mMenuItemSaveRecord
            // 
            this.mMenuItemSaveRecord.CheckOnClick = true;
            this.mMenuItemSaveRecord.Name = "mMenuItemSaveRecord";
            this.mMenuItemSaveRecord.Size = new System.Drawing.Size(124, 22);
            this.mMenuItemSaveRecord.Text = "保存录像";
            this.mMenuItemSaveRecord.Click += new System.EventHandler(this.mMenuItem_Click);
            // 
            // mMenuItemFullScreen
            // 
            this.mMenuItemFullScreen.CheckOnClick = true;
            this.mMenuItemFullScreen.Name = "mMenuItemFullScreen";
            this.mMenuItemFullScreen.Size = new System.Drawing.Size(124, 22);
            this.mMenuItemFullScreen.Text = "全屏";
            this.mMenuItemFullScreen.Click += new System.EventHandler(this.mMenuItem_Click);
            // 
            // UCVideoPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mLabPlay);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCVideoPlayer";
            this.Size = new System.Drawing.Size(400, 300);
            this.mContextMenuPlayer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 播放时显示控件
        /// </summary>
        Label mLabPlay;

        private ContextMenuStrip mContextMenuPlayer;
        private ToolStripMenuItem mMenuItemSaveRecord;
        private ToolStripMenuItem mMenuItemFullScreen;
        /// <summary>
        /// Dock and parent saved on entering full screen and read back on leaving it.
        /// </summary>
        DockStyle mOldStyle;
        Control mOldParent;
    }
}
