using System;
using System.Collections.Generic;
using SelraRix;
using SPMapFacade.SPMap.SPMapEvent;
namespace SPMapFacade
{
    /// <summary>
    /// 区域数据类
    /// </summary>
    public class MapRegionAPP
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">区域名称</param>
        /// <param name="id">区域ID</param>
        /// <param name="regionType">区域类型</param>
        /// <param name="version">版本号</param>
        public MapRegionAPP(string name, string id, BVMapRegionType regionType, int version)
        {
            // Setting Name through the property marks the region type as modified for any new
            // non-null name.
            Name = name;
            ID = id;
            RegionType = regionType;
            Version = version;
        }
        private string _name;
        /// <summary>
        /// 获取或设置区域名称（属性）
        /// </summary> 
        public string Name
        {
            get { return _name; }
            set 
            {
                // The flag shows only whether the last assignment changed the name; assigning the
                // same name again clears an earlier true.
                if (_name != value) 
                {
                    IsModifyRegionType = true;
                    _name = value;
                }
                else
                {
                    IsModifyRegionType = false;
                }
            }
        }
        /// <summary>
        /// 获取或设置区域id（属性）
        /// </summary>    
        private string _id;
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Each region gets its own path manager with no bound controls; bind them through
        /// MapRegionManageAPP.SetMapRegionPathLinkageControl.
        /// </summary>
        private MapPathManageAPP _mapPathAppManage = new MapPathManageAPP();
        /// <summary>
        /// 获取或设置路径管理类（属性）
        /// </summary> 
        public MapPathManageAPP MapPathAppManage
        {
            get { return _mapPathAppManage; }
            set { _mapPathAppManage = value; }
        }
        private int _version;
        /// <summary>
        /// 获取或设置区域版本（属性）
        /// </summary> 
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private BVMapRegionType _regionType;
        /// <summary>
        /// 获取或设置区域类型（属性）
        /// </summary>   
        public BVMapRegionType RegionType
        {
            get { return _regionType; }
            set { _regionType = value; }
        }


        public bool IsModify { get; set; }
        public bool IsModifyRegionType { get; set; }

        /// <summary>
        /// 复制自己（函数）
        /// </summary>
        /// <returns>复制结果</returns>
        public MapRegionAPP Copy()
        {
            // The copy keeps points, name, ID, enable flag, width, buffer time, action type and
            // speeds, but not IsModify flags or bound controls; each copied point has a zero second
            // point.
            MapRegionAPP copy = new MapRegionAPP(Name, ID, RegionType, Version);
            foreach (MapPathAPP path in MapPathAppManage.PathList)
            {
                List<MAPPoint> ptList = new List<MAPPoint>();
                foreach (PointMapping pt in path.PointList)
                {
                    MAPPoint pt2 = new MAPPoint(pt.GpsPoint.Lng, pt.GpsPoint.Lat);
                    ptList.Add(pt2);
                }
                copy.MapPathAppManage.AddPath(path.Name, path.ID, path.IsEnable, path.PathWidth, ptList, path.BufferTime);
                MapPathAPP copyPath = copy.MapPathAppManage.GetPath(path.ID);
                copyPath.MaxSpeed = path.MaxSpeed;
                copyPath.MinSpeed = path.MinSpeed;
                copyPath.PathType = path.PathType;
            }
            return copy;
        }
    }
}
