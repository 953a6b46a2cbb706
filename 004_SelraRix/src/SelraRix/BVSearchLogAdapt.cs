/*
 * Declares the interop structs, a flag enum and a native entry point for searching device logs and
 * recorded files, plus helpers that turn raw results into display text. Filter structs are filled
 * through string properties that encode text into fixed byte arrays via BVSDKAdapter, then handed
 * by pointer to ManagedLayer_SearchLog. Result structs share the same packed layout and expose
 * their text read-only. Epoch-second fields become local time strings, second counts become "DD
 * HH:MM:SSs" through createTime, and media-direction bit sets become localized comma-joined names
 * through CetifyMediaDir and OneMediaDir. Every struct uses sequential layout with Pack = 1, so
 * field order and array sizes fix the byte offsets.
 */
using spPlugInterrelate_Cmd;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SelraRix
{
    /// <summary>
    /// Acts only as a container for nested types and static helpers; it holds no instance state.
    /// </summary>
    public class BVSearchLogAdapt
    {
        /// <summary>
        /// 文件条件过滤
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_Search_FileFilter
        {
            /// <summary>
            /// With Pack = 1 no padding is inserted, so offsets are plain sums: the eight 4-byte
            /// fields fill bytes 0 to 31 and iTimeBegin starts at byte 32.
            /// </summary>
            public int iChannelIndex;//通道索引
            public uint iFileSizeMin;//最小文件大小,单位字节
            public uint iFileSizeMax;//最大文件大小,单位字节
            public int iRecordType;//GARNEMEX_RECORD_TYPE
            /// <summary>
            /// Type flags are bit values from GARNEMEX_STORAGE_FILE_TYPE, and several can be combined
            /// in this one field.
            /// </summary>
            public int iFileType;//GARNEMEX_STORAGE_FILE_TYPE,注意这些值是以“与”的方式组合在一起，可以用同一个变量传值
            /// <summary>
            /// These three fields have no accessor but still take 4 bytes each; removing or
            /// reordering them would shift every later field out of line with the marshalled
            /// layout.
            /// </summary>
            private int iReserve1;
            private int iReserve2;
            private int iTimeCondition;//时间查询条件,GARNEMEX_TIME_CONDITION

            public long iTimeBegin;//起始时间，精确到秒，为UTC时间
            public long iTimeEnd;//结束时间，精确到秒，为UTC时间

            /// <summary>
            /// Each SizeConst in this struct must equal the length its setter passes to
            /// String2Utf8Byte (32, 256, 64, 64, 32), or the property and the marshalled buffer
            /// disagree.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szPUID;//只能搜PU上记录的文件

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            private byte[] szFileName;//文件名

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szDesc1;//文件描述1
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szDesc2;//文件描述2

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szUserID;//登录用户ID

            /// <summary>
            /// Each text property decodes its byte array through BVSDKAdapter on read and
            /// re-encodes the string into the array, with that field's fixed length, on write.
            /// </summary>
            public string puID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szPUID); }
                // Setting the PU ID also blanks both description buffers through initDesc, so puID
                // must be assigned before desc1 and desc2; setting it afterwards wipes them.
                set { BVSDKAdapter.String2Utf8Byte(value, ref szPUID, 32); initDesc(); }
            }
            public string fileName
            {
                get { return BVSDKAdapter.GetUtf8Byte(szFileName); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szFileName, 256); }
            }

            public string userID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szUserID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szUserID, 32); }
            }
            public string desc1
            {
                get { return BVSDKAdapter.GetUtf8Byte(szDesc1); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szDesc1, 64); }
            }
            public string desc2
            {
                get { return BVSDKAdapter.GetUtf8Byte(szDesc2); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szDesc2, 64); }
            }

            /// <summary>
            /// Writes an empty string into both 64-byte description buffers; within this struct
            /// only the puID setter calls it.
            /// </summary>
            private void initDesc()
            {
                BVSDKAdapter.String2Utf8Byte("", ref szDesc1, 64);
                BVSDKAdapter.String2Utf8Byte("", ref szDesc2, 64);
            }
        }
        /// <summary>
        /// 文件信息
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_Search_FileInfo
        {
            /// <summary>
            /// The four 4-byte fields take bytes 0 to 15, so the three long times sit at 16, 24 and
            /// 32 and szFilePath starts at byte 40.
            /// </summary>
            public int iRecordType;//GARNEMEX_RECORD_TYPE
            public int iFileType;//视音频集合，参考：GARNEMEX_STORAGE_FILE_TYPE
            public uint iFileSize;
            public int iRecordID;
            public long iTimeBegin;
            public long iTimeEnd;
            public long iTimeRecord;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            private byte[] szFilePath;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szDesc1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szDesc2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szSourceID;  //登录的PU或手持机端用户名

            public string filePath
            {
                get
                {
                    string path = BVSDKAdapter.GetUtf8Byte(szFilePath);
                    // The EndsWith check is case-sensitive, so only paths ending in lower-case
                    // ".gps" have doubled separators collapsed; every other path is returned
                    // exactly as decoded.
                    if (path.EndsWith(".gps"))
                    {
                        // Replace works in one left-to-right pass, so "dir//f.gps" becomes
                        // "dir/f.gps" but a run of three slashes leaves two; the Contains guard
                        // only skips the Replace calls when nothing needs collapsing.
                        if (path.Contains("\\\\") || path.Contains("//"))
                        {
                            path = path.Replace("\\\\", "\\").Replace("//", "/");
                        }
                    }
                    return path;
                }
                // The setter stores the path as given; the collapsing happens only on read.
                set { BVSDKAdapter.String2Utf8Byte(value, ref szFilePath, 256); }
            }

            public string desc1
            {
                get { return BVSDKAdapter.GetUtf8Byte(szDesc1); }
            }
            public string desc2
            {
                get { return BVSDKAdapter.GetUtf8Byte(szDesc2); }
            }
            public string sourceID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szSourceID); }
            }
        }
        /// <summary>
        /// Every value except ALL = 0 is a single bit, so types combine with OR in iFileType, e.g.
        /// RECORD | GPS = 1 | 4 = 5; FIRMWARE is bit 8, leaving 32 to 128 unused.
        /// </summary>
        public enum GARNEMEX_STORAGE_FILE_TYPE
        {
            GARNEMEX_STORAGE_FILE_TYPE_ALL = 0,
            GARNEMEX_STORAGE_FILE_TYPE_RECORD = 1,
            GARNEMEX_STORAGE_FILE_TYPE_CAPTURE = 2,
            GARNEMEX_STORAGE_FILE_TYPE_GPS = 4,
            GARNEMEX_STORAGE_FILE_TYPE_AUDIO = 8,
            GARNEMEX_STORAGE_FILE_TYPE_LOG = 16,
            GARNEMEX_STORAGE_FILE_TYPE_FIRMWARE = 256,
        }
        /// <summary>
        /// Takes three raw pointers with Cdecl convention, so any struct above passed as require
        /// must first be marshalled into unmanaged memory by the caller; the native int result is
        /// returned unchanged.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_SearchLog(IntPtr handle, IntPtr session, IntPtr require);

        #region CU登陆记录
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_Search_CULoginLog
        {

            /// <summary>
            /// With Pack = 1 the three arrays take 32 + 64 + 32 = 128 bytes and the four ints 16
            /// more, so iOnlineTime starts at byte 144 and iOfflineTime at 152.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szCUID; //登录的CU的ID

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szUserName; //登录CU的用户

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szIP; //登录CU的IP

            public int iPort; //登录CU的远程端口
            public int iApplierId; //登录客户端的ID，参考BVCU_AppType
            public int iDuration;	//登录时长，秒

            public int iTotalDuration;	//累计时长，秒

            public long iOnlineTime;	//登录时间,UTC时间
            public long iOfflineTime;	//离线时间,UTC时间
            /// <summary>
            /// Both duration properties render raw second counts through createTime, e.g. 3661
            /// gives "00 01:01:01s".
            /// </summary>
            public string duration
            {
                get
                {
                    return BVSearchLogAdapt.createTime(iDuration);
                }
            }
            public string totalDuration
            {
                get
                {
                    return BVSearchLogAdapt.createTime(iTotalDuration);
                }
            }
            public string onlineTime
            {
                get
                {
                    // The epoch value has Unspecified kind, which ToLocalTime treats as UTC, so
                    // the stored UTC seconds come out in the machine's local zone; seconds are
                    // scaled by 1000 for AddMilliseconds, and ToString uses the current culture's
                    // format.
                    DateTime time = new DateTime(1970, 1, 1);
                    time = time.AddMilliseconds((long)iOnlineTime * 1000);
                    time = time.ToLocalTime();
                    return time.ToString();
                }
            }
            public string offlineTime
            {
                get
                {
                    DateTime time = new DateTime(1970, 1, 1);
                    time = time.AddMilliseconds((long)iOfflineTime * 1000);
                    time = time.ToLocalTime();
                    return time.ToString();
                }
            }
            public string iP
            {
                get { return BVSDKAdapter.GetUtf8Byte(szIP); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szIP, 32); }
            }
            public string userName
            {
                get { return BVSDKAdapter.GetUtf8Byte(szUserName); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szUserName, 64); }
            }
            public string cuID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szCUID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szCUID, 32); }
            }
        }
        #endregion

        #region  PU登录记录
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_Search_PULoginLog
        {
            /// <summary>
            /// Same tail as the CU record but with no user name: two 32-byte arrays and four ints
            /// put iOnlineTime at byte 80.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szPUID; //登录PU的ID

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szIP; //登录PU的IP

            public int iPort; //登录PU的远程端口
            public int iApplierId; //登录客户端的ID，参考BVCU_AppType
            public int iDuration; //登录时长，秒
            public int iTotalDuration; //累计时长，秒
            public long iOnlineTime; //登录时间，UTC时间，精确到秒
            public long iOfflineTime; //离线时间，UTC时间，精确到秒
            /// <summary>
            /// DTOnlineTime and DTOfflineTime return the converted local DateTime, while onlineTime
            /// and offlineTime return the same conversion as culture-formatted text; each pair
            /// reads one field.
            /// </summary>
            public DateTime DTOnlineTime
            {
                get
                {
                    DateTime time = new DateTime(1970, 1, 1);
                    time = time.AddMilliseconds((long)iOnlineTime * 1000);
                    time = time.ToLocalTime();
                    return time;
                }
            }
            public string onlineTime
            {
                get
                {
                    DateTime time = new DateTime(1970, 1, 1);
                    time = time.AddMilliseconds((long)iOnlineTime * 1000);
                    time = time.ToLocalTime();
                    return time.ToString();
                }
            }
            public string duration
            {
                get { return BVSearchLogAdapt.createTime(iDuration); }
            }
            public string totalDuration
            {
                get { return BVSearchLogAdapt.createTime(iTotalDuration); }
            }
            public DateTime DTOfflineTime
            {
                get
                {
                    DateTime time = new DateTime(1970, 1, 1);
                    time = time.AddMilliseconds((long)iOfflineTime * 1000);
                    time = time.ToLocalTime();
                    return time;
                }
            }
            public string offlineTime
            {
                get
                {
                    DateTime time = new DateTime(1970, 1, 1);
                    time = time.AddMilliseconds((long)iOfflineTime * 1000);
                    time = time.ToLocalTime();
                    return time.ToString();
                }
            }
            public string IP
            {
                get { return BVSDKAdapter.GetUtf8Byte(szIP); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szIP, 32); }
            }
            public string puID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szPUID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szPUID, 32); }
            }
        }
        #endregion

        #region  操作记录
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_Search_OperateLog
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szSourceID; //操作者ID，如PU设备ID，CU用户账号等

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szUserName; //操作者用户名
                                       //资源类型，参考BVCU_MethodID，最高16bit为资源类型
                                       //规定资源类型0:保留(PU设备)，1:设备类型(PU设备)，2:用户类型(CU用户)，

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szTargetID; //操作的目标资源ID
            /// <summary>
            /// method below looks up the whole int, including the resource-type bits, not just the
            /// low half.
            /// </summary>
            public int iMethod; //操作方法，参考BVCU_MethodID，最高16bit为资源类型
            public int iSubMethod; //子操作方法，具体参考每个方法所支持的子操作方法
            public int iApplierId; //操作者类型，参考BVCU_AppType
            public int iTargetIndex; //操作目标资源索引，其中PU只有0有效，GPS：0xFFFF0000开始，序列端口：0xFFFF1000开始
            public long iOperateTime; //操作时间，精确到秒，UTC时间
            /// <summary>
            /// u sits at byte 152, after the 128 bytes of arrays, four ints and iOperateTime at
            /// 144; it is written only through iResult and read only by result.
            /// </summary>
            private long u;
            public long iResult //操作结果，为float类型
            {
                set
                {
                    try
                    {
                        u = value;
                    }
                    catch
                    {
                        u = 0;
                    }
                }
            }
            /// <summary>
            /// Properties such as iResult take no space in the layout, so szDescription follows u
            /// directly at byte 160.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            private byte[] szDescription; //操作描述

            public string targetIndex
            {
                get
                {
                    // Ranges are tested in order: 0 to 65535 gives "Channel" plus the number;
                    // 65536 to 65791 gives "GPS" plus the full raw value, e.g. 65540 becomes
                    // "GPS65540"; 65792 to 66047 gives "SerialPort" the same way; negatives and
                    // larger values fall to the localized none text.
                    string targetIndex = iTargetIndex.ToString();
                    if (iTargetIndex >= 0 && iTargetIndex <= 65535)
                    {
                        return "Channel" + targetIndex;
                    }
                    else if (iTargetIndex >= 0x00010000 && iTargetIndex <= 0x000100FF)
                    {
                        return "GPS" + targetIndex;
                    }
                    else if (iTargetIndex >= 0x00010100 && iTargetIndex <= 0x000101FF)
                    {
                        return "SerialPort" + targetIndex;
                    }
                    return MultiLanguage.ConvertString("ShowLogQurryResult", "None", "none");

                }
                // The setter expects a plain decimal number; int.Parse throws on anything else,
                // including the prefixed text the getter returns.
                set { iTargetIndex = int.Parse(value); }
            }
            public string method
            {
                get
                {
                    // Enum.GetName returns null when iMethod is not a defined GARNEMEXCmdMainMthod
                    // value. The "GARNEMEX_" prefix is stripped so the name can serve as a translation
                    // key.
                    string msg = System.Enum.GetName(typeof(GARNEMEXCmdMainMthod), iMethod);
                    if (msg == null)
                    {
                        // A method code with no matching GARNEMEXCmdMainMthod member gets a
                        // localized placeholder instead of a name.
                        return MultiLanguage.ConvertString("String", "METHOD_UNKNOWN", "METHOD_UNKNOWN");
                    }
                    string str = msg.ToString().Replace("GARNEMEX_", "");
                    str = MultiLanguage.ConvertString("String", str, str);
                    return str;
                }
            }

            public string subMethod
            {
                get
                {
                    // Sub-method text comes from BVSDKAdapter with the media kind passed as
                    // UNKOWN.
                    return BVSDKAdapter.ConvertSubMethodToString(iSubMethod, BVSDKAdapter.EDifVideoAudio.UNKOWN);
                }
            }
            public string result
            {
                get
                {
                    // Only the low 32 bits of u are kept; Enum.GetName returns null for a value
                    // ResultValue does not define, the ToString on it then throws, and the catch
                    // falls back to the decimal text; either form then goes through
                    // ConvertDynamicString.
                    int tmpResult = (int)u;
                    string strResult;
                    try
                    {
                        strResult = System.Enum.GetName(typeof(ResultValue), tmpResult).ToString().Replace("GARNEMEX_", "");
                    }
                    catch (Exception)
                    {
                        strResult = tmpResult.ToString();
                    }
                    strResult = MultiLanguage.ConvertDynamicString(strResult);
                    return strResult;
                }
            }
            /// <summary>
            /// Write-only route to iOperateTime; operateTime reads the same field.
            /// </summary>
            public long OperateTime
            {
                set
                {
                    try
                    {
                        iOperateTime = value;
                    }
                    catch (Exception)
                    {
                        iOperateTime = 0;
                    }
                }
            }
            public string operateTime
            {
                get
                {
                    // Same epoch conversion as the login records: UTC seconds shown as local,
                    // culture-formatted text.
                    DateTime time = new DateTime(1970, 1, 1);

                    time = time.AddMilliseconds((long)iOperateTime * 1000);
                    time = time.ToLocalTime();
                    return time.ToString();
                }
            }
            public string sourseID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szSourceID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szSourceID, 32); }
            }
            public string userName
            {
                get { return BVSDKAdapter.GetUtf8Byte(szUserName); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szUserName, 64); }
            }
            public string targetID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szTargetID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szTargetID, 32); }
            }
            public string description
            {
                get { return BVSDKAdapter.GetUtf8Byte(szDescription); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szDescription, 128); }
            }
        }
        #endregion

        #region 点播录像记录
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_Search_DialogLog
        {
            /// <summary>
            /// 点播媒体的PU设备ID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szPUID;
            /// <summary>
            /// 操作者ID，PU就是推流的设备ID,CU就是登录者账号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] szSourceID;
            /// <summary>
            /// 操作者名称，PU和CU的名称
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szUserName;

            /// <summary>
            /// 操作者类型，参考BVCU_AppType
            /// </summary>
            public int iApplierId;
            /// <summary>
            /// 点播媒体的PU通道号
            /// </summary>
            public int iChannelIndex;
            /// <summary>
            /// 点播方向，参考BVCU_MediaDir,可“与”起来.注意级联下，这个值可能不准确
            /// </summary>
            public int iMediaDir;
            /// <summary>
            /// 操作时长，注意并不是点播时长，为CU观看的时长, 秒
            /// </summary>
            public int iDuration;
            /// <summary>
            /// PU侧的点播时长,秒 
            /// </summary>
            public int iCUPUDuration;
            /// <summary>
            /// The three arrays take 128 bytes and the five ints 20, so this three-int block spans
            /// bytes 148 to 159 and iOpenTime starts at byte 160.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            private int[] iReserved;
            public int setReserved
            {
                set
                {
                    // In a default struct this array is null; the setter creates it with exactly
                    // three elements, matching SizeConst, and stores value in each.
                    iReserved = new int[3];
                    for (int i = 0; i < iReserved.Length; i++)
                    {
                        iReserved[i] = value;
                    }
                }
            }
            /// <summary>
            /// 点播开始UTC时间，精确到秒
            /// </summary>
            public long iOpenTime;
            /// <summary>
            /// 点播停止UTC时间，精确到秒
            /// </summary>
            public long iCloseTime;

            public string channelIndex
            {
                get
                {
                    return iChannelIndex.ToString();
                }
                set
                {
                    // int.Parse throws on text that is not a decimal integer, leaving
                    // iChannelIndex unchanged.
                    iChannelIndex = int.Parse(value);
                }
            }
            public string mediaDir
            {
                get
                {
                    // CetifyMediaDir ends each name with a comma, so when anything was found the
                    // last comma is cut: "A,B," becomes "A,B"; an empty result is returned as is.
                    string dir = BVSearchLogAdapt.CetifyMediaDir(iMediaDir);
                    if (dir.Length > 0)
                    {
                        return dir.Remove(dir.LastIndexOf(','));
                    }
                    return dir;
                }
            }
            public string cuPUDuration
            {
                get
                {
                    // Each duration property formats its own second count through createTime;
                    // neither is derived from the other.
                    return BVSearchLogAdapt.createTime(iCUPUDuration);
                }
            }
            public string duration
            {
                get
                {
                    return BVSearchLogAdapt.createTime(iDuration);
                }
            }
            /// <summary>
            /// iopenTime and icloseTime are write-only setters for the public fields that openTime
            /// and closeTime read.
            /// </summary>
            public long iopenTime
            {
                set { iOpenTime = value; }
            }
            public string openTime
            {
                get
                {
                    // UTC epoch seconds converted to local time the same way as the other records.
                    DateTime time = new DateTime(1970, 1, 1);

                    time = time.AddMilliseconds((long)iOpenTime * 1000);
                    time = time.ToLocalTime();
                    return time.ToString();
                }
            }
            public long icloseTime
            {
                set { iCloseTime = value; }
            }
            public string closeTime
            {
                get
                {
                    DateTime time = new DateTime(1970, 1, 1);

                    time = time.AddMilliseconds((long)iCloseTime * 1000);
                    time = time.ToLocalTime();
                    return time.ToString();
                }
            }
            public string puID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szPUID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref  szPUID, 32); }
            }
            public string sourceID
            {
                get { return BVSDKAdapter.GetUtf8Byte(szSourceID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szSourceID, 32); }
            }
            public string userName
            {
                get { return BVSDKAdapter.GetUtf8Byte(szUserName); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szUserName, 64); }
            }
        }
        #endregion

        #region 告警记录
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_Search_EventFilter
        {
            public int iEventType;//GARNEMEX_EventType
            public int iSubDevIdx;//GARNEMEX_SubDeviceIndex
            public int bProcessed;//是否已处理，0:未处理，1:已处理

            //<------------------------------------64bit alignment------------------------------------>
            public int iReserved;

            public long iTimeBegin;//告警开始时间，UTC时间
            public long iTimeEnd;//告警结束时间，UTC时间

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] szID;//事件ID
            /// <summary>
            /// Reads and writes the 64-byte ID buffer; the setter passes the same 64 as SizeConst.
            /// </summary>
            public string id
            {
                get { return BVSDKAdapter.GetUtf8Byte(szID); }
                set { BVSDKAdapter.String2Utf8Byte(value, ref szID, 64); }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Splits a second count into days, hours, minutes and seconds and writes "DD HH:MM:SSs",
        /// zero-padding each part under 10: 90061 is 1 day, 1 hour, 1 minute, 1 second, giving "01
        /// 01:01:01s". Days are not capped, so 100 days print as "100"; a negative count gives
        /// negative parts that still get a "0" prefix, e.g. -5 becomes "00 00:00:0-5s".
        /// </summary>
        public static string createTime(int seconds)
        {
            int H, i, s, days;
            String time = "";

            s = seconds % 60;
            i = (seconds / 60) % 60;
            H = ((seconds / 60) / 60) % 24;
            days = ((seconds / 60) / 60) / 24;
            if (days < 10)
            {
                time += "0";
            }
            time = time + days + " ";
            if (H < 10)
            {
                time += "0";
            }
            time = time + H + ":";
            if (i < 10)
            {
                time += "0";
            }
            time = time + i + ":";
            if (s < 10)
            {
                time += "0";
            }
            time = time + s + "s";
            return time;
        }

        /// <summary>
        /// Unlike OneMediaDir, this accepts any overlap: it keeps only the bits the two values
        /// share, returns empty when none are shared, and otherwise returns the localized enum name
        /// of those bits followed by a comma.
        /// </summary>
        private static string cetifyMediaDir(BVCUEMediaDir medirEnum, int intMedir)
        {
            string strMeedir = "";
            int tmpMedir = 0;
            tmpMedir = (int)medirEnum & intMedir;
            if (tmpMedir == 0)
            {
                return "";
            }
            strMeedir = System.Enum.GetName(typeof(BVCUEMediaDir), tmpMedir);
            strMeedir = MultiLanguage.ConvertString("ShowLogQurryResult", strMeedir, strMeedir);
            return strMeedir + ",";
        }
        /// <summary>
        /// Builds a comma-separated list of localized direction names from a GARNEMEX_MediaDir bit set.
        /// The combined video+audio receive and send entries are tested first. A matching combined
        /// receive entry skips the separate video-receive and audio-receive entries, and a matching
        /// combined send entry skips video-send and audio-send. Each name is followed by a comma, so a non-empty result
        /// ends with ",".
        /// </summary>
        private static string CetifyMediaDir(int intMedir)
        {
            string strMediaDir = "";
            string tmpStr = "";
            bool tmpTag = false;
            bool tmpSendTag = false;
            int iA = 0; int iB = 0; int iC = 0; int iD = 0; int iE = 0; int iF = 0;
            iF = (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEO_AUDIO_RECEIVE;
            iC = (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEO_AUDIO_SEND;
            iD = (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEORECV;
            iB = (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEOSEND;
            iA = (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIORECV;
            iE = (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIOSEND;
            // The combined receive entry is tested first because a match sets tmpTag, which
            // suppresses the separate video and audio receive checks below; OneMediaDir matches
            // only when every bit of the combined value is present.
            tmpStr = OneMediaDir(iF, intMedir);
            if (tmpStr.Length > 0)
            {
                strMediaDir += tmpStr;
                strMediaDir += ",";
                tmpTag = true;
            }
            // The combined send entry works the same way through tmpSendTag, suppressing the
            // separate video and audio send checks.
            tmpStr = OneMediaDir(iC, intMedir);
            if (tmpStr.Length > 0)
            {
                strMediaDir += tmpStr;
                strMediaDir += ",";
                tmpSendTag = true;
            }
            // Names are appended in the order combined receive, combined send, video receive,
            // audio receive, video send, audio send, data receive, data send; e.g. a set holding
            // only video receive and audio send yields their two localized names, each followed by
            // a comma.
            if (!tmpTag)
            {
                tmpStr = OneMediaDir(iD, intMedir);
                if (tmpStr.Length > 0)
                {
                    strMediaDir += tmpStr;
                    strMediaDir += ",";
                }
                tmpStr = OneMediaDir(iA, intMedir);
                if (tmpStr.Length > 0)
                {
                    strMediaDir += tmpStr;
                    strMediaDir += ",";
                }
            }
            // The separate send checks run only when the combined send entry did not match.
            if (!tmpSendTag)
            {
                tmpStr = OneMediaDir(iB, intMedir);
                if (tmpStr.Length > 0)
                {
                    strMediaDir += tmpStr;
                    strMediaDir += ",";
                }
                tmpStr = OneMediaDir(iE, intMedir);
                if (tmpStr.Length > 0)
                {
                    strMediaDir += tmpStr;
                    strMediaDir += ",";
                }
            }
            // Data receive and data send are checked whatever the two tags say, and always come
            // last.
            tmpStr = OneMediaDir((int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATARECV, intMedir);
            if (tmpStr.Length > 0)
            {
                strMediaDir += tmpStr;
                strMediaDir += ",";
            }
            tmpStr = OneMediaDir((int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATASEND, intMedir);
            if (tmpStr.Length > 0)
            {
                strMediaDir += tmpStr;
                strMediaDir += ",";
            }
            if (strMediaDir.Length > 0)
            {
                strMediaDir.Remove(strMediaDir.LastIndexOf(","));
            }
            return strMediaDir;
        }
        /// <summary>
        /// Matches only when all of iDir's bits are present in iMediaDir, then maps iDir to its
        /// localized label in the "ShowLogQurryResult" section; a failed bit test or a value not
        /// listed in the switch yields an empty string, which callers treat as no match.
        /// </summary>
        private static string OneMediaDir(int iDir, int iMediaDir)
        {
            string tmpStr = "";
            if ((iDir & iMediaDir) == iDir)
            {
                switch (iDir)
                {
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEO_AUDIO_RECEIVE:
                        tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_VIDEO_AUDIO_RECEIVE", "音视频接收");
                        break;
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEO_AUDIO_SEND:
                         tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_VIDEO_AUDIO_SEND", "音视频发送");
                        break;
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEORECV:
                        tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_VIDEORECV", "视频接收");
                        break;
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEOSEND:
                         tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_VIDEOSEND", "视频发送");
                        break;
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIORECV:
                        tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_AUDIORECV", "音频接收");
                        break;
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIOSEND:
                        tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_AUDIOSEND", "音频发送");
                        break;
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATARECV:
                         tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_DATARECV", "数据接收");
                        break;
                    case (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATASEND:
                         tmpStr = MultiLanguage.ConvertString("ShowLogQurryResult", "GARNEMEX_MEDIADIR_DATASEND", "数据发送");
                        break;

                    default:
                        tmpStr = "";
                        break;
                }
            }
            return tmpStr;
        }

        #endregion
    }
}
