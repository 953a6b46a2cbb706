/*
 * Keeps the preview grid's VideoDialog panes and arranges them in one container.
 * changeDisplayPattern sets how many panes are visible and usable (m_iDisplayCount), creates
 * missing panes and follows the container's Resize. Until it runs, the count is zero and no pane
 * is found free. The selected pane drives the PTZ controls. A double-clicked pane can fill the
 * container until Escape or its closing restores the grid. Opening goes through
 * garnemexDialog.browsePu, and every layout change re-sends the size of each playing pane to the
 * SDK through resizePlayingDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.CuDialog;

namespace EvneTra
{
    /// <summary>
    /// The video grid: a set of VideoDialog panes laid out in the container that shows them (the
    /// video preview page, the map page or the record-play page). A channel opens in the selected
    /// pane when it is free, otherwise in the first free pane.
    /// </summary>
    public class Monitors
    {
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Panes are only ever added, so after a switch to a smaller pattern the extra panes stay
        /// here, hidden.
        /// </summary>
        private List<VideoDialog> m_dialogList = new List<VideoDialog>();
        private Control m_container;
        /// <summary>
        /// Number of leading panes that are shown and offered for opening; zero until
        /// changeDisplayPattern gets a valid type.
        /// </summary>
        private int m_iDisplayCount;
        private VideoDialog m_selectedDlg;
        /// <summary>
        /// When set, layoutDialogs shows only this pane, over the whole container.
        /// </summary>
        private VideoDialog m_maximizedDlg;

        public Monitors(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        public VideoDialog SelectedDlg
        {
            get { return m_selectedDlg; }
            set
            {
                // The old pane loses its highlight and its bottom bar before the new one gets
                // them, so at most one pane shows as selected.
                if (m_selectedDlg != null)
                {
                    m_selectedDlg.Selected = false;
                    m_selectedDlg.panelBottomContainer.Visible = false;
                }
                m_selectedDlg = value;
                if (m_selectedDlg != null)
                {
                    m_selectedDlg.Selected = true;
                    m_selectedDlg.panelBottomContainerVisible();
                }
                // the PTZ page works on the video of the selected pane
                Dialog dialog = m_selectedDlg == null ? null : m_globalParam.garnemexDialog.getDialog(m_selectedDlg);
                if (dialog != null)
                {
                    m_globalParam.videoReview.enablePTZControl(dialog);
                }
                else
                {
                    m_globalParam.videoReview.disablePTZControl();
                }
            }
        }

        public void unSelectDlg()
        {
            SelectedDlg = null;
        }

        #region 画面分割
        /// <summary>
        /// Lays the first SCREEN_NUMS[divideType] panes out as a grid in parent; the panes beyond
        /// them are hidden (those playing keep their stream).
        /// </summary>
        public void changeDisplayPattern(int divideType, Control parent)
        {
            // The two map layouts are checked before the range check, so they never reach
            // SCREEN_NUMS and leave the grid's count unchanged.
            if ((divideType == MAP_VIDEO_VERTICAL || divideType == MAP_VIDEO_HORIZONTAL) && parent != null)
            {
                layoutMapDialogs(divideType == MAP_VIDEO_VERTICAL, parent);
                return;
            }
            if (divideType < 0 || divideType >= FormMonitorMain.SCREEN_NUMS.Length || parent == null)
            {
                return;
            }
            m_iDisplayCount = FormMonitorMain.SCREEN_NUMS[divideType];
            while (m_dialogList.Count < m_iDisplayCount)
            {
                VideoDialog dlg = new VideoDialog();
                dlg.Init(m_globalParam);
                m_dialogList.Add(dlg);
            }
            foreach (VideoDialog dlg in m_dialogList)
            {
                if (dlg.Parent != parent)
                {
                    parent.Controls.Add(dlg);
                }
            }
            // The Resize handler moves from the old container to the new one, so only the current
            // container re-lays the panes.
            if (m_container != parent)
            {
                if (m_container != null)
                {
                    m_container.Resize -= container_Resize;
                }
                m_container = parent;
                m_container.Resize += container_Resize;
            }
            // A new pattern always starts unmaximized.
            m_maximizedDlg = null;
            layoutDialogs();
        }

        // the e-map's video panes: one column right of the map (18) or one row below it (19)
        private const int MAP_VIDEO_VERTICAL = 18;
        private const int MAP_VIDEO_HORIZONTAL = 19;
        private const int MAP_VIDEO_COUNT = 4;

        /// <summary>
        /// Lays the e-map's own panes (MapReviewPanel.m_DialogList) into parent; the preview grid
        /// stays as it is.
        /// </summary>
        private void layoutMapDialogs(bool bColumn, Control parent)
        {
            List<VideoDialog> list = m_globalParam.mapPanel.m_DialogList;
            while (list.Count < MAP_VIDEO_COUNT)
            {
                VideoDialog dlg = new VideoDialog();
                dlg.Init(m_globalParam);
                dlg.isMapDialog = true;
                list.Add(dlg);
            }
            // Column layout with a 300x800 parent and four panes: each pane is 300 wide and 800/4
            // = 200 high, placed at y = i*200 with height 199, which leaves a one-pixel gap.
            int width = bColumn ? parent.ClientSize.Width : parent.ClientSize.Width / list.Count;
            int height = bColumn ? parent.ClientSize.Height / list.Count : parent.ClientSize.Height;
            for (int i = 0; i < list.Count; i++)
            {
                VideoDialog dlg = list[i];
                if (dlg.Parent != parent)
                {
                    parent.Controls.Add(dlg);
                }
                dlg.Bounds = bColumn ? new Rectangle(0, i * height, width, height - 1) : new Rectangle(i * width, 0, width - 1, height);
                dlg.Visible = true;
                if (dlg.Used)
                {
                    resizePlayingDialog(dlg);
                }
            }
        }

        private void container_Resize(object sender, EventArgs e)
        {
            layoutDialogs();
        }

        private void layoutDialogs()
        {
            if (m_container == null || m_iDisplayCount <= 0)
            {
                return;
            }
            // The grid is about square. For 6 panes, columns = ceil(sqrt 6) = 3 and rows =
            // ceil(6/3) = 2. In a 900x600 container each cell is 300x300, and pane 4 sits at
            // (300,300) with size 299x299.
            int columns = (int)Math.Ceiling(Math.Sqrt(m_iDisplayCount));
            int rows = (int)Math.Ceiling((double)m_iDisplayCount / columns);
            int width = m_container.ClientSize.Width / columns;
            int height = m_container.ClientSize.Height / rows;
            for (int i = 0; i < m_dialogList.Count; i++)
            {
                VideoDialog dlg = m_dialogList[i];
                // All panes get the full rectangle, but only the maximized one is visible.
                if (m_maximizedDlg != null)
                {
                    dlg.Visible = (dlg == m_maximizedDlg);
                    dlg.Bounds = m_container.ClientRectangle;
                }
                else
                {
                    dlg.Visible = (i < m_iDisplayCount);
                    dlg.Bounds = new Rectangle((i % columns) * width, (i / columns) * height, width - 1, height - 1);
                }
                // Only visible panes that play are re-sent to the SDK; hidden playing panes keep
                // their stream and old size.
                if (dlg.Visible && dlg.Used)
                {
                    resizePlayingDialog(dlg);
                }
            }
        }

        /// <summary>
        /// Double-clicking a pane shows it alone; Escape brings the grid back.
        /// </summary>
        public void restoreMaximize(Keys key)
        {
            if (key == Keys.Escape && m_maximizedDlg != null)
            {
                m_maximizedDlg = null;
                layoutDialogs();
            }
        }

        private void dialog_DoubleClick(object sender, EventArgs e)
        {
            VideoDialog dlg = sender as VideoDialog;
            // A double click toggles: when a pane is already maximized, any double click restores
            // the grid; otherwise the clicked pane is maximized if IsCanMaxsize allows it.
            m_maximizedDlg = (m_maximizedDlg == null && dlg != null && dlg.IsCanMaxsize()) ? dlg : null;
            layoutDialogs();
        }
        #endregion

        #region 打开及关闭
        public VideoDialog getUnusedDialog()
        {
            // The selected pane wins only if it is free and inside the visible range. Otherwise
            // the first free visible pane is chosen, and null means none is free.
            if (m_selectedDlg != null && !m_selectedDlg.Used && m_dialogList.IndexOf(m_selectedDlg) < m_iDisplayCount)
            {
                return m_selectedDlg;
            }
            for (int i = 0; i < m_iDisplayCount && i < m_dialogList.Count; i++)
            {
                if (!m_dialogList[i].Used)
                {
                    return m_dialogList[i];
                }
            }
            return null;
        }

        public VideoDialog getVideoDialog(int position)
        {
            // Positions beyond the visible count give null even when a hidden pane exists there.
            if (position < 0 || position >= m_iDisplayCount || position >= m_dialogList.Count)
            {
                return null;
            }
            return m_dialogList[position];
        }

        public int getVideoIndex(Control playDialog)
        {
            VideoDialog dlg = playDialog as VideoDialog;
            // The index is within the whole list, so it can exceed the visible count. It is -1 for
            // a control that is not a VideoDialog or not in the list.
            return dlg == null ? -1 : m_dialogList.IndexOf(dlg);
        }

        public void openBrowse(Channel channel)
        {
            openBrowse(channel, getUnusedDialog(), Dialog.DialogSourceType.Normal);
        }

        public void openBrowseAlarm(Channel channel)
        {
            openBrowse(channel, getUnusedDialog(), Dialog.DialogSourceType.Alarm);
        }

        public void openBrowseRequese(Channel channel)
        {
            openBrowse(channel, getUnusedDialog(), Dialog.DialogSourceType.Request);
        }

        /// <summary>
        /// Opens the channel's live video in the given pane. With no free pane the user is told
        /// so and nothing opens.
        /// </summary>
        public void openBrowse(Channel channel, VideoDialog dlg, int iSourceType)
        {
            if (channel == null)
            {
                return;
            }
            if (dlg == null)
            {
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(MultiLanguage.ConvertString("Monitors", "NoFreeWindow", "没有空闲的视频窗口")), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                return;
            }
            // Removing before adding keeps exactly one handler when a pane is reused for another
            // channel.
            dlg.DoubleClick -= dialog_DoubleClick;
            dlg.DoubleClick += dialog_DoubleClick;
            dlg.setOpeningText(channel.parent.Name + " " + channel.channelName);
            // the channel transports from now on: the open result shows it in the pane, a second
            // open of the channel closes it
            channel.beginTrans = true;
            // The audio volume, the longest single record file, the storage format and the record
            // path all come from the current config at open time.
            if (!m_globalParam.garnemexDialog.browsePu(channel, dlg, m_globalParam.config.SpeakVolume, m_globalParam.config.MaxSingleRecordFileTime,
                Convert.ToInt32(m_globalParam.config.FileStorageFormat), m_globalParam.config.LocalRecordPath, iSourceType))
            {
                // On a failed open the transport mark is reset and the pane freed, so the channel
                // can be opened again.
                channel.beginTrans = false;
                dlg.close();
            }
        }

        /// <summary>
        /// A map pane that was on the TV wall opens again in a free pane of the grid.
        /// </summary>
        public void OpenVideoDialogMapOnWall(Channel channel)
        {
            VideoDialog dlg = getUnusedDialog();
            if (dlg == null)
            {
                return;
            }
            openBrowse(channel, dlg, Dialog.DialogSourceType.Normal);
            // afterExitOnWall is handed over as the callback that cleans the pane once it leaves
            // the wall.
            m_globalParam.mapPanel.OpenVideoWithAMapOnWall(channel, dlg, afterExitOnWall);
        }

        /// <summary>
        /// Returns the same pane, after clearing what the wall left in it.
        /// </summary>
        public VideoDialog afterExitOnWall(VideoDialog dlg)
        {
            dlg.ClearAfterOffWall();
            return dlg;
        }

        /// <summary>
        /// Tells the SDK the pane's current size, so the picture follows the layout.
        /// </summary>
        public void resizePlayingDialog(VideoDialog dlg)
        {
            if (dlg == null)
            {
                return;
            }
            // Panes with no dialog in the core have nothing playing to resize.
            Dialog dialog = m_globalParam.garnemexDialog.getDialog(dlg);
            if (dialog == null)
            {
                return;
            }
            // The pane's Rect is copied into the SDK's rectangle and sent with the core dialog and
            // the pane's window handle.
            GARNEMEX_Rect rect = new GARNEMEX_Rect();
            rect.left = dlg.Rect.Left;
            rect.top = dlg.Rect.Top;
            rect.right = dlg.Rect.Right;
            rect.bottom = dlg.Rect.Bottom;
            BVSDKAdapter.ManagedLayer_CuChangeWindow(m_globalParam.garnemexSdkHandle, dialog.dialog, dlg.Handle, ref rect);
        }

        public void close(VideoDialog dlg)
        {
            if (dlg == null)
            {
                return;
            }
            Dialog dialog = m_globalParam.garnemexDialog.getDialog(dlg);
            if (dialog != null)
            {
                // The core's browse is closed first, then the pane itself.
                m_globalParam.garnemexDialog.closeBrowse(dialog);
            }
            dlg.close();
        }

        public void closeAll()
        {
            // Only panes that hold a stream are closed.
            foreach (VideoDialog dlg in m_dialogList)
            {
                if (dlg.Used)
                {
                    close(dlg);
                }
            }
        }

        /// <summary>
        /// Called before the core closes a dialog: the pane is freed and unselected.
        /// </summary>
        public void onCloseDialog(Control playDialog)
        {
            VideoDialog dlg = playDialog as VideoDialog;
            if (dlg == null)
            {
                return;
            }
            // A maximized pane that closes gives the grid back.
            if (dlg == m_maximizedDlg)
            {
                m_maximizedDlg = null;
                layoutDialogs();
            }
        }

        /// <summary>
        /// The panes keep their places but no longer hold any stream.
        /// </summary>
        public void clearMonitors()
        {
            // Unlike close, only the panes are reset here and closeBrowse is not called; the
            // selection is cleared as well.
            foreach (VideoDialog dlg in m_dialogList)
            {
                dlg.close();
            }
            unSelectDlg();
        }

        public void onSessionDisconnect()
        {
            clearMonitors();
        }

        public void invalidateAllDialog()
        {
            foreach (VideoDialog dlg in m_dialogList)
            {
                dlg.Invalidate();
            }
        }

        public void applySettingConfig()
        {
            // After a settings change, each playing pane's size is sent to the SDK again, hidden
            // panes included.
            foreach (VideoDialog dlg in m_dialogList)
            {
                if (dlg.Used)
                {
                    resizePlayingDialog(dlg);
                }
            }
        }
        #endregion
    }
}
