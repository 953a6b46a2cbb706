/*
 * Keeps a local registry of fold-line objects for one map, using the SDK handle and the map handle
 * given at construction. Adding only records a line whose ID is not yet listed, with no SDK call.
 * Deleting one line or clearing all lines first calls the SDK, and the local list changes only
 * when that call succeeds. A failed single delete is logged with its error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SPMapFacade.SPMap.SPMapEvent;
using SelraRix;
using static SelraRix.BVMapAdapter;

namespace SPMapFacade.SPMap.SPMapMember.SPMAPLine
{
    /// <summary>
    /// 地图线管理类
    /// </summary>
    public class MAPLineManagerCmd
    {
        public MAPLineManagerCmd(IntPtr handleMapSDK, IntPtr handleMap)
        {
            _hMapSDK = handleMapSDK;
            _hMap = handleMap;
            MapLineList = new List<MAPFoldLine>();
        }
        /// <summary>
        /// 添加地图线对象
        /// </summary>
        /// <param name="line">线对象</param>
        /// <returns>true添加成功 false添加失败</returns>
        public  bool AddMapLine(MAPFoldLine line)
        {
            // A null line, an instance already in the list, or a line whose Info.ID is already
            // present is rejected with false.
            if (line == null)
            {
                return false;
            }
            if (MapLineList.Contains(line))
            {
                return false;
            }
            if (GetMapLine(line.Info.ID) == null)
            {
                MapLineList.Add(line);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The setter allows the whole list to be replaced, and the other methods use whatever list
        /// is current.
        /// </summary>
        public List<MAPFoldLine> MapLineList { get; set; }
        /// <summary>
        /// 根据线的ID获取线对象
        /// </summary>
        /// <param name="lineID">要获取线对象ID</param>
        /// <returns>线对象</returns>
        public MAPFoldLine GetMapLine(string lineID)
        {
            foreach (MAPFoldLine l in MapLineList)
            {
                // The first line with an equal ID is returned.
                if (l.Info.ID.Equals(lineID))
                {
                    return l;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据线的ID删除线对象
        /// </summary>
        /// <param name="lineID">要删除线对象ID</param>
        /// <returns>true成功 false失败</returns>
        public bool DeleteMapLine(string lineID)
        {
            MAPFoldLine line = GetMapLine(lineID);
            if (line != null)
            {
                // If the SDK call fails, the line stays in the list and the error code is logged.
                int iRet = ManagedLayer_BVMapDeleteLine(_hMapSDK, line.Handle);
                if (BVSDKAdapter.SUCCEEDED(iRet))
                {
                    MapLineList.Remove(line);
                    return true;
                }              
                SPDebugFacade.DebugHelper.Printf("删除地图线失败, 错误码: " + iRet);
            }
            return false;
        }
        /// <summary>
        /// 清空地图上的线对象
        /// </summary>
        /// <returns>true清空成功false清空失败</returns>
        public bool ClearMapLine()
        {
            // Clearing uses both handles. On failure, the local list is left intact.
            if (BVSDKAdapter.SUCCEEDED(ManagedLayer_BVMapClearAllLines(_hMapSDK, _hMap)))
            {
                MapLineList.Clear();
                return true;
            }
            return false;
        }


        /// <summary>
        /// The handles are stored as given and are never released by this class.
        /// </summary>
        private IntPtr _hMapSDK;
        private IntPtr _hMap;
    }
}
