using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// Interop structs of the native SDK for map regions (fences, lines), route paths and route plans.
// Same layout rules as BVSDKAdapter.Structs.cs. The lists the callers read (CoordPointList,
// PathInfoList) are properties over the pCoord/pPath arrays, not fields of the layout.
namespace SelraRix
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Path_Coord
    {
        public int iLatitude;         // degrees * 1e7
        public int iLongitude;

        public GARNEMEX_Path_Coord(int latitude, int longitude)
        {
            iLatitude = latitude;
            iLongitude = longitude;
        }

        public GARNEMEX_Path_Coord(double latitude, double longitude)
            : this((int)Math.Round(latitude * 1e7), (int)Math.Round(longitude * 1e7))
        {
        }

        public GARNEMEX_Path_Coord(decimal latitude, decimal longitude)
            : this((double)latitude, (double)longitude)
        {
        }

        // copies count coordinates from native memory
        internal static List<GARNEMEX_Path_Coord> ReadList(IntPtr pCoord, int count)
        {
            List<GARNEMEX_Path_Coord> list = new List<GARNEMEX_Path_Coord>();
            for (int i = 0; pCoord != IntPtr.Zero && i < count; i++)
            {
                list.Add((GARNEMEX_Path_Coord)Marshal.PtrToStructure(pCoord + i * Marshal.SizeOf(typeof(GARNEMEX_Path_Coord)), typeof(GARNEMEX_Path_Coord)));
            }
            return list;
        }

        // a native copy of the coordinates (owned by the SDK request that takes it)
        internal static IntPtr WriteList(List<GARNEMEX_Path_Coord> list)
        {
            if (list == null || list.Count == 0)
            {
                return IntPtr.Zero;
            }
            int size = Marshal.SizeOf(typeof(GARNEMEX_Path_Coord));
            IntPtr pCoord = Marshal.AllocHGlobal(size * list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                Marshal.StructureToPtr(list[i], pCoord + i * size, false);
            }
            return pCoord;
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Region_Base
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int iRegionType;       // BVMapRegionType: 1 line, 2 fence
        public int iVersion;

        public void SetInstance(string id, string name, int version, int regionType)
        {
            szID = id;
            szName = name;
            iVersion = version;
            iRegionType = regionType;
        }

        public bool Compare(GARNEMEX_Region_Base other)
        {
            return szID == other.szID;
        }

        // a native copy for a request
        public IntPtr GetCIntPtr()
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Region_Base)));
            Marshal.StructureToPtr(this, ptr, false);
            return ptr;
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Path_Base
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPathName;
        public int bEnable;
        public int iActionType;       // limit type of the path
        public int iWidth;            // mm
        public int iMaxSpeed;         // mm/s
        public int iMinSpeed;
        public int iBufferTime;       // s

        // width in metres, speeds in km/h
        public void SetInstance(string id, string name, bool isEnable, int actionType, double width, double maxSpeed, double minSpeed, int bufferTime)
        {
            szID = id;
            szPathName = name;
            bEnable = isEnable ? 1 : 0;
            iActionType = actionType;
            iWidth = (int)Math.Round(width * 1000);
            iMaxSpeed = (int)Math.Round(maxSpeed * 1000 / 3.6);
            iMinSpeed = (int)Math.Round(minSpeed * 1000 / 3.6);
            iBufferTime = bufferTime;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Path_Info
    {
        public GARNEMEX_Path_Base szBase;
        public int iCoordCount;
        public IntPtr pCoord;         // GARNEMEX_Path_Coord[iCoordCount]

        // The points, read from pCoord (not part of the layout). Setting them writes a native copy
        // the struct keeps (pCoord, iCoordCount); copies of the struct share it.
        public List<GARNEMEX_Path_Coord> CoordPointList
        {
            get { return GARNEMEX_Path_Coord.ReadList(pCoord, iCoordCount); }
            set
            {
                iCoordCount = value == null ? 0 : value.Count;
                pCoord = GARNEMEX_Path_Coord.WriteList(value);
            }
        }

        public void SetInstance(GARNEMEX_Path_Base pathBase, List<GARNEMEX_Path_Coord> coordList)
        {
            szBase = pathBase;
            CoordPointList = coordList;
        }
    }

    // The paths of a region as the callers see them: a list over the region's pPath block. Sort
    // also reorders that block, so that the region (and its copies) keep the sorted order.
    public class GARNEMEX_Path_Info_List : List<GARNEMEX_Path_Info>
    {
        private readonly IntPtr m_pPath;

        public GARNEMEX_Path_Info_List(IEnumerable<GARNEMEX_Path_Info> paths)
            : base(paths)
        {
        }

        internal GARNEMEX_Path_Info_List(IntPtr pPath, int count)
        {
            m_pPath = pPath;
            int size = Marshal.SizeOf(typeof(GARNEMEX_Path_Info));
            for (int i = 0; pPath != IntPtr.Zero && i < count; i++)
            {
                Add((GARNEMEX_Path_Info)Marshal.PtrToStructure(pPath + i * size, typeof(GARNEMEX_Path_Info)));
            }
        }

        public new void Sort(Comparison<GARNEMEX_Path_Info> comparison)
        {
            base.Sort(comparison);
            int size = Marshal.SizeOf(typeof(GARNEMEX_Path_Info));
            for (int i = 0; m_pPath != IntPtr.Zero && i < Count; i++)
            {
                Marshal.StructureToPtr(this[i], m_pPath + i * size, false);
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GARNEMEX_Region_Info
    {
        public GARNEMEX_Region_Base stBase;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public GARNEMEX_DayTimeSlice_OneDay[] stWeek;
        public int iPathCount;
        public IntPtr pPath;          // GARNEMEX_Path_Info[iPathCount], each with its pCoord

            [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GARNEMEX_DayTimeSlice_OneDay
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public GARNEMEX_DayTimeSlice[] stOneDay;
        }

        // The paths, read from pPath (not part of the layout): null when the region has no path
        // block (a region made from its base alone), else a list of iPathCount paths. Setting them
        // writes a native copy the struct keeps (pPath, iPathCount; each path keeps its pCoord);
        // copies of the struct share it.
        public GARNEMEX_Path_Info_List PathInfoList
        {
            get { return pPath == IntPtr.Zero ? null : new GARNEMEX_Path_Info_List(pPath, iPathCount); }
            set
            {
                iPathCount = value == null ? 0 : value.Count;
                pPath = IntPtr.Zero;
                if (value != null)
                {
                    int size = Marshal.SizeOf(typeof(GARNEMEX_Path_Info));
                    // at least one byte, so that an empty list stays a list
                    pPath = Marshal.AllocHGlobal(Math.Max(1, size * value.Count));
                    for (int i = 0; i < value.Count; i++)
                    {
                        Marshal.StructureToPtr(value[i], pPath + i * size, false);
                    }
                }
            }
        }

        public void SetInstance(GARNEMEX_Region_Base regionBase, List<GARNEMEX_Path_Info> pathInfoList)
        {
            stBase = regionBase;
            PathInfoList = pathInfoList == null ? null : new GARNEMEX_Path_Info_List(pathInfoList);
        }

        // the region with its paths and coordinates copied out of the SDK's memory
        public GARNEMEX_Region_Info Copy()
        {
            GARNEMEX_Region_Info info = this;
            GARNEMEX_Path_Info_List paths = new GARNEMEX_Path_Info_List(new GARNEMEX_Path_Info[0]);
            int size = Marshal.SizeOf(typeof(GARNEMEX_Path_Info));
            for (int i = 0; pPath != IntPtr.Zero && i < iPathCount; i++)
            {
                GARNEMEX_Path_Info path = (GARNEMEX_Path_Info)Marshal.PtrToStructure(pPath + i * size, typeof(GARNEMEX_Path_Info));
                path.CoordPointList = path.CoordPointList;
                paths.Add(path);
            }
            info.PathInfoList = paths;
            return info;
        }

        // a native copy of the region for a request (its paths and points are in the struct's own
        // native memory already)
        public IntPtr GetCoordCIntPtr()
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Region_Info)));
            Marshal.StructureToPtr(this, ptr, false);
            return ptr;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Route_Path
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        public int iRouteType;        // BVMapRegionType
        public int iWidth;
        public int iCoordSize;
        public IntPtr pCoord;         // GARNEMEX_Path_Coord[iCoordSize]

        public List<GARNEMEX_Path_Coord> CoordPointList
        {
            get { return GARNEMEX_Path_Coord.ReadList(pCoord, iCoordSize); }
        }

        public bool Compare(GARNEMEX_Route_Path other)
        {
            return szID == other.szID;
        }

        public bool Compare(string id)
        {
            return szID == id;
        }

        public IntPtr GetCIntPtr()
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Route_Path)));
            Marshal.StructureToPtr(this, ptr, false);
            return ptr;
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct GARNEMEX_Route_Plan
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTargetID;     // device
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szRoutePathID;
        public int iActionType;
        public int bEnable;
        public GARNEMEX_WallTime stBeginTime;
        public GARNEMEX_WallTime stEndTime;

        public bool Compare(GARNEMEX_Route_Plan other)
        {
            return szID == other.szID;
        }

        public IntPtr GetCIntPtr()
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Route_Plan)));
            Marshal.StructureToPtr(this, ptr, false);
            return ptr;
        }
    }
}
