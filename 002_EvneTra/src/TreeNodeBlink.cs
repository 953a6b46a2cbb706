/*
 * Makes alarm device nodes in a tree flash and later restores them, and supplies a comparer that
 * orders such tree nodes. StartNodeBlink registers a BlinkNode per device ID in a shared list and
 * starts one Windows Forms timer. Each tick first drops nodes whose isBlink reports them finished,
 * because their flag was cleared or their time limit was reached. It then lets each remaining node
 * toggle its image and text at most every 500 ms. StopNodeBlink and StopBlinkAll remove entries,
 * and once the list is empty the timer is stopped and the parent is asked to resort the tree.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// 需要保存的信息
    /// 1. 需要闪烁的Node（TreeNodeInType）的ID
    /// 2. 需要闪烁的时间
    /// 3. 当前闪烁状态
    /// </summary>
    public class TreeNodeBlink
    {
        private MonitorGlobalParam m_globalParam;
        private VideoReviewControl m_Parent;

        /// <summary>
        /// Holds BlinkNode objects, at most one per device ID when added through StartNodeBlink,
        /// which checks FindBlinkNode before creating one.
        /// </summary>
        private ArrayList m_blinkNodeList;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and the handler can change tree
        /// nodes directly; one timer serves all blinking nodes.
        /// </summary>
        private System.Windows.Forms.Timer m_timerBlink;

        public TreeNodeBlink(MonitorGlobalParam global, VideoReviewControl parent)
        {
            m_globalParam = global;
            m_Parent = parent;
            m_blinkNodeList = new ArrayList();
            m_blinkNodeList.Clear();

            CreateTimerBlink();
        }

        /// <summary>
        /// Returns false for an empty ID, a missing parent, no default session or no alarm node for
        /// the ID; otherwise it flags the node, makes sure the timer runs and hands the node to
        /// InsertFirstPos.
        /// </summary>
        public bool StartNodeBlink(string szPuID)
        {
            if (szPuID.Length <= 0 || m_Parent == null)
            {
                return false;
            }
            TreeNodeInType session =
                m_Parent.getSession(m_globalParam.garnemexSession.DefaultSessionName);
            if (session == null)
            {
                return false;
            }
            // Reusing an existing entry keeps its first-toggle time, so a repeated alarm for a
            // node that is still flashing does not restart its time limit.
            BlinkNode node = FindBlinkNode(szPuID);
            if (null == node)
            {
                TreeNodeInType treeNode = m_Parent.GetAlarmPuNode(szPuID);
                if (treeNode == null)
                {
                    return false;
                }
                node = CreateBlinkNode(treeNode);
                treeNode.bFlicker = true;
            }
            else
            {
                if (!node.m_TreeNode.bFlicker)
                {
                    node.m_TreeNode.bFlicker = true;
                }
            }
            // The timer is normally created in the constructor; this only re-creates it if the
            // field is null.
            if (m_timerBlink == null)
            {
                CreateTimerBlink();
            }
            // The 10 ms interval only sets how often nodes are checked; the visible toggle rate
            // comes from the 500 ms test in BlinkNode.Blink.
            if (!m_timerBlink.Enabled)
            {
                m_timerBlink.Interval = 10;
                m_timerBlink.Start();
            }

            m_Parent.InsertFirstPos(node.m_TreeNode);

            return true;
        }

        /// <summary>
        /// Fails for an empty ID, a missing parent, no default session or no alarm node. The flag
        /// is cleared here only for nodes with no BlinkNode entry; listed nodes have it cleared by
        /// stop() inside RemoveBlinkNode.
        /// </summary>
        public bool StopNodeBlink(string szPuID)
        {
            if (szPuID.Length <= 0 || m_Parent == null)
            {
                return false;
            }
            TreeNodeInType session =
                m_Parent.getSession(m_globalParam.garnemexSession.DefaultSessionName);
            if (session == null)
            {
                return false;
            }
            TreeNodeInType node = m_Parent.GetAlarmPuNode(szPuID);

            if (node == null)
            {
                return false;
            }
            else
            {
                if (FindBlinkNode(szPuID) == null)
                {
                    node.bFlicker = false;
                }
            }
            RemoveBlinkNode(node);
            // Removing the last entry lets StopBlinkAll stop the timer and trigger the resort.
            if (m_blinkNodeList.Count <= 0)
            {
                StopBlinkAll();
            }

            return true;
        }

        /// <summary>
        /// Always stops the looping alarm sound. With entries present it only discards those
        /// isBlink reports as finished and leaves active ones flashing. The timer is stopped and
        /// the tree resorted only when the list is already empty.
        /// </summary>
        public void StopBlinkAll()
        {
            m_globalParam.MonitorMainForm.StopAlarmAudioLoop();
            if (m_blinkNodeList.Count > 0)
            {
                int i = 0;
                while (i < m_blinkNodeList.Count)
                {
                    BlinkNode node = (BlinkNode)m_blinkNodeList[i];
                    if (!node.isBlink())
                    {
                        node.stop();
                        m_blinkNodeList.RemoveAt(i);
                        // Restarting from the front after RemoveAt keeps the index valid, since
                        // removal shifts later entries down.
                        i = 0;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            else
            {
                // Checking Enabled means StartTreeNodeSort runs only on the call that actually
                // turns the timer off.
                if (m_timerBlink.Enabled)
                {
                    m_timerBlink.Stop();
                    m_Parent.StartTreeNodeSort();
                }
            }
        }

        /// <summary>
        /// Compares the ID with each tree node's Name, ignoring case under the current culture, and
        /// returns the first match. Returns null for an empty ID or an empty list.
        /// </summary>
        public BlinkNode FindBlinkNode(string szPuID)
        {
            if (szPuID.Length <= 0 || m_blinkNodeList.Count <= 0)
            {
                return null;
            }
            int i = 0;
            BlinkNode nodeFound = null;
            for (; i < m_blinkNodeList.Count; i++)
            {
                BlinkNode node = (BlinkNode)m_blinkNodeList[i];
                if (node != null)
                {
                    if (szPuID.Equals(node.m_TreeNode.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        nodeFound = node;
                        break;
                    }
                }
            }
            return nodeFound;
        }

        /// <summary>
        /// Adds without a duplicate check; callers look the ID up first.
        /// </summary>
        public BlinkNode CreateBlinkNode(TreeNodeInType node)
        {
            if (null == node)
            {
                return null;
            }
            BlinkNode tempNode = new BlinkNode(node, this);
            m_blinkNodeList.Add(tempNode);
            return tempNode;
        }

        public void RemoveBlinkNode(TreeNodeInType node)
        {
            if (null == node)
            {
                return;
            }
            // Looked up by Name, so the entry is found even when another TreeNodeInType instance
            // with the same Name is passed.
            BlinkNode blinkNode = FindBlinkNode(node.Name);
            if (blinkNode != null)
            {
                blinkNode.stop();
                m_blinkNodeList.Remove(blinkNode);
            }
        }

        /// <summary>
        /// Creates and hooks the timer only once, so the Tick handler is never attached twice.
        /// </summary>
        private void CreateTimerBlink()
        {
            if (m_timerBlink == null)
            {
                m_timerBlink = new System.Windows.Forms.Timer();
                m_timerBlink.Tick += new EventHandler(timerBlinkProc);
            }
        }

        /// <summary>
        /// Null when there is no default session or the ID is empty; otherwise the default
        /// session's lookup result.
        /// </summary>
        public CuSession.Pu GetPuByID(string szPuID)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return null;
            }
            if (szPuID.Length <= 0)
            {
                return null;
            }
            return m_globalParam.garnemexSession.DefaultSession.GetPuByID(szPuID);
        }

        /// <summary>
        /// When the list is empty on entry, StopBlinkAll turns the timer off. Otherwise finished
        /// nodes are purged, and each survivor decides for itself whether 500 ms have passed and it
        /// should toggle.
        /// </summary>
        private void timerBlinkProc(object myObject, EventArgs myEventArgs)
        {
            if (m_blinkNodeList.Count <= 0)
            {
                StopBlinkAll();
            }
            int i = 0;
            while (i < m_blinkNodeList.Count)
            {
                BlinkNode node = (BlinkNode)m_blinkNodeList[i];
                // isBlink already calls stop() for finished nodes, so stop() runs a second time
                // here before the entry is removed.
                if (!node.isBlink())
                {
                    node.stop();
                    m_blinkNodeList.RemoveAt(i);
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
            int iCounter = 0;
            for (; iCounter < m_blinkNodeList.Count; iCounter++)
            {
                ((BlinkNode)m_blinkNodeList[iCounter]).Blink();
            }
            System.Threading.Thread.Sleep(1);
        }

        /// <summary>
        /// 闪烁节点
        /// </summary>
        public class BlinkNode
        {
            private TreeNodeBlink m_parent;
            public TreeNodeInType m_TreeNode;

            /// <summary>
            /// Time of the last toggle in milliseconds (DateTime ticks divided by 10000); starting
            /// at 0 makes the first Blink call toggle at once.
            /// </summary>
            private long m_iTickCount;
            /// <summary>
            /// Number of toggles since the last stop; 0 means the node has not started flashing
            /// yet.
            /// </summary>
            private int m_iBlinkCount;
            /// <summary>
            /// Millisecond time of the first toggle, the start point for the NodeBlinkTime limit.
            /// </summary>
            private long m_iBlinkTime;
            /// <summary>
            /// True means the next toggle shows BLINK_LIGHT with the saved text; false means
            /// BLINK_DARK with empty text.
            /// </summary>
            private bool m_bNormalStatus;
            private const int BLINK_LIGHT = 16;
            private const int BLINK_DARK = 17;
            /// <summary>
            /// Text captured at construction, shown in the light phase and restored by stop().
            /// </summary>
            private string m_NodeText;

            public BlinkNode(TreeNodeInType treeNode, TreeNodeBlink parent)
            {
                m_parent = parent;
                m_TreeNode = treeNode;

                m_iTickCount = 0;
                m_iBlinkCount = 0;
                m_iBlinkTime = 0;
                m_bNormalStatus = true;

                m_NodeText = treeNode.Text;
            }

            public void Blink()
            {
                long now = DateTime.Now.Ticks;
                long curTickCount = now / 10000;

                // Example: last toggle at 10000 ms and a tick at 10400 ms gives 400, so nothing
                // changes; a tick at 10510 ms gives 510, which is over 500, so the node toggles.
                if((curTickCount - m_iTickCount) > 500)
                {
                    if (m_iBlinkCount == 0)
                    {
                        m_iBlinkTime = curTickCount;
                    }
                    blink();
                    m_iBlinkCount++;
                    m_iTickCount = DateTime.Now.Ticks / 10000;
                }
            }

            /// <summary>
            /// Answers true for a flagged node that has not toggled yet, so a new entry survives
            /// its first purge before its start time is recorded.
            /// </summary>
            public bool isBlink()
            {
                if (m_TreeNode.bFlicker && m_iBlinkCount == 0)
                {
                    return true;
                }
                // NodeBlinkTime is in seconds, and -1 turns the limit off. Example: with
                // NodeBlinkTime 30 and the first toggle at 5000 ms, any check from 35000 ms onward
                // stops the node.
                if (!m_TreeNode.bFlicker ||
                    (m_parent.m_globalParam.config.NodeBlinkTime != -1 &&
                    (DateTime.Now.Ticks / 10000 - m_iBlinkTime) >= (m_parent.m_globalParam.config.NodeBlinkTime * 1000)))
                {
                    stop();
                    return false;
                }
                return true;
            }

            private void blink()
            {
                if (null == m_TreeNode)
                {
                    return;
                }
                m_TreeNode.SelectedImageIndex = m_TreeNode.ImageIndex = (m_bNormalStatus) ? BLINK_LIGHT : BLINK_DARK;
                // The text is blanked in the dark phase, so the label flashes along with the
                // image.
                m_TreeNode.Text = ((m_bNormalStatus) ? m_NodeText : "");
                m_bNormalStatus = !m_bNormalStatus;
            }

            /// <summary>
            /// Resets counters and phase so a later restart begins a fresh time limit, clears the
            /// flag and restores the text. Status restoration and the map review call happen only
            /// when the device is still found in the default session.
            /// </summary>
            public void stop()
            {
                m_iBlinkCount = 0;
                m_iTickCount = 0;
                m_bNormalStatus = true;
                m_TreeNode.bFlicker = false;
                m_TreeNode.Text = m_NodeText;

                CuSession.Pu pu = m_parent.GetPuByID(m_TreeNode.Name);
                if (null == pu)
                {
                    return;
                }
                m_parent.m_Parent.setPuStatus(m_TreeNode, pu);
                m_parent.m_globalParam.mapReviewList.StopFlckerOnTimeOver(m_TreeNode.Name);
            }
        }
    }

    /// <summary>
    /// Orders tree nodes: PuFolder first, then RemoteGroup, then for two Pu nodes the larger
    /// Flicker, then the larger Online. After that, Pu pairs tie, Channel pairs go by ascending
    /// ChannelNo and anything else by Text.
    /// </summary>
    class TreeSortByString : IComparer
    {
        public TreeSortByString()
        {
        }

        public int Compare(object x, object y)
        {
            TreeNodeInType n1 = x as TreeNodeInType;
            TreeNodeInType n2 = y as TreeNodeInType;

            // Objects that are not TreeNodeInType compare as equal.
            if (n1 == null || n2 == null)
            {
                return 0;
            }

            if (TreeNodeInType.Type.PuFolder == n1.type
                && TreeNodeInType.Type.PuFolder != n2.type)
            {
                return -1;
            }

            if (TreeNodeInType.Type.PuFolder != n1.type
                && TreeNodeInType.Type.PuFolder == n2.type)
            {
                return 1;
            }

            if (TreeNodeInType.Type.RemoteGroup == n1.type
                && TreeNodeInType.Type.RemoteGroup != n2.type)
            {
                return -1;
            }

            if (TreeNodeInType.Type.RemoteGroup != n1.type
                && TreeNodeInType.Type.RemoteGroup == n2.type)
            {
                return 1;
            }

            // Example: Pu A with Flicker 1 and Online 0 sorts before Pu B with Flicker 0 and
            // Online 1, because Flicker is checked first.
            if ((n1.type == TreeNodeInType.Type.Pu) && (n2.type == TreeNodeInType.Type.Pu))
            {
                if (n1.Flicker > n2.Flicker)
                {
                    return -1;
                }
                else if (n1.Flicker < n2.Flicker)
                {
                    return 1;
                }
            }
            // Applies to every node type, so between two channels the larger Online value wins
            // before ChannelNo is compared.
            if (n1.Online > n2.Online)
            {
                return -1;
            }
            else if (n1.Online < n2.Online)
            {
                return 1;
            }
            if ((TreeNodeInType.Type.Pu == n1.type) && (TreeNodeInType.Type.Pu == n2.type))
            {
                return 0;
            }
            else if ((TreeNodeInType.Type.Channel == n1.type) && (TreeNodeInType.Type.Channel == n2.type))
            {
                if (n1.ChannelNo < n2.ChannelNo)
                {
                    return -1;
                }
                else if (n1.ChannelNo > n2.ChannelNo)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            return n1.Text.CompareTo(n2.Text);
        }
    }
}
