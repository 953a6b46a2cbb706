using System;

namespace SPMapFacade
{
    /// <summary>
    /// 坐标点的对应关系
    /// </summary>
    public class PointMapping
    {
        SPMap.SPMapEvent.MAPPoint _mapPoint;

        SPMap.SPMapEvent.MAPPoint _gpsPoint;

        /// <summary>
        /// The mapPoint argument is ignored; both properties get the GPS point.
        /// </summary>
        public PointMapping(SPMap.SPMapEvent.MAPPoint gpsPoint, SPMap.SPMapEvent.MAPPoint mapPoint)
        {
            this.GpsPoint = this.MapPoint = gpsPoint;
        }

        public SPMap.SPMapEvent.MAPPoint MapPoint
        {
            get { return _mapPoint; }
            set { _mapPoint = value; }
        }

        public SPMap.SPMapEvent.MAPPoint GpsPoint
        {
            get { return _gpsPoint; }
            set { _gpsPoint = value; }
        }

        /// <summary>
        /// A non-PointMapping argument makes mapping null and throws instead of returning false.
        /// </summary>
        public override bool Equals(object obj)
        {
            PointMapping mapping = obj as PointMapping;
            return mapping.GpsPoint.Equals(this.GpsPoint) && mapping.MapPoint.Equals(this.MapPoint);
        }
        public override int GetHashCode()
        {
            // The hash is reference-based while Equals compares values, so equal mappings may hash
            // differently in a dictionary or set.
            return base.GetHashCode();
        }
    }
}
