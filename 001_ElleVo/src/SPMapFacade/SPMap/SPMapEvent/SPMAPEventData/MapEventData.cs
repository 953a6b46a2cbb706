/*
 * Wraps one map event: a handle type plus details decoded from unmanaged memory as soon as the
 * details object is built. For click and mouse-move events, iCount consecutive BVMAP_Point
 * structures starting at pData become MAPPoint entries. For drag events, BVMAP_DragData structures
 * become MAPDrag entries. Other event types only write to the console and leave the list empty.
 * What type each MSGList element has therefore depends on MapEventType.
 */
using System.Collections.Generic;
using System;
using static SelraRix.BVMapAdapter;
using System.Runtime.InteropServices;


namespace SPMapFacade.SPMap.SPMapEvent.SPMAPEventData
{
    /// <summary>
    /// 地图事件数据类
    /// </summary>
    public class MAPEventData 
    {
        public MAPEventData(MAPHandleType handleType, MAPEventInfo mapEventInfo)
        {
            _mapHandleType = handleType;
            _mapEventInfo = mapEventInfo;
        }
        public MAPHandleType MapHandleType
        {
            get
            {
                return _mapHandleType;
            }
        }
        public MAPEventInfo MapEventInfo
        {
            get
            {
                return _mapEventInfo;
            }
        }


        private MAPHandleType _mapHandleType;
        private MAPEventInfo _mapEventInfo;
    }


    /// <summary>
    /// 地图事件的详细信息
    /// </summary>
    public class MAPEventInfo
    {
        public MAPEventInfo(MAPEventType eventType, IntPtr info) 
        {
            _mapEventType = eventType;
            // The list must exist before analyze runs, because analyze adds through MSGList.
            // Reversing these two lines would throw NullReferenceException.
            _info = new List<object>();
            analyze(info); 
        }
        private void analyze(IntPtr info) 
        {
            // The message header is copied out of unmanaged memory, and pData is read from it
            // below.
            BVMAP_Message tmp = (BVMAP_Message)Marshal.PtrToStructure(info, typeof(BVMAP_Message));
            switch (MapEventType) 
            {
                case MAPEventType.BVMAP_EVENT_TYPE_LCLICK:
                case MAPEventType.BVMAP_EVENT_TYPE_DCLICK:
                case MAPEventType.BVMAP_EVENT_TYPE_RCLICK:
                case MAPEventType.BVMAP_EVENT_TYPE_MOUSEMOVE:
                    {
                        IntPtr pPlayInfo = tmp.pData;
                        // The pointer advances by the marshaled size of BVMAP_Point, so the native
                        // array must be packed at that stride. With iCount 2, the reads are at
                        // pData and at pData plus one size. A count of zero or less yields an
                        // empty list.
                        for (int i = 0; i < tmp.iCount; i++)
                        {
                            BVMAP_Point point = (BVMAP_Point)Marshal.PtrToStructure(pPlayInfo, typeof(BVMAP_Point));
                            pPlayInfo = IntPtr.Add(pPlayInfo, Marshal.SizeOf(typeof(BVMAP_Point)));

                            MAPPoint mapPoint = new MAPPoint(point.dLng, point.dLat);
                            MSGList.Add(mapPoint);
                        }
                    }
                    break;
                case MAPEventType.BVMAP_EVENT_TYPE_DRAG:
                    {
                        IntPtr pPlayInfo = tmp.pData;
                        for (int i = 0; i < tmp.iCount; i++)
                        {
                            BVMAP_DragData dragData = (BVMAP_DragData)Marshal.PtrToStructure(pPlayInfo, typeof(BVMAP_DragData));
                            pPlayInfo = IntPtr.Add(pPlayInfo, Marshal.SizeOf(typeof(BVMAP_DragData)));
                            MAPPoint mapPoint = new MAPPoint(dragData.stPoint.dLng, dragData.stPoint.dLat);
                            // Only a bEnd value of exactly 1 marks the final drag step. Any other
                            // value is treated as still dragging.
                            SPMap.SPMapEvent.MAPDrag newDrag = new SPMap.SPMapEvent.MAPDrag(dragData.bEnd == 1, mapPoint);
                            MSGList.Add(newDrag);
                        }
                    }
                    break;
                // These cases add nothing to MSGList.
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

        public MAPEventType MapEventType
        {
            get
            {
                return _mapEventType;
            }
        }
        public List<object> MSGList
        {
            get
            {
                // This returns the live list, so callers share and can change the parsed entries.
                return _info;
            }
        }

        private MAPEventType _mapEventType;
        private List<object> _info;
    }


}
