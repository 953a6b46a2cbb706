/*
 * Tracks the open media dialogs of one session layer as a list of DialogNode objects and routes
 * callbacks to them. Public calls such as OpenDialog, UpdateDialog and CloseDialog find a node by
 * session, device, channel, owner, direction, play control or native handle, then delegate to that
 * node. The three public delegate fields wrap the private callback handlers. Dialog and render
 * callbacks are queued onto the main form's UI thread with BeginInvoke, then matched to a node by
 * handle and forwarded. Storage callbacks rewrite a finished recording's file name in the caller's
 * buffer, and queue the other storage events to the UI thread.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace SelraRix
{
    public class DialogManager
    {
        public delegate void GARNEMEX_Dialog_OnDialogEventV2(IntPtr dialog, int eventCode, int errorCode, int mediaDir, IntPtr userData);
        public delegate void GARNEMEX_Dialog_OnStorageEventV2(IntPtr dialog, int eventCode, int errorCode, IntPtr fileName, Int64 timeStamp, IntPtr userData);
        public delegate void GARNEMEX_Dialog_afterRender(IntPtr dialog, int iMediaType, Int64 iTimeStamp);
        /// <summary>
        /// Lays out exactly 256 bytes with no padding, so PtrToStructure copies a fixed 256-byte
        /// file name block from the native pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct FileNameBytes
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] fileName;
        }
        private GlobalParam m_globalParam = null;
        /// <summary>
        /// Shared by every lookup below. Add, Remove and Clear take a lock on the list, but only
        /// FindDilaogWithHandle locks while it iterates.
        /// </summary>
        private List<DialogNode> m_dialogNodeList = null;
        /// <summary>
        /// Each public callback field gets one delegate instance in the constructor, and that
        /// instance stays referenced for the manager's lifetime.
        /// </summary>
        public GARNEMEX_Dialog_OnDialogEventV2 dialog_OnDialogEvent;
        /// <summary>
        /// Created lazily the first time a dialog event arrives, then reused as the BeginInvoke
        /// target.
        /// </summary>
        GARNEMEX_Dialog_OnDialogEventV2 deleDialogEvent;
        public GARNEMEX_Dialog_OnStorageEventV2 dialog_OnStorageEvent;
        private OnStorageEvent deleStorageEvent;
        public GARNEMEX_Dialog_afterRender dialog_AfterRender;
        private GARNEMEX_Dialog_afterRender deleAfterRender;
        public DialogManager(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_dialogNodeList = new List<DialogNode>();
            m_dialogNodeList.Clear();
            dialog_OnDialogEvent = new GARNEMEX_Dialog_OnDialogEventV2(Dialog_OnDialogEvent);
            dialog_OnStorageEvent = new GARNEMEX_Dialog_OnStorageEventV2(Dialog_OnStorageEvent);
            dialog_AfterRender = new GARNEMEX_Dialog_afterRender(Dialog_AfterRender);
        }

        public GlobalParam GetGlobalParam()
        {
            return m_globalParam;
        }

        /// <summary>
        /// Returns true only when a node matches by session, device, channel, owner and direction,
        /// and that node's GetBeginTrans reports true. A node that exists but has not begun yet
        /// gives false.
        /// </summary>
        public bool IsOpenDialog(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return false;
            }


            DialogNode dialogNode = null;


            // 根据DialogParam查看后在的Dialog中是否有满足条件的
            dialogNode = FindDialogNodeWithData(dialogParam);
            if (dialogNode != null)
            {
                if (dialogNode.GetBeginTrans()) // 窗口是否完全打开
                {

                    return true;
                }
            }

            return false;
        }

        public bool IsOpenDialog(DialogNode dialogNode)
        {
            if (dialogNode == null)
            {
                return false;
            }

            if (dialogNode.GetBeginTrans())
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 是否存在已知的DialogData
        /// </summary>
        public bool IsExistDialog(DialogParam dialogParam)
        {
            if (dialogParam == null) return false;
            return FindDialogNodeWithData(dialogParam) != null;
        }

        /// <summary>
        /// Rejects the request if another node already uses the same PlayControl, or if a node
        /// matching the same data already exists. Otherwise it creates a validated node, adds it to
        /// the list and returns the node's own OpenDialog result.
        /// </summary>
        public bool OpenDialog(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return false;
            }

            DialogNode dialogNode = null;
            // 根据dialogParam里的playcontrol查找是否有相应的dialog
            dialogNode = FindDialogNodeWithCtrl(dialogParam.PlayControl);
            if (dialogNode != null)
            {
                // 如果已经存在相同的playcontrol则return false
                return false;
            }


            // 根据dialogParam查找相应的dialogNode
            dialogNode = FindDialogNodeWithData(dialogParam);
            if (dialogNode != null)
            {
                return false;
            }


            // 不存在，则新建dialog
            dialogNode = CreateDialogNode(dialogParam);
            if (dialogNode == null)
            {
                return false;
            }

            // 打开dialog
            return dialogNode.OpenDialog();
        }

        /// <summary>
        /// Only updates an existing node found by the same data and direction rules as
        /// FindDialogNodeWithData; it never creates one.
        /// </summary>
        public bool UpdateDialog(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return false;
            }


            DialogNode dialogNode = null;

            // 如果DialogParam相同
            dialogNode = FindDialogNodeWithData(dialogParam);
            if (dialogNode == null)
            {
                return false;
            }


            return dialogNode.UpdateDialog(dialogParam);
        }


        public bool CloseDialog(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return false;
            }

            DialogNode dialogNode = null;

            dialogNode = FindDialogNodeWithData(dialogParam);
            if (dialogNode == null)
            {
                // 没找到相应的对话框
                return false;
            }


            return dialogNode.CloseDialog();
        }

        public bool CloseDialog(DialogNode dialogNode)
        {
            if (dialogNode == null)
            {
                return false;
            }


            return dialogNode.CloseDialog();
        }

        /// <summary>
        /// Sets ManuallyClose before closing, so the node can tell a close asked for through its
        /// play control from other closes.
        /// </summary>
        public bool CloseDialog(Control playCtrl)
        {
            if (playCtrl == null)
            {
                return false;
            }

            DialogNode dialogNode = null;

            dialogNode = FindDialogNodeWithCtrl(playCtrl);
            if (dialogNode == null)
            {
                // 没找到相应的对话框
                return false;
            }
            dialogNode.ManuallyClose = true;//标志手动关闭
            return dialogNode.CloseDialog();
        }


        public bool CloseDialog(IntPtr hDialog)
        {
            if (hDialog == IntPtr.Zero)
            {
                return false;
            }

            DialogNode dialogNode = null;
            dialogNode = FindDilaogWithHandle(hDialog);
            if (dialogNode == null)
            {
                return false;
            }

            return dialogNode.CloseDialog();
        }


        /// <summary>
        /// Fills both ref structures from the matching node; they are left untouched when the param
        /// is null or no node matches.
        /// </summary>
        public bool GetDialogInfo(DialogParam dialogParam, ref GARNEMEX_DialogParam bvDialogParam, ref GARNEMEX_DialogControlParam bvDialogCtrlParam)
        {
            if (dialogParam == null)
            {
                return false;
            }

            DialogNode dialogNode = null;
            dialogNode = FindDialogNodeWithData(dialogParam);
            if (dialogNode == null)
            {
                return false;
            }

            return dialogNode.GetDialogInfo(ref bvDialogParam, ref bvDialogCtrlParam);
        }


        /// <summary>
        /// Releases both retry timers and calls Clear on every node before emptying the list. After
        /// this, handle lookups from later callbacks find nothing and are ignored.
        /// </summary>
        public void OnServerDisconnect()
        {
            for (int i = 0; i < m_dialogNodeList.Count; i++)
            {
                var node = m_dialogNodeList[i];
                node.releaseRetryPuTimer();
                node.releaseRetryOpengDlgTimer();
                node.Clear();
            }

            lock (m_dialogNodeList) m_dialogNodeList.Clear();
        }

        public int IndexOfDialogNode(DialogNode dialogNode)
        {
            if (dialogNode == null)
            {
                return -1;
            }

            // List.IndexOf uses DialogNode's equality, and returns -1 when the node is absent.
            return m_dialogNodeList.IndexOf(dialogNode);
        }

        public int GetDialogCount()
        {
            return m_dialogNodeList.Count;
        }


        /// <summary>
        /// Returns null without adding anything unless a default session exists, SessionName and
        /// DeviceID are non-empty, and ChannelNo lies in 0 to 0x0101FF inclusive. For example,
        /// ChannelNo -1 or 0x010200 is rejected. A valid node is added under the list lock before
        /// it is returned.
        /// </summary>
        private DialogNode CreateDialogNode(DialogParam dialogParam)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || dialogParam == null)
            {
                return null;
            }

            if (dialogParam.SessionName.Length <= 0 ||
                dialogParam.DeviceID.Length <= 0 ||
                dialogParam.ChannelNo < 0 ||
                dialogParam.ChannelNo > 0x0101FF)
            {
                return null;
            }

            DialogNode dialogNode = new DialogNode(this, dialogParam);
            lock (m_dialogNodeList) m_dialogNodeList.Add(dialogNode);

            return dialogNode;
        }

        public void RemoveDialogNode(DialogNode dialogNode)
        {
            if (dialogNode == null)
            {
                return;
            }
            // The retry timers are released first, so none of them fires for a node that is no
            // longer in the list.
            dialogNode.releaseRetryPuTimer();
            dialogNode.releaseRetryOpengDlgTimer();
            lock (m_dialogNodeList) m_dialogNodeList.Remove(dialogNode);
        }

        /// <summary>
        /// Matches only on session, device and channel, and does not call the timer release methods
        /// that the DialogNode overload calls.
        /// </summary>
        public void RemoveDialogNode(DialogParam dialogParam)
        {
            DialogNode dialogNode = FindDialogNode(dialogParam);
            if (dialogNode != null)
            {
                lock (m_dialogNodeList) m_dialogNodeList.Remove(dialogNode);
            }
        }

        /// <summary>
        /// Session and device compare case-insensitively under the current culture, and the channel
        /// compares exactly. The first match in list order is returned, with owner and media
        /// direction ignored.
        /// </summary>
        public DialogNode FindDialogNodeByInfo(string SessionName, string deviceId, int channelNo)
        {
            DialogNode dialogNode = null;

            for (int i = 0; i < m_dialogNodeList.Count; i++)
            {
                var node = m_dialogNodeList[i];
                if (!node.GetSessionName().Equals(SessionName, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (node.GetDeviceID().Equals(deviceId, StringComparison.CurrentCultureIgnoreCase) &&
                    node.GetChannelNo() == channelNo)
                {
                    dialogNode = node;

                    break;
                }
            }

            return dialogNode;
        }

        /// <summary>
        /// Same match as FindDialogNodeByInfo, taking its keys from the param: the first node with
        /// equal session, device and channel, whatever its owner or direction.
        /// </summary>
        public DialogNode FindDialogNode(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return null;
            }

            DialogNode dialogNode = null;

            for (int i = 0; i < m_dialogNodeList.Count; i++)
            {
                var node = m_dialogNodeList[i];
                if (!node.GetSessionName().Equals(dialogParam.SessionName, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (node.GetDeviceID().Equals(dialogParam.DeviceID, StringComparison.CurrentCultureIgnoreCase) &&
                    node.GetChannelNo() == dialogParam.ChannelNo)
                {
                    dialogNode = node;

                    break;
                }
            }

            return dialogNode;
        }

        public DialogNode FindDialogNodeWithData(DialogParam dialogParam)
        {
            return FindDialogWithDataAndDir(dialogParam);
        }

        /// <summary>
        /// Collects every node with equal session, Name and DeviceID (channel is not compared). A
        /// node is included if its owner equals the param's owner, or else if bit value 4 is set in
        /// its MediaDirection: for example 12 &amp; 4 = 4 qualifies, while 10 &amp; 4 = 0 does not.
        /// Returns an empty list when nothing matches, and null only for a null param.
        /// </summary>
        public ArrayList FindDialogNodeWithOfflineUAData(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return null;
            }

            ArrayList array = new ArrayList();

            for (int i = 0; i < m_dialogNodeList.Count; i++)
            {
                var node = m_dialogNodeList[i];
                if (!node.GetSessionName().Equals(dialogParam.SessionName, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (!node.GetName().Equals(dialogParam.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (node.GetDeviceID().Equals(dialogParam.DeviceID, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (node.GetDialogParam().EquelDialogOwner(dialogParam.m_dialogOwner))
                    {
                        array.Add(node);
                    }
                    else
                    {
                        if ((node.GetDialogParam().MediaDirection & 4) == 4)
                        {
                            array.Add(node);
                        }
                    }

                }
            }

            return array;
        }

        /// <summary>
        /// Matches on session, Name and owner only, with no device or channel check, and returns
        /// every such node.
        /// </summary>
        public ArrayList FindDialogNodeWithOnlineUAData(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return null;
            }

            ArrayList array = new ArrayList();

            for (int i = 0; i < m_dialogNodeList.Count; i++)
            {
                var node = m_dialogNodeList[i];
                if (!node.GetSessionName().Equals(dialogParam.SessionName, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (!node.GetName().Equals(dialogParam.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (node.GetDialogParam().EquelDialogOwner(dialogParam.m_dialogOwner))
                {
                    array.Add(node);
                }
            }

            return array;
        }

        /// <summary>
        /// After session, device, channel and owner match, directions 2, 8 and 10 are treated as
        /// one interchangeable group: a node with 2 matches a param with 8 or 10. Any other value
        /// must be equal, so node 4 matches param 4 but not param 2. The first node in list order
        /// wins.
        /// </summary>
        private DialogNode FindDialogWithDataAndDir(DialogParam dialogParam)
        {
            if (dialogParam == null)
            {
                return null;
            }

            DialogNode dialogNode = null;

            for (int i = 0; i < m_dialogNodeList.Count; i++)
            {
                var node = m_dialogNodeList[i];
                if (!node.GetSessionName().Equals(dialogParam.SessionName, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                if (node.GetDeviceID().Equals(dialogParam.DeviceID, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (node.GetChannelNo() == dialogParam.ChannelNo)
                    {
                        if (node.GetDialogParam().EquelDialogOwner(dialogParam.m_dialogOwner))
                        {
                            // Both the node's and the param's direction must fall in the group for
                            // this branch to match; otherwise the exact-equality test below
                            // decides.
                            if (node.GetDialogParam().MediaDirection == 10 ||
                             node.GetDialogParam().MediaDirection == 2 ||
                             node.GetDialogParam().MediaDirection == 8)
                            {
                                if (dialogParam.MediaDirection == 10 ||
                                    dialogParam.MediaDirection == 2 ||
                                    dialogParam.MediaDirection == 8)
                                {
                                    dialogNode = node;
                                    break;
                                }
                            }

                            if (node.GetDialogParam().MediaDirection == dialogParam.MediaDirection)
                            {
                                dialogNode = node;
                                break;
                            }
                        }
                    }
                }
            }

            return dialogNode;
        }

        public DialogNode FindDialogNodeWithCtrl(Control playCtrl)
        {
            if (playCtrl == null)
            {
                return null;
            }

            DialogNode dialogNode = null;

            for (int i = 0; i < m_dialogNodeList.Count; i++)
            {
                var node = m_dialogNodeList[i];
                // Compares by reference, so only the very same Control instance matches.
                if (node.GetDialogParam().PlayControl == playCtrl)
                {
                    dialogNode = node;
                    break;
                }
            }

            return dialogNode;
        }

        /// <summary>
        /// The only lookup that holds the list lock while scanning; it is the one the callback
        /// handlers below use.
        /// </summary>
        public DialogNode FindDilaogWithHandle(IntPtr hDialog)
        {
            DialogNode dialogNode = null;

            lock (m_dialogNodeList)
            {
                for (int i = 0; i < m_dialogNodeList.Count; i++)
                {
                    var node = m_dialogNodeList[i];
                    if (node.DialogHandle == hDialog)
                    {
                        dialogNode = node;
                        break;
                    }
                }
            }

            return dialogNode;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. It is ignored when the default session is
        /// gone or no node owns the handle. Event code 1 calls the open-succeeded or open-failed
        /// handler depending on whether errorCode is zero. Code 3 calls close and code 2 calls
        /// update. Every other code is dropped.
        /// </summary>
        private void procDialogEvent(IntPtr dialog, int eventCode, int errorCode, int mediaDir, IntPtr userData)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            DialogNode dialogNode = null;


            dialogNode = FindDilaogWithHandle(dialog);
            if (dialogNode == null)
            {
                return;
            }

            switch (eventCode)
            {
                case 1:

                    if (errorCode == 0)
                    {
                        dialogNode.OnOpenDialogOK(dialog);
                    }
                    else
                    {

                        dialogNode.OnOpenDialogFailed(dialog, errorCode);
                    }
                    break;

                case 3:
                    dialogNode.OnCloseDialog(dialog);
                    break;

                case 2:
                    dialogNode.OnUpdateDialog(dialog, errorCode, mediaDir);
                    break;
            }
        }



        /// <summary>
        /// Never touches nodes on the calling thread, but queues procDialogEvent on the main form's
        /// thread. If the form is null or its handle is not yet created, the event is silently
        /// lost.
        /// </summary>
        private void Dialog_OnDialogEvent(IntPtr dialog, int eventCode, int errorCode, int mediaDir, IntPtr userData)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleDialogEvent == null)
                {
                    deleDialogEvent = new GARNEMEX_Dialog_OnDialogEventV2(procDialogEvent);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleDialogEvent, dialog, eventCode, errorCode, mediaDir, userData);
            }
        }

        private delegate void OnStorageEvent(IntPtr dialog, int eventCode, int errorCode, String szFileName, Int64 timeStamp);

        /// <summary>
        /// Decodes all 256 bytes as UTF-8, then cuts the name right after the first ".mkv" so that
        /// the terminator and trailing bytes are dropped, and appends "\0". A buffer without
        /// ".mkv", or one where ".mkv" is at index 0, ends handling here.
        /// </summary>
        private void Dialog_OnStorageEvent(IntPtr dialog, int eventCode, int errorCode, IntPtr fileNamePtr, Int64 timeStamp, IntPtr userData)
        {
            FileNameBytes fileNameBytes = (FileNameBytes)Marshal.PtrToStructure(fileNamePtr, typeof(FileNameBytes));
            string FileName = Encoding.UTF8.GetString(fileNameBytes.fileName);
            int nEndPos = FileName.IndexOf(".mkv");
            if (nEndPos > 0)
            {
                nEndPos += ".mkv".Length;
            }
            else
            {
                return;
            }
            string szFileName = FileName.Substring(0, nEndPos);
            szFileName += "\0";

            // A successful event code 4 is handled right here on the calling thread, and only
            // rewrites the native buffer; it is not forwarded to the UI thread.
            if (eventCode == 4 &&
                errorCode == 0)//录像结束成功
            {
                DialogNode dialogNode = FindDilaogWithHandle(dialog);
                if (dialogNode == null || !dialogNode.GetBeginTrans())
                {
                    return;
                }

                // Multiplying by 10 converts the timestamp into 100-nanosecond ticks, i.e. it is
                // read as microseconds since 1970-01-01. For example, 1,000,000 becomes 10,000,000
                // ticks, which is one second. The local base UTC offset is then added without any
                // daylight saving adjustment.
                long ticks = timeStamp * 10L;
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
                TimeSpan toNow = new TimeSpan(ticks);
                dt += toNow + TimeZoneInfo.Local.BaseUtcOffset; //本地化的时间

                // Takes whichever separator, backslash or slash, appears last, so mixed-separator
                // paths split at the final directory.
                int nStart1 = szFileName.LastIndexOf('\\');
                int nStart2 = szFileName.LastIndexOf('/');
                int nStart = nStart1 > nStart2 ? nStart1 : nStart2;

                string dir = szFileName.Substring(0, nStart);
                string fileName = szFileName.Substring(nStart + 1);

                // Appends a yyyy-MM-dd subfolder built from the converted time, with month and day
                // zero-padded to two digits.
                dir += "\\" + dt.Year.ToString() + "-" + dt.Month.ToString().PadLeft(2, '0') + "-" + dt.Day.ToString().PadLeft(2, '0');

                // If the dated folder cannot be created, the buffer is left unchanged and the
                // original name stands.
                if (!Directory.Exists(dir))
                {//年月日这个文件夹不存在就创建
                    try
                    {
                        Directory.CreateDirectory(dir);
                    }
                    catch
                    {
                        return;
                    }
                }

                szFileName = dir + "\\" + fileName;

                // Replace changes every ".mkv" in the full path, not only the extension. For
                // example, "a.mkv\0" with Name "cam" becomes "a_cam.mkv\0", and the kept "\0" ends
                // the rewritten string in the buffer.
                string suffix = "_" + dialogNode.GetDialogParam().Name + ".mkv";

                szFileName = szFileName.Replace(".mkv", suffix);

                byte[] strPathBytes = Encoding.UTF8.GetBytes(szFileName);
                // The rewritten UTF-8 bytes, including the terminator, must fit in the 256-byte
                // block; a longer path leaves the native name unchanged.
                if (strPathBytes.Length > fileNameBytes.fileName.Length)
                {
                    return;
                }
                Marshal.Copy(strPathBytes, 0, fileNamePtr, strPathBytes.Length);
                return;
            }

            // The buffer has not been modified on this path, so this produces the same trimmed,
            // terminated name as the first decode.
            FileName = Encoding.UTF8.GetString(fileNameBytes.fileName);
            nEndPos = FileName.IndexOf(".mkv");
            if (nEndPos > 0)
            {
                nEndPos += ".mkv".Length;
            }
            else
            {
                return;
            }

            szFileName = FileName.Substring(0, nEndPos);
            szFileName += "\0";
            // Other storage events, including code 4 with a nonzero error, are passed on as a
            // managed string and handled later on the UI thread.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleStorageEvent == null)
                {
                    deleStorageEvent = new OnStorageEvent(procStorageEvnet);
                }

                m_globalParam.mainForm.BeginInvoke(this.deleStorageEvent, dialog, eventCode, errorCode, szFileName, timeStamp);
            }
        }

        /// <summary>
        /// Drops the event for a zero handle, a missing default session, an unknown handle or a
        /// node whose GetBeginTrans is false. This is the same gate the successful code 4 path
        /// applies synchronously.
        /// </summary>
        private void procStorageEvnet(IntPtr dialog, int eventCode, int errorCode, String szFileName, Int64 timeStamp)
        {
            if (dialog == IntPtr.Zero)
            {
                return;
            }
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            DialogNode dialogNode = null;

            dialogNode = FindDilaogWithHandle(dialog);
            if (dialogNode == null || !dialogNode.GetBeginTrans())
            {
                return;
            }

            dialogNode.OnStorageEvent(dialog, eventCode, errorCode, szFileName, timeStamp);
        }

        /// <summary>
        /// Render notifications follow the same pattern: queued to the form's thread, and dropped
        /// while the form or its handle is unavailable.
        /// </summary>
        private void Dialog_AfterRender(IntPtr dialog, int iMediaDir, Int64 iTimeStamp)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleAfterRender == null)
                {
                    deleAfterRender = new GARNEMEX_Dialog_afterRender(procDialogAfterRender);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleAfterRender, dialog, iMediaDir, iTimeStamp);
            }
        }

        /// <summary>
        /// Forwards to the node owning the handle once the default session still exists; unknown
        /// handles are ignored.
        /// </summary>
        private void procDialogAfterRender(IntPtr dialog, int iMediaDir, long iTimeStamp)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            DialogNode dialogNode = null;


            dialogNode = FindDilaogWithHandle(dialog);
            if (dialogNode == null)
            {
                return;
            }

            dialogNode.OnAfterRender(dialog, iMediaDir, iTimeStamp);
        }
    }
}
