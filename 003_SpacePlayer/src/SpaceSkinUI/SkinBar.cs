/*
 * Maps the mouse's x position over the control to a fraction of its width, stores it as the bar's
 * value and paints that fraction as a filled track. The three mouse handlers all go through
 * mPercentAt, which writes mValue directly and so is not stopped by the guard in the SkinBarValue
 * setter. The drag flag, set on press and cleared on release, is the only state the handlers and
 * the setter share.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpaceSkinUI
{
    public delegate void SkinBarEventHandler(SkinBar sender, double percent);

    /// <summary>
    /// Horizontal bar for a value 0..1 (play position, volume). Pressing the mouse raises
    /// SkinBarNotifyEvent, dragging raises SkinBarMoveNotifyEvent, releasing commits the value with
    /// SkinBarValueEvent. While the mouse holds the bar, values set from code are ignored.
    /// </summary>
    public class SkinBar : Control
    {
        private double mValue;
        /// <summary>
        /// Also keeps mouse moves without a press from changing the value or raising events.
        /// </summary>
        private bool mIsDown;

        public SkinBar()
        {
            // The control paints itself fully into a back buffer; ResizeRedraw matters because the
            // filled length depends on the width.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.Cursor = Cursors.Hand;
        }

        public event SkinBarEventHandler SkinBarNotifyEvent;

        public event SkinBarEventHandler SkinBarMoveNotifyEvent;

        public event SkinBarEventHandler SkinBarValueEvent;

        public double SkinBarValue
        {
            get { return mValue; }
            set
            {
                if (!mIsDown)
                {
                    mValue = Math.Max(0, Math.Min(1, value));
                    this.Invalidate();
                }
            }
        }

        private double mPercentAt(int x)
        {
            // Width 200 and x 50 give 0.25; an x beyond either edge clamps to 0 or 1, and
            // Math.Max(1, …) keeps a zero-width control from dividing by zero.
            mValue = Math.Max(0, Math.Min(1, 1.0 * x / Math.Max(1, this.ClientSize.Width)));
            this.Invalidate();
            return mValue;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mIsDown = true;
            double percent = mPercentAt(e.X);
            if (SkinBarNotifyEvent != null)
            {
                SkinBarNotifyEvent(this, percent);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mIsDown)
            {
                double percent = mPercentAt(e.X);
                if (SkinBarMoveNotifyEvent != null)
                {
                    SkinBarMoveNotifyEvent(this, percent);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mIsDown)
            {
                // The flag is cleared before the final value is reported, so a SkinBarValueEvent
                // handler that writes SkinBarValue is not ignored.
                mIsDown = false;
                double percent = mPercentAt(e.X);
                if (SkinBarValueEvent != null)
                {
                    SkinBarValueEvent(this, percent);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = this.ClientRectangle;
            int y = r.Height / 2 - 2;
            e.Graphics.Clear(this.BackColor);
            e.Graphics.FillRectangle(Brushes.DimGray, 0, y, r.Width, 4);
            e.Graphics.FillRectangle(Brushes.DodgerBlue, 0, y, (int)(r.Width * mValue), 4);
            base.OnPaint(e);
        }
    }
}
