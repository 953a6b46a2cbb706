/*
 * Declares managed mirrors of native SDK records so the interop marshaler can copy them byte for
 * byte between managed code and the native library. Every struct except GARNEMEX_OWN_RecordStatus
 * uses sequential layout with one-byte packing, so fields sit back to back with no padding. Each
 * such struct's size is the plain sum of its fields, plus 4 or 8 bytes per IntPtr depending on
 * process bitness. Fixed text travels as inline ANSI ByValTStr buffers and fixed tables as inline
 * ByValArray blocks. Lists and variant payloads travel as an IntPtr, often next to a count, and
 * the marshaler copies only the address, never the data behind it. Enums name the integer codes
 * that some int fields carry.
 */
using System;
using System.Runtime.InteropServices;

// Interop structs of the native client SDK, continued: device configuration, users, conference,
// IM, alarm events and link actions, storage servers. Same layout rules as BVSDKAdapter.Structs.cs.
namespace SelraRix
{
    #region device configuration

    /// <summary>
    /// The layout totals 284 bytes with no padding: five 16-byte address buffers, three 64-byte
    /// texts and three ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Ethernet
    {
        /// <summary>
        /// A 64-byte ByValTStr holds at most 63 characters plus the terminating zero, and the
        /// marshaler cuts longer managed strings when writing to native memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string ethernetStatus; // status text (also the language key)
        /// <summary>
        /// Kept as a raw 4-byte int rather than bool, so the value arrives exactly as the SDK wrote
        /// it, with no boolean conversion.
        /// </summary>
        public int bDHCP;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szIP;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szNetMask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szGateway;
        public int bAutoDNS;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szDNS1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szDNS2;
        public int bPPPoE;
        /// <summary>
        /// The user name and password each hold up to 63 ANSI characters; anything longer is
        /// truncated when marshaled out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPPPoEUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPPPoEPassword;
    }

    /// <summary>
    /// A single int, so the native record is exactly 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_Wifi
    {
        public int iSignalLevel;
    }

