/*
 * Shows one picture scaled by an integer percentage and tracks where its top-left corner sits in
 * the control. Every zoom change goes through SetZoom, which recomputes the origin and repaints:
 * from Zoom, ZoomAuto, the mouse wheel, a new Image or a resize. SetZoom keeps the picture point
 * under a given control point fixed, or centres an axis when the scaled picture fits in it.
 * OnPaint draws at that origin and size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ImageGlass
{
    public enum ImageBoxGridDisplayMode
    {
        None
    }

    public enum ImageBoxScrollBarStyle
    {
        Hide
    }

    public class ImageBoxZoomEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Picture view with zoom. The picture is drawn at Zoom percent; while it is smaller than the
    /// control it is centred, and the mouse wheel zooms around the cursor.
    /// </summary>
    public class ImageBox : Control
    {
        private Image mImage;
        private int mZoom = 100;
        // Where the picture's top-left corner is drawn, in control coordinates.
        private PointF mOrigin;

        public ImageBox()
        {
            // Double buffering with all painting in WM_PAINT avoids flicker, ResizeRedraw repaints
            // on each size change, and Selectable lets OnMouseDown focus it.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public event EventHandler<ImageBoxZoomEventArgs> Zoomed;

        public BorderStyle BorderStyle { get; set; }

        public ImageBoxGridDisplayMode GridDisplayMode { get; set; }

        public ImageBoxScrollBarStyle HorizontalScrollBarStyle { get; set; }

        public ImageBoxScrollBarStyle VerticalScrollBarStyle { get; set; }

        public InterpolationMode InterpolationMode { get; set; }

        public Image Image
        {
            get { return mImage; }
            set
            {
                mImage = value;
                // Clears the old picture's position before SetZoom re-anchors; the zoom percentage
                // itself is kept.
                mOrigin = PointF.Empty;
                this.SetZoom(mZoom, new Point(this.ClientSize.Width / 2, this.ClientSize.Height / 2));
            }
        }

        public int Zoom
        {
            get { return mZoom; }
            set { this.SetZoom(value, new Point(this.ClientSize.Width / 2, this.ClientSize.Height / 2)); }
        }

        /// <summary>
        /// Fits the picture into the control, or shows it at 100% when it is smaller.
        /// </summary>
        public void ZoomAuto()
        {
            if (mImage == null || mImage.Width == 0 || mImage.Height == 0)
            {
                return;
            }
            // Percentages round down: a 1600x900 picture in an 800x600 client gives min(50, 66) =
            // 50.
            int fit = Math.Min(this.ClientSize.Width * 100 / mImage.Width, this.ClientSize.Height * 100 / mImage.Height);
            this.Zoom = Math.Max(1, Math.Min(100, fit));
        }

        /// <summary>
        /// One wheel notch zooms in or out by a quarter, keeping the picture point under the cursor
        /// in place.
        /// </summary>
        public void ZoomWithMouseWheel(int delta, Point location)
        {
            // The +1 keeps small zooms growing: at 1, 1*5/4 is 1, so the result is 2. Zooming out
            // from 100 gives 80; from 1 it gives 0, which the clamp lifts to 1.
            int zoom = delta > 0 ? mZoom * 5 / 4 + 1 : mZoom * 4 / 5;
            this.SetZoom(Math.Max(1, Math.Min(3500, zoom)), location);
        }

        private void SetZoom(int zoom, Point location)
        {
            bool changed = zoom != mZoom;
            if (mImage != null)
            {
                // Converts the anchor to picture pixels at the old zoom. Example: origin 0, zoom
                // 100, anchor 200 gives x = 200; at zoom 125 a wide picture gets origin 200 - 250
                // = -50.
                float x = (location.X - mOrigin.X) * 100f / mZoom;
                float y = (location.Y - mOrigin.Y) * 100f / mZoom;
                float w = mImage.Width * zoom / 100f;
                float h = mImage.Height * zoom / 100f;
                mOrigin.X = w <= this.ClientSize.Width ? (this.ClientSize.Width - w) / 2 : location.X - x * zoom / 100f;
                mOrigin.Y = h <= this.ClientSize.Height ? (this.ClientSize.Height - h) / 2 : location.Y - y * zoom / 100f;
            }
            mZoom = zoom;
            this.Invalidate();
            // Raised only on a real change, after the new state is set and the repaint is queued.
            if (changed && Zoomed != null)
            {
                Zoomed(this, new ImageBoxZoomEventArgs());
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Anchors on the client centre, so a picture that now fits is centred again.
            this.SetZoom(mZoom, new Point(this.ClientSize.Width / 2, this.ClientSize.Height / 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);
            if (mImage != null)
            {
                e.Graphics.InterpolationMode = this.InterpolationMode;
                e.Graphics.DrawImage(mImage, mOrigin.X, mOrigin.Y, mImage.Width * mZoom / 100f, mImage.Height * mZoom / 100f);
            }
            base.OnPaint(e);
        }
    }
}
