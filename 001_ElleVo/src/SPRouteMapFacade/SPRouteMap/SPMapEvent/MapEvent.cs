/*
 * Turns the raw integers and message pointer from a native map callback into a MAPEventData,
 * decoding the message at construction time through MAPEventInfo.
 */
using SPRouteMapFacade.SPRouteMap.SPMapEvent.SPMAPEventData;
using System;

namespace SPRouteMapFacade.SPRouteMap.SPMapEvent
{
    /// <summary>
    /// 地图事件 
    /// </summary>
    public class MapEvent
    {
        public delegate void MAPEventHandle(IntPtr sender,MAPEventData e);

        /// <summary>
        /// 封装地图事件
        /// </summary>
        /// <param name="handleType">地图句柄类型</param>
        /// <param name="eventType">地图事件类型</param>
        /// <param name="info">结构体指针</param>
        /// <returns></returns>
        public static MAPEventData AnalyzeMapMsg(int handleType, int eventType, IntPtr info)
        {
            int handleT = handleType;
            // The cast does not check the value; an integer with no named member still becomes an
            // enum value and falls to the default branch of MAPEventInfo's decoding.
            MAPEventType eventT = (MAPEventType)(eventType);
            return new MAPEventData((MAPHandleType)(handleT), new MAPEventInfo(eventT, info));
        }
    }
}
