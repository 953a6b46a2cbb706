/*
 * Builds a small time-entry control for log queries: a fixed-width label on the left and a picker
 * filling the rest, showing seconds. Every instance reports user edits to one static callback
 * shared by all instances, passing its own START or ENDDING role so a single checker can tell
 * which end changed; setValue writes a time without triggering that callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo
{
    public class LogManager
    {
        /// <summary>
        /// 日志查询的起始或结束时间：一个标签加一个日期时间选择框。修改后通知登记的检查函数
        /// </summary>
        public class DateTimeSet : UserControl
        {
            /// <summary>
            /// The role picks the label text, the control names and the default time in the
            /// constructor, and is the value handed to the callback.
            /// </summary>
            public enum type
            {
                START,
                ENDDING
            }

            /// <summary>
            /// This control does not read the bool the callback returns.
            /// </summary>
            public delegate bool DeleOnTimeSeted(type index);

            /// <summary>
            /// Static, so one registration serves every instance; a second call to setOnTimeSeted
            /// replaces the first instead of adding to it.
            /// </summary>
            private static DeleOnTimeSeted s_onTimeSeted;

            private type m_type;
            private Label labelTime;
            private DateTimePicker dateTimePicker;

            public static void setOnTimeSeted(DeleOnTimeSeted onTimeSeted)
            {
                s_onTimeSeted = onTimeSeted;
            }

            /// <summary>
            /// 起始时间默认今天零点，结束时间默认今天 23:59:59
            /// </summary>
            public DateTimeSet(type t)
            {
                m_type = t;
                labelTime = new Label();
                labelTime.Name = t == type.START ? "labelStartTime" : "labelEndTime";
                labelTime.Text = t == type.START ? MultiLanguage.ConvertString("LogManager", "StartTime", "开始时间")
                    : MultiLanguage.ConvertString("LogManager", "EndTime", "结束时间");
                labelTime.Dock = DockStyle.Left;
                labelTime.Width = 70;
                labelTime.TextAlign = ContentAlignment.MiddleLeft;
                dateTimePicker = new DateTimePicker();
                dateTimePicker.Name = t == type.START ? "dateTimePickerStart" : "dateTimePickerEnd";
                dateTimePicker.Format = DateTimePickerFormat.Custom;
                dateTimePicker.CustomFormat = "yyyy-MM-dd HH:mm:ss";
                dateTimePicker.Dock = DockStyle.Fill;
                // The start defaults to midnight today; the end is midnight of the next day minus
                // one second, which is 23:59:59 of today.
                dateTimePicker.Value = t == type.START ? DateTime.Today : DateTime.Today.AddDays(1).AddSeconds(-1);
                dateTimePicker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
                // The Fill picker is added before the Left-docked label so that the label is
                // docked first and keeps its 70 pixels, and the picker takes the remaining width.
                this.Controls.Add(dateTimePicker);
                this.Controls.Add(labelTime);
                this.Height = 26;
            }

            /// <summary>
            /// StartDateTime and endDateTime both read the same picker; which one fits depends only
            /// on the role given to the constructor.
            /// </summary>
            public DateTime StartDateTime
            {
                get { return dateTimePicker.Value; }
            }

            public DateTime endDateTime
            {
                get { return dateTimePicker.Value; }
            }

            public void setValue(DateTime time)
            {
                // Detaching the handler around the assignment keeps a programmatic change from
                // reaching s_onTimeSeted, so only user edits are reported; removal works because a
                // new delegate to the same method and instance compares equal.
                dateTimePicker.ValueChanged -= new EventHandler(dateTimePicker_ValueChanged);
                dateTimePicker.Value = time;
                dateTimePicker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
            }

            private void dateTimePicker_ValueChanged(object sender, EventArgs e)
            {
                // With no callback registered, changes are ignored.
                if (s_onTimeSeted != null)
                {
                    s_onTimeSeted(m_type);
                }
            }
        }
    }
}
