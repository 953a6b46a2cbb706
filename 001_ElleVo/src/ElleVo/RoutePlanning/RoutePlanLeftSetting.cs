using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.RoutePlanning
{
    /// <summary>
    /// 路线规划：路线与设备计划
    /// </summary>
    public class RoutePlanLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewRoute;

        /// <summary>
        /// 服务器上的路线与路线计划（缓存）
        /// </summary>
        public SPRouteMapFacade.RoutePathMapRegionManageCMD RoutePathRegionMamageCmd = new SPRouteMapFacade.RoutePathMapRegionManageCMD();
        public SPRouteMapFacade.RouteMapRegionManageCMD RouteRegionManageCmd = new SPRouteMapFacade.RouteMapRegionManageCMD();

        public RoutePlanLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewRoute = new TreeView();
            treeViewRoute.Name = "treeViewRoute";
            treeViewRoute.Dock = DockStyle.Fill;
            treeViewRoute.HideSelection = false;
            this.Controls.Add(treeViewRoute);
            this.Name = "RoutePlanLeftSetting";
        }

        public void OnGetRoutePathMapRegionInfo(GARNEMEX_Route_Path routePath)
        {
        }

        public void OnGetMapRegionRouteList(List<GARNEMEX_Route_Path> routePathList)
        {
        }

        public void OnGetRouteMapRegionInfo(List<GARNEMEX_Route_Plan> routePlanList)
        {
        }
    }
}
