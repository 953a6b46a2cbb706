namespace SPRouteMapFacade.SPRouteMap.SPMapEvent
{
    /// <summary>
    /// 地图事件句柄类型
    /// </summary>
    public enum MAPHandleType
    {
        /// <summary>
        /// 地图
        /// </summary>
        MAP = 0,
        /// <summary>
        /// 地图上的地标点
        /// </summary>
        POINT = 1,
        /// <summary>
        /// 在地图上的线路或区域
        /// </summary>
        LINE = 2,
        /// <summary>
        /// 事件发生处没有地图对象（如在地图空白处点击）：引擎报为 MAP
        /// </summary>
        NULL = MAP
    }
}
