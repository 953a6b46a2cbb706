/*
 * Shows a borderless splash image from the configured path before the main monitoring form, and
 * reuses the same window to preview other pictures. WhichFormShouldBeDisplay returns the splash or
 * the main form depending on whether the file exists. Once shown, the splash runs a 3.5-second
 * timer and then hands over to the main form. The window is sized to the image, shrunk to fit
 * 61.8% of the primary screen, and centred.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvneTra
{
    public partial class FormPerviousAnimtion : Form
    {
        /// <summary>
        /// Created by getInstance on its first call, and replaced whenever the public constructor
        /// runs.
        /// </summary>
        static FormPerviousAnimtion instance;

        /// <summary>
        /// Static so that the static isFileExist can fall back to the configured path. It is
        /// assigned only in the public constructor, which must run before any null-path lookup.
        /// </summary>
        static MonitorGlobalParam m_globalParam;
        FormMonitorMain m_mainForm;
        Timer timer;
        int interval;
        /// <summary>
        /// Splash duration in milliseconds. It is copied into interval only when the image file
        /// exists.
        /// </summary>
        const int iInterval = 3500;
        bool isPreview;

        private const float DISPLAY_SCALE_VALUE = 0.618f;    // 自适应屏幕大小百分比

        public static FormPerviousAnimtion getInstance()
        {
            if (instance == null)
            {
                instance = new FormPerviousAnimtion();
            }
            return instance;
        }

        private FormPerviousAnimtion()
        {
            InitializeComponent();
        }

        public FormPerviousAnimtion(MonitorGlobalParam globalParam)
        {
            InitializeComponent();
            m_globalParam = globalParam;
            reSize();
            instance = this;
        }

        /// <summary>
        /// A null path falls back to the configured splash image. A missing file leaves the form's
        /// size unchanged.
        /// </summary>
        private void reSize(string strUrl = null)
        {
            if(strUrl == null)
                strUrl = m_globalParam.config.previousAnimationPath;
            if (isFileExist(strUrl))
            {
                Image image = Image.FromFile(strUrl);
                this.Width = image.Width;
                this.Height = image.Height;
                pictureBoxPreviousAnimtion_Resize();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            startTimer();
        }

        private void startTimer()
        {
            // m_mainForm is set by WhichFormShouldBeDisplay, which must have run before this form
            // is shown.
            m_mainForm.setPreviousAnimtion(this);
            string path = m_globalParam.config.previousAnimationPath;
            if (isFileExist(path))
            {
                pictureBoxPreviousAnimtion.Load(path);
                interval = iInterval;
            }
            // interval keeps its zero default when the file is missing, so the main form appears
            // at once and the splash is hidden.
            if(interval != 0)
            {
                timer = new Timer();
                timer.Interval = interval;
                timer.Tick += new System.EventHandler(timer_Tick);
                timer.Start(); 
            }
            else
            {
                m_mainForm.Show();
                this.Visible = false;
            }
        }

        public void previewPicture(string picPath)
        {
            if(isFileExist(picPath))
            {
                // Preview mode makes the window hide when it loses focus. Before any preview, the
                // splash does not hide on deactivate.
                isPreview = true;
                reSize(picPath);
                pictureBoxPreviousAnimtion.Load(picPath);
                this.Visible = true;
                this.BringToFront();
            }
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            // Stopping on the first tick makes the handover to the main form happen once.
            timer.Stop();
            this.Visible = false;
            m_mainForm.Show();
        }

        private void FormPerviousAnimtion_Deactivate(object sender, EventArgs e)
        {
            if(isPreview)
            {
                this.Visible = false;
            }
        }

        public static bool isFileExist(string path = null)
        {
            if(path == null)
                path = m_globalParam.config.previousAnimationPath;
            return File.Exists(path);
        }

        public static Form WhichFormShouldBeDisplay(FormMonitorMain main)
        {
            bool isFileExistFlag = isFileExist();
            // The main form is stored on the singleton even when main itself is returned.
            getInstance().m_mainForm = main;
            if (!isFileExistFlag)
            {
                return main;
            }
            else
            {
                return getInstance();
            }
        }

        private void pictureBoxPreviousAnimtion_Resize()
        {
            // Example: on a 1920x1080 screen the limits are 1186.56 by 667.44. A 1600x900 image
            // becomes width 1186 and height (int)(1186.56*900/1600) = 667, so the height check
            // then leaves it alone.
            if (this.Width > Screen.PrimaryScreen.Bounds.Width * DISPLAY_SCALE_VALUE)
            {
                // Height is computed before Width because it needs the old width for the aspect
                // ratio.
                this.Height = (int)(Screen.PrimaryScreen.Bounds.Width * DISPLAY_SCALE_VALUE * this.Height / this.Width);
                this.Width = (int)(Screen.PrimaryScreen.Bounds.Width * DISPLAY_SCALE_VALUE);
            }
            if (this.Height > Screen.PrimaryScreen.Bounds.Height * DISPLAY_SCALE_VALUE)
            {
                this.Width = (int)(Screen.PrimaryScreen.Bounds.Height * DISPLAY_SCALE_VALUE * this.Width / this.Height);
                this.Height = (int)(Screen.PrimaryScreen.Bounds.Height * DISPLAY_SCALE_VALUE);
            }
            // Centres the window on the primary screen using integer division.
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
        }
    }
}
