using System;
using System.Windows.Forms;
using ElleVo;
using ElleVo.PathManager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Path manager (issue 9): map regions of the server, added, shown and deleted through the path section.
    /// </summary>
    [Collection("Manager")]
    public class PathTests
    {
        private readonly ManagerFixture m_manager;
        private readonly PathManagerLeftSetting m_pathLeft;

        public PathTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_pathLeft = manager.GlobalParam.globalPage.pathLeft;
        }

        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_pathLeft, "treeViewRegion"); }
        }

        private TreeNode Region(string name)
        {
            foreach (TreeNode node in Tree.Nodes)
            {
                if (node.Text == name)
                {
                    return node;
                }
            }
            return null;
        }

        // Job 47: a region added is listed, its page asks the server for it, and a deleted one leaves the list.
        [Fact]
        public void RegionIsAddedShownAndDeleted()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_PATH);
            m_pathLeft.addRegion("Depot fence");
            Assert.True(m_manager.WaitFor(() => Region("Depot fence") != null), "region listed");

            m_pathLeft.selectRegion(Region("Depot fence"));
            ListView paths = ManagerFixture.Field<ListView>(m_pathLeft, "listViewPaths");
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(paths));
            m_manager.Pump(500);
            Assert.Empty(paths.Items);

            m_pathLeft.deleteRegion((GARNEMEX_Region_Base)Region("Depot fence").Tag);
            Assert.True(m_manager.WaitFor(() => Region("Depot fence") == null), "region deleted");
        }
    }
}
