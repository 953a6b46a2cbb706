/*
 * Wraps one native route map hosted in a WinForms control. The constructor registers OnEvent with
 * the SDK, creates the map in InitMap, and publishes the map handle and callback through the
 * caller's CMapHandleInfo. OnEvent handles callbacks for this map and passes callbacks for any
 * other handle on to onCheckEvent. Fold lines are held in the MAPLineManagerCmd. Extending a line
 * appends a point to its MapPathAPP, deletes the drawn line and recreates it from the path's full
 * point list. One vehicle marker per map is tracked in pMarkPoint; it is added on the first show
 * and moved on later shows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade.SPRouteMap;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPRouteMapFacade.SPRouteMap.SPMapEvent.SPMAPEventData;
using SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine;
using SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo;
using static SPRouteMapFacade.SPRouteMap.SPMapEvent.MapEvent;

namespace SPRouteMapFacade
{
    public class Map
    {
        #region 数据
        /// <summary>
        /// 地图句柄
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;
        /// <summary>
        /// Native map handle that InitMap fills by reference; it stays zero when map creation
        /// fails.
        /// </summary>
        public IntPtr Handle => _handle;
        /// <summary>
        /// 地图对象所属的控件的名称
        /// </summary>
        private string _mapName = "";
        /// <summary>
        /// 地图对象所属的控件
        /// </summary>
        private System.Windows.Forms.Control _mapControl;
        /// <summary>
        /// 地图线类管理类
        /// </summary>
        private MAPLineManagerCmd _mapLineManager;
        /// <summary>
        /// Null when InitMap failed, because the constructor returns before creating the manager.
        /// </summary>
        public MAPLineManagerCmd MapLineManagerCmd => _mapLineManager;
        /// <summary>
        /// 以下两个变量为了匹配程序绑定的地图区域的数据
        /// </summary>
        private MapRegionManageCMD _mapRegionManageCmd = new MapRegionManageCMD();
        /// <summary>
        /// The handle this instance answers for in OnEvent. It is zero until the constructor
        /// finishes, so until then every callback with a non-zero handle goes to onCheckEvent, or
        /// gets 0 while that is unset.
        /// </summary>
        private IntPtr checkMapHandle = IntPtr.Zero;
        /// <summary>
        /// 地图区域管理类
        /// </summary>
        private MapRegionManageAPP _mapRegionManageApp = new MapRegionManageAPP();
        /// <summary>
        /// 地图标识点
        /// </summary>
        private IntPtr pMarkPoint = IntPtr.Zero;
        /// <summary>
        /// RouteMapSDK的句柄
        /// </summary>
        static private IntPtr MapRouteSDKHandle = IntPtr.Zero;
        #endregion


        /// <summary>
        /// MapRegionManageCmd代表外部系统在服务器上的所有地图区域
        /// MapRegionManageApp代表了本应用程序在查看的地图区域
        /// </summary>


        #region 构造


        /// <summary>
        /// 构造时必将该用户控件传入
        /// </summary>
        /// <param name="mapControl"></param>
        public Map(Control mapControl, string mapName, ref ElleVo.BVManager.CMapHandleInfo mapHandleInfo)
        {
            // Shared static field. Each new Map replaces it with a handle obtained with its own
            // OnEvent, and InitMap, the line manager and SetCenterPoint all read this value.
            MapRouteSDKHandle = MAPSDKHandle.GetMapHandle(OnEvent);
            _mapControl = mapControl;
            _mapName = mapName;

            // Set before InitMap, so the caller's info already carries this map's callback even if
            // creation fails.
            mapHandleInfo.onRouteEvent = OnEvent;

            // On failure the constructor leaves _mapLineManager null, checkMapHandle zero and
            // onCheckEvent unset.
            if (false == InitMap())
            {
                MessageBox.Show("创建地图失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Created only after the native map exists, because the manager is bound to this map's
            // handle.
            _mapLineManager = new MAPLineManagerCmd(MapRouteSDKHandle, this.Handle);

            //直接发送地图回调进来
            checkMapHandle = mapHandleInfo.RouteMapHandle = _handle;
            // Assigned last; from here on, callbacks for other maps are forwarded to whatever
            // handler the caller placed in mapHandleInfo.onEvent.
            onCheckEvent = mapHandleInfo.onEvent;
        }

        /// <summary>
        /// CreateFoldLine and ExtendFoldLine look up paths here, so replacing this instance changes
        /// which paths those methods update.
        /// </summary>
        public MapRegionManageAPP MapRegionManageApp { get => _mapRegionManageApp; set => _mapRegionManageApp = value; }

        /// <summary>
        /// Receives callbacks whose handle is not this map's; OnEvent returns its result, or 0 when
        /// it is null.
        /// </summary>
        public BVMapAdapter.OnEvent onCheckEvent;

        /// <summary>
        /// 地图事件UI（如点击线等）
        /// </summary> 
        public event MapEvent.MAPEventHandle MapEvents;

        /// <summary>
        ///  地图事件响应函数
        /// </summary> 
        /// <param name="handle"></param>
        /// <param name="handleType"></param>
        /// <param name="eventType"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private int OnEvent(IntPtr handle, int handleType, int eventType, IntPtr message)
        {
            // For example, a callback carrying another map's handle skips AnalyzeMapMsg and
            // MapEvents entirely and returns the forwarded handler's value.
            if (handle != checkMapHandle)
            {
                return onCheckEvent?.Invoke(handle, handleType, eventType, message) ?? 0;
            }
            ////确定回调地图是哪一张具体的地图

            MAPEventData mapEventData = AnalyzeMapMsg(handleType, eventType, message);

            //获取外部通过注册委托而来的地图事件
            MapEvents?.Invoke(handle, mapEventData);

            // Events for this map always report 0 to the SDK, whatever the subscribers do.
            return 0;
        }

        /// <summary>
        /// 对地图的初始化操作
        /// </summary>
        /// <returns></returns>
        private bool InitMap()
        {
            // A null control gives no window to host the map, so creation is skipped and false is
            // returned.
            if (_mapControl != null)
            {
                // The name is passed as UTF-8 bytes. Any non-zero SDK return code counts as
                // failure and is reported through BVSDKAdapter.FAILED.
                byte[] mapName = Encoding.UTF8.GetBytes(_mapName);
                //地址传递
                int iRet = BVMapAdapter.ManagedLayer_BVMapCreate(Map.MapRouteSDKHandle, ref _handle, _mapControl.Handle, mapName);
                if (0 == iRet)
                {
                    return true;
                }
                else
                {
                    BVSDKAdapter.FAILED(iRet);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion


        #region 操作折线集合
        /// <summary>
        /// 创建折线对象
        /// </summary>
        /// <param name="id">折线唯一标识</param>
        /// <param name="name">折线名称</param>
        /// <param name="lineBaseAttribute">是否开启抗锯齿，边线颜色，线的颜色</param>
        /// <param name="pointList">折线点集合</param>
        public bool CreateFoldLine(string id, string name, MAPLineBaseAttribute lineBaseAttribute, List<PointMapping> pointList)
        {
            // Builds the drawing points. A point whose MapPoint is exactly (0,0) is drawn at its
            // GpsPoint instead, e.g. MapPoint (0,0) with GpsPoint (30.5,114.3) is drawn at
            // (30.5,114.3).
            List<MAPPoint> mapPointList = new List<MAPPoint>();
            foreach (var p in pointList)
            {
                //路径规划转换点
                if (0 == p.MapPoint.Lat && 0 == p.MapPoint.Lng)
                {
                    mapPointList.Add(p.GpsPoint);
                    continue;
                }
                mapPointList.Add(p.MapPoint);
            }

            MAPLineInfo lineInfo = new MAPLineInfo(_handle, id, name, 255, lineBaseAttribute);
            MAPLineParam lineParam = new MAPLineParam(mapPointList);
            try
            {
                // Construction may throw. Both a throw and a false IsCreateLineSuss end in a false
                // return without touching the manager.
                MAPFoldLine mAPFoldLine = new MAPFoldLine(lineInfo, lineParam);
                if (mAPFoldLine.IsCreateLineSuss)
                {
                    _mapLineManager.AddMapLine(mAPFoldLine);
                    // Only lines with a matching path in MapRegionManageApp get their points
                    // mirrored there; when called from ExtendFoldLine with the path's own list,
                    // AddPoint finds each point there by its GPS position and replaces it.
                    if (MapRegionManageApp.GetMapLinePath(id, out MapPathAPP path))
                    {
                        for (int i = 0; i < pointList.Count; i++)
                        {
                            path.AddPoint(pointList[i]);
                        }
                    }

                    return true;
                }
            }
            catch (Exception c)
            {
                // The exception message and stack trace are written to the console in dark red,
                // then the previous colour is restored.
                ConsoleColor oldcolor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.DarkRed;
                Console.WriteLine(c.Message + c.StackTrace);
                Console.ForegroundColor = oldcolor;
            }

            return false;
        }
        /// <summary>
        /// 扩展折线的范围（扩展折线坐标点集合）
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="point"></param>
        public bool ExtendFoldLine(string lineID, PointMapping point)
        {
            // Both the drawn line and the path in MapRegionManageApp must exist; if either is
            // missing, nothing changes and false is returned.
            MAPFoldLine orgFoldLine = _mapLineManager.GetMapLine(lineID);
            //看行驶区域内存管理模型是否也发生了变化，需要数据同步
            if (false == MapRegionManageApp.GetMapLinePath(lineID, out MapPathAPP mapPath))
            {
                return false;
            }

            if (orgFoldLine == null)
            {
                return false;
            }

            // Appended before the delete so the recreated line includes it. orgFoldLine was read
            // first so its BaseAttribute survives the deletion.
            mapPath.AddPoint(point);

            // If deletion succeeds but recreation fails, the line stays removed while the path
            // keeps the new point.
            if (DeleteMapLine(lineID) && CreateFoldLine(mapPath.ID, mapPath.Name, orgFoldLine.Info.BaseAttribute, mapPath.PointList))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 删除一条地图线类
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public bool DeleteMapLine(string lineID)
        {
            // An unknown ID returns false without asking the manager to delete.
            MAPFoldLine orgFoldLine = _mapLineManager.GetMapLine(lineID);
            if (orgFoldLine == null)
            {
                return false;
            }
            return _mapLineManager.DeleteMapLine(lineID);
        }
        /// <summary>
        /// 路径规划扩展折线（离开路径时使用）
        /// </summary>
        /// <param name="lineID"></param> 
        /// <param name="point"></param>
        public bool RoutePlanExtendFoldLine(string lineID, PointMapping point, MapRegionAPP currentCtrlMapRegion)
        {
            // Unlike ExtendFoldLine, the path comes from the given region, not from
            // MapRegionManageApp. CreateFoldLine still mirrors the points into MapRegionManageApp
            // when it holds a path with the same ID.
            if (null == currentCtrlMapRegion.MapPathAppManage.GetPath(lineID))
            {
                return false;
            }
            //如果更新的话，就必须要删除路线，然后重新去掉以前的路线，更新后相关数据
            MAPFoldLine orgFoldLine = _mapLineManager.GetMapLine(lineID);
            if (orgFoldLine == null)
            {
                return false;
            }

            //同步数据 到地图路径点集合
            MapPathAPP mapPath = currentCtrlMapRegion.MapPathAppManage.GetPath(lineID);
            mapPath.AddPoint(point);

            //将原来的折线删除，再创建
            if (DeleteMapLine(lineID))
            {
                // The new line's name embeds the region version, e.g. path name "A" with Version 3
                // gives " name:A width:3".
                if (CreateFoldLine(mapPath.ID, $" name:{mapPath.Name} width:{currentCtrlMapRegion.Version.ToString()}", orgFoldLine.Info.BaseAttribute, mapPath.PointList))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 设置地图中心点
        /// </summary>
        /// <param name="centerPoint"></param>
        public void SetCenterPoint(MAPPoint centerPoint)
        {
            // MAPPoint coordinates are converted to double for the native struct, then the map is
            // updated with this point through the shared SDK handle.
            BVMapAdapter.BVMAP_Point point = new BVMapAdapter.BVMAP_Point();
            point.dLat = Convert.ToDouble(centerPoint.Lat);
            point.dLng = Convert.ToDouble(centerPoint.Lng);
            BVMapAdapter.BVMapUpdate_Adapter(Map.MapRouteSDKHandle, this.Handle, ref point);
        }
        #endregion

        #region 车辆标识


        /// <summary>
        /// 显示标识
        /// </summary>
        /// <param name="markPoint"></param> 
        public void ShowMarkPoint(MAPPoint markPoint)
        {
            // iSize carries the marshalled struct size that the native call receives.
            BVMapAdapter.BVMAP_PointParam mapPointParam = new BVMapAdapter.BVMAP_PointParam();
            mapPointParam.iSize = Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam));
            mapPointParam.stPoint = new BVMapAdapter.BVMAP_Point()
            {
                dLng = Convert.ToDouble(markPoint.Lng),
                dLat = Convert.ToDouble(markPoint.Lat),
            };

            //编辑车辆点
            if (pMarkPoint != IntPtr.Zero)
            {
                //设置坐标
                if (false == BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapUpdatePoint(Handle, pMarkPoint, ref mapPointParam)))
                {
                    // On failure a message box is shown and pMarkPoint keeps its existing value.
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "移动标识失败"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
            }
            else
            {

                // On the first show, a new GUID becomes both the ID and the name of the marker,
                // which uses a 48×48 icon anchored at (0,0).
                BVMapAdapter.BVMAP_PointInfo pointInfo = new BVMapAdapter.BVMAP_PointInfo();
                pointInfo.iSize = Marshal.SizeOf<BVMapAdapter.BVMAP_PointInfo>(pointInfo);
                pointInfo.pMap = Handle;
                Guid id = Guid.NewGuid();
                pointInfo.sID = id.ToString();
                pointInfo.sName = pointInfo.sID;
                pointInfo.szPicture.iAnchorX = pointInfo.szPicture.iAnchorY = 0;
                pointInfo.szPicture.iHeight = pointInfo.szPicture.iWidth = 48;
                // The icon path is built from the directory of the running executable, pointing at
                // data\mapIcon\PuGPS.png beside it.
                pointInfo.szPicture.sPicture = $"{Process.GetCurrentProcess().MainModule.FileName.Substring(0, Process.GetCurrentProcess().MainModule.FileName.LastIndexOf('\\'))}\\data\\mapIcon\\PuGPS.png";


                //开始添加
                if (false == BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(Handle, ref pMarkPoint, ref pointInfo, ref mapPointParam, 0)))
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "添加标识失败"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
            }
        }
        /// <summary>
        /// 隐藏当前控制台的车辆标识
        /// </summary>
        public void HideMarkPoint()
        {
            // Clearing the pointer makes the next ShowMarkPoint add a fresh marker; the delete
            // call's result is not checked.
            if (pMarkPoint != IntPtr.Zero)
            {
                BVMapAdapter.ManagedLayer_BVMapDelPoint(Handle, pMarkPoint);
                pMarkPoint = IntPtr.Zero;
            }
        }

        #endregion
    }
}
