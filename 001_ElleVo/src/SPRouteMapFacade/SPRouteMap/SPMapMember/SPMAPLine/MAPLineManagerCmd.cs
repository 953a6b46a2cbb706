/*
 * Keeps a managed list of map lines alongside the native SDK and map handles. Adding only
 * registers a line in the list, keyed by its ID; deleting and clearing call the SDK first and
 * change the list only when the SDK reports success, so a failed call leaves the list as it was.
 */
using SelraRix;
using SPDebugFacade;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine
{
    /// <summary>
    /// 地图线管理器
    /// </summary>
    public class MAPLineManagerCmd
    {
        private IntPtr _hMapSDK = IntPtr.Zero;
        private IntPtr _hMap = IntPtr.Zero;
        /// <summary>
        /// 地图线管理
        /// </summary>
        /// <param name="handleMapSDK">地图SDK句柄</param>
        /// <param name="handleMap">地图句柄</param>
        public MAPLineManagerCmd(IntPtr handleMapSDK, IntPtr handleMap)
        {
            _hMapSDK = handleMapSDK;
            _hMap = handleMap;
            MapLineList = new List<MAPFoldLine>();
        }

        /// <summary>
        /// 地图线添加
        /// </summary>
        /// <param name="line">地图线</param>
        public bool AddMapLine(MAPFoldLine line)
        {
            if(line == null)
            {
                return false;
            }

            // Contains uses MAPFoldLine.Equals, which compares line IDs rather than references.
            if(MapLineList.Contains(line))
            {
                return false;
            }
         
            // A line is stored only when no listed line has the same ID, so IDs stay unique in the
            // list.
            if(GetMapLine(line.Info.ID) == null)
            {
                MapLineList.Add(line);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 地图折现列表
        /// </summary>
        public List<MAPFoldLine> MapLineList
        {
            set;
            get;
        }


        /// <summary>
        /// 通过线ID获地图线对象
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public MAPFoldLine GetMapLine(string lineID)
        {
            // A linear scan that returns the first line whose ID equals lineID, or null when none
            // matches.
            foreach(var line in MapLineList)
            {
                if(line.Info.ID.Equals(lineID))
                {
                    return line;
                }
            }
            return null;
        }


        /// <summary>
        /// 删除线
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public bool DeleteMapLine(string lineID)
        {
            MAPFoldLine item = GetMapLine(lineID);
            if (item != null)
            {
                // The native line is removed through the SDK handle stored at construction.
                int ret = BVMapAdapter.ManagedLayer_BVMapDeleteLine(_hMapSDK, item.Handle);
                if(BVSDKAdapter.SUCCEEDED(ret))
                {
                    MapLineList.Remove(item);
                    return true;
                }
                else
                {
                    DebugHelper.Printf("删除地图线失败, 错误码: " + ret.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// 清除所有线
        /// </summary>
        /// <returns></returns>
        public bool ClearMapLine()
        {
            // Removes every line on the map held in _hMap; the list is emptied only after the SDK
            // succeeds.
            int ret = BVMapAdapter.ManagedLayer_BVMapClearAllLines(_hMapSDK, _hMap);
            if(BVSDKAdapter.SUCCEEDED(ret))
            {
                MapLineList.Clear();
                return true;
            }
            return false;
        }
    }
}
