/*
 * Two int-backed enums: the fence action taken on a route, and the step that follows a coordinate
 * conversion.
 */
namespace SPMapFacade
{
    /// <summary>
    /// 路线动作类型
    /// </summary>
    public enum LimitType : int
    {
        PATH_ACTION_TYPE_NONE = 0,   /* 无动作 */
        PATH_ACTION_TYPE_LEAVE =1,   /* 离开围栏(区域&线) */
        PATH_ACTION_TYPE_ENTRY = 2,   /* 进入围栏(区域&线) */
        /// <summary>
        /// Value 3 numerically equals LEAVE (1) OR ENTRY (2).
        /// </summary>
        PATH_ACTION_TYPE_ALL = 3,   /* 进入和离开围栏 */
    }

    /// <summary>
    /// 坐标转换后的操作类型
    /// </summary>
    public enum OperateAfterCoordConvert : int
    {
        BaiduToWgs = 0,
        /// <summary>
        /// Values are implicit from 0, so reordering members renumbers them.
        /// </summary>
        CreateOrExtendLine_WgsToBaidu,
        ModLinePoint_WgsToBaidu,
        ModAreaPoint_WgsToBaidu,
        UnKnown
    }
}
