/*
 * Describes one region by name, ID, type and version, and owns a MapPathManageAPP for its paths,
 * created without controls. Copy builds an independent region with new path objects, rebuilt from
 * the GPS points and the path settings. Renaming updates IsModifyRegionType, while IsModify is a
 * plain flag that this class never sets.
 */
using System;
using System.Collections.Generic;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPMapEvent = SPRouteMapFacade.SPRouteMap.SPMapEvent;

namespace SPRouteMapFacade
{
    public class MapRegionAPP
    {
        /// <summary>
        /// The public field and the MapPathAppManage property refer to the same manager; assigning
        /// either one replaces it for both.
        /// </summary>
        public MapPathManageAPP _mapPathAppManage = null;

        #region 创建销毁
        public MapRegionAPP(string name, string id, SelraRix.BVMapRegionType regionType, int version)
        {
            Name = name;
            ID = id;
            RegionType = regionType;
            Version = version;
            _mapPathAppManage = new MapPathManageAPP();
        }
        #endregion

        #region 属性
        public bool IsModify
        {
            get;
            set;
        }

        private string _name;
        /// <summary>
        /// 图形域名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // The flag reflects only the last assignment: setting "A" and then "A" again
                // leaves it false. The constructor's assignment sets it true for any non-null
                // name, because _name starts null.
                if (_name != value)
                {
                    this.IsModifyRegionType = true;
                    _name = value; 
                }
                else
                {
                    this.IsModifyRegionType = false;
                }
            }
        }

        public bool IsModifyRegionType
        {
            get;
            set;
        }

        private string _id;
        /// <summary>
        /// 图形域ID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 图形域路径管理器
        /// </summary>
        public MapPathManageAPP MapPathAppManage
        {
            get { return _mapPathAppManage; }
            set { _mapPathAppManage = value; }
        }
        /// <summary>
        /// 版本
        /// </summary>
        private int _version;
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private SelraRix.BVMapRegionType _regionType;
        /// <summary>
        /// 图形域类型
        /// </summary>
        public SelraRix.BVMapRegionType RegionType
        {
            get { return _regionType; }
            set { _regionType = value; }
        }
        #endregion

        /// <summary>
        /// 复制图形域自己自身
        /// </summary>
        /// <returns>返回位置自己一模一样的图形域</returns>
        public MapRegionAPP Copy()
        {
            // The copy gets a new manager with no bound controls. If two source paths share an ID,
            // AddPath rejects the second one, and GetPath returns the first copy, whose speeds and
            // type are then overwritten by the second source path's values.
            MapRegionAPP region = new MapRegionAPP(this.Name, this.ID, this.RegionType, this.Version);

            foreach (var path in this.MapPathAppManage.PathList)
            {
                List<SPMapEvent.MAPPoint> mapPathList = new List<SPMapEvent.MAPPoint>();
                foreach (var pathItem in path.PointList)
                {
                    // Only GPS positions are copied; map points restart at 0,0. Speeds and alarm
                    // type are copied with the path below.
                    SPMapEvent.MAPPoint item = new SPMapEvent.MAPPoint(pathItem.GpsPoint.Lng, pathItem.GpsPoint.Lat);
                    mapPathList.Add(item);
                }

                region.MapPathAppManage.AddPath(path.Name, path.ID, path.IsEnable, path.PathWidth,mapPathList, path.BufferTime);
                // This lookup cannot return null, because AddPath either created the path or one
                // with this ID already exists.
                MapPathAPP copyPath = region.MapPathAppManage.GetPath(path.ID);
                copyPath.MaxSpeed = path.MaxSpeed;
                copyPath.MinSpeed = path.MinSpeed;
                copyPath.PathType = path.PathType;
            }

            return region;
        }
    }
}
