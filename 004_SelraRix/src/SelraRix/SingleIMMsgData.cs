/*
 * Holds instant messages in managed form and converts them to and from the raw byte payload of
 * GARNEMEX_IM_Msg. IMMsgData works in two modes. In the single mode, one message sits in the
 * object's own fields: the (notification, message) constructor decodes it, or setData fills it,
 * and getMsg writes it back into a 512-byte payload through copyToByteArray. In the multi mode, an
 * array of messages is decoded into SingleIMMsgData entries of MsgList, in the array constructor
 * or later through Add_IMMsgDataList. Binary payloads are read and written by staging them in
 * unmanaged memory and marshaling the native struct layout. In both modes, setInfo first copies
 * the source and target addresses from the notification.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static SelraRix.BVSearchLogAdapt;

namespace SelraRix
{

    /// <summary>
    /// 多媒体消息结构体
    /// </summary>
    public class SingleIMMsgData
    {
        /// <summary>
        /// 位置消息的文字：纬度, 经度（度，6 位小数）
        /// </summary>
        public static string GpsText(GARNEMEX_PUCFG_GPSData gps)
        {
            // Dividing the raw values by 1e7 gives degrees, and F6 rounds to six places: iLatitude
            // 312345678 and iLongitude 1214737004 give "31.234568, 121.473700", with latitude
            // first.
            return string.Format("{0:F6}, {1:F6}", gps.iLatitude / 1e7, gps.iLongitude / 1e7);
        }

        /// <summary>
        /// 多媒体类型
        /// </summary>
        public GARNEMEX_IM_TYPE imMsgType;
        /// <summary>
        /// 文本消息
        /// </summary>
        public String TextMsg;
        /// <summary>
        /// 位置信息
        /// </summary>
        public GARNEMEX_PUCFG_GPSData stGpsData;
        /// <summary>
        /// 文件消息(图片、语音)
        /// </summary>
        public GARNEMEX_IM_File stFile;
        /// <summary>
        /// 从服务器端接收到的即时消息对象
        /// </summary>
        public GARNEMEX_IM_Msg imMsg;
        /// <summary>
        /// 音视频呼叫对象
        /// </summary>
        public GARNEMEX_IM_AV_Call stAVCall;
        /// <summary>
        /// 应用通知对象获取
        /// </summary>
        public GARNEMEX_IM_Notify m_stIMNotify;
        /// <summary>
        /// 控制命令对象
        /// </summary>
        public GARNEMEX_IM_IMCtrl m_stIMCtrl;

        /// <summary>
        /// Gives every field a starting value, with the type UNKNOWN and the text empty. An entry
        /// whose payload is never decoded then still holds empty structures, not nulls, in the
        /// fields a reader does not use.
        /// </summary>
        public SingleIMMsgData()
        {
            imMsgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_UNKNOWN;
            TextMsg = string.Empty;
            stGpsData = new GARNEMEX_PUCFG_GPSData();
            stFile = new GARNEMEX_IM_File();
            imMsg = new GARNEMEX_IM_Msg();
            stAVCall = new GARNEMEX_IM_AV_Call();
            m_stIMNotify = new GARNEMEX_IM_Notify();
            m_stIMCtrl = new GARNEMEX_IM_IMCtrl();
        }
    }
    /// <summary>
    /// 多媒体消息体
    /// </summary>
    public class IMMsgData
    {
        /// <summary>
        /// 多媒体消息体时间类型
        /// </summary>
        public enum IM_MSG_TIME_TYPE
        {
            /// <summary>
            /// 即时消息
            /// </summary>
            INSTANT,
            /// <summary>
            /// 离线消息
            /// </summary>
            OFFLINE,
            /// <summary>
            /// 历史消息
            /// </summary>
            HISTORY
        }

        #region SmartEye2

        /// <summary>
        /// 多媒体消息类型
        /// </summary>
        public GARNEMEX_IM_TYPE im_Type;
        /// <summary>
        /// 目标ID（GARNEMEX_IM_Msg) Single
        /// </summary>
        public String targetId;
        /// <summary>
        /// 源ID（GARNEMEX_IM_Msg) Single
        /// </summary>
        public String sourceId;
        /// <summary>
        /// 目标 注册索引(GARNEMEX_IM_Msg) Single
        /// </summary>
        public int iTargetIndex;
        /// <summary>
        /// 源 注册索引(GARNEMEX_IM_Msg) Single
        /// </summary>
        public int iSourceIndex;

        /// <summary>
        /// Wraps the public field userAccount with no extra logic, so a write through either one is
        /// seen by both. Nothing else in this class reads or sets the account.
        /// </summary>
        public String IMMsgUserAccount
        {
            get
            {
                return userAccount;
            }

            set
            {
                userAccount = value;
            }
        }

        public String userAccount;
        /// <summary>
        /// 文本消息
        /// </summary>
        public String textMsg;
        /// <summary>
        /// 位置信息
        /// </summary>
        public GARNEMEX_PUCFG_GPSData stGPSData;
        /// <summary>
        /// 文件消息(图片、语音)
        /// </summary>
        public GARNEMEX_IM_File stFile;
        /// <summary>
        /// 应用通知对象获取
        /// </summary>
        public GARNEMEX_IM_Notify m_stIMNotify;
        /// <summary>
        /// 控制命令对象
        /// </summary>
        public GARNEMEX_IM_IMCtrl m_stIMCtrl;

        /// <summary>
        /// Single-mode outgoing message: setData records the type here and getMsg fills its
        /// payload. No constructor assigns it, so getMsg serializes according to the type that the
        /// last setData call recorded.
        /// </summary>
        private GARNEMEX_IM_Msg IM_Msg;

        /// <summary>
        /// 消息队列，Multi
        /// </summary>
        public List<SingleIMMsgData> MsgList;

        /// <summary>
        /// Starts as INSTANT and each constructor sets INSTANT again; only the Msg_TimeType setter
        /// changes it to OFFLINE or HISTORY.
        /// </summary>
        private IM_MSG_TIME_TYPE msg_TimeType = IM_MSG_TIME_TYPE.INSTANT;
        public IM_MSG_TIME_TYPE Msg_TimeType
        {
            get { return msg_TimeType; }
            set { msg_TimeType = value; }
        }
        /// <summary>
        /// 初始化 Single
        /// </summary>
        /// <param name="content">通知消息</param>
        /// <param name="msg">多媒体消息</param>
        public IMMsgData(GARNEMEX_NotifyMsgContent content, GARNEMEX_IM_Msg msg)
        {
            // The addresses are copied before the type switch, so they are set even when a null
            // picture payload makes the constructor return early.
            setInfo(content);
            im_Type = msg.msgType;
            // This single-message path decodes only TEXT, FACE and PICTURE. Any other type keeps
            // just im_Type and the addresses, with textMsg left null and the payload fields unset.
            switch (msg.msgType)
            {
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT:
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE:
                    // 接收端不知道文本消息本身长度，接收到消息后将 '\0' 之后的内容去掉
                    textMsg = Encoding.UTF8.GetString(msg.stMsg);
                    // The cut happens only when a '\0' comes before the last character. Bytes
                    // "hi\0\0\0" decode to length 5, and index 2 is below 4, so 3 characters are
                    // removed, giving "hi". For "hi\0", index 2 equals Length - 1, so that single
                    // trailing '\0' stays in the text.
                    int lastSpaceIndex = textMsg.IndexOf('\0');
                    if (!(lastSpaceIndex < 0 || lastSpaceIndex >= textMsg.Length - 1))
                    {
                        textMsg = textMsg.Remove(lastSpaceIndex, textMsg.Length - lastSpaceIndex);
                    }
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE:
                    // A null payload returns at once, leaving stFile unset and msg_TimeType at its
                    // initial INSTANT.
                    if (msg.stMsg == null) return;
                    stFile = new GARNEMEX_IM_File();
                    // The payload is staged in unmanaged memory so PtrToStructure can read it with
                    // the native layout. stMsg must hold at least SizeOf(GARNEMEX_IM_File) bytes, or
                    // Copy throws.
                    IntPtr fileInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                    System.Runtime.InteropServices.Marshal.Copy(msg.stMsg, 0, fileInfo, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                    stFile = (GARNEMEX_IM_File)System.Runtime.InteropServices.Marshal.PtrToStructure(fileInfo, typeof(GARNEMEX_IM_File));
                    // Freeing here is possible because PtrToStructure has already copied the
                    // values into the managed stFile.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(fileInfo);
                    break;
                default:
                    break;
            }
            msg_TimeType = IM_MSG_TIME_TYPE.INSTANT;
            return;
        }


        /// <summary>
        /// 初始化 Multi
        /// </summary>
        /// <param name="content">通知消息（需要C#线程之间传递数据只能用常量，不能传递引用）</param>
        /// <param name="msgList">多媒体消息</param>
        public IMMsgData(GARNEMEX_NotifyMsgContent content, GARNEMEX_IM_Msg[] msgList)
        {
            // Multi mode: each element of msgList becomes one SingleIMMsgData entry, kept in array
            // order. msgList must not be null, since its Length is read without a check.
            setInfo(content);
            MsgList = new List<SingleIMMsgData>();
            MsgList.Clear();
            for (int i = 0; i < msgList.Length; i++)
            {
                SingleIMMsgData tempMsgData = new SingleIMMsgData();
                tempMsgData.imMsgType = msgList[i].msgType;
                // The raw message is kept in imMsg next to the decoded fields, so a list reader
                // can still reach the original type and payload.
                tempMsgData.imMsg = msgList[i];
                // Only the types handled by the switch set this flag. Entries of any other type,
                // VIDEO among them, are dropped from MsgList.
                bool addFlag = false;
                switch (tempMsgData.imMsgType)
                {
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE:
                        tempMsgData.TextMsg = Encoding.UTF8.GetString(msgList[i].stMsg);
                        // Same '\0' cut as in the single constructor: the text ends at the first
                        // '\0' unless that '\0' is the last character.
                        int lastSpaceIndex = tempMsgData.TextMsg.IndexOf('\0');
                        if (!(lastSpaceIndex < 0 || lastSpaceIndex >= tempMsgData.TextMsg.Length - 1))
                        {
                            tempMsgData.TextMsg = tempMsgData.TextMsg.Remove(lastSpaceIndex, tempMsgData.TextMsg.Length - lastSpaceIndex);
                        }
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FILE:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CONF_AUDIO:
                        // A null payload on any binary entry returns from the whole constructor,
                        // not just from this case. Entries already added stay in MsgList, later
                        // elements are never read, and the final time-type assignment is skipped.
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.stFile = new GARNEMEX_IM_File();
                        IntPtr fileInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                        // FILE, ACCESSORY, PICTURE, AUDIO and CONF_AUDIO payloads are all read as
                        // one GARNEMEX_IM_File, the same decoding the single constructor uses for
                        // PICTURE.
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, fileInfo, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                        tempMsgData.stFile = (GARNEMEX_IM_File)System.Runtime.InteropServices.Marshal.PtrToStructure(fileInfo, typeof(GARNEMEX_IM_File));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(fileInfo);
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.stGpsData = new GARNEMEX_PUCFG_GPSData();
                        IntPtr gpsInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GPSData)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, gpsInfo, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GPSData)));
                        tempMsgData.stGpsData = (GARNEMEX_PUCFG_GPSData)System.Runtime.InteropServices.Marshal.PtrToStructure(gpsInfo, typeof(GARNEMEX_PUCFG_GPSData));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(gpsInfo);
                        // GPS entries also get readable text from GpsText, so code that shows
                        // TextMsg can display a position like any text entry.
                        tempMsgData.TextMsg = SingleIMMsgData.GpsText(tempMsgData.stGpsData);
                        addFlag = true;
                        break;
                    // CALL_AUDIO, NOTIFY and CTRL each follow the same stage, read and free steps
                    // with their own struct, filling only the matching field of the entry.
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CALL_AUDIO:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.stAVCall = new GARNEMEX_IM_AV_Call();
                        IntPtr AVCall = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_AV_Call)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, AVCall, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_AV_Call)));
                        tempMsgData.stAVCall = (GARNEMEX_IM_AV_Call)System.Runtime.InteropServices.Marshal.PtrToStructure(AVCall, typeof(GARNEMEX_IM_AV_Call));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(AVCall);
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.m_stIMNotify = new GARNEMEX_IM_Notify();
                        IntPtr IMNotify = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_Notify)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, IMNotify, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_Notify)));
                        tempMsgData.m_stIMNotify = (GARNEMEX_IM_Notify)System.Runtime.InteropServices.Marshal.PtrToStructure(IMNotify, typeof(GARNEMEX_IM_Notify));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(IMNotify);
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.m_stIMCtrl = new GARNEMEX_IM_IMCtrl();
                        IntPtr IMCtrl = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_IMCtrl)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, IMCtrl, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_IMCtrl)));
                        tempMsgData.m_stIMCtrl = (GARNEMEX_IM_IMCtrl)System.Runtime.InteropServices.Marshal.PtrToStructure(IMCtrl, typeof(GARNEMEX_IM_IMCtrl));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(IMCtrl);
                        addFlag = true;
                        break;
                    default:
                        break;
                }
                //加入列表
                if (addFlag)
                    MsgList.Add(tempMsgData);
            }
            // Reached only when no entry returned early; the field already starts as INSTANT
            // either way.
            msg_TimeType = IM_MSG_TIME_TYPE.INSTANT;
        }

        /// <summary>
        /// Wraps one search result as a multi-mode FILE message from szSourceID to szTargetID,
        /// without any native payload.
        /// </summary>
        public IMMsgData(string szTargetID, string szSourceID, BVSearchLogAdapt.GARNEMEX_Search_FileInfo fileInfo)
        {
            targetId = szTargetID;
            sourceId = szSourceID;
            // -1 marks both registration indexes as unknown, as the search result supplies none.
            iTargetIndex = -1;
            iSourceIndex = -1;
            MsgList = new List<SingleIMMsgData>();
            MsgList.Clear();
            // The one entry is built by hand and put in MsgList, so readers find the file the same
            // way as in a decoded FILE message.
            SingleIMMsgData tempMsgData = new SingleIMMsgData();
            tempMsgData.imMsgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FILE;
            // imMsg is a new empty message, and the file fields come only from the path, the size
            // and the source ID; other GARNEMEX_IM_File fields keep their defaults.
            tempMsgData.imMsg = new GARNEMEX_IM_Msg();
            tempMsgData.stFile = new GARNEMEX_IM_File();
            tempMsgData.stFile.FilePath = fileInfo.filePath;
            tempMsgData.stFile.iFileSize = fileInfo.iFileSize;
            tempMsgData.stFile.ID = fileInfo.sourceID;
            MsgList.Add(tempMsgData);
            msg_TimeType = IM_MSG_TIME_TYPE.INSTANT;
        }
        /// <summary>
        /// 初始化 Multi / 无信息
        /// </summary>
        public IMMsgData()
        {
            // Empty multi-mode object with no addresses set; entries can be added afterwards
            // through Add_IMMsgDataList.
            MsgList = new List<SingleIMMsgData>();
            MsgList.Clear();
            msg_TimeType = IM_MSG_TIME_TYPE.INSTANT;
        }

        /// <summary>
        /// 修改Single
        /// </summary>
        /// <param name="e_IM_Type">多媒体消息类型</param>
        /// <param name="data">多媒体数据</param>
        public void setData(GARNEMEX_IM_TYPE e_IM_Type, object data)
        {
            // Fills the single-mode field for the given type. The next getMsg serializes that
            // field according to the type recorded at the end of this method.
            switch (e_IM_Type)
            {
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT:
                    // 'as' gives null for data that is not a string instead of throwing.
                    textMsg = data as String;
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE:
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO:
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_VIDEO:
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CONF_AUDIO:
                    // The cast must match the type: data of any other runtime type throws
                    // InvalidCastException here.
                    stFile = (GARNEMEX_IM_File)data;
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY:
                    m_stIMNotify = (GARNEMEX_IM_Notify)data;
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL:
                    m_stIMCtrl = (GARNEMEX_IM_IMCtrl)data;
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS:
                    stGPSData = (GARNEMEX_PUCFG_GPSData)data;
                    break;

                // FACE, FILE, CALL_AUDIO and any other type store nothing, yet the type is still
                // recorded below, so getMsg sends an all-zero payload for them.
                default: break;
            }
            // Recording the type lets copyToByteArray pick the matching field. Call setData before
            // getMsg, or getMsg uses whatever type was recorded before.
            IM_Msg.msgType = e_IM_Type;
        }
        /// <summary>
        /// 初始化设置 Single/Multi
        /// </summary>
        /// <param name="content">通知消息</param>
        private void setInfo(GARNEMEX_NotifyMsgContent content)
        {
            // Takes the IDs and registration indexes straight from the notification; the single
            // and multi constructors both call it first.
            targetId = content.szTargetID;
            sourceId = content.szSourceID;
            iTargetIndex = content.iTargetIndex;
            iSourceIndex = content.iSourceIndex;
        }
        /// <summary>
        /// 复制数据到字节数组 Single
        /// </summary>
        private void copyToByteArray()
        {
            // Writes the single-mode field selected by IM_Msg.msgType into IM_Msg.stMsg. It
            // expects getMsg to have just set stMsg to a zeroed 512-byte array.
            switch (IM_Msg.msgType)
            {
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT:
                    // No terminator is written. The zeros already in the new 512-byte buffer end
                    // the text. Text whose UTF-8 form is longer than 512 bytes is cut to the
                    // bytes that fit.
                    byte[] textBuffer = Encoding.UTF8.GetBytes(this.textMsg);
                    Array.Copy(textBuffer, IM_Msg.stMsg, Math.Min(textBuffer.Length, IM_Msg.stMsg.Length));
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE:
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO:
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_VIDEO:
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CONF_AUDIO:
                    int iFileSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File));
                    IntPtr filePtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                    // fDeleteOld is false because filePtr is fresh memory from AllocHGlobal that
                    // holds no earlier structure to release.
                    System.Runtime.InteropServices.Marshal.StructureToPtr(this.stFile, filePtr, false);
                    // Copies the struct's marshaled size into the start of the 512-byte buffer,
                    // and the rest stays zero. That size must fit in 512 bytes, or Marshal.Copy
                    // throws.
                    System.Runtime.InteropServices.Marshal.Copy(filePtr, IM_Msg.stMsg, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(filePtr);
                    break;
                // NOTIFY, CTRL and GPS repeat the same stage, copy and free steps with their own
                // struct and field.
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY:
                    int iMsgNotify = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_Notify));
                    IntPtr MsgNotifyPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_Notify)));
                    System.Runtime.InteropServices.Marshal.StructureToPtr(this.m_stIMNotify, MsgNotifyPtr, false);
                    System.Runtime.InteropServices.Marshal.Copy(MsgNotifyPtr, IM_Msg.stMsg, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_Notify)));
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(MsgNotifyPtr);
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL:
                    int iIMCtrlSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_IMCtrl));
                    IntPtr IMCtrlPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_IMCtrl)));
                    System.Runtime.InteropServices.Marshal.StructureToPtr(this.m_stIMCtrl, IMCtrlPtr, false);
                    System.Runtime.InteropServices.Marshal.Copy(IMCtrlPtr, IM_Msg.stMsg, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_IMCtrl)));
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(IMCtrlPtr);
                    break;
                case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS:
                    int iGPSSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GPSData));
                    IntPtr GPSDataPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GPSData)));
                    System.Runtime.InteropServices.Marshal.StructureToPtr(this.stGPSData, GPSDataPtr, false);
                    System.Runtime.InteropServices.Marshal.Copy(GPSDataPtr, IM_Msg.stMsg, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GPSData)));
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(GPSDataPtr);
                    break;
                // FACE, FILE and other types write nothing, so their payload stays all zeros.
                default:
                    break;
            }
        }
        /// <summary>
        /// 获取消息体 Single
        /// </summary>
        /// <returns>消息体</returns>
        public GARNEMEX_IM_Msg getMsg()
        {
            // A fresh 512-byte buffer on each call clears whatever an earlier getMsg wrote. It
            // also gives copyToByteArray the zero padding that ends short text.
            IM_Msg.stMsg = new byte[512];
            copyToByteArray();
            // Returns IM_Msg with the type from the last setData call and the newly filled
            // payload.
            return IM_Msg;
        }

        /// <summary>
        /// 添加信息列表 Multi
        /// </summary>
        /// <param name="msgList"></param>
        public void Add_IMMsgDataList(GARNEMEX_IM_Msg[] msgList)
        {
            // Null or empty input adds nothing and leaves MsgList untouched.
            if (msgList == null || msgList.Length == 0) return;
            // The list is created on demand, so this works even on an object whose constructor
            // never made it, such as the single-message one.
            if (MsgList == null)
                MsgList = new List<SingleIMMsgData>();
            // Decodes each element exactly as the multi constructor does and appends it to the
            // existing entries without clearing them. Addresses and time type are not changed.
            for (int i = 0; i < msgList.Length; i++)
            {
                SingleIMMsgData tempMsgData = new SingleIMMsgData();
                tempMsgData.imMsgType = msgList[i].msgType;
                tempMsgData.imMsg = msgList[i];
                bool addFlag = false;
                switch (tempMsgData.imMsgType)
                {
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE:
                        tempMsgData.TextMsg = Encoding.UTF8.GetString(msgList[i].stMsg);
                        int lastSpaceIndex = tempMsgData.TextMsg.IndexOf('\0');
                        if (!(lastSpaceIndex < 0 || lastSpaceIndex >= tempMsgData.TextMsg.Length - 1))
                        {
                            tempMsgData.TextMsg = tempMsgData.TextMsg.Remove(lastSpaceIndex, tempMsgData.TextMsg.Length - lastSpaceIndex);
                        }
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FILE:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CONF_AUDIO:
                        // A null payload ends the whole call, keeping the entries added so far and
                        // skipping the rest of msgList.
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.stFile = new GARNEMEX_IM_File();
                        IntPtr fileInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, fileInfo, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                        tempMsgData.stFile = (GARNEMEX_IM_File)System.Runtime.InteropServices.Marshal.PtrToStructure(fileInfo, typeof(GARNEMEX_IM_File));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(fileInfo);
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.stGpsData = new GARNEMEX_PUCFG_GPSData();
                        IntPtr gpsInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GPSData)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, gpsInfo, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GPSData)));
                        tempMsgData.stGpsData = (GARNEMEX_PUCFG_GPSData)System.Runtime.InteropServices.Marshal.PtrToStructure(gpsInfo, typeof(GARNEMEX_PUCFG_GPSData));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(gpsInfo);
                        tempMsgData.TextMsg = SingleIMMsgData.GpsText(tempMsgData.stGpsData);
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CALL_AUDIO:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.stAVCall = new GARNEMEX_IM_AV_Call();
                        IntPtr AVCall = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_AV_Call)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, AVCall, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_AV_Call)));
                        tempMsgData.stAVCall = (GARNEMEX_IM_AV_Call)System.Runtime.InteropServices.Marshal.PtrToStructure(AVCall, typeof(GARNEMEX_IM_AV_Call));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(AVCall);
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.m_stIMNotify = new GARNEMEX_IM_Notify();
                        IntPtr IMNotify = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_Notify)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, IMNotify, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_Notify)));
                        tempMsgData.m_stIMNotify = (GARNEMEX_IM_Notify)System.Runtime.InteropServices.Marshal.PtrToStructure(IMNotify, typeof(GARNEMEX_IM_Notify));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(IMNotify);
                        addFlag = true;
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL:
                        if (msgList[i].stMsg == null) return;
                        tempMsgData.m_stIMCtrl = new GARNEMEX_IM_IMCtrl();
                        IntPtr IMCtrl = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_IMCtrl)));
                        System.Runtime.InteropServices.Marshal.Copy(msgList[i].stMsg, 0, IMCtrl, System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_IM_IMCtrl)));
                        tempMsgData.m_stIMCtrl = (GARNEMEX_IM_IMCtrl)System.Runtime.InteropServices.Marshal.PtrToStructure(IMCtrl, typeof(GARNEMEX_IM_IMCtrl));
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(IMCtrl);
                        addFlag = true;
                        break;
                    default:
                        break;
                }
                //加入列表
                if (addFlag)
                    MsgList.Add(tempMsgData);
            }
        }

        #endregion

    }
}
