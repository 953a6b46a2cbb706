/*
 * Node of the device tree that records its kind (session, device, channel, device folder or remote
 * group), an alarm flicker flag and an online status. Channel nodes also hold a channel number.
 * Navigation properties walk up the Parent chain to the enclosing session, device and folder
 * nodes. They expect a session at the root, an optional folder below it, then a device, then a
 * channel.
 */
using System;
using System.Windows.Forms;

namespace EvneTra
{
    public class TreeNodeInType : TreeNode
    {
        // value of type used for grouping
        public enum Type { Session, Pu, Channel ,PuFolder,RemoteGroup};
        public bool bFlicker;		// true to flicker when alarm
        private int _iOnline = 0;	// current online status ( 0 offline 1 online)
        /// <summary>
        /// Becomes -1 when assigned through ChannelNo on a non-channel node; the getter returns -1
        /// for those nodes anyway.
        /// </summary>
        private int ichannelNo = 0;

        public Type type;

        /// <summary>
        ///获取节点闪烁状态为闪烁标志
        /// <summary>
        public int Flicker 
        {
            get
            {
                if (bFlicker)
                    return 1;
                return 0;
            }
        }

        /// <summary>
        ///节点在线状态改变
        /// </summary>
        public int Online
        {
            get
            {
                return _iOnline;
            }
            set
            {
                _iOnline = value;
            }
        }

        /// <summary> 
        ///如果type为Type.Channel ，获取或者设置该节点的通道号	
        /// </summary>
        public int ChannelNo 
        {
            get
            {
                if (type != Type.Channel)
                {
                    return -1;
                }
                return ichannelNo;
            }
            set
            {
                if (type == Type.Channel)
                {
                    ichannelNo = value;
                }
                else
                {
                    ichannelNo = -1;
                }
            }
        }

        public TreeNodeInType(Type type) :
            base()
        {
            this.type = type;
            // Both the normal and selected image indexes start at 0.
            ImageIndex = SelectedImageIndex = 0;
        }

        /// <summary>
        /// 获取与此节点对应的SessionNode
        /// </summary>
        public TreeNodeInType SessionNode {
            get
            {
                switch (type)
                {
                    case TreeNodeInType.Type.Session:
                        return this;
                    case TreeNodeInType.Type.PuFolder:
                        return (TreeNodeInType)this.Parent;
                    case TreeNodeInType.Type.Pu:
                        return getSessionNodeFromPuNode(this);
                    case TreeNodeInType.Type.Channel:
                        if (Parent == null)
                        {
                            return null;
                        }

                        // A channel with a parent climbs from its device, e.g. channel, then
                        // device, then folder, then session, returning the session.
                        return (TreeNodeInType)getSessionNodeFromPuNode((TreeNodeInType)this.Parent);
                }
                return null;
            }
        }

        /// <summary>
        /// Null for session, folder and remote group nodes.
        /// </summary>
        public TreeNodeInType PuNode
        {
            get
            {
                switch (type)
                {
                    case TreeNodeInType.Type.Pu:
                        return this;

                    case TreeNodeInType.Type.Channel:
                        return (TreeNodeInType)this.Parent;
                }
                return null;
            }
        }

        /// <summary>
        /// Null when the device sits directly under a session, and also for session and remote
        /// group nodes.
        /// </summary>
        public TreeNodeInType PuFolderNode
        {
            get
            {
                switch (type)
                {
                    case TreeNodeInType.Type.Pu:
                        return getPuFolderFromPuNode(this);
                    case TreeNodeInType.Type.PuFolder:
                        return this;
                    case TreeNodeInType.Type.Channel:
                        return getPuFolderFromPuNode((TreeNodeInType)this.Parent);

                }
                return null;
            }
        }

        /// <summary>
        /// The device node must have a parent; a parent that is neither a session nor a folder also
        /// gives null.
        /// </summary>
        private TreeNodeInType getPuFolderFromPuNode(TreeNodeInType puNode)
        {
            if (((TreeNodeInType)puNode.Parent).type == TreeNodeInType.Type.Session)
            {
                return null;
            }
            else
            {
                if (((TreeNodeInType)puNode.Parent).type == TreeNodeInType.Type.PuFolder)
                {
                    return (TreeNodeInType)puNode.Parent;
                }
                else
                { 
                    return null;
                }
            }

        }

        /// <summary>
        /// Recursively returns the topmost ancestor, which is treated as the session node; a node
        /// without a parent is returned itself.
        /// </summary>
        private TreeNodeInType getSessionNodeFromPuNode(TreeNodeInType puNode)
        {
            if (puNode.Parent == null)
            {
                return puNode;
            }
            else
            {
                return getSessionNodeFromPuNode((TreeNodeInType)puNode.Parent);
            }
        }

    }
}
