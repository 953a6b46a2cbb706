/*
 * Receives dialog, GPS, transparent-data and recording callbacks whose arguments are unmanaged
 * pointers or plain values. Each receiver copies its payload into managed values on the calling
 * thread. It then replays the payload on the main form's UI thread through BeginInvoke, and drops
 * the callback when the form is null or has no handle yet. The constructor wires each public
 * delegate field to a receiver, and each receiver lazily creates a second delegate pointing at a
 * proc method. The proc methods mostly return early without a default session, then notify the
 * main form before the dialog managers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;

namespace SelraRix
{
    /// <summary>
    /// 呼叫对话框的事件处理类
    /// </summary>
    public class CuDialogEventHandler
    {
        /// <summary>
        /// Dialog manager that receives the open, close, media-direction and recording results of
        /// audio/video dialogs from procDialogEvent and procStorageEvent.
        /// </summary>
        private CuDialog m_cuDialog = null;
        /// <summary>
        /// Shared state through which the main form, session manager, dialog manager and SDK handle
        /// are reached; every receiver dereferences it without a null check.
        /// </summary>
        private GlobalParam m_globalParam = null;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="cudialog"></param>
        /// <param name="global"></param>
        public CuDialogEventHandler(CuDialog cudialog, GlobalParam global)
        {
            m_cuDialog = cudialog;
            m_globalParam = global;
            // Creating these delegates once and holding them in fields keeps the same instances
            // reachable for as long as this handler is, so they can be registered and called
            // later.
            dialog_OnDialogEvent = new GARNEMEX_Dialog_OnDialogEvent(Dialog_OnDialogEvent);
            dialog_OnStorageEvent = new GARNEMEX_Dialog_OnStorageEvent(Dialog_OnStorageEvent);
            gpsDialog_OnEvent = new GARNEMEX_GpsDialog_OnEvent(GpsDialog_OnEvent);
            gpsDialog_OnData = new GARNEMEX_GpsDialog_OnData(GpsDialog_OnData);
            tspDialog_OnEvent = new GARNEMEX_TspDialog_OnEvent(TspDialog_OnEvent);
            tspDialog_OnData = new GARNEMEX_TspDialog_OnData(TspDialog_OnData);
        }

        //
        // 透明对话框数据回调.
        // data 数据
        // len 数据长度
        //
        private delegate void OnTspDialogData(IntPtr dialog, byte[] data);
        /// <summary>
        /// Runs on the UI thread with a managed copy of the bytes. The main form sees the data
        /// before the dialog manager does, and both are skipped while there is no default session.
        /// </summary>
        private void procTspDialogData(IntPtr dialog, byte[] data)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;
            m_globalParam.mainForm.OnGARNEMEXGetTspData(dialog, data);
            m_globalParam.garnemexDialog.onGetTspData(dialog, data);
        }

        /// <summary>
        /// 透明对话框数据回调.
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="len">数据长度</param>
        public delegate void GARNEMEX_TspDialog_OnData(IntPtr dialog, IntPtr data, int len);
        /// <summary>
        /// Public entry point for transparent-channel data, bound in the constructor to
        /// TspDialog_OnData.
        /// </summary>
        public GARNEMEX_TspDialog_OnData tspDialog_OnData;
        private OnTspDialogData deleTspDialogData;

        /// <summary>
        /// The unmanaged buffer is read only during this call, so its len bytes are copied into a
        /// new managed array before the work is posted. A null pointer, or a len of zero or less,
        /// is ignored.
        /// </summary>
        private void TspDialog_OnData(IntPtr dialog, IntPtr data, int len)
        {
            if (data == IntPtr.Zero || len <= 0)
            {
                return;
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                // Created on first use and reused for every later post.
                if (deleTspDialogData == null)
                    deleTspDialogData = new OnTspDialogData(procTspDialogData);

                byte[] buf = new byte[len];
                Marshal.Copy(data, buf, 0, buf.Length);
                // BeginInvoke returns at once; procTspDialogData runs later on the form's thread
                // with the copied array.
                m_globalParam.mainForm.BeginInvoke(deleTspDialogData, dialog, buf);
            }
        }

        //
        // 透明对话框事件回调
        // eventCode 状态通知参数
        // pParam 指定状态通知参数代码之后联合体结构体
        //
        private delegate void OnTspDialogEvent(IntPtr dialog, int eventCode, GARNEMEX_Event_Common pParam);
        /// <summary>
        /// Every event reaches the main form first. An open result goes to the dialog manager only
        /// for handles it does not track yet. A close reports success when errorCode is 0.
        /// </summary>
        private void procTspDialogEvent(IntPtr dialog, int eventCode, GARNEMEX_Event_Common pParam)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.mainForm.OnGARNEMEXGetTspEvent(dialog, (spPlugInterrelate_Cmd.DialogEventType)eventCode, (spPlugInterrelate_Cmd.ResultValue)pParam.errorCode);
            // Handles the dialog manager already tracks skip the open notification. Other event
            // codes on untracked handles fall through to the close check.
            if (m_globalParam.garnemexDialog.getDialog(dialog) == null)
            {
                if (eventCode == (int)spPlugInterrelate_Cmd.DialogEventType.DIALOG_EVENT_TYPE_OPENED)
                {
                    if (pParam.errorCode == 0)
                    {
                        m_globalParam.garnemexDialog.onOpenTspDialogOk(dialog);
                    }
                    else
                    {
                        m_globalParam.garnemexDialog.onOpenTspDialogFailed(dialog);
                    }
                }
            }

            // Close is reported whether or not the handle is tracked.
            if (eventCode == (int)spPlugInterrelate_Cmd.DialogEventType.DIALOG_EVENT_TYPE_CLOSED)
            {
                m_globalParam.garnemexDialog.onGetCloseDialogResult(pParam.errorCode == 0);
            }
        }

        /// <summary>
        /// 透明对话框事件回调
        /// </summary>
        /// <param name="eventCode">状态通知参数</param>
        /// <param name="pParam">指定状态通知参数代码之后联合体结构体</param>
        public delegate void GARNEMEX_TspDialog_OnEvent(IntPtr dialog, int eventCode, IntPtr pParam);
        public GARNEMEX_TspDialog_OnEvent tspDialog_OnEvent;
        private OnTspDialogEvent deleTspDialogEvent;

        /// <summary>
        /// pParam is read as a GARNEMEX_Event_Common here, while the pointer is still valid, and
        /// only that managed copy travels to the UI thread.
        /// </summary>
        private void TspDialog_OnEvent(IntPtr dialog, int eventCode, IntPtr pParam)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleTspDialogEvent == null)
                    deleTspDialogEvent = new OnTspDialogEvent(procTspDialogEvent);

                GARNEMEX_Event_Common para = (GARNEMEX_Event_Common)Marshal.PtrToStructure(pParam, typeof(GARNEMEX_Event_Common));
                m_globalParam.mainForm.BeginInvoke(deleTspDialogEvent, dialog, eventCode, para);
            }
        }

        //
        // GPS信息数据回调.
        // data 数据
        //
        private delegate void OnGpsDialogData(IntPtr dialog, GARNEMEX_PUCFG_GPSData data);
        /// <summary>
        /// Same order as the transparent-data path: main form first, then the dialog manager, and
        /// only while a default session exists.
        /// </summary>
        private void procGpsDialogData(IntPtr dialog, GARNEMEX_PUCFG_GPSData data)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.mainForm.OnGARNEMEXGetGpsData(dialog, data);
            m_globalParam.garnemexDialog.onGetGpsData(dialog, data);
        }

        /// <summary>
        /// GPS信息数据回调.
        /// </summary>
        /// <param name="data">数据</param>
        public delegate void GARNEMEX_GpsDialog_OnData(IntPtr dialog, IntPtr data);
        public GARNEMEX_GpsDialog_OnData gpsDialog_OnData;
        private OnGpsDialogData deleGpsDialogData;

        /// <summary>
        /// Converts the unmanaged GPS record to a GARNEMEX_PUCFG_GPSData value before posting; a
        /// null pointer is ignored.
        /// </summary>
        private void GpsDialog_OnData(IntPtr dialog, IntPtr data)
        {
            if (data == IntPtr.Zero)
            {
                return;
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleGpsDialogData == null)
                    deleGpsDialogData = new OnGpsDialogData(procGpsDialogData);

                GARNEMEX_PUCFG_GPSData para = (GARNEMEX_PUCFG_GPSData)Marshal.PtrToStructure(data, typeof(GARNEMEX_PUCFG_GPSData));
                m_globalParam.mainForm.BeginInvoke(deleGpsDialogData, dialog, para);
            }
        }

        //
        // Gps对话框事件回调
        // eventCode 状态通知参数
        // pParam 指定状态通知参数代码之后联合体结构体
        //
        private delegate void OnGpsDialogEvent(IntPtr dialog, int eventCode, GARNEMEX_Event_Common pParam);
        /// <summary>
        /// Mirrors procTspDialogEvent, but a failed open also passes the error code, and a close
        /// calls onGpsDialogBeClosed with the handle instead of a success flag.
        /// </summary>
        private void procGpsDialogEvent(IntPtr dialog, int eventCode, GARNEMEX_Event_Common pParam)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.mainForm.OnGARNEMEXGpsEvent(dialog, (spPlugInterrelate_Cmd.DialogEventType)eventCode, (spPlugInterrelate_Cmd.ResultValue)pParam.errorCode);
            if (m_globalParam.garnemexDialog.getDialog(dialog) == null)
            {
                if (eventCode == (int)spPlugInterrelate_Cmd.DialogEventType.DIALOG_EVENT_TYPE_OPENED)
                {
                    if (pParam.errorCode == 0)
                    {
                        m_globalParam.garnemexDialog.onOpenGpsDialogOk(dialog);
                    }
                    else
                    {
                        m_globalParam.garnemexDialog.onOpenGpsDialogFailed(dialog, pParam.errorCode);
                    }
                }
            }

            if (eventCode == (int)spPlugInterrelate_Cmd.DialogEventType.DIALOG_EVENT_TYPE_CLOSED)
            {
                m_globalParam.garnemexDialog.onGpsDialogBeClosed(dialog);
            }
        }

        /// <summary>
        /// Gps对话框事件回调
        /// </summary>
        /// <param name="eventCode">状态通知参数</param>
        /// <param name="pParam">指定状态通知参数代码之后联合体结构体</param>
        public delegate void GARNEMEX_GpsDialog_OnEvent(IntPtr dialog, int eventCode, IntPtr pParam);
        public GARNEMEX_GpsDialog_OnEvent gpsDialog_OnEvent;
        private OnGpsDialogEvent deleGpsDialogEvent;

        /// <summary>
        /// Like TspDialog_OnEvent, the event block is copied into a managed struct before the post.
        /// </summary>
        private void GpsDialog_OnEvent(IntPtr dialog, int eventCode, IntPtr pParam)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleGpsDialogEvent == null)
                    deleGpsDialogEvent = new OnGpsDialogEvent(procGpsDialogEvent);

                GARNEMEX_Event_Common para = (GARNEMEX_Event_Common)Marshal.PtrToStructure(pParam, typeof(GARNEMEX_Event_Common));
                m_globalParam.mainForm.BeginInvoke(deleGpsDialogEvent, dialog, eventCode, para);
            }
        }

        /// <summary>
        /// 对话框事件回调
        /// </summary>
        /// <param name="eventCode">状态通知参数</param>
        /// <param name="errorCode">指定状态通知参数代码错误码，0为成功</param>
        /// <param name="mediaDir">指定的是某种媒体（audio/video/tsp）的方向；4个bits位，每个bits代表一种媒体，其中audio/video媒体，采用最低两位；00代表不存在该媒体，01代表上行，10代表下行，11代表上下行。目前根据情况只取最低两位进行判断录像存不存视频、音频。</param>
        public delegate void GARNEMEX_Dialog_OnDialogEvent(IntPtr dialog, int eventCode, int errorCode, int mediaDir);
        public GARNEMEX_Dialog_OnDialogEvent dialog_OnDialogEvent;
        private GARNEMEX_Dialog_OnDialogEvent deleDialogEvent;

        /// <summary>
        /// The main form is notified even without a default session, with mediaDir converted
        /// through GARNEMEXMediaDir.Convert. The dialog manager is updated only once a default
        /// session exists.
        /// </summary>
        private void procDialogEvent(IntPtr dialog, int eventCode, int errorCode, int mediaDir)
        {
            if (m_globalParam != null && m_globalParam.mainForm != null)
            {
                m_globalParam.mainForm.OnAudioVideoDialogEvent(dialog, (spPlugInterrelate_Cmd.DialogEventType)eventCode, (spPlugInterrelate_Cmd.ResultValue)errorCode, spPlugInterrelate_Cmd.GARNEMEXMediaDir.Convert(mediaDir));
            }

            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // Event codes other than opened, closed and media-direction-updated are ignored.
            switch ((spPlugInterrelate_Cmd.DialogEventType)eventCode)
            {
                case spPlugInterrelate_Cmd.DialogEventType.DIALOG_EVENT_TYPE_OPENED:
                    // ResultValue.OK marks success; any other code is forwarded unchanged to
                    // onOpenDialogFailed.
                    if (errorCode == (int)spPlugInterrelate_Cmd.ResultValue.OK)
                    {
                        m_cuDialog.onOpenDialogOk(dialog);
                    }
                    else
                    {
                        m_cuDialog.onOpenDialogFailed(dialog, errorCode);
                    }
                    break;

                case spPlugInterrelate_Cmd.DialogEventType.DIALOG_EVENT_TYPE_CLOSED:
                    m_cuDialog.onCloseDialog(dialog);
                    break;

                case spPlugInterrelate_Cmd.DialogEventType.DIALOG_EVENT_TYPE_MEDIA_DIR_UPDATED:
                    // For this event, errorCode is passed through together with the new mediaDir
                    // bits.
                    m_cuDialog.onUpdateDialog(dialog, errorCode, mediaDir);
                    break;
            }
        }
        /// <summary>
        /// Receiver for audio/video dialog events. All four arguments are plain values, so they are
        /// posted as they are, packed in an object array.
        /// </summary>
        private void Dialog_OnDialogEvent(IntPtr dialog, int eventCode, int errorCode, int mediaDir)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleDialogEvent == null)
                    deleDialogEvent = new GARNEMEX_Dialog_OnDialogEvent(procDialogEvent);

                m_globalParam.mainForm.BeginInvoke(deleDialogEvent, new object[] { dialog, eventCode, errorCode, mediaDir });
            }
        }

        /// <summary>
        /// 渲染事件，只有在OnDialogEvent事件返回StartDialogReq_EventCode_INCOMING_DATA发送才会有请求此事件.
        /// </summary>
        /// <param name="mediaType">媒体类型</param>
        /// <param name="pts">展现时间戳</param>
        public delegate void GARNEMEX_Dialog_OnRenderEvent(IntPtr dialog, int mediaType, long pts);

        //
        // 录像事件回调
        // eventCode 事件代码
        // errorCode 错误码
        // fileName 录像文件名称
        // timeStamp 展现时间戳
        //
        private delegate void OnStorageEvent(IntPtr dialog, int eventCode, int errorCode, string fileName, long timeStamp);
        /// <summary>
        /// A non-OK errorCode first reports onStorageFailed with the file name. The switch below
        /// acts only on OK results, so a failed open or close leads to no further call.
        /// </summary>
        private void procStorageEvent(IntPtr dialog, int eventCode, int errorCode, string fileName, long timeStamp)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (errorCode != (int)spPlugInterrelate_Cmd.ResultValue.OK)
            {
                m_cuDialog.onStorageFailed(fileName);
            }

            switch ((spPlugInterrelate_Cmd.DialogStoreEventType)eventCode)
            {
                case spPlugInterrelate_Cmd.DialogStoreEventType.DIALOG_STORE_EVENT_TYPE_CLOSED:
                    if (errorCode == (int)spPlugInterrelate_Cmd.ResultValue.OK)
                    {
                        // Multiplying by 10 turns microseconds into 100-nanosecond ticks:
                        // 1,500,000 becomes 15,000,000 ticks, 1.5 seconds after the epoch on the
                        // next lines. That time is then shifted by the local standard-time offset.
                        long longStamp = timeStamp * 10;
                        // A tick count that pushes the DateTime out of its range throws, and the
                        // current local time is reported instead.
                        try
                        {
                            DateTime utcTime = new DateTime(1970, 1, 1, 0, 0, 0);
                            TimeSpan timeSpan = new TimeSpan(longStamp); //19个0下为100纳秒
                            utcTime = utcTime + timeSpan + TimeZoneInfo.Local.BaseUtcOffset;
                            m_cuDialog.onStorageClose(fileName, utcTime);
                        }
                        catch
                        {
                            m_cuDialog.onStorageClose(fileName, DateTime.Now);
                        }
                    }
                    break;
                case spPlugInterrelate_Cmd.DialogStoreEventType.DIALOG_STORE_EVENT_TYPE_OPENED:
                    if (errorCode == (int)spPlugInterrelate_Cmd.ResultValue.OK)
                    {

                        long statstamp = timeStamp * 10;
                        // A recording-open event for a handle the dialog manager does not track
                        // ends the call with no notification.
                        CuDialog.Dialog cuDialog = m_globalParam.garnemexDialog.getDialog(dialog);
                        if (cuDialog == null)
                        {
                            return;
                        }

                        try
                        {
                            DateTime starttime = new DateTime(1970, 1, 1, 0, 0, 0);
                            TimeSpan timeSpan = new TimeSpan(statstamp); //19个0下为100纳秒
                            starttime = starttime + timeSpan + TimeZoneInfo.Local.BaseUtcOffset;
                            m_cuDialog.onStorageOpen(cuDialog, fileName, starttime);
                        }
                        catch
                        {
                            m_cuDialog.onStorageOpen(cuDialog, fileName, DateTime.Now);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 录像事件回调
        /// </summary>
        /// <param name="dialog">Dialog的句柄</param>
        /// <param name="eventCode">事件代码</param>
        /// <param name="errorCode">错误码</param>
        /// <param name="fileName">录像文件名称</param>
        /// <param name="timeStamp">展现时间戳</param>
        public delegate void GARNEMEX_Dialog_OnStorageEvent(IntPtr dialog, int eventCode, int errorCode, IntPtr fileName, long timeStamp);
        public GARNEMEX_Dialog_OnStorageEvent dialog_OnStorageEvent;
        private OnStorageEvent deleStorageEvent;

        /// <summary>
        /// 录像名称特殊处理。回调时fileName里有多余的非法字符，
        /// 需在解析出真正的文件名后，给文件名末尾加个"\0"作为终结符。
        /// Dialog_OnStorageEvent对应回调函数
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct FileNameBytes
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] fileName;
        }

        /// <summary>
        /// Native recording callback. The name arrives as a fixed 256-byte block that is decoded as
        /// UTF-8 and cut after its first .mp4 or .mkv extension. An OK REQUIRE_NAME event is
        /// answered during this call by writing a new name back into the same block. Every other
        /// event is posted to procStorageEvent.
        /// </summary>
        private void Dialog_OnStorageEvent(IntPtr dialog, int eventCode, int errorCode, IntPtr fileNamePtr, long timeStamp)
        {
            FileNameBytes touwei = (FileNameBytes)Marshal.PtrToStructure(fileNamePtr, typeof(FileNameBytes));

            // .mkv is the default; a decoded name that contains .mp4 anywhere switches the
            // extension to .mp4.
            string sexname = ".mkv";
            string fileName = Encoding.UTF8.GetString(touwei.fileName);
            if (fileName.Contains(".mp4"))
            {
                sexname = ".mp4";
            }

            //找到真正的文件名（过滤掉多余的后缀）
            int last = fileName.IndexOf(sexname);
            // Keeps everything up to the end of the extension, so trailing bytes are dropped:
            // "rec/a.mkv" followed by filler bytes gives index 5 and a cut at 9. An extension at
            // index 0 or not found ends the call without posting anything.
            if (last > 0)
            {
                last = last + sexname.Length;
            }
            else
            {
                return;
            }

            fileName = fileName.Substring(0, last);
            // The appended terminator is carried into the rewritten bytes and into the posted
            // string.
            fileName += "\0";

            if ((int)spPlugInterrelate_Cmd.DialogStoreEventType.DIALOG_STORE_EVENT_TYPE_REQUIRE_NAME == eventCode && (int)spPlugInterrelate_Cmd.ResultValue.OK == errorCode)
            {
                CuDialog.Dialog cuDialog = m_globalParam.garnemexDialog.getDialog(dialog);
                if (cuDialog == null)
                {
                    return;
                }
                // Same microsecond-to-tick conversion as in procStorageEvent, but here without the
                // try/catch fallback.
                long statstamp = timeStamp * 10;
                DateTime starttime = new DateTime(1970, 1, 1, 0, 0, 0);
                TimeSpan timeSpan = new TimeSpan(statstamp); //19个0下为100纳秒
                starttime = starttime + timeSpan + TimeZoneInfo.Local.BaseUtcOffset;

                // Whichever of the last backslash or slash comes later splits the directory part
                // from the bare file name.
                int ifindex = fileName.LastIndexOf('\\');
                int iffindex = fileName.LastIndexOf('/');
                int index = ifindex > iffindex ? ifindex : iffindex;
                string frontfileName = fileName.Substring(0, index);
                string reallyfileName = fileName.Substring(index + 1);
                // Inserts a year-month-day folder, with month and day padded to two digits (month
                // 3 becomes 03), so dir\a.mkv turns into dir\YYYY-MM-DD\a.mkv for the recording's
                // start date.
                frontfileName = frontfileName + "\\" + starttime.Year.ToString() + "-" + starttime.Month.ToString().PadLeft(2, '0') + "-" + starttime.Day.ToString().PadLeft(2, '0');
                // If the folder cannot be created, the native block is left as it is and the call
                // returns.
                if (!Directory.Exists(frontfileName))
                {
                    try
                    {
                        Directory.CreateDirectory(frontfileName);
                    }
                    catch
                    {
                        return;
                    }
                }
                fileName = frontfileName + "\\" + reallyfileName;
                // Every occurrence of the extension gets "_" plus the name of the channel's parent
                // inserted before it, so a.mkv becomes a_Name.mkv.
                string identifier = "_" + cuDialog.channel.parent.Name + sexname;
                fileName = fileName.Replace(sexname, identifier);
                byte[] buf = Encoding.UTF8.GetBytes(fileName);
                if (buf.Length > 256)
                {
                    // A name that does not fit leaves the buffer as the native side supplied it.
                    return;
                }

                // Only buf.Length bytes are overwritten, including the trailing terminator; bytes
                // after it in the 256-byte block keep their previous values.
                Marshal.Copy(buf, 0, fileNamePtr, buf.Length);

                return;
            }

            // All other events decode and trim the original bytes again, with the same extension
            // rule and the same early return.
            fileName = Encoding.UTF8.GetString(touwei.fileName);
            last = fileName.IndexOf(sexname);
            if (last > 0)
            {
                last = last + sexname.Length;
            }
            else
            {
                return;
            }
            fileName = fileName.Substring(0, last);
            fileName += "\0";

            // Only the trimmed managed string is posted; the native block is not read after this
            // point.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleStorageEvent == null)
                    deleStorageEvent = new OnStorageEvent(procStorageEvent);

                m_globalParam.mainForm.BeginInvoke(deleStorageEvent, dialog, eventCode, errorCode, fileName, timeStamp);
            }
        }


    }

}
