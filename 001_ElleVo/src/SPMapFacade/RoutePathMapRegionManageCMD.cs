/*
 * Caches route path structs and matches them with their Compare method; Add and Set replace a
 * matched entry and move it to the end. The MapRegionAPP overload of Get uses the match only to
 * decide success and take the region's ID, name and type. It then adds every cached path to the
 * result.
 */
using System.Collections.Generic;

namespace SPMapFacade
{
    /// <summary>
    /// Local cache of route paths, matched by GARNEMEX_Route_Path.Compare.
    /// </summary>
    public class RoutePathMapRegionManageCMD
    {
        /// <summary>
        /// Returns the live list, so external changes bypass Add and Set.
        /// </summary>
        public List<SelraRix.GARNEMEX_Route_Path> mapRegionRoutePathList
        {
            get { return _mapRegionRoutePathList; }
        }
        List<SelraRix.GARNEMEX_Route_Path> _mapRegionRoutePathList = new List<SelraRix.GARNEMEX_Route_Path>();

        public void Clear()
        {
            _mapRegionRoutePathList.Clear();
        }

        internal void Add(SelraRix.GARNEMEX_Route_Path region)
        {
            int index;
            if (Get(region, out index))
            {
                // On a match, Set is given the new entry, which replaces the cached one and moves
                // to the end of the list.
                Set(region);
                return;
            }

            mapRegionRoutePathList.Add(region);
        }
        /// <summary>
        /// Does nothing when no cached path matches.
        /// </summary>
        public void Set(SelraRix.GARNEMEX_Route_Path garneMex_Route_Path)
        {
            int index;
            if (Get(garneMex_Route_Path, out index))
            {
                mapRegionRoutePathList.RemoveAt(index);
                mapRegionRoutePathList.Add(garneMex_Route_Path);
            }
        }

        /// <summary>
        /// On a miss, the output is null and the method returns false.
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Route_Path baseRegion, out MapRegionAPP mapRegionApp)
        {
            int index;
            if (Get(baseRegion, out index))
            {
                //将基本信息拷贝到app定义的基本信息结构体中
                string id = mapRegionRoutePathList[index].szID;
                string name = mapRegionRoutePathList[index].szName;
                SelraRix.BVMapRegionType regionType = (SelraRix.BVMapRegionType)mapRegionRoutePathList[index].iRouteType;
                // The value 1 is passed where the region version goes.
                int loadAllInfo = 1;

                mapRegionApp = new MapRegionAPP(name, id, regionType, loadAllInfo);

                // The loop walks the whole cache, not just the matched entry. Each path uses its
                // ID as both name and ID, is disabled, and has a buffer time of zero.
                foreach (var routePath in mapRegionRoutePathList)
                {
                    var pathId = routePath.szID;
                    // Width is used without scaling, unlike the division by 1000 in
                    // MapRegionManageCMD.
                    double pathWidth = routePath.iWidth;
                    List<SPMapFacade.SPMap.SPMapEvent.MAPPoint> pointList = new List<SPMapFacade.SPMap.SPMapEvent.MAPPoint>();
                    foreach (var p in routePath.CoordPointList)
                    {
                        // Coordinates are divided by 10000000, e.g. 1165000000 becomes 116.5.
                        decimal lng = (decimal)p.iLongitude / 10000000;
                        decimal lat = (decimal)p.iLatitude / 10000000;
                        SPMapFacade.SPMap.SPMapEvent.MAPPoint point = new SPMapFacade.SPMap.SPMapEvent.MAPPoint(lng, lat);
                        pointList.Add(point);
                    }
                    mapRegionApp.MapPathAppManage.AddPath(pathId, pathId, false, pathWidth, pointList, 0);
                }

                return true;
            }

            mapRegionApp = null;
            return false;
        }

        /// <summary>
        /// Linear search over the cache; the first match wins, and a miss gives -1.
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Route_Path baseRegion, out int regionInfoIndex)
        {
            for (int i = 0; i < _mapRegionRoutePathList.Count; i++)
            {
                if (_mapRegionRoutePathList[i].Compare(baseRegion))
                {
                    regionInfoIndex = i;
                    return true;
                }
            }
            regionInfoIndex = -1;
            return false;
        }
    }
}
