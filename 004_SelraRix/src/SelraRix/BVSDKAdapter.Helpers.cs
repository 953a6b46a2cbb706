/*
 * Supplies the shared pieces of the adapter: settings strings, the enums and structs used with the
 * native SDK, and small conversion routines. Text goes to native code as NUL-terminated UTF-8
 * blocks that BytesToPtr makes. It gets there through Utf8ToPtr, which the transfer-parameter path
 * setters call, and through Utf8ZMarshaler for byte[] arguments. Each block is freed with
 * Marshal.FreeHGlobal by FreeUtf8, Release or CleanUpNativeData, and PtrToUtf8 and GetUtf8Byte
 * read text back. The remaining helpers convert media-direction bitmasks, timestamps, paths and
 * coordinates, and check or clamp time structs before use.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace SelraRix
{
    public static partial class BVSDKAdapter
    {
        // platform settings; GlobalParam overwrites them from SelraRixG1A.dat
        public static string PRODUCT_NAME = "SmartEye";
        public static string COMPANY_NAME = "SmartEye";
        public static string IS_SUPPOSR_AUTO_UPDATE = "0";
        public static string UPDATE_DOMAIN = "";
        public static string UPDATE_DIR = "";

        #region nested enums

        // which manual record / snapshot command a control result belongs to
        public enum EDifVideoAudio
        {
            /// <summary>
            /// Members after UNKOWN take 1 to 6 in declaration order, so device snapshot is 1 and
            /// platform sound record is 6; inserting or reordering members changes what every
            /// stored or passed number means.
            /// </summary>
            UNKOWN = 0,
            eNoAudioNoVideo,                         // device snapshot
            eNoAudioHaveVideo,                       // platform snapshot
            EDifVideoAudioInVideo,                   // device record
            EDifVideoAudio_InAudio,                  // platform record
            on_Pu_open_audio_and_on_CU_open_video,   // device sound record
            on_Pu_open_video_and_on_CU_open_audio,   // platform sound record
        }

        public enum EScenes
        {
            COMMON = 0,
            ON_OPEN_CHANNEL,
        }

        public enum MANUALRECORDSTATUS
        {
            PUSTART = 0,
            PUEND,
            BVSTART,
            BVEND,
            /// <summary>
            /// The four aliases reuse the first four values (MANUALRECORD_MANUAL_PU is 0,
            /// MANUALRECORD_MANUAL_NRU_DONE is 3), so a value has two names and which one ToString
            /// returns is not defined.
            /// </summary>
            MANUALRECORD_MANUAL_PU = PUSTART,
            MANUALRECORD_MANUAL_PU_DONE = PUEND,
            MANUALRECORD_MANUAL_NRU = BVSTART,
            MANUALRECORD_MANUAL_NRU_DONE = BVEND,
        }

        public enum SNAPSHOTSTATUS
        {
            PUCAPTURE_NOW = 0,
            PUCAPTURE_ONGOING,
            NRUCAPTURE_NOW,
            NRUCAPTURE_ONGOING,
            /// <summary>
            /// These aliases cross over: SNAPSHOT_ON_PU is PUCAPTURE_ONGOING (1) while
            /// SNAPSHOT_ON_PU_DONE is PUCAPTURE_NOW (0), and the NRU pair likewise maps to 3 and 2.
            /// </summary>
            SNAPSHOT_ON_PU = PUCAPTURE_ONGOING,
            SNAPSHOT_ON_PU_DONE = PUCAPTURE_NOW,
            SNAPSHOT_ON_NRU = NRUCAPTURE_ONGOING,
            SNAPSHOT_ON_NRU_DONE = NRUCAPTURE_NOW,
        }

        public enum SOUDRECORDSTATUS
        {
            SOUDRECORDSTATUS_LOCALBEGIN = 0,
            SOUDRECORDSTATUS_LOCALEND,
            SOUDRECORDSTATUS_REMOTEBEGIN,
            SOUDRECORDSTATUS_REMOTEEND,
            CHANNEL_SOUND_RECORD_ASK_FOR_OPEN,
            CHANNEL_SOUND_RECORD_ASK_FOR_CLOSE,
            CHANNEl_SOUND_RECORD_OPEN,
            CHANNEL_SOUND_RECORD_CLOSE,
            /// <summary>
            /// CHANNEl_SOUND_RECORD_OPEN counts to 6 (0 to 7 run from LOCALBEGIN to CLOSE), so this
            /// alias is also 6.
            /// </summary>
            SOUDRECORD_RECORD_ON_NRU = CHANNEl_SOUND_RECORD_OPEN,
        }

        // what the file transfer does when the target file exists
        public enum ReTransferType
        {
            /// <summary>
            /// The values run 0 to 4 in order; the field of this type in
            /// GARNEMEX_File_TransferParam marshals as a 4-byte int.
            /// </summary>
            eReTransferModeIfModify = 0,
            RETRANSFER_TYPE_FILE_DOWNLOAD,
            E_RECREATE,
            RETRANSFER_TYPE_FTP,
            RTT_RENAME,
        }

        public enum ERoutePlanType
        {
            BY_DEVICE = 0,
            BY_ROUTE,
        }

        // iPTZCommand numbers, as SndCmdEventHandler.LinkActionAndPtz procPtzControl reads them
        public enum BVC_PTZ_COMMAND
        {
            /// <summary>
            /// Both values are given explicitly, so their order in the source does not affect the
            /// numbers sent in iPTZCommand.
            /// </summary>
            BVC_PTZ_SET_PP = 16,
            BVC_PTZ_ADD_PP = 15,
        }

        public enum BVErrorCode
        {
            /// <summary>
            /// The hex literal is a uint above int.MaxValue, so unchecked is needed to reinterpret
            /// its bits as a negative int; SUCCEEDED therefore reports this code as a failure.
            /// </summary>
            GARNEMEX_R_GENERIC_ERROR = unchecked((int)0xFFFF0000),
        }

        public enum MESSAGE_ID
        {
            /// <summary>
            /// The codes follow the SUCCEEDED rule: 0 succeeds and the negative values fail.
            /// </summary>
            BV_ECODE_SUCCESS = 0,
            BV_ECODE_FAIL = -1,
            BV_ECODE_ERROR = -2,
        }

        #endregion

        #region nested types

        // media directions of a dialog, one flag per BVCUEMediaDir bit
        public struct AVDirection
        {
            /// <summary>
            /// GetAVDirection fills these flags from a bitmask and GetAVDirectionInt packs them
            /// back, one bit per field.
            /// </summary>
            public bool videoSnd;
            public bool videoRecv;
            public bool audioSnd;
            public bool audioRecv;
            public bool dataSnd;
            public bool dataRecv;
        }

        // file-transfer event callback (ManagedLayer_BVFileTransferSetProcFunc); iEventCode is a
        // FileTransProc.transfer_status
        public delegate void DeleOnTransferOpenEvent(IntPtr hTransfer, IntPtr pUserData, int iEventCode, int iResult);

        /// <summary>
        /// Size is four pointers plus 40 bytes: 56 bytes in a 32-bit process and 72 in a 64-bit
        /// one. The two path pointers own HGlobal blocks, and copies of the struct share them, so
        /// Release must run on exactly one copy.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct GARNEMEX_File_TransferParam
        {
            public IntPtr pUserData;
            public IntPtr hSession;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szTargetID;
            public IntPtr pRemoteFilePathName;   // char*, UTF-8
            public IntPtr pLocalFilePathName;    // char*, UTF-8
            public int bUpload;
            public ReTransferType reTransferType;

            public string szRemoteFilePathName
            {
                get { return PtrToUtf8(pRemoteFilePathName); }
                // The setter frees the previous block before allocating, so assigning twice does
                // not leak. Assigning null leaves the pointer Zero, and the getter then returns
                // "".
                set { FreeUtf8(ref pRemoteFilePathName); pRemoteFilePathName = Utf8ToPtr(value); }
            }

            public string szLocalFilePathName
            {
                get { return PtrToUtf8(pLocalFilePathName); }
                set { FreeUtf8(ref pLocalFilePathName); pLocalFilePathName = Utf8ToPtr(value); }
            }

            public bool bIsUpload
            {
                // Any nonzero native value reads as true; writing stores exactly 1 or 0.
                get { return bUpload != 0; }
                set { bUpload = value ? 1 : 0; }
            }

            // frees the path strings the setters allocated
            public void Release()
            {
                // FreeUtf8 zeroes each pointer, so a second Release is a no-op and the getters
                // return "" afterwards.
                FreeUtf8(ref pRemoteFilePathName);
                FreeUtf8(ref pLocalFilePathName);
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_File_TransferInfo
        {
            public GARNEMEX_File_TransferParam stParam;
            public uint iTotalBytes;
            public uint iTransferBytes;

            public float Percentage
            {
                // iTotalBytes is unsigned, so the <= 0 test only catches zero and avoids a
                // division by zero. Multiplying by 100.0f converts to float first, so large byte
                // counts do not overflow; 512 of 2048 bytes gives 25.0.
                get { return iTotalBytes <= 0 ? 0 : iTransferBytes * 100.0f / iTotalBytes; }
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_File_GlobalParam
        {
            public int iBandwidthLimit;       // KB/s, 0 = no limit
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_PUCFG_EncodeRectParam
        {
            public int iLeft;
            public int iTop;
            public int iWidth;
            public int iHeight;
        }

        // passes a byte[] text (id, path, name) as a NUL-terminated copy
        public class Utf8ZMarshaler : ICustomMarshaler
        {
            /// <summary>
            /// The marshaler keeps no state, so one shared instance serves every call and
            /// GetInstance ignores the cookie.
            /// </summary>
            private static readonly Utf8ZMarshaler instance = new Utf8ZMarshaler();

            public static ICustomMarshaler GetInstance(string cookie)
            {
                return instance;
            }

            public IntPtr MarshalManagedToNative(object managedObj)
            {
                // Any argument that is not a byte[] fails the cast with InvalidCastException.
                return BytesToPtr((byte[])managedObj);
            }

            public object MarshalNativeToManaged(IntPtr pNativeData)
            {
                // Conversion only runs from managed to native, so this marshaler fits parameters
                // passed into native calls and not results coming back.
                throw new NotSupportedException();
            }

            public void CleanUpNativeData(IntPtr pNativeData)
            {
                // Releases the block BytesToPtr allocated once the native call has returned.
                Marshal.FreeHGlobal(pNativeData);
            }

            public void CleanUpManagedData(object managedObj)
            {
            }

            public int GetNativeDataSize()
            {
                // -1 is the ICustomMarshaler answer for data that is not a fixed-size value type.
                return -1;
            }
        }

        #endregion

        #region helpers

        public static bool SUCCEEDED(int result)
        {
            // Zero and positive codes count as success; for example BV_ECODE_FAIL (-1) fails.
            return result >= 0;
        }

        public static bool FAILED(int result)
        {
            return !SUCCEEDED(result);
        }

        // UTF-8 text of a fixed buffer, up to the first NUL
        public static string GetUtf8Byte(byte[] buf)
        {
            if (buf == null)
            {
                return "";
            }
            // IndexOf gives -1 when no NUL exists, and the whole buffer is then decoded; bytes
            // {0x41, 0x42, 0, 0x43} give "AB".
            int len = Array.IndexOf(buf, (byte)0);
            return Encoding.UTF8.GetString(buf, 0, len < 0 ? buf.Length : len);
        }

        // a new NUL-terminated buffer of size bytes holding value as UTF-8
        public static void String2Utf8Byte(string value, ref byte[] buf, int size)
        {
            // The caller's array is replaced, not filled. Copying at most size - 1 bytes keeps the
            // last byte 0, so with size 4 "hello" becomes "hel" plus NUL, and truncation can split
            // a multi-byte character. A size of 0 makes the copy length negative, and Array.Copy
            // throws.
            buf = new byte[size];
            byte[] data = Encoding.UTF8.GetBytes(value ?? "");
            Array.Copy(data, buf, Math.Min(data.Length, size - 1));
        }

        private static IntPtr Utf8ToPtr(string value)
        {
            // null gives IntPtr.Zero, while "" gives a one-byte block holding only the NUL.
            return value == null ? IntPtr.Zero : BytesToPtr(Encoding.UTF8.GetBytes(value));
        }

        // a NUL-terminated native copy of the bytes
        private static IntPtr BytesToPtr(byte[] data)
        {
            // The extra byte holds the terminator; the block belongs to the caller until it is
            // passed to Marshal.FreeHGlobal.
            IntPtr ptr = Marshal.AllocHGlobal(data.Length + 1);
            Marshal.Copy(data, 0, ptr, data.Length);
            Marshal.WriteByte(ptr, data.Length, 0);
            return ptr;
        }

        private static string PtrToUtf8(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
            {
                return "";
            }
            int len = 0;
            // Scans byte by byte up to the terminator, so the memory must contain a NUL.
            while (Marshal.ReadByte(ptr, len) != 0)
            {
                len++;
            }
            byte[] data = new byte[len];
            Marshal.Copy(ptr, data, 0, len);
            return Encoding.UTF8.GetString(data);
        }

        private static void FreeUtf8(ref IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptr);
                // Resetting the field to Zero makes a later free of the same field a no-op.
                ptr = IntPtr.Zero;
            }
        }

        // key and display name of a server session
        public static string SessionName(string ip, int port)
        {
            // The host and port are joined with a colon, so ("srv", 80) gives "srv:80".
            return ip + ":" + port;
        }

        public static AVDirection GetAVDirection(int mediaDir)
        {
            AVDirection dir;
            // Each flag tests one bit; bits outside the six media directions are dropped, so a
            // round trip through GetAVDirectionInt keeps only those six.
            dir.videoSnd = (mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEOSEND) != 0;
            dir.videoRecv = (mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEORECV) != 0;
            dir.audioSnd = (mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIOSEND) != 0;
            dir.audioRecv = (mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIORECV) != 0;
            dir.dataSnd = (mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATASEND) != 0;
            dir.dataRecv = (mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATARECV) != 0;
            return dir;
        }

        public static int GetAVDirectionInt(AVDirection dir)
        {
            int mediaDir = 0;
            if (dir.videoSnd) mediaDir |= (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEOSEND;
            if (dir.videoRecv) mediaDir |= (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEORECV;
            if (dir.audioSnd) mediaDir |= (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIOSEND;
            if (dir.audioRecv) mediaDir |= (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIORECV;
            if (dir.dataSnd) mediaDir |= (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATASEND;
            if (dir.dataRecv) mediaDir |= (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_DATARECV;
            return mediaDir;
        }

        // microseconds since 1970-01-01 UTC, as local time
        public static DateTime getDateTimeFromMicroSecond(long microSecond)
        {
            // One tick is 100 ns, so microseconds times 10 gives ticks: 1,000,000 µs is 1 second
            // after the epoch, then converted to local time. Values beyond the DateTime range make
            // AddTicks throw ArgumentOutOfRangeException.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(microSecond * 10).ToLocalTime();
        }

        // the file name of a local or remote path; maxLength < 0 keeps the whole name
        public static string ParsePathGetFileName(string path)
        {
            return ParsePathGetFileName(path, -1);
        }

        public static string ParsePathGetFileName(string path, int maxLength)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            // LastIndexOfAny returns -1 without a separator, so +1 keeps the whole string.
            // "C:\a\b.mp4" gives "b.mp4", a trailing separator gives "", and maxLength 3 gives
            // "b.m".
            string name = path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            if (maxLength >= 0 && name.Length > maxLength)
            {
                name = name.Substring(0, maxLength);
            }
            return name;
        }

        // the directory part of a path, without the trailing separator
        public static string ParsePathGetFileDir(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            int pos = path.LastIndexOfAny(new char[] { '\\', '/' });
            // "/x/y.txt" gives "/x"; "y.txt" gives ""; "/y" gives "" because the separator is at
            // position 0.
            return pos < 0 ? "" : path.Substring(0, pos);
        }

        // "name.ext" -> "name_md5.ext"
        public static string FileAddMd5(string fileName, string md5)
        {
            // Path.GetExtension returns "" when there is no extension, so "clip" becomes "clip_"
            // plus md5. Only the last dot counts, so "a.b.mp4" becomes "a.b_" plus md5 plus
            // ".mp4".
            string ext = Path.GetExtension(fileName);
            return fileName.Substring(0, fileName.Length - ext.Length) + "_" + md5 + ext;
        }

        // a new id that fits an ID field (31 characters)
        public static string CreateId()
        {
            // The "N" format gives 32 hex digits without hyphens; keeping the first 24 and
            // uppercasing yields 24 characters.
            return Guid.NewGuid().ToString("N").Substring(0, 24).ToUpper();
        }

        public static T DeepClone<T>(T obj)
        {
            // BinaryFormatter needs every object in the graph to be marked [Serializable],
            // otherwise Serialize throws SerializationException. The result shares no references
            // with obj.
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        // great-circle distance in metres
        public static double GetTwoLatLngDistance(double lat1, double lng1, double lat2, double lng2)
        {
            // This is the haversine formula with 6378137 m, the WGS-84 equatorial radius. Two
            // points one degree of latitude apart on one meridian give s ≈ 0.0174533 and about
            // 111,319 m.
            const double EARTH_RADIUS = 6378137.0;
            double radLat1 = lat1 * Math.PI / 180.0;
            double radLat2 = lat2 * Math.PI / 180.0;
            double a = radLat1 - radLat2;
            double b = (lng1 - lng2) * Math.PI / 180.0;
            double s = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            return s * EARTH_RADIUS;
        }

        // clamps the slice fields into a time of day
        public static void DayTimeSliceValidCheck(ref GARNEMEX_DayTimeSlice slice)
        {
            // Math.Min only caps the upper bound, since bytes cannot be negative; 25:70:10 becomes
            // 23:59:10. Whether the begin time precedes the end time is not checked.
            slice.cHourBegin = Math.Min(slice.cHourBegin, (byte)23);
            slice.cMinuteBegin = Math.Min(slice.cMinuteBegin, (byte)59);
            slice.cSecondBegin = Math.Min(slice.cSecondBegin, (byte)59);
            slice.cHourEnd = Math.Min(slice.cHourEnd, (byte)23);
            slice.cMinuteEnd = Math.Min(slice.cMinuteEnd, (byte)59);
            slice.cSecondEnd = Math.Min(slice.cSecondEnd, (byte)59);
        }

        // true when the wall time is a real date and time
        public static bool WallTimeValidCheck(ref GARNEMEX_WallTime time)
        {
            // Year and month are checked first because DateTime.DaysInMonth throws on a month
            // outside 1..12 or a year outside 1..9999. After that, day 29 of February in a
            // non-leap year returns false.
            if (time.iYear < 1 || time.iYear > 9999 || time.iMonth < 1 || time.iMonth > 12)
            {
                return false;
            }
            return time.iDay >= 1 && time.iDay <= DateTime.DaysInMonth(time.iYear, time.iMonth)
                && time.iHour >= 0 && time.iHour < 24 && time.iMinute >= 0 && time.iMinute < 60
                && time.iSecond >= 0 && time.iSecond < 60;
        }

        #endregion
    }
}
