/*
 * Edits one map region at a time, drawn in a map control. ShowRegion loads a region, links its
 * path manager to the list and limit controls, and draws the paths that already have points. The
 * list selection chooses the path that the limit controls and map clicks act on, and control
 * events write into that path through the manager and set IsModify. m_loading is raised around
 * every programmatic change so that handlers do not take it for user input. InitializationMap must
 * run before ShowRegion, because ShowRegion uses the map without a null check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using SPMapFacade;
using SPMapFacade.SPMap.SPMapEvent;
using SPMapFacade.SPMap.SPMapEvent.SPMAPEventData;
using SPMapFacade.SPMap.SPMapMember.SPMAPLine.SPMAPLineInfo;

namespace ElleVo.PathManager
{
    /// <summary>
    /// 路径管理的右侧页：一个地图区域（电子围栏）的路径列表、所选路径的限制（动作、宽度、速度、缓冲时间）和地图。
    /// 左键在地图上给所选路径加点，右键菜单删除或移动最后一点；“应用”把区域发送到服务器。
    /// 线路区域的路径画成折线，其它区域的路径画成闭合区域。
    /// </summary>
    public class MapRegionPage : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// 正在编辑的区域；m_isNew 表示服务器上还没有它
        /// </summary>
        private MapRegionAPP m_region;
        private bool m_isNew;
        /// <summary>
        /// 路径的值写回控件时不当作用户修改
        /// </summary>
        private bool m_loading;
        /// <summary>
        /// Where the last right-click landed; the move menu item uses it as the new position of the
        /// last point.
        /// </summary>
        private MAPPoint m_rightClickPoint;

        /// <summary>
        /// Null until InitializationMap runs; ClearRegion allows for that, but ShowRegion does not.
        /// </summary>
        public SPMapFacade.Map map;
        private TextBox textBoxRegionName;
        private Button buttonApply;
        private ListView listViewPath;
        private Button buttonAddPath;
        private Button buttonDeletePath;
        private CheckBox checkBoxEnable;
        private TextBox textBoxPathName;
        private TextBox textBoxPathWidth;
        private ComboBox comboBoxPathType;
        private NumericUpDown numericUpDownMaxVel;
        private NumericUpDown numericUpDownMinVel;
        private DigitTextBox tbxBufferTime;
        private Panel panelMap;
        private ContextMenuStrip contextMenuStripMap;

        public MapRegionPage(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();
        }

        /// <summary>
        /// Panels are added fill-first and top-last because docking lays out the last-added control
        /// first; the page stays disabled until a region is shown.
        /// </summary>
        private void InitializeComponent()
        {
            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.AutoSize = true;
            textBoxRegionName = new TextBox();
            textBoxRegionName.Name = "textBoxRegionName";
            textBoxRegionName.Width = 200;
            textBoxRegionName.MaxLength = 63;
            textBoxRegionName.TextChanged += new EventHandler(textBoxRegionName_TextChanged);
            buttonApply = newButton("buttonApply", "应用", buttonApply_Click);
            top.Controls.Add(newLabel("labelRegionName", "区域名称:"));
            top.Controls.Add(textBoxRegionName);
            top.Controls.Add(buttonApply);

            Panel left = new Panel();
            left.Dock = DockStyle.Left;
            left.Width = 260;
            listViewPath = new ListView();
            listViewPath.Name = "listViewPath";
            listViewPath.Dock = DockStyle.Top;
            listViewPath.Height = 150;
            listViewPath.View = View.Details;
            listViewPath.FullRowSelect = true;
            listViewPath.HideSelection = false;
            listViewPath.MultiSelect = false;
            listViewPath.Columns.Add(MultiLanguage.ConvertString("MapRegionPage", "PathName", "路径名称"), 120);
            listViewPath.Columns.Add(MultiLanguage.ConvertString("MapRegionPage", "PathEnable", "使能"), 50);
            listViewPath.Columns.Add(MultiLanguage.ConvertString("MapRegionPage", "PathWidth", "宽度(米)"), 70);
            listViewPath.SelectedIndexChanged += new EventHandler(listViewPath_SelectedIndexChanged);
            FlowLayoutPanel pathButtons = new FlowLayoutPanel();
            pathButtons.Dock = DockStyle.Top;
            pathButtons.AutoSize = true;
            buttonAddPath = newButton("buttonAddPath", "添加路径", buttonAddPath_Click);
            buttonDeletePath = newButton("buttonDeletePath", "删除路径", buttonDeletePath_Click);
            pathButtons.Controls.Add(buttonAddPath);
            pathButtons.Controls.Add(buttonDeletePath);

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Top;
            table.AutoSize = true;
            table.ColumnCount = 2;
            checkBoxEnable = new CheckBox();
            checkBoxEnable.Name = "checkBoxEnable";
            checkBoxEnable.CheckedChanged += new EventHandler(path_Changed);
            textBoxPathName = new TextBox();
            textBoxPathName.Name = "textBoxPathName";
            textBoxPathName.MaxLength = 63;
            textBoxPathName.TextChanged += new EventHandler(path_Changed);
            textBoxPathWidth = new TextBox();
            textBoxPathWidth.Name = "textBoxPathWidth";
            textBoxPathWidth.Leave += new EventHandler(path_Changed);
            comboBoxPathType = new ComboBox();
            comboBoxPathType.Name = "comboBoxPathType";
            comboBoxPathType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPathType.Items.Add(MultiLanguage.ConvertString("MapRegionPage", "ActionNone", "无动作"));
            comboBoxPathType.Items.Add(MultiLanguage.ConvertString("MapRegionPage", "ActionLeave", "离开告警"));
            comboBoxPathType.Items.Add(MultiLanguage.ConvertString("MapRegionPage", "ActionEntry", "进入告警"));
            comboBoxPathType.SelectedIndexChanged += new EventHandler(path_Changed);
            numericUpDownMaxVel = newSpeed("numericUpDownMaxVel");
            numericUpDownMinVel = newSpeed("numericUpDownMinVel");
            tbxBufferTime = new DigitTextBox();
            tbxBufferTime.Name = "tbxBufferTime";
            tbxBufferTime.MaxTextValue = 3600;
            tbxBufferTime.Leave += new EventHandler(path_Changed);
            addRow(table, "labelEnable", "使能:", checkBoxEnable);
            addRow(table, "labelPathName", "路径名称:", textBoxPathName);
            addRow(table, "labelPathWidth", "宽度(米):", textBoxPathWidth);
            addRow(table, "labelPathType", "动作:", comboBoxPathType);
            addRow(table, "labelMaxVel", "最高速度(km/h):", numericUpDownMaxVel);
            addRow(table, "labelMinVel", "最低速度(km/h):", numericUpDownMinVel);
            addRow(table, "labelBufferTime", "缓冲时间(秒):", tbxBufferTime);
            left.Controls.Add(table);
            left.Controls.Add(pathButtons);
            left.Controls.Add(listViewPath);

            panelMap = new Panel();
            panelMap.Name = "panelMap";
            panelMap.Dock = DockStyle.Fill;
            panelMap.BorderStyle = BorderStyle.FixedSingle;

            ToolStripMenuItem deletePoint = new ToolStripMenuItem(MultiLanguage.ConvertString("MapRegionPage", "DeletePoint", "删除最后一点"));
            deletePoint.Name = "toolStripMenuItemDeletePoint";
            deletePoint.Click += new EventHandler(toolStripMenuItemDeletePoint_Click);
            ToolStripMenuItem movePoint = new ToolStripMenuItem(MultiLanguage.ConvertString("MapRegionPage", "MovePoint", "最后一点移到此处"));
            movePoint.Name = "toolStripMenuItemMovePoint";
            movePoint.Click += new EventHandler(toolStripMenuItemMovePoint_Click);
            contextMenuStripMap = new ContextMenuStrip();
            contextMenuStripMap.Items.AddRange(new ToolStripItem[] { deletePoint, movePoint });

            this.Controls.Add(panelMap);
            this.Controls.Add(left);
            this.Controls.Add(top);
            this.Name = "MapRegionPage";
            this.Enabled = false;
        }

        private static Label newLabel(string name, string text)
        {
            Label label = new Label();
            label.Name = name;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = MultiLanguage.ConvertString("MapRegionPage", name, text);
            return label;
        }

        private static Button newButton(string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.AutoSize = true;
            button.Text = MultiLanguage.ConvertString("MapRegionPage", name, text);
            button.Click += click;
            return button;
        }

        private NumericUpDown newSpeed(string name)
        {
            // Speeds range from 0 to 1000 with one decimal place, and every change goes through
            // path_Changed.
            NumericUpDown speed = new NumericUpDown();
            speed.Name = name;
            speed.Maximum = 1000;
            speed.DecimalPlaces = 1;
            speed.ValueChanged += new EventHandler(path_Changed);
            return speed;
        }

        private static void addRow(TableLayoutPanel table, string name, string text, Control control)
        {
            // The table has two columns, so each label and its control make up one row.
            table.Controls.Add(newLabel(name, text));
            table.Controls.Add(control);
        }

        /// <summary>
        /// 第一次显示时在地图面板中创建地图
        /// </summary>
        public void InitializationMap(ref BVManager.CMapHandleInfo mapHandleInfo)
        {
            // The map is created only once; later calls keep it and ignore the new handle info.
            if (map != null)
            {
                return;
            }
            map = new SPMapFacade.Map(panelMap, panelMap.Name, ref mapHandleInfo);
            // The engine raises its events on its own thread: they are handled on the page's thread, where the map's
            // menu opens at the mouse.
            map.MapEvents += (sender, e) => BeginInvoke(new MapEvent.MAPEventHandle(Map_MapEvents), sender, e);
        }

        public MapRegionAPP Region
        {
            get { return m_region; }
        }

        public bool IsNew
        {
            get { return m_isNew; }
        }

        /// <summary>
        /// 显示一个区域：路径列表，路径画在地图上
        /// </summary>
        public void ShowRegion(MapRegionAPP region, bool isNew)
        {
            m_region = region;
            m_isNew = isNew;
            // Loading is flagged so that setting the name box neither writes back into the region
            // nor marks it modified.
            m_loading = true;
            textBoxRegionName.Text = region.Name;
            // The previous region's lines are removed before this region is registered and its
            // paths drawn.
            map.MapLineManagerCmd.ClearMapLine();
            map.MapRegionManageApp.AddMapRegion(region);
            linkControls();
            foreach (MapPathAPP path in region.MapPathAppManage.PathList)
            {
                // Paths without points are not drawn; their line is created by the first left
                // click on the map.
                if (path.PointList.Count > 0)
                {
                    createLine(path);
                }
            }
            // Loading does not count as a change, so the region starts out unmodified.
            region.IsModify = false;
            m_loading = false;
            // No path is selected after loading, so the limit controls are cleared and disabled.
            showPath(null);
            this.Enabled = true;
        }

        /// <summary>
        /// 区域的每条路径与列表和限制控件联动（之后新加的路径由AddPath联动）
        /// </summary>
        private void linkControls()
        {
            // The manager is given the list and every limit control first; PahtLinkage is then
            // called on it.
            m_region.MapPathAppManage.SetLinkageControl(listViewPath, checkBoxEnable, textBoxPathName, textBoxPathWidth, comboBoxPathType, numericUpDownMaxVel, numericUpDownMinVel, tbxBufferTime);
            m_region.MapPathAppManage.PahtLinkage();
        }

        public void ClearRegion()
        {
            m_region = null;
            // Clearing the name and list must not reach the handlers' writes; m_region is already
            // null as well.
            m_loading = true;
            textBoxRegionName.Text = "";
            listViewPath.Items.Clear();
            m_loading = false;
            showPath(null);
            if (map != null)
            {
                map.MapLineManagerCmd.ClearMapLine();
            }
            this.Enabled = false;
        }

        private bool isArea
        {
            // Every region type other than LINE counts as an area, drawn closed in orange; LINE
            // regions are drawn as an open blue polyline.
            get { return m_region.RegionType != BVMapRegionType.LINE; }
        }

        private MAPLineBaseAttribute lineAttribute()
        {
            return new MAPLineBaseAttribute(isArea ? MAPLineColor.BVMAP_COLOR_ORANGE : MAPLineColor.BVMAP_COLOR_BLUE, MAPLineStyle.BVMAP_LINE_STYLE_SOLID, 3, 0.8f);
        }

        private void createLine(MapPathAPP path)
        {
            if (isArea)
            {
                map.CreateAreaLine(path.ID, path.Name, lineAttribute(), path.PointList);
            }
            else
            {
                map.CreateFoldLine(path.ID, path.Name, lineAttribute(), path.PointList);
            }
        }

        /// <summary>
        /// 所选路径
        /// </summary>
        private MapPathAPP selectedPath()
        {
            if (m_region == null || listViewPath.SelectedItems.Count == 0)
            {
                return null;
            }
            // List items carry the path ID in Tag and the selection is single, so only the first
            // selected item matters; without a region or a selection the result is null.
            return m_region.MapPathAppManage.GetPath((string)listViewPath.SelectedItems[0].Tag);
        }

        private void showPath(MapPathAPP path)
        {
            m_loading = true;
            // With a path, only its IsSelect flag is set here; without one, the editors are reset
            // to defaults.
            if (path != null)
            {
                path.IsSelect = true;
            }
            else
            {
                checkBoxEnable.Checked = false;
                textBoxPathName.Text = "";
                textBoxPathWidth.Text = "";
                comboBoxPathType.SelectedIndex = -1;
                numericUpDownMaxVel.Value = 0;
                numericUpDownMinVel.Value = 0;
                tbxBufferTime.Text = "0";
            }
            // The delete button is enabled together with the editors, so it only acts when a path
            // is selected.
            foreach (Control control in new Control[] { checkBoxEnable, textBoxPathName, textBoxPathWidth, comboBoxPathType, numericUpDownMaxVel, numericUpDownMinVel, tbxBufferTime, buttonDeletePath })
            {
                control.Enabled = path != null;
            }
            m_loading = false;
        }

        private void listViewPath_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_loading)
            {
                showPath(selectedPath());
            }
        }

        private void textBoxRegionName_TextChanged(object sender, EventArgs e)
        {
            if (!m_loading && m_region != null)
            {
                m_region.Name = textBoxRegionName.Text;
                m_region.IsModify = true;
            }
        }

        /// <summary>
        /// 用户改了所选路径的一项限制：写入路径
        /// </summary>
        private void path_Changed(object sender, EventArgs e)
        {
            MapPathAPP path = selectedPath();
            // Nothing is written while loading or when no path is selected.
            if (m_loading || path == null)
            {
                return;
            }
            // Raised so that the width box reset below, and any linked control updates, do not
            // re-enter this handler.
            m_loading = true;
            MapPathManageAPP paths = m_region.MapPathAppManage;
            if (sender == checkBoxEnable)
            {
                paths.SetPath(path.ID, checkBoxEnable.Checked);
            }
            else if (sender == textBoxPathName)
            {
                paths.SetPath(path.ID, textBoxPathName.Text);
            }
            else if (sender == textBoxPathWidth)
            {
                double width;
                // Invalid or negative widths are ignored, and the box is always reset to the
                // stored width: typing "abc" over a width of 10 leaves the path at 10 and the box
                // showing 10.
                if (double.TryParse(textBoxPathWidth.Text, out width) && width >= 0)
                {
                    paths.SetPath(path.ID, width);
                }
                textBoxPathWidth.Text = path.PathWidth.ToString();
            }
            else if (sender == comboBoxPathType)
            {
                // No selection (-1) is sent as index 0; the index is cast straight to LimitType,
                // so the order of the three combo items has to match that type.
                paths.SetPath(path.ID, (LimitType)Math.Max(0, comboBoxPathType.SelectedIndex));
            }
            else if (sender == numericUpDownMaxVel)
            {
                paths.SetPathMaxVel(path.ID, (double)numericUpDownMaxVel.Value);
            }
            else if (sender == numericUpDownMinVel)
            {
                paths.SetPathMinVel(path.ID, (double)numericUpDownMinVel.Value);
            }
            else if (sender == tbxBufferTime)
            {
                // Buffer time, like width, is hooked to Leave, so it is applied once the box loses
                // focus rather than on each keystroke.
                paths.SetPath(path.ID, tbxBufferTime.TextValue);
            }
            m_region.IsModify = true;
            m_loading = false;
        }

        private void buttonAddPath_Click(object sender, EventArgs e)
        {
            if (m_region == null)
            {
                return;
            }
            string id = BVSDKAdapter.CreateId();
            // The default name counts the existing paths: with two paths, the new one is the
            // prefix plus 3, for example 路径3.
            string name = MultiLanguage.ConvertString("MapRegionPage", "NewPath", "路径") + (m_region.MapPathAppManage.PathList.Count + 1);
            m_loading = true;
            // Added under m_loading so that the selection change below does not call showPath;
            // showPath is called once at the end.
            m_region.MapPathAppManage.AddPath(name, id, true, 10.0, 0);
            m_region.IsModify = true;
            foreach (ListViewItem item in listViewPath.Items)
            {
                // The new path's list item is found by its ID in Tag and selected, and every other
                // item is deselected.
                item.Selected = (string)item.Tag == id;
            }
            m_loading = false;
            showPath(selectedPath());
        }

        private void buttonDeletePath_Click(object sender, EventArgs e)
        {
            MapPathAPP path = selectedPath();
            if (path == null)
            {
                return;
            }
            // The path's map line is removed by its ID first, and then the path is removed from
            // the manager.
            map.DeleteMapLine(path.ID);
            m_loading = true;
            m_region.MapPathAppManage.DeletePath(path.ID);
            m_region.IsModify = true;
            m_loading = false;
            showPath(null);
        }

        /// <summary>
        /// 地图事件：地图加载完成时移到启动位置；左键给所选路径加点；右键弹出点的菜单
        /// </summary>
        private void Map_MapEvents(IntPtr sender, MAPEventData e)
        {
            // Map initialization centers the view on the configured startup point only when both
            // coordinates are set; MAPPoint takes longitude first.
            if (e.MapEventInfo.MapEventType == MAPEventType.BVMAP_EVENT_TYPE_MAPINI)
            {
                if (m_globalParam.config.StartupLatitude != Configuration.INVALID_POSITION && m_globalParam.config.StartupLongitude != Configuration.INVALID_POSITION)
                {
                    map.SetCenterPoint(new MAPPoint(m_globalParam.config.StartupLongitude, m_globalParam.config.StartupLatitude));
                }
                return;
            }
            MapPathAPP path = selectedPath();
            // Clicks are ignored when no path is selected or the message carries no point.
            if (path == null || e.MapEventInfo.MSGList.Count == 0)
            {
                return;
            }
            MAPPoint point = e.MapEventInfo.MSGList[0] as MAPPoint;
            if (e.MapEventInfo.MapEventType == MAPEventType.BVMAP_EVENT_TYPE_LCLICK)
            {
                PointMapping pointMapping = new PointMapping(point, point);
                // The first click on a path without a line adds the point to the path and creates
                // the line; later clicks extend the existing line through the map, as an area or a
                // polyline.
                if (map.MapLineManagerCmd.GetMapLine(path.ID) == null)
                {
                    path.AddPoint(pointMapping);
                    createLine(path);
                }
                else if (isArea)
                {
                    map.ExtendAreaLine(path.ID, pointMapping);
                }
                else
                {
                    map.ExtendFoldLine(path.ID, pointMapping);
                }
                m_region.IsModify = true;
            }
            else if (e.MapEventInfo.MapEventType == MAPEventType.BVMAP_EVENT_TYPE_RCLICK && path.PointList.Count > 0)
            {
                m_rightClickPoint = point;
                contextMenuStripMap.Show(Cursor.Position);
            }
        }

        private void toolStripMenuItemDeletePoint_Click(object sender, EventArgs e)
        {
            MapPathAPP path = selectedPath();
            if (path == null || path.PointList.Count == 0)
            {
                return;
            }
            // Only the path's last point can be removed; the map is given that point's GPS
            // coordinate.
            MAPPoint last = path.PointList[path.PointList.Count - 1].GpsPoint;
            if (isArea)
            {
                map.DeleteAreaLinePoint(path.ID, last);
            }
            else
            {
                map.DeleteFoldLinePoint(path.ID, last);
            }
            m_region.IsModify = true;
        }

        private void toolStripMenuItemMovePoint_Click(object sender, EventArgs e)
        {
            MapPathAPP path = selectedPath();
            // m_rightClickPoint is set only by a right-click on a selected path that has points,
            // so the move needs such a click first.
            if (path == null || path.PointList.Count == 0 || m_rightClickPoint == null)
            {
                return;
            }
            MAPPoint last = path.PointList[path.PointList.Count - 1].GpsPoint;
            if (isArea)
            {
                // The last point is replaced by the position of the latest right-click.
                map.ModAreaLinePoint(path.ID, last, m_rightClickPoint);
            }
            else
            {
                map.ModFoldLinePoint(path.ID, last, m_rightClickPoint);
            }
            m_region.IsModify = true;
        }

        /// <summary>
        /// 区域（含路径和点）发送到服务器，然后重新读取
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (m_region == null)
            {
                return;
            }
            // A new region is added once and then treated as existing, so a second apply sends a
            // set instead.
            if (m_isNew)
            {
                MapRegionCmd.SendCmdAdd(m_region);
                m_isNew = false;
            }
            else
            {
                MapRegionCmd.SendCmdSet(m_region);
            }
            m_region.IsModify = false;
            // The region list is requested again after sending, so the server's copy is read back.
            MapRegionCmd.SendCmdGetList();
        }
    }
}
