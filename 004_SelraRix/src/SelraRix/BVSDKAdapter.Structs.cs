/*
 * Declares the value types that mirror native SDK structures for sessions and commands, searches,
 * devices and dialogs. Code fills them before a native call or reads them from pointers a callback
 * delivers. Many structs nest others by value, so changing one struct shifts the size and field
 * offsets of every struct that contains it. IntPtr fields are 4 bytes in a 32-bit process and 8 in
 * a 64-bit one, so any struct holding one has two sizes. Pointer fields that hold arrays pair with
 * a count field, and elements are read by stepping Marshal.SizeOf of the element type.
 */
using System;
using System.Runtime.InteropServices;

// Interop structs of the native client SDK (ManagedLayer.dll): the memory the code hands to the SDK
// and reads back from its callbacks. Layout: sequential, Pack = 1 (native side: #pragma pack(1)),
// int = int32, long = int64, IntPtr = pointer, ByValTStr = char[N] (UTF-8, NUL terminated),
// ByValArray = inline array.
namespace SelraRix
{
    #region session, commands, notifications

    /// <summary>
    /// With Pack = 1 the fields sum to 496 bytes. ByValTStr text longer than SizeConst - 1
    /// characters is cut to fit the terminator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_ServerParam
    {
        public int iSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szClientID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserAgent;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szServerAddr;
        public int iServerPort;
        public int iCmdProtoType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPassword;
        public int iTimeOut;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUkeyID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUkeyCode;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_SessionInfo
    {
        /// <summary>
        /// The embedded server parameters occupy the first 496 bytes, so szServerName starts at
        /// offset 496.
        /// </summary>
        public GARNEMEX_ServerParam ServerParam;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szServerName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szServerID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szServerVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szDomain;
        public int iApplierID;
        public long iLoginTime;   // milliseconds since 1970 (UTC)
        public long iOnlineTime;  // milliseconds online
    }

    // platform configuration read by ManagedLayer_Get_SEConfData
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SEConfData
    {
        public int iSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szSection;
        /// <summary>
        /// Each SEConKvp is 64 + 256 = 320 bytes, so element i is at KvpList + i × 320.
        /// </summary>
        public IntPtr KvpList;    // SEConKvp[iKvpCount]
        public int iKvpCount;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SEConKvp
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szValue;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_CmdMsgContent
    {
        /// <summary>
        /// Points to another block of the same layout, so one message's content can be linked
        /// across several blocks.
        /// </summary>
        public IntPtr pNext;      // GARNEMEX_CmdMsgContent*
        public int iDataCount;
        public IntPtr pData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Command
    {
        /// <summary>
        /// The total size depends on pointer width because stMsgContent and pUserData hold IntPtr
        /// fields.
        /// </summary>
        public int iSize;
        public int iMethod;
        public int iSubMethod;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szSourceID;
        public int iSourceID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTargetID;
        public int iTargetIndex;
        public int iTimeOut;
        public GARNEMEX_CmdMsgContent stMsgContent;
        public IntPtr pUserData;
        /// <summary>
        /// A ByValArray that holds a managed array must have exactly SizeConst elements, here 2; a
        /// different length makes marshalling throw ArgumentException.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] iReserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Event_SessionCmd
    {
        /// <summary>
        /// The result code can be tested with BVSDKAdapter.SUCCEEDED, which treats negative values
        /// as failure.
        /// </summary>
        public int iResult;
        public int iPercent;
        public GARNEMEX_CmdMsgContent stContent;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_NotifyMsgContent
    {
        public int iSubMethod;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szSourceID;
        public int iSourceIndex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTargetID;
        public int iTargetIndex;
        public GARNEMEX_CmdMsgContent stMsgContent;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Event_Common
    {
        public int errorCode;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_WallTime
    {
        public int iYear;
        public int iMonth;
        public int iDay;
        public int iHour;
        public int iMinute;
        public int iSecond;

        /// <summary>
        /// No validation is done; "D4" and "D2" pad with zeros, so year 7, month 3, day 5 at
        /// 9:04:00 gives "0007-03-05 09:04:00". WallTimeValidCheck tests the fields for a real date
        /// first.
        /// </summary>
        public string ToTimeString()
        {
            return iYear.ToString("D4") + "-" + iMonth.ToString("D2") + "-" + iDay.ToString("D2") + " "
                + iHour.ToString("D2") + ":" + iMinute.ToString("D2") + ":" + iSecond.ToString("D2");
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_CMSCFG_WallTime
    {
        /// <summary>
        /// Each wall time is six ints, 24 bytes, so the pair is 48 bytes.
        /// </summary>
        public GARNEMEX_WallTime stRequsterTime;
        public GARNEMEX_WallTime stCMSTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_DayTimeSlice
    {
        public byte cHourBegin;
        public byte cMinuteBegin;
        public byte cSecondBegin;
        public byte cHourEnd;
        public byte cMinuteEnd;
        public byte cSecondEnd;
        /// <summary>
        /// The reserved short pads each slice to 8 bytes.
        /// </summary>
        public short iReserved;
    }

    // the six time slices of one day
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Max_Time_Slice_Count
    {
        /// <summary>
        /// Six 8-byte slices make 48 bytes; the managed array must hold exactly 6 elements when
        /// marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public GARNEMEX_DayTimeSlice[] maxTimeSlice;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Rect
    {
        /// <summary>
        /// Unlike GARNEMEX_PUCFG_EncodeRectParam, this rectangle stores right and bottom edges
        /// instead of width and height.
        /// </summary>
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    #endregion

    #region searches

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_SearchInfo
    {
        public int iType;         // BVSDKAdapter.GARNEMEX_SEARCH_TYPE
        public int iPostition;
        public int iCount;
        public int iTotalCount;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Search_Request
    {
        /// <summary>
        /// The buffer is fixed at 1024 bytes, so a filter struct larger than that cannot be copied
        /// in; GARNEMEX_Search_PUListFilter, at 4 + 8 + 8 + 64 + 32 = 116 bytes, fits.
        /// </summary>
        public const int DATA_SIZE = 1024;

        public GARNEMEX_SearchInfo stSearchInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DATA_SIZE)]
        public byte[] pData;      // the filter struct of the search type, copied in

        public static byte[] CreateDataArray()
        {
            // Returns exactly DATA_SIZE bytes, the length the ByValArray layout requires for
            // pData.
            return new byte[DATA_SIZE];
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Search_Response
    {
        public GARNEMEX_SearchInfo stSearchInfo;
        public int iCount;
        public IntPtr pData;      // iCount result structs of the search type
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Search_PUListFilter
    {
        public int iOnlineStatus;
        /// <summary>
        /// With Pack = 1 the longs follow the int with no padding, so iTimeBegin sits at offset 4.
        /// </summary>
        public long iTimeBegin;
        public long iTimeEnd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szIDOrName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szGroupID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Search_UAListFilter
    {
        /// <summary>
        /// Two 64-byte inline strings make this filter 128 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szDevIDOrName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserIDOrName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Search_UAInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szDevName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szUserName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Search_UserFilter
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szGroupId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Search_IMMsgFilter
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szSendUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szSendDevID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szRecvUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szRecvDevID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szConfID;
        public long iStartTime;
        public long iEndTime;
        public int iHasBeenRecv;
        public int iMsgType;
        public int iOption;
        /// <summary>
        /// Despite its name, this field is an inline 256-byte string, not a nested struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string stMsgContent;
    }

    // one history message of an IM search (ID strings are char* of 32 bytes)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Search_IMMsg
    {
        /// <summary>
        /// Unlike the filter, the IDs here are pointers, not inline arrays, so their text has to be
        /// read through each pointer.
        /// </summary>
        public IntPtr szSendUserID;
        public IntPtr szSendDevID;
        public IntPtr szRecvUserID;
        public IntPtr szRecvDevID;
        public IntPtr szConfID;
        public int iHasBeenRecv;
        public int iCombMsgOrder;
        public GARNEMEX_IM_Msg stMsg;
    }

    #endregion

    #region devices

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_ENCFG_Candidate
    {
        public uint s_ip;         // IPv4, host order
        public int iPort;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUChannelInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPUID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPUName;
        public int iChannelCount;
        /// <summary>
        /// Each GARNEMEX_PUOneChannelInfo is 64 + 4 + 4 + 4 = 76 bytes, so channel i is at pChannel
        /// + i × 76.
        /// </summary>
        public IntPtr pChannel;   // GARNEMEX_PUOneChannelInfo[iChannelCount]
        public int iOnlineStatus; // 1 = online
        public int iOnlineThrough;
        /// <summary>
        /// 45.5 degrees is stored as 455000000; ±180 degrees is 1,800,000,000, which still fits in
        /// an int.
        /// </summary>
        public int iLatitude;     // degrees * 1e7
        public int iLongitude;
        public GARNEMEX_WallTime stOnlineTime;
        public GARNEMEX_WallTime stBootTime;
        public GARNEMEX_ENCFG_Candidate stIPAddr;
        public int iAVCount;
        public int iVideoInCount;
        public int iAudioInCount;
        public int iAudioOutCount;
        public int iPTZCount;
        public int iSerialPortCount;
        public int iAlertInCount;
        public int iAlertOutCount;
        public int iStorageCount;
        public int iGPSCount;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUOneChannelInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int iChannelIndex;
        public int iMediaDir;     // BVCUEMediaDir bits
        public int iPTZIndex;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_DeviceInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szManufacturer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szProductName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szSoftwareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szHardwareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szbluetoothAddr;
        public int iPUType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iLanguage;       // languages the device offers
        public int iLanguageIndex;
        public int iLatitude;     // degrees * 1e7
        public int iLongitude;
        public int iChannelCount;
        public int iVideoInCount;
        public int iAudioInCount;
        public int iAudioOutCount;
        public int iAlertInCount;
        public int iAlertOutCount;
        public int iSerialPortCount;
        public int iGPSCount;
        public int iPTZCount;
        public int iStorageCount;
        public int iRadioCount;
        public int iWIFICount;
        public int iPresetCount;
        public int iCruiseCount;
        public int iAlarmLinkActionCount;
        public int bSupportSMS;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_GPSData
    {
        public GARNEMEX_WallTime stTime;
        public int bAntennaState;
        public int bOrientationState;
        public int iStarCount;
        public int iLatitude;     // degrees * 1e7
        public int iLongitude;
        public int iSpeed;
        /// <summary>
        /// For example 90.5 degrees is 90500 and a height of 12.34 m is 1234.
        /// </summary>
        public int iAngle;        // degrees * 1000
        public int iHeight;       // centimetres
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_PTZControl
    {
        public int iPTZCommand;   // PTZ_ControlCommand
        public int bStop;
        public int iParam1;
        /// <summary>
        /// This field is pointer-sized, so the struct is 20 bytes in a 32-bit process and 24 in a
        /// 64-bit one.
        /// </summary>
        public IntPtr iParam2;
        public int iParam3;

        public enum PTZ_ControlCommand
        {
            /// <summary>
            /// Only one command is declared here; iPTZCommand is a plain int, so other numbers,
            /// such as those in BVSDKAdapter.BVC_PTZ_COMMAND, can be passed without this enum.
            /// </summary>
            BVC_PTZC_CRUISE_SET = 20,
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Preset
    {
        public int iIndex;        // -1 = unused
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPreset;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_PUCFG_CruisePoint
    {
        /// <summary>
        /// The two shorts and an int make each point 8 bytes.
        /// </summary>
        public short iPreset;
        public short iSpeed;
        public int iDuration;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_Cruise
    {
        /// <summary>
        /// A cruise is 4 + 32 + 32 × 8 = 292 bytes.
        /// </summary>
        public const int MAX_POINTS = 32;

        public int iIndex;        // -1 = unused
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_POINTS)]
        public GARNEMEX_PUCFG_CruisePoint[] stPoints;

        public void init()
        {
            // A default instance has a null stPoints; init sets the index to -1 and allocates
            // exactly MAX_POINTS points with iPreset -1, leaving iSpeed and iDuration at 0.
            iIndex = -1;
            szName = "";
            stPoints = new GARNEMEX_PUCFG_CruisePoint[MAX_POINTS];
            for (int i = 0; i < MAX_POINTS; i++)
            {
                stPoints[i].iPreset = -1;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_RS232
    {
        public int iDataBit;
        public int iStopBit;
        public int iParity;
        public int iFlowControl;
        public int iBaudRate;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_PUCFG_PTZAttr
    {
        /// <summary>
        /// The whole struct is 64 + 4 + 4 + 20 + 256 × 36 + 32 × 292 + 4 = 18,656 bytes. Every
        /// array must have its exact SizeConst length, and each cruise needs its own 32-point
        /// array, for example by calling init on each one.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] iPTZProtocolAll;
        public int iPTZProtocolIndex;
        public int iAddress;
        public GARNEMEX_RS232 stRS232;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public GARNEMEX_PUCFG_Preset[] szPreset;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public GARNEMEX_PUCFG_Cruise[] stCruise;
        public int iActiveCruiseID; // -1 = none
    }

    #endregion

    #region dialogs

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_DialogTarget
    {
        /// <summary>
        /// Each target is 32 + 4 + 4 = 40 bytes, the step for walking GARNEMEX_DialogParam.pTarget.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        public int iIndexMajor;       // channel
        public int iIndexMinor;       // stream, -1 = any
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_FileTarget
    {
        public IntPtr pPathFileName;  // char*, remote file of a playback dialog
        public long iStartTime;
        public long iEndTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_DialogParam
    {
        /// <summary>
        /// pTarget must point to iTargetCount consecutive 40-byte targets that stay allocated while
        /// the native call reads them.
        /// </summary>
        public int iSize;
        public IntPtr hSession;
        public int iTargetCount;
        public IntPtr pTarget;        // GARNEMEX_DialogTarget[iTargetCount]
        public GARNEMEX_FileTarget stFileTarget;
        public int iAVStreamDir;      // BVCUEMediaDir bits
        public int iAVStreamWay;
        public int bOverTCP;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szCallID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPassword;
        /// <summary>
        /// These four fields take raw function pointers. A delegate converted with
        /// Marshal.GetFunctionPointerForDelegate must stay referenced while native code can call
        /// it.
        /// </summary>
        public IntPtr afterRecv;
        public IntPtr afterDecode;
        public IntPtr afterRender;
        public IntPtr OnEvent;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_DialogControlParam_Network
    {
        public int iTimeOut;          // milliseconds
        public int iDelayMax;
        public int iDelayMin;
        public int iDelayVsSmooth;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Display_Rect
    {
        /// <summary>
        /// Same 16-byte layout as GARNEMEX_Rect, with right and bottom edges.
        /// </summary>
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Display_Param
    {
        public int iDisplayMode;
        public int fMulZoom;
        public int iAngle;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_DialogControlParam_Render
    {
        /// <summary>
        /// A window handle is pointer-sized, so this part is 44 bytes in a 32-bit process and 48 in
        /// a 64-bit one.
        /// </summary>
        public IntPtr hWnd;
        public GARNEMEX_Display_Rect rcDisplay;
        public int iPlackbackVolume;
        public int iCaptureVolume;
        public int bDisableAVSync;
        public GARNEMEX_Display_Param stDisplayParam;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_DialogControlParam_Storage
    {
        /// <summary>
        /// A path longer than 255 characters is cut to fit the inline 256-byte field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szFilePath;
        public int iFileLenInSeconds;
        public int iFileFormat;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_DialogControlParam
    {
        /// <summary>
        /// The nested parts total 4 + 16 + render + 264 bytes: 328 in a 32-bit process and 332 in a
        /// 64-bit one.
        /// </summary>
        public int iSize;
        public GARNEMEX_DialogControlParam_Network stNetwork;
        public GARNEMEX_DialogControlParam_Render stRender;
        public GARNEMEX_DialogControlParam_Storage stStorage;
    }

    #endregion
}
