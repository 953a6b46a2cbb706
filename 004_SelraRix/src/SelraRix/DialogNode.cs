/*
 * Manages one streaming dialog between this client and a device channel through the native layer
 * in BVSDKAdapter. DialogManager creates the node with a DialogParam. OpenDialog validates it,
 * marshals native request structures into unmanaged memory and asks the SDK to open. The results
 * come back asynchronously through OnOpenDialogOK, OnOpenDialogFailed, OnCloseDialog,
 * OnUpdateDialog, OnAfterRender and OnStorageEvent, which DialogManager routes here. The handle in
 * m_hDialog and the m_beginTrans flag gate snapshot, record, volume, rotate, resize, info and
 * update calls. Two timer-driven retry loops hop onto the main form's thread and either keep the
 * node alive or tear it down through RemoveDialogNode.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using static SelraRix.Event;
using BrariDex;


namespace SelraRix
{
    /// <summary>
    /// State for a single opened (or opening) channel: the request parameters, the native handle,
    /// the unmanaged buffers passed to the SDK, recording flags, the recorded-file list and the
    /// retry timers. A node that has been through Clear has null parameters and is expected to be
    /// removed from DialogManager right away, as every teardown path here does.
    /// </summary>
    public class DialogNode
    {
        /// <summary>
        /// Media directions are bit flags tested with bitwise AND. This is the bit that decides
        /// whether a play window is required and attached.
        /// </summary>
        const int MEDIA_DIR_VIDEO_RECV = 2;
        const int MEDIA_DIR_AUDIO_RECV = 8;
        /// <summary>
        /// Equals 8 plus 4, so a test of (dir &amp; 12) == 12 succeeds only when both of those bits
        /// are set; BuildGarnemexDialogCtrlParam then attaches no window.
        /// </summary>
        const int MEDIA_DIR_AUDIO_SEND_RECV = 12;
        /// <summary>
        /// The validators accept a MediaDirection only below this value; for example 15 passes and
        /// 16 fails when the channel is not above 65535.
        /// </summary>
        const int MEDIA_DIR_INVALID = 16;
        /// <summary>
        /// Storage event codes compared in OnStorageEvent to tell a recording file being opened
        /// from one being closed.
        /// </summary>
        const int STORAGE_EVENT_FILE_OPEN = 5;
        const int STORAGE_EVENT_FILE_CLOSE = 6;
        /// <summary>
        /// Owner type compared in OnCloseDialog; a dialog with this owner type is torn down on
        /// close instead of being retried.
        /// </summary>
        const int DIALOG_OWNER_PERSONAL = 4;

        GlobalParam m_globalParam;
        DialogManager m_dialogManager;
        DialogParam m_dialogParam;
        /// <summary>
        /// Last native dialog parameter built or read back. Its pTarget field owns an unmanaged
        /// block that ReleaseDialogParam frees, so any struct that carries an allocated target must
        /// be stored here.
        /// </summary>
        GARNEMEX_DialogParam m_garnemexDialogParam;
        GARNEMEX_DialogControlParam m_garnemexDialogCtrlParam;

        /// <summary>
        /// Written by the SDK through the ref argument of ManagedLayer_OpenDialog. Zero means no
        /// live dialog, and callback handles are compared against it to ignore events for other
        /// dialogs.
        /// </summary>
        IntPtr m_hDialog = IntPtr.Zero;
        public IntPtr DialogHandle
        {
            get { return m_hDialog; }
        }
        /// <summary>
        /// Unmanaged copies of the two request structures. They stay allocated while the SDK
        /// request is pending and are freed by ReleaseDialogParam when the open, update or failure
        /// callback arrives, or in Clear.
        /// </summary>
        IntPtr m_ptDialogParam = IntPtr.Zero;
        IntPtr m_ptDialogCtrlParam = IntPtr.Zero;
        /// <summary>
        /// Becomes true only in OnOpenDialogOK, after any password check. It is cleared by Clear
        /// and by the retry branch of OnCloseDialog, and most public operations refuse to run while
        /// it is false.
        /// </summary>
        bool m_beginTrans;
        bool m_bRecording;
        public bool bRecording {
            get { return m_bRecording; }
        }
        /// <summary>
        /// When set, OnCloseDialog removes the node instead of starting the automatic reopen path;
        /// the password prompt sets it before closing.
        /// </summary>
        bool m_ManuallyClose;
        public bool ManuallyClose
        {
            get { return m_ManuallyClose; }
            set { m_ManuallyClose = value; }
        }
        /// <summary>
        /// While true, OnOpenDialogFailed only refreshes the UI status and keeps the node so a
        /// later attempt can reuse it. It is set by the two Handle* retry starters and cleared by
        /// both timer release methods.
        /// </summary>
        bool m_bRetryOpenDlg;

        /// <summary>
        /// Frame time from the most recent OnAfterRender callback. Snapshot folder names, file
        /// names and the info-file line use it; before the first render it holds the default
        /// DateTime value.
        /// </summary>
        DateTime m_TimeStamp;
        /// <summary>
        /// StorageFile entries added when the SDK opens a recording file, looked up by name when
        /// that file closes.
        /// </summary>
        ArrayList m_storageFileList;
        /// <summary>
        /// Created lazily and kept, so the folder dialog is reused between snapshots.
        /// </summary>
        System.Windows.Forms.FolderBrowserDialog m_pathBrowserDlg;

        /// <summary>
        /// Timer, tick counter and cached UI-thread delegate for the retry loop started by
        /// HandleOfflineUAUser.
        /// </summary>
        System.Threading.Timer m_puRetryTimer;
        int m_puRetryCounter;
        delegate void OnDelegate();
        OnDelegate delePuRetry;
        /// <summary>
        /// Timer, tick counter and cached UI-thread delegate for the reopen loop started by
        /// HandleRetryOpengDlg.
        /// </summary>
        System.Threading.Timer m_RetryOpengDlgTimer;
        int m_RetryOpengDlgCounter;
        delegate void OnRetryOpengDlgDelegate();
        OnRetryOpengDlgDelegate deleRetryOpengDlg;
#region "构造、析构、Get、Set"
        /// <summary>
        /// Keeps references to the manager, its shared GlobalParam and the caller's DialogParam. No
        /// native resources exist until OpenDialog runs, and m_hDialog stays zero until then.
        /// </summary>
        public DialogNode(DialogManager parent,DialogParam dialogParam)
        {
            m_dialogManager = parent;
            m_globalParam = m_dialogManager.GetGlobalParam();
            m_dialogParam = dialogParam;
            m_storageFileList = new ArrayList();
            m_ManuallyClose = false;
        }
        public string GetSessionName()
        {
            return m_dialogParam.SessionName;
        }
        public string GetDeviceID()
        {
            return m_dialogParam.DeviceID;
        }
        public int GetChannelNo()
        {
            return m_dialogParam.ChannelNo;
        }
        public string GetName()
        {
            return m_dialogParam.Name;
        }
        public DialogParam GetDialogParam()
        {
            return m_dialogParam;
        }
        /// <summary>
        /// Frees any native buffers first, while m_garnemexDialogParam still holds the target
        /// pointer. It then drops the parameter references and resets the handle and flags, after
        /// which the getters and most methods that read m_dialogParam can no longer be used.
        /// </summary>
        public void Clear()
        {
            ReleaseDialogParam();
            m_globalParam = null;
            m_dialogParam = null;
            m_hDialog = IntPtr.Zero;
            m_beginTrans = false;
            m_ManuallyClose = false;
        }
#endregion

#region "基本 的函数 静态成员分开来"
        /// <summary>
        /// Builds the open request for exactly one target, the configured device and channel, on
        /// the default session. The target struct is copied into a fresh unmanaged block whose
        /// pointer is stored in pTarget. Ownership of that block moves with the returned struct, so
        /// the caller must assign the result to m_garnemexDialogParam for ReleaseDialogParam to
        /// free it.
        /// </summary>
        private GARNEMEX_DialogParam BuildGarnemexDialogParam()
        {
             GARNEMEX_DialogParam garnemexDialogParam = new GARNEMEX_DialogParam();
             garnemexDialogParam.iSize = Marshal.SizeOf(typeof(GARNEMEX_DialogParam));
             garnemexDialogParam.hSession = m_globalParam.garnemexSession.DefaultSession.session;
             garnemexDialogParam.iTargetCount = 1;
             GARNEMEX_DialogTarget target = new GARNEMEX_DialogTarget();
             target.szID = m_dialogParam.DeviceID;
             target.iIndexMajor = m_dialogParam.ChannelNo;
             // The minor index is fixed at -1; only the major index carries the channel number.
             target.iIndexMinor = -1;
             IntPtr ptTarget = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogTarget)));
             Marshal.StructureToPtr(target,ptTarget,false);
             garnemexDialogParam.pTarget = ptTarget;
             // An empty file target with no path and zero start and end times is sent alongside
             // the live target.
             GARNEMEX_FileTarget fileTarget = new GARNEMEX_FileTarget();
             fileTarget.pPathFileName = IntPtr.Zero;
             fileTarget.iStartTime = 0;
             fileTarget.iEndTime = 0;
             garnemexDialogParam.stFileTarget = fileTarget;
             garnemexDialogParam.iAVStreamDir = m_dialogParam.MediaDirection;
             garnemexDialogParam.iAVStreamWay = 0;
             // Defaults to 0 and is replaced by the configured iDataDialogType when configuration
             // is present.
             garnemexDialogParam.bOverTCP = 0;
             if (m_globalParam != null && m_globalParam.config != null)
             {
                 garnemexDialogParam.bOverTCP = m_globalParam.config.iDataDialogType;
             }
             // CallID is copied only when it is non-empty; otherwise the struct's default is left
             // in place.
             if (m_dialogParam.CallID != null && m_dialogParam.CallID != String.Empty)
             {
                 garnemexDialogParam.szCallID = m_dialogParam.CallID;
             }
             // All in-struct callbacks stay zero. Events are passed as separate arguments to
             // ManagedLayer_OpenDialog, and rendering is hooked through
             // ManagedLayer_SetAfterRender.
             garnemexDialogParam.afterRecv = IntPtr.Zero;
             garnemexDialogParam.afterDecode = IntPtr.Zero;
             garnemexDialogParam.afterRender = IntPtr.Zero;
             garnemexDialogParam.OnEvent = IntPtr.Zero;
             return garnemexDialogParam;
        }
        /// <summary>
        /// Builds the control structure with network limits from config, render settings and empty
        /// storage settings. It reads m_garnemexDialogParam.iAVStreamDir, so it must run after
        /// BuildGarnemexDialogParam has been stored, as OpenDialog does.
        /// </summary>
        private GARNEMEX_DialogControlParam BuildGarnemexDialogCtrlParam()
        {
            GARNEMEX_DialogControlParam garnemexDialogCtrlParam = new GARNEMEX_DialogControlParam();
            garnemexDialogCtrlParam.iSize = Marshal.SizeOf(typeof(GARNEMEX_DialogControlParam));
            GARNEMEX_DialogControlParam_Network net = new GARNEMEX_DialogControlParam_Network();
            net.iDelayMax = m_globalParam.config.DialogMaxDelay;
            net.iDelayMin = m_globalParam.config.DialogMinDelay;
            net.iDelayVsSmooth = m_globalParam.config.DialogSmoothVsDelay;
            // The config holds seconds and the SDK field takes milliseconds: 30 becomes 30000.
            net.iTimeOut = m_globalParam.config.ServerTimeoutSec*1000;
            garnemexDialogCtrlParam.stNetwork = net;
            GARNEMEX_DialogControlParam_Render render = new GARNEMEX_DialogControlParam_Render();
            GARNEMEX_Display_Param displayPara = new GARNEMEX_Display_Param();
            GARNEMEX_Display_Rect rect = new GARNEMEX_Display_Rect();
            // A window is attached only when a PlayControl exists, both bits of 12 are not set,
            // and the video or audio receive bit is set. Traced: direction 2 gives 2&12=0 and
            // 2&2=2, so a window is attached; 8 gives 8&12=8 and 8&8=8, so a window is attached;
            // 12 gives 12&12=12, so none; 4 gives 4&12=4 but 4&2=0 and 4&8=0, so none.
            if (m_dialogParam != null && m_dialogParam.PlayControl != null && MEDIA_DIR_AUDIO_SEND_RECV != (m_garnemexDialogParam.iAVStreamDir & MEDIA_DIR_AUDIO_SEND_RECV))
            {
                if (MEDIA_DIR_VIDEO_RECV == (m_garnemexDialogParam.iAVStreamDir & MEDIA_DIR_VIDEO_RECV) 
                    || MEDIA_DIR_AUDIO_RECV == (m_garnemexDialogParam.iAVStreamDir & MEDIA_DIR_AUDIO_RECV))
                {
                    // The display rectangle is the control's client area, so its left and top come
                    // out as 0 in client coordinates.
                    rect.bottom = m_dialogParam.PlayControl.ClientRectangle.Bottom;
                    rect.left = m_dialogParam.PlayControl.ClientRectangle.Left;
                    rect.right = m_dialogParam.PlayControl.ClientRectangle.Right;
                    rect.top = m_dialogParam.PlayControl.ClientRectangle.Top;
                    render.hWnd = m_dialogParam.PlayControl.Handle;
                }
                else
                {
                    render.hWnd = IntPtr.Zero;
                }
            }
            else
            {
                render.hWnd = IntPtr.Zero;
            }
            // When no window is attached the rectangle stays all zeros.
            render.rcDisplay = rect;
            // Fixed starting values: both volumes at 50, and a flag of 1 that turns off
            // audio/video synchronization.
            render.iPlackbackVolume = 50;
            render.iCaptureVolume = 50;
            render.bDisableAVSync = 1;
            render.stDisplayParam = displayPara;
            garnemexDialogCtrlParam.stRender = render;
            GARNEMEX_DialogControlParam_Storage storage = new GARNEMEX_DialogControlParam_Storage();
            garnemexDialogCtrlParam.stStorage = storage;
            return garnemexDialogCtrlParam;

        }
        /// <summary>
        /// Frees the target block and both request buffers, zeroing each pointer afterwards so a
        /// second call does nothing. It is called from Clear and from every callback that ends a
        /// pending request.
        /// </summary>
        private void ReleaseDialogParam()
        {
            IntPtr ptTarget = m_garnemexDialogParam.pTarget;
            if (ptTarget != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptTarget);
            }
            m_garnemexDialogParam.pTarget = IntPtr.Zero;
            if (m_ptDialogParam != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_ptDialogParam);
                m_ptDialogParam = IntPtr.Zero;
            }
            if (m_ptDialogCtrlParam!=IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_ptDialogCtrlParam);
                m_ptDialogCtrlParam = IntPtr.Zero;
            }
        }
        /// <summary>
        /// The outer test requires a non-null parameter, non-empty session name, name and device
        /// ID, and a channel from 0 to 66047. Because the channel is already non-negative there,
        /// the inner test passes when the channel is above 65535 or the direction is below 16. For
        /// example, channel 66000 passes with any direction, while channel 5 with direction 16
        /// fails. Finally, a direction with the video receive bit set also needs a PlayControl.
        /// </summary>
        private static bool ValidOpenDialogParam(DialogParam dialogParam)
        {
            bool bret = false;
            if (dialogParam!=null && dialogParam.SessionName.Length>0
                && dialogParam.Name.Length>0 && dialogParam.DeviceID.Length>0 
                && dialogParam.ChannelNo>=0 && dialogParam.ChannelNo <= 66047)
            {
                if (dialogParam.ChannelNo < 0 || dialogParam.ChannelNo > 65535 || dialogParam.MediaDirection < MEDIA_DIR_INVALID)
                {
                    if ((dialogParam.MediaDirection & MEDIA_DIR_VIDEO_RECV) != MEDIA_DIR_VIDEO_RECV || null != dialogParam.PlayControl)
                    {
                        bret = true;
                    }
                }
            }
            return bret;
        }
        /// <summary>
        /// Same checks as ValidOpenDialogParam without the PlayControl requirement, because
        /// UpdateDialog re-runs the full open check after adopting the new direction.
        /// </summary>
        private static bool ValidUpdateDialogParam(DialogParam dialogParam)
        {
            bool bret = false;
            if (dialogParam != null && dialogParam.SessionName.Length > 0
                && dialogParam.Name.Length > 0 && dialogParam.DeviceID.Length > 0
                && dialogParam.ChannelNo >= 0 && dialogParam.ChannelNo <= 66047)
            {
                if (dialogParam.ChannelNo < 0 || dialogParam.ChannelNo > 65535 || dialogParam.MediaDirection < MEDIA_DIR_INVALID)
                {
                    bret = true;
                }
            }
            return bret;
        }
        /// <summary>
        /// True only when both parameters describe the same dialog: session name, name and device
        /// ID are equal ignoring case under the current culture, the channel is exactly equal, and
        /// the owners match through EquelDialogOwner. Only the media direction is then allowed to
        /// change.
        /// </summary>
        private static bool CompareUpdateDialogParam(DialogParam newParam,DialogParam oldParam)
        {
            bool bret = false;
            if (newParam != null && oldParam != null 
                && newParam.SessionName.Equals(oldParam.SessionName, StringComparison.CurrentCultureIgnoreCase)
                && newParam.Name.Equals(oldParam.Name, StringComparison.CurrentCultureIgnoreCase)
                && newParam.DeviceID.Equals(oldParam.DeviceID, StringComparison.CurrentCultureIgnoreCase)
                && newParam.ChannelNo == oldParam.ChannelNo
                && oldParam.EquelDialogOwner(newParam.m_dialogOwner))
            {
                bret = true;
            }
            return bret;
        }
        /// <summary>
        /// Produces the localized multi-line server, device-name and channel suffix that is
        /// appended to every open, fail, close and state-change event message.
        /// </summary>
        private string GetDialogString()
        {
            string serverString = "\n" + MultiLanguage.ConvertDynamicString("CuDialog_Server") + ":";
            string deviceNameString = "\n" + MultiLanguage.ConvertDynamicString("CuDialog_DeviceName") + ":";
            string deviceChanelString = "\n" + MultiLanguage.ConvertDynamicString("CuDialog_Channel") + ":";
            string str = serverString + m_dialogParam.SessionName + deviceNameString + m_dialogParam.Name + deviceChanelString + m_dialogParam.ChannelNo.ToString();
            return str;
        }


        /// <summary>
        /// Returns true when the SDK accepts the request, not when the dialog is open. m_beginTrans
        /// stays false until OnOpenDialogOK arrives, and failure is reported later through
        /// OnOpenDialogFailed. The unmanaged buffers filled here stay in the fields while the
        /// request is pending.
        /// </summary>
        public bool OpenDialog()
        {
            if (!ValidOpenDialogParam(m_dialogParam))
            {
                return false;
            }
            // Order matters: the control parameter reads the stream direction that this first
            // build stores.
            m_garnemexDialogParam = BuildGarnemexDialogParam();
            m_garnemexDialogCtrlParam = BuildGarnemexDialogCtrlParam();
            m_ptDialogParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogParam)));
            Marshal.StructureToPtr(m_garnemexDialogParam, m_ptDialogParam, false);
            m_ptDialogCtrlParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogControlParam)));
            Marshal.StructureToPtr(m_garnemexDialogCtrlParam, m_ptDialogCtrlParam, false);

            // The render callback is registered on the SDK handle before the open call, so
            // OnAfterRender can receive frame times from the first rendered frame.
            BVSDKAdapter.ManagedLayer_SetAfterRender(m_globalParam.garnemexSdkHandle, m_dialogManager.dialog_AfterRender);

            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_OpenDialog(m_globalParam.garnemexSdkHandle, ref m_hDialog, m_ptDialogParam, m_ptDialogCtrlParam, m_dialogManager.dialog_OnDialogEvent,m_dialogManager.dialog_OnStorageEvent)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the media direction can be changed, and only on a dialog that is already
        /// transmitting. A request with an unchanged direction returns true without calling the
        /// SDK. Otherwise the new parameter must validate and describe the same session, device,
        /// channel and owner, and the result is delivered through OnUpdateDialog.
        /// </summary>
        public bool UpdateDialog(DialogParam dialogParam)
        {
            bool bret = false;
            if (m_hDialog!=IntPtr.Zero && m_beginTrans && dialogParam != null && m_dialogParam!=null)
            {
                if (dialogParam.MediaDirection == m_dialogParam.MediaDirection)
                {
                    return true;
                }
                if (ValidUpdateDialogParam(dialogParam) == true && CompareUpdateDialogParam(dialogParam,m_dialogParam) == true)
                {
                    // The new direction is written into the live parameters before
                    // ValidOpenDialogParam runs, so the PlayControl requirement is checked against
                    // the new direction.
                    m_dialogParam.MediaDirection = dialogParam.MediaDirection;
                    if (ValidOpenDialogParam(m_dialogParam)==true)
                    {
                        // Only the main parameter is rebuilt and sent; the render and network
                        // settings from the original open are not re-sent.
                        m_garnemexDialogParam = BuildGarnemexDialogParam();
                        m_ptDialogParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogParam)));
                        Marshal.StructureToPtr(m_garnemexDialogParam, m_ptDialogParam, false);
                        if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_UpdateDialog(m_globalParam.garnemexSdkHandle, m_hDialog, m_ptDialogParam)))
                        {
                            bret = true;
                        }
                    }
                }
            }
            return bret;
        }
        /// <summary>
        /// Without a live, transmitting dialog there is nothing for the SDK to close, so the node
        /// notifies the UI, clears itself, removes itself from the manager and returns false. With
        /// a live dialog the SDK close is asynchronous, and OnCloseDialog later decides between
        /// teardown and retry.
        /// </summary>
        public bool CloseDialog()
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans)
            {
                m_globalParam.cuToInterface.OnCloseDialog(this);
                m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
                Clear();
                m_dialogManager.RemoveDialogNode(this);
                return false;
            }
            // With no default session the close is not attempted and the node stays registered.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return false;
            }
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CloseDialog(m_globalParam.garnemexSdkHandle, m_hDialog)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Passes zeroed buffers for the SDK to fill, then copies them back into managed structures
        /// and the caller's ref arguments. The buffers are freed through ReleaseDialogParam before
        /// returning. Because pTarget is zeroed first, that release does not free the block the SDK
        /// reported.
        /// </summary>
        public bool GetDialogInfo(ref GARNEMEX_DialogParam bvDialogParam, ref GARNEMEX_DialogControlParam bvDialogCtrlParam)
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans)
            {
                return false;
            }

            m_garnemexDialogParam = new GARNEMEX_DialogParam();
            m_garnemexDialogCtrlParam = new GARNEMEX_DialogControlParam();
            m_ptDialogParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogParam)));
            Marshal.StructureToPtr(m_garnemexDialogParam, m_ptDialogParam, false);
            m_ptDialogCtrlParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogControlParam)));
            Marshal.StructureToPtr(m_garnemexDialogCtrlParam, m_ptDialogCtrlParam, false);
            bool bret = false;
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetDialogInfo(m_globalParam.garnemexSdkHandle, m_hDialog, m_ptDialogParam, m_ptDialogCtrlParam)))
            {
                if (m_ptDialogParam == IntPtr.Zero || m_ptDialogCtrlParam == IntPtr.Zero)
                {
                    return false;
                }
                m_garnemexDialogParam = (GARNEMEX_DialogParam)Marshal.PtrToStructure(m_ptDialogParam, typeof(GARNEMEX_DialogParam));
                m_garnemexDialogCtrlParam = (GARNEMEX_DialogControlParam)Marshal.PtrToStructure(m_ptDialogCtrlParam, typeof(GARNEMEX_DialogControlParam));
                // pTarget 指向的内存块为监控方SDK格式，所以不能传出。
                m_garnemexDialogParam.pTarget = IntPtr.Zero;

                bvDialogParam = m_garnemexDialogParam;
                bvDialogCtrlParam = m_garnemexDialogCtrlParam;
                
                bret = true;
            }
            ReleaseDialogParam();
            // The locally stored direction is resynchronized from whatever direction the SDK
            // reported.
            m_dialogParam.MediaDirection = m_garnemexDialogParam.iAVStreamDir;
            return bret;
        }
        /// <summary>
        /// Pass-through to the SDK statistics call; the ref arguments are filled only by the SDK
        /// and are left untouched when the dialog is not transmitting.
        /// </summary>
        public bool GetDialogVideoParam(ref int iVideoLost, ref int iAudioLost, ref int iFps,ref int iRecvVideoFps,ref int iKbps)
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans)
            {
                return false;
            }
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetDialogStatisticData(m_globalParam.garnemexSdkHandle,m_hDialog,ref iVideoLost,ref iAudioLost,ref iFps,ref iRecvVideoFps,ref iKbps)))
            {
                return true;
            }
            return false; 
        }
        public bool GetBeginTrans()
        {
            return m_beginTrans;
        }




        /// <summary>
        /// Sends the PlayControl's current client rectangle so the rendered video follows the
        /// control's size. The result is compared with BV_OK directly instead of going through
        /// SUCCEEDED.
        /// </summary>
        public bool ResizePlayingDilaog()
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans || m_dialogParam.PlayControl == null)
            {
                return false;
            }
            GARNEMEX_Display_Rect rect = new GARNEMEX_Display_Rect();
            rect.bottom = m_dialogParam.PlayControl.ClientRectangle.Bottom;
            rect.left = m_dialogParam.PlayControl.ClientRectangle.Left;
            rect.right = m_dialogParam.PlayControl.ClientRectangle.Right;
            rect.top = m_dialogParam.PlayControl.ClientRectangle.Top;



            if (BVSDKAdapter.ManagedLayer_CuResizeDialogWindowV2(m_globalParam.garnemexSdkHandle, m_hDialog, ref rect) != (int)bvErrorCode.BV_OK)
            {
                return false;
            }
            return true;
        }
        public bool RotateAngle(int iAngle)
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans)
            {
                return false;
            }
            // The angle is reduced modulo 360 with C# remainder semantics, which keep the sign:
            // 450 becomes 90, 720 becomes 0, and -90 stays -90.
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuRotateDialog(m_globalParam.garnemexSdkHandle,m_hDialog,iAngle%360)))
            {
                return true;
            }
            return false;
        }
        public bool SetPlayVolume(int iVolume)
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans)
            {
                return false;
            }
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuPlayVolume(m_globalParam.garnemexSdkHandle,m_hDialog,iVolume)))
            {
                // The stored volume changes only after the SDK accepts it.
                m_dialogParam.PlayBackVolume = iVolume;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs a transmitting dialog, a folder (default or chosen) and a file name. An empty
        /// folder, which means the folder dialog was cancelled, shows the generic failure box. An
        /// SDK failure returns false without a message, while any exception from the SDK call or
        /// the file writing shows the failure box with the path and diagnostic details.
        /// </summary>
        public bool SnapShot()
        {
            bool bret = false;
            string szfilePath = String.Empty;
            string szfilePathOrg = String.Empty;
            string szfileName = String.Empty;
            if (m_hDialog != IntPtr.Zero && m_beginTrans)
            {
                szfilePath = BuildSnapShotPath();
                if (szfilePath.Length > 0)
                {
                    szfilePathOrg = szfilePath;
                    szfileName = BuildSnapShotFileName();
                    if (szfileName.Length > 0)
                    {
                        bret = true;
                    }
                }
            }
            if (!bret)
            {
                string snapfail = MultiLanguage.ConvertDynamicString("SnapshotFailed");
                CuToInterface.showWinMsgBox(snapfail, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return bret;
            }
            // 为了捕获路径是否存在的错误，提供警告的错误消息。
            szfilePath = szfilePath + szfileName;
            int sret = 0;
            string errorinfo = String.Empty;
            string dinfo = String.Empty;
            {
                // Diagnostic text with device name, channel and handle. It is built before the try
                // block so the catch handler can include it.
                string strnfo = "Dialog信息：\r\n";
                strnfo += "[设备名称：" + m_dialogParam.Name + "\r\n通道：" + m_dialogParam.ChannelNo.ToString() + "\r\nHDialog: " + m_hDialog.ToString() + "]";
                dinfo = strnfo;
            }
            try
            {
                sret = BVSDKAdapter.ManagedLayer_CuSnapshot(m_globalParam.garnemexSdkHandle, m_hDialog, Encoding.UTF8.GetBytes(szfilePath), m_globalParam.config.CaptureQuality);
                if (!BVSDKAdapter.SUCCEEDED(sret))
                { 
                    return false;
                }
                // The existence check runs before the writer is opened in append mode, because
                // opening the writer creates the file; the version header is written only for a
                // new info file.
                bool bInfoExists = File.Exists(szfilePathOrg + "File.nfo");
                using (StreamWriter info = new StreamWriter(szfilePathOrg + "File.nfo", true, Encoding.UTF8))
                {
                    if (bInfoExists == false)
                    {
                        info.WriteLine("Version=1.0");
                    }
                    // One pipe-like record per snapshot, joined with gsLogContentSplitter and
                    // ending with "##". It holds the session, the session alias, the device ID,
                    // the name, the channel, an operation label, the file name and the frame time
                    // from m_TimeStamp.
                    info.WriteLine(m_dialogParam.SessionName + GlobalConst.gsLogContentSplitter + m_globalParam.garnemexSession.DefaultSession.m_alias + GlobalConst.gsLogContentSplitter + 
                        m_dialogParam.DeviceID + GlobalConst.gsLogContentSplitter + m_dialogParam.Name + GlobalConst.gsLogContentSplitter + m_dialogParam.ChannelNo.ToString() + 
                        GlobalConst.gsLogContentSplitter + m_dialogParam.ChannelNo.ToString() + GlobalConst.gsLogContentSplitter + "用户操作" + GlobalConst.gsLogContentSplitter + szfileName + GlobalConst.gsLogContentSplitter + 
                        m_TimeStamp.ToShortDateString() + " " + m_TimeStamp.TimeOfDay.ToString() + GlobalConst.gsLogContentSplitter + "##");
                    info.Flush();
                    info.Close();

                }
            }
            catch (Exception ex)
            {
                errorinfo = "\r\n[Msg:" + ex.Message + "]\r\n" + "[StackTrace:" + ex.StackTrace + "]\r\n" + "[CaptureQuality:" + m_globalParam.config.CaptureQuality.ToString() + "]\r\n"
                    + "[snapshotResult:" + sret.ToString() + "]\r\n" + dinfo;

                string snapfail = MultiLanguage.ConvertDynamicString("SnapshotFailed");
                CuToInterface.showWinMsgBox(snapfail + szfilePath + errorinfo, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds a folder ending in a backslash with a dated subfolder named year-month-day, where
        /// month and day are zero-padded so month 3 day 7 gives "-03-07". The dated folder comes
        /// from the frame time, not the wall clock, and is created when missing. Without a default
        /// path the user picks a root, which is saved as the new default when
        /// SaveLastPathAsDefaultCapturePath is set.
        /// </summary>
        private string BuildSnapShotPath()
        {
            string szPath = "";
            // 自动捕获路径是否存在。
            if (m_globalParam.config.SaveCapture2DefaultPath)
            {
                szPath = m_globalParam.config.DefaultCaptureRoot + "\\";
                szPath = szPath + m_TimeStamp.Year.ToString() + "-" + m_TimeStamp.Month.ToString().PadLeft(2, '0') + "-" + m_TimeStamp.Day.ToString().PadLeft(2, '0') + "\\";
                if (!Directory.Exists(szPath))
                {
                    Directory.CreateDirectory(szPath);
                }
            }
            // 建立选择目录窗口
            if (m_pathBrowserDlg == null)
            {
                m_pathBrowserDlg = new FolderBrowserDialog();
            }
            // An empty path here means the automatic default path is turned off, so the folder
            // dialog is shown.
            if (szPath.Length < 1) // 如果没有设置自动捕获路径。
            {
                if (m_pathBrowserDlg.ShowDialog(m_globalParam.mainForm) == DialogResult.OK)
                {
                    if (m_globalParam.config.SaveLastPathAsDefaultCapturePath)
                    {
                        m_globalParam.config.DefaultCaptureRoot = m_pathBrowserDlg.SelectedPath;
                    }
                    szPath = m_pathBrowserDlg.SelectedPath + "\\";
                    /*增加日期文件夹*/
                    szPath = szPath + m_TimeStamp.Year.ToString() + "-" + m_TimeStamp.Month.ToString().PadLeft(2,'0')
                        + "-" + m_TimeStamp.Day.ToString().PadLeft(2,'0') + "\\";
                   
                    if (!Directory.Exists(szPath))
                    {
                        Directory.CreateDirectory(szPath);
                    }
                }
                else
                {
                    // 选择目录失败，返回空字符串。
                    return String.Empty;
                }
            }
            if (!szPath.EndsWith("\\"))   //路径格式解释  D:  D:\   D:\TempFile   D:\\TempFile
            {
                szPath = szPath + "\\";
            }
            return szPath;
        }
        /// <summary>
        /// The file name is Name_Channel_ followed by year, month, day, hour, minute, second and
        /// milliseconds run together, with .jpg appended. Each part except the year is zero-padded,
        /// so hour 9 gives "09" and millisecond 5 gives "005".
        /// </summary>
        private string BuildSnapShotFileName()
        {
            string szFileName = m_dialogParam.Name + "_" + m_dialogParam.ChannelNo.ToString() + "_" + m_TimeStamp.Year.ToString() + m_TimeStamp.Month.ToString().PadLeft(2, '0')
                   + m_TimeStamp.Day.ToString().PadLeft(2, '0') + m_TimeStamp.Hour.ToString().PadLeft(2, '0') + m_TimeStamp.Minute.ToString().PadLeft(2, '0')
                + m_TimeStamp.Second.ToString().PadLeft(2, '0') + m_TimeStamp.Millisecond.ToString().PadLeft(3, '0') + ".jpg";
            return szFileName;
        }
        /// <summary>
        /// Recording is driven by the storage path set on the SDK; the actual file openings and
        /// closings are reported later through OnStorageEvent. Without a configured
        /// LocalRecordPath, an information box is shown and nothing is sent.
        /// </summary>
        public bool StartRecord()
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans)
            {
                return false;
            }
            if (m_globalParam.config.LocalRecordPath.Length<1)
            {
                string szNoRecordPath = MultiLanguage.ConvertString("Monitors", "NoSetPathVideoRecord");
                if (null == szNoRecordPath || szNoRecordPath.Length <= 0)
                {
                    szNoRecordPath = MultiLanguage.ConvertString("Monitors", "NoSetPathVideoRecord");
                }
                CuToInterface.showWinMsgBox(szNoRecordPath, MessageBoxIcon.Information, MessageBoxButtons.OK);
                return false;
            }
            try
            {
                // The path is passed as UTF-8 bytes together with the configured maximum duration
                // of a single file.
                if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuSetRecordStorageParam(m_globalParam.garnemexSdkHandle, m_hDialog, Encoding.UTF8.GetBytes(m_globalParam.config.LocalRecordPath), m_globalParam.config.MaxSingleRecordFileTime)))
                {
                    m_bRecording = true;
                    return true;
                }
                return false;
            }
            catch
            {
                // Any exception while setting up storage shows a save-file failure message that
                // includes the configured path.
                string mssFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "SAVE_FILE_FAIL", "保存文件失败：");
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(mssFail + m_globalParam.config.LocalRecordPath), CuToInterface.SHOW_MSG_TYPE.SHOW);
                return false;
            }
        }
        /// <summary>
        /// Recording is stopped by sending an empty path and a zero duration. The SDK result is not
        /// checked, so the recording flag is cleared either way.
        /// </summary>
        public bool StopRecord()
        {
            if (m_hDialog == IntPtr.Zero || !m_beginTrans)
            {
                return false;
            }
            BVSDKAdapter.ManagedLayer_CuSetRecordStorageParam(m_globalParam.garnemexSdkHandle,m_hDialog,Encoding.UTF8.GetBytes(""),0);
            m_bRecording = false;
            return true;
        }               
       
