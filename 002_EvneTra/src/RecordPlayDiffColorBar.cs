/*
 * A progress bar that maps a tick range onto its Value scale of 0 to 100,000,000 and paints the
 * filled part itself. The range comes from the long values in the Tags of two flag buttons. Moving
 * the mouse turns the cursor X into a tick and snaps it down to the supplied time list. The hover
 * label shows that tick, and a click sends it to the jump callback when it lies in [begin, end)
 * and then moves the bar. initial must run first, because it stores the flags, the LabelsOperation
 * instance and the change handler. LabelsOperation mirrors four DateTime values into four labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EvneTra
{
    class RecordPlayDiffColorBar : ProgressBar
    {
        public RecordPlayDiffColorBar()
        {
            // UserPaint hands all drawing to OnPaint below instead of the themed system renderer.
            this.SetStyle(ControlStyles.UserPaint, true); //自绘这个自定义控件  
            // The large maximum gives fine resolution, since Value is the fraction of the tick
            // range times 100,000,000.
            this.Maximum = 100000000;
        }

        /// <summary>
        /// m_BeginTicks and m_EndTicks hold the range the bar spans, taken from the flag Tags, and
        /// m_StrideTicks is their difference.
        /// </summary>
        private long m_BeginTicks;
        private long m_EndTicks;
        /// <summary>
        /// This is the tick under the mouse, set on MouseMove and consumed on Click.
        /// </summary>
        private long m_SuddlyTicks;
        private long m_StrideTicks;
        public DeleOnJumpToAnotherTime OnJumpToAnotherTime { set; get; }
        /// <summary>
        /// 进度条已经发生改变
        /// </summary>
        private event EventHandler ValueHasChange;
        /// <summary>
        /// isDraw stays false until setValue first changes Value, so until then OnPaint paints
        /// nothing.
        /// </summary>
        bool isDraw = false;

        protected override void OnPaint(PaintEventArgs e)
        {
            if (isDraw)
            {
                //对进度条的边框和背景及进度信息进行绘制  
                SolidBrush brush = null;
                Rectangle barRec = new Rectangle(0, 0, this.Width, this.Height);
                //绘制整个进度条大小和背景颜色  
                e.Graphics.FillRectangle(new SolidBrush((this.Enabled) ? this.BackColor : Color.Gray), 1, 1, barRec.Width - 2, barRec.Height - 2);
                barRec.Height -= 4;
                // Example: Value 50,000,000 at Width 204 gives 0.5 * 204 = 102, minus 4, so the
                // fill is 98 pixels wide, drawn from x = 2. The height was reduced by 4 above,
                // which leaves a 2-pixel margin.
                barRec.Width = ((int) (((double) Value / (double) this.Maximum) * barRec.Width)) - 4;
                brush = new SolidBrush((this.Enabled) ? this.ForeColor : Color.Gray);
                //绘制进度指示  
                e.Graphics.FillRectangle(brush, 2, 2, barRec.Width, barRec.Height);
            }
        }

        Button m_startFlag;
        Button m_endFlag;
        List<long> m_szTime;
        LabelsOperation m_LabelsOperation;
        /// <summary>
        /// Each call adds handlers again, so calling it twice makes every event fire twice.
        /// </summary>
        public void initial(
            Button startFlag, Button endFlag, 
            EventHandler onValueChange,
            LabelsOperation labelsOperation,
            DeleOnJumpToAnotherTime onJumpToAnotherTime)
        {
            this.m_startFlag = startFlag;
            this.m_endFlag = endFlag;
            this.m_LabelsOperation = labelsOperation;
            ValueHasChange += onValueChange;
           
            this.MouseMove += RecordPlayDiffColorBar_MouseMove;
            this.Click += RecordPlayDiffColorBar_Click;

            // Moving either flag refreshes the begin and end labels with snapped ticks.
            m_startFlag.LocationChanged += on_Button_LocationChanged; ;
            m_endFlag.LocationChanged += on_Button_LocationChanged; ;
            OnJumpToAnotherTime = onJumpToAnotherTime;
        }

        /// <summary>
        /// The list is kept by reference, and getTicks treats it as sorted ascending with at least
        /// one element.
        /// </summary>
        public void setSzTimes(List<long> m_szTime)
        {
            this.m_szTime = m_szTime;
        }
        private void RecordPlayDiffColorBar_Click(object sender, EventArgs e)
        {
            // The jump fires only for ticks in [begin, end), but setValue runs for every click.
            if (OnJumpToAnotherTime != null &&
                m_SuddlyTicks >= m_BeginTicks &&
                m_SuddlyTicks < m_EndTicks)
            {
                OnJumpToAnotherTime(m_SuddlyTicks);
            }
            setValue(m_SuddlyTicks);
        }
        void RecordPlayDiffColorBar_MouseMove(object sender, MouseEventArgs e)
        {
            // Any exception here, such as a tick outside the DateTime range, is swallowed, and the
            // hover label keeps its previous value.
            try
            {
                // Example: X 50 on Width 200 with begin 1000 and stride 400 gives 0.25 * 400 +
                // 1000 = 1100.
                m_SuddlyTicks = (long)((1.0 * e.Location.X / this.Width) * m_StrideTicks + m_BeginTicks);
                m_SuddlyTicks = getTicks(m_SuddlyTicks);
                m_LabelsOperation.M_Suddly = new DateTime(m_SuddlyTicks);

               
            }
            catch (Exception exp)
            {
            }

        }
        /// <summary>
        /// Clamps to the first and last entries and otherwise floors to the nearest entry at or
        /// below src. With [10, 20, 30], 5 gives 10, 25 gives 20, 20 gives 20 and 35 gives 30. With
        /// a null list, src is returned unchanged.
        /// </summary>
        long getTicks(long src)
        {
            if (m_szTime != null)
            {
                if (src < m_szTime[0])
                    return m_szTime[0];
                long endTicks = m_szTime[m_szTime.Count - 1];
                if (src > m_szTime[m_szTime.Count - 1])
                    return endTicks;
                for (int i = 0; i < m_szTime.Count - 1; i++)
                {
                    if (m_szTime[i] == src)
                        return m_szTime[i];
                    if (m_szTime[i] < src && src < m_szTime[i + 1])
                    {
                        return m_szTime[i];
                    }

                }
            }
            return src;
        }

        /// <summary>
        /// Both flag Tags must hold boxed longs, or the casts throw.
        /// </summary>
        public void on_Button_Flag_LocationChanged(object sender, EventArgs e)
        {
            Button obj = sender as Button;
            if (obj != null)
            {
                // Example: start flag at X 10, end flag at X 310 with Width 20, so the bar is 310
                // - 10 - 20 = 280 wide.
                this.Width = m_endFlag.Location.X - m_startFlag.Location.X - m_endFlag.Width;
                if (obj == m_startFlag)
                {
                    // Only a start-flag move shifts the bar, placing it just right of that flag.
                    Point newLocation = new Point(m_startFlag.Location.X + m_startFlag.Width, this.Location.Y);
                    this.Location = newLocation;
                }
                m_BeginTicks = (long)m_startFlag.Tag;
                m_EndTicks = (long)m_endFlag.Tag;
                m_StrideTicks = m_EndTicks - m_BeginTicks;
                m_LabelsOperation.M_Begin = new DateTime(m_BeginTicks);
                m_LabelsOperation.M_End = new DateTime(m_EndTicks);
              
            }

        }
        public void on_Button_LocationChanged(object sender, EventArgs e)
        {
            // Only the start Tag is null-checked, so the end Tag must already be set.
            if (sender is Button && m_startFlag.Tag != null)
            {
                long begin = getTicks((long)m_startFlag.Tag);
                long end = getTicks((long)m_endFlag.Tag);
                m_LabelsOperation.M_Begin = new DateTime(begin);
                m_LabelsOperation.M_End = new DateTime(end);
            }

        }

        /// <summary>
        /// 拖拽
        /// </summary>

        public void setValue(long ticks)
        {
            // Maps a tick to Value. Example: begin 1000, end 1400 and tick 1100 give 0.25 *
            // 100,000,000 = 25,000,000. A zero range returns early, and ticks before begin or
            // results above Maximum leave the bar unchanged.
            long pos = ticks;
            if (m_EndTicks - m_BeginTicks == 0)
            {
                return;
            }
            if (pos - m_BeginTicks >= 0)//解决拖拽小bug
            {
                int newValue = (int)(1.0 * (pos - m_BeginTicks) / (m_EndTicks - m_BeginTicks) * this.Maximum);

                if (newValue <= this.Maximum && newValue >= 0)
                {
                    // isDraw turns on only when Value actually changes, so repeated equal
                    // positions don't enable painting.
                    if (this.Value != newValue)//画图调用解耦，起到提高效率作用
                    {
                        isDraw = true;
                    }
                    this.Value = newValue;
                    m_LabelsOperation.M_Current = new DateTime(pos);
                    // The change event is raised with null event arguments.
                    ValueHasChange(this, null);
                }
            }
        }
        #region Labels
        /// <summary>
        /// Each property setter stores the DateTime and writes its text to the matching label, so
        /// the labels must be non-null.
        /// </summary>
        public class LabelsOperation
        {
            private Label m_Begin;
            public LabelsOperation(Label begin, Label end, Label current, Label suddly)
            {

                m_Begin = begin;
                m_End = end;
                m_Current = current;
                m_Suddly = suddly;
            }
            public DateTime M_Begin
            {
                get { return m_BeginD; }
                set { m_BeginD = value; m_Begin.Text = value.ToString(""); }
            }
            private Label m_End;
            public DateTime M_End
            {
                get { return m_EndD; }
                set { m_EndD = value; m_End.Text = value.ToString(""); }
            }
            private Label m_Current;
            public DateTime M_Current
            {
                get { return m_CurrentD; }
                set { m_CurrentD = value; m_Current.Text = value.ToString(""); }
            }
            private Label m_Suddly;
            public DateTime M_Suddly
            {
                get { return m_SuddlyD; }
                set { m_SuddlyD = value; m_Suddly.Text = value.ToString(""); }
            }
            private DateTime m_BeginD;
            private DateTime m_EndD;
            private DateTime m_CurrentD;
            private DateTime m_SuddlyD;
        }
        #endregion

        #region add for winform designer
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RecordPlayDiffColorBar
            // 
            this.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.ResumeLayout(false);

        }
        #endregion

        #region tips

        /// <summary>
        /// The jump callback receives a tick value from the bar.
        /// </summary>
        public delegate void DeleOnJumpToAnotherTime(long timeTicks);
        #endregion
    }
}
