using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ElleVo.RoutePlanning
{
    /// <summary>
    /// 节点类型
    /// </summary>
    public enum MapRegionTreeNodeType
    {
        /// <summary>
        ///  会话节点
        /// </summary>
        Session = 0,
        /// <summary>
        /// 区域类型节点
        /// </summary>
        RegionType =1,
        /// <summary>
        /// 区域节点(保密、公开)
        /// </summary>
        Region=2,
        /// <summary>
        /// 航线/路径节点
        /// </summary>
        Path=3
    }
}
