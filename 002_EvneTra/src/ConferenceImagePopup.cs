/*
 * Shows a borderless, topmost popup that lays face images out in a paged grid, with a hover
 * preview and a right-click menu to add or remove custom images. Init builds the image list from a
 * serialized list file, or from a folder or a supplied list when that file is absent, then sizes
 * the grid and renders the current page into _Bitmap through DrawBackImage. OnPaintBackground
 * combines that bitmap with the hovered-cell highlight and the paging text. The mouse and key
 * handlers track the hovered cell and raise Selected with the chosen entry before hiding. Init
 * must run before Show, since the geometry and _Bitmap come from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using SelraRix;

namespace EvneTra
{
    // 摘要:
    //     表情选择控件类
    public class ConferenceImagePopup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the grid for the current page, drawn once by DrawBackImage. It is rebuilt after
        /// Init, a page change, an add and a delete. Each paint copies it and then draws only the
        /// hover state on top.
        /// </summary>
        protected Bitmap _Bitmap;
        protected int _imageWidth;				//图片宽度
        protected int _imageHeight;				//图片高度

        /// <summary>
        /// Equals columns times item width plus 1, so the right and bottom border lines fit inside
        /// the bitmap. For example, 8 columns of 24 px images with 4 px spacing give 8 * 28 + 1 =
        /// 225.
        /// </summary>
        protected int _nBitmapWidth;
        protected int _nBitmapHeight;
        protected int _nItemWidth;				//每项宽度
        protected int _nItemHeight;				//每项高度
        protected int _nRows;					//行数目
        protected int _nColumns;				//列数目
        protected int _nHSpace;					//图片水平间隔
        protected int _nVSpace;					//图片垂直间隔
        /// <summary>
        /// A value of -1 in either coordinate means no cell is highlighted. OnPaintBackground skips
        /// the highlight in that case, and OnKeyDown treats the first key press as selecting cell
        /// (0,0).
        /// </summary>
        protected int _nCoordX = -1;			//x当前坐标（列)
        protected int _nCoordY = -1;			//y当前坐标（行)
        /// <summary>
        /// While this is true, the hovered image is painted 1 px right and 1 px down, which gives a
        /// pressed look. OnMouseDown sets it and OnMouseUp clears it.
        /// </summary>
        protected bool _bIsMouseDown;			//鼠标是否按下

        protected int offset = 5;
        private IContainer components;

        /// <summary>
        /// While true, OnDeactivate leaves the popup open. It is set while the delete confirmation
        /// box or the file dialog has focus, and cleared in their finally blocks.
        /// </summary>
        private Boolean IsShowDialog = false;
        /// <summary>
        /// Enlarged preview of the hovered image. It is shown only when ShowDemo is true and is
        /// moved to the left or right edge of the popup depending on the hovered column.
        /// </summary>
        private PictureBox Demo;

        /// <summary>
        /// BackgroundColor fills the grid bitmap, BackgroundOverColor fills the hovered cell,
        /// VLinesColor and HLinesColor draw the column and row lines, and BorderColor frames both
        /// the popup and the hovered cell.
        /// </summary>
        public Color BackgroundColor = Color.FromArgb(255, 255, 255);
        public Color BackgroundOverColor = Color.FromArgb(241, 238, 231);
        public Color HLinesColor = Color.FromArgb(222, 222, 222);
        public Color VLinesColor = Color.FromArgb(165, 182, 222);
        public Color BorderColor = Color.FromArgb(0, 16, 123);

        /// <summary>
        /// 所有表情集合
        /// </summary>
        private List<ImageEntity> _images = new List<ImageEntity>();
        /// <summary>
        /// Holds every loaded entry, including entries flagged IsDelete after a delete from the
        /// menu. This whole list is what gets serialized, so those flags persist in the list file.
        /// </summary>
        public List<ImageEntity> Images
        {
            get { return _images; }
            set { _images = value; }
        }

        /// <summary>
        /// 显示表情集合
        /// </summary>
        private List<ImageEntity> _drawImages = new List<ImageEntity>();
        /// <summary>
        /// Holds the entries not flagged IsDelete. Paging and every cell lookup index into this
        /// list as PageIndex * PageImageCount + row * _nColumns + column.
        /// </summary>
        public List<ImageEntity> DrawImages
        {
            get { return _drawImages; }
            set { _drawImages = value; }
        }

        /// <summary>
        /// 用户自定义头像路径
        /// </summary>
        private string _customImagePath = "";
        /// <summary>
        /// Prefix, relative to the startup path, for copied custom images. It is joined directly to
        /// a GUID file name with no separator, so any folder part must end with one.
        /// </summary>
        public string CustomImagePath
        {
            get { return _customImagePath; }
            set { _customImagePath = value; }
        }

        /// <summary>
        /// 是否可以管理
        /// </summary>
        public Boolean CanManage { get; set; }

        /// <summary>
        /// PageIndex is zero-based. PageCount is DrawImages.Count divided by PageImageCount,
        /// rounded up. PageImageCount is columns times rows.
        /// </summary>
        private int PageIndex = 0;
        private int PageCount = 0;
        private int PageImageCount = 0;
        /// <summary>
        /// FaceRect is the grid at the top of the form and Rect is the same area inset by 1 px for
        /// hit testing. The page and memo rectangles sit in the 20 px strip below the grid.
        /// </summary>
        private RectangleF FaceRect { get; set; }
        private Rectangle ClientRect { get; set; }
        private RectangleF Rect { get; set; }
        private RectangleF PageInfoRect { get; set; }   //上页下页信息
        private RectangleF MemoRect { get; set; }       //备注信息
        private RectangleF PageUpRect { get; set; }     //上一页
        private RectangleF PageDownRect { get; set; }   //下一页
        /// <summary>
        /// Centers each label inside the rectangle measured for it in Init.
        /// </summary>
        private StringFormat sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        /// <summary>
        /// Flat index of the cell last hovered or chosen by key. OnMouseUp and OnMouseClick reuse
        /// it, and DeleteItem_Click deletes the entry at this index.
        /// </summary>
        private int imageIndex;
        private Color HoveColor { get; set; }
        public event SelectFaceHnadler Selected;

        /// <summary>
        /// 存储表情文件路径
        /// </summary>
        private string _imagePath = "";
        /// <summary>
        /// Prefix joined directly to szImagesDb, so a folder must end with a separator. The folder
        /// overload of Init combines it with the startup path; the list overload uses it as given.
        /// </summary>
        public string ImagePath { get { return _imagePath; } set { _imagePath = value; } }

        /// <summary>
        /// 是否自定义表情
        /// </summary>
        public bool IsCustomImage { get; set; }


        private ContextMenuStrip ImageMenu;
        private ToolStripMenuItem DeleteItem;
        private ToolStripMenuItem AddItem;
        public Boolean EnableDragDrop;

        public Boolean ShowDemo { get; set; }
        /// <summary>
        /// File name of the serialized entry list, appended to ImagePath.
        /// </summary>
        private string szImagesDb = "CharFaceBase.db";
        /// <summary>
        /// Records which Init overload loaded the list (true for the folder overload), so
        /// ImagesDbFile saves to the same path later.
        /// </summary>
        private bool _dbUnderStartupPath = false;

        //检测是否按键时
        private bool HoveUp { get; set; }
        /// <summary>
        /// OnMouseMove recomputes HoveUp and HoveDown on every move. OnPaintBackground then draws
        /// the matching page link in HoveColor instead of black.
        /// </summary>
        private bool HoveDown { get; set; }

        /// <summary>
        /// Raises Selected only when a handler is attached. The key and mouse paths also check
        /// Selected before they compute anything.
        /// </summary>
        protected virtual void OnSelected(SelectFaceArgs e)
        {
            if (this.Selected != null)
                this.Selected(this, e);
        }
        /// <summary>
        /// 表情选择控件类
        /// </summary>
        public ConferenceImagePopup()
            : base()
        {
            // The window is created once without it appearing on screen (its handle is taken: shown
            // minimized, Mono maps it and paints it before Init). Later Show(x, y) calls then only
            // move it and make it visible.
            InitializeComponent();

            //多语言实现
            ChangeLanguage();

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;

            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            IntPtr handle = this.Handle;
        }

        /// <summary>
        /// 初始化表情大小
        /// <param name="imageWidth"> 表情宽度</param>
        /// <param name="imageHeight">表情高度</param>
        /// <param name="nHSpace"> 表情左右间补</param>
        /// <param name="nVSpace"> 表情上下间补</param>
        /// <param name="nColumns">表情列数</param>
        /// <param name="nRows">表情行数</param>
        /// </summary>
        public Boolean Init(int imageWidth, int imageHeight, int nHSpace, int nVSpace, int nColumns, int nRows)
        {
            // In the designer nothing is loaded or read from disk, and false is returned.
            if (this.DesignMode)
                return false;

            try
            {
                // Both lists start empty, so calling Init again reloads from scratch.
                this.Images.Clear();
                this.DrawImages.Clear();

                ImageEntity image;

                //判断表情库文件是否存在
                try
                {
                    // The flag is set before loading, so a later save targets the startup-path
                    // file even if this load fails.
                    _dbUnderStartupPath = true;
                    // With no list file, every file in the folder is tried as an image, and only
                    // those that give a non-null Image are kept. The list is then written out, so
                    // the next Init reads the file instead of scanning.
                    if (!File.Exists(System.IO.Path.Combine(Application.StartupPath, ImagePath + szImagesDb)))
                    {
                        foreach (string fileName in Directory.GetFiles(System.IO.Path.Combine(Application.StartupPath, ImagePath)))
                        {
                            image = new ImageEntity(fileName);
                            if (image.Image != null)
                                Images.Add(image);
                        }

                        // A failed save is only traced; the popup works from the in-memory list.
                        try
                        {
                            Tools.BinarySerializer<List<ImageEntity>>(Images, System.IO.Path.Combine(Application.StartupPath, ImagePath + szImagesDb));
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex);
                        }
                    }
                    else		//从数据库文件中创建表情集合
                    {
                        // With a list file, the entries come from it, and any entry whose file no
                        // longer exists is flagged IsDelete.
                        Images = Tools.BinaryDeserialize<List<ImageEntity>>(System.IO.Path.Combine(Application.StartupPath, ImagePath + szImagesDb));

                        //设置不存在对象标志
                        try
                        {
                            foreach (ImageEntity item in Images)
                            {
                                if (!File.Exists(item.FullName))
                                    item.IsDelete = true;
                            }
                        }
                        catch (Exception) {}

                        //删除不存在的对象
                        foreach (ImageEntity deletedItem in (Images.FindAll(
                            delegate(ImageEntity item)
                            {
                                return item.IsDelete;
                            })))
                        {
                            // Entries flagged by DeleteItem_Click were saved with IsDelete set.
                            // Here, on the next Init of this overload, their image files are
                            // deleted from disk along with entries whose files are already
                            // missing.
                            FileOperation.FileDelete(deletedItem.FullName);
                        }
                    }
                }
                catch
                {
                    // Any load failure, such as a missing folder or an unreadable list file,
                    // leaves an empty list. Init still goes on to size the popup and draw an empty
                    // grid.
                    Images = new List<ImageEntity>();
                }

                // DrawImages takes the entries not flagged as deleted, and Images is cut down to
                // that same set. Flagged entries therefore drop out of memory and out of the next
                // save.
                DrawImages = Images.FindAll(
                    delegate(ImageEntity item)
                    {
                        return !item.IsDelete;
                    });
                //去掉不存在的
                Images = DrawImages.FindAll(
                delegate(ImageEntity item)
                {
                    return !item.IsDelete;
                });

                // The preview is about three cells of image wide, less 10 px. For example, 24 px
                // images give 24 * 3 - 10 = 62 px.
                Demo.Width = imageWidth * 3 - 10;
                Demo.Height = imageHeight * 3 - 10;

                _nColumns = nColumns;
                _nRows = nRows;
                _nHSpace = nHSpace;
                _nVSpace = nVSpace;
                _imageWidth = imageWidth;
                _imageHeight = imageHeight;
                // Each cell includes its spacing. The image is drawn half the spacing in from the
                // cell's corner.
                _nItemWidth = imageWidth + nHSpace;
                _nItemHeight = imageHeight + nVSpace;
                _nBitmapWidth = this._nColumns * this._nItemWidth + 1;
                _nBitmapHeight = this._nRows * this._nItemHeight + 1;


                //设置表情面板大小
                this.Width = _nBitmapWidth;
                // The 20 px strip below the grid holds the management hint and the page links.
                this.Height = _nBitmapHeight + 20;

                //根据多语言调整控件大小
                Graphics g = this.CreateGraphics();

                // PageImageCount must be set before UpdatePageCount, which divides by it.
                PageIndex = 0;
                PageImageCount = _nColumns * _nRows;
                UpdatePageCount();

                // The rectangle is one pixel smaller than the form, so DrawRectangle's outline
                // falls inside the client area.
                ClientRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                FaceRect = new RectangleF(0, 0, _nBitmapWidth, _nBitmapHeight);
                // Inset by 1 px, so a point in the grid never yields a column or row past the last
                // one. For example, with 8 columns of 28 px, x can be at most 223, and 223 / 28
                // gives column 7.
                Rect = new RectangleF(1, 1, _nBitmapWidth - 2, _nBitmapHeight - 2);

                SizeF sfPage = g.MeasureString(MultiLanguage.ConvertString("ImagePopup", "PrevPage", "上一页"), this.Font);
                // Measures "PageCount/PageCount", the widest label the current-page text reaches,
                // because the page number never has more digits than the count.
                SizeF sfPageInfo = g.MeasureString(String.Format("{0}/{1}", PageCount, PageCount), this.Font);
                SizeF sfMemo = g.MeasureString(MultiLanguage.ConvertString("ImagePopup", "RightClickManagement", "单击右键进行管理！"), this.Font);

                // Laid out from the right edge: next page sits 10 px in, previous page sits
                // directly left of it, and the page number sits 10 px left of previous page. The
                // hint starts at x = 6. All sit 3 px below the grid.
                PageInfoRect = new RectangleF(new PointF(ClientRect.Width - sfPage.Width * 2 - sfPageInfo.Width - 20, FaceRect.Height + 3), sfPageInfo); //上页下页信息
                PageDownRect = new RectangleF(new PointF(ClientRect.Width - sfPage.Width - 10, FaceRect.Height + 3), sfPage);       //下一页
                PageUpRect = new RectangleF(new PointF(ClientRect.Width - sfPage.Width * 2 - 10, FaceRect.Height + 3), sfPage);     //上一页
                MemoRect = new RectangleF(new PointF(6, FaceRect.Height + 3), sfMemo);  //备注信息

                HoveColor = Color.Blue;

                // Renders the first page; it needs all the geometry above.
                DrawBackImage();
            }
            catch (Exception ee)
            {
                // Any failure is written to the console and false is returned. Fields already set
                // before the failure keep their new values.
                Console.WriteLine(ee);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 初始化表情大小
        /// <param name="imageWidth"> 表情宽度</param>
        /// <param name="imageHeight">表情高度</param>
        /// <param name="nHSpace"> 表情左右间补</param>
        /// <param name="nVSpace"> 表情上下间补</param>
        /// <param name="nColumns">表情列数</param>
        /// <param name="nRows">表情行数</param>
        /// <param name="imageList">表情列表</param>
        /// </summary>
        public Boolean Init(int imageWidth, int imageHeight, int nHSpace, int nVSpace, int nColumns, int nRows, ArrayList imageList)
        {
            // A null or empty list returns false before anything is cleared, so the current
            // contents remain.
            if (imageList == null || imageList.Count <= 0)
                return false;

            if (this.DesignMode)
                return false;

            try
            {
                this.Images.Clear();
                this.DrawImages.Clear();

                ImageEntity image;

                //判断表情库文件是否存在
                try
                {
                    // The list file path is used as given, with no startup-path prefix, and later
                    // saves follow it through ImagesDbFile.
                    _dbUnderStartupPath = false;
                    if (!File.Exists(ImagePath + szImagesDb))
                    {
                        // Entries are built from the supplied images and names, keeping those with
                        // a non-null Image, and the result is saved as the list file.
                        foreach (ConferenceDialogSend.ChatFaceImageInfo imageInfo in imageList)
                        {
                            image = new ImageEntity(imageInfo.m_image, imageInfo.m_imageName);
                            if (image.Image != null)
                                Images.Add(image);
                        }

                        try
                        {
                            Tools.BinarySerializer<List<ImageEntity>>(Images, ImagePath + szImagesDb);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex);
                        }
                    }
                    else		//从数据库文件中创建表情集合
                    {
                        Images = Tools.BinaryDeserialize<List<ImageEntity>>(ImagePath + szImagesDb);

                        // A list file that loads as null or empty is deleted and rebuilt from
                        // imageList, then saved again. Unlike the folder overload, loaded entries
                        // are not checked against files on disk.
                        if (Images == null || Images.Count <= 0)
                        {
                            if (Images == null)
                            {
                                Images = new List<ImageEntity>();
                            }

                            FileOperation.FileDelete(ImagePath + szImagesDb);

                            foreach (ConferenceDialogSend.ChatFaceImageInfo imageInfo in imageList)
                            {
                                image = new ImageEntity(imageInfo.m_image, imageInfo.m_imageName);
                                if (image.Image != null)
                                    Images.Add(image);
                            }

                            try
                            {
                                Tools.BinarySerializer<List<ImageEntity>>(Images, ImagePath + szImagesDb);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(ex);
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure leaves an empty list, as in the folder overload.
                    Images = new List<ImageEntity>();
                }

                DrawImages = Images.FindAll(
                    delegate(ImageEntity item)
                    {
                        return !item.IsDelete;
                    });
                //去掉不存在的
                Images = DrawImages.FindAll(
                delegate(ImageEntity item)
                {
                    return !item.IsDelete;
                });

                // From here the sizing and layout match the folder overload step for step.
                Demo.Width = imageWidth * 3 - 10;
                Demo.Height = imageHeight * 3 - 10;

                _nColumns = nColumns;
                _nRows = nRows;
                _nHSpace = nHSpace;
                _nVSpace = nVSpace;
                _imageWidth = imageWidth;
                _imageHeight = imageHeight;
                _nItemWidth = imageWidth + nHSpace;
                _nItemHeight = imageHeight + nVSpace;
                _nBitmapWidth = this._nColumns * this._nItemWidth + 1;
                _nBitmapHeight = this._nRows * this._nItemHeight + 1;


                //设置表情面板大小
                this.Width = _nBitmapWidth;
                this.Height = _nBitmapHeight + 20;

                //根据多语言调整控件大小
                Graphics g = this.CreateGraphics();

                PageIndex = 0;
                PageImageCount = _nColumns * _nRows;
                UpdatePageCount();

                ClientRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                FaceRect = new RectangleF(0, 0, _nBitmapWidth, _nBitmapHeight);
                Rect = new RectangleF(1, 1, _nBitmapWidth - 2, _nBitmapHeight - 2);

                SizeF sfPage = g.MeasureString(MultiLanguage.ConvertString("ImagePopup", "PrevPage", "上一页"), this.Font);
                SizeF sfPageInfo = g.MeasureString(String.Format("{0}/{1}", PageCount, PageCount), this.Font);
                SizeF sfMemo = g.MeasureString(MultiLanguage.ConvertString("ImagePopup", "RightClickManagement", "单击右键进行管理！"), this.Font);

                PageInfoRect = new RectangleF(new PointF(ClientRect.Width - sfPage.Width * 2 - sfPageInfo.Width - 20, FaceRect.Height + 3), sfPageInfo); //上页下页信息
                PageDownRect = new RectangleF(new PointF(ClientRect.Width - sfPage.Width - 10, FaceRect.Height + 3), sfPage);       //下一页
                PageUpRect = new RectangleF(new PointF(ClientRect.Width - sfPage.Width * 2 - 10, FaceRect.Height + 3), sfPage);     //上一页
                MemoRect = new RectangleF(new PointF(6, FaceRect.Height + 3), sfMemo);  //备注信息

                HoveColor = Color.Blue;

                DrawBackImage();
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee);
                return false;
            }

            return true;
        }

        private string ImagesDbFile()
        {
            // Gives the list file path that Init last loaded, used by the delete and add paths
            // when they save.
            return _dbUnderStartupPath ? System.IO.Path.Combine(Application.StartupPath, ImagePath + szImagesDb) : ImagePath + szImagesDb;
        }

        /// <summary>
        /// Rounds the division up. For example, 50 images at 40 per page gives 1.25, so 2 pages; 40
        /// images gives 1 page; 0 images gives 0 pages. The index is reset to the first page only
        /// when exactly one page remains.
        /// </summary>
        private void UpdatePageCount()
        {
            float count = (float)(this.DrawImages.Count) / (float)PageImageCount;
            PageCount = (count > (int)count) ? (int)count + 1 : (int)count;

            if (PageCount == 1)
                PageIndex = 0;

        }

        /// <summary>
        /// 绘制背景			
        /// </summary>
        private void DrawBackImage()
        {
            // A new bitmap is made on each call, sized to the grid.
            _Bitmap = new Bitmap(this._nBitmapWidth, this._nBitmapHeight);

            Graphics g = Graphics.FromImage(this._Bitmap);
            g.FillRectangle(new SolidBrush(this.BackgroundColor), 0, 0, this._nBitmapWidth, this._nBitmapHeight);

            // Lines are drawn at each column's and row's leading edge. The closing right and
            // bottom edges come from the border rectangle, which is why the bitmap has the extra
            // pixel.
            for (int x = 0; x < _nColumns; x++)
                g.DrawLine(new Pen(VLinesColor), x * _nItemWidth, 0, x * _nItemWidth, _nBitmapHeight - 1);
            for (int y = 0; y < _nRows; y++)
                g.DrawLine(new Pen(HLinesColor), 0, y * _nItemHeight, _nBitmapWidth - 1, y * _nItemHeight);

            g.DrawRectangle(new Pen(BorderColor), 0, 0, _nBitmapWidth - 1, _nBitmapHeight - 1);

            // Cell (i, j) shows DrawImages[PageIndex * PageImageCount + j * _nColumns + i] when
            // the local index is below the count left for this page. For example, 50 images at 8 x
            // 5 on page 1 leave 10, which fills row 0 and the first two cells of row 1. Each image
            // is scaled to _imageWidth by _imageHeight.
            for (int i = 0; i < _nColumns; i++)
            {
                for (int j = 0; j < _nRows; j++)
                {
                    if (j * _nColumns + i < this.DrawImages.Count - PageIndex * PageImageCount)
                        g.DrawImage(DrawImages[PageIndex * PageImageCount + j * _nColumns + i].Image, i * _nItemWidth + _nHSpace / 2, j * _nItemHeight + _nVSpace / 2, _imageWidth, _imageHeight);
                }
            }
        }

        /// <summary>
        /// The shorter Show overloads pass no reference control and an extra offset of 0.
        /// </summary>
        public void Show(int x, int y)
        {
            Show(x, y, 0);
        }

        public void Show(int x, int y, int offsetHeight)
        {
            Show(x, y, null, offsetHeight);
        }

        public void Show(int x, int y, Control ctl)
        {
            Show(x, y, ctl, 0);
        }

        /// <summary>
        /// 显示表情控件
        /// </summary>
        /// <param name="x">x坐标</param>
        /// <param name="y">y坐标</param>
        /// <param name="ctl">参照控件</param>
        /// <param name="offsetHeight">向上调整时的额外偏移</param>
        public void Show(int x, int y, Control ctl, int offsetHeight)
        {
            // The position is clamped to 0 on each axis. If the popup would run past the bottom of
            // the primary screen's working area, it is flipped above y by its own height, plus the
            // reference control's bottom edge and offsetHeight. If it would run past the right, it
            // moves left by the overflow. For example, y = 700 with height 200 and an area 768
            // high moves to 500 minus those offsets.
            Point p = new Point(x, y);

            //计算控件是否超出屏幕，如超出，控件做如下调整

            //超出边界时，以边界像素为基准，向反方向作调整

            //计算面板与控件上边的间距
            int controlTop = 0;
            if (ctl != null)
                controlTop = ctl.Top + ctl.Height;

            if (p.X < 0)
                p = new Point(0, p.Y);

            if (p.Y < 0)
                p = new Point(p.X, 0);

            if (p.Y + this.Height > Screen.PrimaryScreen.WorkingArea.Height)
                p = new Point(p.X, p.Y - this.Height - controlTop - offsetHeight);

            if (p.X + this.Width > Screen.PrimaryScreen.WorkingArea.Width)
                p = new Point(p.X - (p.X + this.Width - Screen.PrimaryScreen.WorkingArea.Width), p.Y);

            this.Left = p.X;
            this.Top = p.Y;

            // The preview is hidden and the dialog guard cleared on every show, so the popup opens
            // without a preview and closes normally on deactivation.
            Demo.Visible = false;

            IsShowDialog = false;

            // Refresh paints at once rather than waiting for a queued paint.
            this.Show();
            this.Refresh();
        }

        protected override void OnMouseLeave(EventArgs ea)
        {
            base.OnMouseLeave(ea);
            // Leaving the form clears the highlight and repaints.
            _nCoordX = -1;
            _nCoordY = -1;
            this.Invalidate();
        }

        /// <summary>
        /// Losing activation hides the popup, so clicking elsewhere closes it. The context menu is
        /// hidden with it. While a dialog opened from the menu is up, the guard keeps the popup
        /// open.
        /// </summary>
        protected override void OnDeactivate(EventArgs ea)
        {
            if (IsShowDialog)
                return;

            //如果菜单显示时，则只隐藏菜单
            ImageMenu.Hide();

            this.Hide();
        }

        /// <summary>
        /// With nothing highlighted, the first key press only highlights cell (0,0) and is
        /// otherwise ignored. Arrows move within the current page's grid and never change page.
        /// They can reach empty cells, where Enter and Space then do nothing because the index is
        /// past the count.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs kea)
        {
            if (DrawImages == null || DrawImages.Count == 0)
                return;

            if (_nCoordX == -1 || _nCoordY == -1)
            {
                _nCoordX = 0;
                _nCoordY = 0;
                this.Invalidate();
                return;
            }

            switch (kea.KeyCode)
            {
                case Keys.Down:

                    if (_nCoordY < _nRows - 1)
                    {
                        _nCoordY++;
                        this.Invalidate();
                    }
                    break;
                case Keys.Up:

                    if (_nCoordY > 0)
                    {
                        _nCoordY--;
                        this.Invalidate();
                    }
                    break;
                case Keys.Right:

                    if (_nCoordX < _nColumns - 1)
                    {
                        _nCoordX++;
                        this.Invalidate();
                    }
                    break;
                case Keys.Left:

                    if (_nCoordX > 0)
                    {
                        _nCoordX--;
                        this.Invalidate();
                    }
                    break;
                case Keys.Enter:
                case Keys.Space:

                    // The flat index uses the same formula as painting and mouse selection.
                    imageIndex = PageIndex * PageImageCount + _nCoordY * _nColumns + _nCoordX;

                    if (Selected != null && imageIndex >= 0 && imageIndex < this.DrawImages.Count)
                    {
                        // Enter or Space selects the entry, clears the highlight and hides the
                        // popup. Escape below hides it without a selection.
                        OnSelected(new SelectFaceArgs(DrawImages[imageIndex]));
                        _nCoordX = -1;
                        _nCoordY = -1;
                        this.Hide();
                    }

                    break;
                case Keys.Escape:
                    _nCoordX = -1;
                    _nCoordY = -1;
                    this.Hide();
                    break;
            }

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The page-link hover flags are updated for every position, even outside the grid.
            HoveUp = PageUpRect.Contains(e.Location);
            HoveDown = PageDownRect.Contains(e.Location);

            // Outside the grid, the highlight is cleared and the form repaints on each move.
            if (!Rect.Contains(e.Location))
            {
                _nCoordX = -1;
                _nCoordY = -1;
                this.Invalidate();
                base.OnMouseMove(e);
                return;
            }

            if (DrawImages == null || DrawImages.Count == 0)
                return;

            // The cell comes from integer division. For example, with 28 px items, x = 60 is
            // column 2. The index, preview and repaint are updated only when the cell changes.
            if (e.X / _nItemWidth != _nCoordX || e.Y / _nItemHeight != _nCoordY)
            {
                _nCoordX = e.X / _nItemWidth;
                _nCoordY = e.Y / _nItemHeight;

                imageIndex = PageIndex * PageImageCount + _nCoordY * _nColumns + _nCoordX;

                if (imageIndex >= 0 && imageIndex < DrawImages.Count)
                {
                    IsShowDialog = false;

                    Demo.Visible = ShowDemo;
                    // In the first three columns the preview moves to the right edge; within three
                    // of the last column it moves to the left edge. In between it stays where it
                    // was, keeping it off the cursor's side.
                    if (_nCoordX <= 2)
                    {
                        Demo.Left = this.Width - Demo.Width;
                    }
                    else if (_nColumns - _nCoordX <= 3)
                    {
                        Demo.Left = 0;
                    }

                    Image image = DrawImages[imageIndex].Image;
                    if (image != null)
                    {
                        // Images larger than the preview are zoomed to fit; smaller ones are
                        // centered at their natural size.
                        if (image.Width > Demo.Width || image.Height > Demo.Height)
                            Demo.SizeMode = PictureBoxSizeMode.Zoom;
                        else
                            Demo.SizeMode = PictureBoxSizeMode.CenterImage;

                        Demo.Image = image;
                    }
                }
                else
                {
                    // Hovering an empty cell past the last image hides the preview.
                    Demo.Visible = false;
                }
                this.Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only a left press inside the grid enters the pressed state.
            base.OnMouseDown(e);
            if (Rect.Contains(e.Location))
            {
                if (e.Button == MouseButtons.Left)
                {
                    _bIsMouseDown = true;
                    this.Invalidate();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            
            // A left release inside the grid selects the cell tracked by the last mouse move,
            // raises Selected and hides the popup. An empty cell, or no handler, does nothing.
            if (Rect.Contains(e.Location))
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (DrawImages == null)
                        return;

                    _bIsMouseDown = false;

                    imageIndex = PageIndex * PageImageCount + _nCoordY * _nColumns + _nCoordX;

                    if (Selected != null && imageIndex >= 0 && imageIndex < this.DrawImages.Count)
                    {
                        OnSelected(new SelectFaceArgs(DrawImages[imageIndex]));
                        this.Hide();
                    }
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // When CanManage is true, a right click inside the grid opens the menu at the cursor.
            // Delete is enabled only when the entry at imageIndex is custom.
            if (Rect.Contains(e.Location) && CanManage)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (imageIndex >= 0 && imageIndex < DrawImages.Count)
                    {
                        DeleteItem.Enabled = DrawImages[imageIndex].IsCustom;
                    }
                    else
                    {
                        DeleteItem.Enabled = false;
                    }
                    ImageMenu.Show(MousePosition);
                }
            }

            // The page links move one page at a time, within 0 to PageCount - 1. Each move hides
            // the preview and re-renders the cached bitmap. These links respond even when
            // CanManage is false.
            if (PageUpRect.Contains(e.Location) && PageIndex > 0)
            {
                Demo.Visible = false;
                PageIndex--;
                DrawBackImage();
                this.Invalidate();
            }

            if (PageDownRect.Contains(e.Location) && PageIndex < PageCount - 1)
            {
                Demo.Visible = false;
                PageIndex++;
                DrawBackImage();
                this.Invalidate();
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// All drawing happens here; DoubleBuffered is set in InitializeComponent. The form is
        /// cleared, framed, and the grid is composed in a temporary bitmap before being copied to
        /// FaceRect.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            //背景
            g.PageUnit = GraphicsUnit.Pixel;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.Clear(Color.White);
            //画边框
            g.DrawRectangle(new Pen(BorderColor), this.ClientRect);
            //画面板主体
            using (Bitmap bitmap = new Bitmap(this._nBitmapWidth, this._nBitmapHeight))
            {
                using (Graphics mainBmp = Graphics.FromImage(bitmap))
                {
                    mainBmp.DrawImage(this._Bitmap, FaceRect);
                    // The highlight is drawn only when a cell is tracked and that cell holds an
                    // image on the current page. It is a filled cell, the image redrawn (offset 1
                    // px while pressed) and a cell border.
                    if ((this.DrawImages != null && this.DrawImages.Count > 0) && this._nCoordX != -1 && this._nCoordY != -1 && this._nCoordY * _nColumns + _nCoordX < this.DrawImages.Count - PageIndex * PageImageCount)
                    {
                        mainBmp.FillRectangle(new SolidBrush(this.BackgroundOverColor), _nCoordX * _nItemWidth + 1, _nCoordY * _nItemHeight + 1, _nItemWidth - 1, _nItemHeight - 1);
                        if (_bIsMouseDown)
                            mainBmp.DrawImage(this.DrawImages[PageIndex * PageImageCount + _nCoordY * _nColumns + _nCoordX].Image, _nCoordX * _nItemWidth + _nHSpace / 2 + 1, _nCoordY * _nItemHeight + _nVSpace / 2 + 1, _imageWidth, _imageHeight);
                        else
                            mainBmp.DrawImage(this.DrawImages[PageIndex * PageImageCount + _nCoordY * _nColumns + _nCoordX].Image, _nCoordX * _nItemWidth + _nHSpace / 2, _nCoordY * _nItemHeight + _nVSpace / 2, _imageWidth, _imageHeight);

                        mainBmp.DrawRectangle(new Pen(BorderColor), _nCoordX * _nItemWidth, _nCoordY * _nItemHeight, _nItemWidth, _nItemHeight);
                    }
                }
                g.DrawImage(bitmap, FaceRect);

                //上下页状态
                if (CanManage)
                {
                    using (SolidBrush sb = new SolidBrush(Color.Black))
                    {
                        //管理提示
                        g.DrawString(MultiLanguage.ConvertString("ImagePopup", "RightClickManagement", "单击右键进行管理！"), this.Font, sb, MemoRect, sf);

                        //当前页
                        g.DrawString(String.Format("{0}/{1}", PageIndex + 1, PageCount), this.Font, sb, PageInfoRect, sf);
                    }
                }

                //上一页
                using (SolidBrush sb = new SolidBrush(HoveUp ? HoveColor : Color.Black))
                {
                    g.DrawString(MultiLanguage.ConvertString("ImagePopup", "PrevPage", "上一页"), this.Font, sb, PageUpRect, sf);
                }

                //下一页
                using (SolidBrush sb = new SolidBrush(HoveDown ? HoveColor : Color.Black))
                {
                    g.DrawString(MultiLanguage.ConvertString("ImagePopup", "NextPage", "下一页"), this.Font, sb, PageDownRect, sf);
                }
            }
           
        }

        /// <summary>
        /// Creates the preview box and the two-item context menu and hooks their events. The
        /// ClientSize set here is replaced by Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Demo = new System.Windows.Forms.PictureBox();
            this.ImageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.Demo)).BeginInit();
            this.ImageMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // Demo
            // 
            this.Demo.BackColor = System.Drawing.Color.White;
            this.Demo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Demo.Location = new System.Drawing.Point(0, 0);
            this.Demo.Name = "Demo";
            this.Demo.Size = new System.Drawing.Size(72, 72);
            this.Demo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Demo.TabIndex = 0;
            this.Demo.TabStop = false;
            this.Demo.VisibleChanged += new System.EventHandler(this.Demo_VisibleChanged);
            this.Demo.MouseEnter += new System.EventHandler(this.Demo_MouseEnter);
            // 
            // ImageMenu
            // 
            this.ImageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddItem,
            this.DeleteItem});
            this.ImageMenu.Name = "Menu";
            this.ImageMenu.Size = new System.Drawing.Size(118, 48);
            // 
            // AddItem
            // 
            this.AddItem.Name = "AddItem";
            this.AddItem.Size = new System.Drawing.Size(117, 22);
            this.AddItem.Text = "增加(&A)";
            this.AddItem.Click += new System.EventHandler(this.AddItem_Click);
            // 
            // DeleteItem
            // 
            this.DeleteItem.Name = "DeleteItem";
            this.DeleteItem.Size = new System.Drawing.Size(117, 22);
            this.DeleteItem.Text = "删除(&D)";
            this.DeleteItem.Click += new System.EventHandler(this.DeleteItem_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.Controls.Add(this.Demo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ConferenceImagePopup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.Demo)).EndInit();
            this.ImageMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// When the cursor reaches the preview, it jumps to the opposite edge of the popup, so it
        /// never stays over the cell being pointed at.
        /// </summary>
        private void Demo_MouseEnter(object sender, EventArgs e)
        {
            if (Demo.Left == 0)
            {
                this.Demo.Left = this.Width - this.Demo.Width;
            }
            else
            {
                Demo.Left = 0;
            }

        }

        /// <summary>
        /// Asks for confirmation, then flags the entry whose MD5 matches DrawImages[imageIndex]. It
        /// rebuilds DrawImages and saves Images with the flag. The image file stays on disk until
        /// the next folder-overload Init deletes flagged files.
        /// </summary>
        private void DeleteItem_Click(object sender, EventArgs e)
        {
            IsShowDialog = true;
            try
            {
                if (System.Windows.Forms.MessageBox.Show(this, "请您确认删除?", "提示信息", MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    ImageEntity Img = Images.Find(
                    delegate(ImageEntity item)
                    {
                        return item.MD5 == DrawImages[imageIndex].MD5;
                    });

                    if (Img != null)
                    {
                        Img.IsDelete = true;
                    }

                    // Pages are recounted and the grid redrawn after the rebuild, so the removed
                    // cell closes up.
                    DrawImages.Clear();
                    DrawImages = Images.FindAll(
                        delegate(ImageEntity item)
                        {
                            return !item.IsDelete;
                        });

                    try
                    {
                        Tools.BinarySerializer<List<ImageEntity>>(Images, ImagesDbFile());
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }

                    UpdatePageCount();
                    DrawBackImage();
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced; the finally block always clears the guard so
                // deactivation hides the popup again.
                Trace.WriteLine(ex);
            }
            finally
            {
                IsShowDialog = false;
            }
        }

        private void AddItem_Click(object sender, EventArgs e)
        {
            //加步自定义表情
            CustomHead();
        }

        /// <summary>
        /// 自定义头像
        /// </summary>
        /// <returns></returns>
        private bool CustomHead()
        {
            // Lets the user pick several files. Each one is validated by loading it as an image,
            // copied to CustomImagePath under a new GUID name, and added as a custom entry or
            // restored if a deleted entry has the same MD5. Afterwards a result message is shown,
            // the list saved and pages recounted.
            try
            {
                Demo.Visible = false;
                // The guard keeps the popup open while the file dialog and message boxes have
                // focus.
                IsShowDialog = true;

                int faceExistCount = 0;
                int faceError = 0;

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "图像文件 (*.jpg;*.png;*.gif;*.bmp)|*.jpg;*.jpeg;*.png;*.gif;*.bmp|JPEG 文件 (*.jpg;*.jpeg)|*.jpg;*.jpeg|PNG 文件 (*.png)|*.png|GIF 文件 (*.gif)|*.gif|位图文件 (*.bmp)|*.bmp|所有文件 (*.*)|*.*";
                dlg.FilterIndex = 0;
                dlg.Title = "选择头像";
                dlg.RestoreDirectory = true;

                dlg.Multiselect = true;
                string tmpImgMD5 = "";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    foreach (string f in dlg.FileNames)
                    {
                        if (File.Exists(f))
                        {
                            try
                            {
                                // The GUID name keeps copies from overwriting each other, and the
                                // original extension is kept.
                                string customPath = string.Format(CustomImagePath + "{0}{1}", Guid.NewGuid(), Path.GetExtension(f));

                                string destPath = System.IO.Path.Combine(Application.StartupPath, customPath);

                                try
                                {
                                    // The file is loaded only to prove it is a readable image. A
                                    // file that fails counts as an error and is skipped.
                                    System.Drawing.Image DomImage = System.Drawing.Image.FromFile(f.Replace('\\', Path.DirectorySeparatorChar));
                                }
                                catch 
                                {
                                    faceError++;
                                    continue;
                                }

                                //确保目录存在
                                Tools.CreateDir(Path.GetDirectoryName(destPath));

                                //复制头像到指定目录
                                if (!(Path.GetDirectoryName(f).Equals(Path.GetDirectoryName(destPath))))
                                {
                                    tmpImgMD5 = SecurityHelper.GetMD5(f);

                                    // Duplicates are checked case-insensitively against visible
                                    // entries only. A file matching a deleted entry passes here
                                    // and is restored below.
                                    if (DrawImages.Exists(
                                        delegate(ImageEntity item)
                                        {
                                            return item.MD5.ToLower() == tmpImgMD5.ToLower();
                                        }))
                                    {
                                        faceExistCount++;
                                        continue;
                                    }
                                    File.Copy(f, destPath, true);
                                }

                                //增加自定义头像
                                ImageEntity img = new ImageEntity(destPath) { IsCustom = true };
                                // An MD5 already in Images, which here means a deleted entry, is
                                // un-flagged instead of added, so Images never holds two entries
                                // with one hash through this path.
                                if (!Images.Exists(
                                    delegate(ImageEntity item)
                                    {
                                        return item.MD5.ToLower() == img.MD5.ToLower();
                                    }))
                                {
                                    Images.Add(img);
                                }
                                else
                                {
                                    //字面恢复已删除项目
                                    ImageEntity Img = Images.Find(
                                    delegate(ImageEntity item)
                                    {
                                        return item.MD5.ToLower() == img.MD5.ToLower();
                                    });

                                    if (Img != null)
                                    {
                                        Img.IsDelete = false;
                                    }
                                }

                                // DrawImages is rebuilt after each file, so the next file's
                                // duplicate check sees it.
                                DrawImages.Clear();
                                DrawImages = Images.FindAll(
                                    delegate(ImageEntity item)
                                    {
                                        return !item.IsDelete;
                                    });
                            }
                            catch 
                            {
                                faceError++;
                            }
                        }

                    }
                    // For several files, the message reports selected, existing, added and failed
                    // counts, with added = selected - existing - failed. For example, 5 selected
                    // with 1 existing and 1 failing gives 3 added.
                    if (dlg.FileNames.Length > 1)
                    { 
                        //为刷新头像显示
                        DrawBackImage();
                        this.Invalidate();

                        CuToInterface.showWinMsgBox(
                            (String.Format(MultiLanguage.ConvertString("ConferenceImagePopup", "SelectEmojiResult", "共选择{0}个表情，{1}个表情己存在，成功添加{2}个表情,添加失败{3}个表情！"),
                            (dlg.FileNames.Length), (faceExistCount), (dlg.FileNames.Length - faceExistCount - faceError), faceError)),
                               MessageBoxIcon.Asterisk, MessageBoxButtons.OK);

                        //自定义头像持久化
                        try
                        {
                            Tools.BinarySerializer<List<ImageEntity>>(Images, ImagesDbFile());
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex);
                        }

                        UpdatePageCount();

                        return true;
                    }
                    else
                    {
                        // For a single file, a duplicate or a failure shows its own message and
                        // returns false without saving. Success redraws, saves and returns true.
                        if (faceExistCount > 0)
                        {
                            CuToInterface.showWinMsgBox(
                                (MultiLanguage.ConvertString("ConferenceImagePopup", "EmoticonsExist", "表情已存在，请重新选择！")),
                                MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                            return false;
                        }
                        else
                        {
                            if (faceError > 0)
                            {
                                CuToInterface.showWinMsgBox(
                                (MultiLanguage.ConvertString("ConferenceImagePopup", "EmoticonsAddfail", "表情添加失败，请重新选择！")),
                                MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                                return false;
                            }
                            else
                            {
                                //为刷新头像显示
                                DrawBackImage();
                                this.Invalidate();

                                CuToInterface.showWinMsgBox(
                                    (MultiLanguage.ConvertString("ConferenceImagePopup", "EmoticonsSuccess", "表情添加成功！")),
                                    MessageBoxIcon.Asterisk, MessageBoxButtons.OK);

                                //自定义头像持久化
                                try
                                {
                                    Tools.BinarySerializer<List<ImageEntity>>(Images, ImagesDbFile());
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine(ex);
                                }

                                UpdatePageCount();
                            }

                            return true;
                        }

                    }
                }
            }
            catch { }
            finally
            {
                // The guard is cleared on every exit, including swallowed exceptions.
                IsShowDialog = false;
            }
            // Reached when the dialog is cancelled or an exception was swallowed.
            return false;
        }

        private void Demo_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the preview drops its image and repaints it empty; the next hover sets a
            // fresh image.
            if (!Demo.Visible)
            {
                Demo.Image = null;
                this.Demo.Refresh();
            }
        }

        /// <summary>
        /// Searches Images, not DrawImages, by ImageName and returns the first match's image, or
        /// null when none matches.
        /// </summary>
        public Image GetImageByImageCode(string imageCode)
        {
            for (int i = 0; i < Images.Count; i++)
            {
                ImageEntity item = Images[i];
                if (item != null && item.ImageName == imageCode)
                    return item.Image;
            }

            return null;
        }

        #region 多语言实现
        /// <summary>
        /// Loads translated strings for the form. The constructor calls this before Init, so the
        /// Tahoma 8 font chosen for Russian is the one Init measures the labels with.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);

            //根据多语言调整控件大小
            if (MultiLanguage.Russian)
            {
                this.Font = new Font("Tahoma", 8, this.Font.Style, this.Font.Unit, this.Font.GdiCharSet, this.Font.GdiVerticalFont);
            }
        }

        #endregion

    }
}
