/*
 * Holds region records in their stBase and PathInfoList form and converts them into MapRegionAPP
 * and MapPathAPP objects. Regions are matched with stBase.Compare and the first match wins. Adding
 * either appends a record or replaces a match by removing it and appending the new one, so
 * replaced entries move to the end until Sort runs. In the conversions, widths are divided by
 * 1000, speeds multiplied by 0.0036 and coordinates divided by 10^7. Results are new objects, and
 * changes to them are not written back.
 */
using System;
using System.Collections.Generic;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPMapEvent = SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SelraRix;

namespace SPRouteMapFacade
{
    /// <summary>
    /// 服务器配置平台层专用
    /// 图路线类型定义
    /// </summary>
    public class MapRegionManageCMD
    {
        #region 数据元素

        public List<SelraRix.GARNEMEX_Region_Info> MapRegionList
        {
            get { return this._mapRegionList; }
        }

        /// <summary>
        /// 图形域信息列表
        /// </summary>
        private List<SelraRix.GARNEMEX_Region_Info> _mapRegionList = new List<SelraRix.GARNEMEX_Region_Info>();

        #endregion 数据元素

        /// <summary>
        /// 添加图形域
        /// </summary>
        /// <param name="regionInfo">图形域信息</param>
        public void Add(SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            // On a match, Set removes the old record and appends this one, so a replaced region
            // moves to the end of the list.
            int regionInfoIndex = 0;
            if (this.Get(regionInfo.stBase, out regionInfoIndex))
            {
                Set(regionInfo);
            }
            else
            {
                this.MapRegionList.Add(regionInfo);
            }
        }

        /// <summary>
        /// 添加图形域
        /// </summary>
        /// <param name="baseRegion">图形域基本信息</param>
        public void Add(SelraRix.GARNEMEX_Region_Base baseRegion)
        {
            // On a match, Set receives the stored record itself, so it is removed and appended
            // again. The only effect is that it moves to the end, and the given base's fields are
            // not stored.
            int regionInfoIndex = 0;
            if (this.Get(baseRegion, out regionInfoIndex))
            {
                Set(MapRegionList[regionInfoIndex]);
                return;
            }

            SelraRix.GARNEMEX_Region_Info info = new SelraRix.GARNEMEX_Region_Info();
            info.SetInstance(baseRegion, null);
            this.MapRegionList.Add(info);
        }

        /// <summary>
        /// 获取图形域的信息
        /// </summary>
        /// <param name="baseRegion">图域信息</param>
        /// <param name="regionInfo">输出图形域的信息</param>
        /// <returns></returns>
        public bool Get(SelraRix.GARNEMEX_Region_Base baseRegion, out SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            int regionInfoIndex = 0;
            if (this.Get(baseRegion, out regionInfoIndex))
            {
                regionInfo = MapRegionList[regionInfoIndex];
                return true;
            }

            // On a miss, the out value is a new default instance rather than null.
            regionInfo = new SelraRix.GARNEMEX_Region_Info();
            return false;
        }

