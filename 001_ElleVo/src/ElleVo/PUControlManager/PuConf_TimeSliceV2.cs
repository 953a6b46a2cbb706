/*
 * Provides the weekly schedule grid: seven day rows by six period columns, each cell holding one
 * begin and end time of day. date_Time_Check is an immutable second-of-day value clamped to a
 * single day. Date_Time_Check pairs two of them and converts the pair to the device's
 * GARNEMEX_DayTimeSlice, and EnumExtension supplies day and period names. ShowSlice loads device
 * slices into the cells, cell clicks and SetFocus move the highlighted cell and raise
 * AfterClickCell, and SameSet copies one day to all the others. A cell counts as set only when its
 * begin is earlier than its end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 时间段枚举的序号和显示名称
    /// </summary>
    public static class EnumExtension
    {
        /// <summary>
        /// Fallback names indexed by the enum's numeric value; the Sunday entry sits at index 0.
        /// </summary>
        private static readonly string[] s_weekNames = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
        private static readonly string[] s_periodNames = { "时段1", "时段2", "时段3", "时段4", "时段5", "时段6" };

        /// <summary>
        /// Convert.ToInt32 gives the enum's underlying number; for example, the third member of a
        /// default-numbered enum gives 2.
        /// </summary>
        public static int EnumToInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }

        public static string EnumTranslate(this PuConf_TimeSlice.Enum_Week value)
        {
            // The member name is the translation key. The numeric value must be 0 to 6, or the
            // fallback lookup throws.
            return MultiLanguage.ConvertString("puConf_TimeSlice", value.ToString(), s_weekNames[value.EnumToInt()]);
        }

        public static string EnumTranslate(this PuConf_TimeSlice.Enum_Period value)
        {
            // Same as the week version, but the value must be 0 to 5 to index the six period
            // names.
            return MultiLanguage.ConvertString("puConf_TimeSlice", value.ToString(), s_periodNames[value.EnumToInt()]);
        }
    }

    /// <summary>
    /// 一天中的时刻（秒），从 00:00:00 (Zero) 到 23:59:59 (Max)，可与 DateTime 互相转换
    /// </summary>
    public class date_Time_Check
    {
        /// <summary>
        /// The step for add and minus: one minute, in seconds.
        /// </summary>
        private const int STEP = 60;
        /// <summary>
        /// Always between 0 and 86399, because both constructors pass through the clamp and nothing
        /// writes the field afterwards.
        /// </summary>
        private readonly int m_seconds;

        public static readonly date_Time_Check Zero = new date_Time_Check(0);
        public static readonly date_Time_Check Max = new date_Time_Check(24 * 3600 - 1);

        public date_Time_Check(int seconds)
        {
            // Out-of-range input is clamped, not rejected: 90000 becomes 86399 (23:59:59) and -30
            // becomes 0.
            m_seconds = Math.Max(0, Math.Min(seconds, 24 * 3600 - 1));
        }

        /// <summary>
        /// Example: (8, 30, 15) gives 30615 seconds, while (25, 0, 0) gives 90000 and is clamped to
        /// 23:59:59.
        /// </summary>
        public date_Time_Check(int hour, int minute, int second)
            : this(hour * 3600 + minute * 60 + second)
        {
        }

        public int Hour { get { return m_seconds / 3600; } }
        public int Minute { get { return m_seconds / 60 % 60; } }
        public int Second { get { return m_seconds % 60; } }

        /// <summary>
        /// 向后一分钟（不超过 Max）
        /// </summary>
        public date_Time_Check add()
        {
            // From 23:59:30 (86370), the sum 86430 is clamped back to 86399.
            return new date_Time_Check(m_seconds + STEP);
        }

        /// <summary>
        /// 向前一分钟（不早于 Zero）
        /// </summary>
        public date_Time_Check minus()
        {
            // From 00:00:30, the result -30 is clamped to 0.
            return new date_Time_Check(m_seconds - STEP);
        }

        /// <summary>
        /// 今天的这个时刻
        /// </summary>
        public DateTime dateTime()
        {
            // The date part is always today's date; only the time of day carries information.
            return DateTime.Today.AddSeconds(m_seconds);
        }

        public static explicit operator date_Time_Check(DateTime time)
        {
            // Fractional seconds are dropped: 08:30:15.900 becomes 30615.
            return new date_Time_Check((int)time.TimeOfDay.TotalSeconds);
        }

        private static int compare(date_Time_Check a, date_Time_Check b)
        {
            // Two nulls compare equal, and a null sorts before any value, so the operators work
            // with null on either side.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b) ? 0 : (ReferenceEquals(a, null) ? -1 : 1);
            }
            return a.m_seconds.CompareTo(b.m_seconds);
        }

        public static bool operator ==(date_Time_Check a, date_Time_Check b) { return compare(a, b) == 0; }
        public static bool operator !=(date_Time_Check a, date_Time_Check b) { return compare(a, b) != 0; }
        public static bool operator <(date_Time_Check a, date_Time_Check b) { return compare(a, b) < 0; }
        public static bool operator >(date_Time_Check a, date_Time_Check b) { return compare(a, b) > 0; }
        public static bool operator <=(date_Time_Check a, date_Time_Check b) { return compare(a, b) <= 0; }
        public static bool operator >=(date_Time_Check a, date_Time_Check b) { return compare(a, b) >= 0; }

        public override bool Equals(object obj)
        {
            // Any object that is not a date_Time_Check becomes null here and therefore compares
            // unequal.
            return compare(this, obj as date_Time_Check) == 0;
        }

        public override int GetHashCode()
        {
            // Equal values hold the same seconds, so this hash stays consistent with Equals.
            return m_seconds;
        }

        public override string ToString()
        {
            // Seconds are not shown, so 23:59:59 and 23:59:00 both display as "23:59" even though
            // they compare unequal.
            return string.Format("{0:D2}:{1:D2}", Hour, Minute);
        }
    }

    /// <summary>
    /// 一个时间段的起止时刻
    /// </summary>
    public class Date_Time_Check
    {
        /// <summary>
        /// Sharing date_Time_Check instances between pairs is sound because they cannot change
        /// after construction.
        /// </summary>
        public date_Time_Check begin = date_Time_Check.Zero;
        public date_Time_Check end = date_Time_Check.Zero;

        public GARNEMEX_DayTimeSlice dayTimeSlice
        {
            get
            {
                GARNEMEX_DayTimeSlice slice = new GARNEMEX_DayTimeSlice();
                // Hours are 0 to 23 and minutes and seconds 0 to 59, so none of the byte casts
                // truncate.
                slice.cHourBegin = (byte)begin.Hour;
                slice.cMinuteBegin = (byte)begin.Minute;
                slice.cSecondBegin = (byte)begin.Second;
                slice.cHourEnd = (byte)end.Hour;
                slice.cMinuteEnd = (byte)end.Minute;
                slice.cSecondEnd = (byte)end.Second;
                return slice;
            }
        }
    }
}

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 一周七天、每天六个时间段的表格。每格显示一个时间段，点击某格选中它
    /// </summary>
    public class PuConf_TimeSliceV2 : UserControl
    {
        private const int WEEK_COUNT = 7;
        private const int PERIOD_COUNT = 6;

        /// <summary>
        /// AfterClickCell is raised with the selected cell after a click or a SetFocus call.
        /// </summary>
        public delegate void DeleAfterClick(RectangleWeekData sender);
        public event DeleAfterClick AfterClickCell;

        /// <summary>
        /// Indexed [week][period], 7 by 6, and filled in the constructor.
        /// </summary>
        private RectangleWeekData[][] m_cells;
        private Label[] m_weekLabels = new Label[WEEK_COUNT];
        private Label[] m_periodLabels = new Label[PERIOD_COUNT];
        private RectangleWeekData m_focusCell;
        /// <summary>
        /// Set to true by changeLanguage; until then the headers show the raw enum member names.
        /// </summary>
        private bool m_isLanguageChanged = false;

        /// <summary>
        /// 表格中的一格：一个时间段
        /// </summary>
        public class RectangleWeekData : Label
        {
            /// <summary>
            /// Records the cell's week and period so the shared click handler can locate it.
            /// </summary>
            public PuConf_TimeSlice.TimeSliceDes m_timeSliceDes;
            /// <summary>
            /// Each cell owns its own pair object; SetDateTime, Clean, Fill, ShowSlice and SameSet
            /// only replace its begin and end.
            /// </summary>
            public Date_Time_Check dtTime = new Date_Time_Check();

            public RectangleWeekData(int iWeek, int iPeriod)
            {
                m_timeSliceDes = new PuConf_TimeSlice.TimeSliceDes(iWeek, iPeriod);
                this.BorderStyle = BorderStyle.FixedSingle;
                this.TextAlign = ContentAlignment.MiddleCenter;
                this.Margin = new Padding(1);
                this.Dock = DockStyle.Fill;
                // A new cell starts at 00:00 to 00:00, which is not a valid range, so it shows
                // blank.
                UpdateDisplay();
            }

            public DateTime begin
            {
                get { return dtTime.begin.dateTime(); }
            }

            public DateTime end
            {
                get { return dtTime.end.dateTime(); }
            }

            public void SetDateTime(DateTime begin, DateTime end)
            {
                // The explicit conversion keeps only each DateTime's time of day, truncated to
                // whole seconds.
                dtTime.begin = (date_Time_Check)begin;
                dtTime.end = (date_Time_Check)end;
                UpdateDisplay();
            }

            public void Clean()
            {
                dtTime.begin = date_Time_Check.Zero;
                dtTime.end = date_Time_Check.Zero;
                UpdateDisplay();
            }

            /// <summary>
            /// 整天
            /// </summary>
            public void Fill()
            {
                dtTime.begin = date_Time_Check.Zero;
                dtTime.end = date_Time_Check.Max;
                UpdateDisplay();
            }

            /// <summary>
            /// True for an untouched slot such as 00:00 to 00:00.
            /// </summary>
            public bool isZero()
            {
                return dtTime.begin == dtTime.end;
            }

            public bool isValuable()
            {
                // Strictly earlier: a begin after its end, such as 18:00 to 09:00, is not valuable
                // and displays as an empty cell.
                return dtTime.begin < dtTime.end;
            }

            public void UpdateDisplay()
            {
                // Example: 08:00 to 17:30 shows "08:00-17:30" on a light blue background.
                if (isValuable())
                {
                    this.Text = dtTime.begin.ToString() + "-" + dtTime.end.ToString();
                    this.BackColor = Color.LightSkyBlue;
                }
                else
                {
                    this.Text = "";
                    this.BackColor = SystemColors.Window;
                }
            }
        }

        public PuConf_TimeSliceV2()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            // A 60-pixel header column plus six period columns sharing the rest evenly, and a
            // header row plus seven day rows of equal height.
            table.ColumnCount = PERIOD_COUNT + 1;
            table.RowCount = WEEK_COUNT + 1;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            for (int p = 0; p < PERIOD_COUNT; p++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / PERIOD_COUNT));
            }
            for (int w = 0; w <= WEEK_COUNT; w++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / (WEEK_COUNT + 1)));
            }
            m_cells = new RectangleWeekData[WEEK_COUNT][];
            for (int p = 0; p < PERIOD_COUNT; p++)
            {
                // Headers start with the enum member names, not the EnumTranslate text;
                // changeLanguage replaces them.
                m_periodLabels[p] = headerLabel(((PuConf_TimeSlice.Enum_Period)p).ToString());
                table.Controls.Add(m_periodLabels[p], p + 1, 0);
            }
            for (int w = 0; w < WEEK_COUNT; w++)
            {
                m_weekLabels[w] = headerLabel(((PuConf_TimeSlice.Enum_Week)w).ToString());
                table.Controls.Add(m_weekLabels[w], 0, w + 1);
                m_cells[w] = new RectangleWeekData[PERIOD_COUNT];
                for (int p = 0; p < PERIOD_COUNT; p++)
                {
                    RectangleWeekData cell = new RectangleWeekData(w, p);
                    cell.Name = "cell_" + w + "_" + p;
                    cell.Click += new EventHandler(cell_Click);
                    m_cells[w][p] = cell;
                    // Each cell sits at column period+1 and row week+1, leaving row 0 and column 0
                    // for the headers.
                    table.Controls.Add(cell, p + 1, w + 1);
                }
            }
            this.Controls.Add(table);
        }

        private static Label headerLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;
            return label;
        }

        private void cell_Click(object sender, EventArgs e)
        {
            // All cells share this handler; the sender identifies which cell was clicked.
            RectangleWeekData cell = (RectangleWeekData)sender;
            SetFocus(cell.m_timeSliceDes.iWeek, cell.m_timeSliceDes.iPeriod);
        }

        public bool isLanguageChanged
        {
            get { return m_isLanguageChanged; }
        }

        public void changeLanguage(string[] weeks, string[] periods)
        {
            // Arrays shorter than seven or six update only the leading labels, and extra entries
            // are ignored.
            for (int w = 0; w < WEEK_COUNT && w < weeks.Length; w++)
            {
                m_weekLabels[w].Text = weeks[w];
            }
            for (int p = 0; p < PERIOD_COUNT && p < periods.Length; p++)
            {
                m_periodLabels[p].Text = periods[p];
            }
            m_isLanguageChanged = true;
        }

        public RectangleWeekData[][] getCellArray()
        {
            return m_cells;
        }

        public RectangleWeekData[] getWeekCellArray(int iWeek)
        {
            // Unlike getCellByWeekPeriod there is no bounds check here, so iWeek must be 0 to 6.
            return m_cells[iWeek];
        }

        public RectangleWeekData getCellByWeekPeriod(int iWeek, int iPeriod)
        {
            // Out-of-range coordinates return null, which SetFocus treats as nothing to do.
            if (iWeek < 0 || iWeek >= WEEK_COUNT || iPeriod < 0 || iPeriod >= PERIOD_COUNT)
            {
                return null;
            }
            return m_cells[iWeek][iPeriod];
        }

        /// <summary>
        /// 选中一格，并像点击一样通知
        /// </summary>
        public void SetFocus(int iWeek, int iPeriod)
        {
            RectangleWeekData cell = getCellByWeekPeriod(iWeek, iPeriod);
            if (cell == null)
            {
                return;
            }
            // Only one cell is highlighted at a time: the previous cell gets its plain border back
            // before the new one is raised.
            if (m_focusCell != null)
            {
                m_focusCell.BorderStyle = BorderStyle.FixedSingle;
            }
            m_focusCell = cell;
            m_focusCell.BorderStyle = BorderStyle.Fixed3D;
            // The event fires even when the already focused cell is selected again.
            if (AfterClickCell != null)
            {
                AfterClickCell(cell);
            }
        }

        /// <summary>
        /// 按设备的时间段显示；七天完全相同时返回 true
        /// </summary>
        public bool ShowSlice(Max_Time_Slice_Count[] max_Time_Slice)
        {
            bool bSame = true;
            // Entries beyond seven are ignored. With fewer entries, the remaining days keep their
            // previous values and are left out of the sameness check.
            for (int w = 0; w < WEEK_COUNT && w < max_Time_Slice.Length; w++)
            {
                for (int p = 0; p < PERIOD_COUNT; p++)
                {
                    // A day with no slice array shows six empty periods. Otherwise that day's
                    // array must hold at least six entries.
                    GARNEMEX_DayTimeSlice slice = max_Time_Slice[w].maxTimeSlice == null ? new GARNEMEX_DayTimeSlice() : max_Time_Slice[w].maxTimeSlice[p];
                    m_cells[w][p].dtTime.begin = new date_Time_Check(slice.cHourBegin, slice.cMinuteBegin, slice.cSecondBegin);
                    m_cells[w][p].dtTime.end = new date_Time_Check(slice.cHourEnd, slice.cMinuteEnd, slice.cSecondEnd);
                    m_cells[w][p].UpdateDisplay();
                    // Each day is compared with row 0, period by period, to the second. For
                    // example, 08:00:00 and 08:00:30 both display as 08:00 but make the result
                    // false.
                    if (w > 0 && (m_cells[w][p].dtTime.begin != m_cells[0][p].dtTime.begin || m_cells[w][p].dtTime.end != m_cells[0][p].dtTime.end))
                    {
                        bSame = false;
                    }
                }
            }
            return bSame;
        }

        /// <summary>
        /// 每天相同：把选中格所在那天（没有选中时为星期日）的时间段复制到其余各天
        /// </summary>
        public void SameSet()
        {
            // The source row is the focused cell's day, falling back to row 0 when no cell has
            // ever been focused.
            int iWeek = m_focusCell == null ? 0 : m_focusCell.m_timeSliceDes.iWeek;
            for (int w = 0; w < WEEK_COUNT; w++)
            {
                if (w == iWeek)
                {
                    continue;
                }
                for (int p = 0; p < PERIOD_COUNT; p++)
                {
                    // Copying the references is enough, because date_Time_Check values cannot
                    // change after construction.
                    m_cells[w][p].dtTime.begin = m_cells[iWeek][p].dtTime.begin;
                    m_cells[w][p].dtTime.end = m_cells[iWeek][p].dtTime.end;
                    m_cells[w][p].UpdateDisplay();
                }
            }
        }
    }
}
