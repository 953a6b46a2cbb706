/*
 * Pairs the handle type of a map callback with its decoded event information, as built by
 * MapEvent.AnalyzeMapMsg. Both values are set once in the constructor and exposed through
 * read-only properties, so consumers read the event type and payload from MapEventInfo.
 */
namespace SPRouteMapFacade.SPRouteMap.SPMapEvent.SPMAPEventData
{
    /// <summary>
    /// 地图数据
    /// </summary>
    public class MAPEventData
    {
        private MAPHandleType _mapHandleType;
        private MAPEventInfo _mapEventInfo;
        /// <summary>
        /// 组合地图事件数据
        /// </summary>
        /// <param name="handleType">地图句柄类型</param>
        /// <param name="mapEventInfo">地图事件信息</param>
        public MAPEventData(MAPHandleType handleType, MAPEventInfo mapEventInfo)
        {
            _mapHandleType = handleType;
            _mapEventInfo = mapEventInfo;
        }

        /// <summary>
        /// 地图句柄类型
        /// </summary>
        public MAPHandleType MapHandleType
        {
            get
            {
                return _mapHandleType;
            }
        }
      

        /// <summary>
        /// 地图事件
        /// </summary>
        public MAPEventInfo MapEventInfo
        {
            get
            {
                return _mapEventInfo;
            }
        }
    }
}
