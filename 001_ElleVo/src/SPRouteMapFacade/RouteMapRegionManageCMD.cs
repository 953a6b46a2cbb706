/*
 * Keeps a list of GARNEMEX_Route_Plan entries; when entries arrive through Add, plans matched by
 * the struct's Compare method are stored at most once. Add appends new plans and hands matches to
 * Set, which removes the old entry and appends the new one, so a replaced plan moves to the end.
 * Get is a linear search that gives the first match's index, or -1.
 */
using System.Collections.Generic;

namespace SPRouteMapFacade
{
    /// <summary>
    /// 地图路线规划管理类
    /// </summary>
    public class RouteMapRegionManageCMD
    {
        /// <summary>
        /// 地图区域列表集合
        /// </summary>
        private List<SelraRix.GARNEMEX_Route_Plan> _mapRegionList = new List<SelraRix.GARNEMEX_Route_Plan>();

        /// <summary>
        /// Returns the live list, so callers can add or remove entries without these checks.
        /// </summary>
        public List<SelraRix.GARNEMEX_Route_Plan> MapRegionList { get => _mapRegionList; }
        /// <summary>
        /// 添加地图区域基本数据
        /// </summary>
        /// <param name="baseRegion"></param>
        public void Add(SelraRix.GARNEMEX_Route_Plan baseRegion)
        {
            if (Get(baseRegion, out int regionInfoIndex))
            {
                // A duplicate replaces the stored entry with the incoming plan.
                this.Set(baseRegion);
                return;
            }
            this.MapRegionList.Add(baseRegion);
        }
        /// <summary>
        /// 根据id去获取区域信息
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Route_Plan baseRegion, out int regionInfoIndex)
        {
            for (int i = 0; i < this.MapRegionList.Count; i++)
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
        /// 按路线更改
        /// </summary>
        /// <param name="regionInfo"></param>
        public void Set(SelraRix.GARNEMEX_Route_Plan regionInfo)
        {
            // Does nothing when no stored plan matches.
            if (this.Get(regionInfo, out int regionInfoIndex))
            {
                //修改地图区域（可能信息发生了改变，采用物理移除）
                this.MapRegionList.RemoveAt(regionInfoIndex);
                //添加地图区域
                this.MapRegionList.Add(regionInfo);
            }
        }
        /// <summary>
        /// 清除缓存的路线基本信息
        /// </summary>
        public void Clear()
        {
            this.MapRegionList.Clear();
        }
    }
}
