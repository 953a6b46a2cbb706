/*
 * Keeps the regions in a list keyed by region ID. Lookups return either the region or its index,
 * and adding a region with a known ID replaces that region in place. Route lookups search each
 * region's route manager in list order. Binding the route controls applies only to the regions
 * held at the time of the call.
 */
using System;
using System.Collections.Generic;
using static SelraRix.BVMapAdapter;
using System.Windows.Forms;
using SelraRix;
namespace SPMapFacade
{
    /// <summary>
    /// 区域管理类
    /// </summary>
    public class MapRegionManageAPP
    {
        /// <summary>
        /// 管理区域的列表
        /// </summary>
        private List<MapRegionAPP> _regionList = new List<MapRegionAPP>();
        /// <summary>
        /// 获取判断区域是否在管理列表中（函数）
        /// </summary>
        /// <param name="regionID">区域ID</param>
        /// <param name="outRegion">要修改区域出参</param>
        /// <returns>true存在 false不存在</returns>
        public bool GetMapRegion(string regionID, out MapRegionAPP outRegion)
        {
            // The work is done by the index overload. On a miss, outRegion is null and the method
            // returns false.
            int outRegionIndex = -1;
            if (GetMapRegion(regionID, out outRegionIndex))
            {
                outRegion = _regionList[outRegionIndex];
                return true;
            }
            else
            {
                outRegion = null;
                return false;
            }
        }
        /// <summary>
        /// 获取判断区域是否在管理列表中（函数）
        /// </summary>
        /// <param name="regionID">区域ID</param>
        /// <param name="outRegionIndex">要修改的区域的索引出参</param>
        /// <returns>true存在 false不存在</returns>
        public bool GetMapRegion(string regionID, out int outRegionIndex)
        {
            for (int i = 0; i < _regionList.Count; i++)
            {
                // The scan returns the first equal ID. A region whose ID is null throws
                // NullReferenceException here, and a null regionID never matches.
                if (_regionList[i].ID.Equals(regionID))
                {
                    outRegionIndex = i;
                    return true;
                }
            }
            outRegionIndex = -1;
            return false;
        }
        /// <summary>
        /// 获取指定的道路ID的路径类
        /// </summary>
        /// <param name="linePathID">道路ID</param>
        /// <returns>道路ID的路径类</returns>
        public MapPathAPP GetMapLinePath(string linePathID)
        {
            // Regions are searched in list order, so if two regions hold the same route ID, the
            // one added first wins.
            foreach (MapRegionAPP mr in _regionList)
            {
                MapPathAPP path = mr.MapPathAppManage.GetPath(linePathID);
                if (path != null)
                {
                    return path;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据指定的道路ID判断路径类存在不存在
        /// </summary>
        /// <param name="linePathID">道路ID</param>
        /// <param name="linePath">输出道路ID的路径类</param>
        /// <returns>true存在 false不存在</returns>
        public bool GetMapLinePath(string linePathID, out MapPathAPP linePath)
        {
            // This is a bool form of the lookup above. linePath is null exactly when false is
            // returned.
            linePath = GetMapLinePath(linePathID);
            if (linePath == null)
                return false;
            return true;
        }
        /// <summary>
        /// 添加区域（函数）
        /// </summary>
        /// <param name="region">要添加的区域</param>
        public void AddMapRegion(MapRegionAPP region)
        {
            int outRegionIndex = -1;   //区域索引
            // A known ID keeps its list position and drops the old instance. A null region throws
            // NullReferenceException on region.ID.
            if (GetMapRegion(region.ID,  out outRegionIndex))
            {
                _regionList[outRegionIndex] = region;
            }
            else
            {
                _regionList.Add(region);
            }
        }

        /// <summary>
        /// 设置区域列表界面控制器--联动
        /// </summary>
        /// <param name="listViewPathListLinkage">界面控制器-(规线的规线列表)</param>
        /// <param name="checkBoxEnablbeLinkage">界面控制器-(规线的启用勾选框)</param>
        /// <param name="pathNameLinkage">界面控制器-(规线的链条名称)</param>
        /// <param name="pathWeithLinkage">界面控制器-(规线的链条宽度)</param>
        /// <param name="pathTypeLinkage">界面控制器-(规线的动作类型下拉框)</param>
        /// <param name="maxVel">界面控制器-(一政道路最大速度)</param>
        /// <param name="minVel">界面控制器-(一政道路最小速度)</param>
        /// <param name="tbxBufferTime">界面控制器-(抓拍缓冲)</param>
        public void SetMapRegionPathLinkageControl(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage,
                                                   NumericUpDown maxVel, NumericUpDown minVel, SelraRix.DigitTextBox tbxBufferTime)
        {
            // Only regions already in the list are bound. Regions added later need another call.
            for (int i = 0; i < _regionList.Count; i++)
            {
                _regionList[i].MapPathAppManage.SetLinkageControl(listViewPathListLinkage, checkBoxEnablbeLinkage, pathNameLinkage, pathWeithLinkage, pathTypeLinkage, maxVel, minVel, tbxBufferTime);
            }
        }
    }
}
