/*
 * Supporting types for the route planning pages. MapRegionTreeNodeTag pairs a tree node type with
 * either a route or a route plan. RouteManager edits one route: text fields for ID, name and
 * width, points added by left clicks on the map and removed from a context menu, with changes to
 * an existing route mirrored into a coordinate list and a modification flag that the caller
 * supplies through setMark and setMod. DevicePlan lists one device's plans from the route page's
 * plan store, records additions, edits and deletions in the caller's devicePlanParam and its
 * planMark so they can be sent later, and exports plans to an .xls file through a progress form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade;
using SPRouteMapFacade.SPRouteMap;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine;
using SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo;
using static SelraRix.CuSession;

namespace ElleVo.RoutePlanning
{
    /// <summary>
    /// 路线树节点的 Tag：节点类型和节点对应的数据（路线或路线计划）
    /// </summary>
    public class MapRegionTreeNodeTag
    {
        private MapRegionTreeNodeType m_nodeType;
        /// <summary>
        /// Holds a GARNEMEX_Route_Path or a GARNEMEX_Route_Plan, depending on the node type.
        /// </summary>
        private object m_data;

        public MapRegionTreeNodeTag(MapRegionTreeNodeType nodeType, object data)
        {
            m_nodeType = nodeType;
            m_data = data;
        }

        public MapRegionTreeNodeType NodeType
        {
            get { return m_nodeType; }
        }

        /// <summary>
        /// 节点的路线；不是路线节点时为空路线
        /// </summary>
        public GARNEMEX_Route_Path RoutePathBaseRegion
        {
            // For any other data, including null, a new empty route is built on every call, so
            // changes made to that result are not kept.
            get { return m_data is GARNEMEX_Route_Path ? (GARNEMEX_Route_Path)m_data : new GARNEMEX_Route_Path(); }
        }

        /// <summary>
        /// 节点的路线计划；不是计划节点时为空计划
        /// </summary>
        public GARNEMEX_Route_Plan routePlan
        {
            get { return m_data is GARNEMEX_Route_Plan ? (GARNEMEX_Route_Plan)m_data : new GARNEMEX_Route_Plan(); }
        }
    }

    /// <summary>
    /// 路线编辑面板：线路号、名称、宽度；左键在地图上给当前路线加点，右键菜单删除最后一点
    /// </summary>
    public class RouteManager : UserControl
    {
        private FormRouteMapRegion.JudgeMark m_mark;
        private MapRegionAPP m_currentRegion;
        /// <summary>
        /// The caller's list: this class clears and refills it in place and never replaces it, so
        /// the caller sees every change.
        /// </summary>
        private List<GARNEMEX_Path_Coord> m_pointList;
        /// <summary>
        /// The caller's flag holder: bManagerM is set true on edits to an existing route and false
        /// when a route is loaded.
        /// </summary>
        private FormRouteMapRegion.ManagerMod m_managerMod;
        /// <summary>
        /// Empty while no existing route is loaded; while it is empty, edits neither set the
        /// modification flag nor fill the coordinate list.
        /// </summary>
        private string m_routePathId = "";
        private TextBox textBoxID;
        private TextBox textBoxName;
        private NumericUpDown numericUpDownWidth;
        private ContextMenuStrip contextMenuStripMap;
        private ToolStripMenuItem toolStripMenuItemDeletePoint;

        public Map Map { get; set; }

        public RouteManager(ref FormRouteMapRegion.JudgeMark mark)
        {
            m_mark = mark;
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Top;
            table.ColumnCount = 2;
            table.AutoSize = true;
            textBoxID = new TextBox();
            textBoxID.Name = "textBoxID";
            textBoxID.ReadOnly = true;
            textBoxID.Width = 180;
            textBoxName = new TextBox();
            textBoxName.Name = "textBoxName";
            textBoxName.MaxLength = 63;
            textBoxName.TextChanged += new EventHandler(value_Changed);
            numericUpDownWidth = new NumericUpDown();
            numericUpDownWidth.Name = "numericUpDownWidth";
            // setRoutePathId clamps stored widths to this maximum before assigning them.
            numericUpDownWidth.Maximum = 100000;
            numericUpDownWidth.ValueChanged += new EventHandler(value_Changed);
            addRow(table, "RouteID", "线路号:", textBoxID);
            addRow(table, "RouteName", "线路名称:", textBoxName);
            addRow(table, "RouteWidth", "线路宽度:", numericUpDownWidth);
            toolStripMenuItemDeletePoint = new ToolStripMenuItem(MultiLanguage.ConvertString("RouteManager", "DeletePoint", "删除最后一点"));
            toolStripMenuItemDeletePoint.Name = "toolStripMenuItemDeletePoint";
            toolStripMenuItemDeletePoint.Click += new EventHandler(toolStripMenuItemDeletePoint_Click);
            contextMenuStripMap = new ContextMenuStrip();
            contextMenuStripMap.Items.Add(toolStripMenuItemDeletePoint);
            this.Controls.Add(table);
            this.Dock = DockStyle.Fill;
            this.Name = "RouteManager";
        }

        /// <summary>
        /// With two columns, each label and its control fill one row.
        /// </summary>
        private static void addRow(TableLayoutPanel table, string key, string text, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = MultiLanguage.ConvertString("RouteManager", key, text);
            table.Controls.Add(label);
            table.Controls.Add(control);
        }

        /// <summary>
        /// 修改名称或宽度即为修改路线
        /// </summary>
        private void value_Changed(object sender, EventArgs e)
        {
            if (m_managerMod != null && m_routePathId.Length > 0)
            {
                m_managerMod.bManagerM = true;
            }
        }

        public string TextBoxID
        {
            set { textBoxID.Text = value; }
        }

        public void ClearData()
        {
            // Cleared first, so the value_Changed events raised by the following resets do not
            // mark the route as modified.
            m_routePathId = "";
            textBoxID.Text = "";
            textBoxName.Text = "";
            numericUpDownWidth.Value = 0;
            m_currentRegion = null;
        }

        public void SetCurrentMapRegion(MapRegionAPP regionApp)
        {
            m_currentRegion = regionApp;
        }

        /// <summary>
        /// 修改路线时发送的坐标列表，由地图点击填写
        /// </summary>
        public void setMark(ref List<GARNEMEX_Path_Coord> pointList)
        {
            m_pointList = pointList;
        }

        public void setMod(ref FormRouteMapRegion.ManagerMod managerMod)
        {
            m_managerMod = managerMod;
        }

        public void SetRouteParam(FormRouteMapRegion.AddPathPlanningPreludeParma param)
        {
            textBoxID.Text = param.regionID;
        }

        /// <summary>
        /// 显示一条已有路线：名称、宽度，坐标放入修改时发送的列表
        /// </summary>
        public void setRoutePathId(string routePathId)
        {
            // Linear search of the route page's route list; only a matching route fills the
            // fields, and if none matches the boxes keep their previous contents.
            foreach (GARNEMEX_Route_Path path in ((ManagerGlobalParam)GlobalParam.GetInstance()).globalPage.routeLeft.RoutePathRegionMamageCmd.mapRegionRoutePathList)
            {
                if (path.szID == routePathId)
                {
                    textBoxID.Text = routePathId;
                    textBoxName.Text = path.szName;
                    // NumericUpDown throws on values outside Minimum (0 by default) and Maximum,
                    // so the stored width is clamped: -5 becomes 0 and 250000 becomes 100000.
                    numericUpDownWidth.Value = Math.Min(numericUpDownWidth.Maximum, Math.Max(0, path.iWidth));
                    if (m_pointList != null)
                    {
                        m_pointList.Clear();
                        // Filled in place, so the list held by the caller now contains this
                        // route's coordinates.
                        m_pointList.AddRange(path.CoordPointList);
                    }
                }
            }
            // The ID is set, and the flag reset, only after the fields are filled, because setting
            // the name and width raises value_Changed, and a load must not count as a
            // modification.
            m_routePathId = routePathId;
            if (m_managerMod != null)
            {
                m_managerMod.bManagerM = false;
            }
        }

        public void getRoutePathInfo(ref GARNEMEX_Route_Path routePath)
        {
            // An existing ID is kept; only an empty one is taken from the ID box.
            if (routePath.szID == null || routePath.szID.Length == 0)
            {
                routePath.szID = textBoxID.Text;
            }
            routePath.szName = textBoxName.Text.Trim();
            routePath.iWidth = (int)numericUpDownWidth.Value;
            // Every route built here gets the RouteMap type, whatever it was before.
            routePath.iRouteType = (int)BVMapRegionType.RouteMap;
        }

        /// <summary>
        /// 正在编辑的路线（线路号即路径号）
        /// </summary>
        private MapPathAPP currentPath()
        {
            if (m_currentRegion == null || Map == null)
            {
                return null;
            }
            // The text in the ID box is used as the path ID within the current region.
            return m_currentRegion.MapPathAppManage.GetPath(textBoxID.Text);
        }

        /// <summary>
        /// 左键点击：给正在编辑的路线加一个点，第一点时画出路线
        /// </summary>
        public void OnMapLClick(MAPPoint point)
        {
            MapPathAPP path = currentPath();
            if (path == null)
            {
                return;
            }
            PointMapping pointMapping = new PointMapping(point, point);
            // With no line drawn yet, the point is added to the path and the line is created from
            // the path's points with a fixed style; otherwise the point is passed to
            // RoutePlanExtendFoldLine together with the region.
            if (Map.MapLineManagerCmd.GetMapLine(path.ID) == null)
            {
                path.AddPoint(pointMapping);
                Map.CreateFoldLine(path.ID, textBoxName.Text, new MAPLineBaseAttribute(MAPLineColor.BVMAP_COLOR_BLUE, MAPLineStyle.BVMAP_LINE_STYLE_SOLID, 3, 0.8f), path.PointList);
            }
            else
            {
                Map.RoutePlanExtendFoldLine(path.ID, pointMapping, m_currentRegion);
            }
            pointsChanged(path);
        }

        /// <summary>
        /// 右键点击（路线面板显示时）：弹出菜单
        /// </summary>
        public void OnMapRClick(MAPPoint point, int tabSelect)
        {
            MapPathAPP path = currentPath();
            // The menu appears only when tabSelect is 1 and the current path has at least one
            // point.
            if (tabSelect != 1 || path == null || path.PointList.Count == 0)
            {
                return;
            }
            // Shown at the screen cursor, because the map point is not a screen position.
            contextMenuStripMap.Show(Cursor.Position);
        }

        private void toolStripMenuItemDeletePoint_Click(object sender, EventArgs e)
        {
            MapPathAPP path = currentPath();
            if (path == null || path.PointList.Count == 0)
            {
                return;
            }
            // The line is fetched before it is deleted, so its name and attributes can be reused
            // when it is redrawn.
            MAPFoldLine line = Map.MapLineManagerCmd.GetMapLine(path.ID);
            path.DelPoint(path.PointList[path.PointList.Count - 1].GpsPoint);
            Map.DeleteMapLine(path.ID);
            // With no points left the line stays deleted, and the next left click creates it again
            // through the first branch of OnMapLClick.
            if (line != null && path.PointList.Count > 0)
            {
                Map.CreateFoldLine(path.ID, line.Info.Name, line.Info.BaseAttribute, path.PointList);
            }
            pointsChanged(path);
        }

        /// <summary>
        /// 修改已有路线时，画出的点即发送的坐标
        /// </summary>
        private void pointsChanged(MapPathAPP path)
        {
            // New routes are skipped; for an existing route the whole list is rebuilt from the
            // path's points, each as latitude and longitude.
            if (m_pointList == null || m_routePathId.Length == 0)
            {
                return;
            }
            m_pointList.Clear();
            foreach (PointMapping p in path.PointList)
            {
                m_pointList.Add(new GARNEMEX_Path_Coord(p.GpsPoint.Lat, p.GpsPoint.Lng));
            }
            if (m_managerMod != null)
            {
                m_managerMod.bManagerM = true;
            }
        }

        /// <summary>
        /// 应用后路线不再处于编辑状态
        /// </summary>
        public void MapLineNoEdit()
        {
            MAPFoldLine line = Map == null ? null : Map.MapLineManagerCmd.GetMapLine(textBoxID.Text);
            if (line != null)
            {
                // Uses the global map handle, not Map, together with the line's own handle; 0 is
                // the value passed to switch editing off.
                BVMapAdapter.ManagedLayer_BVMapControlLineEnableEdit(MAPSDKHandle.GetMapHandle(), line.Handle, 0);
            }
        }
    }

    /// <summary>
    /// 设备规划面板：所选设备的路线规划列表；添加、修改、删除后点“应用”发送，导出为 .xls
    /// </summary>
    public class DevicePlan : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private MapRegionAPP m_currentRegion;
        private string m_routePathId = "";
        /// <summary>
        /// 主页面的规划参数：按钮填写，“应用”发送
        /// </summary>
        private FormRouteMapRegion.devicePlanParam m_planParam;
        private Label labelDevice;
        private Label labelState;
        private ListView listViewPlan;
        private Panel panelPlanInfo;
        /// <summary>
        /// Editor for the selected plan, recreated on every selection change; buttonModify reads
        /// the edited values from it.
        /// </summary>
        private DevicePlanInfo m_planInfo;
        private Button buttonAdd;
        private Button buttonModify;
        private Button buttonDelete;
        private Button buttonExport;

        public Map Map { get; set; }

        public DevicePlan(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            labelDevice = new Label();
            labelDevice.Name = "labelDevice";
            labelDevice.Dock = DockStyle.Top;
            listViewPlan = new ListView();
            listViewPlan.Name = "listViewPlan";
            listViewPlan.Dock = DockStyle.Top;
            listViewPlan.Height = 120;
            listViewPlan.View = View.Details;
            listViewPlan.FullRowSelect = true;
            listViewPlan.HideSelection = false;
            listViewPlan.MultiSelect = false;
            listViewPlan.Columns.Add(MultiLanguage.ConvertString("DevicePlan", "PlanName", "规划名称"), 100);
            listViewPlan.Columns.Add(MultiLanguage.ConvertString("DevicePlan", "RouteName", "线路名称"), 100);
            listViewPlan.SelectedIndexChanged += new EventHandler(listViewPlan_SelectedIndexChanged);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Top;
            buttons.AutoSize = true;
            buttonAdd = newButton(buttons, "buttonAdd", "添加", buttonAdd_Click);
            buttonModify = newButton(buttons, "buttonModify", "修改", buttonModify_Click);
            buttonDelete = newButton(buttons, "buttonDelete", "删除", buttonDelete_Click);
            buttonExport = newButton(buttons, "buttonExport", "导出", buttonExport_Click);
            labelState = new Label();
            labelState.Name = "labelState";
            labelState.Dock = DockStyle.Top;
            labelState.ForeColor = SystemColors.HotTrack;
            panelPlanInfo = new Panel();
            panelPlanInfo.Name = "panelPlanInfo";
            panelPlanInfo.Dock = DockStyle.Fill;
            panelPlanInfo.AutoScroll = true;
            // Docked controls are laid out from the last added to the first, so top to bottom the
            // panel shows labelDevice, listViewPlan, buttons, labelState, and panelPlanInfo fills
            // the rest.
            this.Controls.Add(panelPlanInfo);
            this.Controls.Add(labelState);
            this.Controls.Add(buttons);
            this.Controls.Add(listViewPlan);
            this.Controls.Add(labelDevice);
            this.Dock = DockStyle.Fill;
            this.Name = "DevicePlan";
        }

        private static Button newButton(FlowLayoutPanel panel, string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = MultiLanguage.ConvertString("DevicePlan", name, text);
            button.AutoSize = true;
            button.Click += click;
            panel.Controls.Add(button);
            return button;
        }

        public void SetCurrentMapRegion(MapRegionAPP regionApp)
        {
            m_currentRegion = regionApp;
        }

        public void clearConctrolData()
        {
            listViewPlan.Items.Clear();
            panelPlanInfo.Controls.Clear();
            labelState.Text = "";
            m_currentRegion = null;
        }

        public void setRoutePathId(string routePathId)
        {
            m_routePathId = routePathId;
        }

        /// <summary>
        /// 选择设备：记下主页面的规划参数，清除未应用的操作，列出该设备的规划
        /// </summary>
        public void getRoutePlanInfo(ref FormRouteMapRegion.devicePlanParam planParam)
        {
            m_planParam = planParam;
            m_planParam.planMark.setData();
            // Shows the device name with its target ID in parentheses.
            labelDevice.Text = m_planParam.szPuName + " (" + m_planParam.routePlanParam.szTargetID + ")";
            showPlanList();
        }

        /// <summary>
        /// 规划列表到达或刷新
        /// </summary>
        public void showPlanList()
        {
            listViewPlan.Items.Clear();
            panelPlanInfo.Controls.Clear();
            labelState.Text = "";
            if (m_planParam == null)
            {
                return;
            }
            RoutePlanLeftSetting routeLeft = m_globalParam.globalPage.routeLeft;
            // Keeps only the plans whose target is the current device; the second column is the
            // route name looked up by the plan's route ID.
            foreach (GARNEMEX_Route_Plan plan in routeLeft.RouteRegionManageCmd.MapRegionList)
            {
                if (plan.szTargetID == m_planParam.routePlanParam.szTargetID)
                {
                    ListViewItem item = new ListViewItem(new string[] { plan.szName, routeLeft.RoutePathRegionMamageCmd.Get(plan.szRoutePathID) });
                    // The plan in the Tag is what selection, modify, delete and export read back.
                    item.Tag = plan;
                    listViewPlan.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 服务器上的一条规划转成页面的规划参数（时间为本地时间）
        /// </summary>
        internal static FormRouteMapRegion.devicePlanParam ToPlanParam(GARNEMEX_Route_Plan plan, ManagerGlobalParam globalParam)
        {
            FormRouteMapRegion.devicePlanParam param = new FormRouteMapRegion.devicePlanParam();
            param.routePlanParam = plan;
            param.routeName = globalParam.globalPage.routeLeft.RoutePathRegionMamageCmd.Get(plan.szRoutePathID);
            // The target ID stays as the name unless a device in the default session has that ID;
            // if several match, the last one's name wins.
            param.szPuName = plan.szTargetID;
            Session session = globalParam.garnemexSession.DefaultSession;
            if (session != null)
            {
                foreach (Pu pu in session.puList)
                {
                    if (pu.id == plan.szTargetID)
                    {
                        param.szPuName = pu.Name;
                    }
                }
            }
            param.startTime = localTime(plan.stBeginTime);
            param.endTime = localTime(plan.stEndTime);
            return param;
        }

        private static DateTime localTime(GARNEMEX_WallTime time)
        {
            // A zero year is read as an unset time and becomes today's local date at midnight.
            if (time.iYear == 0)
            {
                return DateTime.Today;
            }
            // The stored fields are treated as UTC: for example hour 0 becomes hour 8 on a machine
            // at UTC+8.
            return new DateTime(time.iYear, time.iMonth, time.iDay, time.iHour, time.iMinute, time.iSecond, DateTimeKind.Utc).ToLocalTime();
        }

        private GARNEMEX_Route_Plan selectedPlan()
        {
            // With nothing selected, a new empty plan is returned instead of null.
            return listViewPlan.SelectedItems.Count == 0 ? new GARNEMEX_Route_Plan() : (GARNEMEX_Route_Plan)listViewPlan.SelectedItems[0].Tag;
        }

        /// <summary>
        /// 选中的规划显示在下方，可修改
        /// </summary>
        private void listViewPlan_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelPlanInfo.Controls.Clear();
            if (listViewPlan.SelectedItems.Count == 0)
            {
                return;
            }
            // Route ID and name are shown read-only, since only the plan's own fields are edited
            // here.
            FormRouteMapRegion.devicePlanParam param = ToPlanParam(selectedPlan(), m_globalParam);
            m_planInfo = new DevicePlanInfo(param);
            m_planInfo.textBoxRouteID.Text = param.routePlanParam.szRoutePathID;
            m_planInfo.textBoxRouteName.Text = param.routeName;
            m_planInfo.textBoxRouteID.ReadOnly = true;
            m_planInfo.textBoxRouteName.ReadOnly = true;
            panelPlanInfo.Controls.Add(m_planInfo);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // m_planParam stays null until a device is chosen through getRoutePlanInfo; every
            // button except Export does nothing until then.
            if (m_planParam == null)
            {
                return;
            }
            // The new plan gets a fresh ID and the device's target, and the dialog fills in the
            // remaining fields through the shared parameter object.
            GARNEMEX_Route_Plan plan = new GARNEMEX_Route_Plan();
            plan.szID = BVSDKAdapter.CreateId();
            plan.szTargetID = m_planParam.routePlanParam.szTargetID;
            m_planParam.routePlanParam = plan;
            using (FormAddDevicePlan form = new FormAddDevicePlan(m_globalParam, ref m_planParam, m_globalParam.globalPage.routeLeft.RoutePathRegionMamageCmd))
            {
                form.ShowDialog();
            }
            // An empty name is treated as a cancelled dialog, and nothing is listed.
            if (string.IsNullOrEmpty(m_planParam.routePlanParam.szName))
            {
                return;
            }
            m_planParam.routeName = m_globalParam.globalPage.routeLeft.RoutePathRegionMamageCmd.Get(m_planParam.routePlanParam.szRoutePathID);
            // Judging by the three handlers, the first argument marks an addition, the second a
            // deletion and the third a modification.
            m_planParam.planMark.setData(true, false, false);
            ListViewItem item = new ListViewItem(new string[] { m_planParam.routePlanParam.szName, m_planParam.routeName });
            item.Tag = m_planParam.routePlanParam;
            listViewPlan.Items.Add(item);
            showState();
        }

        private void buttonModify_Click(object sender, EventArgs e)
        {
            if (m_planParam == null || listViewPlan.SelectedItems.Count == 0 || m_planInfo == null)
            {
                return;
            }
            FormAddDevicePlan.DevicePlanAttr attr = m_planInfo.getDeviceInfo();
            // A null result leaves both the plan and the list unchanged.
            if (attr == null)
            {
                return;
            }
            GARNEMEX_Route_Plan plan = selectedPlan();
            plan.szName = attr.szPlanName;
            plan.iActionType = attr.iActionType;
            plan.bEnable = attr.iEnable;
            // The local times from the editor are stored as UTC wall time, the reverse of
            // localTime.
            plan.stBeginTime = wallTime(attr.startTime.ToUniversalTime());
            plan.stEndTime = wallTime(attr.endTime.ToUniversalTime());
            m_planParam.routePlanParam = plan;
            m_planParam.startTime = attr.startTime;
            m_planParam.endTime = attr.endTime;
            m_planParam.planMark.setData(false, false, true);
            // Only the plan name column is updated, because the route cannot be changed here.
            listViewPlan.SelectedItems[0].Text = plan.szName;
            listViewPlan.SelectedItems[0].Tag = plan;
            showState();
        }

        private static GARNEMEX_WallTime wallTime(DateTime time)
        {
            GARNEMEX_WallTime wallTime = new GARNEMEX_WallTime();
            // Casts cannot overflow, since a DateTime year is at most 9999 and the other fields
            // fit in a byte.
            wallTime.iYear = (short)time.Year;
            wallTime.iMonth = (byte)time.Month;
            wallTime.iDay = (byte)time.Day;
            wallTime.iHour = (byte)time.Hour;
            wallTime.iMinute = (byte)time.Minute;
            wallTime.iSecond = (byte)time.Second;
            return wallTime;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (m_planParam == null || listViewPlan.SelectedItems.Count == 0)
            {
                return;
            }
            // The item is removed from the list immediately; only the plan ID is kept for sending.
            m_planParam.DelRoutePlanId = selectedPlan().szID;
            m_planParam.planMark.setData(false, true, false);
            listViewPlan.Items.Remove(listViewPlan.SelectedItems[0]);
            panelPlanInfo.Controls.Clear();
            showState();
        }

        private void showState()
        {
            labelState.Text = MultiLanguage.ConvertString("DevicePlan", "ApplyHint", "点击“应用”发送到服务器");
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // Export reads the plans in the list's Tags, so it also includes additions and edits
            // that have not been applied yet.
            ExportPlans(planList(), BVSDKAdapter.ERoutePlanType.BY_DEVICE);
        }

        /// <summary>
        /// 列表中设备的规划
        /// </summary>
        private List<FormRouteMapRegion.devicePlanParam> planList()
        {
            List<FormRouteMapRegion.devicePlanParam> planList = new List<FormRouteMapRegion.devicePlanParam>();
            foreach (ListViewItem item in listViewPlan.Items)
            {
                planList.Add(ToPlanParam((GARNEMEX_Route_Plan)item.Tag, m_globalParam));
            }
            return planList;
        }

        /// <summary>
        /// 选择文件，写出规划表
        /// </summary>
        internal static void ExportPlans(List<FormRouteMapRegion.devicePlanParam> planList, BVSDKAdapter.ERoutePlanType routeType)
        {
            // An empty list shows a message and opens no file dialog.
            if (planList.Count == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("DevicePlan", "NoPlan", "没有可导出的规划"));
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel(*.xls)|*.xls";
                dialog.FileName = "PlanInfo.xls";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The three-argument overload does the writing without a dialog, so it can also be
                // called with a known path.
                ExportPlans(planList, routeType, dialog.FileName);
            }
        }

        internal static void ExportPlans(List<FormRouteMapRegion.devicePlanParam> planList, BVSDKAdapter.ERoutePlanType routeType, string fileName)
        {
            // FileMode.Create replaces an existing file; the open stream is passed to the status
            // form, which is shown modally.
            FileStream file = new FileStream(fileName, FileMode.Create);
            using (FormPlanInfoExportStatus form = new FormPlanInfoExportStatus(planList, file, routeType))
            {
                form.ShowDialog();
            }
        }
    }
}
