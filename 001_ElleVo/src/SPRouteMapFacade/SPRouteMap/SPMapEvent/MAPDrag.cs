/*
 * Holds one drag sample read from the map SDK: whether the drag has ended and the map point at
 * that moment. MAPEventInfo creates one per drag record, and both values are fixed at construction
 * with read-only properties.
 */
namespace SPRouteMapFacade.SPRouteMap.SPMapEvent
{
    /// <summary>
    /// 拖动数据
    /// </summary>
    public class MAPDrag
    {
        /// <summary>
        /// True only when the SDK record's end flag equals 1.
        /// </summary>
        private bool _isEndDrag;
        private MAPPoint _currentPoint;

        /// <summary>
        /// 拖动
        /// </summary>
        /// <param name="isEndDrag">是否拖动结束</param>
        /// <param name="currentPoint">地图拖动点</param>
        public MAPDrag(bool isEndDrag,MAPPoint currentPoint)
        {
            _isEndDrag = isEndDrag;
            _currentPoint = currentPoint;
        }

        /// <summary>
        /// 是否拖动结束
        /// </summary>
        public bool IsEndDrag
        {
            get
            {
                return _isEndDrag;
            }
        }

        /// <summary>
        /// 当前点
        /// </summary>
        public MAPPoint CurrentPoint
        {
            get
            {
                return _currentPoint;
            }
        }
    }
}
