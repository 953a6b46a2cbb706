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
        /// Associates the GPS point with its corresponding map point.
        /// </summary>
        public PointMapping(SPMap.SPMapEvent.MAPPoint gpsPoint, SPMap.SPMapEvent.MAPPoint mapPoint)
        {
            this.GpsPoint = gpsPoint;
            this.MapPoint = mapPoint;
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
        /// Null or an object that is not a PointMapping is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            PointMapping mapping = obj as PointMapping;
            return mapping != null && mapping.GpsPoint.Equals(this.GpsPoint) && mapping.MapPoint.Equals(this.MapPoint);
        }
        public override int GetHashCode()
        {
            // The hash is reference-based while Equals compares values, so equal mappings may hash
            // differently in a dictionary or set.
            return base.GetHashCode();
        }
    }
}
