/*
 * Wraps one native map created through the BVMapAdapter SDK inside a WinForms control, and keeps
 * its drawn polylines and closed areas in step with the path data held by the region manager. The
 * constructor gets the shared SDK handle with OnEvent as callback, creates the map, and only then
 * builds the line manager. OnEvent decodes callbacks for this map into the MapEvents event, which
 * Map_MapEvents logs, and hands callbacks for other handles to onCheckEvent. Line and area edits
 * update the MapPathAPP point list first, then delete the drawn line and recreate it from that
 * list through CreateFoldLine or CreateAreaLine. A single mark point is tracked in pMarkPoint,
 * while custom points are tracked by handles the caller keeps.
 */
using SelraRix;
using static SelraRix.BVMapAdapter;
using static ElleVo.BVManager;
using SPMapFacade.SPMap;
using SPMapFacade.SPMap.SPMapEvent;
using SPMapFacade.SPMap.SPMapEvent.SPMAPEventData;
using SPMapFacade.SPMap.SPMapMember.SPMAPLine;
using SPMapFacade.SPMap.SPMapMember.SPMAPLine.SPMAPLineInfo;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SPMapFacade
{
    /// <summary>
    /// MAP类主要实现地图实例的创建，并提供地图一些系统操作
    /// </summary>
    public class Map
    {
        #region 私有字段
        /// <summary>
        /// 地图控件
        /// </summary>
        private Control _mapControl = null;
        /// <summary>
        /// 线路管理实例
        /// </summary>
        private MAPLineManagerCmd _mapLineManager = null;
        /// <summary>
        /// Native handle of this map, filled by ManagedLayer_BVMapCreate in InitMap; it stays
        /// IntPtr.Zero if creation fails. Line, point and center calls pass it as the target map.
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;
        /// <summary>
        /// Passed to the SDK as UTF-8 bytes when InitMap creates the map.
        /// </summary>
        private string _mapName = "";
        /// <summary>
        /// Created together with the Map and exposed read-only through MapRegionManageCmd.
        /// </summary>
        private MapRegionManageCMD _mapRegionManageCmd = new MapRegionManageCMD();

        public MapRegionManageCMD MapRegionManageCmd
        {
            get { return _mapRegionManageCmd; }
        }

        /// <summary>
        /// Copy of _handle, set at the end of the constructor. OnEvent compares each callback's
        /// handle against it. While it is still IntPtr.Zero, during construction or after a failed
        /// InitMap, a callback carrying any nonzero handle is treated as belonging to another map.
        /// </summary>
        private IntPtr checkMapHandle = IntPtr.Zero;

        /// <summary>
        /// 地图区域管理实例
        /// </summary>
        private MapRegionManageAPP _mapRegionManageApp = new MapRegionManageAPP();

        /// <summary>
        /// 地图操作句柄
        /// </summary>
        private static IntPtr MapSDKHandle = System.IntPtr.Zero;

        //地理地点标识
        private IntPtr pMarkPoint = IntPtr.Zero;
        #endregion
        #region public Map(Control mapControl, string mapName, ref CMapHandleInfo mapHandleInfo)

        /// <summary>
        /// 构造函数，创建地图实例
        /// </summary>
        /// <param name="mapControl">地图控件</param>
        /// <param name="mapName">地图名称</param>
        /// <param name="mapHandleInfo">地图句柄信息</param>
        public Map(Control mapControl, string mapName, ref CMapHandleInfo mapHandleInfo)
        {
            // The SDK handle is static, so every construction reassigns it and all instances use
            // the most recent value. It must be obtained before InitMap, because
            // ManagedLayer_BVMapCreate takes it as its first argument.
            Map.MapSDKHandle = MAPSDKHandle.GetMapHandle(new BVMapAdapter.OnEvent(OnEvent));
            _mapControl = mapControl;
            _mapName = mapName;
            // mapHandleInfo is passed by ref, so the caller receives this callback delegate and,
            // after a successful creation, the map handle as well.
            mapHandleInfo.onEvent = new OnEvent(OnEvent);
            // Every event of this map is written to the debug log.
            this.MapEvents += new MapEvent.MAPEventHandle(Map_MapEvents);
            // On failure the constructor returns early. _mapLineManager stays null, checkMapHandle
            // stays IntPtr.Zero and mapHandleInfo.MapHandle is not written, yet the event
            // subscription above is already in place.
            if (!InitMap())
            {
                MessageBox.Show("创建地图失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The line manager is built only after creation, because it needs the handle that
            // InitMap stored in _handle (Handle returns _handle).
            this._mapLineManager = new MAPLineManagerCmd(Map.MapSDKHandle, this.Handle);
            // The chained assignment gives both the caller's info and checkMapHandle the same map
            // handle, which from then on selects this map's callbacks in OnEvent.
            checkMapHandle = mapHandleInfo.MapHandle = _handle;
            // The caller's onRouteEvent becomes the receiver of callbacks whose handle is not this
            // map's.
            onCheckEvent = mapHandleInfo.onRouteEvent;
        }
        #endregion
        /// <summary>
        /// Public field, so callers can replace the forwarding target after construction; OnEvent
        /// reads it on every foreign callback.
        /// </summary>
        public OnEvent onCheckEvent;
        #region private void Map_MapEvents(IntPtr sender, MAPEventData e)
        /// <summary>
        /// 地图事件处理
        /// </summary>
        /// <param name="sender">返回地图句柄</param>
        /// <param name="e">地图事件数据</param>
        private void Map_MapEvents(IntPtr sender, MAPEventData e)
        {
            // Every event is appended to MapFacade.txt in the program's log folder. The writer opens
            // in append mode and is disposed after each event.
            using (StreamWriter sw = new StreamWriter(GlobalParam.GetInstance().localData.LogLocation + "\\MapFacade.txt", true))
            {
                // The header records the message count, with 0 standing for a null MSGList.
                string content = string.Format("Time:[{0}] Sender: {1}, MapHandleType:{2}, MapEventType:{3}, MSGCount: {4}\n", DateTime.Now.ToString(), sender, e.MapHandleType, e.MapEventInfo.MapEventType, e.MapEventInfo.MSGList == null ? 0 : e.MapEventInfo.MSGList.Count);
                // Events without messages log only the header. For example, a MAPINI event with an
                // empty list never reaches the "MapIni 数据为空" branch below.
                if (e.MapEventInfo.MSGList == null || e.MapEventInfo.MSGList.Count == 0)
                {
                    sw.WriteLine(content);
                    return;
                }
                switch (e.MapEventInfo.MapEventType)
                {
                    // Left clicks add nothing beyond the header, even when they carry points.
                    case MAPEventType.BVMAP_EVENT_TYPE_LCLICK:
                        break;
                    case MAPEventType.BVMAP_EVENT_TYPE_DCLICK:
                    case MAPEventType.BVMAP_EVENT_TYPE_RCLICK:
                    case MAPEventType.BVMAP_EVENT_TYPE_MOUSEMOVE:
                        // The foreach casts every entry to MAPPoint, so for these three event
                        // types the list must hold MAPPoint items; any other item type throws
                        // InvalidCastException inside the using block.
                        foreach (MAPPoint item in e.MapEventInfo.MSGList)
                        {
                            content += string.Format("({0}, {1})\n", item.Lng, item.Lat);
                        }
                        break;
                    case MAPEventType.BVMAP_EVENT_TYPE_DRAG:
                        // For drags each entry is cast to MAPDrag, and its end flag and current
                        // point are logged.
                        foreach (MAPDrag item in e.MapEventInfo.MSGList)
                        {
                            content += string.Format("IsEndDrag:{0}, CurrentPoint({1}, {2})\n", item.IsEndDrag, item.CurrentPoint.Lng, item.CurrentPoint.Lat);
                        }
                        break;
                    case MAPEventType.BVMAP_EVENT_TYPE_MAPINI:
                        content += "MapIni 数据为空\n";
                        break;
                    case MAPEventType.BVMAP_EVENT_TYPE_RESERVED:
                        content += "后续值保留库内部使用\n";
                        break;
                    case MAPEventType.BVMAP_EVENT_TYPE_UNKNOWN:
                        // This branch adds no trailing newline, unlike the others; the WriteLine
                        // below still ends the record.
                        content += "未知事件";
                        break;
                    default:
                        content += "其它事件\n";
                        break;
                }

                // The whole record is written in one call, so one event gives one block in the
                // file.
                sw.WriteLine(content);
            }
        }
        #endregion

        #region private int OnEvent(IntPtr handle, int handleType, int eventType, IntPtr message)

        /// <summary>
        /// 地图数据回调函数
        /// </summary>
        /// <param name="handle">产生地图事件的地图实例</param>
        /// <param name="handleType">句柄类型</param>
        /// <param name="eventType">地图事件类型</param>
        /// <param name="message">地图事件数据</param>
        /// <returns></returns>
        private int OnEvent(IntPtr handle, int handleType, int eventType, IntPtr message)
        {
            // A callback for another map is not decoded here. The forwarded handler's return value
            // goes back to the SDK, and without a handler 0 is returned.
            if (handle != checkMapHandle)
            {
                if (onCheckEvent != null)
                {

                    return onCheckEvent(handle, handleType, eventType, message);
                }
                else
                {
                    return 0;
                }
            }
            // Only this map's messages are decoded. The decoded data is raised with the native
            // handle as sender.
            MAPEventData mapEventData = MapEvent.AnalyzeMapMsg(handleType, eventType, message);
            // The constructor subscribes Map_MapEvents, so after construction this is null only if
            // every handler has been removed.
            if (MapEvents != null)
            {
                MapEvents(handle, mapEventData);
            }
            // This map's events return 0 whatever the handlers do.
            return 0;
        }
        #endregion
        #region public MAPLineManagerCmd MapLineManagerCmd

        /// <summary>
        /// 线路管理实例
        /// </summary>
        public MAPLineManagerCmd MapLineManagerCmd
        {
            get { return _mapLineManager; }
        }
        #endregion

        #region public IntPtr Handle
        /// <summary>
        /// 地图操作句柄
        /// </summary>
        public IntPtr Handle
        {
            get { return _handle; }
        }
        #endregion
        #region public event MapEvent.MAPEventHandle MapEvents;
        /// <summary>
        /// Raised only from OnEvent, and only for callbacks whose handle equals checkMapHandle.
        /// </summary>
        public event MapEvent.MAPEventHandle MapEvents;
        #endregion
        #region public MapRegionManageApp MapRegionManageApp

        /// <summary>
        /// 地图区域管理实例
        /// </summary>
        public MapRegionManageAPP MapRegionManageApp
        {
            get { return _mapRegionManageApp; }
            // All line and area edits look up their paths through this property. Replacing the
            // instance changes which paths later edits read and sync with.
            set { _mapRegionManageApp = value; }
        }
        #endregion

       
        #region private bool InitMap()

        /// <summary>
        /// 创建地图实例
        /// </summary>
        /// <returns>成功返回true，失败返回false</returns>
        private bool InitMap()
        {
            // Without a control there is no window handle to host the map, so creation is not
            // attempted.
            if (_mapControl == null)
            {
                return false;
            }
            byte[] mapNameBuffer = Encoding.UTF8.GetBytes(_mapName);
            // On success the SDK writes the new map handle into _handle through the ref argument.
            // Any nonzero result counts as failure and is passed to BVSDKAdapter.FAILED before
            // false is returned.
            int eResult = BVMapAdapter.ManagedLayer_BVMapCreate(MapSDKHandle, ref _handle, _mapControl.Handle, mapNameBuffer);
            if (eResult != 0)
            {
                BVSDKAdapter.FAILED(eResult);
                return false;
            }
            return true;
        }
        #endregion
        #region public bool CreateFoldLine(string id, string name, MAPLineBaseAttribute lineBaseAttribute, List<PointMapping> pointList)

        /// <summary>
        /// 新增折线
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="name">name</param>
        /// <param name="lineBaseAttribute">折线基本属性</param>
        /// <param name="pointList">折线点</param>
        /// <returns></returns>
        public bool CreateFoldLine(string id, string name, MAPLineBaseAttribute lineBaseAttribute, List<PointMapping> pointList)
        {
            // Each PointMapping contributes its MapPoint unless both of its coordinates are zero,
            // and then its GpsPoint is used. Example: a MapPoint of (0, 0) with a GpsPoint of (Lng
            // 120.1, Lat 30.2) is drawn at the GPS position, while a MapPoint of (0, 30.2) is used
            // as it is, because only one coordinate is zero.
            List<MAPPoint> paramLst = new List<MAPPoint>();
            foreach (PointMapping item in pointList)
            {
                if ((0 == item.MapPoint.Lat) && (0 == item.MapPoint.Lng))
                {
                    paramLst.Add(item.GpsPoint);
                }
                else
                {
                    paramLst.Add(item.MapPoint);
                }
            }

            // The line info binds the new line to this map's handle and carries the caller's ID,
            // name and base attribute.
            MAPLineInfo info = new MAPLineInfo(_handle, id, name, 0xFF, lineBaseAttribute);
            MAPLineParam param = new MAPLineParam(paramLst);
            try
            {
                // Building MAPFoldLine creates the native line and sets IsCreateLineSuss. Any
                // exception from creation, registration or path sync is caught, printed to the
                // console in dark red with the previous colour restored, and turned into false.
                MAPFoldLine foldLine = new MAPFoldLine(info, param);
                if (foldLine.IsCreateLineSuss)
                {
                    // Registration lets GetMapLine and DeleteMapLine find the line by its ID. The
                    // edit methods below rely on this to find the line again.
                    _mapLineManager.AddMapLine(foldLine);
                    //如果treeview中存在该折线ID，则同步GPS坐标和地理坐标
                    MapPathAPP mapPath = null;
                    // If the region manager holds a path with the same ID, each point of
                    // pointList, in its original PointMapping form with both coordinates, is
                    // passed to that path's AddPoint.
                    if (MapRegionManageApp.GetMapLinePath(id, out mapPath))
                    {
                        for (int i = 0; i < pointList.Count; i++)
                        {
                            mapPath.AddPoint(pointList[i]);
                        }
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                ConsoleColor oldColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.DarkRed;
                Console.WriteLine(ex.Message + ex.StackTrace);
                Console.ForegroundColor = oldColor;
            }
            return false;
        }
        #endregion
        #region public bool RoutePlanExtendFoldLine(string lineID, PointMapping point, MapRegionAPP currentCtrlMapRegion)

        /// <summary>
        /// 计算路线扩展折线
        /// </summary>
        /// <param name="lineID">路线ID</param>
        /// <param name="point">计算路线终点</param>
        /// <param name="currentCtrlMapRegion">当前地图区域</param>
        /// <returns>扩展成功返回true</returns>
        public bool RoutePlanExtendFoldLine(string lineID, PointMapping point, MapRegionAPP currentCtrlMapRegion)
        {
            // The path must exist in the given region and the line must exist in the manager. Both
            // are checked before anything changes, so a missing one leaves the path and the drawn
            // line untouched.
            if (currentCtrlMapRegion.MapPathAppManage.GetPath(lineID) == null)
            {
                return false;
            }
            MAPFoldLine foldLine = _mapLineManager.GetMapLine(lineID);
            if (foldLine == null)
            {
                return false;
            }
            MapPathAPP mappath = currentCtrlMapRegion.MapPathAppManage.GetPath(lineID);
            // The point is added to the path before the old line is deleted. If the delete or the
            // recreation fails, the path already holds the new point while the map may not show
            // it.
            mappath.AddPoint(point);
            if (DeleteMapLine(lineID)) 
            {
                // The rebuild reuses the old line's base attribute, so its style carries over. The
                // whole updated path list is drawn again.
                if (CreateFoldLine(mappath.ID, mappath.Name, foldLine.Info.BaseAttribute, mappath.PointList))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public bool ExtendFoldLine(string lineID, PointMapping point)

        /// <summary>
        /// 扩展折线
        /// </summary>
        /// <param name="lineID">折线ID</param>
        /// <param name="point">新增扩展点</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool ExtendFoldLine(string lineID, PointMapping point)
        {
            // Works like RoutePlanExtendFoldLine, but the path is found through MapRegionManageApp
            // rather than a given region. Both lookups happen before AddPoint changes anything.
            MAPFoldLine latestFoldLineInfo = _mapLineManager.GetMapLine(lineID);
            MapPathAPP mappath = null;
            if (!MapRegionManageApp.GetMapLinePath(lineID, out mappath))
            {
                return false;
            }
            if (latestFoldLineInfo == null)
            {
                return false;
            }
            mappath.AddPoint(point);
            if (DeleteMapLine(lineID)) 
            {
                if (CreateFoldLine(mappath.ID, mappath.Name, latestFoldLineInfo.Info.BaseAttribute, mappath.PointList))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public bool ModFoldLinePoint(string lineID, MAPPoint oldPoint_gps, MAPPoint newPoint_gps)

        /// <summary>
        /// 修改点
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="oldPoint_gps">原点</param>
        /// <param name="newPoint_gps">修改点</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool ModFoldLinePoint(string lineID, MAPPoint oldPoint_gps, MAPPoint newPoint_gps)
        {
            // A missing line or path returns false before any point is changed.
            MAPFoldLine latestFoldLineInfo = _mapLineManager.GetMapLine(lineID);
            if (latestFoldLineInfo == null)
            {
                return false;
            }
            MapPathAPP mappath = null;
            if (!MapRegionManageApp.GetMapLinePath(latestFoldLineInfo.Info.ID, out mappath))
            {
                return false;
            }
            // The path is updated first. The loop below then builds the rebuilt line from the
            // updated list.
            mappath.ModPoint(oldPoint_gps, newPoint_gps);
            
            List<BVMAP_Point> paramLst = new List<BVMAP_Point>();
            BVMAP_Point point = new BVMAP_Point() { dLat = Convert.ToDouble(newPoint_gps.Lat), dLng = Convert.ToDouble(newPoint_gps.Lng) };
            paramLst.Add(point);
            //重建一个折线
            {
                // The new entry uses the new GPS coordinate for both its map and GPS point, so
                // CreateFoldLine's zero test selects that coordinate.
                PointMapping newPoint = new PointMapping(newPoint_gps, newPoint_gps);

                List<PointMapping> lineSavePoints = new List<PointMapping>();
                for (int i = 0; i < mappath.PointList.Count; i++)
                {
                    // Any entry whose GpsPoint equals newPoint_gps is replaced in the path list
                    // itself. Its map coordinate then matches the new GPS coordinate.
                    if (mappath.PointList[i].GpsPoint.Equals(newPoint_gps))
                    {
                        mappath.PointList[i] = newPoint;
                    }
                    lineSavePoints.Add(mappath.PointList[i]);
                }
                string id = latestFoldLineInfo.Info.ID;
                string name = latestFoldLineInfo.Info.Name;
                MAPLineBaseAttribute val = latestFoldLineInfo.Info.BaseAttribute;
                // The results of the delete and the recreation are not checked. The method returns
                // true once the line and path were found.
                DeleteMapLine(id);
                CreateFoldLine(id, name, val, lineSavePoints);
                return true;
            }
        }
        #endregion

        #region public bool DeleteMapLine(string lineID)

        /// <summary>
        /// 删除线路
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool DeleteMapLine(string lineID)
        {
            // Returns false both when no line has this ID and when the manager's delete fails. The
            // edit methods call it before each rebuild.
            MAPFoldLine latestFoldLineInfo = _mapLineManager.GetMapLine(lineID);

            if (latestFoldLineInfo == null)
            {
                return false;
            }
            if (!_mapLineManager.DeleteMapLine(lineID))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region public bool DeleteFoldLinePoint(string lineID, MAPPoint delPoint_GpsPoint)

        /// <summary>
        /// 删除折线点
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="delPoint_GpsPoint">删除点</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool DeleteFoldLinePoint(string lineID, MAPPoint delPoint_GpsPoint)
        {
            MAPFoldLine latestFoldLineInfo = _mapLineManager.GetMapLine(lineID);
            if (latestFoldLineInfo == null)
            {
                return false;
            }
            List<PointMapping> paramLst = new List<PointMapping>();
            MAPLineBaseAttribute baseAttribute;
            // This overload returns the path directly, or null when none has this ID.
            MapPathAPP mappath = MapRegionManageApp.GetMapLinePath(latestFoldLineInfo.Info.ID);
            if (mappath == null)
            {
                return false;
            }

            //如果路线上只一个点则路线删除
            if (1 == mappath.PointList.Count)
            {
                // When the path has a single point, that point is removed and the drawn line
                // deleted without a rebuild. True is returned whatever the delete's result.
                mappath.DelPoint(delPoint_GpsPoint);
                DeleteMapLine(lineID);
                return true;
            }
            mappath.DelPoint(delPoint_GpsPoint);
            foreach (PointMapping item in mappath.PointList)
            {
                paramLst.Add(item);
            }
            // If nothing is left after the deletion, false is returned and the drawn line is left
            // as it was.
            if (paramLst.Count == 0)
            {
                return false;
            }
            baseAttribute = latestFoldLineInfo.Info.BaseAttribute;
            DeleteMapLine(lineID);
            // The rebuilt line is always green, whatever colour it had before.
            baseAttribute.LineColor = MAPLineColor.BVMAP_COLOR_GREEN;
            // The recreation's result is ignored, and true is returned.
            CreateFoldLine(latestFoldLineInfo.Info.ID, latestFoldLineInfo.Info.Name, baseAttribute, paramLst);
            return true;
        }
        #endregion

        #region public bool CreateAreaLine(string id, string name, MAPLineBaseAttribute lineBaseAttribute, List<PointMapping> pointList)

        /// <summary>
        /// 绘制封闭区域
        /// </summary>
        /// <param name="id">路线ID</param>
        /// <param name="name">路线名称</param>
        /// <param name="lineBaseAttribute">路线基本属性</param>
        /// <param name="pointList">路线点</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool CreateAreaLine(string id, string name, MAPLineBaseAttribute lineBaseAttribute, List<PointMapping> pointList)
        {

            // Points are chosen by the same zero test as in CreateFoldLine.
            List<MAPPoint> paramLst = new List<MAPPoint>();
            foreach (PointMapping item in pointList)
            {
                if ((0 == item.MapPoint.Lat) && (0 == item.MapPoint.Lng))
                {
                    paramLst.Add(item.GpsPoint);
                }
                else
                {
                    paramLst.Add(item.MapPoint);
                }
            }
            // An empty list is rejected here, after the loop, so nothing is drawn.
            if (pointList.Count < 1)
            {
                return false;
            }
            // The first point is appended again to close the ring, using the same zero test.
            // Example: points A, B, C are drawn as A, B, C, A.
            if ((0 == pointList[0].MapPoint.Lat) && (0 == pointList[0].MapPoint.Lng))
            {
                paramLst.Add(pointList[0].GpsPoint);
            }
            else
            {
                paramLst.Add(pointList[0].MapPoint);
            }
            MAPLineInfo info = new MAPLineInfo(_handle, id, name, 0xFF, lineBaseAttribute);
            MAPLineParam param = new MAPLineParam(paramLst);
            // PloyType is set to 1 here, which CreateFoldLine does not do. Together with the
            // closing point, this is the only difference between the two methods.
            param.PloyType = 1;
            try
            {
                MAPFoldLine foldLine = new MAPFoldLine(info, param);
                if (foldLine.IsCreateLineSuss)
                {
                    _mapLineManager.AddMapLine(foldLine);
                    //如果treeview中存在该折线ID，则同步GPS坐标和地理坐标
                    MapPathAPP mapPath = null;
                    // The path receives the original pointList without the closing copy, so the
                    // stored path for A, B, C keeps three points.
                    if (MapRegionManageApp.GetMapLinePath(id, out mapPath))
                    {
                        for (int i = 0; i < pointList.Count; i++)
                        {
                            mapPath.AddPoint(pointList[i]);
                        }
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                ConsoleColor oldColor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.DarkRed;
                Console.WriteLine(ex.Message + ex.StackTrace);
                Console.ForegroundColor = oldColor;
            }
            return false;
        }
        #endregion

        #region public bool ExtendAreaLine(string lineID, PointMapping point)

        /// <summary>
        /// 扩展封闭区域
        /// </summary>
        /// <param name="lineID">封闭区域路线ID</param>
        /// <param name="point">扩展点</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool ExtendAreaLine(string lineID, PointMapping point)
        {
            // Besides the manager lookup, the area's native handle must be nonzero before it is
            // extended.
            MAPFoldLine latestFoldLineInfo = _mapLineManager.GetMapLine(lineID);
            if (latestFoldLineInfo == null)
            {
                return false;
            }

            if (latestFoldLineInfo.Handle == IntPtr.Zero)
            {
                return false;
            }
            // The attribute is captured before DeleteMapLine drops the old area, so the rebuild
            // keeps its style.
            MAPLineBaseAttribute baseAttribute = latestFoldLineInfo.Info.BaseAttribute;
            MapPathAPP mappath = null;
            if (MapRegionManageApp.GetMapLinePath(lineID,out mappath))
            {
                mappath.AddPoint(point);
            }
            else
            {
                return false;
            }
            // The delete and the rebuild use the path's ID and name. CreateAreaLine closes the
            // ring again from the updated list.
            if (DeleteMapLine(mappath.ID))
            {
                if (CreateAreaLine(mappath.ID, mappath.Name, baseAttribute, mappath.PointList)) 
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public bool DeleteAreaLinePoint(string lineID, MAPPoint delPoint_GpsPoint)

        /// <summary>
        /// 删除区域点
        /// </summary>
        /// <param name="lineID">区域ID</param>
        /// <param name="delPoint_GpsPoint">删除区域点GPS点</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool DeleteAreaLinePoint(string lineID, MAPPoint delPoint_GpsPoint)
        {
            // Mirrors DeleteFoldLinePoint, but the rebuild goes through CreateAreaLine, so the
            // remaining points are closed into a ring again.
            MAPFoldLine latestFoldLineInfo = _mapLineManager.GetMapLine(lineID);
            if (latestFoldLineInfo == null)
            {
                return false;
            }

            List<PointMapping> paramLst = new List<PointMapping>();
            MAPLineBaseAttribute baseAttribute;
            MapPathAPP mappath = MapRegionManageApp.GetMapLinePath(latestFoldLineInfo.Info.ID);
            if (mappath == null)
            {
                return false;
            }

            //如果路线上只一个点则路线删除
            if (1 == mappath.PointList.Count)
            {
                // A single-point area is removed entirely without a rebuild, and true is returned.
                mappath.DelPoint(delPoint_GpsPoint);
                DeleteMapLine(lineID);
                return true;
            }
            mappath.DelPoint(delPoint_GpsPoint);
            foreach (PointMapping item in mappath.PointList)
            {
                paramLst.Add(item);
            }
            if (mappath.PointList.Count == 0) 
            {
                return false;
            }
            if (paramLst.Count == 0)
            {
                return false;
            }
            baseAttribute = latestFoldLineInfo.Info.BaseAttribute;
            DeleteMapLine(lineID);
            // As with fold lines, the rebuilt area is always green.
            baseAttribute.LineColor = MAPLineColor.BVMAP_COLOR_GREEN;
            // The recreation's result is ignored, and true is returned.
            CreateAreaLine(latestFoldLineInfo.Info.ID, latestFoldLineInfo.Info.Name, baseAttribute, paramLst);
            return true;
        }
        #endregion

        #region public bool ModAreaLinePoint(string lineID, MAPPoint oldPoint_gps, MAPPoint newPoint_gps)

        /// <summary>
        /// 修改封闭区域点位
        /// </summary>
        /// <param name="lineID">区域ID</param>
        /// <param name="oldPoint_gps">原区域点gps坐标点</param>
        /// <param name="newPoint_gps">修改区域点gps坐标点</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool ModAreaLinePoint(string lineID, MAPPoint oldPoint_gps, MAPPoint newPoint_gps)
        {
            // Follows ModFoldLinePoint step by step, but recreates the shape as a closed area.
            MAPFoldLine latestFoldLineInfo = _mapLineManager.GetMapLine(lineID);
            if (latestFoldLineInfo == null)
            {
                return false;
            }
            MapPathAPP mappath = null;
            if (!MapRegionManageApp.GetMapLinePath(latestFoldLineInfo.Info.ID, out mappath))
            {
                return false;
            }
            mappath.ModPoint(oldPoint_gps, newPoint_gps);

            List<BVMAP_Point> paramLst = new List<BVMAP_Point>();
            BVMAP_Point point = new BVMAP_Point() { dLat = Convert.ToDouble(newPoint_gps.Lat), dLng = Convert.ToDouble(newPoint_gps.Lng) };
            paramLst.Add(point);
            //重建一个区域
            {
                PointMapping newPoint = new PointMapping(newPoint_gps, newPoint_gps);

                List<PointMapping> lineSavePoints = new List<PointMapping>();
                for (int i = 0; i < mappath.PointList.Count; i++)
                {
                    // Entries matching the new GPS point are rewritten so their map coordinate
                    // equals the GPS one. CreateAreaLine then draws them, and the closing point,
                    // at that position.
                    if (mappath.PointList[i].GpsPoint.Equals(newPoint_gps))
                    {
                        mappath.PointList[i] = newPoint;
                    }
                    lineSavePoints.Add(mappath.PointList[i]);
                }
                string id = latestFoldLineInfo.Info.ID;
                string name = latestFoldLineInfo.Info.Name;
                MAPLineBaseAttribute val = latestFoldLineInfo.Info.BaseAttribute;
                // As with fold lines, the delete and the recreation are not checked, and true is
                // returned once the line and path exist.
                DeleteMapLine(id);
                CreateAreaLine(id, name, val, lineSavePoints);
                return true;
            }
        }
        #endregion
        #region public void SetCenterPoint(MAPPoint centerPoint)

        /// <summary>
        /// 设置中心点
        /// </summary>
        /// <param name="centerPoint">中心点Gps坐标</param>
        public void SetCenterPoint(MAPPoint centerPoint)
        {
            // The coordinate is converted to doubles, and the SDK is given both the shared SDK
            // handle and this map's handle.
            BVMAP_Point point = new BVMAP_Point();
            point.dLat = Convert.ToDouble(centerPoint.Lat);
            point.dLng = Convert.ToDouble(centerPoint.Lng);
            BVMapUpdate_Adapter(Map.MapSDKHandle, this.Handle, ref point);
        }
        #endregion
        #region public void ShowMarkPoint(MAPPoint markPoint)
        /// <summary>
        /// 显示标识
        /// </summary>
        /// <param name="markPoint"></param>
        public void ShowMarkPoint(MAPPoint markPoint)
        {
            {
                BVMAP_PointParam pointParam = new BVMAP_PointParam();
                // iSize is set to the marshalled size of the structure before it is passed to
                // native code; the same is done for the point info below.
                pointParam.iSize = Marshal.SizeOf(typeof(BVMAP_PointParam));
                pointParam.stPoint = new BVMAP_Point() { dLng = Convert.ToDouble(markPoint.Lng), dLat = Convert.ToDouble(markPoint.Lat) };
                // Once a mark exists, it is moved in place rather than added again. If moving
                // fails, a message is shown and the handle is kept.
                if (pMarkPoint != IntPtr.Zero)
                {
                    if (!SelraRix.BVSDKAdapter.SUCCEEDED(ManagedLayer_BVMapUpdatePoint(this.Handle, pMarkPoint, ref pointParam)))
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "移动标识失败"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                        return;
                    }
                }
                else
                {
                    BVMAP_PointInfo point = new BVMAP_PointInfo();
                    point.iSize = Marshal.SizeOf(point);
                    point.pMap = this.Handle;
                    // A fresh GUID serves as both ID and name, so every new mark gets a distinct
                    // identity.
                    point.sID = System.Guid.NewGuid().ToString();
                    point.sName = point.sID;
                    point.szPicture.iAnchorX = point.szPicture.iAnchorY = 0;
                    point.szPicture.iHeight = point.szPicture.iWidth = 48;
                    // The 48×48 icon anchored at (0, 0) is loaded from data\mapIcon\PuGPS.png
                    // under the folder of the running executable.
                    point.szPicture.sPicture = Process.GetCurrentProcess().MainModule.FileName.Substring(0, Process.GetCurrentProcess().MainModule.FileName.LastIndexOf('\\')) + "\\data\\mapIcon\\PuGPS.png";
                    // On success the SDK writes the new point's handle into pMarkPoint, and later
                    // calls then move this point instead of adding another.
                    if (!SelraRix.BVSDKAdapter.SUCCEEDED(ManagedLayer_BVMapAddPoint(this.Handle, ref pMarkPoint, ref point, ref pointParam, 0)))
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "添加标识失败"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                        return;
                    }
                }
            }
        }

        #endregion
        #region public void HideMarkPoint()
        /// <summary>
        /// 隐藏标识
        /// </summary>
        public void HideMarkPoint()
        {
            // The handle is reset to zero whatever the delete returns, so the next ShowMarkPoint
            // adds a new mark.
            if (pMarkPoint != IntPtr.Zero)
            {
                ManagedLayer_BVMapDelPoint(this.Handle, pMarkPoint);
                pMarkPoint = IntPtr.Zero;
            }
        }
        #endregion
        #region public bool DelPointOnMap(IntPtr hPoint)
        /// <summary>
        /// DelPointOnMap
        /// </summary>
        /// <param name="hPoint"></param>
        /// <returns></returns>
        public bool DelPointOnMap(IntPtr hPoint)
        {
            // A zero handle returns false without calling the SDK. This method does not clear
            // pMarkPoint, so removing the mark point through it leaves that field set.
            if (hPoint != IntPtr.Zero)
            {
                if (BVSDKAdapter.SUCCEEDED(ManagedLayer_BVMapDelPoint(this.Handle, hPoint)))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region AddCustomMapPoint
        /// <summary>
        /// 添加标记点
        /// </summary>
        /// <param name="hrPoint"></param>
        /// <param name="pointID"></param>
        /// <param name="pointName"></param>
        /// <param name="point"></param>
        /// <param name="ico"></param>
        /// <returns></returns>
        public bool AddCustomMapPoint(ref IntPtr hrPoint, string pointID, string pointName, MAPPoint point, string ico)
        {
            // The caller supplies the ID, name and icon path. The point uses the same 48×48 size
            // and (0, 0) anchor as the mark point.
            BVMAP_PointInfo pointInfo = new BVMAP_PointInfo();
            BVMAP_PointParam pointParam = new BVMAP_PointParam();
            pointParam.iSize = Marshal.SizeOf(typeof(BVMAP_PointParam));
            pointParam.stPoint = new BVMAP_Point() { dLng = Convert.ToDouble(point.Lng), dLat = Convert.ToDouble(point.Lat) };
            pointInfo.iSize = Marshal.SizeOf(pointInfo);
            pointInfo.sID = pointID;
            pointInfo.pMap = Handle;
            pointInfo.sName = pointName;
            pointInfo.szPicture.iAnchorX = pointInfo.szPicture.iAnchorY = 0;
            pointInfo.szPicture.iHeight = pointInfo.szPicture.iWidth = 48;
            pointInfo.szPicture.sPicture = ico;
            // The SDK writes the new point's handle into the caller's hrPoint. The caller keeps it
            // for DelPointOnMap. On failure a message box is shown and false is returned.
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(ManagedLayer_BVMapAddPoint(Handle, ref hrPoint, ref pointInfo, ref pointParam, 1)))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "添加标识失败"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }
        #endregion
    }
}
