using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using SPMapFacade;

namespace ElleVo.PathManager
{
    /// <summary>
    /// 路径管理：服务器上的地图区域（电子围栏）。点区域向服务器要它的路径并在信息页列出（限制类型、宽度、
    /// 速度、缓冲时间、点数）；新建一个空区域（路径在地图上画，地图页未写）；删除区域
    /// </summary>
    public class PathManagerLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewRegion;
        private ToolStrip toolStripRegion;
        private ListView listViewPaths;

        public PathManagerLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewRegion = new TreeView();
            treeViewRegion.Name = "treeViewRegion";
            treeViewRegion.Dock = DockStyle.Fill;
            treeViewRegion.HideSelection = false;
            treeViewRegion.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewRegion_NodeMouseClick);
            toolStripRegion = new ToolStrip();
            toolStripRegion.Name = "toolStripRegion";
            toolStripRegion.GripStyle = ToolStripGripStyle.Hidden;
            toolStripRegion.Items.Add(newButton("toolStripButtonNewRegion", "新建区域", toolStripButtonNewRegion_Click));
            toolStripRegion.Items.Add(newButton("toolStripButtonDelRegion", "删除区域", toolStripButtonDelRegion_Click));
            toolStripRegion.Items.Add(newButton("toolStripButtonRefresh", "刷新", toolStripButtonRefresh_Click));
            this.Controls.Add(treeViewRegion);
            this.Controls.Add(toolStripRegion);
            this.Name = "PathManagerLeftSetting";
            this.VisibleChanged += new EventHandler(PathManagerLeftSetting_VisibleChanged);

            listViewPaths = new ListView();
            listViewPaths.Name = "listViewPaths";
            listViewPaths.View = View.Details;
            listViewPaths.FullRowSelect = true;
            listViewPaths.Dock = DockStyle.Fill;
            foreach (string[] column in new string[][] {
                new[] { "Path", "路径" }, new[] { "Enable", "启用" }, new[] { "Limit", "限制类型" }, new[] { "Width", "宽度(m)" },
                new[] { "MaxSpeed", "最高速度(km/h)" }, new[] { "MinSpeed", "最低速度(km/h)" }, new[] { "Buffer", "缓冲时间(s)" }, new[] { "Points", "点数" } })
            {
                listViewPaths.Columns.Add(MultiLanguage.ConvertString("PathManagerLeftSetting", column[0], column[1]), 110);
            }
        }

        private static ToolStripButton newButton(string name, string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton();
            button.Name = name;
            button.Text = MultiLanguage.ConvertString("PathManagerLeftSetting", name, text);
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Click += click;
            return button;
        }

        private void PathManagerLeftSetting_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && m_globalParam.garnemexSession.DefaultSession != null)
            {
                MapRegionCmd.SendCmdGetList();
            }
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            MapRegionCmd.SendCmdGetList();
        }

        /// <summary>
        /// 新建一个（还没有路径的）区域
        /// </summary>
        internal void addRegion(string name)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || name.Trim().Length == 0)
            {
                return;
            }
            MapRegionAPP region = new MapRegionAPP(name.Trim(), BVSDKAdapter.CreateId(), SelraRix.BVMapRegionType.LINE, 1);
            MapRegionCmd.SendCmdAdd(region);
            MapRegionCmd.SendCmdGetList();
        }

        private void toolStripButtonNewRegion_Click(object sender, EventArgs e)
        {
            using (Form form = new Form())
            {
                TextBox name = new TextBox();
                name.Name = "textBoxRegionName";
                name.Dock = DockStyle.Top;
                Button ok = new Button();
                ok.Text = MultiLanguage.ConvertString("PathManagerLeftSetting", "OK", "确定");
                ok.DialogResult = DialogResult.OK;
                ok.Dock = DockStyle.Bottom;
                form.Text = MultiLanguage.ConvertString("PathManagerLeftSetting", "RegionName", "区域名称");
                form.Controls.Add(name);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.ClientSize = new Size(260, 60);
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    addRegion(name.Text);
                }
            }
        }

        private void toolStripButtonDelRegion_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewRegion.SelectedNode;
            if (node == null || !(node.Tag is GARNEMEX_Region_Base))
            {
                return;
            }
            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认删除区域") + node.Text + "?",
                MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            deleteRegion((GARNEMEX_Region_Base)node.Tag);
        }

        internal void deleteRegion(GARNEMEX_Region_Base region)
        {
            MapRegionCmd.SendCmdDel(region);
            MapRegionCmd.SendCmdGetList();
        }

        private void treeViewRegion_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            selectRegion(e.Node);
        }

        /// <summary>
        /// 信息页，向服务器要区域的全部信息
        /// </summary>
        internal void selectRegion(TreeNode node)
        {
            treeViewRegion.SelectedNode = node;
            if (node == null || !(node.Tag is GARNEMEX_Region_Base))
            {
                return;
            }
            Panel main = m_globalParam.globalPage.panelMainPage;
            if (!main.Controls.Contains(listViewPaths))
            {
                main.Controls.Clear();
                main.Controls.Add(listViewPaths);
            }
            listViewPaths.Items.Clear();
            MapRegionCmd.SendCmdGetInfo((GARNEMEX_Region_Base)node.Tag);
        }

        public void OnGetMapRegionList(List<GARNEMEX_Region_Base> regionList)
        {
            string selected = treeViewRegion.SelectedNode == null ? null : treeViewRegion.SelectedNode.Name;
            treeViewRegion.BeginUpdate();
            treeViewRegion.Nodes.Clear();
            foreach (GARNEMEX_Region_Base region in regionList)
            {
                TreeNode node = treeViewRegion.Nodes.Add(region.szID, string.IsNullOrEmpty(region.szName) ? region.szID : region.szName);
                node.Tag = region;
                if (region.szID == selected)
                {
                    treeViewRegion.SelectedNode = node;
                }
            }
            treeViewRegion.EndUpdate();
        }

        public void OnGetMapRegionInfo(GARNEMEX_Region_Info regionInfo)
        {
            TreeNode[] nodes = treeViewRegion.Nodes.Find(regionInfo.stBase.szID, false);
            if (nodes.Length == 0)
            {
                return;
            }
            nodes[0].Nodes.Clear();
            bool shown = treeViewRegion.SelectedNode == nodes[0];
            if (shown)
            {
                listViewPaths.Items.Clear();
            }
            if (regionInfo.PathInfoList == null)
            {
                return;
            }
            foreach (GARNEMEX_Path_Info path in regionInfo.PathInfoList)
            {
                GARNEMEX_Path_Base b = path.szBase;
                nodes[0].Nodes.Add(b.szID, string.IsNullOrEmpty(b.szPathName) ? b.szID : b.szPathName).Tag = path;
                if (!shown)
                {
                    continue;
                }
                ListViewItem item = new ListViewItem(string.IsNullOrEmpty(b.szPathName) ? b.szID : b.szPathName);
                item.Name = b.szID;
                item.SubItems.Add(b.bEnable != 0 ? "√" : "");
                item.SubItems.Add(Enum.IsDefined(typeof(LimitType), b.iActionType) ? ((LimitType)b.iActionType).ToString() : b.iActionType.ToString());
                item.SubItems.Add((b.iWidth / 1000.0).ToString("0.##"));
                item.SubItems.Add((b.iMaxSpeed * 3.6 / 1000.0).ToString("0.#"));
                item.SubItems.Add((b.iMinSpeed * 3.6 / 1000.0).ToString("0.#"));
                item.SubItems.Add(b.iBufferTime.ToString());
                item.SubItems.Add((path.CoordPointList == null ? 0 : path.CoordPointList.Count).ToString());
                listViewPaths.Items.Add(item);
            }
            nodes[0].Expand();
        }
    }
}
