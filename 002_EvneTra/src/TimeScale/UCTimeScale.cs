/*
 * Draws a horizontal time ruler above one row per cursor, with each row's coloured time spans and
 * a vertical cursor line. The user can pan, zoom, click or drag cursors with the mouse. Time maps
 * to x through four fields: mStartTime sits at pixel mOffset, and each mTsSection of time takes
 * mPixSection pixels. The cursor list is guarded by mlockObjNonius, which is also handed to
 * CursorNonius.GetCurrentTs. Outside callers move cursors through SetNoniusCurrentTime, but
 * mIsAbleSetNoniusPos blocks those calls while a mouse press is active and for three seconds after
 * a cursor drag. Choosing a cursor position with the mouse raises NoniusTimeChanged with the
 * resolved span.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Drawing.Drawing2D;
using System.Threading;
using System.Threading.Tasks;
using SelraRix;

namespace TimeScale
{
    public delegate void DateTimeSpanChangedHandle(DateTime start, DateTime end);
    public delegate void NoniusTimeChangedHandle(CursorNonius nonius);
    public class UCTimeScale : System.Windows.Forms.UserControl
    {
        const int TICK_PIX = 50;
        DateTime mStartTime = DateTime.Now;
        /// <summary>
        /// Pixels per tick section, paired with mTsSection, the time per section. Both are divisors
        /// in the time and pixel conversions, which is why their setters reject values of zero or
        /// less.
        /// </summary>
        int mPixSection = TICK_PIX;
        TimeSpan mTsSection = new TimeSpan(1, 0, 0);
        /// <summary>
        /// Pixel x at which mStartTime is drawn; the wheel moves it to the pointer.
        /// </summary>
        int mOffset = 0;
        int mRulerHeight = 20;
        List<CursorNonius> mNonius = new List<CursorNonius>();
        /// <summary>
        /// Guards mNonius and its cursors' span lists, and is also passed to
        /// CursorNonius.GetCurrentTs.
        /// </summary>
        object mlockObjNonius = new object();

        bool mIsAbleSetNoniusPos = true;

        /// <summary>
        /// Counts mouse presses. Changed and read only on the UI thread.
        /// </summary>
        int mPressCount = 0;

        public event DateTimeSpanChangedHandle DateTimeSpanChanged;
        public event NoniusTimeChangedHandle NoniusTimeChanged;

        Cursor mOpenHandle;
        Cursor mCloseHandle;
        Cursor mMoveHandle = Cursors.SizeAll;
        private System.ComponentModel.IContainer components;
        Brush mBrushBackground = new SolidBrush(Color.FromArgb(240, 191, 191, 191));
        Brush mBrushForeground = new SolidBrush(Color.FromArgb(240, 126, 165, 153));
        Brush mBrushForeground2 = new SolidBrush(Color.FromArgb(240, 110, 152, 137));

        Pen mPenLine = new Pen(Color.FromArgb(240, 80, 80, 80));
        Pen mPenLineDaySpan = new Pen(Color.FromArgb(240, 204, 32, 32));
        Brush mBrushText = new SolidBrush(Color.FromArgb(240, 80, 80, 80));
        Brush mBrushTextDaySpan = new SolidBrush(Color.FromArgb(240, 204, 32, 32));
        Font mFontText = new Font("Tahoma", 8);
        Brush mBrushNonius = new SolidBrush(Color.OrangeRed);
        DateTime mDataStart = DateTime.MinValue;
        DateTime mDataEnd = DateTime.MinValue;

        /// <summary>
        /// Records what the current mouse press grabbed: NO when no press is active, Drag to pan
        /// the timeline, Nonius to move one cursor.
        /// </summary>
        enum MouseDownForType { NO, Drag = 0x02, Nonius = 0x04 };

        MouseDownForType mMouseDownForType = MouseDownForType.NO;
        CursorNonius mMouseDownNonius = null;
        /// <summary>
        /// Holds the pointer x from the press, then is updated on each move step so that each move
        /// applies only the distance since the last event.
        /// </summary>
        int mMouseDownX = -1;

        /// <summary>
        /// Set by any move during a press; OnMouseUp treats a press without it as a click.
        /// </summary>
        bool mIsMoveOnMouseDown = false;

        bool mIsCtrlDown = false;
        List<TimeSpan> mZoomTs = new List<TimeSpan>();
        int index = 0;
        int pix = TICK_PIX;
        public UCTimeScale()
        {
            mInit();


            try
            {
                // Both cursors are loaded by file name relative to the working directory; if
                // either load throws, both fall back to the default cursor.
                this.mOpenHandle = new Cursor("openhand.cur");
                this.mCloseHandle = new Cursor("closedhand.cur");
            }
            catch (Exception)
            {
                this.mOpenHandle = Cursors.Default;
                this.mCloseHandle = Cursors.Default;
            }
        }
        public void EnableSetNoniusPos()
        {
            mIsAbleSetNoniusPos = true;
        }
        public void SetTickTime(TimeSpan span)
        {
            if (span.TotalSeconds <= 0) return;
            mTsSection = span;
            Invalidate();
        }
        public void SetTickPix(int pix)
        {
            if (pix <= 0) return;
            mPixSection = pix;
            Invalidate();
        }
        public void SetOffsetTime(DateTime time)
        {

            mStartTime = time;
            Invalidate();
        }
        public void SetOffsetPix(int offset)
        {
            mOffset = offset;

            Invalidate();
        }
        public void SetNoniusCount(int count)
        {
            // A count of zero or less is ignored. Otherwise every cursor is recreated, so spans,
            // labels, IDs, tags and checked flags are all lost and each new cursor starts at the
            // current time.
            if (count <= 0) return;
            lock (mlockObjNonius)
            {
                mNonius.Clear();

                for (int i = 0; i < count; i++)
                {
                    CursorNonius nonius = new CursorNonius(i);
                    mNonius.Add(nonius);
                }
            }
            Invalidate();
        }
        public void SetNoniusIndexTime(int index, List<ColouredTimeSpan> tsList, string lab, string Id)
        {
            lock (mlockObjNonius)
            {
                // Null spans or an index outside the list change nothing and cause no repaint.
                if (tsList == null || index < 0 || index >= mNonius.Count) return;

                CursorNonius nonius = mNonius[index];
                if (nonius == null) return;

                // Spans are replaced, not merged. The items are copied into the cursor's own list,
                // so tsList itself can change later without touching the cursor.
                nonius.TSList.Clear();
                nonius.CurrentTs = null;
                if (lab != null)
                {
                    nonius.Lab = lab;
                }
                if (Id != null)
                {
                    nonius.ID = Id;
                }
                // With spans, the cursor jumps to the first span's start and takes that span as
                // current. With an empty list it keeps its time and has no current span.
                if (tsList.Count > 0)
                {
                    nonius.TSList.AddRange(tsList);
                    nonius.CurrentTime = tsList[0].StartTime;
                    nonius.CurrentTs = tsList[0];
                }
            }

            Invalidate();
        }
        public void Clear(int index = -1)
        {
            lock (mlockObjNonius)
            {
                for (int i = 0; i < mNonius.Count; i++)
                {
                    CursorNonius nonius = mNonius[i];
                    if (nonius == null) continue;

                    // An index of -1 resets every cursor and any other index resets only that row.
                    // An index outside the list resets none but still repaints.
                    if (index == i || index == -1)
                    {
                        nonius.TSList.Clear();
                        nonius.Lab = string.Empty;
                        nonius.ID = string.Empty;
                        nonius.CurrentTime = DateTime.Now;
                        nonius.CurrentTs = null;
                        nonius.Tag = null;
                        nonius.Checked = false;
                    }
                }
            }

            Invalidate();
        }
        public CursorNonius GetNonius(string noniusID)
        {
            lock (mlockObjNonius)
            {
                for (int i = 0; i < mNonius.Count; i++)
                {
                    CursorNonius nonius = mNonius[i];
                    // noniusID must not be null, since Equals is called on it; with duplicate IDs
                    // the first cursor in list order wins.
                    if (nonius != null && noniusID.Equals(nonius.ID))
                        return nonius;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取空闲光标对象
        /// </summary>
        /// <returns></returns>
        public CursorNonius GetEmptyNonius()
        {
            lock (mlockObjNonius)
            {
                for (int i = 0; i < mNonius.Count; i++)
                {
                    CursorNonius nonius = mNonius[i];
                    // A cursor counts as free when its Tag is null. The first free cursor in list
                    // order is returned, or null when all are taken.
                    if (nonius != null && nonius.Tag == null)
                        return nonius;
                }
            }
            return null;
        }
        public void SetNoniusCurrentTime(int index, DateTime time)
        {
            if (mIsAbleSetNoniusPos)
            {
                lock (mlockObjNonius)
                {
                    if (index >= 0 && index < mNonius.Count)
                    {
                        mNonius[index].CurrentTime = time;
                    }
                }
                Invalidate();
            }
        }
        public void SetCurrentNonius(int index)
        {
            lock (mlockObjNonius)
            {
                for (int i = 0; i < mNonius.Count; i++)
                {
                    // At most one cursor stays checked; an index outside the list unchecks all of
                    // them.
                    if (i == index) mNonius[i].Checked = true;
                    else mNonius[i].Checked = false;
                }
            }
            Invalidate();
        }
        protected DateTime mGetOffsetDateTime(int offset)
        {
            // Inverse of mGetDateTimeOffset. Example: with mTsSection at 1 hour, mPixSection at
            // 50, mOffset at 0 and offset at 100, the result is 2 hours after mStartTime. The
            // integer division truncates toward zero.
            var pix = offset - mOffset;
            long tick = mTsSection.Ticks * pix / mPixSection;
            return mStartTime.Add(new TimeSpan(tick));
        }
        protected int mGetDateTimeOffset(DateTime time)
        {
            // Example: a time 30 minutes after mStartTime, at 1 hour per 50 pixels, gives 50 * 30
            // min / 60 min = 25 pixels past mOffset.
            TimeSpan ts = time - mStartTime;
            long pix = mPixSection * ts.Ticks / mTsSection.Ticks;
            return (int)(mOffset + pix);
        }
        protected int mGetTimeSpanWidth(TimeSpan ts)
        {
            return (int)(mPixSection * ((double)ts.Ticks / mTsSection.Ticks));
        }

        #region draw control

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            Invalidate();
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            var start = mGetOffsetDateTime(0);
            var end = mGetOffsetDateTime(this.Width);
            if (mDataStart != start)
            {
                mDataStart = start;

            }

            if (mDataEnd != end)
            {
                mDataEnd = end;

            }

            e.Graphics.FillRectangle(mBrushBackground, 0, 0, this.Width, this.Height);
            DrawRuler(e.Graphics, this.mStartTime, this.mOffset);
            // fill nonius
            DrawNonius(e.Graphics);
        }
        /// <summary>
        /// 绘制光条
        /// </summary>
        /// <param name="g"></param>
        protected void DrawNonius(System.Drawing.Graphics g)
        {
            if (mNonius.Count == 0) return;

            lock (mlockObjNonius)
            {
                int h_num = mNonius.Count;
                // Rows split the space below the ruler evenly, using integer division. Example:
                // height 100 and 4 cursors give rows of 20 pixels starting at y 20, 40, 60 and 80.
                // Leftover pixels stay blank at the bottom.
                int h_space = (this.Height - mRulerHeight) / h_num;
                int h_top = mRulerHeight;

                for (int 水平线 = 1; 水平线 <= h_num; 水平线++)
                {
                    g.DrawLine(mPenLine, 0, h_space * 水平线 + h_top, this.Width, h_space * 水平线 + h_top);
                }

                int h_y = h_top;    // y
                int h_h = h_space;  // height

                for (int i = 0; i < h_num; i++)
                {
                    CursorNonius nonius = mNonius[i];
                    var tsList = nonius.TSList;

                    if (tsList != null)
                    {
                        for (int j = 0; j < tsList.Count; j++)
                        {
                            var tx = mGetDateTimeOffset(tsList[j].StartTime);
                            var tw = mGetTimeSpanWidth(tsList[j].EndTime - tsList[j].StartTime);
                            if (tw < 3) tw = 3;

                            //找出用哪个画笔状态
                            Brush 状态画笔 = j % 2 == 0 ? mBrushForeground : mBrushForeground2;


                            g.FillRectangle(状态画笔, tx, h_y, tw, h_h);
                        }
                    }
                    // The x is computed here and stored in the cursor, so OnMouseDown hit-tests
                    // against the position from the last paint.
                    var nonius_x = mGetDateTimeOffset(nonius.CurrentTime);
                    // Far-off positions are logged to the console, and the cursor is parked at
                    // -20, left of the visible area.
                    if (Math.Abs(nonius_x) > 2000000)
                    {
                        Console.WriteLine("nonius.CurrentTime: {0}, x: {1}", nonius.CurrentTime, nonius_x);
                        nonius.UpdateX(-20);
                    }
                    else
                        nonius.UpdateX(nonius_x);

                    DrawNonius(g, h_top, nonius.X, h_y, h_h, nonius.CurrentTime, nonius.Lab);
                    h_y += h_space;
                }

                for(int i = 0; i < h_num; i++)
                {
                    if (mNonius[i].Checked == true)
                    {
                        var y1 = h_space * i + h_top;
                        var y2 = h_space * (i + 1) + h_top;
                        g.DrawLine(Pens.Red, 0, y1, this.Width, y1);
                        g.DrawLines(Pens.Red, new Point[] {
                    new Point(0, y1),
                    new Point(this.Width, y1),
                    new Point(this.Width, y2),
                    new Point(0, y2),
                    });

                    }
                }
            }
        }
        protected void DrawNonius(Graphics g, int offset, int x, int y, int h, DateTime noniusTime, string lab)
        {
            // The marker is a 5-pixel-wide bar over the middle third of the row. The line runs
            // from offset, the ruler bottom passed by the caller, down to the row's bottom, so it
            // also crosses the rows above.
            int w = 5;
            int h_h = h / 3;
            g.FillRectangle(mBrushNonius, x - w / 2, y + h_h, w, h_h);
            g.DrawLine(Pens.OrangeRed, x, offset, x, y + h);
            // The time text starts 5 pixels right of the line; the hit area in OnMouseDown reaches
            // 100 pixels right of it to cover this text.
            g.DrawString(noniusTime.ToString("yyyy-MM-dd HH:mm:ss"), this.mFontText, Brushes.DarkRed,
                x + 5, y + 3);

            g.DrawString(lab, this.mFontText, Brushes.Black, 3, y + 3);
        }
        protected void mInit()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            this.BackColor = Color.Silver;
            this.Font = new Font("Tahoma", 10);
            this.BorderStyle = BorderStyle.None;

            try
            {
                this.Cursor = mOpenHandle;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 画时间刻度
        /// </summary>
        /// <param name="g"></param>
        /// <param name="offfsetTime"></param>
        /// <param name="offset"></param>
        private void DrawRuler(Graphics g, DateTime offfsetTime, int offset)
        {
            int width = this.Width;
            int height = mRulerHeight;

            g.DrawLine(mPenLine, 0, height, width, height);


            // Ticks align to whole multiples of mTsSection counted from midnight of the start day.
            // Example: start 10:20, 1-hour sections, 50 pixels and offset 0 give a remainder of 20
            // minutes and pixOff = 50 * 20 / 60 = 16. The first tick, labelled 10:00, is then
            // drawn at x -16 and the next, labelled 11:00, at 34.
            long tickSpan = mTsSection.Ticks;
            long tickOffset = offfsetTime.TimeOfDay.Ticks;
            long tickCount = tickOffset / tickSpan;
            long tickOffsetLeft = tickOffset - tickCount * tickSpan;

            long pixOff = mPixSection * tickOffsetLeft / mTsSection.Ticks;


            TimeSpan tsZero = new TimeSpan(tickOffset - tickOffsetLeft);
            int tickHeightShort = 3;


            DateTime tickTime = offfsetTime.Subtract(offfsetTime.TimeOfDay).Add(tsZero);
            for (int x = offset - (int)pixOff; x < width; x += mPixSection)
            {
                int tickHeight = tickHeightShort;

                string tickText = string.Format("{0:D2}:{1:D2}", tickTime.Hour, tickTime.Minute);

                Brush brush = mBrushText;
                Pen pen = mPenLine;

                // A tick at midnight is drawn taller and in red, with month and day in place of
                // hour and minute, to mark the day change.
                if (tickTime.Hour == 0 && tickTime.Minute == 0)
                {
                    brush = mBrushTextDaySpan; pen = mPenLineDaySpan; tickHeight = 5; tickText = string.Format("{0:D2}-{1:D2}", tickTime.Month, tickTime.Day);
                }


                //绘制刻度
                DrawTick(g, pen, x, height, tickHeight);

                // 绘制标签

                DrawTickLabel(g, mFontText, brush, tickText, x, height, tickHeight);

                tickTime = tickTime.Add(mTsSection);
            }

            // The second loop restarts at the aligned tick and walks left while x stays above 0,
            // stepping the time back one section per tick.
            tickTime = offfsetTime.Subtract(offfsetTime.TimeOfDay).Add(tsZero);
            for (int x = offset - (int)pixOff; x > 0; x -= mPixSection)
            {
                int tickHeight = tickHeightShort;

                string tickText = string.Format("{0:D2}:{1:D2}", tickTime.Hour, tickTime.Minute);

                Brush brush = mBrushText;
                Pen pen = mPenLine;


                if (tickTime.Hour == 0 && tickTime.Minute == 0)
                {
                    brush = mBrushTextDaySpan; pen = mPenLineDaySpan; tickHeight = 5; tickText = string.Format("{0:D2}-{1:D2}", tickTime.Month, tickTime.Day);
                }


                //绘制刻度
                DrawTick(g, pen, x, height, tickHeight);

                // 绘制标签

                DrawTickLabel(g, mFontText, brush, tickText, x, height, tickHeight);

                tickTime = tickTime.Subtract(mTsSection);
            }


        }
        private void DrawTick(Graphics g, Pen pen, int xPos, int bottom, int tickHeight)
        {
            g.DrawLine(pen, xPos, bottom, xPos, bottom - tickHeight);
        }
        private void DrawTickLabel(Graphics g, Font font, Brush brush, string text, int xPos, int bottom, int height)
        {
            // The text sits 16 pixels left of the tick and above it by the control font's height,
            // not the drawing font's height.
            g.DrawString(text, font, brush, xPos - 16, bottom - height - this.Font.Height);
        }
        protected CursorNonius CheckMouseClick(int X, int Y)
        {
            CursorNonius pTimeNonius = null;

            if (mNonius.Count == 0) return pTimeNonius;

            lock (mlockObjNonius)
            {
                int h_num = mNonius.Count;
                int h_space = (this.Height - mRulerHeight) / h_num;
                int h_top = mRulerHeight;

                for (int j = 0; j < h_num; j++)
                {
                    // The bounds are strict, so a click exactly on a row boundary or in the ruler
                    // hits no row.
                    if (Y > h_space * j + h_top && Y < h_space * (j + 1) + h_top)
                    {
                        // The hit row's cursor jumps to the clicked time; a repaint follows only
                        // when a row was hit.
                        mNonius[j].CurrentTime = mGetOffsetDateTime(X);
                        pTimeNonius = mNonius[j];
                        break;
                    }
                }
            }

            if (pTimeNonius != null)
            {
                Invalidate();
            }
            return pTimeNonius;
        }


        #endregion

        #region deal with mouse event

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Outside updates are blocked at once so they cannot move cursors under the pointer.
            // mPressCount lets a delayed reset from an earlier drag tell that a newer press has
            // come.
            this.Cursor = mCloseHandle;

            mIsAbleSetNoniusPos = false;
            mPressCount++;

            mMouseDownX = e.X;

            mMouseDownForType = MouseDownForType.Drag;

            lock (mlockObjNonius)
            {
                if (mNonius.Count == 0) return;

                int h_num = mNonius.Count, h_space = (this.Height - mRulerHeight) / h_num, h_top = mRulerHeight;

                for (int i = 0; i < h_num; i++)
                {
                    int x = mNonius[i].X;

                    // The hit area runs from 5 pixels left of the cursor line to 100 pixels right
                    // of it, covering the marker and the time text, within that cursor's row. The
                    // first row in list order that matches wins; with no match the press stays a
                    // pan.
                    if (e.X >= x - 5 && e.X <= x + 100 && e.Y >= h_top + i * h_space && e.Y <= h_top + (i + 1) * h_space)
                    {
                        mMouseDownNonius = mNonius[i];
                        mMouseDownForType = MouseDownForType.Nonius;
                        return;
                    }
                }
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // No move since the press means a click. The cursor in the clicked row jumps to the
            // pointer's time and, when a handler is attached, its span is resolved and reported.
            if (mIsMoveOnMouseDown == false)
            {
                var nonius = CheckMouseClick(e.X, e.Y);
                if (nonius != null && NoniusTimeChanged != null)
                {
                    nonius.CurrentTs = nonius.GetCurrentTs(mlockObjNonius);
                    NoniusTimeChanged(nonius);
                }
                mIsAbleSetNoniusPos = true;
            }
            else if (mMouseDownForType == MouseDownForType.Nonius)
            {
                if (mMouseDownNonius != null && NoniusTimeChanged != null)
                {
                    mMouseDownNonius.CurrentTs = mMouseDownNonius.GetCurrentTs(mlockObjNonius);
                    NoniusTimeChanged(mMouseDownNonius);
                }
                // After a cursor drag, outside updates stay blocked for 3 more seconds so a
                // position fed in right away does not undo the user's choice. The flag is reset
                // on the UI thread, and only if no new press has come since.
                int pressId = mPressCount;
                Task.Factory.StartNew(obj =>
                {
                    System.Threading.Thread.Sleep(3000);
                    var self = obj as UCTimeScale;
                    try
                    {
                        // BeginInvoke runs the check on the UI thread, where mPressCount is
                        // changed. The InvalidOperationException that BeginInvoke throws when the
                        // control has no window handle is ignored.
                        self.BeginInvoke((Action)(() =>
                        {
                            if (self.mPressCount == pressId) self.mIsAbleSetNoniusPos = true;
                        }));
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }, this);
            }
            else if (mMouseDownForType == MouseDownForType.Drag)
            {
                mIsAbleSetNoniusPos = true;
            }

            mMouseDownForType = MouseDownForType.NO;
            this.Cursor = mOpenHandle;

            mMouseDownNonius = null;
            mIsMoveOnMouseDown = false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Any move while pressed, even of zero pixels, marks the press as a drag rather than a
            // click.
            if (mMouseDownForType != MouseDownForType.NO)
            {
                mIsMoveOnMouseDown = true;
            }

            if (mMouseDownForType == MouseDownForType.Drag)
            {
                // A pointer move to the right gives a negative off, so the start time goes back
                // and the content follows the pointer. Example: 10 pixels right at 1 hour per 50
                // pixels moves the start 12 minutes earlier.
                int off = mMouseDownX - e.X;

                if (off != 0)
                {
                    mMouseDownX = e.X;
                    long tick = mTsSection.Ticks * off / mPixSection;

                    this.mStartTime = this.mStartTime.Add(new TimeSpan(tick));
                    Invalidate();
                }
            }



            if (mMouseDownForType == MouseDownForType.Nonius && mMouseDownNonius != null)
            {
                // Pointer positions outside the control are ignored, so the cursor stops at the
                // edges while mMouseDownX keeps the last inside position.
                if (e.X < 0 || e.X > this.Width) return;
                int off = e.X - mMouseDownX;

                if (off != 0)
                {
                    mMouseDownX = e.X;
                    long tick = mTsSection.Ticks * off / mPixSection;

                    mMouseDownNonius.CurrentTime = mMouseDownNonius.CurrentTime.Add(new TimeSpan(tick));
                    Invalidate();
                }
            }
        }
        public void MoveToNextTs(CursorNonius nonius)
        {
            // nonius.CurrentTs must be set, because its end time is read below.
            if (nonius == null || NoniusTimeChanged == null) return;

            // Jumps to one second after the current span ends. This goes through
            // SetNoniusCurrentTime, so during a press, or in the three seconds after a cursor
            // drag, the time stays put and the search below runs from the old time.
            SetNoniusCurrentTime(nonius.Index, nonius.CurrentTs.EndTime.AddSeconds(1));
            // The search returns a span containing the new time, preferring record type 0, or else
            // the next span to start. With neither, the cursor's span is not changed and no event
            // is raised.
            var ts = nonius.GetCurrentTs(mlockObjNonius);
            if (ts != null)
            {
                nonius.CurrentTs = ts;
                NoniusTimeChanged(nonius);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Ctrl state is tracked from key events, so it is only seen while this control has
            // keyboard focus.
            if (e.KeyCode == Keys.ControlKey)
            {
                mIsCtrlDown = true;
            }
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.ControlKey)
            {
                mIsCtrlDown = false;
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            // Anchors the zoom at the pointer: the time under the pointer becomes mStartTime at
            // pixel mOffset, so it stays under the pointer while the scale changes.
            this.mStartTime = mGetOffsetDateTime(e.X);
            this.mOffset = e.X;

            if (mIsCtrlDown)
            {
                // Ctrl+wheel widens or narrows each section by 5 pixels, never below TICK_PIX.
                // Example: from 50, one step up gives 55; one step down gives 45, which is clamped
                // back to 50.
                pix += e.Delta > 0 ? 5 : -5;
                if (pix <= TICK_PIX) pix = TICK_PIX;
                SetTickPix(pix);
            }
            else
            {

                if (mZoomTs.Count == 0)
                {
                    mZoomTs.Add(new TimeSpan(4, 0, 0));
                    mZoomTs.Add(new TimeSpan(2, 0, 0));
                    mZoomTs.Add(new TimeSpan(1, 0, 0));
                    mZoomTs.Add(new TimeSpan(0, 30, 0));
                    mZoomTs.Add(new TimeSpan(0, 15, 0));
                    mZoomTs.Add(new TimeSpan(0, 10, 0));
                    mZoomTs.Add(new TimeSpan(0, 5, 0));
                    mZoomTs.Add(new TimeSpan(0, 1, 0));
                }

                // Wheel up moves to a finer level and wheel down to a coarser one, clamped to the
                // ends of the list. Example: from index 0 (4 hours), one step up gives index 1 (2
                // hours); one step down stays at 4 hours.
                index += e.Delta > 0 ? 1 : -1;
                if (index >= mZoomTs.Count) index = mZoomTs.Count - 1;
                if (index < 0) index = 0;


                mTsSection = mZoomTs[index % mZoomTs.Count];
            }
            Invalidate();
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UCTimeScale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UCTimeScale";
            this.Size = new System.Drawing.Size(666, 39);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
