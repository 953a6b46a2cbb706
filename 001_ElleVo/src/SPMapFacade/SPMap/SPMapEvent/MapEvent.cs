/*
 * Turns the raw arguments of a map event callback into an event data object, and defines the point
 * and drag types that such events carry. MAPPoint stores decimal longitude and latitude. It
 * converts back to a BVMAP_Point of doubles, or into newly allocated unmanaged memory, and
 * compares by exact coordinate values.
 */
using System;
using static SelraRix.BVMapAdapter;
using System.Runtime.InteropServices;

namespace SPMapFacade.SPMap.SPMapEvent
{
    public class MapEvent
    {
        /// <summary>
        /// 地图事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件内容</param>
        public delegate void MAPEventHandle(IntPtr sender,SPMAPEventData.MAPEventData e);

        /// <summary>
        /// 解析地图事件消息
        /// </summary>
        /// <param name="handleType"></param>
        /// <param name="eventType"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static SPMAPEventData.MAPEventData AnalyzeMapMsg(int handleType, int eventType, IntPtr info) 
        {
            // The integers are cast without validation, so an unknown value becomes an undefined
            // enum value and reaches the default branch of MAPEventInfo's parsing. info must point
            // to a valid BVMAP_Message, because parsing reads it at once.
            MAPHandleType tmpHandleType = (MAPHandleType)handleType;
            MAPEventType tmpEventType = (MAPEventType)eventType;
            return new SPMapFacade.SPMap.SPMapEvent.SPMAPEventData.MAPEventData(tmpHandleType,
                new SPMapFacade.SPMap.SPMapEvent.SPMAPEventData.MAPEventInfo(tmpEventType, info));
        }
    }

    /// <summary>
    /// 点结构类
    /// </summary>
    public class MAPPoint
    {
        public MAPPoint(decimal lng, decimal lat)
        {
            _lng = lng;
            _lat = lat;
        }
        public MAPPoint(double lng, double lat)
        {
            // Convert.ToDecimal(double) keeps at most 15 significant digits and throws
            // OverflowException for values outside the decimal range.
            _lng = Convert.ToDecimal(lng);
            _lat = Convert.ToDecimal(lat);
        }

        public decimal Lng
        {
            get
            {
                return _lng;
            }
        }
        public decimal Lat
        {
            get
            {
                return _lat;
            }
        }
        public BVMAP_Point GetCPoint()
        {
            BVMAP_Point cPoint = new BVMAP_Point();
            // Converting decimal back to double can differ slightly from the double that was first
            // supplied.
            cPoint.dLng = Convert.ToDouble(Lng);
            cPoint.dLat = Convert.ToDouble(Lat);
            return cPoint;
        }
        public IntPtr GetCPtrPoint()
        {
            // Each call allocates new unmanaged memory, which the caller must release with
            // Marshal.FreeHGlobal. Nothing in this class frees it.
            IntPtr tmpPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_Point)));
            Marshal.StructureToPtr(GetCPoint(), tmpPtr, false);
            return tmpPtr;
        }

        public override bool Equals(object obj)
        {
            MAPPoint tmp = obj as MAPPoint;
            // Null or an object that is not a MAPPoint is never equal. Values are compared exactly, so a point converted
            // from double matches only the same double.
            return (tmp != null) && (tmp.Lat == this.Lat) && (tmp.Lng == this.Lng);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private decimal _lng;
        private decimal _lat;
    }

    /// <summary>
    /// 拖拽类
    /// </summary>
    public class MAPDrag
    {
        /// <summary>
        /// The instance is immutable after construction, and the point is stored as given.
        /// </summary>
        public MAPDrag(bool isEndDrag, MAPPoint currentPoint)
        {
            _isEndDrag = isEndDrag;
            _currentPoint = currentPoint;
        }

        public bool IsEndDrag
        {
            get
            {
                return _isEndDrag;
            }
        }
        public MAPPoint CurrentPoint
        {
            get
            {
                return _currentPoint;
            }
        }
        private bool _isEndDrag;
        private MAPPoint _currentPoint;
    }
}
