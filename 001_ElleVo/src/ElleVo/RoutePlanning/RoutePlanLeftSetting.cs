using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade;

namespace ElleVo.RoutePlanning
{
    /// <summary>
    /// 路线规划：服务器上的线路与设备计划。新建线路在地图页（FormRouteMapRegion）上点出各点后应用；
    /// 点一条线路显示它（点、名称、宽度、计划）；计划可导出为 Excel
    /// </summary>
    public class RoutePlanLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewRoute;
        private TreeNode m_pathRoot;
        private TreeNode m_planRoot;
        private ToolStrip toolStripRoute;
        private FormRouteMapRegion m_routeForm;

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
            treeViewRoute.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewRoute_NodeMouseClick);
            m_pathRoot = treeViewRoute.Nodes.Add("Paths", MultiLanguage.ConvertString("RoutePlanLeftSetting", "Paths", "线路"));
            m_planRoot = treeViewRoute.Nodes.Add("Plans", MultiLanguage.ConvertString("RoutePlanLeftSetting", "Plans", "设备计划"));
            toolStripRoute = new ToolStrip();
            toolStripRoute.Name = "toolStripRoute";
            toolStripRoute.GripStyle = ToolStripGripStyle.Hidden;
            toolStripRoute.Items.Add(newButton("toolStripButtonNewPath", "新建线路", toolStripButtonNewPath_Click));
            toolStripRoute.Items.Add(newButton("toolStripButtonDelPath", "删除线路", toolStripButtonDelPath_Click));
            toolStripRoute.Items.Add(newButton("toolStripButtonRefresh", "刷新", toolStripButtonRefresh_Click));
            toolStripRoute.Items.Add(newButton("toolStripButtonExport", "导出计划", toolStripButtonExport_Click));
            this.Controls.Add(treeViewRoute);
            this.Controls.Add(toolStripRoute);
            this.Name = "RoutePlanLeftSetting";
            this.VisibleChanged += new EventHandler(RoutePlanLeftSetting_VisibleChanged);
        }

        private static ToolStripButton newButton(string name, string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton();
            button.Name = name;
            button.Text = MultiLanguage.ConvertString("RoutePlanLeftSetting", name, text);
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 地图页（首次使用时建立地图）放进主面板
        /// </summary>
        public FormRouteMapRegion RouteForm
        {
            get
            {
                if (m_routeForm == null)
                {
                    m_routeForm = new FormRouteMapRegion(m_globalParam);
                    m_routeForm.Dock = DockStyle.Fill;
                }
                if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_routeForm))
                {
                    m_globalParam.globalPage.panelMainPage.Controls.Clear();
                    m_globalParam.globalPage.panelMainPage.Controls.Add(m_routeForm);
                    m_routeForm.InitializationMap(ref m_globalParam.globalPage.mainPage.m_mapHandleInfo);
                }
                return m_routeForm;
            }
        }

        private void RoutePlanLeftSetting_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && m_globalParam.garnemexSession.DefaultSession != null)
            {
                refresh();
            }
        }

        private void refresh()
        {
            MapRegionCmd.SendGetRouteList();
            MapRegionCmd.SendRouteCmdList();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            refresh();
        }

        private void toolStripButtonNewPath_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            FormRouteMapRegion form = RouteForm;
            form.ClearControlData();
            FormRouteMapRegion.AddPathPlanningPreludeParma para = new FormRouteMapRegion.AddPathPlanningPreludeParma();
            para.type = FormRouteMapRegion.AddPathPlanningType.PATH;
            form.AddPathPlanningPrelude(para);
            form.leftSelect(1);
        }

        private void toolStripButtonDelPath_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewRoute.SelectedNode;
            if (node == null || node.Parent != m_pathRoot)
            {
                return;
            }
            MapRegionTreeNodeTag tag = (MapRegionTreeNodeTag)node.Tag;
            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认删除线路") + node.Text + "?",
                MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            MapRegionCmd.SendCmdDel(tag.RoutePathBaseRegion);
            MapRegionCmd.SendGetRouteList();
        }

        /// <summary>
        /// 设备计划（按设备）写入 .xls
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel (*.xls)|*.xls";
            dialog.FileName = "RoutePlan_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            exportPlans(dialog.FileName, BVSDKAdapter.ERoutePlanType.BY_DEVICE);
        }

        /// <summary>
        /// 当前计划列表导出到文件（导出窗口写完自行关闭）
        /// </summary>
        internal void exportPlans(string fileName, BVSDKAdapter.ERoutePlanType type)
        {
            List<FormRouteMapRegion.devicePlanParam> plans = new List<FormRouteMapRegion.devicePlanParam>();
            foreach (GARNEMEX_Route_Plan plan in RouteRegionManageCmd.MapRegionList)
            {
                FormRouteMapRegion.devicePlanParam param = new FormRouteMapRegion.devicePlanParam();
                param.routePlanParam = plan;
                CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, plan.szTargetID);
                param.szPuName = pu == null ? plan.szTargetID : pu.Name;
                string pathName = RoutePathRegionMamageCmd.Get(plan.szRoutePathID);
                param.routeName = string.IsNullOrEmpty(pathName) ? plan.szRoutePathID : pathName;
                plans.Add(param);
            }
            using (FileStream file = new FileStream(fileName, FileMode.Create))
            using (FormPlanInfoExportStatus form = new FormPlanInfoExportStatus(plans, file, type))
            {
                form.ShowDialog();
            }
        }

        private void treeViewRoute_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            selectPath(e.Node);
        }

        /// <summary>
        /// 显示一条线路：向服务器要它的点，地图页显示名称和宽度
        /// </summary>
        internal void selectPath(TreeNode node)
        {
            treeViewRoute.SelectedNode = node;
            if (node == null || node.Parent != m_pathRoot)
            {
                return;
            }
            MapRegionTreeNodeTag tag = (MapRegionTreeNodeTag)node.Tag;
            GARNEMEX_Route_Path path = tag.RoutePathBaseRegion;
            MapRegionCmd.SendCmdGetRoutePathInfo(path);
            FormRouteMapRegion form = RouteForm;
            form.ClearControlData();
            form.SetDate(path, 1);
            form.setRoutePathId(path.szID);
            form.leftSelect(1);
        }

        public void OnGetMapRegionRouteList(List<GARNEMEX_Route_Path> routePathList)
        {
            string selected = treeViewRoute.SelectedNode == null ? null : treeViewRoute.SelectedNode.Name;
            List<GARNEMEX_Route_Path> known = new List<GARNEMEX_Route_Path>(RoutePathRegionMamageCmd.mapRegionRoutePathList);
            RoutePathRegionMamageCmd.Clear();
            m_pathRoot.Nodes.Clear();
            foreach (GARNEMEX_Route_Path listed in routePathList)
            {
                GARNEMEX_Route_Path path = listed;
                // 列表只带基本信息：已读到的点保留
                GARNEMEX_Route_Path old = known.Find(p => p.szID == listed.szID);
                if (old.pCoord != IntPtr.Zero && old.iCoordSize > 0)
                {
                    path.pCoord = old.pCoord;
                    path.iCoordSize = old.iCoordSize;
                }
                else
                {
                    path.pCoord = IntPtr.Zero;
                    path.iCoordSize = 0;
                }
                RoutePathRegionMamageCmd.Add(path);
                TreeNode node = m_pathRoot.Nodes.Add(path.szID, string.IsNullOrEmpty(path.szName) ? path.szID : path.szName);
                node.Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.Path, path);
                if (path.szID == selected)
                {
                    treeViewRoute.SelectedNode = node;
                }
            }
            m_pathRoot.Expand();
        }

        /// <summary>
        /// 一条线路的全部信息（含点）
        /// </summary>
        public void OnGetRoutePathMapRegionInfo(GARNEMEX_Route_Path routePath)
        {
            routePath = ownCoords(routePath);
            if (RoutePathRegionMamageCmd.mapRegionRoutePathList.Exists(p => p.szID == routePath.szID))
            {
                RoutePathRegionMamageCmd.Set(routePath);
            }
            else
            {
                RoutePathRegionMamageCmd.Add(routePath);
            }
            TreeNode[] nodes = m_pathRoot.Nodes.Find(routePath.szID, false);
            TreeNode node = nodes.Length > 0 ? nodes[0] : m_pathRoot.Nodes.Add(routePath.szID, routePath.szName);
            node.Text = string.IsNullOrEmpty(routePath.szName) ? routePath.szID : routePath.szName;
            node.Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.Path, routePath);
            if (treeViewRoute.SelectedNode == node && m_routeForm != null)
            {
                m_routeForm.setRoutePathId(routePath.szID);
            }
        }

        /// <summary>
        /// 点拷到本程序的内存（应答中的指针指向 SDK 的内存，之后不一定还在）
        /// </summary>
        private static GARNEMEX_Route_Path ownCoords(GARNEMEX_Route_Path path)
        {
            List<GARNEMEX_Path_Coord> coords = path.pCoord == IntPtr.Zero ? new List<GARNEMEX_Path_Coord>() : path.CoordPointList;
            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_Path_Coord));
            IntPtr own = coords.Count == 0 ? IntPtr.Zero : System.Runtime.InteropServices.Marshal.AllocHGlobal(size * coords.Count);
            for (int i = 0; i < coords.Count; i++)
            {
                System.Runtime.InteropServices.Marshal.StructureToPtr(coords[i], own + i * size, false);
            }
            path.pCoord = own;
            path.iCoordSize = coords.Count;
            return path;
        }

        public void OnGetRouteMapRegionInfo(List<GARNEMEX_Route_Plan> routePlanList)
        {
            RouteRegionManageCmd.Clear();
            m_planRoot.Nodes.Clear();
            foreach (GARNEMEX_Route_Plan plan in routePlanList)
            {
                RouteRegionManageCmd.Add(plan);
                TreeNode node = m_planRoot.Nodes.Add(plan.szID, string.IsNullOrEmpty(plan.szName) ? plan.szID : plan.szName);
                node.Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.Plan, plan);
            }
            m_planRoot.Expand();
        }
    }
}
