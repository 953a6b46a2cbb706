/*
 * Sends region and route commands to the native SDK through BVSDKAdapter. Every method first reads
 * the SDK handle and the default session from the GlobalParam singleton. It then passes the SDK a
 * pointer built from its argument, or no payload at all for the list requests. When GlobalParam is
 * missing, the two methods that return int give -1 and the void methods return quietly. Four
 * methods also return quietly when the session or its DefaultSession is null. None of the get or
 * list methods returns data; they only issue the SDK call, so any reply is not seen by this class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SelraRix;

namespace SPMapFacade
{
    public class MapRegionCmd
    {
        /// <summary>
        /// Converts the app-level region with ConvertCmdApp and hands the SDK the pointer from
        /// GetCoordCIntPtr. The SDK's result is not returned or checked.
        /// </summary>
        public static void SendCmdAdd(MapRegionAPP mapRegionApp)
        {
            //发送添加区域指令
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            // Only GlobalParam itself is checked here; a null garnemexSession or DefaultSession throws
            // NullReferenceException instead of returning quietly.
            session = globalParam.garnemexSession.DefaultSession.session;
            var regionInfo = ConvertCmdApp(mapRegionApp);
            BVSDKAdapter.ManagedLayer_CuAddRegion(garnemexSdkHandle, session, regionInfo.GetCoordCIntPtr());
        }

        /// <summary>
        /// Builds the SDK region struct from the app object. Each path becomes a base record plus a
        /// coordinate list, kept in PathList order with points in PointList order. An empty
        /// PathList gives an empty path list, not null. SendCmdAdd and SendCmdSet(MapRegionAPP)
        /// both use it, so both send the same layout.
        /// </summary>
        private static GARNEMEX_Region_Info ConvertCmdApp(MapRegionAPP mapRegionApp)
        {
            GARNEMEX_Region_Base stBase = new GARNEMEX_Region_Base();
            stBase.SetInstance(mapRegionApp.ID, mapRegionApp.Name, mapRegionApp.Version, (int)mapRegionApp.RegionType);

            List<GARNEMEX_Path_Info> pathInfoList = new List<GARNEMEX_Path_Info>();
            foreach (var path in mapRegionApp.MapPathAppManage.PathList)
            {
                var pathBase = new GARNEMEX_Path_Base();
                pathBase.SetInstance(path.ID, path.Name, path.IsEnable, (int)path.PathType, path.PathWidth, path.MaxSpeed, path.MinSpeed, path.BufferTime);

                List<GARNEMEX_Path_Coord> coordList = new List<GARNEMEX_Path_Coord>();
                foreach (var point in path.PointList)
                {
                    Double lat = Convert.ToDouble(point.GpsPoint.Lat);
                    Double lng = Convert.ToDouble(point.GpsPoint.Lng);
                    GARNEMEX_Path_Coord coord = new GARNEMEX_Path_Coord(lat, lng);
                    coordList.Add(coord);
                }

                GARNEMEX_Path_Info pathInfo = new GARNEMEX_Path_Info();
                pathInfo.SetInstance(pathBase, coordList);
                pathInfoList.Add(pathInfo);
            }

            GARNEMEX_Region_Info regionInfo = new GARNEMEX_Region_Info();
            regionInfo.SetInstance(stBase, pathInfoList);
            // The schedule has seven day entries with six slices each. Only the first slice of
            // each entry is filled, spanning 00:00:00 to 23:59:59, so every entry covers the whole
            // day. The other five slices are left unset.
            regionInfo.stWeek = new GARNEMEX_Region_Info.GARNEMEX_DayTimeSlice_OneDay[7];
            for (int i = 0; i < regionInfo.stWeek.Length; i++)
            {
                regionInfo.stWeek[i].stOneDay = new GARNEMEX_DayTimeSlice[6];
                regionInfo.stWeek[i].stOneDay[0].cHourBegin = 0;
                regionInfo.stWeek[i].stOneDay[0].cMinuteBegin = 0;
                regionInfo.stWeek[i].stOneDay[0].cSecondBegin = 0;
                regionInfo.stWeek[i].stOneDay[0].cHourEnd = 23;
                regionInfo.stWeek[i].stOneDay[0].cMinuteEnd = 59;
                regionInfo.stWeek[i].stOneDay[0].cSecondEnd = 59;
            }
            return regionInfo;
        }

        /// <summary>
        /// Returns -1 without GlobalParam, otherwise the SDK's result code. It copies five fields
        /// into a fresh struct and marshals the coordinates into an unmanaged block that the struct
        /// points to.
        /// </summary>
        public static int SendCmdMod(GARNEMEX_Route_Path routePath)
        {
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return -1;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            //修改区域指令
            GARNEMEX_Route_Path routePathInfo = new GARNEMEX_Route_Path();
            routePathInfo.szID = routePath.szID;
            routePathInfo.szName = routePath.szName;
            routePathInfo.iRouteType = routePath.iRouteType;
            routePathInfo.iCoordSize = routePath.iCoordSize;
            routePathInfo.iWidth = routePath.iWidth;
            // The block holds iCoordSize coordinates, e.g. 3 points of a 16-byte struct take 48
            // bytes. If iCoordSize is larger than CoordPointList's count, the indexer in the loop
            // throws. If it is zero, the loop does not run.
            IntPtr coordPointsArrayPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Path_Coord)) * routePath.iCoordSize);
            for (int i = 0; i < routePath.iCoordSize; i++)
            {
                // Each coordinate is written at offset i * SizeOf(GARNEMEX_Path_Coord), e.g. the third
                // point at 2 * size.
                Marshal.StructureToPtr(new GARNEMEX_Path_Coord(routePath.CoordPointList[i].iLatitude, routePath.CoordPointList[i].iLongitude), coordPointsArrayPtr + i * Marshal.SizeOf(typeof(GARNEMEX_Path_Coord)), false);
            }
            // pCoord is set only after all points are written, so the struct copied next carries
            // the address of the filled block.
            routePathInfo.pCoord = coordPointsArrayPtr;

            // The whole struct, including the pCoord address, is then marshalled into its own
            // unmanaged buffer; this buffer's pointer is what the SDK receives.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Route_Path)));//在内存临时空间中创建动态可分配的空间
            Marshal.StructureToPtr(routePathInfo, p, false);//转化为位置（句柄）
            return BVSDKAdapter.ManagedLayer_CuModRoutePathInfo(garnemexSdkHandle, session, p);
        }

        /// <summary>
        /// Returns -1 without GlobalParam, otherwise the SDK's delete result. Unlike SendCmdMod, it
        /// passes the argument's own GetCIntPtr pointer and builds no copy.
        /// </summary>
        public static int SendCmdDel(GARNEMEX_Route_Path routePath)
        {
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return -1;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            //删除区域指令
            var result = BVSDKAdapter.ManagedLayer_CuDelRoutePathInfo(garnemexSdkHandle, session, routePath.GetCIntPtr());
            return result;
        }

        // 发送删除电子栅栏的命令
        public static void SendCmdDel(GARNEMEX_Region_Base baseRegion)
        {
            //发送删除区域指令
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            // Deletion is identified by the base record alone; the SDK's result is discarded.
            BVSDKAdapter.ManagedLayer_CuDelRegion(garnemexSdkHandle, session, baseRegion.GetCIntPtr());
        }

        /// <summary>
        /// Goes through ConvertCmdApp, so a set carries the same all-day schedule as an add.
        /// </summary>
        public static void SendCmdSet(MapRegionAPP mapRegionApp)
        {
            SendCmdSet(ConvertCmdApp(mapRegionApp));
        }

        /// <summary>
        /// Sends an already built struct as is, including whatever schedule it holds.
        /// </summary>
        public static void SendCmdSet(GARNEMEX_Region_Info mapRegionInfo)
        {
            //修改区域指令
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;
            BVSDKAdapter.ManagedLayer_CuSetRegion(garnemexSdkHandle, session, mapRegionInfo.GetCoordCIntPtr());
        }

        /// <summary>
        /// Builds a base record from the four values and requests that region's info; nothing comes
        /// back to the caller.
        /// </summary>
        public static void SendCmdGetInfo(string regionID, string regionName, int regionVersion, int regionType)
        {
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            //获取一个区域基本信息
            GARNEMEX_Region_Base stBase = new GARNEMEX_Region_Base();
            stBase.SetInstance(regionID, regionName, regionVersion, regionType);
            BVSDKAdapter.ManagedLayer_CuGetRegion(garnemexSdkHandle, session, stBase.GetCIntPtr());
        }

        /// <summary>
        /// Calls the same ManagedLayer_CuGetRoutePathInfo as SendCmdGetRoutePathInfo, but with a
        /// route plan's pointer instead of a route path's.
        /// </summary>
        public static void SendCmdGetRouteInfo(GARNEMEX_Route_Plan baseRegion)
        {
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            //获取一个线路信息
            BVSDKAdapter.ManagedLayer_CuGetRoutePathInfo(garnemexSdkHandle, session, baseRegion.GetCIntPtr());
        }

        /// <summary>
        /// Unlike SendCmdGetRouteInfo, it checks garnemexSession and DefaultSession and returns
        /// quietly if either is null.
        /// </summary>
        public static void SendCmdGetRoutePathInfo(GARNEMEX_Route_Path baseRegion)
        {
            IntPtr handle = IntPtr.Zero;
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            if (globalParam.garnemexSession == null)
            {
                return;
            }
            if (globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            //获取一个线路信息
            BVSDKAdapter.ManagedLayer_CuGetRoutePathInfo(garnemexSdkHandle, session, baseRegion.GetCIntPtr());
        }

        /// <summary>
        /// Same request as the four-argument overload, but with a base record the caller has
        /// already prepared.
        /// </summary>
        public static void SendCmdGetInfo(GARNEMEX_Region_Base baseRegion)
        {
            //获取一个区域基本信息
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;
            BVSDKAdapter.ManagedLayer_CuGetRegion(garnemexSdkHandle, session, baseRegion.GetCIntPtr());
        }

        public static void SendCmdGetList()
        {
            //获取区域列表
            IntPtr handle = IntPtr.Zero;
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            if (globalParam.garnemexSession == null)
            {
                return;
            }
            if (globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            // The region list request needs only the handle and the session; there is no payload.
            BVSDKAdapter.ManagedLayer_CuGetRegionList(garnemexSdkHandle, session);
        }

        public static void SendGetRouteList()
        {
            IntPtr handle = IntPtr.Zero;
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            if (globalParam.garnemexSession == null)
            {
                return;
            }
            if (globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            // The route path list request works the same way: handle and session only.
            BVSDKAdapter.ManagedLayer_CuGetRoutePathList(garnemexSdkHandle, session);
        }

        /// <summary>
        /// Requests route plan info by sending a newly created, default GARNEMEX_Route_Plan.
        /// </summary>
        public static void SendRouteCmdList()
        {
            IntPtr handle = IntPtr.Zero;
            IntPtr garnemexSdkHandle = IntPtr.Zero;//SDK句柄
            IntPtr session = IntPtr.Zero;//当前session
            GlobalParam globalParam = GlobalParam.GetInstance();
            if (globalParam == null)
            {
                return;
            }
            if (globalParam.garnemexSession == null)
            {
                return;
            }
            if (globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            // The buffer is sized for one GARNEMEX_Route_Plan, and the default struct is
            // marshalled into it before the call.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Route_Plan)));//在内存临时空间中创建动态可分配的空间
            Marshal.StructureToPtr(new GARNEMEX_Route_Plan(), p, true);//转化为位置（句柄）

            BVSDKAdapter.ManagedLayer_CuGetRoutePlanInfo(garnemexSdkHandle, session, p);
        }
    }
}
