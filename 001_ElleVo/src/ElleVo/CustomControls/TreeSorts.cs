/*
 * Provides two tree-node comparers used to sort TreeView nodes. PuNodeSortString orders nodes
 * first by their TREE_NODE_TYPE tag. It then orders device child nodes by type and index, and
 * device nodes by online state and name. TreeSort orders nodes by integer tag, then image index,
 * then text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ElleVo
{
    /// <summary>
    /// 设备树排序：设备组在前，在线设备在前，其余按名称；设备下的子节点按设备类型和序号
    /// </summary>
    public class PuNodeSortString : IComparer
    {
        public int Compare(object x, object y)
        {
            TreeNode tl = x as TreeNode;
            TreeNode tr = y as TreeNode;
            // Nodes that are not both TreeNodes with a TREE_NODE_TYPE tag count as equal, so their
            // relative order is not set.
            if (tl == null || tr == null || !(tl.Tag is PUManageLeftSetting.TREE_NODE_TYPE) || !(tr.Tag is PUManageLeftSetting.TREE_NODE_TYPE))
            {
                return 0;
            }
            PUManageLeftSetting.TREE_NODE_TYPE typeL = (PUManageLeftSetting.TREE_NODE_TYPE)tl.Tag;
            PUManageLeftSetting.TREE_NODE_TYPE typeR = (PUManageLeftSetting.TREE_NODE_TYPE)tr.Tag;
            if (typeL != typeR)
            {
                // Different node types follow the enum's declared order.
                return typeL.CompareTo(typeR);
            }
            if (typeL == PUManageLeftSetting.TREE_NODE_TYPE.PU_DEVICE)
            {
                PUManageLeftSetting.TreeNodePuDevice dl = tl as PUManageLeftSetting.TreeNodePuDevice;
                PUManageLeftSetting.TreeNodePuDevice dr = tr as PUManageLeftSetting.TreeNodePuDevice;
                if (dl == null || dr == null)
                {
                    return 0;
                }
                if (dl.Type != dr.Type)
                {
                    return dl.Type.CompareTo(dr.Type);
                }
                return dl.PuDeviceIndex.CompareTo(dr.PuDeviceIndex);
            }
            if (typeL == PUManageLeftSetting.TREE_NODE_TYPE.PU)
            {
                // A device counts as online when its icon is the online image. Online devices come
                // before offline ones, and each group is sorted by name.
                bool onlineL = tl.ImageIndex == PUManageLeftSetting.IMAGE_IDX_PU_DEVICE_ONLINE;
                bool onlineR = tr.ImageIndex == PUManageLeftSetting.IMAGE_IDX_PU_DEVICE_ONLINE;
                if (onlineL != onlineR)
                {
                    return onlineL ? -1 : 1;
                }
            }
            return string.Compare(tl.Text, tr.Text, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// 存储计划设备树排序：在线设备在前，再按名称；通道按通道号
    /// </summary>
    public class TreeSort : IComparer
    {
        public int Compare(object x, object y)
        {
            TreeNode tl = x as TreeNode;
            TreeNode tr = y as TreeNode;
            if (tl == null || tr == null)
            {
                return 0;
            }
            // Integer-tagged nodes, such as channels, are sorted by number. Tags 2 and 5 give -3,
            // so channel 2 comes first.
            if (tl.Tag is int && tr.Tag is int)
            {
                return (int)tl.Tag - (int)tr.Tag;
            }
            // If the tags are not integers, the lower image index comes first, and nodes with the
            // same index are ordered by text in the current culture.
            if (tl.ImageIndex != tr.ImageIndex)
            {
                return tl.ImageIndex - tr.ImageIndex;
            }
            return string.Compare(tl.Text, tr.Text, StringComparison.CurrentCulture);
        }
    }
}
