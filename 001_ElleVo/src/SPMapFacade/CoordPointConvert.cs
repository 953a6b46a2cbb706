/*
 * Holds a point to convert, a result point that starts at (0, 0) until it is assigned, and the
 * operation value to apply afterwards. Two instances are equal when their source points match
 * exactly in longitude and latitude and their operation values compare equal with ==.
 */
using System;
using SPMapFacade.SPMap.SPMapEvent;
namespace SPMapFacade
{
    public class CoordPointConvert
    {
        private MAPPoint _convertPoint;
        private MAPPoint _resultPoint;
        private OperateAfterCoordConvert _operate;
        public CoordPointConvert(MAPPoint convertPoint, OperateAfterCoordConvert operate)
        {
            ConvertPoint = convertPoint;
            Operate = operate;
            ResultPoint = new MAPPoint(0m, 0m);
        }
        /// <summary>
        /// 从GPS转换GCJ02坐标系下的坐标点
        /// </summary>
        public MAPPoint ConvertPoint
        {
            get { return _convertPoint; }
            set { _convertPoint = value; }
        }

        /// <summary>
        /// 从GCJ02转换GPS坐标系下的坐标点
        /// </summary>
        public MAPPoint ResultPoint
        {
            get { return _resultPoint; }
            set { _resultPoint = value; }
        }

        public OperateAfterCoordConvert Operate
        {
            get { return _operate; }
            set { _operate = value; }
        }

        public override bool Equals(object obj)
        {
            CoordPointConvert tmp = obj as CoordPointConvert;
            // MAPPoint.Equals compares the decimal coordinates exactly. The operation values are
            // compared with ==, and the result point is not part of the comparison.
            return (tmp._convertPoint.Equals(this._convertPoint)) && (tmp._operate == this._operate);
        }   
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
