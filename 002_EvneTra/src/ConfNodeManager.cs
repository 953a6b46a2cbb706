using System.Drawing;
using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// The conference tree and its image list: the icon of a conference node (state and unread
    /// count) is drawn into the image at the node's index + 2.
    /// </summary>
    public class ConfNodeManager
    {
        private MonitorGlobalParam m_globalParam;
        private TreeView m_treeView;
        private ImageList m_imageList;

        public ConfNodeManager(MonitorGlobalParam globalParam, TreeView treeView)
        {
            m_globalParam = globalParam;
            m_treeView = treeView;
            m_imageList = new ImageList();
            m_imageList.ColorDepth = ColorDepth.Depth32Bit;
            m_imageList.ImageSize = new Size(48, 24);
            m_treeView.ImageList = m_imageList;
        }

        public MonitorGlobalParam GetGlobalParam()
        {
            return m_globalParam;
        }

        public TreeView GetTreeView()
        {
            return m_treeView;
        }

        /// <summary>
        /// The image list, with a slot for every node of the tree.
        /// </summary>
        public ImageList GetConfNodeImageList()
        {
            while (m_imageList.Images.Count < m_treeView.Nodes.Count + 2)
            {
                m_imageList.Images.Add(new Bitmap(m_imageList.ImageSize.Width, m_imageList.ImageSize.Height));
            }
            return m_imageList;
        }
    }
}
