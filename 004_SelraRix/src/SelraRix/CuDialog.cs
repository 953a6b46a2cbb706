/*
 * Tracks the media dialogs opened through the native SDK (video browse, talk, propaganda, GPS and
 * tsp) and keeps their managed state in step with SDK callbacks. Opening methods build a Dialog,
 * fill network and record settings from GlobalParam.config, and pass m_cuDialogEventHandler's
 * callbacks to BVSDKAdapter. The result handlers onOpenDialogOk, onOpenDialogFailed,
 * onUpdateDialog and onCloseDialog find the Dialog by native handle in m_dialogs, then update
 * channel and PU flags and the UI through cuToInterface. Shared state is m_dialogs, m_gpsDialogs,
 * the single m_tspdlg, m_talkingDialog and a propaganda map keyed by PU id. With config.PuRetry
 * on, closed or failed dialogs are kept with a zero handle and reopened by thread-pool timers
 * whose work is posted to the main form's thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using static SelraRix.Event;
using System.Runtime.InteropServices;
using Timer = System.Threading.Timer;

namespace SelraRix
{
    /// <summary>
    /// CU会话
    /// </summary>
    public class CuDialog
    {
        #region Nested Types
        /// <summary>
        /// Per-channel record of one native dialog. The dialog field holds the SDK handle, and the
        /// flags and timers carry open, talk, record and retry state between the opening call and
        /// the SDK callbacks. The reconnect timer inside this class is separate from
        /// openFailedRetryTimer, which CuDialog drives.
        /// </summary>
        public class Dialog
        {
            #region Nested Types
            /// <summary>
            /// Bit flags OR-ed into m_iSourceType, so one dialog can carry several sources at once;
            /// e.g. Normal (1) | Alarm (2) gives 3, and adding Request (4) gives 7.
            /// </summary>
            public class DialogSourceType
            {
                public const int Normal = 0x00000001;	//普通播放窗口打开
                public const int Alarm = 0x00000002;	//报警打开
                public const int Request = 0x00000004;	//请求打开(CMS)
            }
            #endregion Nested Types

            #region Delegates
            /// <summary>
            /// Signature used to post procRetryOpengDlg onto the main form's thread.
            /// </summary>
            delegate void OnRetryOpengDlgDelegate();
            #endregion
            /// <summary>
            /// Native SDK handle; getDialog(IntPtr) and every SDK call key on it. It is reset to
            /// IntPtr.Zero while a dialog waits for a retry.
            /// </summary>
            public IntPtr dialog;
            /// <summary>
            /// Set by the open paths and cleared on close, open failure and server disconnect;
            /// while true, a second open request for this dialog returns early.
            /// </summary>
            public bool openOnce;
            /// <summary>
            /// Control whose window handle receives video; it stays null for dialogs made by
            /// openTalk and openNewPropaganda, and a null control makes updateDialog turn video
            /// off.
            /// </summary>
            public Control playDialog;
            public CuSession.Channel channel;
            /// <summary>
            /// Last render time, filled by CuDialog.GetTimestamp from the display layer's callback.
            /// </summary>
            public DateTime timeStamp;
            public bool recording;
            /// <summary>
            /// Volume passed to the SDK; -1 marks a channel without audio or without audio
            /// transfer.
            /// </summary>
            public int playbackVolume;
            public bool disableAVSync;
            /// <summary>
            /// True while a reconnect is pending; NeedRetryDialog reports any dialog with it set,
            /// and procRetryOpengDlg stops once it turns false.
            /// </summary>
            public bool onRetry;  // add for support retry
            /// <summary>
            /// Count of open-failure retries. procRetryOpenFailedDialogTimer increments it,
            /// onOpenDialogFailed compares it with config.PuRetryTimes, and a successful open
            /// resets it to 0.
            /// </summary>
            public int openFailedRetryTimes; // add for support retry
            /// <summary>
            /// Retry timer created by onOpenDialogFailed; it is disposed after its first callback,
            /// so it fires once.
            /// </summary>
            public Timer openFailedRetryTimer; // add for support retry
            private GlobalParam m_globalParam;
            /// <summary>
            /// Latest GPS sample stored by onGetGpsData and formatted by getGpsValue.
            /// </summary>
            public GARNEMEX_PUCFG_GPSData gpsData;
            /// <summary>
            /// Media directions for this dialog; construction copies the channel's video and audio
            /// transfer flags into the receive side.
            /// </summary>
            public BVSDKAdapter.AVDirection m_dialogDir;
            public EDlgOpenType openType; //打开类型，0，正常打开，1，打开对讲，2，打开广播
            /// <summary>
            /// Starts at Normal and only grows by OR until ClearSourceType sets it back to Normal,
            /// not to zero.
            /// </summary>
            public int m_iSourceType = DialogSourceType.Normal;     //CU对话框的业务类型标记
            /// <summary>
            /// Reconnect timer; HandleRetryOpengDlg creates it once and releaseRetryOpengDlgTimer
            /// disposes it.
            /// </summary>
            private Timer m_RetryOpengDlgTimer = null;
            /// <summary>
            /// Reconnect ticks since the timer was created; compared with config.PuRetryTimes.
            /// </summary>
            private int m_RetryOpengDlgCounter = 0;
            /// <summary>
            /// Cached so each timer tick reuses one delegate instance.
            /// </summary>
            private OnRetryOpengDlgDelegate deleRetryOpengDlg = null;
            /// <summary>
            /// The directions are cleared first, so only the channel's video and audio receive
            /// flags end up set and the other four stay false.
            /// </summary>
            public Dialog(CuSession.Channel chnl, GlobalParam globalParam)
            {
                dialog = IntPtr.Zero;
                playDialog = null;
                channel = chnl;
                recording = false;
                onRetry = false;
                openOnce = false;
                disableAVSync = true;
                m_iSourceType = DialogSourceType.Normal;
                ClearDialogDir();
                m_dialogDir.videoRecv = chnl.videoTrans;
                m_dialogDir.audioRecv = chnl.audioTrans;
                m_globalParam = globalParam;
                openType = EDlgOpenType.DEFAULT; //默认是正常打开
            }

            /// <summary>
            /// Resets to Normal rather than zero, so a cleared dialog still reads as a normal
            /// browse.
            /// </summary>
            public void ClearSourceType()
            {
                m_iSourceType = DialogSourceType.Normal;
            }

            /// <summary>
            /// 视频窗口旋转
            /// </summary>
            /// <param name="sdkHandler"></param>
            /// <param name="rotateAngle"></param>
            /// <returns></returns>
            public int rotateAngle(IntPtr sdkHandler, int rotateAngle)
            {
                // The C# remainder keeps the sign, so 450 becomes 90 and -90 stays -90 before
                // reaching the SDK; the rotation applies to this dialog's native handle.
                return BVSDKAdapter.ManagedLayer_CuRotateDialog(sdkHandler, dialog, rotateAngle % 360);
            }

            /// <summary>
            /// 视频窗口平铺和缩放
            /// </summary>
            /// <param name="sdkHandler"></param>
            /// <param name="fill_or_zoom"></param>
            /// <returns></returns>
            public int setGraphicsSize(IntPtr sdkHandler, int fill_or_zoom)
            {
                // Forwards the fill-or-zoom mode for this dialog's handle unchanged and returns
                // the SDK's result code.
                return BVSDKAdapter.ManagedLayer_CuSizeDialog(sdkHandler, dialog, fill_or_zoom);
            }

            /// <summary>
            /// 清空对话框传输方向
            /// </summary>
            public void ClearDialogDir()
            {
                // Resets all six send and receive directions. Close and failure paths run it
                // together with ClearSourceType, so a reused Dialog starts with no stale
                // directions.
                m_dialogDir.audioSnd = false;
                m_dialogDir.audioRecv = false;
                m_dialogDir.videoSnd = false;
                m_dialogDir.videoRecv = false;
                m_dialogDir.dataSnd = false;
                m_dialogDir.dataRecv = false;
            }

            /// <summary>
            /// Runs on the main form's thread once per reconnect tick. The counter is incremented
            /// first, and then the stop test runs: retries turned off, a positive PuRetryTimes
            /// exceeded, or onRetry cleared. With PuRetryTimes = 3, ticks 1 to 3 may reconnect and
            /// tick 4 stops; with PuRetryTimes = 0 the count never ends it. Stopping disposes the
            /// timer and calls garnemexDialog.onRetryDialogTimeout.
            /// </summary>
            private void procRetryOpengDlg()
            {
                if ((m_globalParam == null) || (m_globalParam.config == null))
                {
                    return;
                }
                m_RetryOpengDlgCounter++;
                if (!m_globalParam.config.PuRetry
                    || ((m_globalParam.config.PuRetryTimes > 0) && (m_RetryOpengDlgCounter > m_globalParam.config.PuRetryTimes)
                        || !onRetry))
                {
                    releaseRetryOpengDlgTimer();
                    if (m_globalParam.garnemexDialog != null)
                    {
                        m_globalParam.garnemexDialog.onRetryDialogTimeout();
                    }
                    return;
                }
                // Reconnects only while the channel is online and no open is in flight; ticks
                // while offline still count toward the limit.
                if ((channel != null)
                    && (channel.onlineStatus == true)
                    && (openOnce == false)
                    && (m_globalParam.cuToInterface != null))
                {
                    m_globalParam.cuToInterface.cuDialogReconnect(this);
                }
            }

            /// <summary>
            /// Runs on a thread-pool thread, so it posts procRetryOpengDlg to the main form with
            /// BeginInvoke. If the form's handle does not exist yet, the tick is dropped and the
            /// counter does not advance.
            /// </summary>
            private void RetryOpengDlgTimerCallback(object state)
            {
                if ((m_globalParam != null)
                    && (m_globalParam.mainForm != null)
                    && m_globalParam.mainForm.IsHandleCreated)
                {
                    if (deleRetryOpengDlg == null)
                    {
                        deleRetryOpengDlg = new OnRetryOpengDlgDelegate(procRetryOpengDlg);
                    }
                    m_globalParam.mainForm.BeginInvoke(deleRetryOpengDlg);
                }
            }

            /// <summary>
            /// Clearing onRetry also makes a tick that BeginInvoke already queued stop at the test
            /// in procRetryOpengDlg. Called again with no timer, it only clears the flag.
            /// </summary>
            public void releaseRetryOpengDlgTimer()
            {
                onRetry = false;
                if (m_RetryOpengDlgTimer != null)
                {
                    m_RetryOpengDlgTimer.Dispose();
                    m_RetryOpengDlgTimer = null;
                }
            }

            /// <summary>
            /// Acts only when config.PuRetry is on. The timer fires at once (due time 0) and then
            /// every PuRetryInterval seconds; an interval of 5 gives 5000 ms. The counter resets
            /// only when a new timer is made, so a second call while one runs just sets onRetry
            /// again.
            /// </summary>
            public void HandleRetryOpengDlg()
            {
                if ((m_globalParam != null)
                    && (m_globalParam.config != null)
                    && (m_globalParam.config.PuRetry == true))
                {
                    if (m_RetryOpengDlgTimer == null)
                    {
                        m_RetryOpengDlgTimer = new Timer(new TimerCallback(RetryOpengDlgTimerCallback));
                        m_RetryOpengDlgTimer.Change(0, m_globalParam.config.PuRetryInterval * 1000);
                        m_RetryOpengDlgCounter = 0;
                    }
                    onRetry = true;
                }
            }
        }

        delegate void OnDelegate(Object state);
        /// <summary>
        /// Carries a Dialog to procRetryOpenFailedDialogTimer across BeginInvoke.
        /// </summary>
        delegate void OnDialogDelegate(Dialog dlg);
        /// <summary>
        /// Holds browse, talk and propaganda dialogs, looked up by handle, control or channel. GPS
        /// and tsp dialogs live in m_gpsDialogs and m_tspdlg instead, so getDialog never returns
        /// them.
        /// </summary>
        private ArrayList m_dialogs;
        private GlobalParam m_globalParam;
        /// <summary>
        /// Supplies the event and storage callbacks passed to every SDK open call.
        /// </summary>
        private CuDialogEventHandler m_cuDialogEventHandler;
        /// <summary>
        /// Kept in a field so the delegate given to the display layer in the constructor stays
        /// reachable for as long as this object lives.
        /// </summary>
        private BVDisplayAdapter.GetTimestamp m_getTimestampOnAfterRender;
        /// <summary>
        /// Dialog currently used for talk, also exposed as SpeakDialog; updateDialog compares
        /// against it to keep that dialog's audio running and unmuted.
        /// </summary>
        private Dialog m_talkingDialog;
        /// <summary>
        /// Propaganda dialog per PU id; updateDialog checks it to leave a propaganda dialog
        /// unmuted.
        /// </summary>
        private Dictionary<string, Dialog> m_propagandaDialog;
        private int m_ptzSpeed = 0;
        /// <summary>
        /// Set when an open or update reports error -65524, and cleared whenever a new talk is
        /// started.
        /// </summary>
        private bool m_talkPuInuseByOther = false;
        /// <summary>
        /// Role of a dialog. getDialog matches on it, so one channel can hold a DEFAULT dialog and
        /// a TALK or PROPAGANDA dialog side by side.
        /// </summary>
        public enum EDlgOpenType
        {
            DEFAULT = 0,
            TALK = 1,
            PROPAGANDA = 2,
        }
        /// <summary>
        /// Cached delegate for posting open-failure retries to the main form.
        /// </summary>
        private OnDialogDelegate m_deleRetryOpenFailedDialogTimer = null;
        #endregion Nested Types

        #region Constructors
        /// <summary>
        /// Disposes the reconnect timer and clears onRetry before removal, so a pending tick cannot
        /// reopen a dialog that is no longer listed. Null is ignored, and removing an unlisted
        /// Dialog does nothing.
        /// </summary>
        public void RemoveDialog(Dialog dlg)
        {
            if (dlg == null)
            {
                return;
            }

            dlg.releaseRetryOpengDlgTimer();
            m_dialogs.Remove(dlg);
        }

        /// <summary>
        /// Registers GetTimestamp with the display layer once for all dialogs; the callback
        /// identifies its dialog by handle.
        /// </summary>
        public CuDialog(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_dialogs = new ArrayList();
            m_gpsDialogs = new ArrayList();
            m_cuDialogEventHandler = new CuDialogEventHandler(this, m_globalParam);
            m_talkPuInuseByOther = false;
            m_getTimestampOnAfterRender = new BVDisplayAdapter.GetTimestamp(GetTimestamp);
            BVDisplayAdapter.ManagedLayer_DispSetDisplayFontFunc(m_getTimestampOnAfterRender);
            m_propagandaDialog = new Dictionary<string, Dialog>();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// The value times ten becomes TimeSpan ticks of 100 ns, so one unit is one microsecond:
        /// 1,500,000 gives 15,000,000 ticks, which is 1.5 s after the Unix epoch. Local
        /// BaseUtcOffset is added next, which ignores daylight saving. Any exception from the
        /// arithmetic falls back to the current time, and handles not in m_dialogs are ignored.
        /// </summary>
        private void GetTimestamp(IntPtr dialog, Int64 timeStamp)
        {
            Dialog dlg = getDialog(dialog);
            if (dlg == null)
            {
                return;
            }
            Int64 timeStamp10 = timeStamp * 10;
            try
            {
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
                TimeSpan ts = new TimeSpan(timeStamp10);
                dlg.timeStamp = dt.Add(ts).Add(TimeZoneInfo.Local.BaseUtcOffset);
            }
            catch
            {
                dlg.timeStamp = DateTime.Now;
            }
        }

        /// <summary>
        /// Removes only the first GPS dialog with this handle; the break after Remove ends the
        /// foreach before the changed list is enumerated again.
        /// </summary>
        internal void onGpsDialogBeClosed(IntPtr dialog)
        {
            foreach (Dialog dlg in m_gpsDialogs)
            {
                if (dlg.dialog == dialog)
                {
                    m_gpsDialogs.Remove(dlg);
                    m_globalParam.cuToInterface.onGpsDialogClosed(dlg);
                    break;
                }
            }
        }

        /// <summary>
        /// Resolves the dialog that renders into this control and closes it; a control without a
        /// dialog is ignored.
        /// </summary>
        public void closeBrowse(Control videoCtrl)
        {
            Dialog dlg = getDialog(videoCtrl);
            if (dlg != null)
            {
                closeBrowse(dlg);
            }
        }

        /// <summary>
        /// There are two paths. For the talking dialog, updateDialog with no audio or video drops
        /// the browse media while its talk check keeps audio on, and then the handle is closed
        /// without unlisting the Dialog. Otherwise the handle is closed, any propaganda dialog of
        /// the same PU is torn down, the Dialog leaves m_dialogs and a close record is written.
        /// Both paths notify the interface and clear channel.beginTrans.
        /// </summary>
        public void closeBrowse(Dialog dialog)
        {
            if ((m_talkingDialog != null) && (dialog.dialog == m_talkingDialog.dialog))
            {
                updateDialog(dialog.channel, false, false, EDlgOpenType.DEFAULT);  //默认为close打开过方向均关闭
                BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, dialog.dialog);
            }
            else
            {
                BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, dialog.dialog);
                dialog.openOnce = false;
                #region 增加关闭对应云台控制的时机，提到普通关闭视频通道处
                CuSession.Channel ch = null;
                if (dialog != null)
                {
                    ch = dialog.channel;
                }
                if (ch != null)
                {
                    // The PU is looked up by id in the default session; if it is no longer there,
                    // propaganda is left as it is.
                    CuSession.Pu _pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.Name, ch.parent.id);
                    if (_pu != null)
                    {
                        VideoDialog_ClosePropaganda(_pu);
                    }
                }
                #endregion 增加关闭对应云台控制的时机，提到普通关闭视频通道处
                RemoveDialog(dialog);
                // Sent with WRITE only, so the record is logged and not shown as a message.
                EventRecord record = new EventRecord(MultiLanguage.ConvertDynamicString("ClosDevTran") + getDialogString(dialog));  // 关闭设备传输
                record.mainType = MainEventType.LocalOperation;
                record.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                record.source = EventSource.Local;
                record.subType = (int)LocalOperationEventSubType.SessionOperation;
                record.usrName = m_globalParam.config.LoginUsrName;
                m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.WRITE);
            }
            m_globalParam.cuToInterface.closeBrowseDialog(dialog);
            dialog.channel.beginTrans = false;
        }

        /// <summary>
        /// Walks from the end because closeDialog removes entries, and a forward loop would skip
        /// the element after each removal. A dialog whose channel the default session no longer
        /// returns is reported and closed.
        /// </summary>
        public void checkDialogValid()
        {
            for (int i = m_dialogs.Count; i > 0; i--)
            {
                Dialog dialog = (Dialog)m_dialogs[i - 1];
                if (m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName,
                                                         dialog.channel.parent.id,
                                                         dialog.channel.channelNo) == null)
                {
                    EventRecord record = new EventRecord(MultiLanguage.ConvertDynamicString("DevNoAccessBrow") + getDialogString(dialog));  // 设备[xxx]已无权限浏览.
                    record.mainType = MainEventType.RemoteOperation;
                    record.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                    record.source = EventSource.Remote;
                    record.subType = (int)RemoteOperationEventSubType.AccessAuthorityChanged;
                    record.usrName = m_globalParam.config.LoginUsrName;
                    m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                    closeDialog(dialog);
                }
            }
        }

        /// <summary>
        /// 关闭对话框，同时关闭多方向传输
        /// </summary>
        /// <param name="dialog"></param>
        public void closeDialog(Dialog dialog)
        {
            // Full teardown: native close, state reset, removal from m_dialogs and UI
            // notification, then the talking reference is dropped if it pointed here. Unlike
            // closeBrowse, it ignores talk and propaganda roles and writes no record.
            BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, dialog.dialog);
            dialog.openOnce = false;
            dialog.ClearSourceType();
            dialog.ClearDialogDir();
            RemoveDialog(dialog);
            m_globalParam.cuToInterface.closeCuDialog(dialog);
            if (m_talkingDialog == dialog)
            {
                m_talkingDialog = null;
            }
        }

        /// <summary>
        /// Local cleanup only, with no SDK close call. beginTrans is cleared only for DEFAULT
        /// dialogs, so the end of a talk or propaganda dialog does not change the channel's browse
        /// flag.
        /// </summary>
        private void closeBrowseDialog(Dialog dialog)
        {
            m_globalParam.cuToInterface.closeCuDialog(dialog);
            if (dialog.openType == EDlgOpenType.DEFAULT)
            {
                dialog.channel.beginTrans = false;
            }
            dialog.ClearSourceType();
            dialog.ClearDialogDir();
            RemoveDialog(dialog);
        }

        /// <summary>
        /// Opens a browse dialog for a caller that keeps the handle itself. Record settings come
        /// from GlobalParam.GetInstance, the result code is cast straight to ResultValue, and no
        /// Dialog is added to m_dialogs, so getDialog(IntPtr) will not find this handle.
        /// </summary>
        public spPlugInterrelate_Cmd.ResultValue OpenAudioVideoDialog(ref IntPtr dialogHandle, IntPtr sessionHandle, string puId, int channelNumber,
                                                       IntPtr browControlHandle, ref GARNEMEX_Rect browRect, int volume, bool isTransVideo,
                                                       ref GARNEMEX_DialogControlParam_Network net)
        {
            GlobalParam g = GlobalParam.GetInstance();
            if (g == null)
            {
                return spPlugInterrelate_Cmd.ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            int singleRecFileTime = g.config.MaxSingleRecordFileTime;
            string fileDir = g.config.LocalRecordPath;
            int fileFormat = System.Convert.ToInt32(g.config.FileStorageFormat);
            return (spPlugInterrelate_Cmd.ResultValue)BVSDKAdapter.ManagedLayer_CuBrowsePu(g.garnemexSdkHandle, ref dialogHandle, sessionHandle,
                                                                              Encoding.UTF8.GetBytes(puId), channelNumber, browControlHandle,
                                                                              ref browRect, volume, singleRecFileTime, fileFormat,
                                                                              Encoding.UTF8.GetBytes(fileDir), isTransVideo, m_globalParam.config.iDataDialogType,
                                                                              ref net, m_cuDialogEventHandler.dialog_OnDialogEvent, m_cuDialogEventHandler.dialog_OnStorageEvent);
        }
        /// <summary>
        /// 创建新对话框
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="playCtrl">播放窗口控件</param>
        /// <param name="playbackVolume"></param>
        /// <param name="singleRecFileSec"></param>
        /// <param name="fileFormat"></param>
        /// <param name="recFileDir"></param>
        /// <param name="talk"></param>
        /// <param name="iSourceType">本次创建对话框的业务类型</param>
        public void createNewDialog(CuSession.Channel channel, Control playCtrl, int playbackVolume, int singleRecFileSec,
                                    int fileFormat, string recFileDir, Boolean talk, int iSourceType = Dialog.DialogSourceType.Normal)
        {
            // Reuses the channel's DEFAULT dialog if one is listed. The source flag is merged
            // before the openOnce check, so a repeated request still records its source; an Alarm
            // request on an open Normal dialog leaves 3.
            Dialog dlg = getDialog(channel);
            bool exist = true;
            if (dlg == null)
            {
                dlg = new Dialog(channel, m_globalParam);
                exist = false;
            }

            dlg.m_iSourceType |= iSourceType;

            if (dlg.openOnce)
            {
                return;
            }

            dlg.openOnce = true;
            dlg.playDialog = playCtrl;
            dlg.playbackVolume = playbackVolume;
            // Overrides the playbackVolume argument: -1 without audio or audio transfer, otherwise
            // a fixed 50.
            if ((!channel.audio)
                || (!channel.audioTrans))
            {
                dlg.playbackVolume = -1;
            }
            else
            {
                dlg.playbackVolume = 50;//设置初始化的音频为50，默认为100
            }

            // Uses the client rectangle, whose left and top are always 0, so video fills the
            // control's client area.
            GARNEMEX_Rect rect = new GARNEMEX_Rect();  //Strict_Alignment
            rect.bottom = playCtrl.ClientRectangle.Bottom;
            rect.left = playCtrl.ClientRectangle.Left;
            rect.right = playCtrl.ClientRectangle.Right;
            rect.top = playCtrl.ClientRectangle.Top;
            GARNEMEX_DialogControlParam_Network net = new GARNEMEX_DialogControlParam_Network(); //Strict_Alignment
            net.iDelayMax = m_globalParam.config.DialogMaxDelay;
            net.iDelayMin = m_globalParam.config.DialogMinDelay;
            net.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
            // ServerTimeoutSec is in seconds and the SDK gets milliseconds; 30 becomes 30000.
            net.iTimeOut = m_globalParam.config.ServerTimeoutSec * 1000;
            try
            {
                int iDataDialogType = 0;
                if ((m_globalParam != null) && (m_globalParam.config != null))
                {
                    iDataDialogType = m_globalParam.config.iDataDialogType;
                }
                if (talk == false)
                {
                    // The stream's later success or failure arrives through the callbacks passed
                    // here. FAILED checks only this call's result code, and an exception thrown
                    // from it lands in the catch below.
                    BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuBrowsePu(m_globalParam.garnemexSdkHandle, ref dlg.dialog,
                                                                             channel.parent.parent.session, Encoding.UTF8.GetBytes(channel.parent.id),
                                                                             channel.channelNo, playCtrl.Handle, ref rect, dlg.playbackVolume,
                                                                             singleRecFileSec, fileFormat, Encoding.UTF8.GetBytes(recFileDir), channel.videoTrans, iDataDialogType,
                                                                             ref net, m_cuDialogEventHandler.dialog_OnDialogEvent, m_cuDialogEventHandler.dialog_OnStorageEvent));
                }
                else
                {
                    m_talkPuInuseByOther = false;
                    int playVolume = 0;
                    // Falls back to SpeakVolume when there is no control or the channel has no
                    // audio (-1).
                    if (dlg.playDialog != null && -1 != dlg.playbackVolume)
                    {
                        playVolume = (int)dlg.playbackVolume;
                    }
                    else
                    {
                        playVolume = m_globalParam.config.SpeakVolume;
                    }
                    BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuBrowseAndTalkPu(m_globalParam.garnemexSdkHandle, ref dlg.dialog,
                                                                                    channel.parent.parent.session, Encoding.UTF8.GetBytes(channel.parent.id),
                                                                                    channel.channelNo, playCtrl.Handle, ref rect, playVolume,
                                                                                    m_globalParam.config.SpeakVolume, singleRecFileSec, Encoding.UTF8.GetBytes(recFileDir),
                                                                                    channel.videoTrans, iDataDialogType,
                                                                                    ref net, m_cuDialogEventHandler.dialog_OnDialogEvent, m_cuDialogEventHandler.dialog_OnStorageEvent));
                    // Marked as the talking dialog only after the open call returned without an
                    // exception.
                    m_talkingDialog = dlg;
                    dlg.channel.parent.beginTalk = true;
                }
                // A new Dialog joins m_dialogs only after the SDK call; if the call throws, it was
                // never listed and closeBrowseDialog's removal does nothing for it.
                if (!exist)
                {
                    m_dialogs.Add(dlg);
                }
            }
            catch
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("OpenChannelFail") + getDialogString(dlg)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                closeBrowseDialog(dlg);
            }
            // Runs on success and on failure, so the play window reflects the outcome.
            m_globalParam.cuToInterface.refreshPlayDialogStatus(dlg);
        }

        /// <summary>
        /// Returns false only for a null channel or a failed update. A channel with no dialog gets
        /// a full open, with talk when the PU has talkTrans set. An existing dialog is left alone
        /// when a different dialog is talking or a control is already attached. Otherwise the
        /// control is attached and updateDialog re-requests the channel's current audio and video
        /// transfer.
        /// </summary>
        public bool browsePu(CuSession.Channel channel, Control playCtrl, int playbackVolume, int singleRecFileSec, int fileFormat, string recFileDir, int iSourceType)
        {
            if (channel == null)
            {
                return false;
            }
            Dialog dlg = getDialog(channel);
            if (dlg == null)
            {
                createNewDialog(channel, playCtrl, playbackVolume, singleRecFileSec, fileFormat, recFileDir, channel.parent.talkTrans, iSourceType);
                return true;
            }
            else
            {
                if ((m_talkingDialog != null) && (dlg.dialog != m_talkingDialog.dialog))
                {
                    return true;
                }
                if (dlg.playDialog != null)
                {
                    return true;
                }
                dlg.playDialog = playCtrl;
                dlg.playbackVolume = playbackVolume;
                if ((!channel.audio)
                    || !channel.audioTrans)
                {
                    dlg.playbackVolume = -1;
                }
                if (!updateDialog(channel, channel.audioTrans, channel.videoTrans, EDlgOpenType.DEFAULT, iSourceType))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("ChangeChannelStateFail") + getDialogString(dlg)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 更新对话框
        /// </summary>
        /// <param name="channel"></param>   该通道的对话框，需要更新
        /// <param name="playbackAudio"></param>  // 需要播放音频
        /// <param name="video"></param>  // 需要播放视频，如果只想播放声音请准备声音控件指针
        /// <param name="dlgOpenType">dlg类型，三类：正常打开 对讲 广播</param>
        /// <param name="iSourceType">本次创建对话框的业务类型</param>
        /// <returns></returns>
        public Boolean updateDialog(CuSession.Channel channel, bool playbackAudio, bool video, EDlgOpenType dlgOpenType, int iSourceType = Dialog.DialogSourceType.Normal)
        {
            // Finds the dialog of the given role and turns the request into the flags CuAVStop
            // receives: audio is passed as !playbackAudio and video as !video. For a plain browse
            // dialog with playbackAudio false and video true, it passes audio true, video false,
            // mute true and fullAudio false.
            Dialog dlg = getDialog(channel, dlgOpenType);
            if (dlg == null)
            {
                return false;
            }
            dlg.m_iSourceType |= iSourceType;
            bool mute = true;
            bool audio = !playbackAudio;
            // The talking dialog keeps audio running and unmuted whatever playbackAudio says.
            if ((m_talkingDialog != null) && (m_talkingDialog.dialog == dlg.dialog))
            {
                mute = false;
                audio = false;
            }

            // A dialog registered for this PU's propaganda also stays unmuted.
            Dialog CMSPAGelDlg = GetPropagadaDialog(channel.parent.id);
            if ((CMSPAGelDlg != null) && (CMSPAGelDlg.dialog == dlg.dialog))
            {
                mute = false;
            }

            if (!channel.video)
            {
                video = false;
            }
            // A channel without audio always gets the audio flag set.
            if (!channel.audio)
            {
                audio = true;
            }
            // fullAudio stays true only when neither audio playback nor video is requested, as in
            // closeBrowse's call with both false.
            bool fullAudio = true;
            if (playbackAudio || video)
            {
                fullAudio = false;
            }
            IntPtr hWnd = IntPtr.Zero;
            // Without a play control there is no window to render into, so video is forced off and
            // hWnd stays zero.
            if (dlg.playDialog != null)
            {
                hWnd = dlg.playDialog.Handle;
            }
            else
            {
                video = false;
            }
            // With record transfer on, the storage path and maximum file length are pushed before
            // the transfer change.
            if (channel.recordTrans)
            {
                BVSDKAdapter.ManagedLayer_CuSetRecordStorageParam(m_globalParam.garnemexSdkHandle, dlg.dialog,
                                                                  Encoding.UTF8.GetBytes(m_globalParam.config.LocalRecordPath),
                                                                  m_globalParam.config.MaxSingleRecordFileTime);
                dlg.recording = true;
            }
            int result = BVSDKAdapter.ManagedLayer_CuAVStop(m_globalParam.garnemexSdkHandle, dlg.dialog, audio, !video, mute, fullAudio, hWnd);
            try
            {
                if (result == 1)  //1表示重连，这里做正常处理,等到更新对话框成功后更新图标
                {
                    if (playbackAudio && !mute && !video)
                    {
                        m_globalParam.cuToInterface.onOpenCuDialog(dlg);
                    }
                }
                else
                {
                    BVSDKAdapter.FAILED(result);
                }
                m_globalParam.cuToInterface.refreshPlayDialogStatus(dlg);
            }
            catch
            {
                // -65525 gets its own message; every failure that reaches this catch returns
                // false.
                if (result == -65525)
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("TransmissionStateFrequently")), CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
                return false;
            }

            return BVSDKAdapter.SUCCEEDED(result);
        }

        #region CMS PAG
        /// <summary>
        /// 根据PUid获取播放喊话对话框(CMS端对话框不能关闭)
        /// </summary>
        /// <param name="id">Puid</param>
        /// <returns></returns>
        public Dialog GetPropagadaDialog(string id)
        {
            // Returns null for an empty map or an unknown id. A key can also map to null, because
            // propaganda stores whatever its lookup found.
            Dialog dlg = null;
            if ((m_propagandaDialog == null) || (m_propagandaDialog.Count == 0))
            {
                return dlg;
            }

            if (m_propagandaDialog.ContainsKey(id))
            {
                dlg = m_propagandaDialog[id];
            }
            return dlg;
        }

        /// <summary>
        /// 关联播放喊话通道与播放喊话对话框
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dlg"></param>
        private void SetPropagadaDialog(string id, Dialog dlg)
        {
            // Adds or overwrites. Null is stored as given, so the key still exists and counts
            // toward GetProPagandaDialogCount.
            if (m_propagandaDialog == null)
            {
                return;
            }
            if (m_propagandaDialog.ContainsKey(id))
            {
                m_propagandaDialog[id] = dlg;
            }
            else
            {
                m_propagandaDialog.Add(id, dlg);
            }
        }

        /// <summary>
        /// 移除关联
        /// </summary>
        /// <param name="id"></param>
        private void RemovePropagadaDialog(string id)
        {
            // Unknown ids and an empty map are ignored.
            if (m_propagandaDialog == null || m_propagandaDialog.Count == 0)
            {
                return;
            }
            if (m_propagandaDialog.ContainsKey(id))
            {
                m_propagandaDialog.Remove(id);
            }
        }

        /// <summary>
        /// 获取播放喊话对话框数量
        /// </summary>
        /// <returns></returns>
        public int GetProPagandaDialogCount()
        {
            // Counts keys, including any mapped to null.
            if (m_propagandaDialog != null)
            {
                return m_propagandaDialog.Count;
            }
            return 0;
        }

        #endregion CMS PAG

        /// <summary>
        /// Same field as m_talkingDialog; the open and close paths use both names for it.
        /// </summary>
        public Dialog SpeakDialog
        {
            get
            {
                return m_talkingDialog;
            }
            set
            {
                m_talkingDialog = value;
            }
        }

        /// <summary>
        /// m_talkingDialog is set before updateDialog because updateDialog keeps audio unmuted only
        /// for the dialog equal to the talking one. The update targets the PU's speak channel with
        /// the TALK role. If it fails, the talking reference stays set and beginTalk is left
        /// unchanged.
        /// </summary>
        public void updateToTalk(Dialog dlg, int dlgSourceType = Dialog.DialogSourceType.Normal)
        {
            m_talkPuInuseByOther = false;
            BVSDKAdapter.ManagedLayer_CuSpeakVolume(m_globalParam.garnemexSdkHandle, dlg.dialog, (int)m_globalParam.config.SpeakVolume);
            m_talkingDialog = dlg;
            if (!updateDialog(dlg.channel.parent.speakChannel, dlg.channel.parent.speakChannel.audioTrans, dlg.channel.parent.speakChannel.videoTrans, EDlgOpenType.TALK, dlgSourceType))
            {
                return;
            }
            dlg.channel.parent.beginTalk = true;
        }

        /// <summary>
        /// Creates and lists a TALK Dialog for the PU's speak channel before opening, so callbacks
        /// can find it by handle. An already opened dialog only gains the source flag. The network
        /// parameters here carry no timeout.
        /// </summary>
        public void openTalk(CuSession.Pu pu, int iSourceType = Dialog.DialogSourceType.Normal)
        {
            if (m_globalParam == null
               || m_globalParam.garnemexSession == null
               || m_globalParam.garnemexSession.DefaultSession == null
               || pu == null
               || pu.speakChannel == null)
            {
                return;
            }
            m_talkPuInuseByOther = false;
            Dialog talkDialog = getDialog(pu.speakChannel, EDlgOpenType.TALK);
            if (talkDialog == null)
            {
                talkDialog = new Dialog(pu.speakChannel, m_globalParam);
                talkDialog.openType = EDlgOpenType.TALK; //设置此次对话框的行为为对讲
                if (m_dialogs != null)
                {
                    m_dialogs.Add(talkDialog);
                }
            }

            talkDialog.m_iSourceType |= iSourceType;

            if (talkDialog.openOnce)
            {
                return;
            }
            talkDialog.openOnce = true;

            GARNEMEX_DialogControlParam_Network net = new GARNEMEX_DialogControlParam_Network();

            int iDataDialogType = 0;
            if (m_globalParam.config != null)
            {
                net.iDelayMax = m_globalParam.config.DialogMaxDelay;
                net.iDelayMin = m_globalParam.config.DialogMinDelay;
                net.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
                iDataDialogType = m_globalParam.config.iDataDialogType;
            }
            try
            {
                // SpeakDialog and beginTalk change only after the call returned without an
                // exception.
                BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuNewTalk(m_globalParam.garnemexSdkHandle, ref talkDialog.dialog,
                                                                    pu.parent.session, Encoding.UTF8.GetBytes(pu.id),
                                                                    pu.speakChannel.channelNo, m_globalParam.config.SpeakVolume,
                                                                    m_globalParam.config.SpeakVolume, iDataDialogType, ref net,
                                                                    m_cuDialogEventHandler.dialog_OnDialogEvent, m_cuDialogEventHandler.dialog_OnStorageEvent));
                SpeakDialog = talkDialog;
                pu.beginTalk = true;
            }
            catch
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("OpenSpeekFail") + getDialogString(talkDialog)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                // SpeakDialog still holds the previous talking dialog here, because it has not
                // been replaced yet. That dialog is what restoreOpenTalkFailed receives before
                // both references are cleared.
                m_globalParam.cuToInterface.restoreOpenTalkFailed(SpeakDialog);
                SpeakDialog = null;
                RemoveDialog(talkDialog);
            }
        }

        /// <summary>
        /// Closes the native talk handle and clears beginTalk, but keeps the Dialog listed and
        /// SpeakDialog set; onCloseDialog's TALK branch clears those when that close event arrives.
        /// </summary>
        public void closeTalk()
        {
            if (m_globalParam == null
               || m_globalParam.garnemexSession == null
               || m_globalParam.garnemexSession.DefaultSession == null
               || SpeakDialog == null)
            {
                return;
            }
            if (SpeakDialog.channel != null && SpeakDialog.channel.parent != null)
            {
                SpeakDialog.channel.parent.beginTalk = false;
            }
            BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, SpeakDialog.dialog);
            SpeakDialog.openOnce = false;
        }

        /// <summary>
        /// 新的PlayPropaganda接口定义
        /// </summary>
        /// <param name="sessionName"></param>
        /// <param name="puId"></param>
        public void propaganda(string sessionName, string puId)
        {
            // Reuses an existing PROPAGANDA dialog by switching it over with updateToPropaganda,
            // or opens a new one. The map entry is written before the null check, so with no
            // dialog the id maps to null until openNewPropaganda overwrites it on success or
            // removes it on failure.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(sessionName, puId);
            if (pu == null)
            {
                return;
            }
            if (pu.propagandaChannel == null)
            {
                return;
            }
            // 如果打开过dialog，则更新dialog到喊话
            Dialog pagDialog = getDialog(pu.propagandaChannel, EDlgOpenType.PROPAGANDA);
            SetPropagadaDialog(pu.id, pagDialog);
            if (pagDialog != null)
            {
                // The dialog's PU is already broadcasting, so there is nothing to do.
                if (pagDialog.channel.parent.beginPropaganda)
                {
                    return;
                }
                if ((pu.m_propagandaDialog != null) && pu.beginPropaganda)
                {
                    //CMS先关闭上一个打开的喊话通道会关闭彩铃喊话通道，而CMS里只有一个喊话通道，导致
                    //打开彩铃喊话会更新dialog到喊话通道。所以这里更新dialog到喊话通道之前把此标志设置
                    //为false
                    pu.beginPropaganda = false;
                }
                else
                {
                    pu.beginPropaganda = true;
                }
                updateToPropaganda(pagDialog);
                pu.m_propagandaDialog = pagDialog;
                return;
            }

            // 否则新打开一个dialog，作为喊话专用
            openNewPropaganda(pu);
        }

        /// <summary>
        /// Sets the speak volume on the dialog and re-requests the channel's current audio and
        /// video transfer with the PROPAGANDA role; the update result is not checked.
        /// </summary>
        public void updateToPropaganda(Dialog dlg)
        {
            BVSDKAdapter.ManagedLayer_CuSpeakVolume(m_globalParam.garnemexSdkHandle, dlg.dialog, (int)m_globalParam.config.SpeakVolume);
            updateDialog(dlg.channel.parent.propagandaChannel, dlg.channel.parent.propagandaChannel.audioTrans, dlg.channel.parent.propagandaChannel.videoTrans, EDlgOpenType.PROPAGANDA, Dialog.DialogSourceType.Normal);
        }

        /// <summary>
        /// Follows openTalk's pattern for the PU's propaganda channel. The Dialog is listed before
        /// opening, openOnce blocks a second open, and on success the PU, the map and
        /// beginPropaganda all point at it.
        /// </summary>
        public void openNewPropaganda(CuSession.Pu pu)
        {
            if (pu.propagandaChannel == null)
            {
                return;
            }
            Dialog dialog = getDialog(pu.propagandaChannel, EDlgOpenType.PROPAGANDA);

            if (dialog == null)
            {
                dialog = new Dialog(pu.propagandaChannel, m_globalParam);
                dialog.openType = EDlgOpenType.PROPAGANDA; //设置此次对话框的行为为喊话
                m_dialogs.Add(dialog);
            }

            if (dialog.openOnce)
            {
                return;
            }
            dialog.openOnce = true;

            GARNEMEX_DialogControlParam_Network net = new GARNEMEX_DialogControlParam_Network(); //Strict_Alignment

            int iDataDialogType = 0;
            if ((m_globalParam != null) && (m_globalParam.config != null))
            {
                net.iDelayMax = m_globalParam.config.DialogMaxDelay;
                net.iDelayMin = m_globalParam.config.DialogMinDelay;
                net.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
                iDataDialogType = m_globalParam.config.iDataDialogType;
            }
            try
            {
                BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuNewPropaganda(m_globalParam.garnemexSdkHandle, ref dialog.dialog,
                                                                              pu.parent.session, Encoding.UTF8.GetBytes(pu.id),
                                                                              pu.propagandaChannel.channelNo, m_globalParam.config.SpeakVolume,
                                                                              m_globalParam.config.SpeakVolume, iDataDialogType, ref net,
                                                                              m_cuDialogEventHandler.dialog_OnDialogEvent, m_cuDialogEventHandler.dialog_OnStorageEvent));
                pu.m_propagandaDialog = dialog;
                SetPropagadaDialog(pu.id, dialog);
                pu.beginPropaganda = true;
            }
            catch
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("OpenSpeekFail") + getDialogString(dialog)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                // The failure goes through the talk restore hook with the current talking dialog,
                // not the propaganda one.
                m_globalParam.cuToInterface.restoreOpenTalkFailed(m_talkingDialog);
                pu.m_propagandaDialog = null;
                // On failure only this device's entry is removed from the propaganda map.
                if (m_propagandaDialog != null)
                {
                    m_propagandaDialog.Remove(pu.id);
                }
                RemoveDialog(dialog);
            }
        }

        /// <summary>
        /// 新的ClosePropaganda接口定义
        /// </summary>
        /// <param name="sessionName"></param>
        /// <param name="puId"></param>
        /// <param name="bClose"></param>
        public void closePropaganda(string sessionName, string puId, bool bClose)
        {
            // Acts only while the PU is broadcasting through a dialog. The native handle is closed
            // and openOnce cleared, but the Dialog stays in m_dialogs and in the map; bClose also
            // drops the PU's reference.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(sessionName, puId);
            if (pu != null)
            {
                if ((pu.m_propagandaDialog != null) && pu.beginPropaganda)
                {
                    BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, pu.m_propagandaDialog.dialog);
                    pu.m_propagandaDialog.openOnce = false;
                    if (bClose)
                    {
                        pu.m_propagandaDialog = null;
                    }
                    pu.beginPropaganda = false;
                }
            }
        }


        /// <summary>
        /// Same rules as the single-PU overload, applied to every PU in the session list whose id
        /// is in puidList. List.Contains compares ids exactly, including case.
        /// </summary>
        public void closePropaganda(string sessionName, List<string> puidList, bool bClose)
        {
            CuSession.Pu pu;
            ArrayList puList = m_globalParam.garnemexSession.PuList;
            for (int i = 0; i < puList.Count; i++)
            {
                pu = (CuSession.Pu)puList[i];
                if (puidList.Contains(pu.id))
                {
                    if ((pu.m_propagandaDialog != null) && pu.beginPropaganda)
                    {
                        BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, pu.m_propagandaDialog.dialog);
                        pu.m_propagandaDialog.openOnce = false;
                        if (bClose)
                        {
                            pu.m_propagandaDialog = null;
                        }
                        pu.beginPropaganda = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike closePropaganda, this ignores beginPropaganda and also removes the Dialog from
        /// m_dialogs. closeBrowse calls it, so closing a video channel also ends its PU's
        /// propaganda; the map entry stays.
        /// </summary>
        public void VideoDialog_ClosePropaganda(CuSession.Pu pu)
        {
            if (pu != null)
            {
                if (pu.m_propagandaDialog != null)
                {
                    BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, pu.m_propagandaDialog.dialog);
                    if (m_dialogs.Contains(pu.m_propagandaDialog))
                    {
                        RemoveDialog(pu.m_propagandaDialog);
                    }
                    pu.m_propagandaDialog.openOnce = false;
                    pu.m_propagandaDialog = null;
                    pu.beginPropaganda = false;
                }
            }

        }



        /// <summary>
        /// 云台控制接口
        /// </summary>
        public int PTZSpeed
        {
            get
            {
                return m_ptzSpeed;
            }
            set
            {
                m_ptzSpeed = value;
            }
        }

        /// <summary>
        /// Resizes the render area and sets the volume. An all-zero rectangle with volume 0 hides
        /// and silences a dialog while its password is asked for.
        /// </summary>
        private void SetAVPlay(IntPtr dialog, GARNEMEX_Display_Rect dispRect, int volume)
        {
            BVSDKAdapter.ManagedLayer_CuResizeDialogWindowV2(m_globalParam.garnemexSdkHandle, dialog, ref dispRect);
            BVSDKAdapter.ManagedLayer_CuPlayVolume(m_globalParam.garnemexSdkHandle, dialog, volume);
        }

        /// <summary>
        /// The talking dialog closes through closeTalk after its speak icon is reset. Any other
        /// dialog goes through closeBrowse, and the map dialog for its channel is closed too.
        /// </summary>
        private void CloseDialogForVerifyPassword(Dialog dlg)
        {
            if (m_talkingDialog != null && dlg.dialog == m_talkingDialog.dialog)
            {
                m_globalParam.cuToInterface.CloseSpeakSetIcon(SpeakDialog.channel.parent.parent.Name, SpeakDialog.channel.parent.id);
                closeTalk();
            }
            else
            {
                closeBrowse(dlg);
                m_globalParam.cuToInterface.CloseMapDialog(dlg.channel);
            }
        }

        /// <summary>
        /// Runs when an open succeeded. If the dialog info carries a password, playback is hidden
        /// until the user types the same string; a wrong entry or a cancel closes the dialog and
        /// returns before anything is logged. Then the role is applied: talk sets beginTalk,
        /// propaganda sets beginPropaganda, and any other dialog is shown as open, with PTZ presets
        /// fetched when unknown.
        /// </summary>
        public void onOpenDialogOk(IntPtr dialog)
        {
            if (m_globalParam == null
               || m_globalParam.garnemexSession == null
               || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            Dialog dlg = getDialog(dialog);
            if (dlg == null)
            {
                return;
            }

            EventRecord record;
            GARNEMEX_DialogParam pamOut = new GARNEMEX_DialogParam();   //Strict_Alignment
            GARNEMEX_DialogControlParam pamControlOut = new GARNEMEX_DialogControlParam();  //Strict_Alignment
            IntPtr pamPtr = IntPtr.Zero;    //Strict_Alignment
            IntPtr pamControlPtr = IntPtr.Zero;    //Strict_Alignment

            // Zero-initialized copies of both structures go into HGLOBAL blocks for GetDialogInfo
            // to write into; they are read back only when the call succeeds and both pointers are
            // set.
            pamPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogParam)));
            Marshal.StructureToPtr(pamOut, pamPtr, false);
            pamControlPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogControlParam)));
            Marshal.StructureToPtr(pamControlOut, pamControlPtr, false);
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetDialogInfo(m_globalParam.garnemexSdkHandle, dialog, pamPtr, pamControlPtr))
                && (pamPtr != IntPtr.Zero)
                && (pamControlPtr != IntPtr.Zero))
            {
                pamOut = (GARNEMEX_DialogParam)(Marshal.PtrToStructure(pamPtr, typeof(GARNEMEX_DialogParam)));
                pamControlOut = (GARNEMEX_DialogControlParam)(Marshal.PtrToStructure(pamControlPtr, typeof(GARNEMEX_DialogControlParam)));

                // A null or empty password skips the prompt entirely.
                if (!(string.IsNullOrEmpty(pamOut.szPassword)))
                {
                    GARNEMEX_Display_Rect disp = new GARNEMEX_Display_Rect();
                    disp.bottom = 0;
                    disp.left = 0;
                    disp.right = 0;
                    disp.top = 0;
                    SetAVPlay(dialog, disp, 0);

                    BrariDex.FormEnterOpenSessionPswd form = new BrariDex.FormEnterOpenSessionPswd();

                    form.SetChannelInfoDisPlay(dlg.channel.parent.Name, dlg.channel.channelName);

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // string.Equals compares ordinally, so case and spacing must match. On a
                        // match, the render rectangle and volume that the SDK reported are
                        // restored.
                        if (form.Password.Equals(pamOut.szPassword))
                        {
                            SetAVPlay(dialog, pamControlOut.stRender.rcDisplay, pamControlOut.stRender.iPlackbackVolume);
                        }
                        else
                        {
                            CloseDialogForVerifyPassword(dlg);
                            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "密码错误"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                            return;
                        }
                    }
                    else
                    {
                        CloseDialogForVerifyPassword(dlg);
                        return;
                    }
                }
            }
            // The open is complete, so any reconnect in progress is over.
            dlg.onRetry = false;
            // The talk branch needs the dialog to be the current SpeakDialog on a channel that is
            // not browsing; otherwise a TALK dialog falls through to the branch below.
            if (dlg.openType == EDlgOpenType.TALK && SpeakDialog != null && SpeakDialog.dialog == dialog
                && (dlg.channel != null) && (dlg.channel.beginTrans == false))
            {
                if ((dlg.channel != null) && (dlg.channel.parent != null))
                {
                    dlg.channel.parent.beginTalk = true;
                }
            }
            else
            {
                //只是广播
                if (dlg.channel.parent.m_propagandaDialog != null && (dlg.channel.parent.m_propagandaDialog == dlg))
                {
                    dlg.channel.parent.beginPropaganda = true;
                    m_globalParam.cuToInterface.onUpdatePropagandaDialog(dlg);
                }
                if (dlg.channel.parent.m_propagandaDialog != dlg)
                {
                    m_globalParam.cuToInterface.onOpenCuDialog(dlg);
                }
                // Presets are requested only when the session knows no PTZ for this channel's PTZ
                // index.
                if (m_globalParam.garnemexSession.getPtz(m_globalParam.garnemexSession.DefaultSessionName,
                                                     dlg.channel.parent.id, dlg.channel.PTZIdx) == null)
                {
                    m_globalParam.garnemexSession.getPTZPreset(dlg.channel);
                }
            }
            record = new EventRecord(MultiLanguage.ConvertDynamicString("OpenChannelSuccess") + getDialogString(dlg));// 打开通道成功
            record.mainType = MainEventType.LocalOperation;
            record.subType = (int)LocalOperationEventSubType.OpenChannel;
            record.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            record.source = EventSource.Local;
            record.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);

            dlg.openFailedRetryTimes = 0;  //连接打开成功后重置连接尝试次数
        }

        /// <summary>
        /// 是支持对讲的Pu是否正在被其它用户使用
        /// </summary>
        public bool TalkPuInuseByOther
        {
            // Set by error -65524 on open or update; reset by openTalk, updateToTalk and talk
            // opens in createNewDialog.
            get { return m_talkPuInuseByOther; }
        }

        /// <summary>
        /// Resets the dialog's open state, tells the interface and drops any propaganda role first.
        /// Error -65524 is shown as talk in use and sets TalkPuInuseByOther, -65510 is silent, and
        /// any other code is shown with its text and the native handle closed. A failed current
        /// talk dialog is restored and cleared, and the method returns. Other dialogs are cleaned
        /// up locally. With onRetry set they are kept instead, with a zero handle and a retry
        /// timer, until PuRetryTimes is used up.
        /// </summary>
        public void onOpenDialogFailed(IntPtr dialog, int errorCode)
        {
            if (m_globalParam == null
               || m_globalParam.garnemexSession == null
               || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            Dialog dlg = getDialog(dialog);
            if (dlg == null)
            {
                return;
            }
            dlg.ClearSourceType();
            dlg.ClearDialogDir();
            dlg.openOnce = false;
            if (m_globalParam.cuToInterface != null)
            {
                m_globalParam.cuToInterface.onOpenCuDialogFailed(dlg);
            }
            if (dlg.channel.parent.m_propagandaDialog != null && (dlg.channel.parent.m_propagandaDialog == dlg))
            {
                dlg.channel.parent.beginPropaganda = false;
                m_globalParam.cuToInterface.onUpdatePropagandaDialog(dlg);
                dlg.channel.parent.m_propagandaDialog = null;
            }
            if (errorCode == -65524)
            {
                if (m_globalParam.cuToInterface != null)
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("IsSpeaking") + getDialogString(dlg)), CuToInterface.SHOW_MSG_TYPE.SHOW);  // 的对讲功能正在被使用
                }
                m_talkPuInuseByOther = true;
            }
            else if (errorCode != -65510)
            {
                if (m_globalParam.cuToInterface != null)
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("OpenChannelFail") + getDialogString(dlg) + "  " + BVSDKAdapter.ConvertResultToString(errorCode, BVSDKAdapter.EScenes.ON_OPEN_CHANNEL)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
                BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, dialog);
            }

            if (dlg.openType == EDlgOpenType.TALK && (SpeakDialog != null) && (SpeakDialog.dialog == dialog))
            {
                m_globalParam.cuToInterface.restoreOpenTalkFailed(SpeakDialog);
                SpeakDialog = null;
                if ((dlg.channel != null) && (dlg.channel.parent != null))
                {
                    dlg.channel.parent.beginTalk = false;
                }
                return;
            }

            if (!dlg.onRetry)
            {
                if (dlg.openType != EDlgOpenType.TALK)
                {
                    closeBrowseDialog(dlg);
                    RemoveDialog(dlg);
                }

            }
            else
            {
                // Retry to open dialog
                dlg.dialog = IntPtr.Zero;
                dlg.onRetry = true;
                if (dlg.openFailedRetryTimer != null)
                {
                    dlg.openFailedRetryTimer.Dispose();
                    dlg.openFailedRetryTimer = null;
                }
                // PuRetryTimes 0 means retry without limit. With 3, a failure after
                // openFailedRetryTimes has reached 3 ends the retries and the Dialog is closed.
                if (dlg.openFailedRetryTimes >= m_globalParam.config.PuRetryTimes && m_globalParam.config.PuRetryTimes != 0)  //次数使用完毕，删除dlg
                {
                    RemoveDialog(dlg);
                    closeDialog(dlg);
                }
                else
                {
                    // Due time and period are both PuRetryInterval seconds, but
                    // procRetryOpenFailedDialogTimer disposes the timer on its first run. Each
                    // failure therefore yields one attempt, and the next failure schedules the
                    // next one.
                    dlg.openFailedRetryTimer = new Timer(new TimerCallback(retryOpenFailedDialogTimer), dlg, m_globalParam.config.PuRetryInterval * 1000, m_globalParam.config.PuRetryInterval * 1000);
                }
            }
            // Browse state is cleared for every non-talk dialog, including one kept for retry.
            if (dlg.openType != CuDialog.EDlgOpenType.TALK && dlg.channel != null)
            {
                dlg.channel.beginTrans = false;
            }
        }

        /// <summary>
        /// Runs on the main form's thread. The attempt is counted even when the channel is offline
        /// and no reconnect is requested, so offline periods use up PuRetryTimes.
        /// </summary>
        private void procRetryOpenFailedDialogTimer(Dialog dlg)
        {
            if (dlg != null)
            {
                dlg.openFailedRetryTimes++;
                if ((dlg.channel != null)
                    && (dlg.channel.onlineStatus == true)
                    && (m_globalParam != null)
                    && (m_globalParam.cuToInterface != null))
                {
                    m_globalParam.cuToInterface.cuDialogReconnect(dlg);
                }
                if (dlg.openFailedRetryTimer != null)
                {
                    dlg.openFailedRetryTimer.Dispose();
                    dlg.openFailedRetryTimer = null;
                }
            }
        }

        /// <summary>
        /// Thread-pool callback that posts the Dialog from the timer state to the main form's
        /// thread; the tick is dropped if the form has no handle yet.
        /// </summary>
        private void retryOpenFailedDialogTimer(Object state)
        {
            if ((m_globalParam != null)
                && (m_globalParam.mainForm != null)
                && m_globalParam.mainForm.IsHandleCreated)
            {
                Dialog dlg = null;
                if (state != null)
                {
                    dlg = (Dialog)state;
                }
                if (m_deleRetryOpenFailedDialogTimer == null)
                {
                    m_deleRetryOpenFailedDialogTimer = new OnDialogDelegate(procRetryOpenFailedDialogTimer);
                }
                m_globalParam.mainForm.BeginInvoke(m_deleRetryOpenFailedDialogTimer, dlg);
            }
        }

        /// <summary>
        /// Handles the SDK report that a dialog closed. A propaganda dialog is dropped from the PU,
        /// the map and the list. A talk dialog resets the speak icon, beginTalk and SpeakDialog,
        /// and leaves the list. With PuRetry off a browse dialog is cleaned up locally; with
        /// PuRetry on it is kept with a zero handle and its reconnect timer starts if the channel
        /// is online. Each found dialog gets a close record. onCloseCuDialogOk fires unless the
        /// dialog was a propaganda or talk one, including for an unknown handle.
        /// </summary>
        public void onCloseDialog(IntPtr dialog)
        {
            if (m_globalParam == null
               || m_globalParam.garnemexSession == null
               || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            Boolean closeChanSuc = true;
            Dialog dlg = getDialog(dialog);
            if (dlg != null)
            {
                if (dlg.channel.parent.m_propagandaDialog != null && (dlg.channel.parent.m_propagandaDialog == dlg))
                {
                    dlg.channel.parent.beginPropaganda = false;
                    m_globalParam.cuToInterface.onUpdatePropagandaDialog(dlg);
                    dlg.channel.parent.m_propagandaDialog = null;
                    RemovePropagadaDialog(dlg.channel.parent.id);
                    RemoveDialog(dlg);
                    closeChanSuc = false;
                }
                else if (dlg.openType == EDlgOpenType.TALK)
                {
                    if ((m_globalParam != null) && (m_globalParam.cuToInterface != null)
                        && (dlg.channel != null) && (dlg.channel.parent != null)
                        && (dlg.channel.parent.parent != null))
                    {
                        m_globalParam.cuToInterface.CloseSpeakSetIcon(dlg.channel.parent.parent.Name, dlg.channel.parent.id);
                        dlg.channel.parent.beginTalk = false;
                    }
                    if (dlg == SpeakDialog)
                    {
                        SpeakDialog = null;
                    }
                    RemoveDialog(dlg);
                    closeChanSuc = false;
                }
                else if (m_globalParam.config.PuRetry == false)
                {
                    if (dlg.openType != EDlgOpenType.TALK)
                    {
                        closeBrowseDialog(dlg);
                        RemoveDialog(dlg);
                    }
                }
                else
                {
                    dlg.ClearSourceType();
                    dlg.ClearDialogDir();
                    dlg.openOnce = false;
                    // Retry to open dialog
                    dlg.onRetry = true;
                    dlg.dialog = IntPtr.Zero;
                    // openOnce was just cleared, so the reconnect starts whenever the channel is
                    // online.
                    if (dlg.channel != null && dlg.channel.onlineStatus == true && !dlg.openOnce)
                    {
                        dlg.HandleRetryOpengDlg();
                    }
                }
                EventRecord record = new EventRecord(MultiLanguage.ConvertDynamicString("ClosDevTran") + getDialogString(dlg));  // 关闭设备传输
                record.mainType = MainEventType.LocalOperation;
                record.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                record.source = EventSource.Local;
                record.subType = (int)LocalOperationEventSubType.SessionOperation;
                record.usrName = m_globalParam.config.LoginUsrName;
                m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.WRITE);
            }
            if (closeChanSuc && m_globalParam != null && m_globalParam.cuToInterface != null)
            {
                m_globalParam.cuToInterface.onCloseCuDialogOk();
            }
        }

        /// <summary>
        /// Text pieces for the transfer summary in onUpdateDialog; languageConvert reloads them
        /// before each use.
        /// </summary>
        private String strVideo; // 视频：
        private String strAudio; // 音频：
        private String strPropaganda; // 喊话：
        private String strTalk; // 对讲：
        private String strOpen; // 打开
        private String strClose; // 关闭
        /// <summary>
        /// Starts each piece from its built-in default and replaces it with MultiLanguage's result
        /// for the CuDiaLog section, passing the default as the third argument.
        /// </summary>
        private void languageConvert()
        {
            strVideo = "视频："; // 视频：
            strAudio = "音频："; // 音频：
            strPropaganda = "喊话："; // 喊话：
            strTalk = "对讲："; // 对讲：
            strOpen = "打开"; // 打开
            strClose = "关闭"; // 关闭
            strVideo = MultiLanguage.ConvertString("CuDiaLog", "strVideo", strVideo);
            strAudio = MultiLanguage.ConvertString("CuDiaLog", "strAudio", strAudio);
            strPropaganda = MultiLanguage.ConvertString("CuDiaLog", "strPropaganda", strPropaganda);
            strTalk = MultiLanguage.ConvertString("CuDiaLog", "strTalk", strTalk);
            strOpen = MultiLanguage.ConvertString("CuDiaLog", "strOpen", strOpen);
            strClose = MultiLanguage.ConvertString("CuDiaLog", "strClose", strClose);
        }

        /// <summary>
        /// Handles the SDK report that a direction change finished, with mediaDir decoded by
        /// GetAVDirection into send and receive flags. It syncs the channel's audio and video
        /// flags, ends talk when audio sending stopped, and then either reports the error or logs a
        /// summary of the directions.
        /// </summary>
        public void onUpdateDialog(IntPtr dialog, int errorCode, int mediaDir)
        {
            Console.WriteLine(DateTime.Now.ToString() + ": onUpdateDialog, errorCode:" + errorCode.ToString());
            Dialog dlg = getDialog(dialog);
            if (dlg == null)
            {
                return;
            }
            dlg.onRetry = false;

            //  提供到更新设置回调的方法，以实现增加报警视频窗口数量功能
            if ((dlg.playDialog != null) && dlg.channel.beginTrans)
            {
                m_globalParam.cuToInterface.onOpenCuDialog(dlg);
            }

            BVSDKAdapter.AVDirection recvDir = BVSDKAdapter.GetAVDirection(mediaDir);
            // Channel flags are left alone for a talking dialog without a control. For a talking
            // dialog with a control, the audio flag is written only while it is true, so it can be
            // switched off here but never on. Every other dialog takes both flags from recvDir.
            if (dlg != m_talkingDialog || dlg.playDialog != null)
            {
                if (dlg != m_talkingDialog || dlg.playDialog == null || dlg.channel.audioTrans)//当是对讲 playdialog==null时不处理
                {
                    dlg.channel.audioTrans = recvDir.audioRecv;
                }
                dlg.channel.videoTrans = recvDir.videoRecv;
            }
            if (!recvDir.videoRecv)
            {
                m_globalParam.cuToInterface.updateDialogNoVideo(dlg);
            }
            // Talk is over once the dialog no longer sends audio, whatever errorCode says.
            if (m_talkingDialog != null && dlg.dialog == m_talkingDialog.dialog && (!recvDir.audioSnd))
            {
                m_globalParam.cuToInterface.restoreOpenTalkFailed(m_talkingDialog);
                m_talkingDialog = null;
                dlg.channel.parent.beginTalk = false;
            }
            if (errorCode != 0)
            {
                //只是广播
                if (dlg.channel.parent.m_propagandaDialog != null && (dlg.channel.parent.m_propagandaDialog == dlg))
                {
                    dlg.channel.parent.beginPropaganda = false;
                    m_globalParam.cuToInterface.onUpdatePropagandaDialog(dlg);
                    dlg.channel.parent.m_propagandaDialog = null;
                }
                if (errorCode == -65524)
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("IsSpeaking") + getDialogString(dlg)), CuToInterface.SHOW_MSG_TYPE.SHOW);  // 的对讲功能正在被使用
                    m_talkPuInuseByOther = true;
                }
                else if (errorCode == -65510)
                {
                    // 状态错误，是当前dialog 异常终止
                    if ((m_talkingDialog != null) && (m_talkingDialog.dialog == dialog))
                    {
                        m_globalParam.cuToInterface.restoreOpenTalkFailed(m_talkingDialog);
                        m_talkingDialog = null;
                        dlg.channel.parent.beginTalk = false;
                    }

                }
                else
                {
                    // 状态错误，但不影响视频，音频，对讲和喊话
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("ChangeTranStateFailed") + getDialogString(dlg)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
            }
            else
            {
                //只是广播
                if (dlg.channel.parent.m_propagandaDialog != null && (dlg.channel.parent.m_propagandaDialog == dlg))
                {
                    m_globalParam.cuToInterface.onUpdatePropagandaDialog(dlg);
                    // A successful update on a propaganda dialog while beginPropaganda is false
                    // releases the PU's reference.
                    if (!dlg.channel.parent.beginPropaganda)
                    {
                        dlg.channel.parent.m_propagandaDialog = null;
                    }
                }

                //组合成的事件信息
                languageConvert();
                string Combine = "";
                // With audioRecv true, videoRecv false and audioSnd true, the summary reads audio
                // open, video closed, talk open, propaganda open; talk needs both audio
                // directions, propaganda only audio sending.
                Combine += ((recvDir.audioRecv) ? (strAudio + strOpen + "，") : (strAudio + strClose + "，"));
                Combine += ((recvDir.videoRecv) ? (strVideo + strOpen + "，") : (strVideo + strClose + "，"));
                Combine += ((recvDir.audioSnd && recvDir.audioRecv) ? (strTalk + strOpen + "，") : (strTalk + strClose + "，"));
                Combine += ((recvDir.audioSnd && true) ? (strPropaganda + strOpen) : (strPropaganda + strClose));

                EventRecord record = new EventRecord(MultiLanguage.ConvertDynamicString("DevTranStateChange") + Combine + getDialogString(dlg));  // 设备传输状态改变... 成功，将目前连接的几种状态写到日志
                record.mainType = MainEventType.LocalOperation;
                record.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                record.source = EventSource.Local;
                record.subType = (int)LocalOperationEventSubType.AVTransferStatusChanged;
                record.usrName = m_globalParam.config.LoginUsrName;
                m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.WRITE);
            }
            if (dlg.playDialog != null)
            {
                m_globalParam.cuToInterface.refreshPlayDialogStatus(dlg);
            }
        }

        /// <summary>
        /// Shown and written as a local storage system event, with fileName appended as given.
        /// </summary>
        public void onStorageFailed(string fileName)
        {
            EventRecord record = new EventRecord(MultiLanguage.ConvertDynamicString("StorageFileError") + fileName);  // 存储文件错误
            record.mainType = MainEventType.System;
            record.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            record.source = EventSource.Local;
            record.subType = (int)SystemEventSubType.LocalStorageError;
            record.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
        }
        /// <summary>
        /// Snapshot of an open recording: file name, start time, and the control and channel it was
        /// recorded from.
        /// </summary>
        struct RecordFile
        {
            public string fileName;
            public DateTime beginTime;
            public Control playDialog;
            public CuSession.Channel channel;
        }
        /// <summary>
        /// Created on the first onStorageOpen; until then onStorageClose has nothing to match.
        /// </summary>
        private ArrayList m_recordFileList;
        /// <summary>
        /// Matches the first entry by exact file name and reports its start and end times.
        /// RecordFile is a struct, so ArrayList.Remove finds the entry by field equality; the break
        /// is required because the list changed inside the foreach.
        /// </summary>
        public void onStorageClose(string fileName, DateTime timestamp)
        {
            if (m_recordFileList == null)
            {
                return;
            }
            foreach (RecordFile record in m_recordFileList)
            {
                if (record.fileName.Equals(fileName))
                {
                    m_globalParam.cuToInterface.storageRecordClosed(record.playDialog, record.channel, fileName, record.beginTime, timestamp);
                    m_recordFileList.Remove(record);
                    break;
                }

            }
        }
        /// <summary>
        /// Captures the Dialog's current control and channel, so the later close is reported for
        /// those even if the Dialog changes meanwhile.
        /// </summary>
        public void onStorageOpen(Dialog cuDlg, string fileName, DateTime timestamp)
        {
            if (m_recordFileList == null)
            {
                m_recordFileList = new System.Collections.ArrayList();
            }

            RecordFile file = new RecordFile();
            file.fileName = fileName;
            file.beginTime = timestamp;
            file.playDialog = cuDlg.playDialog;
            file.channel = cuDlg.channel;

            m_recordFileList.Add(file);
            m_globalParam.cuToInterface.storageRecordOk(cuDlg.playDialog);
        }

        /// <summary>
        /// Skipped entirely while the session is retrying. Each online dialog gets the current
        /// delay settings, record file length and speak volume, with net.iTimeOut left unset. A
        /// failure on one dialog is shown and the loop continues.
        /// </summary>
        public void applyClientConfig()
        {
            if (m_globalParam.garnemexSession.SessionOnRetry)
            {
                return;
            }

            for (int i = 0; i < m_dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_dialogs[i];
                if (!dlg.channel.onlineStatus)
                {
                    continue;
                }
                GARNEMEX_DialogControlParam_Network net = new GARNEMEX_DialogControlParam_Network(); //Strict_Alignment
                net.iDelayMax = m_globalParam.config.DialogMaxDelay;
                net.iDelayMin = m_globalParam.config.DialogMinDelay;
                net.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
                try
                {
                    BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuApplyControlParam(m_globalParam.garnemexSdkHandle, dlg.dialog,
                                                               m_globalParam.config.MaxSingleRecordFileTime, m_globalParam.config.SpeakVolume, ref net));
                }
                catch
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertDynamicString("AppConfigDialogueFail") + getDialogString(dlg)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
            }
        }

        /// <summary>
        /// Without PuRetry, every dialog's reconnect timer is released, the interface is told to
        /// close it, and both lists are emptied, so the loops below have nothing left in m_dialogs.
        /// With PuRetry the dialogs stay: openOnce is cleared so they can open again, and GPS
        /// handles are zeroed so openGpsDialog reuses those slots.
        /// </summary>
        public void onServerDisconnect(CuSession.Session session)
        {
            if (!m_globalParam.config.PuRetry)
            {
                for (int i = 0; i < m_dialogs.Count; i++)
                {
                    Dialog dlg = (Dialog)m_dialogs[i];
                    dlg.releaseRetryOpengDlgTimer();
                    m_globalParam.cuToInterface.closeCuDialog(dlg);
                    m_dialogs[i] = dlg;
                }
                m_dialogs.Clear();
                m_gpsDialogs.Clear();
            }

            for (int i = 0; i < m_dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_dialogs[i];
                dlg.openOnce = false;
                m_dialogs[i] = dlg;
            }

            for (int i = 0; i < m_gpsDialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_gpsDialogs[i];
                dlg.dialog = IntPtr.Zero;
                m_gpsDialogs[i] = dlg;
            }
        }

        /// <summary>
        /// Iterates a copy because closeBrowse removes entries, and re-checks membership because
        /// closing one dialog can remove another, such as the PU's propaganda dialog. Anything left
        /// is then dropped and the talking reference cleared.
        /// </summary>
        public void onLogoutClearDialog(CuSession.Session session)
        {
            ArrayList dialogs = new ArrayList(m_dialogs);
            for (int i = 0; i < dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)dialogs[i];
                if (m_dialogs.Contains(dlg))
                {
                    closeBrowse(dlg);
                }
            }
            m_dialogs.Clear();
            m_gpsDialogs.Clear();
            m_talkingDialog = null;
        }

        /// <summary>
        /// With PuRetry on nothing happens and the dialog is kept for reconnection. Otherwise it is
        /// cleaned up locally, and talk state is released if it was the talking dialog.
        /// </summary>
        public void onChannelDisconnect(Dialog cuDlg)
        {
            if (!m_globalParam.config.PuRetry)
            {
                closeBrowseDialog(cuDlg);
                if (m_talkingDialog != null && m_talkingDialog.dialog == cuDlg.dialog)
                {
                    cuDlg.channel.parent.beginTalk = false;
                    m_talkingDialog = null;
                }
                return;
            }
        }

        /// <summary>
        /// With PuRetry off, the dialog of a reconnecting channel is discarded, not reopened.
        /// </summary>
        public void onChannelConnect(Dialog cuDlg)
        {
            if (m_globalParam.config.PuRetry)
            {
                m_globalParam.cuToInterface.cuDialogReconnect(cuDlg);
            }
            else
            {
                onChannelDisconnect(cuDlg);
            }
        }

        /// <summary>
        /// Zeroes the handle of the PU's first GPS dialog and calls openGpsDialog, which reuses the
        /// first zero-handle entry it meets in m_gpsDialogs.
        /// </summary>
        public void onChannelConnectForGpsDialog(CuSession.Pu pu)
        {
            for (int i = 0; i < m_gpsDialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_gpsDialogs[i];
                if (dlg.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    dlg.dialog = IntPtr.Zero;
                    m_gpsDialogs[i] = dlg;
                    openGpsDialog(dlg.channel.parent);
                    break;
                }
            }
        }

        /// <summary>
        /// Swaps in the channel object from the fresh PU list before reconnecting, so later flags
        /// are set on the session's current channel. A channel that is offline or missing keeps the
        /// old object and gets no reconnect.
        /// </summary>
        public void retryOnGetPuList()
        {
            for (int i = 0; i < m_dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_dialogs[i];
                CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(dlg.channel.parent.parent.Name, dlg.channel.parent.id, dlg.channel.channelNo);
                if (channel != null && channel.onlineStatus)
                {
                    dlg.channel = channel;
                    m_globalParam.cuToInterface.cuDialogReconnect(dlg);
                }
            }
        }

        /// <summary>
        /// Offline dialogs are collected first and closed in a second loop, because
        /// closeBrowseDialog removes them from m_dialogs; online dialogs are kept.
        /// </summary>
        public void onRetryDialogTimeout()
        {
            ArrayList temp = new ArrayList();
            for (int i = 0; i < m_dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_dialogs[i];
                if (!dlg.channel.onlineStatus)
                {
                    temp.Add(dlg);
                }
            }
            for (int i = 0; i < temp.Count; i++)
            {
                Dialog dlg = (Dialog)temp[i];
                closeBrowseDialog(dlg);
                if (m_talkingDialog != null && m_talkingDialog.dialog == dlg.dialog)
                {
                    m_talkingDialog = null;
                }
            }
            temp.Clear();
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Returns the live list, not a copy, so callers that change it change this object's state.
        /// </summary>
        public ArrayList DialogList
        {
            get
            {
                return m_dialogs;
            }
        }

        public int DialogCount
        {
            get
            {
                return m_dialogs.Count;
            }
        }

        #endregion Properties

        #region implementation

        /// <summary>
        /// Builds the newline-separated server, device and channel description appended to event
        /// messages; only TALK and PROPAGANDA add a type line.
        /// </summary>
        public string getDialogString(Dialog dlg)
        {
            string Server = "\n" + MultiLanguage.ConvertDynamicString("CuDialog_Server") + ":";  // 服务器
            string DevName = "\n" + MultiLanguage.ConvertDynamicString("CuDialog_DeviceName") + ":";  // 设备名称
            string Channel = "\n" + MultiLanguage.ConvertDynamicString("CuDialog_Channel") + ":";  // 通道
            string DlgType = "";
            switch (dlg.openType)
            {
                case EDlgOpenType.TALK:
                    DlgType += "\nDialog:Talk"; // 对讲
                    break;
                case EDlgOpenType.PROPAGANDA:
                    DlgType += "\nDialog:Propagada"; // 广播
                    break;
            }
            return Server + dlg.channel.parent.parent.Name + DevName + dlg.channel.parent.Name + Channel + dlg.channel.channelName + DlgType;
        }

        //  Note：此处的dialog是为了一个channel打开多个dialog（为多窗口实现准备）但当前版本只能支持每个通道有一个对话框
        public Dialog getDialog(CuSession.Channel channel, EDlgOpenType openTpye = EDlgOpenType.DEFAULT)
        {
            // A match needs the same PU id (case-insensitive, current culture), the same session
            // name (exact) and the same channel number. Together the two role checks require equal
            // open types, so a DEFAULT lookup skips a TALK dialog on the same channel. The first
            // match in list order wins.
            for (int i = 0; i < m_dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_dialogs[i];
                if ((dlg.channel.parent.id.Equals(channel.parent.id, StringComparison.CurrentCultureIgnoreCase))
                   && (dlg.channel.parent.parent.Name.Equals(channel.parent.parent.Name))
                   && dlg.channel.channelNo == channel.channelNo)
                {
                    //发起显示或者干洗，找到通道已经关联的dialog
                    if (openTpye == EDlgOpenType.DEFAULT && dlg.openType == EDlgOpenType.DEFAULT)
                    {
                        return (Dialog)m_dialogs[i];
                    }
                    //发起对讲，找到通道关联的类型为对讲的dialog
                    if (dlg.openType == openTpye)
                    {
                        return (Dialog)m_dialogs[i];
                    }
                }
            }
            return null;
        }

        public Dialog getDialog(Control videoDlg)
        {
            // Reference comparison, so only the exact control instance attached as playDialog
            // matches.
            for (int i = 0; i < m_dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_dialogs[i];
                if (dlg.playDialog != null && (dlg.playDialog == videoDlg))
                {
                    return (Dialog)m_dialogs[i];
                }
            }
            return null;
        }

        public Dialog getDialog(IntPtr dialog)
        {
            // Returns the first dialog with this handle. Several retrying dialogs can share
            // IntPtr.Zero, so a lookup with zero returns the first of them.
            for (int i = 0; i < m_dialogs.Count; i++)
            {
                if (((Dialog)m_dialogs[i]).dialog == dialog)
                {
                    return (Dialog)m_dialogs[i];
                }
            }
            return null;
        }

        public Dialog getDialog(string sessionName, string puId, int channelNo)
        {
            // Ignores the open type and returns the first dialog on the channel, whatever its
            // role.
            for (int i = 0; i < m_dialogs.Count; i++)
            {
                Dialog dlg = (Dialog)m_dialogs[i];
                if (dlg.channel.parent.id.Equals(puId, StringComparison.CurrentCultureIgnoreCase)
                   && (dlg.channel.channelNo == channelNo)
                   && dlg.channel.parent.parent.Name.Equals(sessionName))
                {
                    return (Dialog)m_dialogs[i];
                }
            }
            return null;
        }
        public Boolean NeedRetryDialog
        {
            // True as soon as any listed dialog has onRetry set.
            get
            {
                for (int i = 0; i < m_dialogs.Count; i++)
                {
                    if (((Dialog)m_dialogs[i]).onRetry)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// The single tsp dialog. A new open closes the previous handle first, and the tsp
        /// callbacks below act only on this one.
        /// </summary>
        CuDialog.Dialog m_tspdlg = null;    //Strict_Alignment
        public Boolean openTspDialog(CuSession.Pu pu, int iDeviceIndex)
        {
            // The caller's index is relative; adding GARNEMEX_SUBDEV_INDEXMAJOR_MIN_TSP gives the
            // channel number matched against serialInfo.deviceInfo, and the loop keeps the last
            // match.
            iDeviceIndex += spPlugInterrelate_Entity.ChannelIndexValueRange.GARNEMEX_SUBDEV_INDEXMAJOR_MIN_TSP;
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return false;
            }

            IntPtr dialogHandle = IntPtr.Zero;
            CuSession.Channel tsp = null;
            foreach (CuSession.Channel ch in pu.serialInfo.deviceInfo)
            {
                if (ch.channelNo == iDeviceIndex)
                {
                    tsp = ch;
                }
            }
            if (tsp == null)
            {
                return false;
            }
            else
            {
                CuDialog.Dialog dialog = null;
                //一个pu只能支持打开一个tsp窗体
                if (m_tspdlg != null)
                {
                    GARNEMEXCloseTspDialog(m_globalParam.garnemexSdkHandle, m_tspdlg.dialog);
                }
                GARNEMEX_DialogControlParam_Network net = new GARNEMEX_DialogControlParam_Network();  //Strict_Alignment
                net.iDelayMax = m_globalParam.config.DialogMaxDelay;
                net.iDelayMin = m_globalParam.config.DialogMinDelay;
                net.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
                net.iTimeOut = m_globalParam.config.ServerTimeoutSec * 1000;


                int iDataDialogType = 0;
                if ((m_globalParam != null) && (m_globalParam.config != null))
                {
                    iDataDialogType = m_globalParam.config.iDataDialogType;
                }

                if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuOpenTspDialog(m_globalParam.garnemexSdkHandle, ref dialogHandle,
                                     m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(pu.id),
                                     iDeviceIndex, iDataDialogType, ref net, m_cuDialogEventHandler.tspDialog_OnEvent, m_cuDialogEventHandler.tspDialog_OnData)))
                {
                    // dialog is still null here, so each successful open creates a new Dialog and
                    // replaces m_tspdlg.
                    if (dialog == null)
                    {
                        dialog = new CuDialog.Dialog(tsp, m_globalParam);
                        m_tspdlg = dialog;
                    }
                    dialog.dialog = dialogHandle;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Closes the handle and forgets the dialog; with no tsp dialog it does nothing.
        /// </summary>
        public void closeTspDialog()
        {
            if (m_tspdlg != null)
            {
                GARNEMEXCloseTspDialog(m_globalParam.garnemexSdkHandle, m_tspdlg.dialog);
                m_tspdlg = null;
            }
        }
        /// <summary>
        /// Writes the whole array to the current tsp dialog, passing its length to the SDK as an
        /// unsigned count.
        /// </summary>
        public spPlugInterrelate_Cmd.ResultValue tspSend(Byte[] strSend)
        {
            return (spPlugInterrelate_Cmd.ResultValue)BVSDKAdapter.ManagedLayer_CuWriteTsp(m_globalParam.garnemexSdkHandle, m_tspdlg.dialog, strSend, (UInt32)strSend.Length);
        }
        /// <summary>
        /// Pass-through open for callers that keep their own handle. The booleans become 1 or 0 for
        /// the SDK, and nothing is stored in m_tspdlg, so onOpenTspDialogOk does not react to this
        /// handle.
        /// </summary>
        public spPlugInterrelate_Cmd.ResultValue GARNEMEXOpenTspDialog(ref IntPtr dialogHandle, IntPtr sdkHandle, IntPtr sessionHandle, string puID, int channelNo,Boolean readEnable,Boolean writeEnable)
        {
            GARNEMEX_DialogControlParam_Network strNetParam = new GARNEMEX_DialogControlParam_Network();  //Strict_Alignment
            int iDataDialogType = 0;
            if ((m_globalParam != null) && (m_globalParam.config != null))
            {
                strNetParam.iDelayMax = m_globalParam.config.DialogMaxDelay;
                strNetParam.iDelayMin = m_globalParam.config.DialogMinDelay;
                strNetParam.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
                strNetParam.iTimeOut = m_globalParam.config.ServerTimeoutSec * 1000;
                iDataDialogType = m_globalParam.config.iDataDialogType;
            }
            int bReadEnable = readEnable ? 1 : 0;
            int bWriteEnable = writeEnable ? 1 : 0;
            return (spPlugInterrelate_Cmd.ResultValue)BVSDKAdapter.ManagedLayer_CuOpenTspDialogV2(sdkHandle, ref dialogHandle, sessionHandle, Encoding.UTF8.GetBytes(puID), channelNo, iDataDialogType, ref strNetParam,
                                m_cuDialogEventHandler.tspDialog_OnEvent, m_cuDialogEventHandler.tspDialog_OnData,bReadEnable,bWriteEnable);
        }

        public spPlugInterrelate_Cmd.ResultValue GARNEMEXWriteTspDialog(IntPtr sdkHandle, IntPtr tspDialogHandle, byte[] data)
        {
            return (spPlugInterrelate_Cmd.ResultValue)BVSDKAdapter.ManagedLayer_CuWriteTsp(sdkHandle, tspDialogHandle, data, (UInt32)data.Length);
        }

        /// <summary>
        /// Plain close by handle; m_tspdlg is not updated.
        /// </summary>
        public spPlugInterrelate_Cmd.ResultValue GARNEMEXCloseTspDialog(IntPtr sdkHandle, IntPtr tspDialogHandle)
        {
            return (spPlugInterrelate_Cmd.ResultValue)BVSDKAdapter.ManagedLayer_CuCloseDialog(sdkHandle, tspDialogHandle);
        }

        /// <summary>
        /// GPS dialogs; entries with a zero handle are free slots that openGpsDialog reuses.
        /// </summary>
        ArrayList m_gpsDialogs = null; //Strict_Alignment
        public ArrayList GpsDialogList
        {
            get
            {
                return m_gpsDialogs;
            }
        }
        
        /// <summary>
        /// 导出到Common给特殊终端用
        /// </summary>
        /// <param name="dialogHandle"></param>
        /// <param name="sdkHandle"></param>
        /// <param name="sessionHandle"></param>
        /// <param name="puID"></param>
        /// <param name="channelNo"></param>
        /// <returns></returns>
        public spPlugInterrelate_Cmd.ResultValue GARNEMEXOpenGpsDialog(ref IntPtr dialogHandle, IntPtr sdkHandle, IntPtr sessionHandle, string puID, int channelNo)
        {
            // Opens a GPS dialog for a caller-held handle with the same network settings as
            // openGpsDialog; the result is not tracked in m_gpsDialogs.
            GARNEMEX_DialogControlParam_Network strNetParam = new GARNEMEX_DialogControlParam_Network();  //Strict_Alignment
            strNetParam.iDelayMax = m_globalParam.config.DialogMaxDelay;
            strNetParam.iDelayMin = m_globalParam.config.DialogMinDelay;
            strNetParam.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
            strNetParam.iTimeOut = m_globalParam.config.ServerTimeoutSec * 1000;
            return (spPlugInterrelate_Cmd.ResultValue)BVSDKAdapter.ManagedLayer_CuOpenGpsDialog(sdkHandle, ref dialogHandle, sessionHandle, Encoding.UTF8.GetBytes(puID), channelNo, m_globalParam.config.iDataDialogType, ref strNetParam,
                                m_cuDialogEventHandler.gpsDialog_OnEvent, m_cuDialogEventHandler.gpsDialog_OnData);
        }
        public spPlugInterrelate_Cmd.ResultValue GARNEMEXCloseGpsDialog(IntPtr sdkHandle, IntPtr gpsDialogHandle)
        {
            return (spPlugInterrelate_Cmd.ResultValue)BVSDKAdapter.ManagedLayer_CuCloseDialog(sdkHandle, gpsDialogHandle);
        }

        /// <summary>
        /// Picks the last GPS channel in the PU's deviceInfo. The scan of m_gpsDialogs returns
        /// early when a live dialog for this PU exists, and stops at the first zero-handle slot to
        /// reuse it, so entries after that slot are not checked. On success the slot, or a new
        /// Dialog, gets the channel and handle; on failure nothing changes.
        /// </summary>
        public void openGpsDialog(CuSession.Pu pu)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            IntPtr dialogHandle = IntPtr.Zero;
            CuSession.Channel gpsCh = null;
            foreach (CuSession.Channel ch in pu.channel.deviceInfo)
            {
                if (ch.isGpsChannel)
                {
                    gpsCh = ch;
                }
            }
            if (gpsCh == null)
            {
                return;
            }
            else
            {
                CuDialog.Dialog dialog = null;
                foreach (Dialog dlg in m_gpsDialogs)
                {
                    if ((dlg.dialog != IntPtr.Zero)
                     && (dlg.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        Console.WriteLine("GPS Dialog Exist");
                        return;
                    }
                    else if (dlg.dialog == IntPtr.Zero)
                    {
                        dialog = dlg;
                        break;
                    }
                }
                GARNEMEX_DialogControlParam_Network net = new GARNEMEX_DialogControlParam_Network();  //Strict_Alignment
                net.iDelayMax = m_globalParam.config.DialogMaxDelay;
                net.iDelayMin = m_globalParam.config.DialogMinDelay;
                net.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
                net.iTimeOut = m_globalParam.config.ServerTimeoutSec * 1000;

                if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuOpenGpsDialog(m_globalParam.garnemexSdkHandle, ref dialogHandle,
                                     m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(pu.id),
                                     gpsCh.channelNo, m_globalParam.config.iDataDialogType, ref net, 
                                     m_cuDialogEventHandler.gpsDialog_OnEvent, m_cuDialogEventHandler.gpsDialog_OnData)))
                {
                    if (dialog == null)
                    {
                        dialog = new CuDialog.Dialog(gpsCh, m_globalParam);
                        m_gpsDialogs.Add(dialog);
                    }
                    dialog.channel = gpsCh;
                    dialog.dialog = dialogHandle;
                }
            }
        }

        /// <summary>
        /// Notifies for every GPS dialog with this handle, since there is no break.
        /// </summary>
        public void onOpenGpsDialogOk(IntPtr dialog)
        {
            foreach (Dialog dlg in m_gpsDialogs)
            {
                if (dlg.dialog == dialog)
                {
                    m_globalParam.cuToInterface.onOpenGpsDialog(dlg);
                }
            }
        }

        /// <summary>
        /// Removes the first match and drops its PU from the map reviewer before reporting the
        /// code; the break ends the foreach right after Remove.
        /// </summary>
        public void onOpenGpsDialogFailed(IntPtr dialog, int rcCode)
        {
            foreach (Dialog dlg in m_gpsDialogs)
            {
                if (dlg.dialog == dialog)
                {
                    m_gpsDialogs.Remove(dlg);
                    if (m_globalParam.mapReviewer != null)
                    {
                        m_globalParam.mapReviewer.removeGpsPu(dlg.channel.parent);
                    }
                    m_globalParam.cuToInterface.onOpenGpsDialogFailed(dlg, rcCode);
                    break;
                }
            }
        }

        /// <summary>
        /// GPS stays open while another channel of the PU has a play control, or while the map
        /// reviewer tracks the PU. Otherwise the PU's first GPS dialog is closed and removed, and
        /// the PU's GPS data file is closed even when no GPS dialog was found.
        /// </summary>
        public void closeGpsDialog(CuSession.Pu pu, int ChannelNo)
        {
            bool removePuDialog = false;
            foreach (Dialog playDlg in m_dialogs)
            {
                if (playDlg.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase)
                    && playDlg.channel.channelNo != ChannelNo && playDlg.playDialog != null)
                {
                    removePuDialog = true;
                }
            }
            if (removePuDialog)
            {
                return;
            }
            if (m_globalParam.mapReviewer != null && m_globalParam.mapReviewer.findInstantGpsPu(pu) != null)
            {
                return;
            }
            foreach (Dialog playDlg in m_gpsDialogs)
            {
                if (playDlg.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, playDlg.dialog);
                    playDlg.openOnce = false;
                    playDlg.ClearSourceType();
                    playDlg.ClearDialogDir();
                    m_gpsDialogs.Remove(playDlg);
                    break;
                }
            }
            pu.closeGpsDataFile();
        }

        /// <summary>
        /// Uses the same guard as closeGpsDialog. Then the PU's first dialog that is a TALK dialog
        /// or the talking one is closed and removed, and the talking reference is cleared when it
        /// belongs to this PU.
        /// </summary>
        public void closeSpeekDialog(CuSession.Pu pu, int ChannelNo)
        {
            bool removePuDialog = false;
            foreach (Dialog playDlg in m_dialogs)
            {
                if (playDlg.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase)
                    && playDlg.channel.channelNo != ChannelNo && playDlg.playDialog != null)
                {
                    removePuDialog = true;
                }
            }
            if (removePuDialog)
            {
                return;
            }
            foreach (Dialog playDlg in m_dialogs)
            {
                if (playDlg.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase)
                    && (playDlg.openType == EDlgOpenType.TALK || playDlg == m_talkingDialog))
                {
                    BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, playDlg.dialog);
                    playDlg.openOnce = false;
                    playDlg.ClearSourceType();
                    playDlg.ClearDialogDir();
                    RemoveDialog(playDlg);
                    break;
                }
            }

            if (m_talkingDialog != null && m_talkingDialog.channel != null && m_talkingDialog.channel.parent != null
                && m_talkingDialog.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
            {
                m_talkingDialog = null;
            }
        }

        //返回GPS位置的描述字符串，若无效则返回值为空字符串“”
        public string getGpsValue(CuSession.Pu pu)
        {
            // bOrientationState 0 yields the positioning text. Otherwise coordinates are divided
            // by 10,000,000 and printed with five decimals, so iLongitude 1213456789 becomes
            // 121.34568, followed by the satellite or base-station tag.
            foreach (Dialog playDlg in m_gpsDialogs)
            {
                if (playDlg.channel.parent.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (playDlg.gpsData.bOrientationState == 0)
                    {
                        return MultiLanguage.ConvertString("VideoDialog", "GPS_Positioning", "GPS positioning");
                    }
                    else
                    { 
                        // iStarCount 表示GPS定位的地星数目，为整数，如果是0就表示未定位，返回0, 如果不为0表示定位点为卫星定位
                        // 如果为0，定位点为基站定位
                        string strStellarLocation = "[" + MultiLanguage.ConvertString("MapReview", "SatelliteLocation", "卫星") + "]";
                        string strBaseStationLocation = "[" + MultiLanguage.ConvertString("MapReview", "BaseStationLocation", "基站") + "]";
                        string strValue = (playDlg.gpsData.iStarCount > 0) ? strStellarLocation : strBaseStationLocation;

                        return "Long.: " + ((float)playDlg.gpsData.iLongitude / 10000000.0).ToString("0.00000") + ", Lat.: " + ((float)playDlg.gpsData.iLatitude / 10000000.0).ToString("0.00000") + strValue;
                    }
                }
            }
            return "";
        }

        public void onOpenTspDialogOk(IntPtr dialog)
        {
            // Handles other than the stored tsp dialog are ignored.
            if (m_tspdlg != null && m_tspdlg.dialog == dialog)
            {
                m_globalParam.cuToInterface.onOpenTspDialogOk(m_tspdlg);
            }
        }

        public void onOpenTspDialogFailed(IntPtr dialog)
        {
            // m_tspdlg is cleared before the notification, so the interface receives null.
            if (m_tspdlg != null && m_tspdlg.dialog == dialog)
            {
                m_tspdlg = null;
                m_globalParam.cuToInterface.onOpenTspDialogFailed(m_tspdlg);
            }
        }

        public void onGetCloseDialogResult(bool result)
        {
            // Forwards the close result to the interface unchanged.
            m_globalParam.cuToInterface.onGetCloseTspDialogResult(result);
        }

        public void onGetTspData(IntPtr dialog, byte[] data)
        {
            // The handle is not checked: data is attributed to the PU of the current tsp dialog
            // and dropped when there is none.
            if (m_tspdlg != null)
            {
                m_globalParam.cuToInterface.onTspDialogData(m_tspdlg.channel.parent, data);
            }
        }

        public void onGetGpsData(IntPtr dialog, GARNEMEX_PUCFG_GPSData data)
        {
            // Every sample is stored for getGpsValue; only samples whose bOrientationState is not
            // 0 go to the interface.
            foreach (Dialog dlg in m_gpsDialogs)
            {
                if (dlg.dialog == dialog)
                {
                    dlg.gpsData = data;
                    if (data.bOrientationState != 0)
                    {
                        m_globalParam.cuToInterface.onGpsDialogData(dlg.channel.parent, data);
                    }
                    break;
                }
            }
        }

        #endregion implementation
    }
}
