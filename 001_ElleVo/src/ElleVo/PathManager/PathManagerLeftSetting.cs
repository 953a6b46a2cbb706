using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.PathManager
{
    /// <summary>
    /// 路径管理：地图区域与电子围栏
    /// </summary>
    public class PathManagerLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewRegion;

        public PathManagerLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewRegion = new TreeView();
            treeViewRegion.Name = "treeViewRegion";
            treeViewRegion.Dock = DockStyle.Fill;
            treeViewRegion.HideSelection = false;
            this.Controls.Add(treeViewRegion);
            this.Name = "PathManagerLeftSetting";
        }

        public void OnGetMapRegionList(List<GARNEMEX_Region_Base> regionList)
        {
        }

        public void OnGetMapRegionInfo(GARNEMEX_Region_Info regionInfo)
        {
        }
    }
}
