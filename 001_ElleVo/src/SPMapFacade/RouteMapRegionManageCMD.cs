/*
 * Add appends a plan when no cached entry matches. On a match it goes through Set, which removes
 * the old entry and appends the new one, so replaced plans move to the end. Clear empties the
 * list; lookups return the first match in list order.
 */
using System.Collections.Generic;

namespace SPMapFacade
{
    /// <summary>
    /// Local cache of route plans, matched by GARNEMEX_Route_Plan.Compare.
    /// </summary>
    public class RouteMapRegionManageCMD
    {
        public List<SelraRix.GARNEMEX_Route_Plan> MapRegionList
        {
            get { return _mapRegionList; }
        }
        private List<SelraRix.GARNEMEX_Route_Plan> _mapRegionList = new List<SelraRix.GARNEMEX_Route_Plan>();

        /// <summary>
        /// 本地线路信息缓存里面增加一个线路信息
        /// 如果有同ID的线路，则覆盖旧的
        /// </summary>
        /// <param name="baseRegion"></param>
        public void Add(SelraRix.GARNEMEX_Route_Plan baseRegion)
        {
            int index;
            if (Get(baseRegion, out index))
            {
                Set(baseRegion);
                return;
            }

            MapRegionList.Add(baseRegion);
        }

        /// <summary>
        /// Linear search; gives the first matching index, or -1 and false.
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Route_Plan baseRegion, out int regionInfoIndex)
        {
            for (int i = 0; i < MapRegionList.Count; i++)
            {
                if (MapRegionList[i].Compare(baseRegion))
                {
                    regionInfoIndex = i;
                    return true;
                }
            }
            regionInfoIndex = -1;
            return false;
        }

        /// <summary>
        /// Does nothing when no cached plan matches.
        /// </summary>
        public void Set(SelraRix.GARNEMEX_Route_Plan regionInfo)
        {
            int index;
            if (Get(regionInfo, out index))
            {
                MapRegionList.RemoveAt(index);
                MapRegionList.Add(regionInfo);
            }
        }

        public void Clear()
        {
            MapRegionList.Clear();
        }
    }
}