    /// <summary>
    /// 68 bytes in total: an 8-int table, one int, then another 8-int table.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_RadioNetwork
    {
        /// <summary>
        /// A ByValArray field must be allocated with its full SizeConst length, 8 here, before the
        /// struct is marshaled to native memory; the marshaler rejects a shorter array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] iTypeAll;
        public int iTypeIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] iSignalLevel;
    }

    /// <summary>
    /// Three 4-byte ints, 12 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_UploadConfig
    {
        public int snapshotAutoUpload;
        public int imptFileAutoUpload;
        public int delUploadedFile;
    }

    /// <summary>
    /// Embeds GARNEMEX_WallTime by value after two ints, so the size of this struct grows with that
    /// type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_UpdateStatus
    {
        public int iDownloadPercent;  // negative = failed
        public int iSpeed;
        public GARNEMEX_WallTime stUpdateFinishTime;
    }

    /// <summary>
    /// 548 bytes: a 32-byte id, two 256-byte texts and one int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Upgrade
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szFTPID;
        /// <summary>
        /// Path and file name each allow 255 characters before truncation.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szFilePath;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szFileName;
        public int bPromptly;
    }

    /// <summary>
    /// Three ints come before the 256-byte name, so FileName starts at offset 12 and the struct is
    /// 268 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_ManualRecord
    {
        public int bStart;
        public int iLength;
        public int iFileType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string FileName;
    }

    /// <summary>
    /// 48 bytes; szFTPID sits at offset 4, between bStart and the three trailing ints at offsets
    /// 36, 40 and 44.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NRUCFG_ManualRecord
    {
        public int bStart;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szFTPID;
        public int iChannelIndex;
        public int iLength;
        public int iMediaDir;
    }

    /// <summary>
    /// 36 bytes: one int followed by a 32-byte id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Snapshot
    {
        public int bStart;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szFTPID;
    }

    /// <summary>
    /// Four ints and one pointer, 20 bytes in a 32-bit process and 24 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_RecordStatus
    {
        public int bRecordVideo;
        public int bRecordAudio;
        public int bRecordGPS;
        public int bRecordImage;
        /// <summary>
        /// The marshaler copies only this address, so the names must be read from it separately,
        /// for example with Marshal.Copy into a byte array of that length.
        /// </summary>
        public IntPtr pFileNames;     // char[1024]
    }

    // GARNEMEX_PUCFG_RecordStatus with the file names copied out
    public struct GARNEMEX_OWN_RecordStatus
    {
        /// <summary>
        /// Carries no layout or marshaling attributes, so its shape is not bound to a native
        /// record; the four ints repeat the first four fields of GARNEMEX_PUCFG_RecordStatus.
        /// </summary>
        public int bRecordVideo;
        public int bRecordAudio;
        public int bRecordGPS;
        public int bRecordImage;
        /// <summary>
        /// No attribute fixes the length of this managed array, unlike the pointer it replaces.
        /// </summary>
        public byte[] pFileNames;
    }

    /// <summary>
    /// 100 bytes: a 4-byte status followed by three 32-byte names of up to 31 characters each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_AlertOut
    {
        public int iStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szOnName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szOffName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szFlicker;
    }

    /// <summary>
    /// 8 bytes in a 32-bit process and 12 in a 64-bit one, because the IntPtr follows the int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_AlertIn
    {
        public int iAlertInType;      // GARNEMEXAlertInType
        public IntPtr pAlertData;     // AlertIn_Normal / _Temperature / _Voltage
    }

    /// <summary>
    /// With Pack=1, iInterval starts at offset 1, right after the byte, giving 5 bytes in total;
    /// under default packing it would start at offset 4 and the struct would be 8 bytes, so the
    /// native record must match this packed shape.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_AlertIn_Normal
    {
        public byte bType;
        public int iInterval;
    }

    /// <summary>
    /// Five ints, 20 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_AlertIn_Temperature
    {
        public int bEnable;
        /// <summary>
        /// Under that scale a reading of 36500 stands for 36.5 and -5250 for -5.25, and integer
        /// division by 1000 drops the fraction.
        /// </summary>
        public int iCurTemperature;   // thousandths
        public int iMaxTemperature;
        public int iMinTemperature;
        public int iDelay;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_AlertIn_Voltage
    {
        public int bEnable;
        /// <summary>
        /// On the same scale, 12000 reads as 12.0 and 3300 as 3.3.
        /// </summary>
        public int iCurVoltage;       // thousandths
        public int iMaxVoltage;
        public int iMinVoltage;
        public int iDelay;
    }

    /// <summary>
    /// Four 64-byte texts, 256 bytes in total, each holding up to 63 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_ZFYInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUnitName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPostName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szSerial;
    }

    /// <summary>
    /// Both tables embed seven Max_Time_Slice_Count records inline and must be allocated with 7
    /// elements before marshaling; two GARNEMEX_WallTime values follow the int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_Storage_Schedule
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public Max_Time_Slice_Count[] stWeekRecord;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public Max_Time_Slice_Count[] stWeekSnapshot;
        public int bRecordAudio;
        public GARNEMEX_WallTime stBegin;
        public GARNEMEX_WallTime stEnd;
    }

    /// <summary>
    /// 8 bytes; a 1920 by 1080 frame is stored as iWidth 1920 and iHeight 1080.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_ImageSize
    {
        public int iWidth;
        public int iHeight;
    }

    /// <summary>
    /// 92 bytes: two 4-byte byte tables, two 32-byte int tables and five ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_AudioEncoderParam
    {
        public int iCodecID;
        /// <summary>
        /// A byte table despite the i prefix, so each of the four entries ranges from 0 to 255.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iChannelCount;
        public int iChannelCountIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iBitsPerSample;
        public int iBitsPerSampleIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] iSamplesPerSec;
        public int iSamplesPerSecIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] iBitRate;
        public int iBitRateIndex;
    }

    /// <summary>
    /// Nests several records and tables inline, so its size depends on GARNEMEX_DayTimeSlice and
    /// the encode-rect type as well as on its own fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_EncoderParam
    {
        public GARNEMEX_DayTimeSlice stTime;
        public int bVideoEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iVideoCodecAll;
        public int iVideoCodecIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iRateControlAll;
        public int iRateControl;
        /// <summary>
        /// Eight embedded width/height pairs take 64 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public GARNEMEX_ImageSize[] iImageSizeAll;
        public int iImageSizeIndex;
        /// <summary>
        /// This nested type is declared inside BVSDKAdapter, so it is qualified by that class name.
        /// </summary>
        public BVSDKAdapter.GARNEMEX_PUCFG_EncodeRectParam stEncodeRect;
        public int iFramesPerSec;
        public int iKeyFrameInterval;
        public int iImageQuality;
        /// <summary>
        /// The minimum table has six entries (24 bytes), while the maximum that follows is a single
        /// int.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] iKbpsLimitMin;
        public int iKbpsLimitMax;
        public int iKbpsLimitCurrent;
        public int iKbpsCustom;
        public int iOverlay;
        public int bAudioEnable;
        /// <summary>
        /// Four 92-byte audio records make 368 bytes inline, and every element's own ByValArray
        /// fields must also be allocated to full size or marshaling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public GARNEMEX_PUCFG_AudioEncoderParam[] iAudioCodecAll;
        public int iAudioCodecIndex;
    }

    /// <summary>
    /// pstParams points to a packed array, so element i sits at pstParams + i *
    /// Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderParam)) and must be read one element at a time.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_EncoderStreamParam
    {
        public int iStreamType;
        public int bEnableTransfer;
        public int iCount;
        public IntPtr pstParams;      // GARNEMEX_PUCFG_EncoderParam[iCount]
    }

    /// <summary>
    /// Reaching encoder settings takes two pointer hops: from this channel to its stream array,
    /// then from each stream to its parameter array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_EncoderChannel
    {
        public int iVideoInIndex;
        public int iAudioInIndex;
        public int iAudioOutIndex;
        public int iPTZIndex;
        public int iCount;
        public IntPtr pParams;        // GARNEMEX_PUCFG_EncoderStreamParam[iCount]
    }

    /// <summary>
    /// 196 bytes; the 64-byte szIP leaves room for 63 characters, more than the 16-byte address
    /// buffers elsewhere in this file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_IPChannelInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szIP;
        public int iPort;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPassword;
    }

    /// <summary>
    /// Two count-and-pointer pairs; both lists use 196-byte elements, so entry k starts at 196 * k
    /// from its pointer, and the struct is 16 bytes in a 32-bit process and 24 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_IPChannelConfig
    {
        public int iIPChannelConnectCount;
        public IntPtr pstIPChannelConnectList;  // GARNEMEX_PUCFG_IPChannelInfo[]
        public int iIPChannelFindCount;
        public IntPtr pstIPChannelFindList;     // GARNEMEX_PUCFG_IPChannelInfo[]
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_ChannelDevConnectParam
    {
        /// <summary>
        /// A wrapper with one field, so its size equals that of GARNEMEX_PUCFG_IPChannelConfig.
        /// </summary>
        public GARNEMEX_PUCFG_IPChannelConfig stIPChannelConfig;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_ChannelDevConnectCfg
    {
        /// <summary>
        /// A const adds no bytes to the layout; changing it resizes both tables at once and changes
        /// the native size of this struct.
        /// </summary>
        public const int MAX_TYPES = 4;

        /// <summary>
        /// Both tables share MAX_TYPES entries, so entry k of one lines up by position with entry k
        /// of the other.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_TYPES)]
        public int[] szChannelConnectTypeOption;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_TYPES)]
        public GARNEMEX_PUCFG_ChannelDevConnectParam[] stParam;
    }

    /// <summary>
    /// The value is bound at compile time to the BVSDKAdapter constant, and codes without a member
    /// here format as plain numbers.
    /// </summary>
    public enum GARNEMEX_PUCFG_ChannelConnectType_def
    {
        GARNEMEX_CHANNEL_CONNECT_TYPE_IPC = BVSDKAdapter.GARNEMEX_PUCFG_CHANNEL_CONNECT_TYPE_IPCHANNELV2,
    }

    /// <summary>
    /// Four single bytes, each from 0 to 255, 4 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_VideoColorCtl
    {
        public byte cBrightness;
        public byte cContrast;
        public byte cSaturation;
        public byte cHue;
    }

    /// <summary>
    /// Six 4-byte color records take 24 bytes before the embedded connect configuration.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_VideoIn
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public GARNEMEX_PUCFG_VideoColorCtl[] stVCC;
        public GARNEMEX_PUCFG_ChannelDevConnectCfg stChannelDevConnectCfg;
    }

    /// <summary>
    /// Holds only the connect configuration, so it has the same size as
    /// GARNEMEX_PUCFG_ChannelDevConnectCfg.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_AudioIn
    {
        public GARNEMEX_PUCFG_ChannelDevConnectCfg stChannelDevConnectCfg;
    }

    #endregion

    #region users

    /// <summary>
    /// Ten one-byte fields, 10 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AAA_UserPermissions
    {
        public byte groupadmin;
        public byte useradmin;
        public byte devadmin;
        public byte devassign;
        public byte ptz;
        public byte NRU;
        public byte VTDU;
        public byte alarmLinkage;
        public byte electricFence;
        public byte downloadDataControl;
    }

    /// <summary>
    /// 69 bytes: a 4-byte int, one byte, then 64 channel bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AAA_PUPermissions
    {
        public int iSize;
        public byte config;
        /// <summary>
        /// Channel n is entry channel[n], so only indices 0 to 63 exist.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] channel;        // 1 = channel allowed
    }

    /// <summary>
    /// 101 bytes: a 32-byte id followed by the 69-byte permission block embedded by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_Resource
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sPuID;
        public AAA_PUPermissions szPermissions;
    }

    /// <summary>
    /// 160 bytes made of four texts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_UserGroup
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sParentId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sAbbreviation;
    }

    /// <summary>
    /// Begins with the same four fields as GARNEMEX_UCFG_UserGroup and adds a description, a count
    /// and a pointer, giving 424 bytes in a 32-bit process and 428 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_UserGroupInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sParentId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sAbbreviation;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string sDescription;
        public uint iResource;
        /// <summary>
        /// Resource elements are 101 bytes apart, so the fourth one (index 3) starts at pResource +
        /// 303.
        /// </summary>
        public IntPtr pResource;      // GARNEMEX_UCFG_Resource[iResource]
    }

    /// <summary>
    /// 128 bytes: the first three fields of GARNEMEX_UCFG_UserInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_User
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sGroupId;
    }

    /// <summary>
    /// 706 bytes plus 4 in a 32-bit process (710) or plus 8 in a 64-bit one (714), counting the
    /// 8-byte iExpire and the 10-byte permission block inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_UserInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sGroupId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sAllocateId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sServerId;
        public int bSetPasswd;
        /// <summary>
        /// Up to 63 ANSI characters travel here, and longer text is truncated when marshaled out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sPasswd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sPhone;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sEmail;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sPosition;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string sDescription;
        public int iMaxDialogCount;
        /// <summary>
        /// A C# long is always 8 bytes, so the native field must be a 64-bit integer;
        /// DateTimeOffset.FromUnixTimeSeconds converts it, and 86400 lands one day after the epoch.
        /// </summary>
        public long iExpire;          // Unix seconds
        /// <summary>
        /// Embedded by value, so these ten permission bytes sit inline rather than behind a
        /// pointer.
        /// </summary>
        public AAA_UserPermissions szSysadmin;
        public uint iResource;
        public IntPtr pResource;      // GARNEMEX_UCFG_Resource[iResource]
    }

    /// <summary>
    /// 160 bytes; both passwords allow 63 characters each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_ModPasswd
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string sNewPassword;
    }

    /// <summary>
    /// Ends with a GARNEMEX_WallTime and a 64-byte name, so its size depends on that time type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_User_Online
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sUserId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szAddr;
        public int iApplierID;
        /// <summary>
        /// Values 0 and 1 cast to GARNEMEX_UserStatus; any other number casts too but matches no
        /// named member.
        /// </summary>
        public int iStatus;           // GARNEMEX_UserStatus
        public GARNEMEX_WallTime OnlineTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserName;
    }

    /// <summary>
    /// Offline is 0 and online is 1, the only two codes named here.
    /// </summary>
    public enum GARNEMEX_UserStatus
    {
        GARNEMEX_USRSTA_OFFLINE = 0,
        GARNEMEX_USRSTA_ONLINE = 1,
    }

    /// <summary>
    /// Four ints, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_UCFG_User_OnlineDialog
    {
        public int iChannelIndex;
        public int iStreamIndex;
        public int iAVStreamDir;
        public int iAVStreamWay;
    }

    /// <summary>
    /// 164 bytes: ArrayDialog always spans 8 slots of 16 bytes, whatever dialogCount holds, and the
    /// array must be allocated with 8 elements before marshaling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_User_OnlinePU
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DialogID;
        public int dialogCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public GARNEMEX_UCFG_User_OnlineDialog[] ArrayDialog;
    }

    /// <summary>
    /// Declares no CharSet, but the nested structs carry their own; ArrayPU takes 16 × 164 = 2624
    /// bytes inline, and each element's ArrayDialog must be fully allocated too.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_UCFG_User_OnlineInfo
    {
        public GARNEMEX_UCFG_User_Online BaseInfo;
        public int PUCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public GARNEMEX_UCFG_User_OnlinePU[] ArrayPU;
    }

    /// <summary>
    /// 36 bytes: a 32-byte id and one int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_User_Comparison
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserIdA;
        public int iApplierIDB;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_UCFG_User_CmpResult
    {
        public int iLevel;            // negative = lower than the other user
    }

    /// <summary>
    /// 164 bytes: a reason code, a 32-byte id and a 128-byte address text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_UCFG_Kickout
    {
        public int m_iReason;         // BVSDKAdapter.GARNEMEX_KICKOUT_REASON_*
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szSourceId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string sAddr;
    }

    #endregion

    #region conference and IM

    /// <summary>
    /// 208 bytes: three texts, four ints, then a 32-byte recorder id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Conf_BaseInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPassword;
        /// <summary>
        /// Test the call bit with (iMode &amp;
        /// (int)GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL) != 0; for iMode 3 that gives 3
        /// &amp; 2 = 2, so it is set, and for iMode 5 it gives 0.
        /// </summary>
        public int iMode;             // GARNEMEX_Conf_Base_Mode bits
        public int iConfStatus;
        public int iTimeOut;
        public int iRecordStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szRecordNRUID;
    }

    /// <summary>
    /// Only bit value 2 is named, so a combined value such as 3 formats as the number 3 rather than
    /// as a name.
    /// </summary>
    [Flags]
    public enum GARNEMEX_Conf_Base_Mode
    {
        GARNEMEX_CONF_MODE_CALL = 2,
    }

    /// <summary>
    /// 388 bytes: four texts totalling 224 bytes, a 128-byte address and nine ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Conf_Participator_Info
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szAliasName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szMemberName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szAddr;
        public int iPID;
        public int iApplierID;
        public int iStatus;
        public int iAllowedMediaDir;
        public int iPower;
        public int iVolume;
        public int iTag;
        public int iListCount;        // entries in a reply list
        public int bSuccess;          // SDK result of this entry
    }

    /// <summary>
    /// 100 bytes: a 32-byte id, a 64-byte name and one int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Conf_Participator_Invite
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserName;
        public int iPID;
    }

    /// <summary>
    /// A single 64-byte buffer holding up to 63 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Conf_Participator_Join
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPassword;
    }

    /// <summary>
    /// baseInfo sits inline (208 bytes); the participator list steps by 388 bytes, so the third
    /// entry starts at pParticipators + 776.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Conf_Info
    {
        public GARNEMEX_Conf_BaseInfo baseInfo;
        /// <summary>
        /// Points to one record, not to an array, so it is read with a single PtrToStructure call.
        /// </summary>
        public IntPtr pCreator;       // GARNEMEX_Conf_Participator_Info*
        public int iParticipatorCount;
        public IntPtr pParticipators; // GARNEMEX_Conf_Participator_Info[]
    }

    /// <summary>
    /// Several names share a value, and Enum.ToString may return any one of the names for a shared
    /// value, so compare codes numerically rather than by name text.
    /// </summary>
    public enum GARNEMEX_IM_TYPE
    {
        GARNEMEX_IM_TYPE_UNKNOWN = 0,
        GARNEMEX_IM_TYPE_TEXT = 1,
        GARNEMEX_IM_TYPE_FACE = 2,
        GARNEMEX_IM_TYPE_PICTURE = 3,
        GARNEMEX_IM_TYPE_AUDIO = 4,
        GARNEMEX_IM_TYPE_VIDEO = 5,
        GARNEMEX_IM_TYPE_FILE = 6,
        GARNEMEX_IM_TYPE_GPS = 7,
        GARNEMEX_IM_TYPE_NOTIFY = 8,
        GARNEMEX_IM_TYPE_CTRL = 9,
        GARNEMEX_IM_TYPE_AV = 10,
        GARNEMEX_IM_TYPE_CALL_AUDIO = 11,
        GARNEMEX_IM_TYPE_CONF_AUDIO = 12,
        GARNEMEX_IM_TYPE_AUDIO_OUTSIDE = 13,
        GARNEMEX_IM_TYPE_ACCESSORY = 14,
        GARNEMEX_IM_TYPE_CHAT_RECORD = 15,
        GARNEMEX_IM_TYPE_COMBINE_MESSAGE = 16,
        GARNEMEX_IM_TYPE_COMBINE_MESSAGE_FILE = 17,
        /// <summary>
        /// 0x100 is 256, so the ring and call-start codes are 257 and 258, clear of the 0 to 17
        /// range above.
        /// </summary>
        GARNEMEX_IM_TYPE_BASE = 0x100,
        GARNEMEX_IM_RING = 0x101,
        GARNEMEX_IM_AV_CALL_START = 0x102,
        /// <summary>
        /// These members are aliases that reuse the values of the earlier names and add no new
        /// codes.
        /// </summary>
        GARNEMEX_IM_TEXT_MSG = GARNEMEX_IM_TYPE_TEXT,
        GARNEMEX_IM_TEXT_INSTRUCTION = GARNEMEX_IM_TYPE_CTRL,
        GARNEMEX_IM_NORMAL_FILE = GARNEMEX_IM_TYPE_FILE,
        GARNEMEX_GARNEMEX_IM_TYPE_TEXT = GARNEMEX_IM_TYPE_TEXT,
        GARNEMEX_GARNEMEX_IM_TYPE_EXPRESSION = GARNEMEX_IM_TYPE_FACE,
        GARNEMEX_GARNEMEX_IM_TYPE_VOICE = GARNEMEX_IM_TYPE_AUDIO,
        eIM_PICTURE = GARNEMEX_IM_TYPE_PICTURE,
        eIM_AUDIO = GARNEMEX_IM_TYPE_AUDIO,
        eIM_FILE = GARNEMEX_IM_TYPE_FILE,
        eIM_CONF_AUDIO = GARNEMEX_IM_TYPE_CONF_AUDIO,
    }

    /// <summary>
    /// The message type and id take 8 bytes, followed by a GARNEMEX_WallTime and the 512-byte
    /// payload.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_IM_Msg
    {
        public const int MSG_SIZE = 512;

        /// <summary>
        /// An int-based enum field marshals as a 4-byte int, and undefined numbers pass through
        /// unchanged.
        /// </summary>
        public GARNEMEX_IM_TYPE msgType;
        public int iMsgID;
        public GARNEMEX_WallTime msgSendTime;
        /// <summary>
        /// To read the payload as a record, copy it into unmanaged memory and call PtrToStructure;
        /// GARNEMEX_IM_File is 296 bytes, GARNEMEX_IM_AV_Call 104, and the control and notify
        /// records 4 each, so all of them fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MSG_SIZE)]
        public byte[] stMsg;          // text, or one of GARNEMEX_IM_File/AV_Call/IMCtrl/Notify
    }

    /// <summary>
    /// 296 bytes: a 32-byte id, a 256-byte path and two 4-byte numbers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_IM_File
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string ID;             // file server (NRU) id
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string FilePath;
        /// <summary>
        /// Unsigned, so sizes up to 4294967295 bytes fit.
        /// </summary>
        public uint iFileSize;
        public int iDuration;
    }

    /// <summary>
    /// 104 bytes: two texts followed by two ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_IM_AV_Call
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szApplyerUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szCallID;
        public int iState;
        public int iDuration;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_IM_IMCtrl
    {
        public int iOperate;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_IM_Notify
    {
        public int iContent;
    }

    /// <summary>
    /// 180 bytes: a type code, an id, four ints, two user ids and a 64-byte call id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_OpenDialog
    {
        public int iType;             // BVSDKAdapter.GARNEMEX_PUCFG_DIALOG_TYPE_*
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iChannelIndex;
        public int iAVStreamDir;
        public int bRecord;
        public int iApplierID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szApplyerUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szApplyeeUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szCallID;
    }

    /// <summary>
    /// 288 bytes: a 32-byte id and a 256-byte path.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Picture
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szFilePath;
    }

    #endregion

    #region alarm events and link actions

    /// <summary>
    /// Three ints sit between the ids and the GARNEMEX_WallTime, and the 256-byte description comes
    /// last, so the size follows the time type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Source
    {
        public int iEventType;        // GARNEMEX_Event_Type
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevID;
        public int iSubDevIdx;
        public int iValue;
        public int bEnd;
        public GARNEMEX_WallTime stTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szEventDesc;
    }

    /// <summary>
    /// Embeds a whole event source by value, so any change to GARNEMEX_Event_Source shifts every
    /// field after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_SourceSaved
    {
        public int iEventIndex;
        public GARNEMEX_Event_Source stEvent;
        public int bProcessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szProcesserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szProcesserDesc;
    }

    /// <summary>
    /// Four ints and one pointer, 20 bytes in a 32-bit process and 24 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Event_Action
    {
        public int iAction;           // GARNEMEX_Event_ActionType
        public int iCount;
        public int iDelay;
        public int iInterval;
        /// <summary>
        /// Read it with PtrToStructure using the action type that iAction selects; picking another
        /// type reads the same bytes with the wrong field boundaries.
        /// </summary>
        public IntPtr pAction;        // GARNEMEX_Event_Action_* of iAction
    }

    /// <summary>
    /// 44 bytes: a 32-byte id and three ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_PURecord
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iIndex;
        public int iPreRecord;
        public int iPostRecord;
    }

    /// <summary>
    /// 40 bytes: a 32-byte id and two ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_AlertOut
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iIndex;
        public int bAction;
    }

    /// <summary>
    /// Four 256-byte texts, 1024 bytes; each address line holds up to 255 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_Email
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szReceiverAddr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string sCcAddr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string sBccAddr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szTitle;
    }

    /// <summary>
    /// 1112 bytes: 88 bytes of id, ints and recorder id, plus the 1024-byte email block embedded
    /// inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_Snapshot
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iIndex;
        public int iDuration;
        public int bLocal;
        public int bUpload;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szNRUID;
        public int bEmail;
        public int bAttach;
        public GARNEMEX_Event_Action_Email stEmail;
    }

    /// <summary>
    /// 44 bytes: a 32-byte id and three ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_PTZ
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iIndex;
        public int iCommand;
        public int iParam;
    }

    /// <summary>
    /// 36 bytes: a 32-byte id and one int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_AudioOut
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iIndex;
    }

    /// <summary>
    /// Two 32-byte texts, 64 bytes; the card number allows 31 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_SMS
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szCardNum;
    }

    /// <summary>
    /// 292 bytes: a 32-byte id, a 256-byte text and one int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_ShowMsg
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szText;
        public int bSoundAlert;
    }

    /// <summary>
    /// 72 bytes, with ids and ints alternating: 32, 4, 32, 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_EventRecord
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPUID;
        public int iIndex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szNRUID;
        public int iFileLen;
    }

    /// <summary>
    /// 80 bytes: a 32-byte id, four ints and a 32-byte user id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_Action_OpenDialog
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iChannelIndex;
        public int iStreamIndex;
        public int iAVStreamDir;
        public int bRecord;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserID;
    }

    /// <summary>
    /// A 64-byte name and two ints, followed by two GARNEMEX_WallTime values.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Event_LinkAction_Base
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int bEnable;
        public int iType;             // 1 = alarm-in action
        public GARNEMEX_WallTime stBegin;
        public GARNEMEX_WallTime stEnd;
    }

    /// <summary>
    /// stWeek must hold 7 elements; the source and action lists each sit behind a pointer with its
    /// own count and are read element by element.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Event_LinkAction
    {
        public GARNEMEX_Event_LinkAction_Base stBase;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public Max_Time_Slice_Count[] stWeek;
        public int iSourceInterval;
        public int iSourceCount;
        public IntPtr pSource;        // GARNEMEX_Event_Source[iSourceCount]
        public int iActionCount;
        public IntPtr pAction;        // GARNEMEX_Event_Action[iActionCount]
    }

    /// <summary>
    /// Repeats the four trailing fields of GARNEMEX_Event_LinkAction in the same order, without the
    /// base block and the week table.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Event_LinkAction_Notify
    {
        public int iSourceCount;
        public IntPtr pSource;        // GARNEMEX_Event_Source[iSourceCount]
        public int iActionCount;
        public IntPtr pAction;        // GARNEMEX_Event_Action[iActionCount]
    }

    #endregion

    #region storage servers (NRU)

    /// <summary>
    /// A single seven-entry table that must be allocated with 7 elements before marshaling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_NRU_SCHEDULE_TIME
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public Max_Time_Slice_Count[] NruScheduleDay;
    }

    /// <summary>
    /// 100 bytes: a 32-byte id, a 64-byte name and one int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NRUCFG_NRUItem
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int iOnlineStatus;     // 1 = online
    }

    /// <summary>
    /// 76 bytes; an unsigned MB count reaches 4294967295 MB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NRUCFG_StorageMedia
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public uint iTotalSpace;      // MB
        public uint iFreeSpace;
        public int bInUse;
    }

    /// <summary>
    /// 344 bytes of texts and fourteen ints, plus the pointer; media entries are 76 bytes apart, so
    /// entry 2 starts at pStorageMedia + 152.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NRUCFG_NRUInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szManufacturer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szSoftwareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szHardwareVersion;
        public int iOnlineStatus;
        public int iNoSpaceRule;
        public int iReserveRecordDays;
        public int iReservePicDays;
        public int iReserveGPSDays;
        public int iRecordFileLength;
        public int iMinSpaceLimit;
        public int bAutoSaveAVStream;
        public int bAlwaysSaveAllGPS;
        public int iMaxTransferCount;
        public int iBandwidthLimit;
        public int iMaxDownloadCount;
        public int iFileFormat;
        public int iStorageMediaCount;
        public IntPtr pStorageMedia;  // GARNEMEX_NRUCFG_StorageMedia[iStorageMediaCount]
    }

    /// <summary>
    /// Four ints, 16 bytes per channel entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_NRUCFG_Storage_Channel
    {
        public int iChannelIndex;
        public int bRecordAudio;
        public int iDownFileType;
        public int iNetThrough;
    }

    /// <summary>
    /// 40 bytes in a 32-bit process and 44 in a 64-bit one; channel i is at pChannel + 16 * i.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NRUCFG_Storage_PU
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iChannelCount;
        public IntPtr pChannel;       // GARNEMEX_NRUCFG_Storage_Channel[iChannelCount]
    }

    /// <summary>
    /// Same three leading fields as GARNEMEX_NRUCFG_Storage_Schedule, without the week table and
    /// the device list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NRUCFG_Storage_Schedule_ListItem
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public GARNEMEX_WallTime stBegin;
        public GARNEMEX_WallTime stEnd;
    }

    /// <summary>
    /// Reading a full schedule takes two pointer hops: from pStoragePU to each device record, then
    /// from that record's pChannel to its channels, with the week table inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NRUCFG_Storage_Schedule
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public GARNEMEX_WallTime stBegin;
        public GARNEMEX_WallTime stEnd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public Max_Time_Slice_Count[] stWeek;
        public int iPUCount;
        public IntPtr pStoragePU;     // GARNEMEX_NRUCFG_Storage_PU[iPUCount]
    }

    #endregion

    #region more device configuration

    /// <summary>
    /// 84 bytes: a 64-byte name and five ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_GPSParam
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int iSupportSatelliteSignal;
        public int iSetupSatelliteSignal;
        public int bEnable;
        public int iReportInterval;
        public int iReportDistance;
    }

    /// <summary>
    /// Six ints, 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_GPSSpeedLimit
    {
        public int bEnable;
        public int bStopDetection;
        public int iMaxSpeed;
        public int iMinSpeed;
        public int iSpeedDelay;
        public int iAlarmInterval;
    }

    /// <summary>
    /// 264 bytes; each address holds up to 127 characters and is followed by its port.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Servers
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szRegisterServerAddr;
        public int iRegisterServerPort;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szUpdateServerAddr;
        public int iUpdateServerPort;
    }

    /// <summary>
    /// Five ints, 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_Power
    {
        public int iTurnOffDelay;
        public int iBatteryPower;
        public int iBatteryStatus;
        public int bLowPowerAlarm;
        public int iMinPowerAlarm;
    }

    /// <summary>
    /// The 8-byte image size sits inline ahead of four ints, 24 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_SnapshotParam
    {
        public GARNEMEX_ImageSize iImageSize;
        public int iQuality;
        public int iSequencePicCount;
        public int iSequenceInterval;
        public int iImageSizeIndex;
    }

    /// <summary>
    /// Four ints, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_ImageExposure
    {
        public int iMode;
        public int iShutter;
        public int iGain;
        public int iIris;
    }

    /// <summary>
    /// 80 bytes; the space fields are signed here, unlike the unsigned ones in
    /// GARNEMEX_NRUCFG_StorageMedia, so copying values between the two needs a cast, and the
    /// largest value is 2147483647 MB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Storage_Media
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szMediaName;
        public int iStorageMediaType;
        public int iTotalSpace;       // MB
        public int iFreeSpace;
        public int bFormated;
    }

    /// <summary>
    /// Five ints, 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_Storage_Rule
    {
        public int iNoSpaceRule;
        public int iAlarmSpace;
        public int iReserveDays;
        public int iRecordFileLength;
        public int bRecordGPS;
    }

    /// <summary>
    /// Two ints, 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_Storage_Format
    {
        public int iAction;
        public int iPercent;
    }

    /// <summary>
    /// Embeds GARNEMEX_RS232 by value before the type code, so its size follows that struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_SerialPort
    {
        public GARNEMEX_RS232 stRS232;
        public int iType;
    }

    /// <summary>
    /// Four ints, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_AudioOut
    {
        public int iChannelCount;
        public int iSamplesPerSec;
        public int iBitsPerSample;
        public int iVolume;
    }

    /// <summary>
    /// 192 bytes: two 32-byte texts and two 64-byte texts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_CarInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szLicencePlate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szVehicleType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szVIN_EngineNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szOwner;
    }

    /// <summary>
    /// Two ints, 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_MiscHardware
    {
        public int iType;
        public int iStatus;
    }

    /// <summary>
    /// Four ints, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_OnlineControlOne
    {
        public int iTrigger;
        public int iEvent;
        public int iOnlineTime;
        public int iThrough;
    }

    /// <summary>
    /// 292 bytes: a 32-byte card number, a 256-byte content text and one int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_OnlineEventSMS
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szCardNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szContent;
        public int bReply;
    }

    // remote device groups
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_GroupItem
    {
        /// <summary>
        /// 128 bytes, the same three leading fields that GARNEMEX_PUCFG_GroupInfo starts with.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szParentID;
    }

    /// <summary>
    /// A single 32-byte id, so pPU elements are 32 bytes apart in any process and element 5 starts
    /// at offset 160.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_GroupPU
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPUID;
    }

    /// <summary>
    /// 388 bytes plus the pointer: 392 in a 32-bit process and 396 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_GroupInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szParentID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szDescription;
        public int iPUCount;
        public IntPtr pPU;            // GARNEMEX_PUCFG_GroupPU[iPUCount]
    }

    /// <summary>
    /// 136 bytes of ints and texts plus the pointer; pKey is copied only as an address, with
    /// iKeyLen beside it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_EncryptKey
    {
        public int iSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szAlgoName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szKey;
        public int iKeyLen;
        public IntPtr pKey;
    }

    #endregion

    #region CMS, VTDU and decoders

    /// <summary>
    /// One int, 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_CMSCFG_BWList_Info
    {
        public int bEnableBW;
    }

    /// <summary>
    /// 48 bytes; iBWID is a C# long, so it is always 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_CMSCFG_BWList_Item
    {
        public long iBWID;
        public int bBlack;
        public int iObjType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szObjID;
    }

    /// <summary>
    /// List entries are 48 bytes apart, so entry 2 starts at pList + 96.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_CMSCFG_BWList
    {
        public int iCount;
        public IntPtr pList;          // GARNEMEX_CMSCFG_BWList_Item[iCount]
    }

    /// <summary>
    /// 104 bytes: three 32-byte ids and two ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_CMSCFG_DialogInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szRequestorID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTargetID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szVTDUID;
        public int iChannelIndex;
        public int iPathWay;
    }

    /// <summary>
    /// 104 bytes: an id, a name and two ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_VTDUCFG_VTDUItem
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int iDialogCount;
        public int iOnlineStatus;
    }

    /// <summary>
    /// 168 bytes: three texts and two ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_VTDUCFG_VTDUInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szSoftwareVersion;
        public int iTCPDataPort;
        public int iOnlineStatus;
    }

    /// <summary>
    /// 108 bytes: an id, a name and three ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_DECCFG_BaseInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDeviceID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int iDecChanCount;
        public int iDispChanCount;
        public int iOnlineStatus;
    }

    /// <summary>
    /// 264 bytes: five texts and two ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_DECCFG_DeviceInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDeviceID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szManufacturer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szSoftwareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szbluetoothAddr;
        public int iDecChanCount;
        public int iDispChanCount;
    }

    /// <summary>
    /// Eight ints, 32 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_DECCFG_Options
    {
        public int iTimeOut;
        public int iChanRetryCount;
        public int iRetryDelay;
        public int iCaptureVolume;
        public int bOSD;
        public int iDelayMax;
        public int iDelayMin;
        public int iDelayVsSmooth;
    }

    /// <summary>
    /// Four ints, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_DECCFG_DecoderParam
    {
        public int iDecChanIndex;
        public int bDecodeEnable;
        public int iPoolTime;
        public int iDecodeStatus;
    }

    /// <summary>
    /// Four ints, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_DECCFG_DisplayParam
    {
        public int iDispChanIndex;
        public int iAudioWindowIdx;
        public int iPlaybackVolume;
        public int iWindowMode;
    }

    #endregion
}
