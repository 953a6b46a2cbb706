/*
 * Holds one route as an ordered list of PointMapping entries (a GPS point plus a map point), with
 * width, speed limits, buffer time, an enable flag, a limit type and a cursor index used to step
 * through the points. The point edits (SetPath, AddPoint, DelPoint, ModPoint) find entries by
 * comparing GpsPoint and move the cursor. Previous, Next and Current clamp the cursor into range
 * before reading. The path can be bound to shared WinForms controls through SetLinkageControl.
 * After that, setting Name, ID, IsEnable or PathWidth pushes the whole path into those controls
 * through the IsSelect setter. Until controls are bound, IsSelect does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPMapEvent = SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SelraRix;

namespace SPRouteMapFacade
{
    public class MapPathAPP
    {
        /// <summary>
        /// MaxSpeed and MinSpeed start at 0 because the constructor never sets them; callers assign
        /// them after construction.
        /// </summary>
        private double _maxSpeed;
        private double _minSpeed;
        private int _bufferTime;

        /// <summary>
        /// Unlike Name or IsEnable, setting MaxSpeed, MinSpeed, BufferTime or PathType does not
        /// refresh the bound controls; the new value appears only at the next IsSelect = true.
        /// </summary>
        public double MaxSpeed
        {
            get
            {
                return _maxSpeed;
            }
            set
            {
                _maxSpeed = value;

            }
        }
        public double MinSpeed
        {
            get
            {
                return _minSpeed;
            }
            set
            {
                _minSpeed = value;               
            }
        }

        public int BufferTime
        {
            get
            {
                return _bufferTime;
            }
            set
            {
                _bufferTime = value;               
            }
        }
        /// <summary>
        /// 类型：GPS坐标列表:地图坐标列表
        /// </summary>
        private List<PointMapping> _ptList = new List<PointMapping>();

        #region 构造
        /// <summary>
        /// Fields are assigned directly rather than through the properties, so construction never
        /// triggers an IsSelect refresh; the point list starts empty and the cursor at 0.
        /// </summary>
        public MapPathAPP(string pathName, string id, LimitType limitType, bool isEnable, double pathWith,int bufferTime)
        {
            _pathType = limitType;
            _isEnable = isEnable;
            _pathWidth = pathWith;
            _name = pathName;
            _id = id;
            _bufferTime = bufferTime;
        }

        /// <summary>
        /// 加载表格关联
        /// </summary>
        /// <param name="listViewPathListLinkage"></param>
        /// <param name="checkBoxEnablbeLinkage"></param>
        /// <param name="pathNameLinkage"></param>
        /// <param name="pathWeithLinkage"></param>
        /// <param name="pathTypeLinkage"></param>
        /// <param name="maxVel"></param>
        /// <param name="minVel"></param>
        /// <param name="tbxBufferTime"></param>
        public void SetLinkageControl(ListView listViewPathListLinkage, CheckBox checkBoxEnablbeLinkage, TextBox pathNameLinkage, TextBox pathWeithLinkage, ComboBox pathTypeLinkage, NumericUpDown maxVel, NumericUpDown minVel, DigitTextBox tbxBufferTime)
        {
            // Only stores the references and does not refresh the controls. Once the check box is
            // non-null, IsSelect dereferences every other control except the width box, so those
            // must be non-null too.
            _listViewPathListLinkage = listViewPathListLinkage;
            _checkBoxEnablbeLinkage = checkBoxEnablbeLinkage;
            _pathNameLinkage = pathNameLinkage;
            _pathWeithLinkage = pathWeithLinkage;
            _pathTypeLinkage = pathTypeLinkage;
            _maxVel = maxVel;
            _minVel = minVel;

            _tbxBufferTime = tbxBufferTime;
        }

        #endregion 构造

        #region 函数

        /// <summary>
        /// 当前路线
        /// </summary>
        public int PathCurrentIndex
        {
            // The setter stores any value unclamped; Previous, Next and Current bring it back into
            // range when they are called.
            get { return pathCurrentIndex; }
            set { pathCurrentIndex = value; }
        }

        /// <summary>
        /// 返回当前GPS坐标的前一个坐标(细度坐标)
        /// </summary>
        /// <returns>null:错误</returns>
        public SPMapEvent.MAPPoint Previous()
        {
            if (PointList.Count == 0)
            {
                return null;
            }

            // Stepping back stops at the first point rather than wrapping: a cursor at 0 goes to
            // -1 and is clamped back to 0. There is no upper clamp here, so with 3 points and a
            // cursor set to 5, the cursor becomes 4 and the modulo returns entry 1.
            pathCurrentIndex--;
            pathCurrentIndex = pathCurrentIndex < 0 ? 0 : pathCurrentIndex;
            int i = pathCurrentIndex % PointList.Count;
            return this.PointList[i].GpsPoint;
        }

        /// <summary>
        /// 返回当前GPS坐标的下一个坐标(细度坐标)
        /// </summary>
        /// <returns>null:错误</returns>
        public SPMapEvent.MAPPoint Next()
        {
            if (PointList.Count == 0)
            {
                return null;
            }

            // Stepping forward stops at the last point: with 3 points and the cursor at 2, it
            // becomes 3 and is clamped back to 2. Because of this clamp, the modulo never changes
            // the index here.
            pathCurrentIndex++;
            pathCurrentIndex = pathCurrentIndex >= PointList.Count ? PointList.Count - 1 : pathCurrentIndex;
            int i = pathCurrentIndex % PointList.Count;
            return this.PointList[i].GpsPoint;
        }

        /// <summary>
        /// 返回当前GPS坐标(细度坐标)
        /// </summary>
        /// <returns>--null错误</returns>
        public SPMapEvent.MAPPoint Current()
        {
            if (PointList.Count == 0)
            {
                return null;
            }

            // Clamping writes back to the field, so calling Current also normalises the stored
            // cursor. For example, -1 (left after the last point is deleted) becomes 0, and 4 with
            // 3 points becomes 2.
            pathCurrentIndex = pathCurrentIndex >= PointList.Count ? PointList.Count - 1 : pathCurrentIndex;
            pathCurrentIndex = pathCurrentIndex < 0 ? 0 : pathCurrentIndex;
            int i = pathCurrentIndex % PointList.Count;
            return this.PointList[i].GpsPoint;
        }

        #endregion 函数

        #region 属性
        private string _name;

        public string Name
        {
            get { return _name; }
            // Any assignment, even of the same value, sets IsSelect = true, which rewrites every
            // bound control and the selected list row from this path.
            set
            {
                _name = value;
                this.IsSelect = true;
            }
        }
        private string _id;

        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                IsSelect = true;
            }
        }

        private bool _isEnable;

        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                IsSelect = true;
            }
        }



        private double _pathWidth;

        public double PathWidth
        {
            get { return _pathWidth; }
            set
            {
                _pathWidth = value;
                IsSelect = true;
            }
        }


        public List<PointMapping> PointList
        {
            get { return _ptList; }
            // Replacing the list keeps the cursor unchanged, so it may point past the new list
            // until a reader clamps it.
            set { _ptList = value; }
        }

        private LimitType _pathType;

        public LimitType PathType
        {
            get { return _pathType; }
            set { _pathType = value; }
        }
        #endregion 属性

        #region GUI界面联动

        private ListView _listViewPathListLinkage;
        private CheckBox _checkBoxEnablbeLinkage;
        private TextBox _pathNameLinkage;
        private TextBox _pathWeithLinkage;
        private ComboBox _pathTypeLinkage;
        private NumericUpDown _maxVel;
        private NumericUpDown _minVel;
        private DigitTextBox _tbxBufferTime;

        /// <summary>
        /// 设置选择状态
        /// </summary>
        public bool IsSelect
        {
            // The setter is write-only. True copies this path into the controls; false blanks
            // them. Both do nothing while no check box is bound.
            set
            {
                if (_checkBoxEnablbeLinkage != null)
                {
                    if (value)
                    {
                        _checkBoxEnablbeLinkage.Checked = this.IsEnable;
                        _pathNameLinkage.Text = this.Name;
                        // NumericUpDown.Value throws if the value lies outside the control's
                        // Minimum and Maximum, so both speeds must fit the ranges of the bound
                        // controls.
                        _maxVel.Value = Convert.ToDecimal(this.MaxSpeed);
                        _minVel.Value = Convert.ToDecimal(this.MinSpeed);

                        if (_pathWeithLinkage != null)
                        {
                            _pathWeithLinkage.Text = _pathWidth.ToString();
                        }

                        _tbxBufferTime.Text = this.BufferTime.ToString();
                        _pathTypeLinkage.Enabled = true;
                        // The combo box items must be in this order: index 0 none, 1 leave, 2
                        // entry. Any other limit type also shows as index 0.
                        switch (this._pathType)
                        {
                            case LimitType.PATH_ACTION_TYPE_NONE:
                                {
                                    _pathTypeLinkage.SelectedIndex = 0;
                                }
                                break;
                            case LimitType.PATH_ACTION_TYPE_LEAVE:
                                {
                                    _pathTypeLinkage.SelectedIndex = 1;
                                }
                                break;
                            case LimitType.PATH_ACTION_TYPE_ENTRY:
                                {
                                    _pathTypeLinkage.SelectedIndex = 2;
                                }
                                break;
                            default:
                                {
                                    _pathTypeLinkage.SelectedIndex = 0;
                                }
                                break;
                        }
                        // Only the first selected row is updated, on the assumption that it shows
                        // this path. Rows built by PahtLinkage have 2 or 3 subitems, which is why
                        // the width cell is guarded.
                        if (_listViewPathListLinkage.SelectedItems.Count > 0)
                        {
                            ListViewItem.ListViewSubItemCollection items = _listViewPathListLinkage.SelectedItems[0].SubItems;
                            items[0].Text = this.Name;
                            items[1].Text = this.IsEnable ? "Y" : "N";
                            if (items.Count >= 3)
                            {
                                items[2].Text = this.PathWidth.ToString();
                            }
                        }
                    }
                    else
                    {
                        // Clearing leaves the combo box's Enabled state and the list-view row as
                        // they were.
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
        }

        #endregion 

        /// <summary>
        /// 设置路径点
        /// </summary>
        /// <param name="pointList">GPS坐标列表</param>
        public void SetPath(List<SPMapEvent.MAPPoint> pointList)
        {
            // The old points are removed first, and each GPS point gets a new map point at 0,0.
            // The cursor is not reset. A null list throws on the foreach after the list has
            // already been cleared.
            this.PointList.Clear();
            foreach (var item in pointList)
            {
                // 添加路径点
                this.PointList.Add(new PointMapping(item, new SPMapEvent.MAPPoint(0m, 0m)));
            }
        }

        /// <summary>
        /// 当前路径点计数
        /// </summary>
        private int pathCurrentIndex = 0;

        public void AddPoint(PointMapping addPoint)
        {
            // Matching uses GpsPoint alone, ignoring MapPoint. A new GPS point is appended and
            // becomes the cursor: with 3 points it lands at index 3 and the cursor moves to 3. A
            // point already present replaces the first matching entry in place, and the cursor
            // stays put.
            int modifyPointIndex = -1;
            for (int i = 0; i < this.PointList.Count; i++)
            {
                if (this.PointList[i].GpsPoint.Equals(addPoint.GpsPoint))
                {
                    modifyPointIndex = i;
                    break;
                }
            }
            if (modifyPointIndex == -1)
            {
                this.PointList.Add(addPoint);
                pathCurrentIndex = this.PointList.Count - 1;
            }
            else
            {
                this.PointList[modifyPointIndex] = addPoint;
            }
        }

        /// <summary>
        /// 在指定索引处插入坐标点
        /// </summary>
        /// <param name="addPoint">添加坐标点</param>
        /// <param name="insertIndex">插入坐标点索引</param>
        public void AddPoint(PointMapping addPoint, int insertIndex)
        {
            // No duplicate check is made here. List.Insert throws when insertIndex is below 0 or
            // above Count. The cursor is set to the second-to-last index whatever insertIndex was:
            // inserting into 4 points gives 5 points and a cursor of 3.
            this.PointList.Insert(insertIndex, addPoint);
            pathCurrentIndex = this.PointList.Count - 2;
        }

        /// <summary>
        /// 路径删除点
        /// </summary>
        /// <param name="delPoint_GpsPoint">GPS底图点</param>
        public void DelPoint(SPMapEvent.MAPPoint delPoint_GpsPoint)
        {
            // The loop has no break, so when several entries share the GPS point, the last one is
            // removed.
            int delIndex = -1;
            for (int i = 0; i < this.PointList.Count; i++)
            {
                if (this.PointList[i].GpsPoint.Equals(delPoint_GpsPoint))
                {
                    delIndex = i;
                }
            }
            if (delIndex != -1)
            {
                // 删除路径点
                this.PointList.RemoveAt(delIndex);
                if (this.PointList.Count != 0)
                {
                    // The cursor keeps the removed index, which now names the following entry. If
                    // the removed entry was last, the cursor equals Count: deleting index 3 of 4
                    // leaves a cursor of 3 over 3 points, which Current clamps to 2.
                    pathCurrentIndex = delIndex;
                }
                else
                {
                    pathCurrentIndex = -1;
                }
            }
        }

        /// <summary>
        /// 路径修改点
        /// </summary>
        /// <param name="oldPoint_gps">原坐标点</param>
        /// <param name="newPoint_gps">新坐标点</param>
        public void ModPoint(SPMapEvent.MAPPoint oldPoint_gps, SPMapEvent.MAPPoint newPoint_gps)
        {
            // Every entry whose GpsPoint matches is changed, not only the first. MapPoint and the
            // cursor are left as they were.
            for (int i = 0; i < this.PointList.Count; i++)
            {
                if (this.PointList[i].GpsPoint.Equals(oldPoint_gps))
                {
                    this.PointList[i].GpsPoint = newPoint_gps;
                }
            }
        }

    };
}
