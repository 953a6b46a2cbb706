using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// A node of the private-chat tree: the session, a group, a user or user agent, or the
    /// strangers group. User nodes carry the device the user is logged in from and its applier id.
    /// </summary>
    public class P2PTalkTreeNode : TreeNode
    {
        public enum P2PTalkNodeType
        {
            Session,
            Group,
            User,
            UserAgent,
            StrangerGroup,
            StrangeUser,
        }

        public P2PTalkTreeNode(P2PTalkNodeType nodeType)
        {
            NodeType = nodeType;
            DeviceID = string.Empty;
        }

        public P2PTalkNodeType NodeType { get; set; }

        public bool IsOnline { get; set; }

        /// <summary>
        /// The device the user is logged in from; empty while offline.
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// The applier id of the user's login on that device.
        /// </summary>
        public int Value { get; set; }
    }
}
