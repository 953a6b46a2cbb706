using System.Windows.Forms;

namespace ElleVo
{
    /// <summary>
    /// 用户控件类型
    /// </summary>
    internal enum UserControlManagerType
    {
        /// <summary>
        /// First member is zero, so an unset field reads as unknown.
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// 关于用户节点
        /// </summary>
        USERINFO,
        GROUPINFO,
    }
}
