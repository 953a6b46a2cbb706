/*
 * Keeps a list of chat nodes, at most one per user id through CreateP2PTalk, which returns the
 * existing node when FindP2PTalk matches the id case-insensitively and otherwise builds,
 * initializes and stores a new one. The voice-call lookup and the disconnect handler read and
 * empty that same list, so after OnSessionDisconnect every conversation is created anew.
 */
using System;
using System.Collections.Generic;
using static SelraRix.UserGroupInfo;

namespace EvneTra
{
    /// <summary>
    /// Keeps one P2PTalkNode (chat state and panels) per remote user.
    /// </summary>
    public class P2PTalkManage
    {
        private MonitorGlobalParam m_globalParam;
        private List<P2PTalkNode> m_talkNodeList = new List<P2PTalkNode>();

        public P2PTalkManage(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        public P2PTalkNode CreateP2PTalk(UserInfo user, int applierId, string deviceId)
        {
            if (user == null)
            {
                return null;
            }
            // An existing node is returned as it is, so a different applierId or deviceId passed
            // here is not stored on it.
            P2PTalkNode node = FindP2PTalk(user.id);
            if (node != null)
            {
                return node;
            }
            node = new P2PTalkNode(m_globalParam, this);
            node.TalkUser = user;
            node.ApplierID = applierId;
            node.DeviceID = deviceId;
            node.Initialize();
            m_talkNodeList.Add(node);
            return node;
        }

        public P2PTalkNode FindP2PTalk(string userId)
        {
            if (userId == null)
            {
                return null;
            }
            // Null when no node matches the id.
            return m_talkNodeList.Find(node => userId.Equals(node.szTalkUserID, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// The conversation with a voice call being set up or running; null when there is none.
        /// </summary>
        public P2PTalkNode GetCurrentVoiceCallTalkNode()
        {
            return m_talkNodeList.Find(node => node.VoiceCallStatus != P2PTalkNode.EVoiceCallStatus.Normal);
        }

        public void OnSessionDisconnect()
        {
            m_talkNodeList.Clear();
        }
    }
}