        /// <summary>
        /// 获取平台形式的图形域
        /// </summary>
        /// <param name="baseRegion">图域信息</param>
        /// <param name="mapRegionApp">输出图形域的信息</param>
        /// <returns></returns>
        public bool Get(SelraRix.GARNEMEX_Region_Base baseRegion, out MapRegionAPP mapRegionApp)
        {
            // A new MapRegionAPP is built on each call, with a manager that has no controls bound.
            int regionInfoIndex = 0;
            if (this.Get(baseRegion, out regionInfoIndex))
            {
                string id = MapRegionList[regionInfoIndex].stBase.szID;
                string name = MapRegionList[regionInfoIndex].stBase.szName;
                BVMapRegionType regionType = (BVMapRegionType)MapRegionList[regionInfoIndex].stBase.iRegionType;
                int version = MapRegionList[regionInfoIndex].stBase.iVersion;
                mapRegionApp = new MapRegionAPP(name, id, regionType, version);
                // A missing PathInfoList counts as empty, but each path's CoordPointList must be
                // non-null.
                foreach (GARNEMEX_Path_Info item in MapRegionList[regionInfoIndex].PathInfoList ?? new List<GARNEMEX_Path_Info>())
                {
                    GARNEMEX_Path_Info pathInfo = item;
                    string pathID = pathInfo.szBase.szID;
                    string pathName = pathInfo.szBase.szPathName;
                    // For example, a stored width of 2500 gives 2.5.
                    double pathWidth = pathInfo.szBase.iWidth / 1000.0;
                    bool isEnable = pathInfo.szBase.bEnable == 0 ? false : true;
                    // The cast does not check the value; values outside the three known types show
                    // as index 0 in IsSelect.
                    LimitType limitType = (LimitType)pathInfo.szBase.iActionType;
                    // For example, a stored speed of 25000 gives 25000 * 36 / 10000 = 90, later
                    // rounded to three decimals.
                    double maxVel = pathInfo.szBase.iMaxSpeed * 36.0 / 10000;
                    double minVel = pathInfo.szBase.iMinSpeed * 36.0 / 10000;
                    int bufferTime = pathInfo.szBase.iBufferTime;
                    List<SPMapEvent.MAPPoint> pathPointList = new List<SPMapEvent.MAPPoint>();
                    foreach (var coord in pathInfo.CoordPointList)
                    {
                        // Decimal division keeps all digits: 1163456789 / 10000000 = 116.3456789.
                        decimal lng = Convert.ToDecimal(coord.iLongitude) / 10000000;
                        decimal lat = Convert.ToDecimal(coord.iLatitude) / 10000000;
                        SPMapEvent.MAPPoint p = new SPMapEvent.MAPPoint(lng, lat);
                        pathPointList.Add(p);
                    }
                    // If a region holds two paths with one ID, the second AddPath is rejected, and
                    // GetPath then hands back the first path for this entry's speeds and type.
                    mapRegionApp.MapPathAppManage.AddPath(pathName, pathID, isEnable, pathWidth, pathPointList,bufferTime);
                    MapPathAPP mapPathApp = mapRegionApp.MapPathAppManage.GetPath(pathID);
                    if( mapPathApp != null )
                    {
                        mapPathApp.MaxSpeed = Math.Round(maxVel, 3);
                        mapPathApp.MinSpeed = Math.Round(minVel, 3);
                        mapPathApp.PathType = limitType;
                    }

                }
                return true;
            }

            mapRegionApp = null;
            return false;
        }

        /// <summary>
        /// 获取图形域的索引
        /// </summary>
        /// <param name="baseRegion">图域信息</param>
        /// <param name="regionInfoIndex">输出图形域所在索引</param>
        /// <returns>查找成功返回true,否则返回false</returns>
        public bool Get(SelraRix.GARNEMEX_Region_Base baseRegion, out int regionInfoIndex)
        {
            // Matching is left to GARNEMEX_Region_Base.Compare, and the first match wins; -1 is
            // returned when nothing matches.
            for (int i = 0; i < MapRegionList.Count; i++)
            {
                SelraRix.GARNEMEX_Region_Info info = MapRegionList[i];
                if (info.stBase.Compare(baseRegion))
                {
                    regionInfoIndex = i;
                    return true;
                }
            }

            regionInfoIndex = -1;
            return false;
        }

