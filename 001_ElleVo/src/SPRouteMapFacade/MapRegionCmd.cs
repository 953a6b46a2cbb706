/*
 * Sends region, route-path and route-plan commands to the server through SelraRix.BVSDKAdapter, as
 * static methods with no state of their own. Every method takes the SDK handle and default session
 * from the GlobalParam singleton and returns early, doing nothing, when that singleton is null.
 * Only the three list requests and SendCmdGetRoutePathInfo also check the session levels. Add and
 * set requests first turn a MapRegionAPP into a GARNEMEX_Region_Info through ConvertCmdApp.
 * Delete, modify and query requests pass structs built by the caller or from the query criteria.
 * Only SendCmdMod and the route-path SendCmdDel return the SDK result; the rest return nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SPRouteMapFacade
{
    /// <summary>
    /// 所有添加，获取，查询，编辑，删除都通过此类调用
    /// </summary>
    public class MapRegionCmd
    {
        /// <summary>
        /// 将MapRegionApp 转换发布到服务器的 MapRegionCmd类
        /// 点转换，使用GPSPoint属性
        /// </summary>
        /// <param name="mapRegionApp"></param>
        private static SelraRix.GARNEMEX_Region_Info ConvertCmdApp(MapRegionAPP mapRegionApp)
        {
            //创建区域基础数据
            SelraRix.GARNEMEX_Region_Base regionBase = new SelraRix.GARNEMEX_Region_Base();
            // The region base carries the ID, name, version, and the region type as its integer
            // value.
            regionBase.SetInstance(mapRegionApp.ID, mapRegionApp.Name, mapRegionApp.Version, (int)mapRegionApp.RegionType);
            List<SelraRix.GARNEMEX_Path_Info> pathInfoList = new List<SelraRix.GARNEMEX_Path_Info>();
            // Each path becomes one GARNEMEX_Path_Info: its settings go into the path base, and
            // its points go into a coordinate list in the same order.
            foreach (MapPathAPP pathApp in mapRegionApp.MapPathAppManage.PathList)
            {
                #region 路径信息
                SelraRix.GARNEMEX_Path_Base baseBase = new SelraRix.GARNEMEX_Path_Base();
                baseBase.SetInstance(pathApp.ID, pathApp.Name, pathApp.IsEnable, (int)pathApp.PathType, pathApp.PathWidth, pathApp.MaxSpeed, pathApp.MinSpeed, pathApp.BufferTime);


                //制造路径坐标点集合
                List<SelraRix.GARNEMEX_Path_Coord> pointList = new List<SelraRix.GARNEMEX_Path_Coord>();

                foreach (var p in pathApp.PointList)
                {
                    //需要的是经纬度gps点集合
                    double latitude = Convert.ToDouble(p.GpsPoint.Lat);
                    // MapPoint is not used here, unlike CreateFoldLine, which draws MapPoint
                    // unless it is (0,0).
                    double longitude = Convert.ToDouble(p.GpsPoint.Lng);
                    SelraRix.GARNEMEX_Path_Coord coord = new SelraRix.GARNEMEX_Path_Coord(latitude, longitude);
                    pointList.Add(coord);
                }

                SelraRix.GARNEMEX_Path_Info pathInfo = new SelraRix.GARNEMEX_Path_Info();
                pathInfo.SetInstance(baseBase, pointList);
                #endregion

                pathInfoList.Add(pathInfo);
            }

            SelraRix.GARNEMEX_Region_Info regionInfo = new SelraRix.GARNEMEX_Region_Info();
            regionInfo.SetInstance(regionBase, pathInfoList);
            // The weekly schedule has seven day entries of six time slices each. Only slice 0 of
            // each day is set, to 00:00:00–23:59:59; the other five keep default zero fields, e.g.
            // day 3 slice 1 runs 0:00:00 to 0:00:00.
            regionInfo.stWeek = new SelraRix.GARNEMEX_Region_Info.GARNEMEX_DayTimeSlice_OneDay[7];
            for (int i = 0; i < regionInfo.stWeek.Length; i++)
            {
                regionInfo.stWeek[i].stOneDay = new SelraRix.GARNEMEX_DayTimeSlice[6];
                regionInfo.stWeek[i].stOneDay[0].cHourBegin = 0;
                regionInfo.stWeek[i].stOneDay[0].cMinuteBegin = 0;
                regionInfo.stWeek[i].stOneDay[0].cSecondBegin = 0;
                regionInfo.stWeek[i].stOneDay[0].cHourEnd = 23;
                regionInfo.stWeek[i].stOneDay[0].cMinuteEnd = 59;
                regionInfo.stWeek[i].stOneDay[0].cSecondEnd = 59;
            }
            return regionInfo;
        }
        #region 服务区更改区域指令
        /// <summary>
        /// 添加地图区域
        /// </summary>
        /// <param name="mapRegionApp">要添加的区域</param>
        public static void SendCmdAdd(MapRegionAPP mapRegionApp)
        {
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            // Without the singleton the call ends silently and nothing is sent.
            if (null == globalParam)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            // Only globalParam is checked; a null garnemexSession or DefaultSession throws here,
            // unlike the list requests below, which check each level.
            session = globalParam.garnemexSession.DefaultSession.session;

            // The converted region is handed over through GetCoordCIntPtr; the SDK's return value
            // is discarded.
            SelraRix.GARNEMEX_Region_Info regionInfo = MapRegionCmd.ConvertCmdApp(mapRegionApp);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAddRegion(garnemexSdkHandle, session, regionInfo.GetCoordCIntPtr());
        }
        /// <summary>
        /// 向服务器发送路径的所有信息
        /// </summary>
        /// <param name="routePath"></param>
        public static int SendCmdMod(SelraRix.GARNEMEX_Route_Path routePath)
        {
            // Returns -1 without GlobalParam, otherwise the SDK's result code.
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return -1;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;
            // The copy takes only the scalar fields; its pCoord is filled below with a native
            // array built from CoordPointList.
            SelraRix.GARNEMEX_Route_Path routePathCopy = new SelraRix.GARNEMEX_Route_Path()
            {
                szID = routePath.szID,
                szName = routePath.szName,
                iRouteType = routePath.iRouteType,
                iCoordSize = routePath.iCoordSize,
                iWidth = routePath.iWidth
            };

            // Allocates one contiguous block of iCoordSize coordinates. With s as the marshalled
            // coordinate size, 3 coordinates take 3*s bytes and coordinate 2 is written at offset
            // 2*s. The loop reads entries 0 to iCoordSize-1, so CoordPointList must hold at least
            // that many.
            IntPtr pCoord = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Path_Coord)) * routePath.iCoordSize);

            for (int i = 0; i < routePath.iCoordSize; i++)
            {
                // Each entry is rebuilt from its stored latitude and longitude values and written
                // in list order.
                Marshal.StructureToPtr(new SelraRix.GARNEMEX_Path_Coord(routePath.CoordPointList[i].iLatitude, routePath.CoordPointList[i].iLongitude), pCoord + i * Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Path_Coord)), false);
            }
            routePathCopy.pCoord = pCoord;
            // The struct, now pointing at the coordinate block, is marshalled into its own native
            // block, and that pointer is what the SDK receives.
            IntPtr routePathPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Route_Path)));
            Marshal.StructureToPtr(routePathCopy, routePathPtr, false);
            return SelraRix.BVSDKAdapter.ManagedLayer_CuModRoutePathInfo(garnemexSdkHandle, session, routePathPtr);
        }
        /// <summary>
        /// 向服务器发送指令要求删除指定线路下的指定路线信息
        /// </summary>
        public static int SendCmdDel(SelraRix.GARNEMEX_Route_Path routePath)
        {
            // Returns -1 without GlobalParam, otherwise the SDK's result; the path struct is
            // passed through GetCIntPtr.
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return -1;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;
            return SelraRix.BVSDKAdapter.ManagedLayer_CuDelRoutePathInfo(garnemexSdkHandle, session, routePath.GetCIntPtr());
        }
        /// <summary>
        /// 向服务器发送指令要求删除指定的地图区域信息
        /// </summary>
        public static void SendCmdDel(SelraRix.GARNEMEX_Region_Base baseRegion)
        {
            // This overload removes a whole region and, unlike the route-path overload, discards
            // the SDK result.
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;
            SelraRix.BVSDKAdapter.ManagedLayer_CuDelRegion(garnemexSdkHandle, session, baseRegion.GetCIntPtr());
        }
        /// <summary>
        /// 向服务器发送指令要求指定本地地图区域的信息变动
        /// </summary>
        /// <param name="mapRegionApp"></param>
        public static void SendCmdSet(MapRegionAPP mapRegionApp)
        {
            // Uses the same conversion as SendCmdAdd, then delegates to the overload that takes
            // the converted info.
            SelraRix.GARNEMEX_Region_Info regionInfo = MapRegionCmd.ConvertCmdApp(mapRegionApp);
            SendCmdSet(regionInfo);
        }
        /// <summary>
        /// 向服务器发送指令要求指定本地地图区域的信息变动
        /// </summary>
        /// <param name="mapRegionInfo"></param>
        public static void SendCmdSet(SelraRix.GARNEMEX_Region_Info mapRegionInfo)
        {
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            // The info is passed through GetCoordCIntPtr, as in SendCmdAdd; the SDK result is
            // discarded.
            SelraRix.BVSDKAdapter.ManagedLayer_CuSetRegion(garnemexSdkHandle, session, mapRegionInfo.GetCoordCIntPtr());
        }
        #endregion

        #region 中心服务进程回调调用的函数

        /// <summary>
        /// 按条件查询指定的地图区域信息
        /// </summary>
        /// <param name="regionID">区域ID</param>
        /// <param name="regionName">区域名字</param>
        /// <param name="regionVersion">区域版本</param>
        /// <param name="regionType">区域类型</param>
        public static void SendCmdGetInfo(string regionID, string regionName, int regionVersion, int regionType)
        {
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            // The four criteria become one region base struct, which is the whole query; nothing
            // is returned to the caller.
            SelraRix.GARNEMEX_Region_Base regionBase = new SelraRix.GARNEMEX_Region_Base();
            regionBase.SetInstance(regionID, regionName, regionVersion, regionType);

            SelraRix.BVSDKAdapter.ManagedLayer_CuGetRegion(garnemexSdkHandle, session, regionBase.GetCIntPtr());
        }
        /// <summary>
        /// 按条件查询指定的地图区域路径信息
        /// </summary>
        /// <param name="baseRegion">发送条件</param>
        public static void SendCmdGetRoutePathInfo(SelraRix.GARNEMEX_Route_Path baseRegion)
        {
            // Checks each level (GlobalParam, session holder, default session) before reading the
            // session, so a missing session ends the call quietly.
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            if (null == globalParam.garnemexSession)
            {
                return;
            }
            if (null == globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;
            SelraRix.BVSDKAdapter.ManagedLayer_CuGetRoutePathInfo(garnemexSdkHandle, session, baseRegion.GetCIntPtr());
        }

        /// <summary>
        /// 按条件查询指定的地图区域信息
        /// </summary>
        /// <param name="baseRegion"></param>
        public static void SendCmdGetInfo(SelraRix.GARNEMEX_Region_Base baseRegion)
        {
            // Sends the same query as the four-argument overload, with the caller's base struct
            // passed as is.
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            SelraRix.BVSDKAdapter.ManagedLayer_CuGetRegion(garnemexSdkHandle, session, baseRegion.GetCIntPtr());
        }
        #endregion

        #region 向服务器请求区域数据
        /// <summary>
        /// 发送获取地图区域基本信息列表
        /// </summary>
        public static void SendCmdGetList()
        {
            // The request carries only the handle and session; the method returns nothing,
            // whatever the SDK answers.
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            if (null == globalParam.garnemexSession)
            {
                return;
            }
            if (null == globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            SelraRix.BVSDKAdapter.ManagedLayer_CuGetRegionList(garnemexSdkHandle, session);
        }
        /// <summary>
        /// 发送获取路径基本信息列表
        /// </summary>
        public static void SendGetRouteList()
        {
            // Makes the same checks as SendCmdGetList but asks for the route-path list instead of
            // the region list.
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            if (null == globalParam.garnemexSession)
            {
                return;
            }
            if (null == globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            SelraRix.BVSDKAdapter.ManagedLayer_CuGetRoutePathList(garnemexSdkHandle, session);
        }
        /// <summary>
        /// 发送获取路线计划信息列表指令
        /// </summary>
        public static void SendRouteCmdList()
        {
            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
            IntPtr garnemexSdkHandle = IntPtr.Zero;
            IntPtr session = IntPtr.Zero;
            if (null == globalParam)
            {
                return;
            }
            if (null == globalParam.garnemexSession)
            {
                return;
            }
            if (null == globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            garnemexSdkHandle = globalParam.garnemexSdkHandle;
            session = globalParam.garnemexSession.DefaultSession.session;

            // The SDK receives a freshly allocated native block holding a default
            // GARNEMEX_Route_Plan, not a managed object.
            IntPtr listPtr;
            SelraRix.GARNEMEX_Route_Plan cu_Route_Plans = new SelraRix.GARNEMEX_Route_Plan();
            listPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Route_Plan)));
            // false: the new block holds nothing to release (true would free garbage pointers of the
            // uninitialised memory).
            Marshal.StructureToPtr(cu_Route_Plans, listPtr, false);
            SelraRix.BVSDKAdapter.ManagedLayer_CuGetRoutePlanInfo(garnemexSdkHandle, session, listPtr);
        }
        #endregion
    }
}
