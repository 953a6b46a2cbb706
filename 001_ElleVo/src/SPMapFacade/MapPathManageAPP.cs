/*
 * Manages the routes of one region as a list keyed by route ID and remembers the form controls
 * that display them. The controls are handed to every route, so route setters can refresh the UI.
 * Adding or deleting a route rebuilds the route list view through PahtLinkage. The SetPath
 * overloads and the speed setters find a route by ID, ignore a null or unknown ID, and assign one
 * property. Only the name, width and enable changes refresh the controls through the route.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static SelraRix.BVMapAdapter;
using SelraRix;
using SPMapFacade.SPMap.SPMapEvent;
namespace SPMapFacade
{
    /// <summary>
    /// 区域下的路径类管理类
    /// </summary>
    public class MapPathManageAPP
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MapPathManageAPP()
        { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="listViewPathListLinkage">界面控制器-(规线的规线列表)</param>
        /// <param name="checkBoxEnablbeLinkage">界面控制器-(规线的启用勾选框)</param>
        /// <param name="pathNameLinkage">界面控制器-(规线的链条名称)</param>
        /// <param name="pathWeithLinkage">界面控制器-(规线的链条宽度)</param>
        /// <param name="pathTypeLinkage">界面控制器-(规线的动作类型下拉框)</param>
        public MapPathManageAPP(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage,
                                NumericUpDown maxVle, NumericUpDown minVel, SelraRix.DigitTextBox tbxBufferTime)
        {
            // The controls are copied to every path in the list, which is empty here; later
            // paths receive them when they are added.
            SetLinkageControl(listViewPathListLinkage, checkBoxEnablbeLinkage, pathNameLinkage, pathWeithLinkage, pathTypeLinkage, maxVle, minVel, tbxBufferTime);  
        }
        /// <summary>
        /// 设置界面控制器--联动
        /// </summary>
        /// <param name="listViewPathListLinkage">界面控制器-(规线的规线列表)</param>
        /// <param name="checkBoxEnablbeLinkage">界面控制器-(规线的启用勾选框)</param>
        /// <param name="pathNameLinkage">界面控制器-(规线的链条名称)</param>
        /// <param name="pathWeithLinkage">界面控制器-(规线的链条宽度)</param>
        /// <param name="pathTypeLinkage">界面控制器-(规线的动作类型下拉框)</param>
        /// <param name="maxVle">界面控制器-一政道路最大速度</param>
        /// <param name="minVel">界面控制器-一政道路最小速度</param>
        /// <param name="tbxBufferTime">界面控制器-抓拍缓冲</param>
        public void SetLinkageControl(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage,
                        NumericUpDown maxVle, NumericUpDown minVel, SelraRix.DigitTextBox tbxBufferTime)
        {
            // Any control may be null. A non-null list view is what makes AddPath bind new routes
            // and lets PahtLinkage rebuild the list.
            _listViewPathListLinkage = listViewPathListLinkage;
            _checkBoxEnablbeLinkage = checkBoxEnablbeLinkage;
            _pathNameLinkage = pathNameLinkage;
            _pathWeithLinkage = pathWeithLinkage;
            _pathTypeLinkage = pathTypeLinkage;
            _maxVel = maxVle;
            _minVel = minVel;
            _tbxBufferTime = tbxBufferTime;
            // Paths that are added after this call get the controls in AddPath.
            for(int i = 0; i < _pathList.Count; i ++) 
            {
                // 规线页面路径参数显示控件
                _pathList[i].SetLinkageControl(_listViewPathListLinkage, _checkBoxEnablbeLinkage, _pathNameLinkage, _pathWeithLinkage, _pathTypeLinkage, _maxVel, _minVel, _tbxBufferTime);
            }
        }

        //路径数据联动变量-------------------------------
        private ListView _listViewPathListLinkage;
        private CheckBox _checkBoxEnablbeLinkage;
        private TextBox _pathNameLinkage;
        private TextBox _pathWeithLinkage;
        private ComboBox _pathTypeLinkage;
        private NumericUpDown _maxVel;
        private NumericUpDown _minVel;
        private SelraRix.DigitTextBox _tbxBufferTime;
        /// <summary>
        /// 路径列表
        /// </summary>
        private List<MapPathAPP> _pathList = new List<MapPathAPP>();
        /// <summary>
        /// 获取指定路径ID的路径类
        /// </summary>
        /// <param name="pathID">路径ID</param>
        /// <returns>路径ID的路径类</returns>
        public MapPathAPP GetPath(String pathID)
        {
            // The lookup is a linear scan that returns the first route with an equal ID. A null
            // pathID throws NullReferenceException, because Equals is called on it.
            foreach (MapPathAPP path in _pathList)
            {
                if (pathID.Equals(path.ID))
                {
                    return path;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取区域路径类的列表（属性）
        /// </summary>     
        public List<MapPathAPP> PathList
        {
            // This is the live list. Adding to it directly skips the duplicate-ID check and the
            // list view rebuild.
            get { return _pathList; }
        }
        public void DeletePath(string pathID)
        {
            // 删除规线
            MapPathAPP path = GetPath(pathID);
            // An unknown ID is ignored, and the list view is left as it is.
            if (path != null)
            {
                // The data is removed and the list view is rebuilt.
                _pathList.Remove(path);               
                PahtLinkage();
            }
        }
        /// <summary>
        /// 添加区域下的路径类（函数）
        /// </summary>
        /// <param name="pathName">路径名称</param>
        /// <param name="isEnable">是否启用</param>
        /// <param name="pathWidth">路径宽度</param>
        /// <returns>true添加成功 false添加失败</returns>
        public bool AddPath(string pathName, string id, bool isEnable, double pathWidth, int bufferTime)
        {
            // An existing ID makes the method return false and leaves that route unchanged,
            // without updating its name or other values. A new route starts with type NONE, speeds
            // of 0 and no points.
            MapPathAPP newPath = GetPath(id);
            if (newPath == null)
            {
                newPath = new MapPathAPP(pathName, id, LimitType.PATH_ACTION_TYPE_NONE, isEnable, pathWidth, bufferTime);
                if (_listViewPathListLinkage != null)
                {
                    // 规线页面路径参数显示控件
                    newPath.SetLinkageControl(_listViewPathListLinkage, _checkBoxEnablbeLinkage, _pathNameLinkage, _pathWeithLinkage, _pathTypeLinkage, _maxVel, _minVel, _tbxBufferTime);
                }
                _pathList.Add(newPath);
                PahtLinkage();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 添加区域下的路径类（函数）
        /// </summary>
        /// <param name="pathName">路径名称</param>
        /// <param name="isEnable">是否启用</param>
        /// <param name="pathWidth">路径宽度</param>
        /// <param name="ptList">路线集合</param>
        /// <returns>true添加成功 false添加失败</returns>
        public bool AddPath(string pathName, string id,  bool isEnable, double pathWidth, List<BVMAP_Point> ptList, int bufferTime)
        {
            // The double coordinates become decimal through MAPPoint's double constructor.
            List<MAPPoint> mapPtList = new List<MAPPoint>();
            foreach (BVMAP_Point pt in ptList)
            {
                mapPtList.Add(new MAPPoint(pt.dLng, pt.dLat));
            }
            return AddPath(pathName, id, isEnable, pathWidth, mapPtList, bufferTime);
        }
        /// <summary>
        /// 添加区域下的路径类（函数）
        /// </summary>
        /// <param name="pathName">路径名称</param>
        /// <param name="isEnable">是否启用</param>
        /// <param name="pathWidth">路径宽度</param>
        /// <param name="pointList">路线集合</param>
        /// <returns>true添加成功 false添加失败</returns>
        public bool AddPath(string pathName, string id, bool isEnable, double pathWidth, List<MAPPoint> pointList, int bufferTime)
        {
            // Points are applied only when a new route is created. For an ID that already exists,
            // the method returns false and the points are discarded.
            if (AddPath(pathName, id, isEnable, pathWidth, bufferTime))
            {
                MapPathAPP path = GetPath(id);
                if(path != null)
                {
                    path.SetPath(pointList);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置路径名称（函数）
        /// </summary>   
        public void SetPath(string pathID, string newPathName)
        {
            // A null ID returns at once. The name setter on the route refreshes the bound controls
            // through IsSelect.
            if (pathID == null)
                return;
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                path.Name = newPathName;
            }
        }

        /// <summary>
        /// 设置路径宽度（函数）
        /// </summary>  
        public void SetPath(string pathID, double newPathWeith)
        {
            if (pathID == null)
                return;
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                // The width setter also refreshes the bound controls.
                path.PathWidth = newPathWeith;
            }
        }

        /// <summary>
        /// 设置缓冲时间（函数）
        /// </summary>  
        public void SetPath(string pathID, int bufferTime)
        {
            if (pathID == null)
                return;
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                // BufferTime is stored without refreshing the controls.
                path.BufferTime = bufferTime;
            }
        }
        /// <summary>
        /// 设置路径类型（函数）
        /// </summary>   
        public void SetPath(string pathID, LimitType newLimitType)
        {
            if (pathID == null)
                return;
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                // The action type is stored without refreshing the controls.
                path.PathType = newLimitType;
            }
        }

        /// <summary>
        /// 设置路径使能（函数）
        /// </summary>   
        public void SetPath(string pathID, bool isEnable)
        {
            if (pathID == null)
                return;
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                // The enable setter refreshes the bound controls.
                path.IsEnable = isEnable;
            }
        }
        /// <summary>
        /// 设置路基上一政道路最大速度（函数）
        /// </summary>   
        public void SetPathMaxVel(string pathID, double maxVel)
        {
            if (pathID == null)
                return;
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                // The speed is stored without refreshing the controls, and nothing checks it
                // against MinSpeed.
                path.MaxSpeed = maxVel;
            }
        }
        /// <summary>
        /// 设置路基上一政道路最小速度（函数）
        /// </summary>   
        public void SetPathMinVel(string pathID, double minVel)
        {
            if (pathID == null)
                return;
            MapPathAPP path = GetPath(pathID);
            if (path != null)
            {
                // Nothing checks MinSpeed against MaxSpeed.
                path.MinSpeed = minVel;
            }
        }
        /// <summary>
        /// 界面数据联动--规线页面的规线列表联动
        /// </summary>
        public void PahtLinkage()
        {
            // The method does nothing while no list view is bound.
            if (_listViewPathListLinkage == null)
            {
                return;
            }
            // Clearing the items also drops the current selection. Rows are rebuilt in _pathList
            // order.
            _listViewPathListLinkage.Items.Clear(); // 清空规线列表界面的条目

            // 重构规线列表
            foreach (MapPathAPP path in _pathList)
            {
                string isEnable = path.IsEnable ? "Y" : "N";
                ListViewItem item = null;
                // 如果规线列表界面中有宽度列,那么需要在界面上同时设置宽度
                if (_listViewPathListLinkage.Columns.Count >= 3)
                {
                    item = new ListViewItem(new string[] { path.Name, isEnable, path.PathWidth.ToString() });
                    // The Tag holds the route ID, so a row can be mapped back to its route with
                    // GetPath.
                    item.Tag = path.ID;
                }
                else
                {
                    item = new ListViewItem(new string[] { path.Name, isEnable });
                    item.Tag = path.ID;
                }               
                _listViewPathListLinkage.Items.Add(item);
            }
        }
    }
}
