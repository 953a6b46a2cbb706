/*
 * Builds the left-hand region tree of the path manager and keeps it in step with region data
 * handed in from the server. When the control gets a parent while visible and a default session
 * exists, it creates or reuses the right-hand MapRegionPage, puts it in the main panel,
 * initialises its map and requests the region list. OnGetMapRegionList replaces the region store
 * behind regionCmd and requests each region's details, OnGetMapRegionInfo stores one region's
 * details, and both rebuild the tree through showTree. Clicks on region or path nodes show that
 * region on the right-hand page, and the context menu starts a new region there, deletes a region
 * after confirmation, or requests the list again. Node depth is cast straight to
 * MapRegionTreeNodeType, so the tree's levels must match that enum's values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraRix;
using SPMapFacade;

namespace ElleVo.PathManager
{
    /// <summary>
    /// 路径管理：地图区域与电子围栏。树的层次即节点类型（会话、区域类型、区域、路径）；
    /// 点击区域或路径在右侧页编辑，右键菜单新建、删除区域。
    /// </summary>
    public class PathManagerLeftSetting : UserControl
    {
        /// <summary>
        /// Shared state used here: the default session, the main panel that hosts the right-hand
        /// page, and the main page's map handle.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewRegion;
        private ContextMenuStrip contextMenuStripRegion;
        private ToolStripMenuItem toolStripMenuItemAddRegion;
        private ToolStripMenuItem toolStripMenuItemDeleteRegion;
        private ToolStripMenuItem toolStripMenuItemRefresh;

        /// <summary>
        /// 右侧页，第一次打开本功能时创建
        /// </summary>
        public MapRegionPage mapRegionPage;

        public PathManagerLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewRegion = new TreeView();
            treeViewRegion.Name = "treeViewRegion";
            treeViewRegion.Dock = DockStyle.Fill;
            treeViewRegion.HideSelection = false;
            treeViewRegion.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewRegion_NodeMouseClick);
            // The menu items are built once; NodeMouseClick sets which of them are visible before
            // each right-click popup.
            toolStripMenuItemAddRegion = newMenuItem("toolStripMenuItemAddRegion", "新建区域", toolStripMenuItemAddRegion_Click);
            toolStripMenuItemDeleteRegion = newMenuItem("toolStripMenuItemDeleteRegion", "删除区域", toolStripMenuItemDeleteRegion_Click);
            toolStripMenuItemRefresh = newMenuItem("toolStripMenuItemRefresh", "刷新", toolStripMenuItemRefresh_Click);
            contextMenuStripRegion = new ContextMenuStrip();
            contextMenuStripRegion.Items.AddRange(new ToolStripItem[] { toolStripMenuItemAddRegion, toolStripMenuItemDeleteRegion, toolStripMenuItemRefresh });
            this.Controls.Add(treeViewRegion);
            this.Name = "PathManagerLeftSetting";
            // ParentChanged is the entry point: it runs each time the control is placed into or
            // removed from a container.
            this.ParentChanged += new EventHandler(PathManagerLeftSetting_ParentChanged);
        }

        /// <summary>
        /// The Name doubles as the translation key, with the Chinese text as the fallback when no
        /// translation exists.
        /// </summary>
        private static ToolStripMenuItem newMenuItem(string name, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = name;
            item.Text = MultiLanguage.ConvertString("PathManagerLeftSetting", name, text);
            item.Click += click;
            return item;
        }

        /// <summary>
        /// Dereferences mapRegionPage and its map, so every caller first checks that both are
        /// non-null; showTree is reached only after such a check.
        /// </summary>
        private SPMapFacade.MapRegionManageCMD regionCmd
        {
            get { return mapRegionPage.map.MapRegionManageCmd; }
        }

        /// <summary>
        /// 打开本功能：显示右侧页，重新获取区域
        /// </summary>
        private void PathManagerLeftSetting_ParentChanged(object sender, EventArgs e)
        {
            // Removal from a container also raises ParentChanged, with Parent null, and is ignored
            // here.
            if (!this.Visible || this.Parent == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The page is created once and kept, so it survives switching to other functions and
            // back.
            if (mapRegionPage == null)
            {
                mapRegionPage = new MapRegionPage(m_globalParam);
                mapRegionPage.Dock = DockStyle.Fill;
            }
            // The main panel is cleared only when another page is showing, so reopening does not
            // rebuild the page.
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(mapRegionPage))
            {
                m_globalParam.globalPage.panelMainPage.Controls.Clear();
                m_globalParam.globalPage.panelMainPage.Controls.Add(mapRegionPage);
            }
            mapRegionPage.InitializationMap(ref m_globalParam.globalPage.mainPage.m_mapHandleInfo);
            // Only sends the request; the tree is rebuilt later, when the list is passed to
            // OnGetMapRegionList.
            MapRegionCmd.SendCmdGetList();
        }

        /// <summary>
        /// 会话 - 线路区域、面区域 - 区域 - 路径
        /// </summary>
        private void showTree()
        {
            // The name is the node key: a region or path ID, or "session", "LINE" or "AREA"; it is
            // used to reselect the same node after the rebuild.
            string selected = treeViewRegion.SelectedNode == null ? null : treeViewRegion.SelectedNode.Name;
            // BeginUpdate and EndUpdate suppress redrawing while every node is removed and added
            // again.
            treeViewRegion.BeginUpdate();
            treeViewRegion.Nodes.Clear();
            TreeNode sessionNode = treeViewRegion.Nodes.Add("session", m_globalParam.garnemexSession.DefaultSessionName);
            TreeNode lineNode = sessionNode.Nodes.Add("LINE", MultiLanguage.ConvertString("PathManagerLeftSetting", "LineRegion", "线路区域"));
            lineNode.Tag = BVMapRegionType.LINE;
            TreeNode areaNode = sessionNode.Nodes.Add("AREA", MultiLanguage.ConvertString("PathManagerLeftSetting", "AreaRegion", "面区域"));
            areaNode.Tag = BVMapRegionType.RouteMap;
            foreach (GARNEMEX_Region_Info info in regionCmd.MapRegionList)
            {
                // Only regions whose type equals LINE go under the line node; every other type is
                // placed under the area node.
                TreeNode regionNode = (info.stBase.iRegionType == (int)BVMapRegionType.LINE ? lineNode : areaNode).Nodes.Add(info.stBase.szID, info.stBase.szName);
                // The region base in the Tag is read back by the click and delete handlers.
                regionNode.Tag = info.stBase;
                // PathInfoList stays null until the region's details arrive, so a region listed
                // from bases alone has no child nodes.
                if (info.PathInfoList != null)
                {
                    foreach (GARNEMEX_Path_Info path in info.PathInfoList)
                    {
                        regionNode.Nodes.Add(path.szBase.szID, path.szBase.szPathName).Tag = path.szBase.szID;
                    }
                }
            }
            sessionNode.ExpandAll();
            if (selected != null)
            {
                // Searches every level by key; if the old key no longer exists, nothing is
                // selected after the rebuild.
                TreeNode[] found = treeViewRegion.Nodes.Find(selected, true);
                if (found.Length > 0)
                {
                    treeViewRegion.SelectedNode = found[0];
                }
            }
            treeViewRegion.EndUpdate();
        }

        /// <summary>
        /// 服务器上的区域列表：列出，并读取每个区域的路径
        /// </summary>
        public void OnGetMapRegionList(List<GARNEMEX_Region_Base> regionList)
        {
            if (mapRegionPage == null || mapRegionPage.map == null)
            {
                return;
            }
            // The store is rebuilt from bases, and one details request is sent per region; the
            // tree is drawn now without paths and redrawn as each region's details arrive.
            regionCmd.Clear();
            foreach (GARNEMEX_Region_Base regionBase in regionList)
            {
                regionCmd.Add(regionBase);
                MapRegionCmd.SendCmdGetInfo(regionBase);
            }
            showTree();
            // The right-hand page is cleared when its region has disappeared from the server,
            // unless it is a new region that has not yet been applied.
            if (mapRegionPage.Region != null && !mapRegionPage.IsNew && treeViewRegion.Nodes.Find(mapRegionPage.Region.ID, true).Length == 0)
            {
                mapRegionPage.ClearRegion();
            }
        }

        /// <summary>
        /// 一个区域的完整信息：更新树；正在显示且未修改时重新显示
        /// </summary>
        public void OnGetMapRegionInfo(GARNEMEX_Region_Info regionInfo)
        {
            if (mapRegionPage == null || mapRegionPage.map == null)
            {
                return;
            }
            regionCmd.Add(regionInfo);
            showTree();
            MapRegionAPP shown = mapRegionPage.Region;
            // Reshows only when the page displays this same region and holds no unapplied edits,
            // so incoming data never overwrites the user's changes.
            if (shown != null && shown.ID == regionInfo.stBase.szID && !shown.IsModify)
            {
                showRegion(regionInfo.stBase);
            }
        }

        private void showRegion(GARNEMEX_Region_Base regionBase)
        {
            GARNEMEX_Region_Info info;
            MapRegionAPP region;
            // Nothing is shown until the region's details, including its paths, have arrived.
            if (regionCmd.Get(regionBase, out info) && info.PathInfoList != null && regionCmd.Get(regionBase, out region))
            {
                // false opens an existing region, whereas the add handler passes true for a new
                // one.
                mapRegionPage.ShowRegion(region, false);
            }
        }

        private void treeViewRegion_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting on any button lets the context menu handlers read the clicked node from
            // SelectedNode.
            treeViewRegion.SelectedNode = e.Node;
            if (mapRegionPage == null || mapRegionPage.map == null)
            {
                return;
            }
            MapRegionTreeNodeType type = (MapRegionTreeNodeType)e.Node.Level;
            if (e.Button == MouseButtons.Right)
            {
                // Add is offered only on line/area type nodes and Delete only on region nodes;
                // session and path nodes offer only Refresh.
                toolStripMenuItemAddRegion.Visible = type == MapRegionTreeNodeType.RegionType;
                toolStripMenuItemDeleteRegion.Visible = type == MapRegionTreeNodeType.Region;
                contextMenuStripRegion.Show(treeViewRegion, e.Location);
                return;
            }
            if (type == MapRegionTreeNodeType.Region)
            {
                showRegion((GARNEMEX_Region_Base)e.Node.Tag);
            }
            else if (type == MapRegionTreeNodeType.Path)
            {
                // A path node carries only its ID, so its parent's region base is used instead.
                showRegion((GARNEMEX_Region_Base)e.Node.Parent.Tag);
            }
        }

        /// <summary>
        /// 新建区域：在右侧页编辑，“应用”时添加到服务器
        /// </summary>
        private void toolStripMenuItemAddRegion_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewRegion.SelectedNode;
            // The level is checked again because the selection may have changed since the menu
            // opened.
            if (node == null || node.Level != (int)MapRegionTreeNodeType.RegionType)
            {
                return;
            }
            // The type comes from the Tag of the line or area node; the region exists only on the
            // right-hand page until it is applied.
            MapRegionAPP region = new MapRegionAPP(MultiLanguage.ConvertString("PathManagerLeftSetting", "NewRegion", "新区域"), BVSDKAdapter.CreateId(), (BVMapRegionType)node.Tag, 0);
            mapRegionPage.ShowRegion(region, true);
        }

        private void toolStripMenuItemDeleteRegion_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewRegion.SelectedNode;
            if (node == null || node.Level != (int)MapRegionTreeNodeType.Region)
            {
                return;
            }
            GARNEMEX_Region_Base regionBase = (GARNEMEX_Region_Base)node.Tag;
            string question = MultiLanguage.ConvertString("PathManagerLeftSetting", "DeleteRegion", "确定删除区域") + " " + regionBase.szName + "?";
            if (CuToInterface.showWinMsgBox(question, MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            // The list is requested again right after the delete, so the tree only changes once
            // the new list arrives.
            MapRegionCmd.SendCmdDel(regionBase);
            MapRegionCmd.SendCmdGetList();
        }

        private void toolStripMenuItemRefresh_Click(object sender, EventArgs e)
        {
            MapRegionCmd.SendCmdGetList();
        }
    }
}
