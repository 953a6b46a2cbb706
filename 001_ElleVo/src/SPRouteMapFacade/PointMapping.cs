/*
 * Pairs a GPS point with a map point. Two instances are equal only when both points are equal by
 * MAPPoint.Equals. MapPathAPP itself matches its entries by GpsPoint alone.
 */
using System;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPMapEvent = SPRouteMapFacade.SPRouteMap.SPMapEvent;

namespace SPRouteMapFacade
{
    public class PointMapping
    {
        private SPMapEvent.MAPPoint _mapPoint;
        private SPMapEvent.MAPPoint _gpsPoint;

        public PointMapping(SPMapEvent.MAPPoint gpsPoint, SPMapEvent.MAPPoint mapPoint)
        {
            // Each argument is stored in its own point.
            GpsPoint = gpsPoint;
            MapPoint = mapPoint;
        }

        public SPMapEvent.MAPPoint MapPoint 
        {
            get
            {
                return _mapPoint;
            }
            set
            {
                _mapPoint = value;
            }
        }

        public SPMapEvent.MAPPoint GpsPoint
        {
            get
            {
                return _gpsPoint;
            }
            set
            {
                _gpsPoint = value;
            }
        }

        #region object操作
        public override bool Equals(object obj)
        {
            PointMapping item = obj as PointMapping;
            // Any object that is not a PointMapping gives false; equal entries need both points to
            // match.
            return item != null && item.GpsPoint.Equals(this.GpsPoint) && item.MapPoint.Equals(this.MapPoint);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
