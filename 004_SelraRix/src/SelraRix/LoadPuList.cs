/*
 * Shows device-load progress. The host pushes counts and search state through the setters, and
 * each setter stores its value and rebuilds the label through showCount. The checkbox and the sort
 * button turn clicks into parameterless events, and DisplayPUListEvent subscribers read
 * IsNoDisplayOfflinePU for the new choice. Initalize calls ClearLoadPuList, which returns every
 * counter and flag to its start. The sort button swaps among three images as the pointer enters,
 * presses and leaves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// 设备列表加载栏: the bar above a device tree while the device list is loaded page by page. It
    /// shows loaded/all devices and whether a search is running, lets the user hide offline devices
    /// (DisplayPUListEvent: the tree is rebuilt) and sort the tree (SortDeviceListEvent).
    /// </summary>
    public class LoadPuList : UserControl
    {
        public delegate void DelDisplayPUList();
        public delegate void DeleSortDeviceList();

        /// <summary>
        /// Both events are raised with no arguments; with no subscriber they are null, which the
        /// handlers check before raising.
        /// </summary>
        public event DelDisplayPUList DisplayPUListEvent;
        public event DeleSortDeviceList SortDeviceListEvent;

        private GlobalParam m_globalParam;
        private int m_loadedCount;
        private int m_allCount;
        private bool m_bSearching;
        private Image m_imageSort;
        private Image m_imageSortHover;
        private Image m_imageSortEnter;
        private Label labelCount;
        private CheckBox checkBoxHideOffline;
        private Button buttonSort;

        public LoadPuList()
        {
            InitializeComponent();
        }

        /// <summary>True once the whole device list is loaded.</summary>
        public bool bLoadAll { get; private set; }

        /// <summary>
        /// Read live from the checkbox, so it already holds the new state when CheckedChanged
        /// raises DisplayPUListEvent.
        /// </summary>
        public bool IsNoDisplayOfflinePU
        {
            get { return checkBoxHideOffline.Checked; }
        }

        public Image ImageBtnSort
        {
            get { return m_imageSort; }
            // Only the normal image is applied at once; the hover and pressed images are just
            // stored and shown later by the mouse handlers.
            set { m_imageSort = value; buttonSort.Image = value; }
        }

        public Image ImageBtnSortHover
        {
            get { return m_imageSortHover; }
            set { m_imageSortHover = value; }
        }

        public Image ImageBtnSortEnter
        {
            get { return m_imageSortEnter; }
            set { m_imageSortEnter = value; }
        }

        public void Initalize(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            ClearLoadPuList();
        }

        /// <summary>
        /// Besides zeroing the counters and flags, this enables the checkbox and the sort button
        /// again.
        /// </summary>
        public void ClearLoadPuList()
        {
            m_loadedCount = 0;
            m_allCount = 0;
            m_bSearching = false;
            bLoadAll = false;
            checkBoxHideOffline.Enabled = true;
            buttonSort.Enabled = true;
            showCount();
        }

        public void SetLoadedDeviceCount(int count)
        {
            m_loadedCount = count;
            showCount();
        }

        public void SetAllDeviceCount(int count)
        {
            m_allCount = count;
            showCount();
        }

        public void SetLoadAllStatus(bool loadAll)
        {
            bLoadAll = loadAll;
            showCount();
        }

        public void BegeinOneSearch()
        {
            m_bSearching = true;
            showCount();
        }

        public void FinishOneSearch()
        {
            m_bSearching = false;
            showCount();
        }

        /// <summary>The server pages the device list: hiding offline devices and sorting work on what is loaded.</summary>
        public void SupportSearch()
        {
            checkBoxHideOffline.Enabled = true;
            buttonSort.Enabled = true;
        }

        /// <summary>The server sends the whole list at once.</summary>
        public void NotSupportSearch()
        {
            m_bSearching = false;
            showCount();
        }

        /// <summary>The server does not page the device list: no search runs. Hiding offline devices and sorting
        /// work on the loaded list either way, so they stay enabled.</summary>
        public void DisableControl()
        {
            m_bSearching = false;
            showCount();
        }

        /// <summary>
        /// The count text is built at run time from the counters, so it is rebuilt after the
        /// control texts are re-read.
        /// </summary>
        public void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            showCount();
        }

        /// <summary>
        /// With the default template, 120 loaded of 500 during a search reads "已加载: 120/500
        /// 检索中...". A translated template must keep {0} and {1} for the two counts.
        /// </summary>
        private void showCount()
        {
            string text = string.Format(MultiLanguage.ConvertString("LoadPuList", "Loaded", "已加载: {0}/{1}"), m_loadedCount, m_allCount);
            if (m_bSearching)
            {
                text += " " + MultiLanguage.ConvertString("LoadPuList", "Searching", "检索中...");
            }
            labelCount.Text = text;
        }

        private void checkBoxHideOffline_CheckedChanged(object sender, EventArgs e)
        {
            if (DisplayPUListEvent != null)
            {
                DisplayPUListEvent();
            }
        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            if (SortDeviceListEvent != null)
            {
                SortDeviceListEvent();
            }
        }

        private void buttonSort_MouseEnter(object sender, EventArgs e)
        {
            // Without a hover image, the button keeps its current image.
            if (m_imageSortHover != null)
            {
                buttonSort.Image = m_imageSortHover;
            }
        }

        private void buttonSort_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_imageSortEnter != null)
            {
                buttonSort.Image = m_imageSortEnter;
            }
        }

        private void buttonSort_MouseLeave(object sender, EventArgs e)
        {
            // Falls back to the normal image, whichever hover or pressed image was shown.
            buttonSort.Image = m_imageSort;
        }

        private void InitializeComponent()
        {
            this.labelCount = new Label();
            this.checkBoxHideOffline = new CheckBox();
            this.buttonSort = new Button();
            this.SuspendLayout();
            this.labelCount.AutoSize = true;
            this.labelCount.Location = new Point(4, 6);
            this.labelCount.Name = "labelCount";
            this.checkBoxHideOffline.AutoSize = true;
            this.checkBoxHideOffline.Location = new Point(4, 26);
            this.checkBoxHideOffline.Name = "checkBoxHideOffline";
            this.checkBoxHideOffline.Text = "不显示离线设备";
            this.checkBoxHideOffline.CheckedChanged += new EventHandler(this.checkBoxHideOffline_CheckedChanged);
            this.buttonSort.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonSort.FlatStyle = FlatStyle.Flat;
            this.buttonSort.FlatAppearance.BorderSize = 0;
            this.buttonSort.Location = new Point(246, 22);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new Size(24, 24);
            this.buttonSort.Click += new EventHandler(this.buttonSort_Click);
            this.buttonSort.MouseEnter += new EventHandler(this.buttonSort_MouseEnter);
            this.buttonSort.MouseDown += new MouseEventHandler(this.buttonSort_MouseDown);
            this.buttonSort.MouseLeave += new EventHandler(this.buttonSort_MouseLeave);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.checkBoxHideOffline);
            this.Controls.Add(this.buttonSort);
            this.Name = "LoadPuList";
            this.Size = new Size(276, 50);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
