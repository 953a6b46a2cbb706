/*
 * Models one route inside a region: its name, ID, enable flag, width, action type, speed limits,
 * capture buffer and an ordered list of point mappings. A cursor index walks that list through
 * Previous, Next and Current, and each of these clamps the cursor into range before it reads a
 * point. The point-editing methods move the cursor as well. Once SetLinkageControl has bound the
 * form controls, setting Name, ID, IsEnable or PathWidth goes through IsSelect and copies every
 * field into those controls and into the selected list row. Before that binding, these setters
 * only store the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SPMapFacade.SPMap.SPMapEvent;
using System.Windows.Forms;
using static SelraRix.BVMapAdapter;

namespace SPMapFacade
{
    /// <summary>
    /// 区域下的路径类
    /// </summary>
    public class MapPathAPP
    {
        /// <summary>
        /// 最大速度
        /// </summary>
        public double MaxSpeed
        {
            get { return _maxSpeed; }
            set { _maxSpeed = value; }
        }

        /// <summary>
        /// 最小速度
        /// </summary>
        public double MinSpeed
        {
            get { return _minSpeed; }
            set { _minSpeed = value; }
        }
        /// <summary>
        /// 抓拍缓冲
        /// </summary>
        public int BufferTime
        {
            get { return _bufferTime; }
            set { _bufferTime = value; }
        }

        //----------------------------------------------------------------------------------------
        private string _name;
        private bool _isEnable;
        private double _pathWidth;
        private SPMapFacade.LimitType _pathType;
        private string _id;
        private double _maxSpeed;
        private double _minSpeed;
        private int _bufferTime;
        /// <summary>
        /// 路线点集
        /// </summary>
        private List<PointMapping> _ptList = new List<PointMapping>();
        /// <summary>
        /// 行驶路径类
        /// </summary>
        /// <param name="pathName">路径名称</param>
        /// <param name="id">道路ID</param>
        /// <param name="isEnable">是否激活</param>
        /// <param name="pathWith">路径宽度</param>
        /// <param name="bufferTime">缓冲时间</param>
        public MapPathAPP(string pathName, string id, SPMapFacade.LimitType limitType, bool isEnable, double pathWith, int bufferTime)
        {
            // The constructor writes the fields directly, so no control refresh happens here.
            // MaxSpeed and MinSpeed start at 0 and the point list starts empty.
            _pathType = limitType;
            _isEnable = isEnable;
            _pathWidth = pathWith;
            _name = pathName;
            _id = id;
            _bufferTime = bufferTime;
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
        /// 设置数据与界面的联动缓存
        /// </summary>
        /// <param name="listViewPathListLinkage"></param>
        /// <param name="checkBoxEnablbeLinkage"></param>
        /// <param name="pathNameLinkage"></param>
        /// <param name="pathWeithLinkage"></param>
        /// <param name="pathTypeLinkage"></param>
        public void SetLinkageControl(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage,
                                      NumericUpDown maxVel, NumericUpDown minVel, SelraRix.DigitTextBox tbxBufferTime)
        {
            // The references are stored as given. IsSelect checks only the check box and the width
            // box for null, so when the check box is bound, the other controls must be non-null as
            // well.
            _listViewPathListLinkage = listViewPathListLinkage;
            _checkBoxEnablbeLinkage = checkBoxEnablbeLinkage;
            _pathNameLinkage = pathNameLinkage;
            _pathWeithLinkage = pathWeithLinkage;
            _pathTypeLinkage = pathTypeLinkage;
            _maxVel = maxVel;
            _minVel = minVel;
            _tbxBufferTime = tbxBufferTime;
        }



        //路径点串处理变量
        private int pathCurrentIndex ;
        public int PathCurrentIndex
        {
            get { return pathCurrentIndex; }
            set { pathCurrentIndex = value; }
        }
        /// <summary>
        /// 读取上一个路径坐标点
        /// </summary>
        /// <returns>路径坐标点</returns>
        public MAPPoint Previous()
        {
            // On an empty list the method returns null and leaves the cursor unchanged.
            if (PointList.Count == 0)
                return null;
            // Only the lower bound is clamped here. With 3 points and the cursor at 1, the cursor
            // becomes 0 and the first point is returned. At 0 it stays at 0. If the cursor is
            // above Count, the modulo keeps the list read within range.
            pathCurrentIndex--;         
            if (pathCurrentIndex < 0)
            {
                pathCurrentIndex = 0;
            }
            return PointList[pathCurrentIndex % PointList.Count].GpsPoint;
        }
        /// <summary>
        /// 读取下一个路径坐标点
        /// </summary>
        /// <returns>路径坐标点</returns>
        public MAPPoint Next()
        {
            if (PointList.Count == 0)
                return null;
            // Stepping past the end does not wrap. With 3 points and the cursor at 2, the cursor
            // goes to 3 and is clamped back to 2, so repeated calls keep returning the last point.
            pathCurrentIndex++;
            if (pathCurrentIndex >= PointList.Count)
            {
                pathCurrentIndex = PointList.Count - 1;
            }
            return PointList[pathCurrentIndex % PointList.Count].GpsPoint;
        }
        /// <summary>
        /// 读取当前路径坐标点
        /// </summary>
        /// <returns>路径坐标点</returns>         
        public MAPPoint Current()
        {
            if (PointList.Count == 0)
                return null;
            // The clamped value is written back to the cursor, so a later Next or Previous starts
            // from a valid position. For example, -1 becomes 0.
            if (pathCurrentIndex >= PointList.Count)
            {
                pathCurrentIndex = PointList.Count - 1;
            }
            else if (pathCurrentIndex < 0)//范围在0~_ptList.Count-1之间
            {
                pathCurrentIndex = 0;
            }
            return PointList[pathCurrentIndex % PointList.Count].GpsPoint;
        }

        /// <summary>
        /// 获取或设置路径名称（属性）
        /// </summary>   
        public string Name
        {
            get { return _name; }
            set 
            { 
                _name = value;
                // Assigning a name, even the same value, sets IsSelect to true, which pushes every
                // field to the bound controls. Nothing happens if no controls are bound.
                IsSelect = true;
            }
        }
        /// <summary>
        /// 获取或设置道路ID（属性）
        /// </summary>   
        public string ID
        {
            get { return _id; }
            set 
            {
                _id = value;
                IsSelect = true;
            }
        }
        /// <summary>
        /// 获取或设置是否启用（属性）
        /// </summary>  
        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                IsSelect = true;
            }
        }
        /// <summary>
        /// 获取或设置路径宽度（属性）
        /// </summary>  
        public double PathWidth
        {
            get { return _pathWidth; }
            set
            {
                _pathWidth = value;
                IsSelect = true;
            }
        }
        /// <summary>
        /// 获取路线点集（属性）
        /// </summary>   
        public List<PointMapping> PointList
        {
            get { return _ptList; }
            // Replacing the list does not adjust the cursor. Previous, Next and Current clamp it
            // on their next read.
            set { _ptList = value; }
        }
        /// <summary>
        /// 获取或设置路径类型（属性）
        /// </summary>   
        public SPMapFacade.LimitType PathType
        {
            get { return _pathType; }
            // Unlike Name, ID, IsEnable and PathWidth, this setter does not refresh the bound
            // controls. MaxSpeed, MinSpeed and BufferTime do not refresh them either.
            set { _pathType = value; }
        }
        /// <summary>
        /// 如果为true代表界面数据联动--规线页面的规线列表联动
        /// 如果为false代表界面数据清空--规线页面的规线点列表
        /// </summary>
        public bool IsSelect
        {
            // The property is write-only. True copies this path's values into the controls, and
            // false resets those controls to empty or zero.
            set
            {
                // Until SetLinkageControl binds a non-null check box, both branches are skipped.
                if (_checkBoxEnablbeLinkage == null)
                    return;
                if (value)
                {
                    _checkBoxEnablbeLinkage.Checked = IsEnable;
                    _pathNameLinkage.Text = Name;
                    // NumericUpDown.Value throws ArgumentOutOfRangeException when the value lies
                    // outside the control's Minimum to Maximum range, so the speeds must fit the
                    // configured range.
                    _maxVel.Value = Convert.ToDecimal( MaxSpeed);
                    _minVel.Value = Convert.ToDecimal(MinSpeed);
                    if (_pathWeithLinkage!=null)
                    {
                        _pathWeithLinkage.Text = _pathWidth.ToString();
                    }
                    _tbxBufferTime.Text = BufferTime.ToString();
                    _pathTypeLinkage.Enabled = true;                    
                    // The combo box items must be in this order: NONE is index 0, LEAVE is 1 and
                    // ENTRY is 2. Any other type also shows index 0.
                    switch (_pathType)
                    {
                        case LimitType.PATH_ACTION_TYPE_NONE:
                            {
                                _pathTypeLinkage.SelectedIndex = 0;
                                break;
                            }
                        case LimitType.PATH_ACTION_TYPE_LEAVE:
                            {
                                _pathTypeLinkage.SelectedIndex = 1;
                                break;
                            }
                        case LimitType.PATH_ACTION_TYPE_ENTRY:
                            {
                                _pathTypeLinkage.SelectedIndex = 2;
                                break;
                            }
                        default:
                            {
                                _pathTypeLinkage.SelectedIndex = 0;
                                break;
                            }
                    }
                    // The first selected row is overwritten without checking its Tag against this
                    // path's ID, so the matching row has to be selected first. The width column is
                    // written only when that row has at least 3 subitems.
                    if (_listViewPathListLinkage.SelectedItems.Count > 0)
                    {
                        ListViewItem.ListViewSubItemCollection listViewSubItemCollection = _listViewPathListLinkage.SelectedItems[0].SubItems;
                        listViewSubItemCollection[0].Text = Name;
                        listViewSubItemCollection[1].Text = IsEnable ? "Y" : "N";
                        if (_listViewPathListLinkage.SelectedItems[0].SubItems.Count >= 3)
                        {
                            listViewSubItemCollection[2].Text = PathWidth.ToString();
                        }
                    }
                }
                else
                {
                    _checkBoxEnablbeLinkage.Checked = false;
                    _pathNameLinkage.Text = "";
                    _maxVel.Value = 0;
                    _minVel.Value = 0;
                    if (_pathWeithLinkage != null)
                    {
                        _pathWeithLinkage.Text = "";
                    }
                    _tbxBufferTime.Text = "0";
                    _pathTypeLinkage.SelectedItem = "";
                }
            }
        }
        /// <summary>
        /// 设置路径点（函数）
        /// </summary>   
        public void SetPath(List<MAPPoint> pointList)
        {
            // The whole list is replaced, and each point is paired with a new (0, 0) second point.
            // Unlike AddPoint, duplicate coordinates are kept, and the cursor is not reset.
            PointList.Clear();
            foreach (MAPPoint p in pointList)
            {
                PointList.Add(new PointMapping(p, new MAPPoint(0m, 0m)));
            }
        }
        /// <summary>
        /// 添加路径点（函数）
        /// </summary> 
        /// <param name="addPoint">添加的点</param>
        public void AddPoint(PointMapping addPoint)
        {
            // The method searches by exact coordinate equality. A match replaces the entry in
            // place and leaves the cursor unchanged. A new point is appended and the cursor moves
            // to it, so with 2 points the new one lands at index 2 and the cursor becomes 2.
            int index = -1;
            for (int i = 0; i < PointList.Count; i++)
            {
                if (PointList[i].GpsPoint.Equals(addPoint.GpsPoint))
                {
                    index = i;
                    break;
                }
            }
            if (-1 == index)
            {
                PointList.Add(addPoint);
                // 切到到最后一个点
                pathCurrentIndex = PointList.Count - 1;
            }
            else
            {
                PointList[index] = addPoint;
            }
            
        }
        public void AddPoint(PointMapping addPoint, int insertIndex)
        {
            // List.Insert throws ArgumentOutOfRangeException if insertIndex is below 0 or above
            // Count. The cursor is set from Count, not from insertIndex. With 3 points, an insert
            // at any valid index gives Count 4 and sets the cursor to 2.
            PointList.Insert(insertIndex, addPoint);
            pathCurrentIndex = PointList.Count - 2;
        }
        /// <summary>
        /// 删除路径点（函数）
        /// </summary>
        /// <param name="delPoint_GpsPoint">删除的点</param>
        public void DelPoint(MAPPoint delPoint_GpsPoint)
        {
            // The loop has no break, so the last matching entry is the one removed, and only one
            // entry is removed. The cursor then points at the entry that followed it. With 3
            // points, deleting index 2 leaves the cursor at 2, which Current clamps to 1.
            int index = -1;
            for (int i = 0; i < PointList.Count; i++)
            {
                if (PointList[i].GpsPoint.Equals(delPoint_GpsPoint))
                {
                    index = i;
                }
            }
            if (-1 != index)
            {
                PointList.RemoveAt(index);
                if (PointList.Count != 0)
                {
                    pathCurrentIndex = index;
                }
                else
                {
                    pathCurrentIndex = -1;
                }
            }
        }
        /// <summary>
        /// 修改路径点（函数）
        /// </summary>
        /// <param name="oldPoint_gps">旧点</param>
        /// <param name="newPoint_gps">新点</param>
        public void ModPoint(MAPPoint oldPoint_gps, MAPPoint newPoint_gps)
        {
            // Every entry whose GpsPoint matches has its GpsPoint replaced on the existing
            // PointMapping. The cursor and the controls are not touched.
            for (int i = 0; i < PointList.Count; i++)
            {
                if (PointList[i].GpsPoint.Equals(oldPoint_gps))
                {
                    PointList[i].GpsPoint = newPoint_gps;
                }
            }
        }
    }
}
