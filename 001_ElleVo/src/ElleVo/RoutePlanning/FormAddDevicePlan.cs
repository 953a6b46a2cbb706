/*
 * Dialog that lets the user pick a route path from a tree and describe a device plan for it. The
 * constructor builds a session root with one route planning child and fills that child with the
 * RouteMap entries of the given command's list. It then hosts a DevicePlanInfo below the tree.
 * Clicking a route node records it and preloads its plan name. OK then copies the selected route
 * ID and the control's values into the deviceParam field, turning times into UTC wall-clock
 * records. An empty szName in deviceParam marks that no plan was taken.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade;
using static SelraRix.GlobalParam;

namespace ElleVo.RoutePlanning
{
    public partial class FormAddDevicePlan : Form
    {
        private ManagerGlobalParam m_globalParam;
        FormRouteMapRegion.devicePlanParam deviceParam;
        SPRouteMapFacade.RoutePathMapRegionManageCMD RoutePathRegionMamageCmd = null;
        DevicePlanInfo m_devicePlanInfo;
        /// <summary>
        /// Last clicked node that passed the route ID check; it stays null until then, and while it
        /// is null OK only clears the plan name.
        /// </summary>
        private TreeNode NodeMouseClick;
        /// <summary>
        /// Tag of the recorded node, read by buttonOK_Click to get the route ID.
        /// </summary>
        private MapRegionTreeNodeTag TreeNodeData;

        /// <summary>
        /// Initialization must run before addTreeNode, because addTreeNode finds its parent nodes
        /// by the keys Initialization creates. A null command leaves the route list empty.
        /// </summary>
        public FormAddDevicePlan(ManagerGlobalParam global, ref FormRouteMapRegion.devicePlanParam deviceParam, SPRouteMapFacade.RoutePathMapRegionManageCMD RoutePathRegionMamageCmd)
        {
            this.m_globalParam = global;
            this.deviceParam = deviceParam;
            if (RoutePathRegionMamageCmd != null)
            {
                this.RoutePathRegionMamageCmd = RoutePathRegionMamageCmd;
            }
            InitializeComponent();
            Initialization();
            addTreeNode();
            trMapRegionList.ExpandAll();
            trMapRegionList.Dock = DockStyle.Top;
            // A fresh control starts on today's window with the no-leave type.
            m_devicePlanInfo = new DevicePlanInfo();
            panel1.Controls.Add(m_devicePlanInfo);
            m_devicePlanInfo.Dock = DockStyle.Fill;
            trMapRegionList.ImageList = CommResource.Instance.ICOImgList;
        }

        /// <summary>
        /// 添加树节点
        /// </summary>
        private void addTreeNode()
        {
            TreeNodeCollection nodes;
            if (trMapRegionList.Nodes["session"] == null) return;
            trMapRegionList.Nodes["session"].Nodes["PathPlanning"].Nodes.Clear();
            nodes = trMapRegionList.Nodes["session"].Nodes["PathPlanning"].Nodes;
            // The command is checked only after the old route nodes are cleared, so a null command
            // leaves the planning node empty.
            if (RoutePathRegionMamageCmd == null) return;
            foreach (GARNEMEX_Route_Path regionInfo in RoutePathRegionMamageCmd.mapRegionRoutePathList)
            {
                // Only RouteMap entries become nodes; each is keyed by its szID and tagged with
                // its route record.
                if (regionInfo.iRouteType == (int)BVMapRegionType.RouteMap)
                {
                    nodes.Add(regionInfo.szID, regionInfo.szName);
                    nodes[regionInfo.szID].Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.Region, regionInfo);
                    nodes[regionInfo.szID].SelectedImageIndex = nodes[regionInfo.szID].ImageIndex = CommResource.ICOSelectIndex.path;
                }

            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (NodeMouseClick == null)
            {
                deviceParam.routePlanParam.szName = "";
                return;
            }
            // Only a route node fills the plan; other node types fall through to Close with
            // deviceParam left as it was.
            if (TreeNodeData.NodeType == MapRegionTreeNodeType.Region)
            {
                deviceParam.routePlanParam.szRoutePathID = TreeNodeData.RoutePathBaseRegion.szID;
                DevicePlanAttr attr = m_devicePlanInfo.getDeviceInfo();
                if (attr == null)
                {
                    deviceParam.routePlanParam.szName = "";
                    return;
                }

                deviceParam.routePlanParam.szName = attr.szPlanName;
                deviceParam.routePlanParam.iActionType = attr.iActionType;
                // Stored wall times are UTC fields, while startTime and endTime keep the local
                // values from the pickers.
                deviceParam.routePlanParam.stBeginTime = convertWallTime(attr.startTime.ToUniversalTime());
                deviceParam.routePlanParam.stEndTime = convertWallTime(attr.endTime.ToUniversalTime());
                deviceParam.startTime = attr.startTime;
                deviceParam.endTime = attr.endTime;
                deviceParam.routePlanParam.bEnable = attr.iEnable;
            }
            Close();
        }

        /// <summary>
        /// Copies the date and time down to whole seconds and drops sub-second parts. The narrow
        /// casts fit, since a year is at most 9999 and every other field is below 256.
        /// </summary>
        private GARNEMEX_WallTime convertWallTime(DateTime time)
        {
            GARNEMEX_WallTime wallTime = new GARNEMEX_WallTime();
            wallTime.iYear = (short)time.Year;
            wallTime.iMonth = (byte)time.Month;
            wallTime.iDay = (byte)time.Day;
            wallTime.iHour = (byte)time.Hour;
            wallTime.iMinute = (byte)time.Minute;
            wallTime.iSecond = (byte)time.Second;
            return wallTime;
        }

        /// <summary>
        /// Leaves the tree empty when there is no global parameter, session or default session. A
        /// DefaultSessionName of ":0" is shown as "no connect", while the root's tag keeps the raw
        /// name.
        /// </summary>
        public void Initialization()
        {
            trMapRegionList.Nodes.Clear();
            if (m_globalParam == null)
                return;
            CuSession session = m_globalParam.garnemexSession;
            if (session == null)
                return;
            if (session.DefaultSession == null)
                return;
            trMapRegionList.Nodes.Add("session", (session.DefaultSessionName == ":0") ? "no connect" : session.DefaultSessionName);
            trMapRegionList.Nodes["session"].Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.Session, session.DefaultSessionName);
            var nodes = trMapRegionList.Nodes["session"].Nodes;
            String pathPlanning1 = MultiLanguage.ConvertString("PathManagerLeftSetting", "PathPlanning", "线路规划");
            nodes.Add("PathPlanning", pathPlanning1);
            nodes["PathPlanning"].Tag = new MapRegionTreeNodeTag(MapRegionTreeNodeType.RegionType, BVMapRegionType.RouteMap);
        }

        /// <summary>
        /// Any mouse button records the node, but only a left click goes on to load it.
        /// </summary>
        private void trMapRegionList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (((MapRegionTreeNodeTag)e.Node.Tag).RoutePathBaseRegion.szID == "")
            {
                return; //不可编辑
            }
            NodeMouseClick = e.Node;
            TreeNodeData = (MapRegionTreeNodeTag)e.Node.Tag;
            if (e.Button != MouseButtons.Left) return;
            TreeNode node = e.Node;
            MapRegionTreeNodeTag tag = null;
            if (node == null) return;
            TreeNodeData = tag = (MapRegionTreeNodeTag)node.Tag;
            if (tag == null) return;

            MapRegionTreeNodeType type = tag.NodeType;
            switch (type)
            {
                case MapRegionTreeNodeType.Session:
                    break;
                case MapRegionTreeNodeType.RegionType:
                    break;
                case MapRegionTreeNodeType.Region:
                    // Seeds the plan name from the node's stored plan and passes its route record
                    // to MapRegionCmd.SendCmdGetRoutePathInfo.
                    m_devicePlanInfo.SetPlanName(tag.routePlan.szName);
                    MapRegionCmd.SendCmdGetRoutePathInfo(tag.RoutePathBaseRegion);
                    break;
                case MapRegionTreeNodeType.Path:
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Greys the selected node when focus leaves the tree, so the choice stays visible.
        /// </summary>
        private void trMapRegionList_Leave(object sender, EventArgs e)
        {
            if (trMapRegionList.SelectedNode != null)
            {
                trMapRegionList.SelectedNode.BackColor = Color.Gray;
                trMapRegionList.SelectedNode.ForeColor = Color.White;
            }
        }
        /// <summary>
        /// Restores the old node's colours before the selection moves.
        /// </summary>
        private void trMapRegionList_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (trMapRegionList.SelectedNode != null)
            {
                trMapRegionList.SelectedNode.BackColor = Color.Empty;
                trMapRegionList.SelectedNode.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Applies localized texts and fonts once the form loads.
        /// </summary>
        private void FormAddDevicePlan_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Plain value holder passed from DevicePlanInfo to buttonOK_Click; iEnable is 1 or 0 and
        /// iActionType is the type list index.
        /// </summary>
        public class DevicePlanAttr
        {
            public string szPlanName;
            public int iEnable;
            public DateTime startTime;
            public DateTime endTime;
            public int iActionType;

            public DevicePlanAttr(string planName, int enable, DateTime startTime, DateTime endTime, int ationType)
            {
                this.szPlanName = planName;
                this.iEnable = enable;
                this.startTime = startTime;
                this.endTime = endTime;
                this.iActionType = ationType;
            }
        }

        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }
    }
}
