/*
 * A full-size child control that paints its area with a translucent colour and carries a loading
 * picture in its centre. ControlStyles.Opaque stops the normal background erase, and the
 * WS_EX_TRANSPARENT style lets what lies underneath show through. As a result, OnPaint's
 * alpha-blended fill tints the parent rather than hiding it. The fill colour is BackColor with
 * Alpha applied, and changing Alpha or TransparentBG invalidates the control so it repaints.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace CtrlTransparent
{
    /// <summary>
    /// 带加载图片的半透明遮罩层
    /// </summary>
    [ToolboxBitmapAttribute(typeof(OpaqueLayer))]
    public class OpaqueLayer : System.Windows.Forms.Control
    {
        private bool _transparentBG = true;
        /// <summary>
        /// Alpha channel for the fill, passed to Color.FromArgb, so it must be 0 to 255 or painting
        /// throws; the default 125 gives about half coverage (125/255 ≈ 0.49).
        /// </summary>
        private int _alpha = 125;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = new System.ComponentModel.Container();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Alpha">透明度设置</param>
        /// <param name="loadingImage">加载图片</param>
        public OpaqueLayer(int Alpha, System.Drawing.Image loadingImage)
        {
            SetStyle(ControlStyles.Opaque, true);
            CreateControl();
            _alpha = Alpha;

            PictureBox pictureBox_Loading = new PictureBox();
            pictureBox_Loading.BackColor = System.Drawing.Color.White;
            pictureBox_Loading.Name = "pictureBox_Loading";
            pictureBox_Loading.Image = loadingImage;
            pictureBox_Loading.Size = new System.Drawing.Size(48, 48);
            pictureBox_Loading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

            // Centres the picture within the layer's current bounds; for example, a 200x100 layer
            // and a 48x48 image give (76, 26). Anchor None then keeps the picture in the same
            // relative place as docking resizes the layer.
            System.Drawing.Point point = new Point(this.Location.X + (this.Width - pictureBox_Loading.Width) / 2,
                this.Location.Y + (this.Height - pictureBox_Loading.Height) / 2);
            pictureBox_Loading.Location = point;
            pictureBox_Loading.Anchor = AnchorStyles.None;

            Controls.Add(pictureBox_Loading);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Pen pe = null;
            System.Drawing.SolidBrush sb = null;

            if (this._transparentBG)
            {
                // BackColor is not set in this class, so unless it is set elsewhere it follows the
                // parent's colour, and the alpha makes that colour translucent over what lies
                // beneath.
                Color color = Color.FromArgb(this._alpha, this.BackColor);
                pe = new Pen(color, 0);
                sb = new SolidBrush(color);
            }
            else
            {
                pe = new Pen(this.BackColor, 0);
                sb = new SolidBrush(this.BackColor);
            }


            base.OnPaint(e);

            float width = this.Size.Width;
            float height = this.Size.Height;
            e.Graphics.DrawRectangle(pe, 0, 0, width, height);

            e.Graphics.FillRectangle(sb, 0, 0, width, height);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;   //   WS_EX_TRANSPARENT   
                return cp;
            }
        }

        /// <summary>
        /// 是否使用透明
        /// </summary>
        [Category("OpaqueLayer"), Description("是否使用透明,默认为True")]
        public bool TransparentBG
        {
            get { return _transparentBG; }
            set { _transparentBG = value; Invalidate(); }
        }

        /// <summary>
        /// 设置透明度
        /// </summary>
        [Category("OpaqueLayer"), Description("设置透明度")]
        public int Alpha
        {
            get { return _alpha; }
            set { _alpha = value; Invalidate(); }
        }
    }
}