#endregion
        /// <summary>
        /// Applies a display rectangle and a volume together; OnOpenDialogOK uses it to blank a
        /// password-protected stream and later to restore it.
        /// </summary>
        private void SetAVPlay(IntPtr dialog, GARNEMEX_Display_Rect dispRect, int volume)
        {
            BVSDKAdapter.ManagedLayer_CuResizeDialogWindowV2(m_globalParam.garnemexSdkHandle, dialog, ref dispRect);
            BVSDKAdapter.ManagedLayer_CuPlayVolume(m_globalParam.garnemexSdkHandle, dialog, volume);
        }
        /// <summary>
        /// Completes the open. Callbacks for another handle, or for a handle the manager maps to a
        /// different node, are ignored. If the SDK reports a password, picture and sound are hidden
        /// while a modal prompt runs. A wrong or cancelled password closes the dialog as a manual
        /// close so no retry follows. Otherwise the request buffers are freed, transmission is
        /// marked as started, and a success event is logged and shown.
        /// </summary>
        public void OnOpenDialogOK(IntPtr hDialog)
        {
            if (m_hDialog != hDialog)
            {
                return;
            }
            if (m_dialogManager.FindDilaogWithHandle(DialogHandle) != this)
            {
                return;
            }
            {
                GARNEMEX_DialogParam bvDialogParam = new GARNEMEX_DialogParam();
                GARNEMEX_DialogControlParam bvDialogCtrlParam = new GARNEMEX_DialogControlParam();
                IntPtr tmpptDialogParam = IntPtr.Zero;
                IntPtr tmpptDialogCtrlParam = IntPtr.Zero;
                // Separate temporary buffers are used here, so the request buffers held in the
                // fields are not overwritten before ReleaseDialogParam frees them below.
                tmpptDialogParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogParam)));
                Marshal.StructureToPtr(bvDialogParam, tmpptDialogParam, false);
                tmpptDialogCtrlParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_DialogControlParam)));
                Marshal.StructureToPtr(bvDialogCtrlParam, tmpptDialogCtrlParam, false);
                if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetDialogInfo(m_globalParam.garnemexSdkHandle, hDialog, tmpptDialogParam, tmpptDialogCtrlParam)) && tmpptDialogParam != IntPtr.Zero && tmpptDialogCtrlParam != IntPtr.Zero)
                {
                    bvDialogParam = (GARNEMEX_DialogParam)Marshal.PtrToStructure(tmpptDialogParam, typeof(GARNEMEX_DialogParam));
                    bvDialogCtrlParam = (GARNEMEX_DialogControlParam)Marshal.PtrToStructure(tmpptDialogCtrlParam, typeof(GARNEMEX_DialogControlParam));
                    //如果需要开启密码，则不马上回复，因为视频内容需要密码
                    if (!string.IsNullOrEmpty(bvDialogParam.szPassword))
                    {
                        
                        //回复的时候应该先将播放窗体、音量、播放范围设置为0。回复希望后继续播放
                        GARNEMEX_Display_Rect dispRect = new GARNEMEX_Display_Rect();
                        // An all-zero rectangle with volume 0 keeps the stream running but
                        // invisible and silent until the password is checked.
                        dispRect.bottom = 0;
                        dispRect.left = 0;
                        dispRect.right = 0;
                        dispRect.top = 0;
                        this.SetAVPlay(hDialog, dispRect, 0);

                      
                        FormEnterOpenSessionPswd fpsw = new FormEnterOpenSessionPswd();
                        fpsw.SetChannelInfoDisPlay(this.m_dialogParam.Name, this.m_dialogParam.ChannelNo.ToString());
                        if (fpsw.ShowDialog() == DialogResult.OK)
                        {
                            // string.Equals is an ordinal, case-sensitive comparison, so "Abc"
                            // does not match "abc".
                            if (fpsw.Password.Equals(bvDialogParam.szPassword))
                            {
                                //如果密码输入正确，则恢复播放窗体、音量、播放范围
                                this.SetAVPlay(hDialog, bvDialogCtrlParam.stRender.rcDisplay, bvDialogCtrlParam.stRender.iPlackbackVolume);
                            }
                            else
                            {
                                //密码输入错误，则关闭该窗体
                                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "密码错误"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                                // Setting the manual flag first makes OnCloseDialog tear the node
                                // down instead of starting the automatic reopen.
                                m_ManuallyClose = true;
                                this.CloseDialog();
                                //必须加return,不然下面还会设置播放窗体、音量、播放范围 为 0 
                                return;
                            }
                        }
                        else
                        {
                            //取消输入密码，则关闭该窗体
                            m_ManuallyClose = true;
                            this.CloseDialog();
                            //必须加return,不然下面还会设置播放窗体、音量、播放范围 为 0 
                            return;
                        }
                    }
                }
            }

            // Reached after a correct password or when no password is required; from here on
            // m_beginTrans enables the other operations.
            ReleaseDialogParam();
            m_beginTrans = true;
            m_globalParam.cuToInterface.OnOpenDialog(this);
            
            EventRecord eventRecord = new EventRecord(MultiLanguage.ConvertDynamicString("OpenChannelSuccess") + GetDialogString());
            eventRecord.mainType = MainEventType.LocalOperation;
            eventRecord.subType = 1;
            eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            eventRecord.source = EventSource.Local;
            eventRecord.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(eventRecord, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
            m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
        }
        /// <summary>
        /// During a retry the failure is expected, so only the status display is refreshed and the
        /// node survives for the next attempt. Otherwise the buffers are freed, the UI and event
        /// log get a message with the SDK error text, and the node is removed from the manager.
        /// Every shared object is null-checked because this can run on a node that is already
        /// partly cleared.
        /// </summary>
        public void OnOpenDialogFailed(IntPtr hDialog, int iErrorCode)
        {
            // 对方PU用户自动重试通讯。
            if (!m_bRetryOpenDlg)
            {
                ReleaseDialogParam();
                if (null != m_globalParam && null != m_globalParam.cuToInterface)
                {
                    m_globalParam.cuToInterface.OnOpenDialogFailed(this, iErrorCode);
                    EventRecord eventRecord = new EventRecord(MultiLanguage.ConvertDynamicString("OpenChannelFail") + GetDialogString() + "\n" + BVSDKAdapter.ConvertResultToString(iErrorCode, BVSDKAdapter.EScenes.ON_OPEN_CHANNEL));
                    eventRecord.mainType = MainEventType.LocalOperation;
                    eventRecord.subType = 1;
                    if (null != m_globalParam.garnemexSession)
                    {
                        eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                    }
                    eventRecord.source = EventSource.Local;
                    if (null != m_globalParam.config)
                    {
                        eventRecord.usrName = m_globalParam.config.LoginUsrName;
                    }
                    m_globalParam.cuToInterface.showMessageBox(eventRecord,CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                    m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
                }
                if (null != m_globalParam && null != m_globalParam.dialogManager)
                {
                    m_globalParam.dialogManager.RemoveDialogNode(this);
                }
            }
            else if(null != m_globalParam && null != m_globalParam.cuToInterface)
            {
                m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
            }
        }
        /// <summary>
        /// Always logs the close and tells the interface the close succeeded, then decides the
        /// node's fate. It is torn down when PuRetry is off, when the close was manual, or when the
        /// owner type is 4. Otherwise it is kept with its handle and transmit flag reset, and the
        /// interface is asked to retry opening it.
        /// </summary>
        public void OnCloseDialog(IntPtr hDialog)
        {
            EventRecord eventRecord = new EventRecord(MultiLanguage.ConvertDynamicString("ClosDevTran") + GetDialogString());
            eventRecord.mainType = MainEventType.LocalOperation;
            eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            eventRecord.source = EventSource.Local;
            eventRecord.subType = 3;
            eventRecord.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(eventRecord,CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
            m_globalParam.cuToInterface.onCloseCuDialogOk();
            DialogParam dlgParam = this.GetDialogParam();
            if ((!m_globalParam.config.PuRetry) || ManuallyClose
                    || ( dlgParam!=null && dlgParam.m_dialogOwner.Type == DIALOG_OWNER_PERSONAL))
            {
                ReleaseDialogParam();
                m_globalParam.cuToInterface.OnCloseDialog(this);
                m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
                m_globalParam.cuToInterface.MapSoundOnlyImage(this, false);
                Clear();
                m_dialogManager.RemoveDialogNode(this);
            }
            else
            {
                m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
                // Zeroing the handle makes later callbacks for the old dialog fail the handle
                // filter, and makes the operations refuse to run until a reopen succeeds.
                m_hDialog = IntPtr.Zero;
                m_beginTrans = false;
                m_globalParam.cuToInterface.RetryOpenDlg(this);
            }
        }
        /// <summary>
        /// Finishes an UpdateDialog request. The request buffers are freed whatever the outcome,
        /// but the new direction from the SDK is adopted, logged and shown only on BV_OK; on an
        /// error the locally stored direction is not touched here.
        /// </summary>
        public void OnUpdateDialog(IntPtr hDialog, int iErrorCode, int iMediaDir)
        {
            if (m_hDialog != hDialog)
            {
                return;
            }
            if (m_dialogManager.FindDilaogWithHandle(DialogHandle) != this)
            {
                return;
            }
            ReleaseDialogParam();
            if (iErrorCode == (int)bvErrorCode.BV_OK)
            {
                m_dialogParam.MediaDirection = iMediaDir;


                EventRecord eventRecord = new EventRecord(MultiLanguage.ConvertDynamicString("DevTranStateChange") + GetDialogString());
                eventRecord.mainType = MainEventType.LocalOperation;
                eventRecord.subType = 2;
                eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                eventRecord.source = EventSource.Local;
                eventRecord.usrName = m_globalParam.config.LoginUsrName;
                m_globalParam.cuToInterface.showMessageBox(eventRecord,CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);

                m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
                m_globalParam.cuToInterface.MapSoundOnlyImage(this, true);
            }
        }
        /// <summary>
        /// Keeps the latest frame time for snapshots. The SDK value is multiplied by 10 to get
        /// 100-nanosecond ticks, so it is treated as microseconds since 1970: 1000000 becomes
        /// 10000000 ticks, which is one second after the epoch. The local base offset is added
        /// without any daylight-saving adjustment, and a value that cannot be converted falls back
        /// to the current clock.
        /// </summary>
        public void OnAfterRender(IntPtr hDialog,int iMediaDir ,long iTimeStamp)
        {
            if (hDialog == IntPtr.Zero || hDialog != m_hDialog)
            {
                return;
            }
            long utcms = iTimeStamp * 10; 
            try
            {
                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0);
                TimeSpan toNow = new TimeSpan(utcms);
                m_TimeStamp = start + toNow + TimeZoneInfo.Local.BaseUtcOffset;
            }
            catch
            {
                m_TimeStamp = DateTime.Now;
            }
        }
        /// <summary>
        /// Filters by handle and needs a default session. Any error is logged first. A successful
        /// close or open event then has its timestamp converted in the same microsecond way as
        /// OnAfterRender, with the current time used when the conversion throws.
        /// </summary>
        public void OnStorageEvent(IntPtr hDialog, int eventCode, int errorCode, string szFileName, long timeStamp)
        {
            if (hDialog == IntPtr.Zero || hDialog != m_hDialog)
            {
                return;
            }
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (errorCode != (int)bvErrorCode.BV_OK)
            {
                OnStorageFailed(szFileName);
            }
            if (eventCode == STORAGE_EVENT_FILE_CLOSE && errorCode == (int)bvErrorCode.BV_OK)
            {
                long utcms = timeStamp * 10;
                try
                {
                    DateTime start = new DateTime(1970, 1, 1, 0, 0, 0);
                    TimeSpan toNow = new TimeSpan(utcms);
                    start = start + toNow + TimeZoneInfo.Local.BaseUtcOffset;
                    OnStorageClose(szFileName, start);
                }
                catch
                {
                    OnStorageClose(szFileName, DateTime.Now);
                }
  
            }
            if (eventCode == STORAGE_EVENT_FILE_OPEN && errorCode == (int)bvErrorCode.BV_OK)
            {
                long utcms = timeStamp * 10;
                try
                {
                    DateTime start = new DateTime(1970, 1, 1, 0, 0, 0);
                    TimeSpan toNow = new TimeSpan(utcms);
                    start = start + toNow + TimeZoneInfo.Local.BaseUtcOffset;
                    OnSorageOpen(szFileName, start);
                }
                catch
                {
                    OnSorageOpen(szFileName, DateTime.Now);
                }
            }
        }
        /// <summary>
        /// Logged as a system event with sub-type 5; the file name from the SDK is appended to the
        /// localized text.
        /// </summary>
        private void OnStorageFailed(string szFileName)
        {
            // 记录一条设备传输出现的错误日志。
            EventRecord eventRecord = new EventRecord(MultiLanguage.ConvertDynamicString("StorageFileError") + szFileName);
            eventRecord.mainType = MainEventType.System;
            eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            eventRecord.source = EventSource.Local;
            eventRecord.subType = 5;
            eventRecord.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(eventRecord,CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
        }
        /// <summary>
        /// Empty names and nodes without a play control are ignored. The list is recreated when
        /// missing, then the file is added with its start time and the interface is told that
        /// recording has started.
        /// </summary>
        private void OnSorageOpen(string szFileName, DateTime dateTime)
        {
            if (szFileName.Length <= 0)
            {
                return;
            }
            if (m_dialogParam.PlayControl == null)
            {
                return;
            }
            if (m_storageFileList == null)
            {
                m_storageFileList = new ArrayList();
                m_storageFileList.Clear();
            }
            StorageFile file = new StorageFile();
            file.szFileName = szFileName;
            file.beginTme = dateTime;
            m_storageFileList.Add(file);
            m_globalParam.cuToInterface.storageRecordOk(this);
        }
        /// <summary>
        /// Looks up the first entry whose name matches ignoring case, so a close event for a file
        /// this node never saw opened is ignored. The interface receives the name together with the
        /// stored start time and the given end time.
        /// </summary>
        private void OnStorageClose(string szFileName, DateTime dateTime)
        {
            if (szFileName.Length <= 0)
            {
                return;
            }
            StorageFile file = null;
            for (int i = 0;i < m_storageFileList.Count;i++)
            {
                StorageFile item = (StorageFile)m_storageFileList[i];
                if (szFileName.Equals(item.szFileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    file = item;
                    break;
                }
            }
            if (file == null)
            {
                return;
            }
            m_globalParam.cuToInterface.storageRecordClosed(this, szFileName, file.beginTme, dateTime);
        }

        // 对被动下线的用户重新上线，直到成功为止
#region 设备自动重试
        // "PU自动重试通讯接口后"
        public class StorageFile
        {
            public string szFileName;
            public DateTime beginTme;
            public StorageFile()
            {
                szFileName = String.Empty;
                beginTme = DateTime.Now;
            }
        };

        /// <summary>
        /// Runs on the UI thread for each tick of the timer started in HandleOfflineUAUser; it only
        /// counts and decides, and makes no open call itself. It stops when PuRetry is off, when
        /// the counter has passed a positive PuRetryTimes (0 means unlimited), or when transmission
        /// has restarted. With PuRetryTimes 3 the counter goes 0, 1, 2, 3, 4 over four ticks and
        /// the fifth tick stops. A stop without transmission tears the node down.
        /// </summary>
        private void procPuRetry()
        {
            if (null == m_globalParam || null == m_globalParam.config)
            {
                return;
            }
            if ((m_globalParam.config.PuRetry == false) || ((m_globalParam.config.PuRetryTimes > 0) && (m_puRetryCounter > m_globalParam.config.PuRetryTimes)) || m_beginTrans)
            {
                releaseRetryPuTimer();
                if (!m_beginTrans)
                {
                    ReleaseDialogParam();
                    if (m_globalParam.cuToInterface != null)
                    {
                        m_globalParam.cuToInterface.OnCloseDialog(this);
                        m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
                        m_globalParam.cuToInterface.UpdatePersonalNode();
                    }
                    Clear();
                    if (m_dialogManager != null)
                    {
                        m_dialogManager.RemoveDialogNode(this);
                    }
                }
            }
            else
            {
                m_puRetryCounter++;
            }
        }

        /// <summary>
        /// Timer callbacks run on a thread-pool thread, so the work is posted to the main form with
        /// BeginInvoke. Ticks are dropped while the form has no window handle, because BeginInvoke
        /// needs one.
        /// </summary>
        private void retryPuTimer(object state)
        {
            if (null == m_globalParam || null == m_globalParam.mainForm || !m_globalParam.mainForm.IsHandleCreated)
            {
                return;
            }
            if (null == delePuRetry)
            {
                delePuRetry = new OnDelegate(procPuRetry);
            }
            m_globalParam.mainForm.BeginInvoke(delePuRetry);
        }

        /// <summary>
        /// Also clears m_bRetryOpenDlg, so any later open failure takes the full teardown path in
        /// OnOpenDialogFailed.
        /// </summary>
        public void releaseRetryPuTimer()
        {
            m_bRetryOpenDlg = false;
            if (m_puRetryTimer != null)
            {
                m_puRetryTimer.Dispose();
                m_puRetryTimer = null;
            }
        }
        
        /// <summary>
        /// Starts the retry loop when PuRetry is on. The timer fires at once, then every
        /// PuRetryInterval seconds; for example, 5 gives a 5000 ms period. The counter resets only
        /// when a new timer is created. The handle is zeroed so callbacks for the old dialog are
        /// ignored. Because the device ID is emptied, ValidOpenDialogParam rejects OpenDialog until
        /// a device ID is set again.
        /// </summary>
        public void HandleOfflineUAUser()
        {
            if (null != m_globalParam && null != m_globalParam.config)
            {
                if (m_globalParam.config.PuRetry)
                {
                    if (m_puRetryTimer == null)
                    {
                        m_puRetryTimer = new System.Threading.Timer(retryPuTimer);
                        m_puRetryTimer.Change(0, m_globalParam.config.PuRetryInterval*1000);
                        m_puRetryCounter = 0;
                    }
                    m_bRetryOpenDlg = true;
                    m_hDialog = IntPtr.Zero;
                    // 下PU的时候没有API接口，重试上线的时候使用（1）请求IP解析，获得DID;（2）使用DID请求解析在线的IP地址。
                    if(null != m_dialogParam)
                    {
                        m_dialogParam.DeviceID = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// Reopens with the node's current parameters, so the device ID must have been filled in
        /// again by this point.
        /// </summary>
        public bool HandleOnlineUAUser()
        {
            return OpenDialog();
        }
#endregion 设备自动重试
        // "UA 端自动重试通讯接口后"
        private void procRetryOpengDlg()
        {
            if (null == m_globalParam || null == m_globalParam.config)
            {
                return;
            }
            m_RetryOpengDlgCounter += 1;
            if ((m_globalParam.config.PuRetry == false)
                || ((m_globalParam.config.PuRetryTimes > 0) && (m_RetryOpengDlgCounter > m_globalParam.config.PuRetryTimes))
                || m_beginTrans)
            {
                releaseRetryOpengDlgTimer();
                if (!m_beginTrans)
                {
                    ReleaseDialogParam();
                    if (m_globalParam.cuToInterface != null)
                    {
                        m_globalParam.cuToInterface.OnCloseDialog(this);
                        m_globalParam.cuToInterface.RefreshPlayDialogStatus(this);
                        m_globalParam.cuToInterface.UpdatePersonalNode();
                    }
                    Clear();
                    if (m_dialogManager != null)
                    {
                        m_dialogManager.RemoveDialogNode(this);
                    }
                }
            }
            else
            {
                if (m_globalParam.cuToInterface != null)
                {
                    m_globalParam.cuToInterface.OpenDlgByRetryTimer(this);
                }
            }
        }

        /// <summary>
        /// Same thread hop as retryPuTimer: the tick is posted to the main form, and skipped when
        /// the form or its handle is missing.
        /// </summary>
        private void RetryOpengDlgTimerCallback(object state)
        {
            if (null == m_globalParam || null == m_globalParam.mainForm || !m_globalParam.mainForm.IsHandleCreated)
            {
                return;
            }
            if (null == deleRetryOpengDlg)
            {
                deleRetryOpengDlg = new OnRetryOpengDlgDelegate(procRetryOpengDlg);
            }
            m_globalParam.mainForm.BeginInvoke(deleRetryOpengDlg);
        }
        /// <summary>
        /// Disposes the reopen timer and clears m_bRetryOpenDlg, so any later failure is handled as
        /// final.
        /// </summary>
        public void releaseRetryOpengDlgTimer()
        {
            m_bRetryOpenDlg = false;
            if (m_RetryOpengDlgTimer != null)
            {
                m_RetryOpengDlgTimer.Dispose();
                m_RetryOpengDlgTimer = null;
            }
        }
        /// <summary>
        /// Starts the reopen loop with an immediate first tick and a PuRetryInterval-second period,
        /// and marks the node as retrying. Unlike HandleOfflineUAUser, it keeps the handle and the
        /// device ID as they are.
        /// </summary>
        public void HandleRetryOpengDlg()
        {
            if (null != m_globalParam && null != m_globalParam.config)
            {
                if (m_globalParam.config.PuRetry)
                {
                    if (m_RetryOpengDlgTimer == null)
                    {
                        m_RetryOpengDlgTimer = new System.Threading.Timer(RetryOpengDlgTimerCallback);
                        m_RetryOpengDlgTimer.Change(0, m_globalParam.config.PuRetryInterval * 1000);
                        m_RetryOpengDlgCounter = 0;
                    }
                    m_bRetryOpenDlg = true;
                }
            }
        }
    }
}
