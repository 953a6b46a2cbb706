/*
 * Shows the messages of one conversation as a vertical stack of paired nodes, each message
 * preceded by its time bar. The nodes are kept in m_msgNodes in display order and chained through
 * AddMsgNodeToTail. AddMsg builds and links a pair and puts it at the bottom or top, and relayout
 * restacks every node below the see-more link. Clicking the link asks the user's history for older
 * messages, and modChatPanelMsgTime finds a time bar by the local id that AddMsg gave it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The messages of one private chat: a chain of time bars and message dialogs
    /// (P2PTalkMsgNode), newest at the bottom, with a "see more" link that loads older history.
    /// </summary>
    public class P2PTalkRecv : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private List<P2PTalkMsgNode> m_msgNodes = new List<P2PTalkMsgNode>();
        private LinkLabel linkLabelSeeMore;

        public P2PTalkNode OwnP2PTalkNode;

        public P2PTalkRecv(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            linkLabelSeeMore = new LinkLabel() { AutoSize = true, Location = new Point(8, 4), Visible = false };
            linkLabelSeeMore.Text = MultiLanguage.ConvertString("P2PTalkRecv", "SeeMore", "查看更多消息");
            linkLabelSeeMore.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelSeeMore_LinkClicked);
            this.Controls.Add(linkLabelSeeMore);
        }

        /// <summary>
        /// Shows a message with its time bar, at the bottom or (older history) at the top.
        /// </summary>
        public void AddMsg(P2PTalkMsg talkMsg, bool bAddToTail)
        {
            P2PTalkMsgNode timeNode = new P2PTalkMsgNode(this, P2PTalkMsgNode.RenderType.TimeBar, talkMsg);
            timeNode.BuildTalkMsgTime();
            timeNode.GetTalkMsgTimeBar().LocalMsgId = talkMsg.LocalMsgId;
            P2PTalkMsgNode msgNode = new P2PTalkMsgNode(this, P2PTalkMsgNode.RenderType.MsgControl, talkMsg);
            P2PTalkMsgDialog msgDialog = msgNode.GetTalkMsgDialog();
            // Nodes take the client width less a scrollbar and 4 pixels, at least 100; for
            // example, a 400-wide client with a 17-pixel scrollbar gives 379.
            int width = Math.Max(this.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 4, 100);
            timeNode.GetTalkMsgTimeBar().Width = width;
            msgDialog.SetMaxWidth(width);
            msgDialog.RenderTalkMsgContent(talkMsg);
            timeNode.AddMsgNodeToTail(msgNode);
            if (bAddToTail)
            {
                if (m_msgNodes.Count > 0)
                {
                    // At the tail the previous last node links to the new time bar; at the head
                    // the new message links to the old first node, keeping the chain in display
                    // order.
                    m_msgNodes[m_msgNodes.Count - 1].AddMsgNodeToTail(timeNode);
                }
                m_msgNodes.Add(timeNode);
                m_msgNodes.Add(msgNode);
            }
            else
            {
                if (m_msgNodes.Count > 0)
                {
                    msgNode.AddMsgNodeToTail(m_msgNodes[0]);
                }
                m_msgNodes.Insert(0, msgNode);
                // Inserting the message first and then its time bar at index 0 leaves the time bar
                // above it.
                m_msgNodes.Insert(0, timeNode);
            }
            this.Controls.Add(timeNode.GetTalkMsgNodeControl());
            this.Controls.Add(msgNode.GetTalkMsgNodeControl());
            relayout();
            if (bAddToTail)
            {
                // Only messages added at the bottom scroll into view; history added at the top
                // leaves the view at the top where relayout put it.
                UpdateScrollBarLocation();
            }
        }

        private void relayout()
        {
            // Scrolling back to the top first makes the locations set below absolute, since child
            // locations are measured from the scrolled view.
            this.AutoScrollPosition = new Point(0, 0);
            // Nodes start 4 pixels below the link when it is shown, or 4 pixels from the top.
            int y = linkLabelSeeMore.Visible ? linkLabelSeeMore.Bottom + 4 : 4;
            foreach (P2PTalkMsgNode node in m_msgNodes)
            {
                UserControl control = node.GetTalkMsgNodeControl();
                control.Location = new Point(0, y);
                y += control.Height;
            }
        }

        public void UpdateScrollBarLocation()
        {
            if (m_msgNodes.Count > 0)
            {
                this.ScrollControlIntoView(m_msgNodes[m_msgNodes.Count - 1].GetTalkMsgNodeControl());
            }
        }

        /// <summary>
        /// The oldest message shown, from which older history is asked for.
        /// </summary>
        public P2PTalkMsg getChatPanelFirstMsg()
        {
            foreach (P2PTalkMsgNode node in m_msgNodes)
            {
                // The first node is a time bar, so the first message control is searched for
                // instead.
                if (node.ERenderType == P2PTalkMsgNode.RenderType.MsgControl)
                {
                    return node.GetP2PTalkMsg();
                }
            }
            return null;
        }

        public void seeMoreMsgControlIsVisible(bool bVisible)
        {
            linkLabelSeeMore.Visible = bVisible;
            relayout();
        }

        /// <summary>
        /// The next page of the history kept for the user (newest first) goes above the messages
        /// shown; once all are shown, the link goes away.
        /// </summary>
        private void linkLabelSeeMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OwnP2PTalkNode == null)
            {
                return;
            }
            P2PTalkUser talkUser = m_globalParam.p2pTalk.FindP2PTalkUser(OwnP2PTalkNode.szTalkUserID);
            // Once the start index has reached the end of the history list there is nothing older,
            // and the link is hidden.
            if (talkUser == null || talkUser.HistoryCombMsgStartIndex >= talkUser.HistoryCombMsgList.Count)
            {
                seeMoreMsgControlIsVisible(false);
                return;
            }
            foreach (IMMsgData msg in talkUser.getHistoryCombMsgs())
            {
                m_globalParam.p2pTalkMain.onGetIMMsg(OwnP2PTalkNode, msg, false, false);
            }
        }

        /// <summary>
        /// The server's answer to a sent message: its time replaces the local one.
        /// </summary>
        public void modChatPanelMsgTime(GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
            if (msgArr == null || msgArr.Length == 0)
            {
                return;
            }
            // Only the first time bar with the local id is changed, using the first message of the
            // server's answer.
            foreach (P2PTalkMsgNode node in m_msgNodes)
            {
                P2PTalkMsgTimeBar timeBar = node.GetTalkMsgTimeBar();
                if (timeBar != null && timeBar.LocalMsgId == localMsgId)
                {
                    timeBar.modMsgTime(msgArr[0].msgSendTime);
                    return;
                }
            }
        }

        public void ClearMsgs()
        {
            foreach (P2PTalkMsgNode node in m_msgNodes)
            {
                // Controls are removed before the list is cleared; the see-more link stays as it
                // was.
                this.Controls.Remove(node.GetTalkMsgNodeControl());
            }
            m_msgNodes.Clear();
        }
    }
}
