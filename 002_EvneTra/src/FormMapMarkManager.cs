/*
 * A dialog listing the custom map marks held in GlobalParam local data, with one tabbed ListView
 * each for mark points, point lines and mark lines. Each page's Tag holds its ListView and each
 * row's Tag holds its mark object, so mOnSelectMark can go from the selected tab to the selected
 * mark. Double-clicks and context menu items pass the selected mark and an OnOptType to the
 * owner's OnSelectMark callback. When the callback returns true, only the list on the current tab
 * is reloaded. Lists are filled on demand: the point list on load, the others when their tab is
 * selected.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// 地图标记管理器
    /// </summary>
    public class FormMapMarkManager : Form
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public enum OnOptType
        {
            ShowInMapCenter = 0,
            AddMarkPoint,
            EditMarkPointLinePots,
            Edit,

            Del,
        }

        /// <summary>
        /// Callback set by the owner that carries out an operation. It receives the selected mark
        /// in whichever of its three parameters matches the row's type, with the other two null.
        /// For AddMarkPoint all three are null. Returning true tells the menu handler that the data
        /// changed and the current list must be reloaded. The double-click path ignores the return
        /// value.
        /// </summary>
        public Func<SelraRix.CustomMapMarkPoint, SelraRix.CustomMapMarkPointLine, SelraRix.CustomMapMarkLine, OnOptType, bool> OnSelectMark;

        /// <summary>
        /// Holds the form that Instance last returned.
        /// </summary>
        static FormMapMarkManager smInstance = null;

        private System.ComponentModel.IContainer components;
        private TabControl mTabControl;
        private TabPage mPageMarkPoint;
        private TabPage mPageMarkPointLine;
        private TabPage mPageMarkLine;
        private ListView mListViewMarkPoint;
        private ListView mListViewMarkPointLine;
        private ListView mListViewMarkLine;
        private ContextMenuStrip mMenu;
        private ToolStripMenuItem mMenuItemShowMapCenter;
        private ToolStripMenuItem mMenuItemEdit;
        private ToolStripMenuItem mMenuItemDel;
        private ToolStripMenuItem mMenuItemAddMarkPoint;
        private ToolStripMenuItem mMenuItemEditPotintLinePot;

        /// <summary>
        /// Makes a new form when none exists or the stored one has no window handle. A closed form
        /// has no handle, and neither does one that was never shown, so two calls made before the
        /// first form is shown return two different forms.
        /// </summary>
        public static FormMapMarkManager Instance()
        {
            if (smInstance == null || !smInstance.IsHandleCreated)
            {
                smInstance = new FormMapMarkManager();
            }

            return smInstance;
        }

        /// <summary>
        /// These default texts are passed as the fallback argument to MultiLanguage.ConvertString
        /// in the constructor.
        /// </summary>
        private string mMarkTypePoint = "标记点";
        private string mMarkTypePointLine = "标记点连线";
        private string mMarkTypeLine = "标记线";

        private FormMapMarkManager()
        {
            // Must run first, because the list views, pages and menu configured below are created
            // here.
            this.InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.MinimizeBox = this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            

            {
                var tmpClassName = this.GetType().Name;

                mMarkTypePoint = MultiLanguage.ConvertString(tmpClassName, "MapMarkManageMarkPoint", mMarkTypePoint);
                mMarkTypePointLine = MultiLanguage.ConvertString(tmpClassName, "MapMarkManageMarkPointLine", mMarkTypePointLine);
                mMarkTypeLine = MultiLanguage.ConvertString(tmpClassName, "MapMarkManageMarkLine", mMarkTypeLine);

                //初始化表格
                //标题
                var strName = MultiLanguage.ConvertString("FormMapMarkManager", "strName", "名称");
                var strLongitude = MultiLanguage.ConvertString("FormMapMarkManager", "strLongitude", "经度");
                var strLatitude = MultiLanguage.ConvertString("FormMapMarkManager", "strLatitude", "纬度");
                var strWidth = MultiLanguage.ConvertString("FormMapMarkManager", "strWidth", "宽度");
                var strOpacity = MultiLanguage.ConvertString("FormMapMarkManager", "strOpacity", "不透明度");
                var strCount = MultiLanguage.ConvertString("FormMapMarkManager", "strNumberOfConstituentMarkers", "组成标记数");
                var strDescription = MultiLanguage.ConvertString("FormMapMarkManager", "strDescription", "描述");
                var strPoints = MultiLanguage.ConvertString("FormMapMarkManager", "strPoints", "点数");

                // Single selection matters because mOnSelectMark reads only SelectedItems[0]. All
                // three lists share mMenu, which is why mMenu_Opening checks SourceControl.
                mListViewMarkPoint.MultiSelect = false;
                mListViewMarkPoint.FullRowSelect = true;
                mListViewMarkPoint.View = View.Details;
                mListViewMarkPoint.ContextMenuStrip = mMenu;
                // Each list gets its own sorter instance, so the sort column and order are kept
                // per list.
                mListViewMarkPoint.ListViewItemSorter = new ListViewColumnSorter();
                mListViewMarkPoint.ColumnClick += mOnListViewColumnClick;
                mListViewMarkPoint.Columns.AddRange(new ColumnHeader[] 
                {
                    new ColumnHeader() {
                        Text = strName,
                        Width = 80
                    },
                    new ColumnHeader() {
                        Text = strLongitude,
                        Width = 160
                    },
                    new ColumnHeader() {
                        Text = strLatitude,
                        Width = 160
                    }
                });

                // The column order must match the subitem order built in mLoadMarkPointLine: name,
                // weight, opacity, point count, description.
                mListViewMarkPointLine.MultiSelect = false;
                mListViewMarkPointLine.FullRowSelect = true;
                mListViewMarkPointLine.View = View.Details;
                mListViewMarkPointLine.ContextMenuStrip = mMenu;
                mListViewMarkPointLine.ListViewItemSorter = new ListViewColumnSorter();
                mListViewMarkPointLine.ColumnClick += mOnListViewColumnClick;
                mListViewMarkPointLine.Columns.AddRange(new ColumnHeader[] 
                {
                    new ColumnHeader() {
                        Text = strName,
                        Width = 80
                    },
                    new ColumnHeader() {
                        Text = strWidth,
                        Width = 80
                    },
                    new ColumnHeader() {
                        Text = strOpacity,
                        Width = 80
                    },
                    new ColumnHeader() {
                         Text = strCount,
                        Width = 120
                    },
                    new ColumnHeader() {
                         Text = strDescription,
                        Width = 200
                    },
                });

                // The column order must match the subitem order built in mLoadMarkLine.
                mListViewMarkLine.MultiSelect = false;
                mListViewMarkLine.FullRowSelect = true;
                mListViewMarkLine.View = View.Details;
                mListViewMarkLine.ContextMenuStrip = mMenu;
                mListViewMarkLine.ListViewItemSorter = new ListViewColumnSorter();
                mListViewMarkLine.ColumnClick += mOnListViewColumnClick;
                mListViewMarkLine.Columns.AddRange(new ColumnHeader[] 
                {
                    new ColumnHeader() {
                        Text = strName,
                        Width = 80
                    },
                    new ColumnHeader() {
                        Text = strWidth,
                        Width = 80
                    },
                    new ColumnHeader() {
                        Text = strOpacity,
                        Width = 80
                    },
                    new ColumnHeader() {
                         Text = strPoints,
                        Width = 80
                    },
                    new ColumnHeader() {
                         Text = strDescription,
                        Width = 200
                    },
                });

                // mOnSelectMark finds the active list through SelectedTab.Tag, so any new tab
                // needs its ListView stored here in the same way.
                mPageMarkPoint.Tag = mListViewMarkPoint;
                mPageMarkPointLine.Tag = mListViewMarkPointLine;
                mPageMarkLine.Tag = mListViewMarkLine;
            }
        }

        /// <summary>
        /// Clicking the current sort column flips the order; clicking another column sorts it
        /// ascending. The sorter starts at column 0 with Order None. So a first click on column 0
        /// takes the flip branch, and None is not Ascending, so the result is Ascending. A first
        /// click on column 2 sets column 2 ascending, and a second click on it makes it descending.
        /// </summary>
        private void mOnListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            var listView = sender as ListView;
            if (listView == null)
            {
                return;
            }

            var sorter = listView.ListViewItemSorter as ListViewColumnSorter;
            if (sorter == null)
            {
                return;
            }

            if (e.Column == sorter.SortColumn)
            {
                // 重新排列排序顺序
                sorter.Order = sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                
            }
            else
            {
                //排列排序列，默认设置为由小到大
                sorter.SortColumn = e.Column;
                sorter.Order = SortOrder.Ascending;
            }
            // 用新的排序方法对ListView排序
            listView.Sort();
        }

        /// <summary>
        /// Rebuilds the point list from GlobalParam. Rows are collected first and added with a
        /// single AddRange. Clearing first keeps repeated loads from duplicating rows. A null or
        /// empty PointList leaves the view empty. Longitude and latitude use the default ToString,
        /// which ListViewColumnSorter parses back as numbers when sorting.
        /// </summary>
        private void mLoadMarkPoint()
        {
            var tmpGlobalParam = GlobalParam.GetInstance();
            if (tmpGlobalParam == null)
            {
                return;
            }

            // The clear comes after the GlobalParam check, so when GetInstance returns null the
            // old rows stay on screen.
            mListViewMarkPoint.Items.Clear();
            var tmpItemLst = new List<ListViewItem>();

            var tmpMarkPointList = tmpGlobalParam.localData.mapCustomMarkPoint.PointList;
            if (tmpMarkPointList != null && tmpMarkPointList.Count > 0)
            {
                foreach (var item in tmpMarkPointList)
                {
                    tmpItemLst.Add(new ListViewItem(new string[] 
                    {
                        item.Name,
                        item.Pos.dLng.ToString(),
                        item.Pos.dLat.ToString(),
                    }, -1)
                    {
                        // The Tag carries the mark object itself, which mOnSelectMark later hands
                        // to OnSelectMark.
                        Tag = item
                    });
                } 
            }

            mListViewMarkPoint.Items.AddRange(tmpItemLst.ToArray());
        }

        /// <summary>
        /// Same pattern as mLoadMarkPoint for point lines. The fourth column shows how many points
        /// the line is built from.
        /// </summary>
        private void mLoadMarkPointLine()
        {
            var tmpGlobalParam = GlobalParam.GetInstance();
            if (tmpGlobalParam == null)
            {
                return;
            }

            mListViewMarkPointLine.Items.Clear();
            var tmpItemLst = new List<ListViewItem>();

            var tmpMarkPointLineList = tmpGlobalParam.localData.mapCustomMarkPointLine.LineList;
            if (tmpMarkPointLineList != null && tmpMarkPointLineList.Count > 0)
            {
                foreach (var item in tmpMarkPointLineList)
                {
                    tmpItemLst.Add(new ListViewItem(new string[] 
                    {
                        item.Name,
                        item.Option.iWeight.ToString(),
                        item.Option.fOpacity.ToString(),
                        item.PointList.Count.ToString(),
                        item.Desc,
                    }, -1)
                    {
                        Tag = item
                    });
                } 
            }

            mListViewMarkPointLine.Items.AddRange(tmpItemLst.ToArray());
        }

        /// <summary>
        /// Same pattern as mLoadMarkPointLine, but reads mapCustomMarkLine.
        /// </summary>
        private void mLoadMarkLine()
        {
            var tmpGlobalParam = GlobalParam.GetInstance();
            if (tmpGlobalParam == null)
            {
                return;
            }

            mListViewMarkLine.Items.Clear();
            var tmpItemLst = new List<ListViewItem>();

            var tmpMarkLineList = tmpGlobalParam.localData.mapCustomMarkLine.LineList;
            if (tmpMarkLineList != null && tmpMarkLineList.Count > 0)
            {
                foreach (var item in tmpMarkLineList)
                {
                    tmpItemLst.Add(new ListViewItem(new string[] 
                    {
                        item.Name,
                        item.Option.iWeight.ToString(),
                        item.Option.fOpacity.ToString(),
                        item.PointList.Count.ToString(),
                        item.Desc,
                    }, -1)
                    {
                        Tag = item
                    });
                }
                   
            }

            mListViewMarkLine.Items.AddRange(tmpItemLst.ToArray());
        }

        /// <summary>
        /// base.OnLoad raises Load, so ChangeLanguage runs before the point list is filled. Only
        /// the point list is loaded here because its tab is selected at index 0. The other lists
        /// wait for SelectedIndexChanged.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.mLoadMarkPoint();
        }

        /// <summary>
        /// Reloads on every tab switch, so changes made while another tab was showing appear when
        /// the user comes back.
        /// </summary>
        private void mTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mTabControl.SelectedTab == mPageMarkPoint)
            {
                mLoadMarkPoint();
            }
            else if (mTabControl.SelectedTab == mPageMarkPointLine)
            {
                mLoadMarkPointLine();
            }
            else if (mTabControl.SelectedTab == mPageMarkLine)
            {
                mLoadMarkLine();
            }
        }

        /// <summary>
        /// All three lists are wired to this handler. It always requests ShowInMapCenter, and does
        /// nothing if no row is selected or no callback is set.
        /// </summary>
        private void mListViewMarkPoint_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SelraRix.CustomMapMarkPoint point;
            SelraRix.CustomMapMarkPointLine potLine;
            SelraRix.CustomMapMarkLine line;
            if (this.mOnSelectMark(out point, out potLine, out line)
                && this.OnSelectMark != null)
            {
                this.OnSelectMark(point, potLine, line, OnOptType.ShowInMapCenter);
            }
        }

        /// <summary>
        /// Returns true when the active tab's list has a selected row with a non-null Tag. The as
        /// casts sort that Tag into the matching out parameter. For example, a row from the point
        /// list sets point and leaves potLine and line null. In every other case it returns false
        /// with all three null.
        /// </summary>
        private bool mOnSelectMark(out SelraRix.CustomMapMarkPoint point, out SelraRix.CustomMapMarkPointLine potLine, out SelraRix.CustomMapMarkLine line)
        {
            var tmpListView = mTabControl.SelectedTab.Tag as ListView;
            if (tmpListView != null)
            {
                var tmpSelItems = tmpListView.SelectedItems;
                if (tmpSelItems.Count > 0)
                {
                    var item = tmpSelItems[0];
                    if (item != null && item.Tag != null)
                    {
                        //得到并且输出
                        point = item.Tag as SelraRix.CustomMapMarkPoint;
                        potLine = item.Tag as SelraRix.CustomMapMarkPointLine;
                        line = item.Tag as SelraRix.CustomMapMarkLine;
                        return true;
                    }
                }
            }

            point = null;
            potLine = null;
            line = null;
            return false;
        }

        /// <summary>
        /// Adding a point is offered only on the point list, and editing a line's points only on
        /// the point-line list. Show, edit and delete stay visible on all lists.
        /// </summary>
        private void mMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mMenu == sender)
            {
                mMenuItemAddMarkPoint.Visible = mMenu.SourceControl == mListViewMarkPoint;
                mMenuItemEditPotintLinePot.Visible = mMenu.SourceControl == mListViewMarkPointLine;
            }
        }

        private void mOnMenuItemClick(object sender, EventArgs e)
        {
            // Adding needs no selected row, so the callback gets three nulls. On success the point
            // list is reloaded even if another tab is showing.
            if (mMenuItemAddMarkPoint == sender)
            {
                if (this.OnSelectMark((SelraRix.CustomMapMarkPoint)null, null, null, OnOptType.AddMarkPoint))
                {
                    this.mLoadMarkPoint();
                }
            }
            else
            {
                SelraRix.CustomMapMarkPoint point;
                SelraRix.CustomMapMarkPointLine potLine;
                SelraRix.CustomMapMarkLine line;
                // Every other item needs a selected row; without one the click does nothing.
                if (this.mOnSelectMark(out point, out potLine, out line))
                {
                    //获取操作类型
                    var tmpOptType = OnOptType.ShowInMapCenter;
                    if (mMenuItemShowMapCenter == sender)
                    {
                        tmpOptType = OnOptType.ShowInMapCenter;
                    }
                    else if (mMenuItemEdit == sender)
                    {
                        tmpOptType = OnOptType.Edit;
                    }
                    else if (mMenuItemDel == sender)
                    {
                        tmpOptType = OnOptType.Del;
                    }
                    else if (mMenuItemEditPotintLinePot == sender)
                    {
                        tmpOptType = OnOptType.EditMarkPointLinePots;
                    }
                    //操作
                    if (this.OnSelectMark != null
                        && this.OnSelectMark(point, potLine, line, tmpOptType))
                    {
                        //区分
                        if (mTabControl.SelectedTab == mPageMarkPoint)
                        {
                            mLoadMarkPoint();
                        }
                        else if (mTabControl.SelectedTab == mPageMarkPointLine)
                        {
                            mLoadMarkPointLine();
                        }
                        else if (mTabControl.SelectedTab == mPageMarkLine)
                        {
                            mLoadMarkLine();
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; applies the translated texts and fonts.
        /// </summary>
        private void FormMapMarkManager_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Virtual so that a derived form can replace or extend the language update.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The three lists share one double-click handler, and the five menu items
        /// share mOnMenuItemClick, which tells them apart by sender.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mTabControl = new System.Windows.Forms.TabControl();
            this.mPageMarkPoint = new System.Windows.Forms.TabPage();
            this.mListViewMarkPoint = new System.Windows.Forms.ListView();
            this.mPageMarkPointLine = new System.Windows.Forms.TabPage();
            this.mListViewMarkPointLine = new System.Windows.Forms.ListView();
            this.mPageMarkLine = new System.Windows.Forms.TabPage();
            this.mListViewMarkLine = new System.Windows.Forms.ListView();
            this.mMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mMenuItemShowMapCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.mMenuItemAddMarkPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.mMenuItemEditPotintLinePot = new System.Windows.Forms.ToolStripMenuItem();
            this.mMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.mTabControl.SuspendLayout();
            this.mPageMarkPoint.SuspendLayout();
            this.mPageMarkPointLine.SuspendLayout();
            this.mPageMarkLine.SuspendLayout();
            this.mMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mTabControl
            // 
            this.mTabControl.Controls.Add(this.mPageMarkPoint);
            this.mTabControl.Controls.Add(this.mPageMarkPointLine);
            this.mTabControl.Controls.Add(this.mPageMarkLine);
            this.mTabControl.Location = new System.Drawing.Point(0, 0);
            this.mTabControl.Name = "mTabControl";
            this.mTabControl.SelectedIndex = 0;
            this.mTabControl.Size = new System.Drawing.Size(623, 361);
            this.mTabControl.TabIndex = 3;
            this.mTabControl.SelectedIndexChanged += new System.EventHandler(this.mTabControl_SelectedIndexChanged);
            // 
            // mPageMarkPoint
            // 
            this.mPageMarkPoint.Controls.Add(this.mListViewMarkPoint);
            this.mPageMarkPoint.Location = new System.Drawing.Point(4, 22);
            this.mPageMarkPoint.Name = "mPageMarkPoint";
            this.mPageMarkPoint.Padding = new System.Windows.Forms.Padding(3);
            this.mPageMarkPoint.Size = new System.Drawing.Size(615, 335);
            this.mPageMarkPoint.TabIndex = 0;
            this.mPageMarkPoint.Text = "标记点";
            this.mPageMarkPoint.UseVisualStyleBackColor = true;
            // 
            // mListViewMarkPoint
            // 
            this.mListViewMarkPoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mListViewMarkPoint.Location = new System.Drawing.Point(3, 3);
            this.mListViewMarkPoint.Name = "mListViewMarkPoint";
            this.mListViewMarkPoint.Size = new System.Drawing.Size(609, 329);
            this.mListViewMarkPoint.TabIndex = 0;
            this.mListViewMarkPoint.UseCompatibleStateImageBehavior = false;
            this.mListViewMarkPoint.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mListViewMarkPoint_MouseDoubleClick);
            // 
            // mPageMarkPointLine
            // 
            this.mPageMarkPointLine.Controls.Add(this.mListViewMarkPointLine);
            this.mPageMarkPointLine.Location = new System.Drawing.Point(4, 22);
            this.mPageMarkPointLine.Name = "mPageMarkPointLine";
            this.mPageMarkPointLine.Padding = new System.Windows.Forms.Padding(3);
            this.mPageMarkPointLine.Size = new System.Drawing.Size(615, 335);
            this.mPageMarkPointLine.TabIndex = 1;
            this.mPageMarkPointLine.Text = "标记点连线";
            this.mPageMarkPointLine.UseVisualStyleBackColor = true;
            // 
            // mListViewMarkPointLine
            // 
            this.mListViewMarkPointLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mListViewMarkPointLine.Location = new System.Drawing.Point(3, 3);
            this.mListViewMarkPointLine.Name = "mListViewMarkPointLine";
            this.mListViewMarkPointLine.Size = new System.Drawing.Size(609, 329);
            this.mListViewMarkPointLine.TabIndex = 1;
            this.mListViewMarkPointLine.UseCompatibleStateImageBehavior = false;
            this.mListViewMarkPointLine.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mListViewMarkPoint_MouseDoubleClick);
            // 
            // mPageMarkLine
            // 
            this.mPageMarkLine.Controls.Add(this.mListViewMarkLine);
            this.mPageMarkLine.Location = new System.Drawing.Point(4, 22);
            this.mPageMarkLine.Name = "mPageMarkLine";
            this.mPageMarkLine.Padding = new System.Windows.Forms.Padding(3);
            this.mPageMarkLine.Size = new System.Drawing.Size(615, 335);
            this.mPageMarkLine.TabIndex = 2;
            this.mPageMarkLine.Text = "标记线";
            this.mPageMarkLine.UseVisualStyleBackColor = true;
            // 
            // mListViewMarkLine
            // 
            this.mListViewMarkLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mListViewMarkLine.Location = new System.Drawing.Point(3, 3);
            this.mListViewMarkLine.Name = "mListViewMarkLine";
            this.mListViewMarkLine.Size = new System.Drawing.Size(609, 329);
            this.mListViewMarkLine.TabIndex = 0;
            this.mListViewMarkLine.UseCompatibleStateImageBehavior = false;
            this.mListViewMarkLine.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mListViewMarkPoint_MouseDoubleClick);
            // 
            // mMenu
            // 
            this.mMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mMenuItemShowMapCenter,
            this.mMenuItemAddMarkPoint,
            this.mMenuItemEditPotintLinePot,
            this.mMenuItemEdit,
            this.mMenuItemDel});
            this.mMenu.Name = "mMenu";
            this.mMenu.Size = new System.Drawing.Size(161, 114);
            this.mMenu.Opening += new System.ComponentModel.CancelEventHandler(this.mMenu_Opening);
            // 
            // mMenuItemShowMapCenter
            // 
            this.mMenuItemShowMapCenter.Name = "mMenuItemShowMapCenter";
            this.mMenuItemShowMapCenter.Size = new System.Drawing.Size(160, 22);
            this.mMenuItemShowMapCenter.Text = "显示标记";
            this.mMenuItemShowMapCenter.Click += new System.EventHandler(this.mOnMenuItemClick);
            // 
            // mMenuItemAddMarkPoint
            // 
            this.mMenuItemAddMarkPoint.Name = "mMenuItemAddMarkPoint";
            this.mMenuItemAddMarkPoint.Size = new System.Drawing.Size(160, 22);
            this.mMenuItemAddMarkPoint.Text = "添加标记点";
            this.mMenuItemAddMarkPoint.Click += new System.EventHandler(this.mOnMenuItemClick);
            // 
            // mMenuItemEditPotintLinePot
            // 
            this.mMenuItemEditPotintLinePot.Name = "mMenuItemEditPotintLinePot";
            this.mMenuItemEditPotintLinePot.Size = new System.Drawing.Size(160, 22);
            this.mMenuItemEditPotintLinePot.Text = "编辑标记点组成";
            this.mMenuItemEditPotintLinePot.Click += new System.EventHandler(this.mOnMenuItemClick);
            // 
            // mMenuItemEdit
            // 
            this.mMenuItemEdit.Name = "mMenuItemEdit";
            this.mMenuItemEdit.Size = new System.Drawing.Size(160, 22);
            this.mMenuItemEdit.Text = "修改标记";
            this.mMenuItemEdit.Click += new System.EventHandler(this.mOnMenuItemClick);
            // 
            // mMenuItemDel
            // 
            this.mMenuItemDel.Name = "mMenuItemDel";
            this.mMenuItemDel.Size = new System.Drawing.Size(160, 22);
            this.mMenuItemDel.Text = "删除标记";
            this.mMenuItemDel.Click += new System.EventHandler(this.mOnMenuItemClick);
            // 
            // FormMapMarkManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 361);
            this.Controls.Add(this.mTabControl);
            this.Name = "FormMapMarkManager";
            this.Text = "自定义标记管理";
            this.Load += new System.EventHandler(this.FormMapMarkManager_Load);
            this.mTabControl.ResumeLayout(false);
            this.mPageMarkPoint.ResumeLayout(false);
            this.mPageMarkPointLine.ResumeLayout(false);
            this.mPageMarkLine.ResumeLayout(false);
            this.mMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
