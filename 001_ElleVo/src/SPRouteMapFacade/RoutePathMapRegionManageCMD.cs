/*
 * Caches GARNEMEX_Route_Path entries. On Add or Set, a matching entry (found by the struct's
 * Compare) is replaced by removing it and appending the new one. Lookups search the list linearly:
 * by struct for an index, by ID string for a name, or by struct to build a MapRegionAPP from the
 * whole cache. That MapRegionAPP takes its ID, name, type and version from the matched entry and
 * its paths from every cached entry.
 */
using System.Collections.Generic;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;

namespace SPRouteMapFacade
{
    /// <summary>
    /// 地图路径管理类
    /// </summary>
    public class RoutePathMapRegionManageCMD
    {
        /// <summary>
        /// 清除缓存的路线基本信息
        /// </summary>
        public void Clear()
        {
            _mapRegionRoutePathList.Clear();
        }
        /// <summary>
        /// 向集合中添加数据
        /// </summary>
        /// <param name="region"></param>
        internal void Add(SelraRix.GARNEMEX_Route_Path region)
        {
            // When a matching entry exists, it is replaced by the incoming one, which then sits
            // at the end of the list.
            if (Get(region, out int regionInfoIndex))
            {
                this.Set(region);
                return;
            }
            this.mapRegionRoutePathList.Add(region);
        }
        /// <summary>
        /// 设置信息(指定线路中的具体路径)
        /// </summary>
        /// <param name="garneMex_Route_Path"></param>
        public void Set(SelraRix.GARNEMEX_Route_Path garneMex_Route_Path)
        {
            // Does nothing when no cached entry matches.
            if (Get(garneMex_Route_Path, out int regionInfoIndex))
            {
                this.mapRegionRoutePathList.RemoveAt(regionInfoIndex);
                this.mapRegionRoutePathList.Add(garneMex_Route_Path);
            }
        }
        /// <summary>
        /// 获取路径列表集合
        /// </summary>
        public List<SelraRix.GARNEMEX_Route_Path> mapRegionRoutePathList { get => _mapRegionRoutePathList; }
        /// <summary>
        /// 根据id去获取区域信息
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Route_Path baseRegion, out MapRegionAPP mapRegionApp)
        {
            if (Get(baseRegion, out int regionInfoIndex))
            {
                // Region fields come from the matched entry; its iRouteType is cast to
                // BVMapRegionType and iWidth is used as the version.
                var id = this.mapRegionRoutePathList[regionInfoIndex].szID;
                var name = this.mapRegionRoutePathList[regionInfoIndex].szName;
                var type = (SelraRix.BVMapRegionType)this.mapRegionRoutePathList[regionInfoIndex].iRouteType;
                var version = this.mapRegionRoutePathList[regionInfoIndex].iWidth;
                //转成上一级验证逻辑区域
                mapRegionApp = new MapRegionAPP(name, id, type, version);
                // Every cached path is added, not only the matched one, so the region holds one
                // path per cache entry.
                foreach (var v in this.mapRegionRoutePathList)
                {
                    var pathId = v.szID;
                    var pathName = v.szName;
                    double pathWidth = v.iWidth;
                    //转成 SDK数据成GPS坐标数据
                    List<MAPPoint> pointList = new List<MAPPoint>();
                    foreach (var item in v.CoordPointList)
                    {
                        // Stored integers are divided by 10,000,000 as decimals, e.g. 312345678
                        // becomes 31.2345678, and are passed to MAPPoint as (lng, lat).
                        decimal lng = (decimal)item.iLongitude / 10000000;
                        decimal lat = (decimal)item.iLatitude / 10000000;
                        MAPPoint point = new MAPPoint(lng, lat);
                        pointList.Add(point);
                    }
                    //转成验证数据集合类型
                    mapRegionApp.MapPathAppManage.AddPath(pathName, pathId, false, pathWidth, pointList, 0);
                }
                return true;
            }
            mapRegionApp = null;
            return false;
        }
        /// <summary>
        /// 根据id去获取区域信息
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Route_Path baseRegion, out int regionInfoIndex)
        {
            for (int i = 0; i < this._mapRegionRoutePathList.Count; i++)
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
        /// <summary>
        /// 根据id获取路线名称
        /// </summary>
        public string Get(string id)
        {
            // Returns the name of the first entry whose Compare accepts the ID, or an empty string
            // when none does.
            for (int i = 0; i < this._mapRegionRoutePathList.Count; i++)
            {
                if (_mapRegionRoutePathList[i].Compare(id))
                {
                    return _mapRegionRoutePathList[i].szName;
                }
            }
            return "";
        }

        #region 数据

        /// <summary>
        /// 保存缓存线路基本信息
        /// </summary>
        private List<SelraRix.GARNEMEX_Route_Path> _mapRegionRoutePathList = new List<SelraRix.GARNEMEX_Route_Path>();
        #endregion


    }
}
