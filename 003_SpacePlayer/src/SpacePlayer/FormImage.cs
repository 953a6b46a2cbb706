/*
 * Shows one picture in a zoomable ImageBox that fills the upper panel of a split layout, with
 * open, previous and next buttons in the lower panel. Drag and drop, the open dialog and both
 * arrow buttons all end in ShowImage, which swaps the displayed image, disposes the old one and
 * records imagePath. The arrow buttons re-read the folder of imagePath on every click, so files
 * added or removed meanwhile are picked up. When MainForm is set, this window hides that form once
 * shown and closes it when this one closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ImageGlass;
using SmartMediaPlayer;

namespace SpacePlayer
{
    public partial class FormImage : Form
    {
        /// <summary>
        /// 图像 控件
        /// </summary>
        ImageBox picMain = new ImageBox();
        /// <summary>
        /// 当前路径
        /// </summary>
        string imagePath;

        public FormImage()
        {
            InitializeComponent();

            // The designer gives both panels the system Control color, so these lines must run
            // after InitializeComponent to replace it with the dark picture background and a gray
            // button strip.
            System.Drawing.Color color = System.Drawing.Color.FromArgb(76, 74, 72);
            this.splitContainer1.BackColor = color;
            this.splitContainer1.Panel1.BackColor = color;
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Gray;

            // Must follow InitializeComponent, because InitPicMain adds the box to
            // splitContainer1.Panel1, which the designer creates.
            InitPicMain();
        }

        internal FormPlayer MainForm { set; get; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (this.MainForm != null)
            {
                // Queued: this window is shown from the player's Load, where a Hide does not stay
                // (the player's Show goes on after it).
                this.BeginInvoke(new Action(this.MainForm.Hide));
            }
        }
        /// <summary>
        /// 初始化picMain控件
        /// </summary>
        void InitPicMain()
        {
            this.picMain.AllowDrop = true;
            this.picMain.BackColor = System.Drawing.Color.FromArgb(76, 74, 72);
            this.picMain.BorderStyle = BorderStyle.None;
            this.picMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMain.GridDisplayMode = ImageBoxGridDisplayMode.None;
            this.picMain.HorizontalScrollBarStyle = ImageBoxScrollBarStyle.Hide;
            this.picMain.InterpolationMode = InterpolationMode.Default;
            this.picMain.Location = new System.Drawing.Point(0, 0);
            this.picMain.Name = "picMain";
            this.picMain.Size = new System.Drawing.Size(920, 363);
            this.picMain.TabIndex = 1;
            this.picMain.VerticalScrollBarStyle = ImageBoxScrollBarStyle.Hide;
            this.picMain.Zoom = 100;
            this.picMain.MouseWheel += new MouseEventHandler(PicMain_MouseWheel);
            this.picMain.Zoomed += new EventHandler<ImageBoxZoomEventArgs>(PicMain_Zoomed);
            this.picMain.DragDrop += new DragEventHandler(PicMain_DragDrop);
            this.picMain.DragEnter += new DragEventHandler(PicMain_DragEnter);

            this.splitContainer1.Panel1.Controls.Add(this.picMain);
        }

        /// <summary>
        /// A drag is accepted only if it holds exactly one file ending in .jpg, .jpeg, .png or
        /// .bmp, in any case; otherwise Effect is left untouched.
        /// </summary>
        private void PicMain_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] dragFileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (dragFileList != null)
                {
                    if (dragFileList.Length == 1)
                    {
                        if (dragFileList[0].EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)
                            || dragFileList[0].EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase)
                            || dragFileList[0].EndsWith(".png", StringComparison.OrdinalIgnoreCase)
                            || dragFileList[0].EndsWith(".bmp", StringComparison.OrdinalIgnoreCase))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first path is used, and DragEnter lets through only single-file drags.
        /// </summary>
        private void PicMain_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] dragFileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (dragFileList != null)
                {
                    if (dragFileList.Length > 0)
                    {
                        string name = dragFileList[0];

                        this.ShowImage(name);
                    }
                }
            }
        }

        /// <summary>
        /// Until a picture has loaded, imagePath is null and zoom changes leave the title alone;
        /// afterwards the title reads like "a.png 75%".
        /// </summary>
        private void PicMain_Zoomed(object sender, ImageBoxZoomEventArgs e)
        {
            if (this.imagePath != null)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(this.imagePath);
                this.Text = string.Format("{0} {1}%", info.Name, this.picMain.Zoom);
            }
        }

        private void PicMain_MouseWheel(object sender, MouseEventArgs e)
        {
            this.picMain.ZoomWithMouseWheel(e.Delta, e.Location);
        }

        /// <summary>
        /// Paths ending in ENC.jpg or ENC.jpeg, in any case, are read through
        /// LibraryAdapter.GetImage, and all others through Image.FromFile. A load that throws is
        /// caught and ignored, so the previous picture, imagePath and title stay as they were.
        /// </summary>
        public void ShowImage(string filename)
        {
            try
            {
                System.Drawing.Image img = null;
                if (filename.EndsWith("ENC.jpg", StringComparison.InvariantCultureIgnoreCase)
                    || filename.EndsWith("ENC.jpeg", StringComparison.InvariantCultureIgnoreCase))
                {
                    img = LibraryAdapter.GetImage(filename);
                }
                else
                {
                    img = System.Drawing.Image.FromFile(filename);
                }
                // The new image goes into the box before the old one is disposed, so the box never
                // holds a disposed image. The identity check stops the code from disposing the
                // picture on screen when the same instance comes back.
                System.Drawing.Image oldImage = this.picMain.Image;
                this.picMain.Image = img;
                if (oldImage != null && oldImage != img)
                {
                    oldImage.Dispose();
                }
                this.picMain.ZoomAuto();
                // imagePath changes only after the image is in place, so the arrow buttons always
                // step from the picture actually shown.
                this.imagePath = filename;

                System.IO.FileInfo info = new System.IO.FileInfo(this.imagePath);
                this.Text = string.Format("{0} {1}%", info.Name, this.picMain.Zoom);
            }
            catch (Exception) { }
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (this.MainForm != null)
            {
                this.MainForm.Close();
            }
        }

        /// <summary>
        /// Maps file name to full path for each .jpg, .jpeg, .png or .bmp file in info's folder.
        /// SortedList keeps keys ordered, so its index order is the browsing order.
        /// </summary>
        System.Collections.Generic.SortedList<string, string> mGetSortedList(System.IO.FileInfo info)
        {
            System.Collections.Generic.SortedList<string, string> list = new System.Collections.Generic.SortedList<string, string>();
            System.IO.DirectoryInfo d = info.Directory;
            foreach (System.IO.FileInfo item in d.EnumerateFiles())
            {
                if (string.Compare(item.Extension, ".jpg", true) == 0
                    || string.Compare(item.Extension, ".jpeg", true) == 0
                    || string.Compare(item.Extension, ".png", true) == 0
                    || string.Compare(item.Extension, ".bmp", true) == 0)
                {
                    list.Add(item.Name, item.FullName);
                }
            }
            return list;
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            if (this.imagePath != null)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(this.imagePath);
                var r = this.mGetSortedList(info);
                int i = r.IndexOfKey(info.Name);
                // Steps back with wrap-around: with 5 files and the current one at index 0, (0 - 1
                // + 5) % 5 = 4, which is the last file.
                string name = r.Values[(i - 1 + r.Count) % r.Count];
                this.ShowImage(name);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (this.imagePath != null)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(this.imagePath);
                var r = this.mGetSortedList(info);
                int i = r.IndexOfKey(info.Name);
                // Steps forward with wrap-around: with 5 files and the current one at index 4, (4
                // + 1 + 5) % 5 = 0, which is the first file.
                string name = r.Values[(i + 1 + r.Count) % r.Count];
                this.ShowImage(name);
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            string name = FormImage.mSelectImageFile();
            if (name != null)
            {
                ShowImage(name);
            }
        }

        /// <summary>
        /// Shows a single-selection dialog limited to the four picture extensions. It returns the
        /// chosen path on OK or Yes and null otherwise, so a cancelled open leaves the current
        /// picture as it is.
        /// </summary>
        public static string mSelectImageFile()
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog { Multiselect = false, Filter = "Image File(*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp" })
            {
                DialogResult result = fileDialog.ShowDialog();
                if (result == DialogResult.Yes || result == DialogResult.OK)
                {
                    return fileDialog.FileName;
                }
                else
                {
                    fileDialog.Dispose();
                }
            }
            return null;
        }
    }
}
