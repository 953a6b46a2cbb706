/*
 * A Windows Forms user control that shows a recording's time range as a bar with two draggable
 * flag buttons, which mark a playback sub-range, and a band of colored segments drawn above the
 * bar. setTimeSlice sets the full range and turns the GPS sample times into tick values; those
 * values build the segment list and are handed to the inner color bar. Pixels and ticks convert
 * linearly across recordPlayCommonBar1's width, and each flag keeps its tick value in its Tag.
 * Releasing a flag sends the range to m_globalParam.recordPlay.changeTicks, so
 * RecordPlayProcessBarInitial must run before a flag is released or a jump happens. Segment
 * geometry lives in static fields of the nested RectangleInfoRecord.
 */
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EvneTra
{
    public class RecordPlayProcessBar : UserControl
    {
        MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Holds a begin/end tick pair; currentTicks keeps its default of 0 when current is left at
        /// -1.
        /// </summary>
        public class Ticks
        {
            public long beginTicks;
            public long endTicks;
            public long currentTicks;
            public Ticks(long begin,long end,long current=-1)
            {
                beginTicks = begin;
                endTicks = end;
                if(current!=-1)
                {
                    currentTicks = current;
                }
            }
        }
        long m_BeginTicks = 0;
        long m_EndTicks = 0;
        /// <summary>
        /// Length of the full range in ticks (end minus begin), set by setTimeSlice; every
        /// pixel/tick conversion divides by it.
        /// </summary>
        long m_StrickTicks = 0;
        /// <summary>
        /// Mouse-down positions inside the start and end flags; MouseMove moves a flag by the
        /// cursor's offset from its own point.
        /// </summary>
        Point startPoint;
        Point endPoint;
        /// <summary>
        /// Segments built by buildRectangle; it is null until then, but Paint and MouseMove only
        /// read it while RectangleInfoRecord.bIsDraw is true.
        /// </summary>
        List<RectangleInfoRecord> szRectangle;
        bool isToolTipShown = false;

        private IContainer components = null;
        private Label labelStartTime;
        private Label labelEndTime;
        private Button buttonFlagStart;
        private Button buttonFlagEnd;
        private RecordPlayDiffColorBar recordPlayDiffColorBar;
        private RecordPlayCommonBar recordPlayCommonBar1;
        private Label labelFlagBegin;
        private Label labelBtnEnd;
        private Label labelPlaySelectionFlag;
        private Label labelCurrentPlayFlag;

        ToolTip toolTipInfoShow = new ToolTip();
        public RecordPlayProcessBar()
        {
            InitializeComponent();
            // Gives the color bar both flags, the value-change callback, the four labels to manage
            // and the jump delegate.
            recordPlayDiffColorBar.initial(buttonFlagStart, buttonFlagEnd, new EventHandler(onValueChange),new RecordPlayDiffColorBar.LabelsOperation(labelFlagBegin,labelBtnEnd,labelCurrentPlayFlag,labelPlaySelectionFlag),new RecordPlayDiffColorBar.DeleOnJumpToAnotherTime(OnJumpToAnotherTime));

            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//双缓冲
        }
        public void RecordPlayProcessBarInitial(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }
        /// <summary>
        /// Example: a range of 10:00:00 to 10:10:00 gives m_StrickTicks = 600 s × 10,000,000 =
        /// 6,000,000,000 ticks; the GPS list also rebuilds the segment band as a side effect.
        /// </summary>
        public void setTimeSlice(DateTime begin,DateTime end,List<XmlGPSData> szGpsData)
        {
            m_BeginTicks = begin.Ticks;
            m_EndTicks = end.Ticks;
            m_StrickTicks = m_EndTicks - m_BeginTicks;
            labelStartTime.Text = begin.ToString();
            labelEndTime.Text = end.ToString();
            recordPlayDiffColorBar.setSzTimes(getSzTimesByXmlGpsData(szGpsData));
        }

        /// <summary>
        /// The list needs at least one sample, because buildRectangle reads its first and last
        /// entries.
        /// </summary>
        public List<long> getSzTimesByXmlGpsData(List<XmlGPSData> gpslist)
        {

            List<long> m_szTime = new List<long>(gpslist.Count);

            for (int i = 0; i < gpslist.Count; i++)
            {
                DateTime time = gpslist[i].time;
                m_szTime.Add(time.Ticks);
            }
            buildRectangle(m_szTime);
            return m_szTime;

        }
       public  void setPlaySlice(long beginTicks,long endTicks)
        {

            // The start flag's left edge sits one button width left of the bar, so its right edge
            // marks the start; a begin at or before the range start stays at this position.
            double x = recordPlayCommonBar1.Location.X - buttonFlagStart.Width;

            if (beginTicks - m_BeginTicks > 0)
            {

                // Example with bar X 125, width 503, button width 16 and a range of 1000 ticks:
                // begin 500 gives 500/1000 × 503 + 109 = 360.5, drawn at 360.
                x = (beginTicks - m_BeginTicks)
                       * 1.0 / m_StrickTicks
                       * recordPlayCommonBar1.Width
                       + x;
            }

            // The end flag's left edge marks the end; an end past the range end is clamped to it,
            // so end 1000 gives x2 = 503 + 125 = 628.
            long dTicks = endTicks - m_BeginTicks;
            if (endTicks - m_EndTicks > 0)
            {
                //满足条件下的最大情况:结束时间戳 包含 总的时间戳
                dTicks = m_EndTicks - m_BeginTicks;
            }
            double x2 = dTicks
                    * 1.0 / m_StrickTicks
                    * recordPlayCommonBar1.Width
                    + recordPlayCommonBar1.Location.X;

            // The Tags keep the requested ticks, not the clamped ones, so a later resize places
            // the flags from the same values.
            setDateToButton(new Ticks(beginTicks,endTicks));

            buttonFlagStart.Location = new Point((int)(x), buttonFlagStart.Location.Y);
            buttonFlagEnd.Location = new Point((int)x2, buttonFlagEnd.Location.Y);
            recordPlayDiffColorBar.on_Button_Flag_LocationChanged(buttonFlagStart, null);
        }
       /// <summary>
       /// Write-only; the value is only passed on to the color bar.
       /// </summary>
       public long Value
        {
            set
            {
                recordPlayDiffColorBar.setValue(value);
            }
        }
        /// <summary>
        /// Shared by both flags; it records where inside the flag the left button went down.
        /// </summary>
        private void buttonFlagEnd_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Button btn = sender as Button;
                if (btn == buttonFlagStart)
                {
                    startPoint = e.Location;
                    return;
                }
                else if (btn == buttonFlagEnd)
                {
                    endPoint = e.Location;
                }
            }
        }
        private void buttonFlagEnd_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Button btn = sender as Button;
                Point xy = btn == buttonFlagStart ? startPoint : endPoint;
                Point endLocation = new Point(btn.Location.X + (e.X - xy.X), btn.Location.Y);
                // If the flags are one button width apart or closer, the end flag is pushed to 10
                // pixels past the start flag's right edge and this move event is dropped.
                if (buttonFlagEnd.Location.X - buttonFlagStart.Location.X <= buttonFlagStart.Width)
                {
                    buttonFlagEnd.Location = new Point(buttonFlagStart.Location.X + buttonFlagStart.Width + 10, buttonFlagEnd.Location.Y);
                    return;
                }
                // The new X must lie from one button width left of the bar up to the bar's right
                // edge.
                if (endLocation.X >= recordPlayCommonBar1.Location.X - buttonFlagStart.Width)
                {
                    if (endLocation.X <= recordPlayCommonBar1.Location.X + recordPlayCommonBar1.Width)
                    {
                        // Uses the new X for the flag being dragged and the current X for the
                        // other one, and only moves if the end flag stays at least one button
                        // width right of the start flag.
                        if ((btn == buttonFlagEnd ? endLocation.X : buttonFlagEnd.Location.X) - (btn == buttonFlagStart ? endLocation.X : buttonFlagStart.Location.X) >= buttonFlagStart.Width)
                        {
                            btn.Location = endLocation;
                            // Turns the new positions back into ticks so the Tags follow the drag.
                            Ticks ticks = getButtonCurrentTicks;
                            setDateToButton(ticks);
                            recordPlayDiffColorBar.on_Button_LocationChanged(buttonFlagStart, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Ticks are stored boxed in Tag; changeTicks and recordPlayCommonBar1_SizeChanged unbox
        /// them as long.
        /// </summary>
        void setDateToButton(Ticks ticks)
        {
            buttonFlagStart.Tag = ticks.beginTicks;
            buttonFlagEnd.Tag = ticks.endTicks;
        }
        /// <summary>
        /// Reverses setPlaySlice: the start uses the start flag's right edge and the end uses the
        /// end flag's left edge. Example: start X 360 with the values above gives (376-125)/503 ×
        /// 1000 = 499, one tick off 500 because pixels are whole numbers.
        /// </summary>
        Ticks getButtonCurrentTicks
        {
            get
            {
                long beginTicks = (long)((buttonFlagStart.Location.X + buttonFlagStart.Width - recordPlayCommonBar1.Location.X) * 1.0 / recordPlayCommonBar1.Width
                    * m_StrickTicks + m_BeginTicks);
                long endTicks = (long)((buttonFlagEnd.Location.X - recordPlayCommonBar1.Location.X) * 1.0 / recordPlayCommonBar1.Width
                    * m_StrickTicks + m_BeginTicks);
                return new Ticks(beginTicks, endTicks);
            }

        }
        /// <summary>
        /// Moves the time labels with the flags: the begin label is placed to the left of the start
        /// flag, and the end label starts at the end flag's left edge.
        /// </summary>
        private void buttonFlagStart_LocationChanged(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == buttonFlagStart)
            {
                labelFlagBegin.Location = new Point(buttonFlagStart.Location.X - (labelBtnEnd.Width - buttonFlagStart.Width), labelFlagBegin.Location.Y);
            }
            else if (btn == buttonFlagEnd)
            {
                labelBtnEnd.Location = new Point(buttonFlagEnd.Location.X, labelBtnEnd.Location.Y);
            }


        }
        
        /// <summary>
        /// e.X is relative to the color bar, so its X is added and the selection label is centered
        /// on the cursor; hovering here also hides the segment tooltip.
        /// </summary>
        void recordPlayDiffColorBar_MouseMove(object sender, MouseEventArgs e)
        {
            toolTipInfoShow.Hide(this);
            isToolTipShown = false;
            labelPlaySelectionFlag.Location = new Point(e.X + recordPlayDiffColorBar.Location.X-labelPlaySelectionFlag.Width/2, labelPlaySelectionFlag.Location.Y);
        }
        void recordPlayDiffColorBar_MouseEnter(object sender, EventArgs e)
        {
            labelPlaySelectionFlag.Visible = true;
        }

        void recordPlayDiffColorBar_MouseLeave(object sender, EventArgs e)
        {
            labelPlaySelectionFlag.Visible = false;
            
        }
        /// <summary>
        /// Centers the current-play label at Value/Maximum across the color bar. Example: Value
        /// 5000, Maximum 10000, width 200, X 192, label width 119 gives 100 + 192 - 59.5 = 232.5,
        /// drawn at 232.
        /// </summary>
        void OnProgressBarValueChange()
        {
            labelCurrentPlayFlag.Location = new Point((int)((recordPlayDiffColorBar.Value * 1.0) / recordPlayDiffColorBar.Maximum * recordPlayDiffColorBar.Width + recordPlayDiffColorBar.Location.X - labelCurrentPlayFlag.Width / 2.0),
            labelCurrentPlayFlag.Location.Y);
        }

        /// <summary>
        /// The bar is anchored left and right, so it resizes with the control; the flags are placed
        /// again from their stored ticks and the band width is updated before a repaint.
        /// </summary>
        private void recordPlayCommonBar1_SizeChanged(object sender, EventArgs e)
        {
            OnProgressBarValueChange();
            if (buttonFlagStart.Tag!=null&&buttonFlagEnd.Tag!=null)
            {
                long startTicks = (long)buttonFlagStart.Tag;
                long endTicks = (long)buttonFlagEnd.Tag;
                // setPlaySlice writes the same ticks back into the Tags, so the stored range stays
                // the same.
                setPlaySlice(startTicks, endTicks);
                OnProgressBarValueChange();
            }
            if (RectangleInfoRecord.bIsDraw)
            {
                RectangleInfoRecord.bIsDraw = false;
                RectangleInfoRecord.m_width = recordPlayCommonBar1.Width;
                RectangleInfoRecord.bIsDraw = true;
                this.Invalidate();
            }
        }


        /// <summary>
        /// Callback given to the color bar at construction; it keeps the current-play label in step
        /// with the bar's value.
        /// </summary>
        void onValueChange(object sender, EventArgs e)
        {
            OnProgressBarValueChange();
        }

        private void recordPlayDiffColorBar_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On release, the color bar is told about the final flag position first, then the label is
        /// placed, then the selected range is sent to playback.
        /// </summary>
        private void buttonFlag_MouseUp(object sender, MouseEventArgs e)
        {
            recordPlayDiffColorBar.on_Button_Flag_LocationChanged(sender, null);
            OnProgressBarValueChange();
            changeTicks();
        }
        /// <summary>
        /// Delegate given to the color bar; it asks playback to seek to the given tick value.
        /// </summary>
        public void OnJumpToAnotherTime(long timeTicks)
        {
            m_globalParam.recordPlay.JumpToDesTicks(timeTicks);
        }
        void changeTicks()
        {
            // Both Tags stay null until setPlaySlice runs or a flag is dragged, so nothing is sent
            // before then.
            if (buttonFlagStart.Tag == null || buttonFlagEnd.Tag == null)
            {
                return;
            }
            long beginTicks = (long)buttonFlagStart.Tag;
            long endTicks = (long)buttonFlagEnd.Tag;

            Ticks ticks = new Ticks(beginTicks, endTicks);


            m_globalParam.recordPlay.changeTicks(ticks);
            }
        /// <summary>
        /// Disabling clears the bar's value, stops the segment band from drawing and hides its
        /// tooltip; enabling does not set bIsDraw again, so the next buildRectangle does that.
        /// labelPlaySelectionFlag is left to the mouse enter and leave handlers.
        /// </summary>
        public void reset(bool bIsEnable)
        {
            if(bIsEnable)
            {
                this.Enabled =true;
                recordPlayDiffColorBar.Enabled = true;
            }
            else
            {
                this.Enabled = false;
                recordPlayDiffColorBar.Enabled = false;
                recordPlayDiffColorBar.Value = 0;

                RectangleInfoRecord.bIsDraw = false;
                toolTipInfoShow.Hide(this);
                isToolTipShown = false;
                this.Invalidate();
            }
            labelBtnEnd.Visible = bIsEnable;
            labelCurrentPlayFlag.Visible = bIsEnable;
            labelFlagBegin.Visible = bIsEnable;
            labelStartTime.Visible = bIsEnable;
            labelEndTime.Visible = bIsEnable;
        }
        /// <summary>
        /// Splits the sample times into runs whose gaps are all within intervalSlice (EFFECTIVE) or
        /// all beyond it (INVALID). Each record's ticks are offsets from the first sample. One
        /// sample gives no segments, and Total is 0.
        /// </summary>
        void buildRectangle(List<long> m_szTime)
        {
            RectangleInfoRecord.bIsDraw = false;
            List<RectangleInfoRecord> szSlice = new List<RectangleInfoRecord>();
            long Total = m_szTime[m_szTime.Count - 1] - m_szTime[0];
            Point p = new Point(recordPlayCommonBar1.Location.X, recordPlayCommonBar1.Location.Y);
            RectangleInfoRecord.initRectangle(Total, this.recordPlayCommonBar1.Width, p);
            bool bIsRecordNotSet = true;
            RectangleInfoRecord record = null;
            long ticksStart = 0;
            long ticksEnd = 0;
            for (int i = 0; i < m_szTime.Count; )
            {
                if (bIsRecordNotSet)
                {
                    ticksStart = m_szTime[i] - m_szTime[0];
                    // The record gets the first sample's absolute ticks as its base, so setTicks
                    // can turn offsets back into absolute times.
                    record = new RectangleInfoRecord(m_szTime[0]);
                    bIsRecordNotSet = false;
                    i++;

                }
                else
                {

                    // DateTime ticks are 100 ns, so the 100,000,000-tick limit is 10 s: a 5 s gap
                    // is EFFECTIVE and a 30 s gap is INVALID.
                    RectangleInfoRecord.Effectiveness effectiveness = (m_szTime[i] - m_szTime[i - 1]) > RectangleInfoRecord.intervalSlice ? RectangleInfoRecord.Effectiveness.INVALID : RectangleInfoRecord.Effectiveness.EFFECTIVE;
                    if (!record.setEffective(effectiveness) || i == m_szTime.Count - 1)
                    {
                        // Stepping back one makes the sample that closes this segment the first
                        // sample of the next one, so segments touch.
                        i--;
                        ticksEnd = m_szTime[i] - m_szTime[0];
                        record.setTicks(ticksStart, ticksEnd);
                        szSlice.Add(record);
                        bIsRecordNotSet = true;
                        // The loop stops after closing a segment that ends at the second-to-last
                        // sample.
                        if (i + 1 == m_szTime.Count - 1)
                        {
                            break;
                        }
                    }
                    else
                    {
                        i++;
                    }


                }
            }
            // Drawing is switched off while the list is rebuilt and switched back on only once the
            // new list is in place.
            szRectangle = szSlice;
            RectangleInfoRecord.bIsDraw = true;
            this.Invalidate();


        }
        /// <summary>
        /// Fills the whole band gray, then draws only the EFFECTIVE segments on top, so INVALID
        /// stretches show as gray gaps.
        /// </summary>
        private void RecordPlayProcessBar_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (RectangleInfoRecord.bIsDraw)
            {
                Rectangle r = RectangleInfoRecord.BackRectangle;
                g.FillRectangle(RectangleInfoRecord.brushback, r.X, r.Y, r.Width, r.Height);
                foreach (RectangleInfoRecord record in szRectangle)
                {
                    if (record.isEffective)
                    {
                        r = record.rectangleF;
                        g.FillRectangle(record.brush, r.X, r.Y, r.Width, r.Height);
                    }

                }
            }
        }

        private void RecordPlayProcessBar_MouseMove(object sender, MouseEventArgs e)
        {

            if (RectangleInfoRecord.bIsDraw)
            {
                RectangleInfoRecord record;
                Rectangle rectangle = RectangleInfoRecord.BackRectangle;
                if (RectangleInfoRecord.isLocationInRectangle(e.Location, rectangle))
                {
                    bool isInChanged = false;
                    record = RectangleInfoRecord.getRecordByLocation(e.Location, szRectangle, out isInChanged);
                    // | and && here work on bools, so the tooltip is shown when a segment is hit
                    // and either no tooltip is up or the hovered segment changed. INVALID segments
                    // are hit-tested too.
                    if (record != null && (!isToolTipShown) | isInChanged)
                    {
                        Rectangle rect = record.rectangleF;
                        isToolTipShown = true;
                        // The tooltip is centered on the segment and placed above the band.
                        toolTipInfoShow.Show(record.getTimeSliceDes(), this, (int)(rect.X + rect.Width / 2.0), rectangle.Y - rectangle.Height - 8);
                    }


                }
                else
                {
                    if (isToolTipShown)
                    {
                        toolTipInfoShow.Hide(this);
                        isToolTipShown = false;
                    }
                }
            }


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
        /// Designer layout: both flags share the same mouse and location handlers, and only
        /// recordPlayCommonBar1 stretches with the control, which fires its SizeChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelStartTime = new Label();
            this.labelEndTime = new Label();
            this.buttonFlagStart = new Button();
            this.buttonFlagEnd = new Button();
            this.labelFlagBegin = new Label();
            this.labelBtnEnd = new Label();
            this.labelPlaySelectionFlag = new Label();
            this.labelCurrentPlayFlag = new Label();
            this.recordPlayDiffColorBar = new RecordPlayDiffColorBar();
            this.recordPlayCommonBar1 = new RecordPlayCommonBar();
            this.SuspendLayout();
            // 
            // labelStartTime
            // 
            this.labelStartTime.AutoSize = true;
            this.labelStartTime.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelStartTime.Location = new Point(3, 23);
            this.labelStartTime.Name = "labelStartTime";
            this.labelStartTime.Size = new Size(119, 12);
            this.labelStartTime.TabIndex = 22;
            this.labelStartTime.Text = "0000/00/00 00:00:00";
            this.labelStartTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelEndTime
            // 
            this.labelEndTime.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelEndTime.AutoSize = true;
            this.labelEndTime.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelEndTime.Location = new Point(649, 22);
            this.labelEndTime.Name = "labelEndTime";
            this.labelEndTime.Size = new Size(119, 12);
            this.labelEndTime.TabIndex = 21;
            this.labelEndTime.Text = "0000/00/00 00:00:00";
            this.labelEndTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buttonFlagStart
            // 
            this.buttonFlagStart.FlatStyle = FlatStyle.Popup;
            this.buttonFlagStart.Location = new Point(176, 15);
            this.buttonFlagStart.Name = "buttonFlagStart";
            this.buttonFlagStart.Size = new Size(16, 25);
            this.buttonFlagStart.TabIndex = 25;
            this.buttonFlagStart.UseVisualStyleBackColor = true;
            this.buttonFlagStart.LocationChanged += new EventHandler(this.buttonFlagStart_LocationChanged);
            this.buttonFlagStart.MouseDown += new MouseEventHandler(this.buttonFlagEnd_MouseDown);
            this.buttonFlagStart.MouseMove += new MouseEventHandler(this.buttonFlagEnd_MouseMove);
            this.buttonFlagStart.MouseUp += new MouseEventHandler(this.buttonFlag_MouseUp);
            // 
            // buttonFlagEnd
            // 
            this.buttonFlagEnd.FlatStyle = FlatStyle.Popup;
            this.buttonFlagEnd.Location = new Point(212, 15);
            this.buttonFlagEnd.Name = "buttonFlagEnd";
            this.buttonFlagEnd.Size = new Size(16, 25);
            this.buttonFlagEnd.TabIndex = 26;
            this.buttonFlagEnd.UseVisualStyleBackColor = true;
            this.buttonFlagEnd.LocationChanged += new EventHandler(this.buttonFlagStart_LocationChanged);
            this.buttonFlagEnd.MouseDown += new MouseEventHandler(this.buttonFlagEnd_MouseDown);
            this.buttonFlagEnd.MouseMove += new MouseEventHandler(this.buttonFlagEnd_MouseMove);
            this.buttonFlagEnd.MouseUp += new MouseEventHandler(this.buttonFlag_MouseUp);
            // 
            // labelFlagBegin
            // 
            this.labelFlagBegin.AutoSize = true;
            this.labelFlagBegin.BackColor = Color.Transparent;
            this.labelFlagBegin.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelFlagBegin.Location = new Point(104, 3);
            this.labelFlagBegin.Name = "labelFlagBegin";
            this.labelFlagBegin.Size = new Size(119, 12);
            this.labelFlagBegin.TabIndex = 29;
            this.labelFlagBegin.Text = "0000/00/00 00:00:00";
            this.labelFlagBegin.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelBtnEnd
            // 
            this.labelBtnEnd.AutoSize = true;
            this.labelBtnEnd.BackColor = Color.Transparent;
            this.labelBtnEnd.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelBtnEnd.Location = new Point(535, 3);
            this.labelBtnEnd.Name = "labelBtnEnd";
            this.labelBtnEnd.Size = new Size(119, 12);
            this.labelBtnEnd.TabIndex = 30;
            this.labelBtnEnd.Text = "0000/00/00 00:00:00";
            this.labelBtnEnd.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelPlaySelectionFlag
            // 
            this.labelPlaySelectionFlag.AutoSize = true;
            this.labelPlaySelectionFlag.BackColor = Color.Transparent;
            this.labelPlaySelectionFlag.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelPlaySelectionFlag.Location = new Point(279, 3);
            this.labelPlaySelectionFlag.Name = "labelPlaySelectionFlag";
            this.labelPlaySelectionFlag.Size = new Size(119, 12);
            this.labelPlaySelectionFlag.TabIndex = 31;
            this.labelPlaySelectionFlag.Text = "0000/00/00 00:00:00";
            this.labelPlaySelectionFlag.TextAlign = ContentAlignment.MiddleRight;
            this.labelPlaySelectionFlag.Visible = false;
            // 
            // labelCurrentPlayFlag
            // 
            this.labelCurrentPlayFlag.AutoSize = true;
            this.labelCurrentPlayFlag.BackColor = Color.Transparent;
            this.labelCurrentPlayFlag.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelCurrentPlayFlag.Location = new Point(386, 39);
            this.labelCurrentPlayFlag.Name = "labelCurrentPlayFlag";
            this.labelCurrentPlayFlag.Size = new Size(119, 12);
            this.labelCurrentPlayFlag.TabIndex = 32;
            this.labelCurrentPlayFlag.Text = "0000/00/00 00:00:00";
            this.labelCurrentPlayFlag.TextAlign = ContentAlignment.MiddleRight;
            // 
            // recordPlayDiffColorBar
            // 
            this.recordPlayDiffColorBar.BackColor = SystemColors.MenuHighlight;
            this.recordPlayDiffColorBar.ForeColor = SystemColors.ScrollBar;
            this.recordPlayDiffColorBar.Location = new Point(192, 20);
            this.recordPlayDiffColorBar.Maximum = 10000;
            this.recordPlayDiffColorBar.Name = "recordPlayDiffColorBar";
            this.recordPlayDiffColorBar.OnJumpToAnotherTime = null;
            this.recordPlayDiffColorBar.Size = new Size(20, 16);
            this.recordPlayDiffColorBar.TabIndex = 27;
            this.recordPlayDiffColorBar.Value = 30;
            this.recordPlayDiffColorBar.SizeChanged += new EventHandler(this.recordPlayDiffColorBar_SizeChanged);
            this.recordPlayDiffColorBar.MouseEnter += new EventHandler(this.recordPlayDiffColorBar_MouseEnter);
            this.recordPlayDiffColorBar.MouseLeave += new EventHandler(this.recordPlayDiffColorBar_MouseLeave);
            this.recordPlayDiffColorBar.MouseMove += new MouseEventHandler(this.recordPlayDiffColorBar_MouseMove);
            // 
            // recordPlayCommonBar1
            // 
            this.recordPlayCommonBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.recordPlayCommonBar1.BackColor = SystemColors.ActiveBorder;
            this.recordPlayCommonBar1.Location = new Point(125, 20);
            this.recordPlayCommonBar1.Name = "recordPlayCommonBar1";
            this.recordPlayCommonBar1.Size = new Size(503, 16);
            this.recordPlayCommonBar1.TabIndex = 28;
            this.recordPlayCommonBar1.SizeChanged += new EventHandler(this.recordPlayCommonBar1_SizeChanged);
            // 
            // RecordPlayProcessBar
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.buttonFlagStart);
            this.Controls.Add(this.buttonFlagEnd);
            this.Controls.Add(this.labelCurrentPlayFlag);
            this.Controls.Add(this.labelPlaySelectionFlag);
            this.Controls.Add(this.labelBtnEnd);
            this.Controls.Add(this.labelFlagBegin);
            this.Controls.Add(this.recordPlayDiffColorBar);
            this.Controls.Add(this.labelStartTime);
            this.Controls.Add(this.labelEndTime);
            this.Controls.Add(this.recordPlayCommonBar1);
            this.Name = "RecordPlayProcessBar";
            this.Size = new Size(771, 121);
            this.Paint += new PaintEventHandler(this.RecordPlayProcessBar_Paint);
            this.MouseMove += new MouseEventHandler(this.RecordPlayProcessBar_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One segment of the band; origin, width, total ticks, the draw flag, the brushes and the
        /// hover cache are static, so every control instance shares them.
        /// </summary>
        class RectangleInfoRecord
        {
            /// <summary>
            /// The band is 10 pixels tall and sits just above m_point; segments are inset 1 pixel
            /// at top and bottom, so they are 8 pixels tall.
            /// </summary>
            static int m_height = 10;
            public static int m_width = 0;
            static Point m_point;
            static long m_total;
            public static long intervalSlice = 100000000;
            public static bool bIsDraw = false;
            static Brush br = new SolidBrush(Color.FromArgb(200, Color.MediumAquamarine));
            static Brush b = new SolidBrush(Color.FromArgb(70, Color.Gray));
            private Rectangle m_RectangleF;
            private static Rectangle m_BackRectangleF;
            private long beginTicks;
            private long endTicks;
            private long ticksStart;
            private DateTime begin;
            private DateTime end;
            private long intervalTicks;
            /// <summary>
            /// The record hovered last; it lets a lookup skip the scan and tells the caller whether
            /// the hovered segment changed.
            /// </summary>
            static RectangleInfoRecord recordCache;


           public enum Effectiveness
            {
                NOT_SET,
                EFFECTIVE,
                INVALID
            }
            Effectiveness m_effective;
            public RectangleInfoRecord(long ticksStart)
            {
                this.ticksStart = ticksStart;
            }
            /// <summary>
            /// The first call fixes the state; later calls only report whether the given state
            /// matches and never change it.
            /// </summary>
            public bool setEffective(Effectiveness effective)
            {
                if (m_effective == Effectiveness.NOT_SET)
                {
                    m_effective = effective;
                    return true;
                }
                else
                {
                    if (effective != m_effective)
                    {
                        return false;
                    }
                    return true;
                }

            }
            public bool isEffective
            {
                get {
                    return m_effective == Effectiveness.EFFECTIVE;
                }

            }
            public static void initRectangle(long m_total, int width, Point point)
            {
                RectangleInfoRecord.m_total = m_total;
                RectangleInfoRecord.m_width = width;
                RectangleInfoRecord.m_point = point;
            }
            /// <summary>
            /// begin and end are offsets from the first sample; adding ticksStart gives the
            /// absolute times used in the tooltip text.
            /// </summary>
            public void setTicks(long begin, long end)
            {
                this.beginTicks = begin;
                this.endTicks = end;
                this.intervalTicks = end - begin;
                this.begin = new DateTime(begin + ticksStart);
                this.end = new DateTime(end + ticksStart);
            }
            /// <summary>
            /// Shows month, day and time but no year.
            /// </summary>
            public string getTimeSliceDes()
            {
                return string.Format("[{0},{1}]", begin.ToString("MM/dd HH:mm:ss"),end.ToString("MM/dd HH:mm:ss"));
            }
            /// <summary>
            /// Example: total 1000, width 503, begin 200, length 100 gives x = 100.6 and width
            /// 50.3, drawn with a left edge 100 pixels past the origin and 50 wide; a zero width
            /// becomes 1 so very short segments still show and can be hovered.
            /// </summary>
            public Rectangle rectangleF
            {
                get {
                    double x_Scale = beginTicks * 1.0 / m_total;
                    double width_Scale = intervalTicks * 1.0 / m_total;
                    double x = x_Scale * m_width;
                    double width = width_Scale * m_width;

                    m_RectangleF.Location = new Point((int)(m_point.X + x), m_point.Y - m_height + 1);
                    m_RectangleF.Height = m_height - 2;
                    m_RectangleF.Width = (int)width;
                    if (m_RectangleF.Width == 0)
                    {
                        m_RectangleF.Width = 1;
                    }
                    return m_RectangleF;
                }

            }
            public static Rectangle BackRectangle
            {
                get
                {
                    m_BackRectangleF.Location = new Point(m_point.X, m_point.Y - m_height);
                    m_BackRectangleF.Height = m_height;
                    m_BackRectangleF.Width = m_width;
                    return m_BackRectangleF;

                }
            }
            public Brush brush
            {
                get
                {

                    return br;
                }
            }
            public static Brush brushback
            {
                get { return b; }
            }
            public static RectangleInfoRecord getRecordByLocation(Point location, List<RectangleInfoRecord> szRectangle,out bool isChanged)
            {
                // Contains checks that the cached record belongs to the current list, since
                // buildRectangle replaces the list.
                if (null != recordCache && szRectangle.Contains(recordCache))
                {
                    if (isLocationInRectangle(location, recordCache.rectangleF))
                    {
                        isChanged = false;
                        return recordCache;
                    }
                }
                foreach (RectangleInfoRecord record in szRectangle)
                {
                    if (isLocationInRectangle(location, record.rectangleF))
                    {
                        // isChanged is true only when the hit was found by scanning, that is, a
                        // segment other than the cached one.
                        isChanged = true;
                        recordCache = record;
                        return record;
                    }
                }
                isChanged = false;
                return null;

            }
            public static bool isLocationInRectangle(Point location, Rectangle rect)
            {
                int x = location.X;
                int y = location.Y;
                // The edges count as outside, so a point on the border of a segment or of the band
                // does not match.
                if (x > rect.X && x < rect.X + rect.Width && y > rect.Y && y < rect.Y + rect.Height)
                {
                    return true;
                }
                return false;
            }
        }




    }
}

#pragma warning restore CS1591
