namespace SPRouteMapFacade
{
    /// <summary>
    /// 路线动作类型
    /// </summary>
    public enum LimitType : int
    {
        /// <summary>
        /// Same names and values as SPMapFacade.LimitType, but a separate type: converting between
        /// them needs a cast.
        /// </summary>
        PATH_ACTION_TYPE_NONE = 0,   /* 无动作 */
        PATH_ACTION_TYPE_LEAVE =1,   /* 离开围栏(区域&线) */
        PATH_ACTION_TYPE_ENTRY = 2,   /* 进入围栏(区域&线) */
        PATH_ACTION_TYPE_ALL = 3,   /* 进入和离开围栏 */
    }
}
