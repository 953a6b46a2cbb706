using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;

namespace ElleVo.RoutePlanning
{
    /// <summary>
    /// 路线树节点的 Tag：节点类型和节点对应的数据（路线或路线计划）
    /// </summary>
    public class MapRegionTreeNodeTag
    {
        private MapRegionTreeNodeType m_nodeType;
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
    /// 路线编辑面板：线路号、名称、宽度；左键在地图上给当前路线加点
    /// </summary>
    public class RouteManager : UserControl
    {
        private FormRouteMapRegion.JudgeMark m_mark;
        private MapRegionAPP m_currentRegion;
        private List<GARNEMEX_Path_Coord> m_pointList;
        private FormRouteMapRegion.ManagerMod m_managerMod;
        private string m_routePathId = "";
        private TextBox textBoxID;
        private TextBox textBoxName;
        private NumericUpDown numericUpDownWidth;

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
            textBoxName = new TextBox();
            textBoxName.Name = "textBoxName";
            textBoxName.MaxLength = 63;
            textBoxName.TextChanged += new EventHandler(value_Changed);
            numericUpDownWidth = new NumericUpDown();
            numericUpDownWidth.Name = "numericUpDownWidth";
            numericUpDownWidth.Maximum = 100000;
            numericUpDownWidth.ValueChanged += new EventHandler(value_Changed);
            addRow(table, "RouteID", "线路号:", textBoxID);
            addRow(table, "RouteName", "线路名称:", textBoxName);
            addRow(table, "RouteWidth", "线路宽度:", numericUpDownWidth);
            this.Controls.Add(table);
            this.Dock = DockStyle.Fill;
            this.Name = "RouteManager";
        }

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
            textBoxID.Text = "";
            textBoxName.Text = "";
            numericUpDownWidth.Value = 0;
            m_currentRegion = null;
            m_routePathId = "";
        }

        public void SetCurrentMapRegion(MapRegionAPP regionApp)
        {
            m_currentRegion = regionApp;
        }

        /// <summary>
        /// 修改路线时的坐标列表，由地图点击填写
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
        /// 显示一条已有路线
        /// </summary>
        public void setRoutePathId(string routePathId)
        {
            m_routePathId = routePathId;
            textBoxID.Text = routePathId;
            foreach (GARNEMEX_Route_Path path in ((ManagerGlobalParam)GlobalParam.GetInstance()).globalPage.routeLeft.RoutePathRegionMamageCmd.mapRegionRoutePathList)
            {
                if (path.szID == routePathId)
                {
                    textBoxName.Text = path.szName;
                    numericUpDownWidth.Value = Math.Min(numericUpDownWidth.Maximum, Math.Max(0, path.iWidth));
                    if (m_pointList != null)
                    {
                        m_pointList.Clear();
                        m_pointList.AddRange(path.CoordPointList);
                    }
                }
            }
            if (m_managerMod != null)
            {
                m_managerMod.bManagerM = false;
            }
        }

        public void getRoutePathInfo(ref GARNEMEX_Route_Path routePath)
        {
            if (routePath.szID == null || routePath.szID.Length == 0)
            {
                routePath.szID = textBoxID.Text;
            }
            routePath.szName = textBoxName.Text.Trim();
            routePath.iWidth = (int)numericUpDownWidth.Value;
            routePath.iRouteType = (int)BVMapRegionType.RouteMap;
        }

        /// <summary>
        /// 左键点击：给正在编辑的路线加一个点
        /// </summary>
        public void OnMapLClick(MAPPoint point)
        {
            if (m_currentRegion == null)
            {
                return;
            }
            string pathId = textBoxID.Text;
            MapPathAPP path = m_currentRegion.MapPathAppManage.GetPath(pathId);
            if (path == null)
            {
                return;
            }
            PointMapping pointMapping = new PointMapping(point, point);
            path.AddPoint(pointMapping);
            if (Map != null)
            {
                Map.RoutePlanExtendFoldLine(pathId, pointMapping, m_currentRegion);
            }
            if (m_pointList != null && m_routePathId.Length > 0)
            {
                m_pointList.Add(new GARNEMEX_Path_Coord((double)point.Lat, (double)point.Lng));
                if (m_managerMod != null)
                {
                    m_managerMod.bManagerM = true;
                }
            }
        }

        public void OnMapRClick(MAPPoint point, int tabSelect)
        {
        }

        public void MapLineNoEdit()
        {
        }
    }

    /// <summary>
    /// 设备计划面板：显示所选路线的计划
    /// </summary>
    public class DevicePlan : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private MapRegionAPP m_currentRegion;
        private string m_routePathId = "";
        private ListView listViewPlan;

        public Map Map { get; set; }

        public DevicePlan(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listViewPlan = new ListView();
            listViewPlan.Name = "listViewPlan";
            listViewPlan.Dock = DockStyle.Fill;
            listViewPlan.View = View.Details;
            listViewPlan.Columns.Add(MultiLanguage.ConvertString("DevicePlan", "PlanName", "计划名称"), 120);
            listViewPlan.Columns.Add(MultiLanguage.ConvertString("DevicePlan", "Device", "设备"), 120);
            this.Controls.Add(listViewPlan);
            this.Dock = DockStyle.Fill;
            this.Name = "DevicePlan";
        }

        public void SetCurrentMapRegion(MapRegionAPP regionApp)
        {
            m_currentRegion = regionApp;
        }

        public void clearConctrolData()
        {
            listViewPlan.Items.Clear();
            m_currentRegion = null;
        }

        public void setRoutePathId(string routePathId)
        {
            m_routePathId = routePathId;
            listViewPlan.Items.Clear();
            foreach (GARNEMEX_Route_Plan plan in m_globalParam.globalPage.routeLeft.RouteRegionManageCmd.MapRegionList)
            {
                if (plan.szRoutePathID == routePathId)
                {
                    listViewPlan.Items.Add(new ListViewItem(new string[] { plan.szName, plan.szTargetID }));
                }
            }
        }

        /// <summary>
        /// 取设备在当前路线上的计划
        /// </summary>
        public void getRoutePlanInfo(ref FormRouteMapRegion.devicePlanParam planParam)
        {
            foreach (GARNEMEX_Route_Plan plan in m_globalParam.globalPage.routeLeft.RouteRegionManageCmd.MapRegionList)
            {
                if (plan.szTargetID == planParam.routePlanParam.szTargetID && (m_routePathId.Length == 0 || plan.szRoutePathID == m_routePathId))
                {
                    planParam.routePlanParam = plan;
                    return;
                }
            }
        }
    }
}
