/*
 * Keeps an ordered list of transparent serial-port channels and looks them up by ID, by native
 * handle or by index. The public members only read the list; Add and Remove are protected, so only
 * derived classes change it. Add does not check for duplicates, and both Get by ID and Remove act
 * on the first matching entry.
 */
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu透明串口通道管理
    ///</summary>
    public class GARNEMEXTspManage : IBVCUTspManage
    {
        ///<summary>
        ///IBVCUTsp数量
        ///</summary>
        public int Count
        {
            get { return _gpsList.Count; }
        }

        ///<summary>
        ///获取IBVCUTsp
        ///</summary>
        public bool Get(int gpsID, out IBVCUTsp gps)
        {
            // This is a linear scan where the first entry with a matching ID wins; when nothing
            // matches, the out value is null.
            for (int i = 0; i < _gpsList.Count; i++)
            {
                if (_gpsList[i].ID == gpsID)
                {
                    gps = _gpsList[i];
                    return true;
                }
            }
            gps = null;
            return false;
        }

        ///<summary>
        ///根据IBVCUTsp句柄获取IBVCUTsp
        ///</summary>
        public bool Get(IntPtr gpsHandle, out IBVCUTsp garnemexGps)
        {
            garnemexGps = null;
            for (int i = 0; i < _gpsList.Count; i++)
            {
                // IntPtr.Equals compares handle values. A query for IntPtr.Zero therefore matches
                // the first channel whose handle is still zero.
                if (_gpsList[i].Handle.Equals(gpsHandle))
                {
                    garnemexGps = _gpsList[i];
                    return true;
                }
            }
            return false;
        }

        ///<summary>
        ///判断是否包含IBVCUTsp
        ///</summary>
        public bool Contains(IBVCUTsp instance)
        {
            // Membership uses the list's default equality for the interface instance.
            return _gpsList.Contains(instance);
        }

        ///<summary>
        ///判断是否包含IBVCUTsp
        ///</summary>
        public bool Contains(int gpsID)
        {
            for (int i = 0; i < _gpsList.Count; i++)
            {
                if (_gpsList[i].ID == gpsID)
                {
                    return true;
                }
            }
            return false;
        }

        ///<summary>
        ///按索引获取IBVCUTsp
        ///</summary>
        public IBVCUTsp GetAt(int index)
        {
            // An out-of-range index returns null instead of throwing. For example, with 3 entries,
            // an index of 3 or -1 gives null.
            if (index < 0 || index >= Count)
            {
                return null;
            }
            return _gpsList[index];
        }

        ///<summary>
        ///添加IBVCUTsp
        ///<param name="instance">IBVCUTsp</param>
        ///</summary>
        protected void Add(IBVCUTsp instance)
        {
            // Duplicates are not checked. If a second channel has the same ID, the earlier one is
            // the one returned by Get and removed by Remove.
            _gpsList.Add(instance);
        }
        ///<summary>
        ///移除IBVCUTsp
        ///<param name="gpsID">IBVCUTsp标识</param>
        ///</summary>
        protected bool Remove(int gpsID)
        {
            for (int i = 0; i < _gpsList.Count; i++)
            {
                if (gpsID == _gpsList[i].ID)
                {
                    // Only the first match is removed; any later entry with the same ID remains.
                    _gpsList.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Despite its name, this list holds IBVCUTsp channels.
        /// </summary>
        private IList<IBVCUTsp> _gpsList = new List<IBVCUTsp>();
    }
}
