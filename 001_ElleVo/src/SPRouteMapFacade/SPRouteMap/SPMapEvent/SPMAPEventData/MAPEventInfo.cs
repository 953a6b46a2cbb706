/*
 * Decodes a native map event message into managed objects when constructed. The constructor reads
 * a BVMAP_Message from the pointer, then walks its payload array according to the event type and
 * fills MSGList: MAPPoint items for clicks and mouse moves, MAPDrag items for drags, and nothing
 * for other types. The result is read through MapEventType and MSGList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SPRouteMapFacade.SPRouteMap.SPMapEvent.SPMAPEventData
{
    /// <summary>
    /// 地图事件信息
    /// </summary>
    public class MAPEventInfo
    {

        private MAPEventType _mapEventType;
        private List<object> _info;
        /// <summary>
        /// 地图事件
        /// </summary>
        /// <param name="eventType">地图事件类型</param>
        /// <param name="info">地图事件信息</param>
        public MAPEventInfo(MAPEventType eventType, IntPtr info)
        {
            // The type and list must be set before analyze runs, because its switch reads
            // MapEventType and it appends through MSGList.
            _mapEventType = eventType;
            _info = new List<object>();
            analyze(info);
        }

        private void analyze(IntPtr info)
        {
            IntPtr ptr = IntPtr.Zero;
            // The message is read for every event type, so info must point to a valid
            // BVMAP_Message even for load or unknown events.
            var msgData = (SelraRix.BVMapAdapter.BVMAP_Message)Marshal.PtrToStructure(info, typeof(SelraRix.BVMapAdapter.BVMAP_Message));

            switch (MapEventType)
            {
                case MAPEventType.BVMAP_EVENT_TYPE_LCLICK:
                case MAPEventType.BVMAP_EVENT_TYPE_DCLICK:
                case MAPEventType.BVMAP_EVENT_TYPE_RCLICK:
                case MAPEventType.BVMAP_EVENT_TYPE_MOUSEMOVE:
                    {
                        ptr = msgData.pData;
                        // pData is taken as iCount point structures laid end to end; with iCount 2
                        // the loop reads at pData and then at pData plus one structure size, and
                        // an iCount of zero or less adds nothing.
                        for (int i = 0; i < msgData.iCount; i++)
                        {
                            SelraRix.BVMapAdapter.BVMAP_Point p = (SelraRix.BVMapAdapter.BVMAP_Point)Marshal.PtrToStructure(ptr, typeof(SelraRix.BVMapAdapter.BVMAP_Point));
                            ptr += Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_Point));
                            // The double constructor converts each coordinate to decimal.
                            MAPPoint mp = new MAPPoint(p.dLng, p.dLat);
                            MSGList.Add(mp);
                        }
                    }
                    break;
                case MAPEventType.BVMAP_EVENT_TYPE_DRAG:
                    {
                        ptr = msgData.pData;
                        for (int i = 0; i < msgData.iCount; i++)
                        {
                            SelraRix.BVMapAdapter.BVMAP_DragData p = (SelraRix.BVMapAdapter.BVMAP_DragData)Marshal.PtrToStructure(ptr, typeof(SelraRix.BVMapAdapter.BVMAP_DragData));
                            ptr += Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_DragData));
                            // Any end flag other than 1 counts as still dragging.
                            MAPDrag mp = new MAPDrag(p.bEnd==1,new MAPPoint(p.stPoint.dLng,p.stPoint.dLat));
                            MSGList.Add(mp);
                        }
                    }
                    break;
                case MAPEventType.BVMAP_EVENT_TYPE_MAPINI:
                    Console.WriteLine("地图加载完成");
                    break;
                case MAPEventType.BVMAP_EVENT_TYPE_UNKNOWN:
                    Console.WriteLine("未知");
                    break;
                case MAPEventType.BVMAP_EVENT_TYPE_RESERVED:
                    break;
                default:
                    Console.WriteLine("其他");
                    break;
            }
        }

        /// <summary>
        /// 地图事件类型
        /// </summary>
        public MAPEventType MapEventType
        {
            get
            {
                return _mapEventType;
            }
        }

        /// <summary>
        /// 数据信息
        /// </summary>
        public List<object> MSGList
        {
            get
            {
                return _info;
            }
        }
    }
}
