/*
 * Keeps an in-memory list of SDK region structs and converts entries into app-level region and
 * path objects. Lookups are linear and match on stBase.Compare, returning the first hit. Add
 * inserts new regions and sends existing ones through Set. Set removes the match and appends the
 * given entry, so a replaced region moves to the end of the list; Sort restores a name order.
 */
using System;
using System.Collections.Generic;
using SelraRix;

using SPMapFacade.SPMap;
using SPMapFacade.SPMap.SPMapEvent;

namespace SPMapFacade
{
    public class MapRegionManageCMD
    {
        /// <summary>
        /// Returns the live list itself, so changes made through it bypass Add and Set.
        /// </summary>
        public List<SelraRix.GARNEMEX_Region_Info> MapRegionList
        {
            get { return _mapRegionList; }
        }
        private List<SelraRix.GARNEMEX_Region_Info> _mapRegionList = new List<SelraRix.GARNEMEX_Region_Info>();

        /// <summary>
        /// 本地缓存里面增加一个区域
        /// 如果有同ID的区域，则覆盖旧的
        /// </summary>
        /// <param name="regionInfo"></param>
        public void Add(SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            int index;
            // On a match, Set stores the new struct and moves it to the end; otherwise it is
            // appended.
            if (Get(regionInfo.stBase, out index))
            {
                Set(regionInfo);
                return;
            }

            MapRegionList.Add(regionInfo);
        }

        public void Add(SelraRix.GARNEMEX_Region_Base baseRegion)
        {
            int index;
            // On a match, the cached entry is kept unchanged and only moved to the end by Set; the
            // passed base record is not stored.
            if (Get(baseRegion, out index))
            {
                Set(MapRegionList[index]);
                return;
            }
            SelraRix.GARNEMEX_Region_Info regionInfo = new GARNEMEX_Region_Info();
            // A region added from base info alone has a null path list, which the path-iterating
            // methods below treat as empty.
            regionInfo.SetInstance(baseRegion, null);
            MapRegionList.Add(regionInfo);
        }

        /// <summary>
        /// On a miss, it outputs a new empty struct rather than null and returns false.
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Region_Base baseRegion, out SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            int index;
            if (Get(baseRegion, out index))
            {
                regionInfo = MapRegionList[index];
                return true;
            }
            regionInfo = new GARNEMEX_Region_Info();
            return false;
        }

