/*
 * Three tree node sorters nested in one class. LocalTreeNodeSort compares nodes with image index 1
 * by their integer Tag and nodes with image index 0 by Text. The two record sorters share the same
 * code. Each puts nodes with a higher Online value first, then orders Channel nodes by ChannelNo
 * and Pu nodes by Text. Pairs of mixed kind, and objects of any other type, compare as equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace EvneTra
{
    class RecordCheckTreeNodeSort
    {
        public class LocalTreeNodeSort : IComparer
        {
            public int Compare(object x, object y)
            {
                var tx = x as TreeNode;
                var ty = y as TreeNode;
                if (tx == null || ty == null)
                {
                    return 0;
                }

                if (tx.ImageIndex == 1 && ty.ImageIndex == 1)
                {
                    // Both Tags must be boxed ints or the cast throws. Tags 3 and 7 give -4, so
                    // the node tagged 3 comes first.
                    return (int)(tx.Tag) - (int)(ty.Tag);
                }
                else if (tx.ImageIndex == 0 && ty.ImageIndex == 0)//盘符
                {
                    return tx.Text.CompareTo(ty.Text);
                }
                return 0;
            }
        }

        public class DeviceRecordTreeNodeSort : IComparer
        {
            public int Compare(object x, object y)
            {
                var nx = x as TreeNodeInType;
                var ny = y as TreeNodeInType;

                if(nx == null || ny == null)
                {
                    return 0;
                }

                // A larger Online value sorts earlier. For example, Online 1 against 0 returns -1,
                // so the node with 1 comes first.
                if (nx.Online > ny.Online)
                {
                    return -1;    //在线的服务器排在前
                }
                else if (nx.Online < ny.Online)
                {
                    return 1;    //在线的服务器排在前
                }

                if (TreeNodeInType.Type.Channel == nx.type && TreeNodeInType.Type.Channel == ny.type)
                {
                    // Channels of equal Online state go in ascending ChannelNo order: 2 against 5
                    // gives -3.
                    return nx.ChannelNo - ny.ChannelNo;
                }
                else if (TreeNodeInType.Type.Pu == nx.type && TreeNodeInType.Type.Pu == ny.type)
                {
                    return nx.Text.CompareTo(ny.Text);
                }
                return 0;
            }
        }

        public class RemoteRecordTreeNodeSort : IComparer
        {
            public int Compare(object x, object y)
            {
                var nx = x as TreeNodeInType;
                var ny = y as TreeNodeInType;

                if(nx == null || ny == null)
                {
                    return 0;
                }

                // Same Online rule as DeviceRecordTreeNodeSort.
                if (nx.Online > ny.Online)
                {
                    return -1;    //在线的服务器排在前
                }
                else if (nx.Online < ny.Online)
                {
                    return 1;    //在线的服务器排在前
                }

                if (TreeNodeInType.Type.Channel == nx.type && TreeNodeInType.Type.Channel == ny.type)
                {
                    // Channels of equal Online state go in ascending ChannelNo order, as in
                    // DeviceRecordTreeNodeSort.
                    return nx.ChannelNo - ny.ChannelNo;
                }
                else if (TreeNodeInType.Type.Pu == nx.type && TreeNodeInType.Type.Pu == ny.type)
                {
                    return nx.Text.CompareTo(ny.Text);
                }
                return 0;
            }
        }
    }
}
