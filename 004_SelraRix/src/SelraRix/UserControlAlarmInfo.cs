/*
 * Lists alarm and event records in a six-column list view with localized headers, newest first.
 * ShowAlarmInfo turns one event source into a row: event-type name, timestamp, source ID,
 * sub-device index, description and start or end status. A header click flips one shared sort
 * direction, marks that header with an arrow and shades its column. Show and Hide animate through
 * the native AnimateWindow call and record visibility in bShow.
 */
namespace SelraRix
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class UserControlAlarmInfo : UserControl
    {
        /// <summary>
        /// Set only by Show and Hide; it does not follow Visible changes made any other way.
        /// </summary>
        public bool bShow;
        private IContainer components;
        /// <summary>
        /// Column last shaded by a header click; stays -1 until the first click on a list that has
        /// rows.
        /// </summary>
        private int currentCol = -1;
        private ListView listViewAlarmInfo;
        private GlobalParam m_globalParam;
        /// <summary>
        /// One direction shared by all columns, true meaning ascending; each click flips it,
        /// whichever column is clicked.
        /// </summary>
        private bool sort;

        /// <summary>
        /// InitializeComponent must run first because InitListViewAlarmInfo configures the list
        /// view it creates.
        /// </summary>
        public UserControlAlarmInfo(GlobalParam globalParam)
        {
            this.InitializeComponent();
            this.InitListViewAlarmInfo();
            this.m_globalParam = globalParam;
        }

        public void ChangeList()
        {
            // Needs the six columns added by InitListViewAlarmInfo; rewriting the text also drops
            // any sort arrow.
            this.listViewAlarmInfo.Columns[0].Text = MultiLanguage.ConvertString("String", "EVENT_TYPE", "事件类型");
            this.listViewAlarmInfo.Columns[1].Text = MultiLanguage.ConvertString("String", "EVENT_TIME", "事件发生时刻");
            this.listViewAlarmInfo.Columns[2].Text = MultiLanguage.ConvertString("String", "SOURCE_ID", "源ID");
            this.listViewAlarmInfo.Columns[3].Text = MultiLanguage.ConvertString("String", "SUB_DEVICE_INDEX", "子设备索引号");
            this.listViewAlarmInfo.Columns[4].Text = MultiLanguage.ConvertString("String", "ALARMDESC", "报警描述");
            this.listViewAlarmInfo.Columns[5].Text = MultiLanguage.ConvertString("String", "EVENT_STATUS", "事件状态");
        }

        public void ClearAlarmList()
        {
            // Removes rows only; headers, arrows and currentCol stay as they were.
            this.listViewAlarmInfo.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listViewAlarmInfo = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listViewAlarmInfo
            // 
            this.listViewAlarmInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAlarmInfo.Location = new System.Drawing.Point(0, 0);
            this.listViewAlarmInfo.Name = "listViewAlarmInfo";
            this.listViewAlarmInfo.Size = new System.Drawing.Size(514, 146);
            this.listViewAlarmInfo.TabIndex = 0;
            this.listViewAlarmInfo.UseCompatibleStateImageBehavior = false;
            this.listViewAlarmInfo.View = System.Windows.Forms.View.Details;
            this.listViewAlarmInfo.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAlarmInfo_ColumnClick);
            // 
            // UserControlAlarmInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.listViewAlarmInfo);
            this.Name = "UserControlAlarmInfo";
            this.Size = new System.Drawing.Size(514, 146);
            this.Load += new System.EventHandler(this.UserControlAlarmInfo_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clear drops any columns and rows before the six headers are added; their order must
        /// match the order in which ShowAlarmInfo adds subitems.
        /// </summary>
        private void InitListViewAlarmInfo()
        {
            string text = MultiLanguage.ConvertString("String", "EVENT_TYPE", "事件类型");
            string str2 = MultiLanguage.ConvertString("String", "EVENT_TIME", "事件发生时刻");
            string str3 = MultiLanguage.ConvertString("String", "SOURCE_ID", "源ID");
            string str4 = MultiLanguage.ConvertString("String", "SUB_DEVICE_INDEX", "子设备索引号");
            string str5 = MultiLanguage.ConvertString("String", "ALARMDESC", "报警描述");
            string str6 = MultiLanguage.ConvertString("String", "EVENT_STATUS", "事件状态");
            this.listViewAlarmInfo.GridLines = true;
            this.listViewAlarmInfo.FullRowSelect = true;
            this.listViewAlarmInfo.View = View.Details;
            this.listViewAlarmInfo.Scrollable = true;
            this.listViewAlarmInfo.MultiSelect = false;
            this.listViewAlarmInfo.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.listViewAlarmInfo.GridLines = true;
            this.listViewAlarmInfo.FullRowSelect = true;
            this.listViewAlarmInfo.Clear();
            this.listViewAlarmInfo.Columns.Add(text, 300, HorizontalAlignment.Center);
            this.listViewAlarmInfo.Columns.Add(str2, 300, HorizontalAlignment.Center);
            this.listViewAlarmInfo.Columns.Add(str3, 300, HorizontalAlignment.Center);
            this.listViewAlarmInfo.Columns.Add(str4, 400, HorizontalAlignment.Center);
            this.listViewAlarmInfo.Columns.Add(str5, 300, HorizontalAlignment.Center);
            this.listViewAlarmInfo.Columns.Add(str6, 200, HorizontalAlignment.Center);
            this.listViewAlarmInfo.Visible = true;
        }

        /// <summary>
        /// Each arrow string is the symbol left-padded to four characters, three spaces then the
        /// arrow.
        /// </summary>
        private void listViewAlarmInfo_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            string str = "▼".ToString().PadLeft(4, ' ');
            string str2 = "▲".ToString().PadLeft(4, ' ');
            // The first click switches to ascending with ▲, the next to descending with ▼; TrimEnd
            // strips any earlier arrow and padding first, so arrows never pile up.
            if (!this.sort)
            {
                this.sort = true;
                string str3 = this.listViewAlarmInfo.Columns[e.Column].Text.TrimEnd(new char[] { '▼', '▲', ' ' });
                this.listViewAlarmInfo.Columns[e.Column].Text = str3 + str2;
            }
            else if (this.sort)
            {
                this.sort = false;
                string str4 = this.listViewAlarmInfo.Columns[e.Column].Text.TrimEnd(new char[] { '▼', '▲', ' ' });
                this.listViewAlarmInfo.Columns[e.Column].Text = str4 + str;
            }
            this.listViewAlarmInfo.ListViewItemSorter = new ListViewItemComparer(e.Column, this.sort);
            this.listViewAlarmInfo.Sort();
            int count = this.listViewAlarmInfo.Items.Count;
            // The old column goes back to white and, if a different column was clicked, loses its
            // arrow; this header reset sits inside the row loop, so it runs only when rows exist.
            if (this.currentCol != -1)
            {
                for (int m = 0; m < count; m++)
                {
                    // Must be false, or the item's own style would override the per-cell
                    // BackColor.
                    this.listViewAlarmInfo.Items[m].UseItemStyleForSubItems = false;
                    this.listViewAlarmInfo.Items[m].SubItems[this.currentCol].BackColor = Color.White;
                    if (e.Column != this.currentCol)
                    {
                        this.listViewAlarmInfo.Columns[this.currentCol].Text = this.listViewAlarmInfo.Columns[this.currentCol].Text.TrimEnd(new char[] { '▼', '▲', ' ' });
                    }
                }
            }
            // currentCol is set inside the loop, so it changes only when the list has at least one
            // row.
            for (int i = 0; i < count; i++)
            {
                this.listViewAlarmInfo.Items[i].UseItemStyleForSubItems = false;
                this.listViewAlarmInfo.Items[i].SubItems[e.Column].BackColor = Color.WhiteSmoke;
                this.currentCol = e.Column;
            }
        }

        /// <summary>
        /// These members hide Control.Hide and Control.Show, so a call through a Control reference
        /// runs the base method, without animation or the bShow update.
        /// </summary>
        public void Hide()
        {
            // Hiding animates for 500 ms, showing for 300 ms; AnimateWindow's return value is not
            // used.
            FormEffect.AnimateWindow(base.Handle, 500, 327684);
            this.Visible = false;
            this.bShow = false;
        }

        public void Show()
        {
            FormEffect.AnimateWindow(base.Handle, 300, 262152);
            this.Visible = true;
            this.bShow = true;
        }

        /// <summary>
        /// Sources with a null szID add no row.
        /// </summary>
        public void ShowAlarmInfo(GARNEMEX_Event_Source source)
        {
            if (source.szID != null)
            {
                string str = this.ReturnEventTypeString(source.iEventType);
                string str2 = source.stTime.iYear.ToString();
                string str3 = (source.stTime.iMonth >= 10) ? source.stTime.iMonth.ToString() : ("0" + source.stTime.iMonth.ToString());
                string str4 = (source.stTime.iDay >= 10) ? source.stTime.iDay.ToString() : ("0" + source.stTime.iDay.ToString());
                string str5 = "";
                string str6 = "";
                string str7 = "";
                // Hour, minute and second are padded to two digits, e.g. 9, 7, 3 gives "09:07:03";
                // month and day are padded the same way; year is not padded.
                str5 = (source.stTime.iHour >= 10) ? source.stTime.iHour.ToString() : ("0" + source.stTime.iHour.ToString());
                str6 = (source.stTime.iMinute >= 10) ? source.stTime.iMinute.ToString() : ("0" + source.stTime.iMinute.ToString());
                str7 = (source.stTime.iSecond >= 10) ? source.stTime.iSecond.ToString() : ("0" + source.stTime.iSecond.ToString());
                string str8 = str2 + "-" + str3 + "-" + str4 + " " + str5 + ":" + str6 + ":" + str7;
                string szID = source.szID;
                CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, szID);
                // For types 0x5000 and 0x5001, which ReturnEventTypeString labels with the login
                // and logout keys, the ID is replaced by userGroupInfo text when that is
                // available; getPu has already run on the raw ID.
                if ((source.iEventType == 0x5000) || (source.iEventType == 0x5001))
                {
                    if (this.m_globalParam.userGroupInfo != null)
                    {
                        szID = this.m_globalParam.userGroupInfo.getUserNameAndAccountText(source.szID);
                    }
                }
                string str10 = source.iSubDevIdx.ToString();
                string str11 = source.szEventDesc;
                string str12 = Convert.ToBoolean(source.bEnd) ? MultiLanguage.ConvertString("String", "Event_End", "结束") : MultiLanguage.ConvertString("String", "Event_Start", "开始");
                ListViewItem item = new ListViewItem();
                item.SubItems.Clear();
                item.SubItems[0].Text = str;
                item.SubItems.Add(str8);
                // When getPu returns an object the column reads Name(ID), e.g. Cam1 and ID 42 give
                // Cam1(42); otherwise just the ID.
                if (pu != null)
                {
                    item.SubItems.Add(pu.Name + "(" + szID + ")");
                }
                else
                {
                    item.SubItems.Add(szID);
                }
                item.SubItems.Add(str10);
                item.SubItems.Add(str11);
                item.SubItems.Add(str12);
                // Inserting at index 0 puts the newest event at the top.
                this.listViewAlarmInfo.Items.Insert(0, item);
            }
        }

        /// <summary>
        /// Codes not listed, such as 2 or 0x1013, fall to EVENT_UNKNOWN; only the online and
        /// offline cases pass a fallback text.
        /// </summary>
        private string ReturnEventTypeString(int iEventType)
        {
            switch (iEventType)
            {
                case 1:
                    return MultiLanguage.ConvertDynamicString("EVENT_DISKERROR");

                case 3:
                    return MultiLanguage.ConvertDynamicString("EVENT_FACE");

                case 4:
                    return MultiLanguage.ConvertDynamicString("EVENT_FALLDOWN");

                case 5:
                    return MultiLanguage.ConvertDynamicString("EVENT_SOS");

                case 0x1000:
                    return MultiLanguage.ConvertDynamicString("EVENT_VIDEOLOST");

                case 0x1001:
                    return MultiLanguage.ConvertDynamicString("EVENT_VIDEOMD");

                case 0x1002:
                    return MultiLanguage.ConvertDynamicString("EVENT_VIDEOOCCLUSION");

                case 0x1003:
                    return MultiLanguage.ConvertDynamicString("EVENT_ALERTIN");

                case 0x1004:
                    return MultiLanguage.ConvertDynamicString("EVENT_PERIOD");

                case 0x1005:
                    return MultiLanguage.ConvertDynamicString("EVENT_PUONLINE", "设备上线");

                case 0x1006:
                    return MultiLanguage.ConvertDynamicString("EVENT_PUOFFLINE", "设备下线");

                case 0x1007:
                    return MultiLanguage.ConvertDynamicString("EVENT_LOW_TEMPERATURE");

                case 0x1008:
                    return MultiLanguage.ConvertDynamicString("EVENT_HIGH_TEMPERATURE");

                case 0x1009:
                    return MultiLanguage.ConvertDynamicString("EVENT_SLOWSPEED");

                case 0x100a:
                    return MultiLanguage.ConvertDynamicString("EVENT_OVERSPEED");

                case 0x100b:
                    return MultiLanguage.ConvertDynamicString("EVENT_INTOREGION");

                case 0x100c:
                    return MultiLanguage.ConvertDynamicString("EVENT_OUTREGION");

                case 0x100d:
                    return MultiLanguage.ConvertDynamicString("EVENT_LOWVOLTAGE");

                case 0x100e:
                    return MultiLanguage.ConvertDynamicString("EVENT_HIGHVOLTAGE");

                case 0x100f:
                    return MultiLanguage.ConvertDynamicString("EVENT_DEVICESTILL");

                case 0x1010:
                    return MultiLanguage.ConvertDynamicString("EVENT_DEVICEINVERTED");

                case 0x1011:
                    return MultiLanguage.ConvertDynamicString("EVENT_REMBATTERY");

                case 0x1012:
                    return MultiLanguage.ConvertDynamicString("EVENT_DISASSEMBLE");

                case 0x1014:
                    return MultiLanguage.ConvertDynamicString("EVENT_INTROUTE");

                case 0x1015:
                    return MultiLanguage.ConvertDynamicString("EVENT_OUTROUTE");

                case 0x1016:
                    return MultiLanguage.ConvertDynamicString("EVENT_TAKEOFFHAT");

                case 0x1017:
                    return MultiLanguage.ConvertDynamicString("EVENT_COLLIDEHAT");

                case 0x2000:
                    return MultiLanguage.ConvertDynamicString("EVENT_NRUONLINE");

                case 0x2001:
                    return MultiLanguage.ConvertDynamicString("EVENT_NRUOFFLINE");

                case 0x5000:
                    return MultiLanguage.ConvertDynamicString("EVENT_USERLOGIN");

                case 0x5001:
                    return MultiLanguage.ConvertDynamicString("EVENT_USERLOGOUT");

                default:
                    return MultiLanguage.ConvertDynamicString("EVENT_UNKNOWN");
            }
        }

        private void UserControlAlarmInfo_Load(object sender, EventArgs e)
        {
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// Named AnimateWindow flag values and the user32 import; Show and Hide pass raw numbers
        /// instead of these constants.
        /// </summary>
        internal class FormEffect
        {
            public const int AW_ACTIVATE = 0x20000;
            public const int AW_BLEND = 0x80000;
            public const int AW_CENTER = 0x10;
            public const int AW_HIDE = 0x10000;
            public const int AW_HOR_NEGATIVE = 2;
            public const int AW_HOR_POSITIVE = 1;
            public const int AW_SLIDE = 0x40000;
            public const int AW_VER_NEGATIVE = 8;
            public const int AW_VER_POSITIVE = 4;

            [DllImport("user32.dll")]
            public static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);
        }

        /// <summary>
        /// Orders rows by the text of one column: sort_b true compares x to y for ascending, false
        /// swaps them for descending.
        /// </summary>
        public class ListViewItemComparer : IComparer
        {
            private int col;
            public SortOrder order;
            public bool sort_b;

            /// <summary>
            /// Column 0 with sort_b left false, which Compare treats as descending.
            /// </summary>
            public ListViewItemComparer()
            {
                this.order = SortOrder.Ascending;
                this.col = 0;
            }

            public ListViewItemComparer(int column, bool sort)
            {
                this.order = SortOrder.Ascending;
                this.col = column;
                this.sort_b = sort;
            }

            /// <summary>
            /// A null item compares equal. Each item needs a subitem at col or the indexer throws.
            /// string.Compare works on text in the current culture, so ascending puts 10 before 9.
            /// </summary>
            public int Compare(object x, object y)
            {
                if (this.sort_b)
                {
                    if ((x == null) || (y == null))
                    {
                        return 0;
                    }
                    return string.Compare(((ListViewItem)x).SubItems[this.col].Text, ((ListViewItem)y).SubItems[this.col].Text);
                }
                if ((x == null) || (y == null))
                {
                    return 0;
                }
                return string.Compare(((ListViewItem)y).SubItems[this.col].Text, ((ListViewItem)x).SubItems[this.col].Text);
            }
        }
    }
}
