namespace ElleVo.PathManager
{
    /// <summary>
    /// 粘贴数据类型
    /// </summary>
    public enum PasteBoardDataType
    {
        /// <summary>
        /// 贴近路径类型数据
        /// </summary>
        Path = 0,
        /// <summary>
        /// 贴近区域类型数据
        /// </summary>
        Region = 1
    }
}
