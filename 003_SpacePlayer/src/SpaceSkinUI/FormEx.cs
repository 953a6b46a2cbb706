/*
 * Lays out a borderless player window entirely in code. Docked panels and picture-box buttons form
 * the title bar, the play area with its seek bar and control bar, and a playlist on the right of a
 * split container. Docking depends on the order controls are added and brought to front: each
 * later control docks inside the earlier ones. The title bar's buttons and dragging are handled
 * here. The menu items all funnel into one overridable handler, and the play controls and menu
 * actions are left to the derived form. The handle is created at the end of the constructor, so
 * derived constructors can already use it.
 */
using SpaceSkinUI.InterfaceUI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpaceSkinUI
{
    /// <summary>
    /// Skinned player window without the system frame: a title bar (title, setting, minimize,
    /// maximize, close), the play panel with its right-click menu, the seek bar under it, the control
    /// bar, and the playlist on the right. The title bar, its buttons and the menu are handled here;
    /// the play controls are wired by the derived form.
    /// </summary>
    public class FormEx : Form
    {
        /// <summary>
        /// Shared by derived forms for button tips. The setting dialog also takes its title from
        /// the setting button's tip.
        /// </summary>
        protected ToolTip mToolTip;
        protected Panel mPanelTitle;
        protected Label mLabTitle;
        protected PictureBox mSkinPicSetting, mSkinPicClose, mSkinPicMax, mSkinPicMin;
        protected SplitContainer m_splitPlay;
        protected Panel mPanelPlay;
        protected Panel mPanelPlayBottomBar;
        protected SkinBar mSkinBarPlay;
        protected Panel mPanelCtrl;
        protected PictureBox mSkinPicPlayClose, mSkinPicPlayPre, mSkinPicPlayPause, mSkinPicPlayNext, mSkinPicPlayVSlow, mSkinPicPlayVFast;
        protected PictureBox mSkinPicPlayVolume, mSkinPicPlayOpenFile, mSkinRecord;
        protected Label mLabInfoA, mLabInfoB, mLabPlaySpeed;
        protected SkinBar mSkinBarVolume;
        protected ContextMenuStrip mMenu;
        protected ToolStripMenuItem mMenuItemOpen, mMenuItemFullScreen, mMenuItemTop, mMenuItemSnapshot, mMenuItemConvertFormat, mMenuItemSnapshotPath, mMenuItemSetting, mMenuItemInfo;
        protected UCRecord m_ucRecord;
        protected RecordConfig m_config;
        /// <summary>
        /// Read by mUpdateSizeLocation, which collapses the playlist when it is true.
        /// </summary>
        protected bool mIsollapseRecordList;
        /// <summary>
        /// Last mouse position in screen coordinates, reset on every drag step.
        /// </summary>
        private Point mDragStart;

        public FormEx()
        {
            // Layout is suspended while the controls are built and resumed once they are all in
            // place.
            this.SuspendLayout();
            this.FormBorderStyle = FormBorderStyle.None;
            this.Size = new Size(630, 460);
            this.StartPosition = FormStartPosition.Manual;
            mToolTip = new ToolTip();

            mPanelTitle = new Panel { Dock = DockStyle.Top, Height = 30, BackColor = Color.FromArgb(45, 45, 48) };
            mLabTitle = new Label { Dock = DockStyle.Fill, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleLeft };
            // Each button is brought to front as it is made, so the first one docks outermost.
            // From left to right the title bar reads Setting, Min, Max, Close.
            mSkinPicClose = mNewButton(mPanelTitle, DockStyle.Right);
            mSkinPicMax = mNewButton(mPanelTitle, DockStyle.Right);
            mSkinPicMin = mNewButton(mPanelTitle, DockStyle.Right);
            mSkinPicSetting = mNewButton(mPanelTitle, DockStyle.Right);
            mPanelTitle.Controls.Add(mLabTitle);
            // Brought to front last, so the label is docked after the buttons and fills only the
            // space they leave.
            mLabTitle.BringToFront();
            mPanelTitle.MouseDown += mTitle_MouseDown;
            mPanelTitle.MouseMove += mTitle_MouseMove;
            // The label covers most of the title bar, so it needs the drag handlers too, or the
            // drag would only work on the bar's uncovered edges.
            mLabTitle.MouseDown += mTitle_MouseDown;
            mLabTitle.MouseMove += mTitle_MouseMove;

            // Panel2 is fixed, so resizing the window changes the play area and keeps the
            // playlist's width.
            m_splitPlay = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
            mPanelPlay = new Panel { Dock = DockStyle.Fill, BackColor = Color.Black };
            mPanelPlayBottomBar = new Panel { Dock = DockStyle.Bottom, Height = 18 };
            mSkinBarPlay = new SkinBar { Dock = DockStyle.Fill };
            mPanelPlayBottomBar.Controls.Add(mSkinBarPlay);
            mLabInfoA = mNewLabel(mPanelPlayBottomBar, DockStyle.Left, "00:00");
            mLabInfoB = mNewLabel(mPanelPlayBottomBar, DockStyle.Right, "00:00");

            mPanelCtrl = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(2, 3, 2, 3) };
            // On the right, from the outer edge inwards: record, volume bar, volume button, open
            // file. On the left, from the outer edge inwards: close, previous, pause/play, next,
            // slower, speed label, faster.
            mSkinRecord = mNewButton(mPanelCtrl, DockStyle.Right);
            mSkinBarVolume = new SkinBar { Dock = DockStyle.Right, Width = 50 };
            mPanelCtrl.Controls.Add(mSkinBarVolume);
            mSkinBarVolume.BringToFront();
            mSkinPicPlayVolume = mNewButton(mPanelCtrl, DockStyle.Right);
            mSkinPicPlayOpenFile = mNewButton(mPanelCtrl, DockStyle.Right);
            mSkinPicPlayClose = mNewButton(mPanelCtrl, DockStyle.Left);
            mSkinPicPlayPre = mNewButton(mPanelCtrl, DockStyle.Left);
            mSkinPicPlayPause = mNewButton(mPanelCtrl, DockStyle.Left);
            mSkinPicPlayNext = mNewButton(mPanelCtrl, DockStyle.Left);
            mSkinPicPlayVSlow = mNewButton(mPanelCtrl, DockStyle.Left);
            mLabPlaySpeed = mNewLabel(mPanelCtrl, DockStyle.Left, "x 1.0");
            mSkinPicPlayVFast = mNewButton(mPanelCtrl, DockStyle.Left);
            mSkinPicPlayPause.Image = SkinUIResources.PlayCtrl.Play.Normal;
            mSkinPicPlayVolume.Image = SkinUIResources.PlayCtrl.Volume.OneNormal;

            m_splitPlay.Panel1.Controls.Add(mPanelPlay);
            m_splitPlay.Panel1.Controls.Add(mPanelPlayBottomBar);
            // Later additions dock first, so the control bar sits at the very bottom, the seek bar
            // above it, and the play panel fills the rest.
            m_splitPlay.Panel1.Controls.Add(mPanelCtrl);
            m_ucRecord = new UCRecord { Dock = DockStyle.Fill };
            m_splitPlay.Panel2.Controls.Add(m_ucRecord);
            this.Controls.Add(m_splitPlay);
            // The title bar is added last, so it docks first across the top and the split
            // container fills what remains below it.
            this.Controls.Add(mPanelTitle);

            mMenu = new ContextMenuStrip();
            mMenuItemOpen = mNewMenuItem("打开");
            mMenuItemFullScreen = mNewMenuItem("全屏");
            mMenuItemTop = mNewMenuItem("置顶");
            mMenuItemTop.CheckOnClick = true;
            mMenuItemSnapshot = mNewMenuItem("截图");
            mMenuItemConvertFormat = mNewMenuItem("格式转换");
            mMenuItemSnapshotPath = mNewMenuItem("打开截图保存路径");
            mMenuItemSetting = mNewMenuItem("设置");
            mMenuItemInfo = mNewMenuItem("文件信息");
            mPanelPlay.ContextMenuStrip = mMenu;

            mSkinPicSetting.Click += mOnButtonClick;
            mSkinPicClose.Click += mOnButtonClick;
            mSkinPicMax.Click += mOnButtonClick;
            mSkinPicMin.Click += mOnButtonClick;
            this.ResumeLayout(true);
            // This runs after the layout resumes, so the width is the docked one. A 630-pixel-wide
            // split with a 4-pixel splitter gives 466, leaving 160 pixels for the playlist.
            m_splitPlay.SplitterDistance = m_splitPlay.Width - 160 - m_splitPlay.SplitterWidth;
            // The window is made at once: the derived form hands the play panel's handle to the
            // library and marshals calls from other threads (BeginInvoke) from its constructor on.
            this.CreateHandle();
        }

        /// <summary>
        /// Title shown in the title bar and the task bar.
        /// </summary>
        public string mTitle
        {
            get { return mLabTitle.Text; }
            // Setting Text as well keeps the task bar entry in step with the custom title bar.
            set { mLabTitle.Text = value; this.Text = value; }
        }

        /// <summary>
        /// Lays the window out again: the title bar is hidden in full screen, and the playlist
        /// follows mIsollapseRecordList.
        /// </summary>
        protected void mUpdateSizeLocation(bool isFullScreen)
        {
            mPanelTitle.Visible = !isFullScreen;
            m_splitPlay.Panel2Collapsed = mIsollapseRecordList;
            // Forces the docking to be recalculated now that the visibility of the title bar or
            // the playlist may have changed.
            this.PerformLayout();
        }

        protected virtual void mOnButtonClick(object sender, EventArgs e)
        {
            // Senders are told apart by reference to the button fields.
            if (mSkinPicClose == sender)
            {
                this.Close();
            }
            else if (mSkinPicMin == sender)
            {
                this.WindowState = FormWindowState.Minimized;
            }
            else if (mSkinPicMax == sender)
            {
                // Toggles the window between maximized and normal.
                this.WindowState = this.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            }
            else if (mSkinPicSetting == sender)
            {
                // The settings are the playlist config: snapshot folder, snapshot to clipboard,
                // crypt key. They are saved when the dialog closes.
                using (Form dlg = new Form { Text = mToolTip.GetToolTip(mSkinPicSetting), Size = new Size(420, 260), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
                {
                    // The property grid edits m_config in place, so changes take effect as they
                    // are made, whichever way the dialog is closed.
                    dlg.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = m_config, ToolbarVisible = false, HelpVisible = false });
                    dlg.ShowDialog(this);
                }
                m_ucRecord.SaveConfig(m_config);
            }
        }

        /// <summary>
        /// Every menu item's click lands here with the item as sender. The base version does
        /// nothing; derived forms override it to act on the items.
        /// </summary>
        protected virtual void mMenuItem_Click(object sender, EventArgs e)
        {
        }

        private PictureBox mNewButton(Control parent, DockStyle dock)
        {
            PictureBox button = new PictureBox { Dock = dock, Width = 24, SizeMode = PictureBoxSizeMode.CenterImage, BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand };
            parent.Controls.Add(button);
            // Bringing each new button to front makes it dock inside the controls placed before it
            // on the same edge.
            button.BringToFront();
            return button;
        }

        private Label mNewLabel(Control parent, DockStyle dock, string text)
        {
            Label label = new Label { Dock = dock, AutoSize = false, Width = 42, Text = text, TextAlign = ContentAlignment.MiddleCenter };
            parent.Controls.Add(label);
            label.BringToFront();
            return label;
        }

        private ToolStripMenuItem mNewMenuItem(string text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            // The lambda sends each click through the virtual method, so an override in the
            // derived form receives it.
            item.Click += (sender, e) => mMenuItem_Click(sender, e);
            mMenu.Items.Add(item);
            return item;
        }

        private void mTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Stored in screen coordinates, so the drag is unaffected by which control got the
            // mouse down.
            mDragStart = Control.MousePosition;
        }

        /// <summary>
        /// Dragging the title bar moves the window.
        /// </summary>
        private void mTitle_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a left-button drag in the normal window state moves the window. A maximized or
            // minimized window stays where it is.
            if (e.Button == MouseButtons.Left && this.WindowState == FormWindowState.Normal)
            {
                Point now = Control.MousePosition;
                // The window moves by the mouse's movement since the last step. From (100,100) to
                // (110,95), it moves 10 pixels right and 5 up.
                this.Location = new Point(this.Left + now.X - mDragStart.X, this.Top + now.Y - mDragStart.Y);
                mDragStart = now;
            }
        }
    }
}