        /// <summary>
        /// Rebuilds a MapRegionAPP from the cached struct, with its base fields and every path. On
        /// a miss, the output is null.
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Region_Base baseRegion, out MapRegionAPP mapRegionApp)
        {
            int index;
            if (Get(baseRegion, out index))
            {
                string id = MapRegionList[index].stBase.szID;
                string name = MapRegionList[index].stBase.szName;
                SelraRix.BVMapRegionType regionType = (SelraRix.BVMapRegionType)MapRegionList[index].stBase.iRegionType;
                int version = MapRegionList[index].stBase.iVersion;

                mapRegionApp = new MapRegionAPP(name, id, regionType, version);

                foreach (var pathInfo in MapRegionList[index].PathInfoList ?? new List<GARNEMEX_Path_Info>())
                {
                    string szID = pathInfo.szBase.szID;
                    string szPathName = pathInfo.szBase.szPathName;
                    // Width is divided by 1000, e.g. 2500 becomes 2.5. Speeds are multiplied by
                    // 3.6 and divided by 1000, e.g. 10000 becomes 36.
                    double iWidth = (double)pathInfo.szBase.iWidth / 1000;
                    bool bEnable = pathInfo.szBase.bEnable != 0 ? true : false;
                    var iActionType = (SPMapFacade.LimitType)pathInfo.szBase.iActionType;
                    double iMaxSpeed = (double)pathInfo.szBase.iMaxSpeed * 3.6 / 1000;
                    double iMinSpeed = (double)pathInfo.szBase.iMinSpeed * 3.6 / 1000;
                    int iBufferTime = pathInfo.szBase.iBufferTime;
                    List<SPMapFacade.SPMap.SPMapEvent.MAPPoint> pointList = new List<SPMapFacade.SPMap.SPMapEvent.MAPPoint>();
                    foreach (var point in pathInfo.CoordPointList)
                    {
                        // Coordinates are divided by 10000000 as decimal, e.g. 1165000000 becomes
                        // 116.5.
                        decimal lng = (decimal)point.iLongitude / 10000000;
                        decimal lat = (decimal)point.iLatitude / 10000000;
                        SPMapFacade.SPMap.SPMapEvent.MAPPoint p =
                            new SPMapFacade.SPMap.SPMapEvent.MAPPoint(lng, lat);
                        pointList.Add(p);
                    }

                    // AddPath takes no speed or path-type arguments, so those are set afterwards
                    // on the path found by its ID.
                    mapRegionApp.MapPathAppManage.AddPath(szPathName, szID, bEnable, iWidth, pointList, iBufferTime);
                    MapPathAPP path = mapRegionApp.MapPathAppManage.GetPath(szID);
                    if (path != null)
                    {
                        // Speeds are rounded to three decimals, e.g. 36.00036 becomes 36.
                        path.MaxSpeed = System.Math.Round(iMaxSpeed,3);
                        path.MinSpeed = System.Math.Round(iMinSpeed,3);
                        path.PathType = iActionType;
                    }
                }

                return true;
            }

            mapRegionApp = null;
            return false;
        }

        /// <summary>
        /// Linear search in list order; it gives the first match's index, or -1 and false.
        /// </summary>
        public bool Get(SelraRix.GARNEMEX_Region_Base baseRegion, out int regionInfoIndex)
        {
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
        /// Searches every region in list order and takes the first path with an equal ID. Unlike
        /// the region-level conversion, speeds here are not rounded.
        /// </summary>
        public bool Get(string pathID, out MapPathAPP pathApp)
        {
            foreach (var regionInfo in MapRegionList)
            {
                foreach (var pathInfo in regionInfo.PathInfoList ?? new List<GARNEMEX_Path_Info>())
                {
                    if (pathInfo.szBase.szID.Equals(pathID))
                    {
                        // Width is stored in thousandths, e.g. 2500 becomes 2.5, as in the
                        // region-level conversion.
                        pathApp = new MapPathAPP(pathInfo.szBase.szPathName, Guid.NewGuid().ToString(), (LimitType)pathInfo.szBase.iActionType, (pathInfo.szBase.bEnable != 0 ? true : false), (double)pathInfo.szBase.iWidth / 1000, pathInfo.szBase.iBufferTime);
                        pathApp.MaxSpeed = (double)(pathInfo.szBase.iMaxSpeed * 3.6) / 1000;
                        pathApp.MinSpeed = (double)(pathInfo.szBase.iMinSpeed * 3.6) / 1000;
                        List<MAPPoint> pointList = new List<MAPPoint>();
                        foreach (var point in pathInfo.CoordPointList)
                        {
                            pointList.Add(new MAPPoint((decimal)point.iLongitude / 10000000, (decimal)point.iLatitude / 10000000));
                        }

                        pathApp.SetPath(pointList);
                        //路线ID来源都是同一个,导致会覆盖掉,这里强行修改一下（因为这是以前的项目写的，全都改动太大了）
                        pathApp.ID = Guid.NewGuid().ToString();
                        return true;
                    }
                }
            }


            pathApp = null;
            return false;
        }
        /// <summary>
        /// Does nothing when no cached region matches.
        /// </summary>
        public void Set(SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            int index;
            if (Get(regionInfo.stBase, out index))
            {
                MapRegionList.RemoveAt(index);
                MapRegionList.Add(regionInfo);
            }
        }

        /// <summary>
        /// Removes only the first match; a miss is a no-op.
        /// </summary>
        public void Del(SelraRix.GARNEMEX_Region_Base baseRegion)
        {
            int index;
            if (Get(baseRegion, out index))
            {
                MapRegionList.RemoveAt(index);
            }
        }

        /// <summary>
        /// Same as the base overload, keyed by the struct's stBase.
        /// </summary>
        public void Del(SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            int index;
            if (Get(regionInfo.stBase, out index))
            {
                MapRegionList.RemoveAt(index);
            }
        }
        public void Sort()
        {
            // Regions sort by name, then each region's paths by path name; a region with a null
            // path list is skipped.
            MapRegionList.Sort(_CompareMapRegion);
            for (int i = 0; i < MapRegionList.Count; i++)
            {
                if (MapRegionList[i].PathInfoList != null)
                    MapRegionList[i].PathInfoList.Sort(_ComparePathInfo);
            }
        }
        /// <summary>
        /// String.Compare is culture-sensitive, and a null name sorts before any other.
        /// </summary>
        private int _CompareMapRegion(GARNEMEX_Region_Info a, GARNEMEX_Region_Info b)
        {
            return String.Compare(a.stBase.szName, b.stBase.szName);
        }
        private int _ComparePathInfo(GARNEMEX_Path_Info a, GARNEMEX_Path_Info b)
        {
            return String.Compare(a.szBase.szPathName, b.szBase.szPathName);
        }
        public void Clear()
        {
            MapRegionList.Clear();
        }
    }
}
