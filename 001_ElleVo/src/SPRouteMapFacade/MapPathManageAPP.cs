/*
 * Keeps the paths of one region in a list and finds them by ID, where the first match wins. It
 * holds one set of WinForms controls and gives the same references to each path it owns, both when
 * controls are bound and when a path is added later, so all paths write into the same controls.
 * Adding or deleting a path rebuilds the bound list view in PahtLinkage, and each row's Tag holds
 * the path ID. The SetPath overloads and the speed setters find a path by ID and assign one
 * property; they return silently when the ID is null or unknown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPMapEvent = SPRouteMapFacade.SPRouteMap.SPMapEvent;
using static SelraRix.BVMapAdapter;
using SelraRix;

namespace SPRouteMapFacade
{
    public class MapPathManageAPP
    {
        private ListView _listViewPathListLinkage;
        private CheckBox _checkBoxEnablbeLinkage;
        private TextBox _pathNameLinkage;
        private TextBox _pathWeithLinkage;
        private ComboBox _pathTypeLinkage;
        private NumericUpDown _maxVel;
        private NumericUpDown _minVel;
        private DigitTextBox _tbxBufferTime;

        private List<MapPathAPP> _pathList = new List<MapPathAPP>();

        /// <summary>
        /// Without bound controls, AddPath skips binding the new path and PahtLinkage returns at
        /// once, until SetLinkageControl is called.
        /// </summary>
        public MapPathManageAPP()
        {
        }

        public MapPathManageAPP(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage, NumericUpDown maxVle, NumericUpDown minVel, DigitTextBox tbxBufferTime)
        {
            SetLinkageControl(listViewPathListLinkage, checkBoxEnablbeLinkage, pathNameLinkage, pathWeithLinkage, pathTypeLinkage, maxVle, minVel, tbxBufferTime);
        }

        /// <summary>
        /// Also rebinds the paths already in the list, but does not rebuild the list view or
        /// refresh any path.
        /// </summary>
        public void SetLinkageControl(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage, NumericUpDown maxVle, NumericUpDown minVel, DigitTextBox tbxBufferTime)
        {
            _listViewPathListLinkage = listViewPathListLinkage;
            _checkBoxEnablbeLinkage = checkBoxEnablbeLinkage;
            _pathNameLinkage = pathNameLinkage;
            _pathWeithLinkage = pathWeithLinkage;
            _pathTypeLinkage = pathTypeLinkage;
            _maxVel = maxVle;
            _minVel = minVel;
            _tbxBufferTime = tbxBufferTime;

            for (int i = 0; i < _pathList.Count; i++)
            {
                _pathList[i].SetLinkageControl(_listViewPathListLinkage, _checkBoxEnablbeLinkage, _pathNameLinkage, _pathWeithLinkage, _pathTypeLinkage, _maxVel, _minVel, _tbxBufferTime);
            }
        }

        /// <summary>
        /// Linear search, first match wins. pathID.Equals is called on the argument, so a null ID
        /// throws once the list is non-empty, while an empty list returns null.
        /// </summary>
        public MapPathAPP GetPath(string pathID)
        {
            foreach (MapPathAPP var in _pathList)
            {
                if (pathID.Equals(var.ID) == true)
                {
                    return var;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live list. Adding or removing through it bypasses the duplicate-ID check and
        /// the list-view rebuild.
        /// </summary>
        public List<MapPathAPP> PathList
        {
            get { return _pathList; }
        }

        /// <summary>
        /// 删除路径
        /// </summary>
        /// <param name="pathID">路径ID</param>
        public void DeletePath(string pathID)
        {
            // Removes the first path with this ID, then rebuilds every list-view row. An unknown
            // ID changes nothing.
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                this._pathList.Remove(path);
                PahtLinkage();
            }
        }

        /// <summary>
        /// 增加路径
        /// </summary>
        /// <param name="pathName">路径名称</param>
        /// <param name="id">路径ID</param>
        public bool AddPath(string pathName, string id, bool isEnable, double pathWidth,int bufferTime)
        {
            // A duplicate ID returns false and leaves the existing path untouched. A new path
            // starts with LimitType none and both speeds at 0. The list view is rebuilt, but the
            // path is not selected into the detail controls.
            MapPathAPP path = GetPath(id);
            if (path == null)
            {
                // 添加路径
                path = new MapPathAPP(pathName, id, LimitType.PATH_ACTION_TYPE_NONE, isEnable, pathWidth,bufferTime);
                if (_listViewPathListLinkage != null)
                {
                    path.SetLinkageControl(_listViewPathListLinkage, _checkBoxEnablbeLinkage, _pathNameLinkage, _pathWeithLinkage, _pathTypeLinkage, _maxVel, _minVel, _tbxBufferTime);
                }
                this._pathList.Add(path);
                PahtLinkage();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 增加路线
        /// </summary>
        /// <param name="pathName">路径名</param>
        /// <param name="id">路径ID</param>
        public bool AddPath(string pathName, string id, bool isEnable, double pathWidth, List<BVMAP_Point> ptList,int bufferTime)
        {
            // Each BVMAP_Point is copied longitude first, then latitude, into the order MAPPoint's
            // constructor takes.
            List<SPMapEvent.MAPPoint> pointList = new List<SPMapEvent.MAPPoint>();
            foreach (var item in ptList)
            {
                pointList.Add(new SPMapEvent.MAPPoint(item.dLng, item.dLat));
            }

            return AddPath(pathName, id, isEnable, pathWidth, pointList,bufferTime);
        }
        /// <summary>
        /// 增加路线
        /// </summary>
        /// <param name="pathName">路径名</param>
        /// <param name="id">路径ID</param>
        public bool AddPath(string pathName, string id, bool isEnable, double pathWidth, List<SPMapEvent.MAPPoint> pointList,int bufferTime)
        {
            // When the ID already exists, the plain overload returns false and the existing path's
            // points are not replaced. Otherwise the new path is looked up again by ID and loaded
            // with the points.
            if (AddPath(pathName, id, isEnable, pathWidth,bufferTime) == true)
            {
                MapPathAPP path = GetPath(id);
                if (path != null)
                {
                    path.SetPath(pointList);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 设置路径
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <param name="newPathName">路径新的名称</param>
        public void SetPath(string pathID, string newPathName)
        {
            // Overloads are chosen by argument type: string sets the name, double the width, int
            // the buffer time, LimitType the type and bool the enable flag. An int literal
            // therefore sets the buffer time, not the width. Only name, width and enable refresh
            // the bound controls.
            if (pathID == null)
            {
                return;
            }

            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.Name = newPathName;
            }
        }

        /// <summary>
        /// 设置路径宽度
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <param name="newPathWeith">路径新的宽度</param>
        public void SetPath(string pathID, double newPathWeith)
        {
            if (pathID == null)
            {
                return;
            }

            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.PathWidth = newPathWeith;
            }
        }
        /// <summary>
        /// 设置缓冲时间
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <param name="bufferTime">路径缓冲时间</param>
        public void SetPath(string pathID, int bufferTime)
        {
            if (pathID == null)
            {
                return;
            }

            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.BufferTime = bufferTime;
            }
        }
        /// <summary>
        /// 设置路径类型
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <param name="newLimitType">路径新的类型</param>
        public void SetPath(string pathID, LimitType newLimitType)
        {
            if (pathID == null)
            {
                return;
            }

            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.PathType = newLimitType;
            }
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <param name="isEnable">是否有效</param>
        public void SetPath(string pathID, bool isEnable)
        {
            if (pathID == null)
            {
                return;
            }

            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.IsEnable = isEnable;
            }
        }

        /// <summary>
        /// 设置最大速度
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <param name="maxVel">最大速度</param>
        public void SetPathMaxVel(string pathID, double maxVel)
        {
            // Stores the value without range checks; NumericUpDown limits apply only when IsSelect
            // later writes it into a control.
            if (pathID == null)
            {
                return;
            }

            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.MaxSpeed = maxVel;
            }
        }

        /// <summary>
        /// 设置最小速度
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <param name="minVel">最小速度</param>
        public void SetPathMinVel(string pathID, double minVel)
        {
            if (pathID == null)
            {
                return;
            }

            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.MinSpeed = minVel;
            }
        }

        /// <summary>
        /// 刷新联动的路线表格
        /// </summary>                          
        public void PahtLinkage()
        {
            // Clears and rebuilds every row in list order, which also drops the current selection.
            // With 3 or more columns, an enabled path "A" of width 2.5 becomes {"A", "Y", "2.5"};
            // with fewer columns the width is omitted.
            if (_listViewPathListLinkage == null)
            {
                return;
            }
            _listViewPathListLinkage.Items.Clear();

            foreach (MapPathAPP pathItem in this._pathList)
            {
                string isEnableStr = "N";
                if (pathItem.IsEnable == true)
                {
                    isEnableStr = "Y";
                }

                ListViewItem listViewItem = null;
                if (_listViewPathListLinkage.Columns.Count >= 3)
                {
                    listViewItem = new ListViewItem(new string[] { pathItem.Name, isEnableStr, pathItem.PathWidth.ToString() });
                    // The Tag carries the path ID so that a selected row can be mapped back
                    // through GetPath.
                    listViewItem.Tag = pathItem.ID;
                }
                else
                {
                    listViewItem = new ListViewItem(new string[] { pathItem.Name, isEnableStr });
                    listViewItem.Tag = pathItem.ID;
                }
                _listViewPathListLinkage.Items.Add(listViewItem);
            }
        }

    }
}
