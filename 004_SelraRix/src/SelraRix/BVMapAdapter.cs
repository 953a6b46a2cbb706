/*
 * Binds the map part of ManagedLayer.dll with cdecl imports, mirrors its structs and code sets,
 * and adds a few helpers. The handle that ManagedLayer_BVMapInit writes back is the first argument
 * of every later call. ManagedLayer_BVMapCreate, AddPoint and CreateLine write new map, point and
 * line handles through ref parameters, and those handles select the object in later update,
 * control and delete calls. Structs go in by ref where an import says so and otherwise as IntPtr,
 * which the caller must fill and free itself. The helpers build icon paths and check results and
 * coordinates without calling the SDK.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraRix
{
    /// <summary>
    /// The electronic map of the native SDK (ManagedLayer.dll, ManagedLayer_BVMap*): one map SDK
    /// handle from ManagedLayer_BVMapInit, maps created in window handles, points and lines on them.
    /// Map events come back through the OnEvent callback given to ManagedLayer_BVMapInit.
    /// Structs: sequential, Pack = 1, like the other SDK structs.
    /// </summary>
    public static class BVMapAdapter
    {
        // ZFY (body camera) info query, as CuToInterface.queryResultFailed receives it
        public const int SUBMETHOD_GARNEMEX_REVIEW_PUCFG_ZFY = BVCUSDK.GARNEMEX_METHOD_PUCFG_ZFYINFO_GET;

        // map event: handle of the map/point/line, BVMAP_EventHandle_Type, BVMAP_Event_Type, BVMAP_Message*
        public delegate int OnEvent(IntPtr handle, int handleType, int eventType, IntPtr message);

        /// <summary>
        /// These values are passed as mapType to ManagedLayer_BVMapInit.
        /// </summary>
        public static class BVMAP_Map_Type
        {
            public const int BVMAP_MAP_TYPE_BAIDU = 0;
            public const int BVMAP_MAP_TYPE_GOOGLE = 1;
            public const int BVMAP_MAP_TYPE_FLASH = 2;
            public const int BVMAP_MAP_TYPE_GAODE = 3;
            public const int BVMAP_MAP_TYPE_BAIDU_OFFLINE = 4;
            public const int BVMAP_MAP_TYPE_OSM_OFFLINE = 5;
        }

        // numbered as 001's map facades number the engine's events (MAPEventType)
        public enum BVMAP_Event_Type
        {
            /// <summary>
            /// These values arrive as eventType in OnEvent; a number absent here still casts to
            /// this enum but has no name.
            /// </summary>
            BVMAP_EVENT_MOUSE_LBUTTON_CLICK = 1,
            BVMAP_EVENT_MOUSE_RBUTTON_CLICK = 3,
            BVMAP_EVENT_MOVE_MARKER = 4,
            BVMAP_EVENT_DOMAP_FINISH = 5,
            BVMAP_EVENT_MARKER_ANMATION = 7,
        }

        /// <summary>
        /// Tells which kind of handle OnEvent's first argument is: the map, a point or a line
        /// handle from the calls below.
        /// </summary>
        public enum BVMAP_EventHandle_Type
        {
            BVMAP_EVENTHANDLE_MAP = 0,
            BVMAP_EVENTHANDLE_POINT = 1,
            BVMAP_EVENTHANDLE_LINE = 2,
        }

        public enum BVMAP_ERROR_CODE
        {
            BVMAP_ERROR_NOT_SUPPORT = -2,
        }

        // 16 track colours from NAVY to LEMON_CHIFFON
        public enum BVMAP_Line_Color
        {
            /// <summary>
            /// Stored as an int in BVMAP_LineOptions.iColor; only the two ends of the range are
            /// named.
            /// </summary>
            BVMAP_LINE_COLOR_NAVY = 1,
            BVMAP_LINE_COLOR_LEMON_CHIFFON = 16,
        }

        public enum BVMAP_Line_Style
        {
            BVMAP_LINE_STYPE_SOLID = 1,
        }

        public enum IMAGE_TYPE
        {
            /// <summary>
            /// GetGpsMapImage returns begin.png for this value and end.png for any other.
            /// </summary>
            MAP_I_B_MARKER = 0,     // track begin
            MAP_I_R_MARKER,         // track end
        }

        /// <summary>
        /// Two doubles, 16 bytes, with latitude first; a swapped pair still marshals but puts each
        /// value in the other's place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BVMAP_Point
        {
            public double dLat;
            public double dLng;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct BVMAP_Picture
        {
            /// <summary>
            /// ByValTStr puts a fixed 260-byte ANSI buffer inline; a longer string is cut to 259
            /// characters plus the terminating zero.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string sPicture;   // image file
            public int iWidth;
            public int iHeight;
            public int iAnchorX;
            public int iAnchorY;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct BVMAP_PointInfo
        {
            /// <summary>
            /// With Pack = 1 the fields lie back to back, so Marshal.SizeOf gives 4 + pointer size
            /// + 64 + 128 + 276 = 476 bytes in a 32-bit process and 480 in a 64-bit one, where the
            /// picture counts 260 + 4 × 4.
            /// </summary>
            public int iSize;
            public IntPtr pMap;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string sID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string sName;
            /// <summary>
            /// The picture struct is embedded by value, not pointed to.
            /// </summary>
            public BVMAP_Picture szPicture;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct BVMAP_PointParam
        {
            public int iSize;
            public BVMAP_Point stPoint;
            public double dDirection;
            public double dSpeed;
            public double dHeight;
            /// <summary>
            /// A 2-byte short; with no padding the 32-byte time buffer starts right after it, for 4
            /// + 16 + 3 × 8 + 2 + 32 + 1024 = 1102 bytes in all.
            /// </summary>
            public short iShowSummaryInfo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string sGpsTime;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string sDescription;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BVMAP_LineOptions
        {
            public int iSize;
            public int iColor;        // BVMAP_Line_Color
            public int iStyle;        // BVMAP_Line_Style
            public int iWeight;
            /// <summary>
            /// A 4-byte float, which makes the struct 20 bytes.
            /// </summary>
            public float fOpacity;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct BVMAP_LineInfo
        {
            public int iSize;
            public IntPtr pMap;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string sID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string sName;
            public BVMAP_LineOptions szLine;
            public int iMaxPointCount;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct BVMAP_LineParam
        {
            public int iSize;
            public int bShowInfo;
            public int bCleanOldPoints;
            public int iPoint;
            /// <summary>
            /// Must address unmanaged memory holding iPoint BVMAP_Point values back to back, 16
            /// bytes each (three points need 48 bytes), and that memory must still be allocated
            /// when the call reads it.
            /// </summary>
            public IntPtr pPoint;     // BVMAP_Point[iPoint]
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string sDescription;
            public int iPolyType;     // 0 polyline, 1 polygon
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BVMAP_LineControlParam
        {
            public IntPtr pLine;      // BVMAP_LineOptions*
            /// <summary>
            /// Read it back by copying bytes up to the terminating zero and decoding them as UTF-8;
            /// ANSI decoding would garble names outside ASCII.
            /// </summary>
            public IntPtr spName;     // char*, UTF-8
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BVMAP_Message
        {
            /// <summary>
            /// OnEvent's message pointer points to this; iCount counts the items at pData, whose
            /// layout depends on the event.
            /// </summary>
            public int iCount;
            public IntPtr pData;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BVMAP_DragData
        {
            public BVMAP_Point stPoint;
            public int bEnd;
        }

        #region imports
        /// <summary>
        /// The map parameter goes through BVSDKAdapter.Utf8ZMarshaler. Events are delivered through
        /// a function pointer made from the onEvent delegate, and that pointer is valid only while
        /// the delegate object is reachable, so the caller has to hold a reference to it for as
        /// long as events can arrive.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapInit(int mapType, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(BVSDKAdapter.Utf8ZMarshaler))] byte[] mapParam, ref IntPtr hMapSdk, OnEvent onEvent);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapFinish(IntPtr hMapSdk);
        /// <summary>
        /// The new map handle is written to hMap; hWnd is the window the map is created in.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapCreate(IntPtr hMapSdk, ref IntPtr hMap, IntPtr hWnd, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(BVSDKAdapter.Utf8ZMarshaler))] byte[] mapName);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapDelete(IntPtr hMapSdk, IntPtr hMap);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapUpdate(IntPtr hMapSdk, IntPtr hMap, ref BVMAP_Point center, int zoom, int flags);
        /// <summary>
        /// pointInfo and pointParam are marshalled by ref, so the structs, strings included, are
        /// copied in for the call; the new point handle comes back through hPoint.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapAddPoint(IntPtr hMapSdk, ref IntPtr hPoint, ref BVMAP_PointInfo pointInfo, ref BVMAP_PointParam pointParam, int dragAble);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapUpdatePoint(IntPtr hMapSdk, IntPtr hPoint, ref BVMAP_PointParam pointParam);
        /// <summary>
        /// This import takes a raw pointer, so the caller allocates
        /// Marshal.SizeOf(BVMAP_PointParam), which is 1102 bytes. The caller then passes the
        /// pointer, reads the result with Marshal.PtrToStructure and frees the memory.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapGetPointParam(IntPtr hMapSdk, IntPtr hPoint, IntPtr pPointParam);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapDelPoint(IntPtr hMapSdk, IntPtr hPoint);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapShowPointMsgBox(IntPtr hMapSdk, IntPtr hPoint, int show);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlPoint(IntPtr hMapSdk, IntPtr hPoint, int show);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlPoint_Animation(IntPtr hMapSdk, IntPtr hPoint, int animation);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlPoint_Flicker(IntPtr hMapSdk, IntPtr hPoint, int flicker, int interval, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(BVSDKAdapter.Utf8ZMarshaler))] byte[] desc);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlPoint_drag(IntPtr hMapSdk, IntPtr hPoint, int dragAble);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlPoint_name(IntPtr hMapSdk, IntPtr hPoint, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(BVSDKAdapter.Utf8ZMarshaler))] byte[] name);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlPoint_picture(IntPtr hMapSdk, IntPtr hPoint, IntPtr pPicture);
        /// <summary>
        /// Both structs go in as IntPtr: the caller marshals BVMAP_LineInfo and BVMAP_LineParam
        /// into unmanaged memory, together with the point array that pPoint refers to.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapCreateLine(IntPtr hMapSdk, ref IntPtr hLine, IntPtr pLineInfo, IntPtr pLineParam);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapUpdateLine(IntPtr hMapSdk, IntPtr hLine, IntPtr pLineParam);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapGetLineParam(IntPtr hMapSdk, IntPtr hLine, ref BVMAP_LineParam lineParam);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapUpdateLineParam(IntPtr hMapSdk, IntPtr hLine, ref BVMAP_LineParam lineParam);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapGetLineCtrlParam(IntPtr hMapSdk, IntPtr hLine, ref BVMAP_LineControlParam ctrlParam);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapUpdateLineCtrlParam(IntPtr hMapSdk, IntPtr hLine, ref BVMAP_LineControlParam ctrlParam);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlLineEnableEdit(IntPtr hMapSdk, IntPtr hLine, int editAble);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapControlLineFlicker(IntPtr hMapSdk, IntPtr hLine, int flicker, int interval, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(BVSDKAdapter.Utf8ZMarshaler))] byte[] desc);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapDeleteLine(IntPtr hMapSdk, IntPtr hLine);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVMapClearAllLines(IntPtr hMapSdk, IntPtr hMap);
        #endregion

        /// <summary>
        /// Map results use the same success test as BVSDKAdapter.
        /// </summary>
        public static bool Success(int result)
        {
            return BVSDKAdapter.SUCCEEDED(result);
        }

        // a latitude or longitude in degrees; the map uses values outside this range (e.g. -200,
        // 200) for "no position"
        public static bool ValidLatLngValue(double value)
        {
            // The bounds are inclusive and the same for both axes: 180 passes, 180.5 fails, and a
            // latitude of 120 also passes.
            return value >= -180.0 && value <= 180.0;
        }

        // moves the map centre to the point, keeping zoom and selection
        public static int BVMapUpdate_Adapter(IntPtr hMapSdk, IntPtr hMap, ref BVMAP_Point center)
        {
            return ManagedLayer_BVMapUpdate(hMapSdk, hMap, ref center, -1, 0);
        }

        // the device icon for a heading (degrees, 0 = north) and speed, relative to the program folder
        public static string GetGpsMapImage(string mapIcon, double direction, double speed)
        {
            // A zero or negative speed picks the stop icon whatever the heading.
            if (speed <= 0)
            {
                return MapIconFolder(mapIcon) + "stop.png";
            }
            // Normalises the heading to 0..360 and rounds it to one of eight 45° sectors: -30
            // gives 330, then 7.33 and dir7, while 350 gives 7.78, rounded to 8, which % 8 turns
            // into dir0. Math.Round rounds halves to even, so 22.5 gives dir0 and 67.5 gives dir2.
            int sector = (int)Math.Round(((direction % 360) + 360) % 360 / 45.0) % 8;
            return MapIconFolder(mapIcon) + "dir" + sector + ".png";
        }

        // the begin or end marker of a track
        public static string GetGpsMapImage(string mapIcon, IMAGE_TYPE type)
        {
            return MapIconFolder(mapIcon) + (type == IMAGE_TYPE.MAP_I_B_MARKER ? "begin.png" : "end.png");
        }

        private static string MapIconFolder(string mapIcon)
        {
            // A null or empty mapIcon falls back to the normal folder; GetGpsMapImage("car", 90,
            // 5) gives data\mapIcon\car\dir2.png.
            return "data\\mapIcon\\" + (string.IsNullOrEmpty(mapIcon) ? "normal" : mapIcon) + "\\";
        }
    }

    public enum eBVMapAdapterError
    {
        BVMAP_ADAPTER_NO_ERROR = 0,
    }

    /// <summary>
    /// Video overlay of the native SDK: the SDK asks for the time stamp text of a rendered frame.
    /// </summary>
    public static class BVDisplayAdapter
    {
        /// <summary>
        /// Same lifetime rule as OnEvent: the delegate given to ManagedLayer_DispSetDisplayFontFunc
        /// must stay referenced while the SDK can call it.
        /// </summary>
        public delegate void GetTimestamp(IntPtr dialog, long timeStamp);

        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_DispSetDisplayFontFunc(GetTimestamp getTimestamp);
    }
}
