namespace ElleVo.CustomControls
{
    /// <summary>
    /// 节点类型
    /// </summary>
    enum NodeLineType
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        None,
        /// <summary>
        /// 单节点
        /// </summary>
        Straight,
        /// <summary>
        /// 带子节点的节点
        /// </summary>
        WithChildren,
    }
}
