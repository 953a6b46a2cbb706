/*
 * Wraps one remote recording playback session in a WinForms control. PlayRemoteRecort opens a
 * dialog through BVSDKAdapter that renders into the inner label, and the handle it returns in
 * hDialog gates every other playback call, each of which returns -1 while it is zero. Selection is
 * kept as the background color, and a click raises CheckedEvent so a container can clear the other
 * players. The right-click menu is attached only after a successful open and removed on Close. Its
 * items start or stop local saving through SaveRecord, or move the control into and out of a
 * borderless full-screen form.
 */
using SelraRix;
using spPlugInterrelate_Cmd;
using static SelraRix.Event;
using System;
using System.Data;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace EvneTra
{
    public partial class UCVideoPlayer : UserControl
    {
        /// <summary>
        /// Selection state lives only in BackColor: IsChecked compares it with mColorClick, so
        /// changing these colors changes what counts as selected.
        /// </summary>
        Color mColorBack = SystemColors.Control;
        Color mColorEnter = Color.Black;
        Color mColorClick = Color.OrangeRed;

        /// <summary>
        /// Zero means no session is open; IsOpend, Close, Pause, Resume, Step, Jump, ChangeSpeed,
        /// CapturePicture and ModifySize all test it.
        /// </summary>
        IntPtr hDialog = IntPtr.Zero;  //录像播放会话句柄
        IntPtr testPtr = IntPtr.Zero;

        // 播放信息
        int mSpeed = 100;

        /// <summary>
        /// The control fills its parent cell and keeps a 1-pixel padding, so the selection color
        /// shows as a frame around the black video label.
        /// </summary>
        public UCVideoPlayer()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;
            Margin = new Padding(1);
            Padding = new Padding(1);

            BackColor = mColorBack;
            mLabPlay.BackColor = Color.Black;
            // The label covers the whole client area, so clicks on it are what select the player.
            mLabPlay.MouseClick += MLabPlay_MouseClick;

            PTS = 0;
        }

        public event EventHandler CheckedEvent;

        public void UnChecked()
        {
            BackColor = mColorBack;
        }

        /// <summary>
        /// Selects the player as if it were clicked, passing null mouse args to CheckedEvent; when
        /// it is already selected nothing happens, so the event is not raised twice.
        /// </summary>
        public void Checked()
        {
            if (!IsChecked)
            {
                MLabPlay_MouseClick(this, null);
            }
        }

        public bool IsChecked
        {
            get { return BackColor == mColorClick; }
        }

        /// <summary>
        /// Marks this player selected and notifies listeners; the panel uses the event to reset
        /// every other player's color.
        /// </summary>
        private void MLabPlay_MouseClick(object sender, MouseEventArgs e)
        {
            BackColor = mColorClick;

            if (CheckedEvent != null)
            {
                CheckedEvent(this, e);
            }
        }

        // 是否已经打开
        public bool IsOpend
        {
            get { return (hDialog != IntPtr.Zero); }
        }

        public IntPtr DialogHandle { get { return hDialog; } }

        // 速度
        public int Speed { get { return mSpeed; } }

        // 是否保存录像
        public bool IsSaveRecord 
        { 
            get { return mMenuItemSaveRecord.Checked; } 
        }

        //当前已播放的时间
        public long PTS { get; set; }

        // 定位用
        public object TagNonius { get; set; }

        // 播放文件
        public object TagPlayFile { get; set; }

        /// <summary>
        /// Resets playback bookkeeping and menu checks for reuse while leaving hDialog as it is, so
        /// an open session stays open; a null TagNonius is what
        /// UCVideoPlayerPanel.GetNoOpenedPlayer treats as a free player.
        /// </summary>
        public void Clear()
        {
            TagPlayFile = null;
            TagNonius = null;
            mSpeed = 100;
            ContextMenuStrip = null;
            mMenuItemSaveRecord.Checked = false;
            mMenuItemFullScreen.Checked = false;
        }

        /// <summary>
        /// 播放客户端或设备本地存储的录像
        /// </summary>
        /// <param name="sdkHandler">SDK句柄</param>
        /// <param name="hSession">会话句柄</param>
        /// <param name="Nru">CU全路径</param>
        /// <param name="file">录像文件名</param>
        /// <param name="fileType">录像文件名类型</param>
        /// <param name="offsetTime">起始播放位置，单位秒</param>
        /// <param name="onDlgEvent">会话事件回调</param>
        /// <returns></returns>
        public int PlayRemoteRecort(IntPtr sdkHandler, IntPtr hSession, string Nru, string file,
            StorageFileType fileType, int offsetTime, SelraRix.CuDialogEventHandler.GARNEMEX_Dialog_OnDialogEvent onDlgEvent,
            SelraRix.CuDialogEventHandler.GARNEMEX_Dialog_OnRenderEvent onRenderEvent)
        {
             // Flags derived from the file type: an incomplete archive sets both to 1, a complete
             // archive sets only the complete-file flag, and any other type leaves both at 0.
             int iPlayWithNoArchivesIframe = 0;
             int iPlayWithNoArchivesCompleteFile = 0;
            switch(fileType){
                case StorageFileType.FILE_TYPE_RECORD_ARCHIEVE_INCOMPLETE:
                    iPlayWithNoArchivesIframe = 1;
                    iPlayWithNoArchivesCompleteFile = 1;
                    break;
                case StorageFileType.FILE_TYPE_RECORD_ARCHIEVE_COMPLETE:
                    iPlayWithNoArchivesCompleteFile = 1;
                    break;
            }

            // The label's window handle is the render target; ModifySize later passes the same
            // handle.
            IntPtr handle = mLabPlay.Handle;
            testPtr = hDialog;
            // Stays 0 when the global parameters or their config are unavailable.
            int iDataDialogType = 0;

            MonitorGlobalParam global = GlobalParam.GetInstance() as MonitorGlobalParam;
            if(global!=null && global.config!=null)
            {
                iDataDialogType = global.config.iDataDialogType;
            }

            // hDialog is passed by ref and receives the new session handle; both paths are sent as
            // UTF-8 bytes.
            int result = BVSDKAdapter.ManagedLayer_PlayRemoteRecord(
                       sdkHandler,
                       ref hDialog,
                       hSession,
                       UTF8Encoding.UTF8.GetBytes(Nru),
                       UTF8Encoding.UTF8.GetBytes(file),
                       handle,
                       offsetTime,
                       iPlayWithNoArchivesIframe,
                       iPlayWithNoArchivesCompleteFile,
                       iDataDialogType,
                       onDlgEvent,
                       onRenderEvent);

            // A nonzero code means failure; clearing hDialog keeps IsOpend false whatever the SDK
            // wrote into it, so later calls return -1.
            if (result != 0)
            {
                hDialog = IntPtr.Zero;
                return result;
            }
            // Menu texts are refreshed before the menu becomes reachable through right-click.
            ChangeLanguage();
            ContextMenuStrip = mContextMenuPlayer;
            return result;
        }

        /// <summary>
        /// Returns -1 when nothing is open; otherwise returns the SDK result, with the handle, PTS
        /// and menu cleared even if closing reported an error.
        /// </summary>
        public int Close(IntPtr sdkHandler)
        {
            if (hDialog != IntPtr.Zero)
            {
                int nRet = BVSDKAdapter.ManagedLayer_CuCloseDialog(sdkHandler, hDialog);
                hDialog = IntPtr.Zero;
                PTS = 0;
                ContextMenuStrip = null;
                return nRet;         
            }
            return -1;
        }

        public int Pause(IntPtr sdkHandler)
        {
            if (hDialog != IntPtr.Zero)
            {
                return BVSDKAdapter.ManagedLayer_CuDialogPause(sdkHandler, hDialog);
            }
            return -1;
        }

        public int Resume(IntPtr sdkHandler)
        {
            if (hDialog != IntPtr.Zero)
            {
                return BVSDKAdapter.ManagedLayer_CuDialogResume(sdkHandler, hDialog);
            }
            return -1;
        }

        public int Step(IntPtr sdkHandler)
        {
            if (hDialog != IntPtr.Zero)
            {
                return BVSDKAdapter.ManagedLayer_CuDialogStep(sdkHandler, hDialog);
            }
            return -1;
        }

        /// <summary>
        /// 录像播放调节速度
        /// </summary>
        /// <param name="sdkHandler"></param>
        /// <param name="speed">速度值;默认100，取值 25~800，表示倍速</param>
        /// <returns></returns>
        public int ChangeSpeed(IntPtr sdkHandler, int speed)
        {
            // Accepts 25 to 800 inclusive before touching the SDK, so 200 passes while 900 returns
            // -1; mSpeed changes only when the SDK returns 0, so Speed reports the last accepted
            // value.
            if (speed > 800 || speed < 25)
            {
                return -1;
            }

            if (hDialog != IntPtr.Zero)
            {
                int nRet = BVSDKAdapter.ManagedLayer_CuDialogChangeSpeed(sdkHandler, hDialog, speed);
                if (nRet == 0)
                {
                    mSpeed = speed;
                }
                return nRet;
            }
            Console.WriteLine("hDialog is NULL");
            return -1;
        }

        /// <summary>
        /// 录像播放定位
        /// </summary>
        /// <param name="sdkHandler"></param>
        /// <param name="jump">定位到指定位置，单位秒</param>
        /// <returns></returns>
        public int Jump(IntPtr sdkHandler, int jump)
        {
            if (hDialog != IntPtr.Zero)
            {
                int nRet = BVSDKAdapter.ManagedLayer_CuDialogJump(sdkHandler, hDialog, jump);
                // PTS restarts from 0 after any jump, whatever the SDK returned.
                PTS = 0;
                return nRet;
            }
            return -1;
        }

        /// <summary>
        ///抓拍图片
        /// </summary>
        /// <param name="sdkHandler"></param>
        /// <param name="path"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public int CapturePicture(IntPtr sdkHandler, string path ,int quality = 100)
        {
            if (hDialog != IntPtr.Zero)
            {
                return BVSDKAdapter.ManagedLayer_CuSnapshot(sdkHandler, hDialog, 
                    UTF8Encoding.UTF8.GetBytes(path),quality);
            }
            return -1;
        }

        /// <summary>
        /// Refused while no session is open or the client area has zero width or height; otherwise
        /// a rectangle from the origin to the control's full Width and Height goes by ref to the
        /// SDK together with the label handle.
        /// </summary>
        public int ModifySize(IntPtr sdkHandler)
        {
            if (!IsOpend || this.ClientSize.Width <= 0 || this.ClientSize.Height <= 0)
            {
                return -1;
            }

            GARNEMEX_Rect playWindowRect = new GARNEMEX_Rect();
            playWindowRect.left = 0;
            playWindowRect.top = 0;
            playWindowRect.bottom = this.Height;
            playWindowRect.right = this.Width;

            IntPtr handle = mLabPlay.Handle;
            return BVSDKAdapter.ManagedLayer_CuChangeWindow(sdkHandler, hDialog, handle, ref playWindowRect);
        }

        /// <summary>
        /// Return codes: -1 no global parameters, -2 no default session, -3 no open playback, -4
        /// empty record path; otherwise the SDK result.
        /// </summary>
        public int SaveRecord(bool startOrEnd)
        {
            MonitorGlobalParam global = GlobalParam.GetInstance() as MonitorGlobalParam;

            if (global == null)
            {
                return -1;
            }

            if (global.garnemexSession.DefaultSession == null)
            {
                return -2;
            }

            IntPtr garnemexSdkHandle = global.garnemexSdkHandle;
            IntPtr garnemexSession = global.garnemexSession.DefaultSession.session;

            if (!IsOpend)
            {
                return -3;
            }

            // true sets LocalRecordPath and MaxSingleRecordFileTime as this session's storage
            // parameters; false calls the same SDK function to stop saving.
            if (startOrEnd)
            {
                // 前提录像目录存在
                if (global.config.LocalRecordPath == null || global.config.LocalRecordPath.Length == 0)
                {
                    LogUtility.Logger.Error(string.Format("无效的存储路径: {0}", global.config.LocalRecordPath));
                    return -4;
                }

                byte[] RecordPath = UTF8Encoding.UTF8.GetBytes(global.config.LocalRecordPath);

                // 设置录像保存
                return BVSDKAdapter.ManagedLayer_CuSetRecordStorageParam(garnemexSdkHandle, hDialog, RecordPath, global.config.MaxSingleRecordFileTime);
            }
            else
            {
                // 停止录像保存
                return BVSDKAdapter.ManagedLayer_CuSetRecordStorageParam(garnemexSdkHandle, hDialog, UTF8Encoding.UTF8.GetBytes(""), 0);
            }
        }
        
        /// <summary>
        /// Both menu items use CheckOnClick, so Checked already holds the new state when Click
        /// arrives: checked means start saving or enter full screen, unchecked means stop saving or
        /// leave full screen.
        /// </summary>
        void mMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == mMenuItemSaveRecord)
            {
                // 保存录像
                if (IsOpend)
                {
                    if (mMenuItemSaveRecord.Checked)
                    {
                        int nRet = SaveRecord(true);
                        if (nRet != 0)
                        {
                            // On failure a localized message box reports the configured record
                            // path.
                            MonitorGlobalParam global = GlobalParam.GetInstance() as MonitorGlobalParam; ;
                            if (global == null)
                            {
                                return;
                            }

                            string strSaveFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "SAVE_FILE_FAIL", "保存文件失败：");
                            global.cuToInterface.showMessageBox(new EventRecord(strSaveFail + global.config.LocalRecordPath), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                        }
                    }
                    else
                    {
                        // 停止
                        SaveRecord(false);
                    }
                }
            }
            else if (sender == mMenuItemFullScreen)
            {
                if (mMenuItemFullScreen.Checked)
                {
                    // Dock and Parent must be saved before ControlFullScreen, because reparenting
                    // resets Dock and replaces Parent; ControlExitFullScreen restores both from
                    // these fields.
                    mOldStyle = Dock;
                    mOldParent = Parent;
                    ControlFullScreen(this);
                }
                else
                {
                    ControlExitFullScreen(this, mOldParent, mOldStyle);
                }
            }
        }

        /// <summary>
        /// Keeps the SDK render window matched to the control after every resize; ModifySize itself
        /// skips players that are not open.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            MonitorGlobalParam global = GlobalParam.GetInstance() as MonitorGlobalParam;
            if (global == null || global.garnemexSession == null || global.garnemexSession.DefaultSession == null)
            {
                return;
            }
            ModifySize(global.garnemexSdkHandle);
        }

        /// <summary>
        /// Creates a new topmost borderless form, moves the control into it, shows it and sizes it
        /// to the bounds of the screen holding the control, so on several monitors the right screen
        /// is filled.
        /// </summary>
        public static void ControlFullScreen(Control control)
        {
            Screen screen = Screen.FromControl(control);

            control.Dock = DockStyle.Fill;
            Form mFormFullScreen = new Form();

            mFormFullScreen.TopMost = true;
            mFormFullScreen.FormBorderStyle = FormBorderStyle.None;

            control.Parent = mFormFullScreen; // 父控件改变，dock会为none，注意赋值参数
            mFormFullScreen.Show();
            mFormFullScreen.SetBounds(screen.Bounds.X, screen.Bounds.Y, screen.Bounds.Width, screen.Bounds.Height);
        }

        /// <summary>
        /// Restores the saved Dock, then moves the control back to its old parent and disposes the
        /// temporary form; when the current parent already is the old one, only Dock changes.
        /// </summary>
        public static void ControlExitFullScreen(Control control, Control parent, DockStyle oldStyle)
        {
            Form mFormFullScreen = control.Parent as Form;

            control.Dock = oldStyle;
            if (mFormFullScreen != parent)
            {
                control.Parent = parent;
                mFormFullScreen.Dispose();
            }
        }
        
        public void mLabPlay_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Called after every successful open; each text comes from MultiLanguage, with the Chinese
        /// text passed as the third argument.
        /// </summary>
        public void ChangeLanguage()
        {
            mMenuItemSaveRecord.Text = MultiLanguage.ConvertString("VideoDialog", "stripMenuItemRecordCtrl.TSMI", "保存录像");
            mMenuItemFullScreen.Text = MultiLanguage.ConvertString("FormMonitorMain", "Menu_View_FullScreen.TSMI", "全屏预览");
        }
    }
}
