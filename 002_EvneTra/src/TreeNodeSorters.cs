using System;
using System.Collections;
using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// Orders the personnel list: online users before offline ones, then by name.
    /// </summary>
    public class TreePersonnalListSort : IComparer
    {
        public int Compare(object x, object y)
        {
            PersonnalList.TreeNodePersonnal nodeX = x as PersonnalList.TreeNodePersonnal;
            PersonnalList.TreeNodePersonnal nodeY = y as PersonnalList.TreeNodePersonnal;
            if (nodeX != null && nodeY != null && nodeX.IsOnline != nodeY.IsOnline)
            {
                return nodeX.IsOnline ? -1 : 1;
            }
            return string.Compare(((TreeNode)x).Text, ((TreeNode)y).Text, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// Orders the device tree of the add-member dialog by name.
    /// </summary>
    public class TreeViewPUListSort : IComparer
    {
        public int Compare(object x, object y)
        {
            return string.Compare(((TreeNode)x).Text, ((TreeNode)y).Text, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// Orders the user tree of the add-member dialog by name.
    /// </summary>
    public class TreeUserListSort : IComparer
    {
        public int Compare(object x, object y)
        {
            return string.Compare(((TreeNode)x).Text, ((TreeNode)y).Text, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// Orders the private-chat tree: online users first, then by name.
    /// </summary>
    public class P2PTalkNodeSort : IComparer
    {
        public int Compare(object x, object y)
        {
            P2PTalkTreeNode nodeX = x as P2PTalkTreeNode;
            P2PTalkTreeNode nodeY = y as P2PTalkTreeNode;
            if (nodeX != null && nodeY != null && nodeX.IsOnline != nodeY.IsOnline)
            {
                return nodeX.IsOnline ? -1 : 1;
            }
            return string.Compare(((TreeNode)x).Text, ((TreeNode)y).Text, StringComparison.CurrentCulture);
        }
    }
}
