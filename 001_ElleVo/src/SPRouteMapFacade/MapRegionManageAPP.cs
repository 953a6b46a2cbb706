/*
 * Keeps a list of MapRegionAPP objects keyed by region ID. Adding replaces a region with the same
 * ID in place, or appends a new one. Paths are looked up by ID across all regions, in list order.
 * One set of WinForms controls can be bound to every region's path manager at once, but regions
 * added after binding stay unbound until it is called again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SelraRix;

namespace SPRouteMapFacade
{
    /// <summary>
    /// 图路线类型定义
    /// </summary>
    public class MapRegionManageAPP
    {
        #region 增加、更新删除
        /// <summary>
        /// 查找图形域
        /// </summary>
        /// <param name="regionID">图形域ID</param>
        /// <param name="outRegion">输出图形域</param>
        /// <returns>查找成功返回true,否则返回false</returns>
        public bool GetMapRegion(string regionID, out MapRegionAPP outRegion)
        {
            // Delegates to the index overload, so both overloads share the same first-match rule.
            int regionIndex = -1;
            if (GetMapRegion(regionID, out regionIndex) == true)
            {
                outRegion= _regionList[regionIndex];
                return true;
            }
            else
            {
                outRegion = null;
                return false;
            }

        }

        public bool GetMapRegion(string regionID, out int outRegionIndex)
        {
            for (int i = 0; i < _regionList.Count; i++)
            {
                // ID.Equals is called on the stored region, so a region with a null ID throws; a
                // null regionID simply matches nothing.
                if (_regionList[i].ID.Equals(regionID) == true)
                {
                    outRegionIndex = i;
                    return true;
                }
            }
            outRegionIndex = -1;
            return false;
        }

        /// <summary>
        /// 根据路线的ID获取指定路线的信息
        /// </summary>
        /// <param name="linePathID">路模型ID</param>
        /// <returns>指定路线的信息</returns>
        public MapPathAPP GetMapLinePath(string linePathID)
        {
            // The first region in list order that has a path with this ID wins; IDs repeated in
            // later regions are never reached.
            foreach (MapRegionAPP region in _regionList)
            {
                MapPathAPP path = region.MapPathAppManage.GetPath(linePathID);
                if (path != null)
                {
                    return path;
                }
            }

            return null;
        }

        public bool GetMapLinePath(string linePathID, out MapPathAPP linePath)
        {
            linePath = this.GetMapLinePath(linePathID);
            if (linePath == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 增加地图模型
        /// </summary>
        /// <param name="region">地图模型相关</param>
        public void AddMapRegion(MapRegionAPP region)
        {
            // Replacing keeps the old list position, so the region order does not change.
            int index = 0;
            if (GetMapRegion(region.ID, out index) == true)
            {
                _regionList[index] = region;
            }
            else
            {
                _regionList.Add(region);
            }
        }
        #endregion

        #region 更新


        #region 显示
        /// <summary>
        /// 绑定地图路线表格
        /// </summary>
        public void SetMapRegionPathLinkageControl(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage, NumericUpDown maxVel, NumericUpDown minVel, DigitTextBox tbxBufferTime)
        {
            // Only regions already in the list are bound; their path managers pass the controls on
            // to each existing path.
            for (int i = 0; i < _regionList.Count; i++)
            {
                _regionList[i].MapPathAppManage.SetLinkageControl(listViewPathListLinkage, checkBoxEnablbeLinkage, pathNameLinkage, pathWeithLinkage, pathTypeLinkage, maxVel, minVel, tbxBufferTime);
            }
        }
        #endregion 显示

        #endregion

        private List<MapRegionAPP> _regionList = new List<MapRegionAPP>();

    }
}
