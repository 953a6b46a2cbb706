/*
 * Map event codes for the route map, with the same names and values as MAPEventType in
 * SPMapFacade.SPMap.SPMapEvent, so a raw int means the same event in both.
 */
namespace SPRouteMapFacade.SPRouteMap.SPMapEvent
{
    /// <summary>  
    /// 地图事件类型
    /// </summary>  
    public enum MAPEventType
    {
        /// <summary>
        /// 0 is also the default of an unassigned MAPEventType field.
        /// </summary>
        BVMAP_EVENT_TYPE_UNKNOWN = 0,
        BVMAP_EVENT_TYPE_LCLICK = 1,                                // 左键单击事件
        BVMAP_EVENT_TYPE_DCLICK = 2,                                // 左键双击事件
        BVMAP_EVENT_TYPE_RCLICK = 3,                                // 右键点击事件
        BVMAP_EVENT_TYPE_DRAG = 4,                                // 拖拽结束事件
        BVMAP_EVENT_TYPE_MAPINI = 5,                                // 地图初始化完成    
        BVMAP_EVENT_TYPE_MOUSEMOVE = 6,                                // 鼠标移动事件
        BVMAP_EVENT_TYPE_RESERVED = 255
    };
}