        /// <summary>
        /// 获取指定图域ID的路线的信息
        /// </summary>
        /// <param name="pathID">图域路线信息的连接信息</param>
        /// <param name="pathApp">输出图形域路线信息的连接信息</param>
        /// <returns></returns>
        public bool Get(string pathID, out MapPathAPP pathApp)
        {
            // Regions and their paths are scanned in list order, and the first path ID match in
            // any region wins.
            foreach (SelraRix.GARNEMEX_Region_Info item in MapRegionList)
            {
                foreach (SelraRix.GARNEMEX_Path_Info pathInfoItem in item.PathInfoList ?? new List<GARNEMEX_Path_Info>())
                {
                    SelraRix.GARNEMEX_Path_Info pathInfo = pathInfoItem;
                    if (pathInfo.szBase.szID.Equals(pathID))
                    {
                        string pathName = pathInfo.szBase.szPathName;
                        // Width is in thousandths, so 12500 becomes 12.5, as in the region
                        // conversion above.
                        pathApp = new MapPathAPP(pathName, Guid.NewGuid().ToString(), (LimitType)pathInfo.szBase.iActionType, pathInfo.szBase.bEnable == 0 ? false : true, pathInfo.szBase.iWidth / 1000.0, pathInfo.szBase.iBufferTime);
                        // This is the same 0.0036 factor as the region conversion, but here the
                        // result is not rounded to three decimals.
                        pathApp.MaxSpeed = pathInfo.szBase.iMaxSpeed * 3.6 / 1000;
                        pathApp.MinSpeed = pathInfo.szBase.iMinSpeed * 3.6 / 1000;

                        List<SPMapEvent.MAPPoint> pathPointList = new List<SPMapEvent.MAPPoint>();
                        foreach (var coord in pathInfo.CoordPointList)
                        {
                            pathPointList.Add(new SPMapEvent.MAPPoint((Convert.ToDecimal(coord.iLongitude) / (decimal)1e7), Convert.ToDecimal(coord.iLatitude) / 10000000));
                        }
                        pathApp.SetPath(pathPointList);

                        // The returned path never carries the stored ID; it gets a new GUID string
                        // here as well as in the constructor. No controls are bound, so the
                        // IsSelect refresh has no effect.
                        pathApp.ID = Guid.NewGuid().ToString();
                        return true;
                    }
                }
            }
            pathApp = null;
            return false;
        }

        /// <summary>
        /// 修改图形域的信息
        /// </summary>
        /// <param name="regionInfo">图形域信息</param>
        public void Set(SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            // A region with no match is not added. A matched region is removed and appended, which
            // moves it to the end of the list.
            int regionInfoIndex = 0;
            if (this.Get(regionInfo.stBase, out regionInfoIndex))
            {
                this.MapRegionList.RemoveAt(regionInfoIndex);
                this.MapRegionList.Add(regionInfo);
            }
        }

        /// <summary>
        /// 删除图形域
        /// </summary>
        /// <param name="baseRegion">图形域基本信息</param>
        public void Del(SelraRix.GARNEMEX_Region_Base baseRegion)
        {
            // Only the first record that matches stBase.Compare is removed.
            int regionInfoIndex = 0;
            if (this.Get(baseRegion, out regionInfoIndex))
            {
                this.MapRegionList.RemoveAt(regionInfoIndex);
            }
        }

        /// <summary>
        /// 删除图形域
        /// </summary>
        /// <param name="regionInfo">图形域信息</param>
        public void Del(SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            int regionInfoIndex = 0;
            if (this.Get(regionInfo.stBase, out regionInfoIndex))
            {
                this.MapRegionList.RemoveAt(regionInfoIndex);
            }
        }

        /// <summary>
        /// 排序路线列表
        /// </summary>
        public void Sort()
        {
            // Regions are ordered by name and each region's paths by path name, using
            // culture-sensitive string comparison; a region without a path list is skipped.
            this.MapRegionList.Sort(new Comparison<GARNEMEX_Region_Info>(this._CompareMapRegion));
            for (int i = 0; i < this.MapRegionList.Count; i++)
            {
                if (this.MapRegionList[i].PathInfoList != null)
                    this.MapRegionList[i].PathInfoList.Sort(new Comparison<GARNEMEX_Path_Info>(this._ComparePathInfo));
            }
        }

        /// <summary>
        /// MAP_REGION比较方法
        /// </summary>
        /// <param name="a">输入比较项A</param>
        /// <param name="b">输入比较项B</param>
        /// <returns></returns>
        private int _CompareMapRegion(GARNEMEX_Region_Info a, GARNEMEX_Region_Info b)
        {
            // string.Compare is culture-sensitive and sorts a null name before any string.
            // List.Sort is not stable, so regions with equal names may swap places.
            return string.Compare(a.stBase.szName, b.stBase.szName);
        }

        /// <summary>
        /// PATH比较方法
        /// </summary>
        /// <param name="a">输入比较项A</param>
        /// <param name="b">输入比较项B</param>
        /// <returns></returns>
        private int _ComparePathInfo(SelraRix.GARNEMEX_Path_Info a, SelraRix.GARNEMEX_Path_Info b)
        {
            // Same rule as for regions: culture-sensitive comparison, and null path names sort
            // first.
            return string.Compare(a.szBase.szPathName, b.szBase.szPathName);
        }

        public void Clear()
        {
            this.MapRegionList.Clear();
        }
    }
}
