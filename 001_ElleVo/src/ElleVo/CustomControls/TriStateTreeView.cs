/*
 * Keeps a three-way tick state on tree nodes and keeps it consistent across the tree. A user click
 * arrives in OnAfterCheck, which pushes the new state down through setChildren and then recomputes
 * every ancestor in updateParent; SetNodeState does the same from code. The shared m_bSetting flag
 * marks these cascades, so the AfterCheck events they cause are neither cascaded again nor passed
 * on, unless the caller of SetNodeState asks for them. OnDrawNode paints the partly ticked state
 * over the plain checkbox.
 */
using System;
using System.Windows.Forms;

namespace ElleVo.CustomControls
{
    /// <summary>
    /// 三态节点：容器节点的状态由子节点决定（全选、部分选中、未选）
    /// </summary>
    public class TriStateTreeNode : TreeNode
    {
        /// <summary>
        /// The real three-way state. base.Checked only mirrors whether it is Checked, so
        /// Indeterminate and Unchecked both show an empty box.
        /// </summary>
        private CheckState m_checkState = CheckState.Unchecked;

        /// <summary>
        /// 是否为容器节点（设备），否则为叶子节点（通道）
        /// </summary>
        public bool IsContainer { get; set; }

        public CheckState CheckState
        {
            get { return m_checkState; }
            set
            {
                // The field is set before base.Checked, so the AfterCheck raised by that
                // assignment finds both already matching and OnAfterCheck does not take it for a
                // user click.
                m_checkState = value;
                // The box shows only checked or not; the tree draws the partly ticked state in it.
                if (base.Checked != (value == CheckState.Checked))
                {
                    base.Checked = (value == CheckState.Checked);
                }
            }
        }

        public TriStateTreeNode()
        {
        }

        public TriStateTreeNode(string text)
            : base(text)
        {
        }
    }

    /// <summary>
    /// 带三态复选框的树：勾选一个节点时其子节点随之勾选，父节点按子节点算出全选/部分选中/未选
    /// </summary>
    public class TriStateTreeView : TreeView
    {
        private bool m_bSetting = false;

        public int CheckedImageIndex { get; set; }
        public int IndeterminateImageIndex { get; set; }
        public int UncheckedImageIndex { get; set; }
        public bool UseCustomImages { get; set; }

        public TriStateTreeView()
        {
            this.CheckBoxes = true;
        }

        /// <summary>
        /// 设置节点状态，子节点同设，父节点重新计算
        /// </summary>
        public void SetNodeState(TriStateTreeNode node, bool bChecked, bool bRaiseEvent)
        {
            if (node == null)
            {
                return;
            }
            // With bRaiseEvent true the flag stays false, so each node whose box flips raises
            // AfterCheck normally. With false, all those events are swallowed until the finally
            // clears the flag.
            m_bSetting = !bRaiseEvent;
            try
            {
                setChildren(node, bChecked ? CheckState.Checked : CheckState.Unchecked);
                updateParent(node.Parent as TriStateTreeNode);
            }
            finally
            {
                m_bSetting = false;
            }
        }

        /// <summary>
        /// 部分选中的节点：在勾选框里画一个实心方块（窗体给的状态图只是空白的占位图）
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            TriStateTreeNode node = e.Node as TriStateTreeNode;
            if (node != null && node.CheckState == CheckState.Indeterminate)
            {
                // inside the 11 x 11 box Mono draws at Bounds.Left + 5 - Indent - (image width + 3), 4 above the row's middle
                int left = node.Bounds.Left + 5 - Indent - (ImageList == null ? 0 : ImageList.ImageSize.Width + 3);
                // The fill starts 3 px inside the box on both axes, since the row's middle minus 1
                // is 3 below a top at middle minus 4. Its 6 px side leaves 2 px on the right and
                // bottom of the 11 px box.
                e.Graphics.FillRectangle(System.Drawing.Brushes.Black, left + 3, node.Bounds.Top + ItemHeight / 2 - 1, 6, 6);
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            TriStateTreeNode node = e.Node as TriStateTreeNode;
            // A mismatch between the stored state and the box means the user changed the box. For
            // example, clicking a partly ticked node sets Checked true while CheckState is still
            // Indeterminate, so the whole subtree becomes Checked.
            if (!m_bSetting && node != null && (node.CheckState == CheckState.Checked) != node.Checked)
            {
                // Set before the cascade because every node whose box flips raises AfterCheck
                // again, re-entrantly; the flag stops those events from cascading and from
                // reaching subscribers.
                m_bSetting = true;
                try
                {
                    setChildren(node, node.Checked ? CheckState.Checked : CheckState.Unchecked);
                    updateParent(node.Parent as TriStateTreeNode);
                }
                finally
                {
                    m_bSetting = false;
                }
            }
            // Reached with the flag false for the user's own click once its cascade is done, so
            // subscribers see that one event.
            if (!m_bSetting)
            {
                base.OnAfterCheck(e);
            }
        }

        /// <summary>
        /// Depth first over the whole subtree. A child that is not a TriStateTreeNode is skipped
        /// along with everything under it.
        /// </summary>
        private void setChildren(TriStateTreeNode node, CheckState state)
        {
            node.CheckState = state;
            foreach (TreeNode child in node.Nodes)
            {
                TriStateTreeNode triChild = child as TriStateTreeNode;
                if (triChild != null)
                {
                    setChildren(triChild, state);
                }
            }
        }

        /// <summary>
        /// Walks from the given node up to the root, recounting each level from its children's
        /// stored states, so it must run after setChildren has finished below.
        /// </summary>
        private void updateParent(TriStateTreeNode parent)
        {
            while (parent != null)
            {
                int iChecked = 0;
                int iUnchecked = 0;
                foreach (TreeNode child in parent.Nodes)
                {
                    TriStateTreeNode triChild = child as TriStateTreeNode;
                    if (triChild == null)
                    {
                        continue;
                    }
                    if (triChild.CheckState == CheckState.Checked)
                    {
                        iChecked++;
                    }
                    else if (triChild.CheckState == CheckState.Unchecked)
                    {
                        iUnchecked++;
                    }
                }
                // Counts are compared with all of Nodes, so Indeterminate and non-tri-state
                // children count as neither and force Indeterminate. For example, 2 Checked and 1
                // Unchecked of 3 gives Indeterminate; a parent with no children has 0 == 0 and
                // becomes Checked.
                if (iChecked == parent.Nodes.Count)
                {
                    parent.CheckState = CheckState.Checked;
                }
                else if (iUnchecked == parent.Nodes.Count)
                {
                    parent.CheckState = CheckState.Unchecked;
                }
                else
                {
                    parent.CheckState = CheckState.Indeterminate;
                }
                parent = parent.Parent as TriStateTreeNode;
            }
            // a parent going to or from partly ticked keeps its Checked: draw it again
            Invalidate();
        }
    }
}
