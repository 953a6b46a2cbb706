/*
 * Builds the left-hand tree of the route-planning page and drives the map page on its right.
 * Opening the control in ParentChanged creates or reuses the FormRouteMapRegion, puts it in the
 * main panel, rebuilds the tree and requests routes and plans. Route and plan lists given to the
 * public On... methods refill two caches, which the tree and the export menu read. A left click on
 * a node decides what the map page shows: all routes, one editable route, or one device's plans.
 * The menu actions work on the tree's selected node, so the click handler selects the node before
 * anything else.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo;
using static SelraRix.CuSession;

namespace ElleVo.RoutePlanning
{
    /// <summary>
    /// 路线规划：左侧为线路与设备，右侧为地图页（FormRouteMapRegion）。
    /// 点击线路显示并可修改它，右键菜单新建、删除线路或导出其规划；点击设备编辑它的路线规划。
    /// </summary>
    public class RoutePlanLeftSetting : UserControl
    {
        /// <summary>
        /// Shared application state: the session, the main page panel and the map handle are all
        /// read through it.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewRoute;
        private ContextMenuStrip contextMenuStripRoute;
        private ToolStripMenuItem toolStripMenuItemAddRoute;
        private ToolStripMenuItem toolStripMenuItemDeleteRoute;
        private ToolStripMenuItem toolStripMenuItemExport;
        private ToolStripMenuItem toolStripMenuItemRefresh;

        /// <summary>
        /// 服务器上的路线与路线计划（缓存）
        /// </summary>
        public SPRouteMapFacade.RoutePathMapRegionManageCMD RoutePathRegionMamageCmd = new SPRouteMapFacade.RoutePathMapRegionManageCMD();
        /// <summary>
        /// Cache of route plans, refilled by OnGetRouteMapRegionInfo and filtered by route id when
        /// exporting.
        /// </summary>
        public SPRouteMapFacade.RouteMapRegionManageCMD RouteRegionManageCmd = new SPRouteMapFacade.RouteMapRegionManageCMD();

        /// <summary>
        /// 右侧地图页，第一次打开本功能时创建
        /// </summary>
        public FormRouteMapRegion formRouteMapRegion;

        /// <summary>
        /// Builds the tree and its context menu in code. The menu is not attached to the tree but
        /// shown by hand from the click handler, so its items can be hidden per node.
        /// </summary>
        public RoutePlanLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewRoute = new TreeView();
            treeViewRoute.Name = "treeViewRoute";
            treeViewRoute.Dock = DockStyle.Fill;
            treeViewRoute.HideSelection = false;
            treeViewRoute.ImageList = CommResource.Instance.ICOImgList;
            treeViewRoute.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewRoute_NodeMouseClick);
            toolStripMenuItemAddRoute = newMenuItem("toolStripMenuItemAddRoute", "新建线路", toolStripMenuItemAddRoute_Click);
            toolStripMenuItemDeleteRoute = newMenuItem("toolStripMenuItemDeleteRoute", "删除线路", toolStripMenuItemDeleteRoute_Click);
            toolStripMenuItemExport = newMenuItem("toolStripMenuItemExport", "导出规划", toolStripMenuItemExport_Click);
            toolStripMenuItemRefresh = newMenuItem("toolStripMenuItemRefresh", "刷新", toolStripMenuItemRefresh_Click);
            contextMenuStripRoute = new ContextMenuStrip();
            contextMenuStripRoute.Items.AddRange(new ToolStripItem[] { toolStripMenuItemAddRoute, toolStripMenuItemDeleteRoute, toolStripMenuItemExport, toolStripMenuItemRefresh });
            this.Controls.Add(treeViewRoute);
            this.Name = "RoutePlanLeftSetting";
            // Nothing is loaded here. The tree and the server requests wait for ParentChanged,
            // when the control has been placed.
            this.ParentChanged += new EventHandler(RoutePlanLeftSetting_ParentChanged);
        }

        /// <summary>
        /// The item's name is also the key passed to MultiLanguage.ConvertString, together with the
        /// Chinese default text.
        /// </summary>
        private static ToolStripMenuItem newMenuItem(string name, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = name;
            item.Text = MultiLanguage.ConvertString("RoutePlanLeftSetting", name, text);
            item.Click += click;
            return item;
        }

        /// <summary>
        /// 打开本功能：显示地图页，重新获取线路和规划
        /// </summary>
        private void RoutePlanLeftSetting_ParentChanged(object sender, EventArgs e)
        {
            // Nothing happens while the control is hidden, has no parent, or has no default
            // session, because the tree is built from that session's device list.
            if (!this.Visible || this.Parent == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The map page is created only once and kept, so later openings reuse the same
            // instance.
            if (formRouteMapRegion == null)
            {
                formRouteMapRegion = new FormRouteMapRegion(m_globalParam);
                formRouteMapRegion.Dock = DockStyle.Fill;
                // the route and plan panels beside the map need the width of a plan's info
                formRouteMapRegion.splitContainerRoutePath.SplitterDistance = 330;
            }
            // Whatever page occupies the main panel is removed and replaced. The check skips
            // clearing and re-adding when the map page is already shown.
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(formRouteMapRegion))
            {
                m_globalParam.globalPage.panelMainPage.Controls.Clear();
                m_globalParam.globalPage.panelMainPage.Controls.Add(formRouteMapRegion);
            }
            // On every opening the map is initialised with the main page's map handle, before the
            // tree is rebuilt and the route and plan lists are requested.
            formRouteMapRegion.InitializationMap(ref m_globalParam.globalPage.mainPage.m_mapHandleInfo);
            showTree();
            MapRegionCmd.SendGetRouteList();
            RequestRoutePlanList();
        }

        /// <summary>
        /// 重新获取规划列表。没有规划时服务器的空回答不会送到这里，所以先清空缓存。
        /// </summary>
        public void RequestRoutePlanList()
        {
            // Clears the plan cache and redraws the device page's plan list right after the clear,
            // before the request goes out. Before the map page exists, only the cache is cleared.
            RouteRegionManageCmd.Clear();
            if (formRouteMapRegion != null)
            {
                formRouteMapRegion.devicePlan.showPlanList();
            }
            MapRegionCmd.SendRouteCmdList();
        }

        /// <summary>
        /// 会话 - 线路规划（线路）、设备规划（设备）
        /// </summary>
        private void showTree()
        {
            // Rebuilds the whole tree: a session root holding the route-planning node and the
            // device-planning node. The route node's children are filled by showRouteNodes; the
            // device node gets one child per device, keyed by device id.
            Session session = m_globalParam.garnemexSession.DefaultSession;
            // BeginUpdate and EndUpdate keep the tree from repainting for every node added.
            treeViewRoute.BeginUpdate();
            treeViewRoute.Nodes.Clear();
            TreeNode sessionNode = treeViewRoute.Nodes.Add("session", m_globalParam.garnemexSession.DefaultSessionName);
            sessionNode.Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.Session, m_globalParam.garnemexSession.DefaultSessionName);
            TreeNode pathNode = sessionNode.Nodes.Add("PathPlanning", MultiLanguage.ConvertString("PathManagerLeftSetting", "PathPlanning", "线路规划"));
            pathNode.Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.RegionType, BVMapRegionType.RouteMap);
            // The device-planning node gets no tag, so clicking it does nothing.
            TreeNode deviceNode = sessionNode.Nodes.Add("DevicePlan", MultiLanguage.ConvertString("RoutePlanLeftSetting", "DevicePlan", "设备规划"));
            foreach (Pu pu in session.puList)
            {
                // Device nodes carry the Pu itself as their Tag instead of a MapRegionTreeNodeTag,
                // and the click handler tests for that first.
                TreeNode node = deviceNode.Nodes.Add(pu.id, pu.Name + " (" + pu.id + ")");
                node.Tag = pu;
            }
            showRouteNodes();
            sessionNode.ExpandAll();
            treeViewRoute.EndUpdate();
        }

        /// <summary>
        /// Replaces only the route children under the route-planning node from
        /// RoutePathRegionMamageCmd, so it can run on each new route list without rebuilding the
        /// device nodes.
        /// </summary>
        private void showRouteNodes()
        {
            TreeNode[] found = treeViewRoute.Nodes.Find("PathPlanning", true);
            // Before showTree has run there is no route-planning node, and the call does nothing.
            if (found.Length == 0)
            {
                return;
            }
            TreeNodeCollection nodes = found[0].Nodes;
            // The selected node's name is saved before clearing, and a route whose id equals it is
            // reselected. For example, with route "R1" selected, the rebuilt "R1" node becomes
            // selected again.
            string selected = treeViewRoute.SelectedNode == null ? null : treeViewRoute.SelectedNode.Name;
            nodes.Clear();
            foreach (GARNEMEX_Route_Path routePath in RoutePathRegionMamageCmd.mapRegionRoutePathList)
            {
                TreeNode node = nodes.Add(routePath.szID, routePath.szName);
                node.Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.Region, routePath);
                node.ImageIndex = node.SelectedImageIndex = CommResource.ICOSelectIndex.path;
                if (routePath.szID == selected)
                {
                    treeViewRoute.SelectedNode = node;
                }
            }
            found[0].Expand();
        }

        /// <summary>
        /// Upserts one route in the cache: an entry found by Get is replaced through Set, otherwise
        /// the route is appended. The tree is not redrawn here.
        /// </summary>
        public void OnGetRoutePathMapRegionInfo(GARNEMEX_Route_Path routePath)
        {
            int index;
            if (RoutePathRegionMamageCmd.Get(routePath, out index))
            {
                RoutePathRegionMamageCmd.Set(routePath);
            }
            else
            {
                RoutePathRegionMamageCmd.Add(routePath);
            }
        }

        /// <summary>
        /// Replaces the whole route cache with the given list and redraws the route nodes. An empty
        /// list leaves the route-planning node without children.
        /// </summary>
        public void OnGetMapRegionRouteList(List<GARNEMEX_Route_Path> routePathList)
        {
            RoutePathRegionMamageCmd.Clear();
            foreach (GARNEMEX_Route_Path routePath in routePathList)
            {
                RoutePathRegionMamageCmd.Add(routePath);
            }
            showRouteNodes();
        }

        /// <summary>
        /// Replaces the plan cache and, when the map page exists, redraws its device plan list.
        /// </summary>
        public void OnGetRouteMapRegionInfo(List<GARNEMEX_Route_Plan> routePlanList)
        {
            RouteRegionManageCmd.Clear();
            foreach (GARNEMEX_Route_Plan routePlan in routePlanList)
            {
                RouteRegionManageCmd.Add(routePlan);
            }
            if (formRouteMapRegion != null)
            {
                formRouteMapRegion.devicePlan.showPlanList();
            }
        }

        /// <summary>
        /// Selecting first matters: the delete and export handlers read SelectedNode, and a right
        /// click does not select a TreeView node by itself.
        /// </summary>
        private void treeViewRoute_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewRoute.SelectedNode = e.Node;
            // Until the map page and its map exist, clicks only select a node; the context menu is
            // not shown either.
            if (formRouteMapRegion == null || formRouteMapRegion.map == null)
            {
                return;
            }
            MapRegionTreeNodeTag tag = e.Node.Tag as MapRegionTreeNodeTag;
            if (e.Button == MouseButtons.Right)
            {
                // Route nodes offer delete and export. Every other node, device nodes included,
                // offers only new route. Refresh is always visible.
                bool isRoute = tag != null && tag.NodeType == MapRegionTreeNodeType.Region;
                toolStripMenuItemAddRoute.Visible = !isRoute;
                toolStripMenuItemDeleteRoute.Visible = isRoute;
                toolStripMenuItemExport.Visible = isRoute;
                contextMenuStripRoute.Show(treeViewRoute, e.Location);
                return;
            }
            // Device nodes are tested with "is Pu", because for them tag is null.
            if (e.Node.Tag is Pu)
            {
                showDevice((Pu)e.Node.Tag);
            }
            else if (tag != null && tag.NodeType == MapRegionTreeNodeType.Region)
            {
                showRoute(tag.RoutePathBaseRegion);
            }
            else if (tag != null && tag.NodeType == MapRegionTreeNodeType.RegionType && RoutePathRegionMamageCmd.mapRegionRoutePathList.Count > 0)
            {
                // The route-planning node draws all routes only when the route cache is not empty,
                // which also keeps index 0 in showAllRoutes in range.
                showAllRoutes();
            }
        }

        /// <summary>
        /// A new blue, solid, width-3 line attribute is built for each line drawn.
        /// </summary>
        private static MAPLineBaseAttribute lineAttribute()
        {
            return new MAPLineBaseAttribute(MAPLineColor.BVMAP_COLOR_BLUE, MAPLineStyle.BVMAP_LINE_STYLE_SOLID, 3, 0.8f);
        }

        /// <summary>
        /// 所有线路画在地图上（只看）
        /// </summary>
        private void showAllRoutes()
        {
            FormRouteMapRegion page = formRouteMapRegion;
            MapRegionAPP region;
            // The map region is looked up from the first cached route. If the lookup fails, the
            // page is left as it was.
            if (!RoutePathRegionMamageCmd.Get(RoutePathRegionMamageCmd.mapRegionRoutePathList[0], out region))
            {
                return;
            }
            // The page is cleared and reset before the region is set, so earlier lines and
            // controls do not remain.
            page.Clear();
            page.ClearControlData();
            page.judgetMarkSetData(false, false, false);
            page.leftSelect(0);
            page.SetCurrentMapRegion(region);
            // Every path of that region is drawn with the same line attribute.
            foreach (MapPathAPP path in region.MapPathAppManage.PathList)
            {
                page.map.CreateFoldLine(path.ID, path.Name, lineAttribute(), path.PointList);
            }
        }

        /// <summary>
        /// 显示一条线路：画在地图上，名称、宽度可改，左键在地图上续点，应用时修改
        /// </summary>
        private void showRoute(GARNEMEX_Route_Path routePath)
        {
            FormRouteMapRegion page = formRouteMapRegion;
            page.ClearControlData();
            page.judgetMarkSetData(false, false, false);
            // A new LINE region is built from the route itself, using its id as both id and name
            // and carrying over its width.
            MapRegionAPP region = new MapRegionAPP(routePath.szID, routePath.szID, BVMapRegionType.LINE, routePath.iWidth);
            List<MAPPoint> pointList = new List<MAPPoint>();
            foreach (GARNEMEX_Path_Coord coord in routePath.CoordPointList)
            {
                // Coordinates arrive as integers scaled by 10,000,000 and are divided as decimal,
                // so iLongitude 1213456789 becomes exactly 121.3456789.
                pointList.Add(new MAPPoint((decimal)coord.iLongitude / 10000000, (decimal)coord.iLatitude / 10000000));
            }
            region.MapPathAppManage.AddPath(routePath.szName, routePath.szID, false, routePath.iWidth, pointList, 0);
            page.SetCurrentMapRegion(region);
            MapPathAPP path = region.MapPathAppManage.GetPath(routePath.szID);
            // A route with no points is not drawn, but the route manager is still shown for it.
            if (path.PointList.Count > 0)
            {
                page.map.CreateFoldLine(path.ID, path.Name, lineAttribute(), path.PointList);
            }
            page.showRouteManager();
            page.setRoutePathId(routePath.szID);
            page.leftSelect(1);
        }

        /// <summary>
        /// 显示设备的路线规划
        /// </summary>
        private void showDevice(Pu pu)
        {
            // Device plans need no map drawing: the controls are reset, the device plan view is
            // shown and the device is handed to it before leftSelect(2).
            FormRouteMapRegion page = formRouteMapRegion;
            page.ClearControlData();
            page.showDevicePlan();
            page.setPuInfo(pu);
            page.leftSelect(2);
        }

        /// <summary>
        /// The page exists here, because the context menu only opens after the click handler's null
        /// check.
        /// </summary>
        private void toolStripMenuItemAddRoute_Click(object sender, EventArgs e)
        {
            FormRouteMapRegion.AddPathPlanningPreludeParma param = new FormRouteMapRegion.AddPathPlanningPreludeParma();
            param.type = FormRouteMapRegion.AddPathPlanningType.PATH;
            formRouteMapRegion.showRouteManager();
            formRouteMapRegion.AddPathPlanningPrelude(param);
            formRouteMapRegion.leftSelect(1);
        }

        private void toolStripMenuItemDeleteRoute_Click(object sender, EventArgs e)
        {
            // Works on the selected node, which the click handler set before opening the menu.
            // Non-route nodes are ignored.
            MapRegionTreeNodeTag tag = treeViewRoute.SelectedNode == null ? null : treeViewRoute.SelectedNode.Tag as MapRegionTreeNodeTag;
            if (tag == null || tag.NodeType != MapRegionTreeNodeType.Region)
            {
                return;
            }
            GARNEMEX_Route_Path routePath = tag.RoutePathBaseRegion;
            string question = MultiLanguage.ConvertString("RoutePlanLeftSetting", "DeleteRoute", "确定删除线路") + " " + routePath.szName + "?";
            // Nothing is sent unless the user confirms with OK.
            if (CuToInterface.showWinMsgBox(question, MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            // After the delete is sent, the page is cleared and the route list is requested again,
            // instead of the tree being edited here.
            MapRegionCmd.SendCmdDel(routePath);
            formRouteMapRegion.ClearControlData();
            formRouteMapRegion.Clear();
            MapRegionCmd.SendGetRouteList();
        }

        /// <summary>
        /// 导出线路上所有设备的规划
        /// </summary>
        private void toolStripMenuItemExport_Click(object sender, EventArgs e)
        {
            // Exports the plans of the selected route only, with the route-based plan type.
            MapRegionTreeNodeTag tag = treeViewRoute.SelectedNode == null ? null : treeViewRoute.SelectedNode.Tag as MapRegionTreeNodeTag;
            if (tag == null || tag.NodeType != MapRegionTreeNodeType.Region)
            {
                return;
            }
            DevicePlan.ExportPlans(routePlanList(tag.RoutePathBaseRegion.szID), BVSDKAdapter.ERoutePlanType.BY_ROUTE);
        }

        /// <summary>
        /// Collects cached plans whose szRoutePathID equals the route id and converts each with
        /// DevicePlan.ToPlanParam. No match gives an empty list.
        /// </summary>
        private List<FormRouteMapRegion.devicePlanParam> routePlanList(string routePathId)
        {
            List<FormRouteMapRegion.devicePlanParam> planList = new List<FormRouteMapRegion.devicePlanParam>();
            foreach (GARNEMEX_Route_Plan plan in RouteRegionManageCmd.MapRegionList)
            {
                if (plan.szRoutePathID == routePathId)
                {
                    planList.Add(DevicePlan.ToPlanParam(plan, m_globalParam));
                }
            }
            return planList;
        }

        private void toolStripMenuItemRefresh_Click(object sender, EventArgs e)
        {
            // Same sequence as opening the control, without creating or placing the map page.
            showTree();
            MapRegionCmd.SendGetRouteList();
            RequestRoutePlanList();
        }
    }
}
