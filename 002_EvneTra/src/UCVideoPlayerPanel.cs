/*
 * Lays out a fixed set of UCVideoPlayer controls in a 2x2 table and keeps one of them highlighted.
 * Each player's CheckedEvent comes to Player_CheckedEvent, which clears the others and re-raises
 * it as PlayerChecked. The lookup methods find a player by selection, by free state (TagNonius
 * null) or by session handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    public class UCVideoPlayerPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel mLayoutTable;

        public List<UCVideoPlayer> PlayerList { get { return mPlayerList; } }

        public event EventHandler PlayerChecked;
        
        public UCVideoPlayerPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Filled only by SetPlayerCount; until then every getter returns null.
        /// </summary>
        List<UCVideoPlayer> mPlayerList = new List<UCVideoPlayer>();

        /// <summary>
        /// 获取当前拥有焦点的播放控件
        /// </summary>
        /// <returns></returns>
        public UCVideoPlayer GetCurrentPlayer()
        {
            foreach (UCVideoPlayer player in mPlayerList)
            {
                if (player.IsChecked)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取没有打开的播放控件
        /// </summary>
        /// <returns></returns>
        public UCVideoPlayer GetNoOpenedPlayer()
        {
            // A player counts as free when its TagNonius is null, not when its dialog handle is
            // zero, so the caller's tag bookkeeping decides.
            for (int i = 0; i < mPlayerList.Count; ++i)
            {
                if (mPlayerList[i].TagNonius == null)
                {
                    return mPlayerList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on the session handle; passing IntPtr.Zero returns the first player without an
        /// open session.
        /// </summary>
        public UCVideoPlayer GetPlayer(System.IntPtr hDialog)
        {
            foreach (UCVideoPlayer player in mPlayerList)
            {
                if (player.DialogHandle == hDialog)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        /// The first call creates four players and subscribes to their selection, and later calls
        /// reuse them. Players are then placed row by row: in the 2x2 table, index 0 goes to row 0
        /// col 0, index 1 to row 0 col 1, and index 2 to row 1 col 0. Each player is named after
        /// its cell.
        /// </summary>
        public void SetPlayerCount(int count)
        {
            if (mPlayerList.Count == 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    UCVideoPlayer player = new UCVideoPlayer();
                    player.CheckedEvent += Player_CheckedEvent;
                    mPlayerList.Add(player);
                }
            }

            // 控制数量
            int nRow = mLayoutTable.RowCount;
            int nCol = mLayoutTable.ColumnCount;

            int n = 0;
            for (int r = 0; r < nRow; ++r)
            {
                for (int c = 0; c < nCol; ++c)
                {
                    UCVideoPlayer player = mPlayerList[n];
                    player.Name = string.Format("row: {0} col: {1}", r, c);
                    mLayoutTable.Controls.Add(player, c, r);
                    if (++n > mPlayerList.Count)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The sender itself stays highlighted; PlayerChecked receives the player, not the panel,
        /// as sender.
        /// </summary>
        private void Player_CheckedEvent(object sender, EventArgs e)
        {
            foreach (UCVideoPlayer player in mPlayerList)
            {
                if (player != sender)
                {
                    player.UnChecked();
                }
            }

            if (PlayerChecked != null)
            {
                PlayerChecked(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mLayoutTable = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // mLayoutTable
            // 
            this.mLayoutTable.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.mLayoutTable.ColumnCount = 2;
            this.mLayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mLayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mLayoutTable.Location = new System.Drawing.Point(3, 3);
            this.mLayoutTable.Name = "mLayoutTable";
            this.mLayoutTable.RowCount = 2;
            this.mLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mLayoutTable.Size = new System.Drawing.Size(599, 397);
            this.mLayoutTable.TabIndex = 0;
            // 
            // UCVideoPlayerPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mLayoutTable);
            this.Name = "UCVideoPlayerPanel";
            this.Size = new System.Drawing.Size(605, 403);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
