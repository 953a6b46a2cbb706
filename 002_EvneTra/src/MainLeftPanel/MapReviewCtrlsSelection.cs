/*
 * Provides a small toolbar for the map review panel: two mutually exclusive split-screen toggles
 * (horizontal and vertical), a selection button, a dispatch button and a refresh button. The split
 * toggles hold their own on/off state in the picture boxes' images and raise OnDisplayModeChanged
 * with the resulting mode. The selection and dispatch buttons never change their own state on
 * click; they raise OnDispitchOperateClick with the stored status, and the owner then sets
 * SelectPuStatus or DispitchStatus to update the icon. ChangeLanguage relabels the tooltips at run
 * time.
 */
namespace EvneTra.MainLeftPanel
{
    using Properties;
    using SelraRix;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class MapReviewCtrlsSelection : UserControl
    {
        private Image ImageHN;
        private Image ImageH;
        private Image ImageV;
        private Image ImageVN;
        /// <summary>
        /// Both status fields start at ON, the first SwitchStatus member, so a click before either
        /// property is set reports ON.
        /// </summary>
        private SwitchStatus selectPuStatus;
        private SwitchStatus createConfAndShowStatus;
        private IContainer components;
        private Label label1;
        private GroupBox groupBox1;
        private ComboBox comboBox1;
        private PictureBox pictureBoxV;
        private PictureBox pictureBoxH;
        private PictureBox picbox_select_user;
        private PictureBox picbox_dispitch;
        private ToolTip toolTip1;
        private PictureBox pictureBoxRefreshMap;
        private Image imgSelectOn = Properties.Resources.tc_select_user_img;
        private Image imgSelectOff = Properties.Resources.tc_select_user_img_off;
        private Image dispitchOn = Properties.Resources.tc_start_conf;
        private Image dispitchOff = Properties.Resources.tc_start_conf_off;

        public event DeleDisplayModeChange OnDisplayModeChanged;

        public event DeleOnDispitchOperateClick OnDispitchOperateClick;

        /// <summary>
        /// InitializeComponent must run first because it creates the picture boxes used below.
        /// </summary>
        public MapReviewCtrlsSelection()
        {
            this.InitializeComponent();
            this.ImageHN = Properties.Resources.HorizontalNoColor;
            this.ImageH = Properties.Resources.Horizontal;
            this.ImageVN = Properties.Resources.VerticalNoColor;
            this.ImageV = Properties.Resources.Vertical;
            // The designer gave both toggles their coloured images; replacing them with the field
            // instances starts both off and makes the reference comparisons in pictureBox2_Click
            // match these exact objects.
            this.pictureBoxV.BackgroundImage = this.ImageVN;
            this.pictureBoxH.BackgroundImage = this.ImageHN;
            this.comboBox1.SelectedText = "4";
        }

        /// <summary>
        /// Shared by both toggles. Each click flips the clicked box and, when it turns on, forces
        /// the other box off. For example, with horizontal on, clicking vertical lights vertical,
        /// greys horizontal and raises VERTICAL; clicking vertical again greys it and raises NONE.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            PictureBox box = sender as PictureBox;
            if (box != null)
            {
                if (box == this.pictureBoxH)
                {
                    // Image equality here is by reference, so the box must hold one of the field
                    // images for the toggle to work.
                    box.BackgroundImage = (box.BackgroundImage == this.ImageHN) ? this.ImageH : this.ImageHN;
                    if (box.BackgroundImage == this.ImageH)
                    {
                        this.pictureBoxV.BackgroundImage = this.ImageVN;
                        this.OnDisplayModeChanged(DisplayMode.HORIZONTAL);
                    }
                    else
                    {
                        this.OnDisplayModeChanged(DisplayMode.NONE);
                    }
                }
                if (box == this.pictureBoxV)
                {
                    box.BackgroundImage = (box.BackgroundImage == this.ImageVN) ? this.ImageV : this.ImageVN;
                    if (box.BackgroundImage == this.ImageV)
                    {
                        this.pictureBoxH.BackgroundImage = this.ImageHN;
                        this.OnDisplayModeChanged(DisplayMode.VERTICAL);
                    }
                    else
                    {
                        this.OnDisplayModeChanged(DisplayMode.NONE);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the toggles from code: both are cleared, then at most one is lit, so NONE leaves
        /// both grey. The event is raised just as a click would raise it, even when the mode is
        /// unchanged.
        /// </summary>
        public void SetMode(DisplayMode mode)
        {
            this.pictureBoxH.BackgroundImage = this.ImageHN;
            this.pictureBoxV.BackgroundImage = this.ImageVN;
            if (mode == DisplayMode.HORIZONTAL)
            {
                this.pictureBoxH.BackgroundImage = this.ImageH;
            }
            else if (mode == DisplayMode.VERTICAL)
            {
                this.pictureBoxV.BackgroundImage = this.ImageV;
            }
            this.OnDisplayModeChanged(mode);
        }

        public void ChangeLanguage()
        {
            // The tooltips are set between these two calls, so they are not overwritten by the
            // first one and are in place before the second.
            SelraRix.MultiLanguage.ReadConvertString(this);
            this.changeLanguage();
            SelraRix.MultiLanguage.ChangeFont(this);
        }

        private void changeLanguage()
        {
            // The last argument of each ConvertString call is the same text the designer sets,
            // passed along with a section and a key.
            string toolTip = SelraRix.MultiLanguage.ConvertString("MapReviewCtrlsSelection", "strselectinmap", "圈选");
            string dispitchTip = SelraRix.MultiLanguage.ConvertString("MapReviewCtrlsSelection", "strdispitch", "调度");
            this.toolTip1.SetToolTip(this.picbox_select_user, toolTip);
            this.toolTip1.SetToolTip(this.picbox_dispitch, dispitchTip);
            this.toolTip1.SetToolTip(this.label1, SelraRix.MultiLanguage.ConvertString("mapReviewCtrlsSelection1", "label1.Ct", "分屏"));
            this.toolTip1.SetToolTip(this.pictureBoxRefreshMap, SelraRix.MultiLanguage.ConvertString("RecordPlayLeftPanel", "strFresh", "刷新"));
        }

        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it releases the tooltips.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBoxRefreshMap = new System.Windows.Forms.PictureBox();
            this.picbox_dispitch = new System.Windows.Forms.PictureBox();
            this.picbox_select_user = new System.Windows.Forms.PictureBox();
            this.pictureBoxV = new System.Windows.Forms.PictureBox();
            this.pictureBoxH = new System.Windows.Forms.PictureBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefreshMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_dispitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_select_user)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxH)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "分屏";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBoxRefreshMap);
            this.groupBox1.Controls.Add(this.picbox_dispitch);
            this.groupBox1.Controls.Add(this.picbox_select_user);
            this.groupBox1.Controls.Add(this.pictureBoxV);
            this.groupBox1.Controls.Add(this.pictureBoxH);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(363, 45);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // pictureBoxRefreshMap
            // 
            this.pictureBoxRefreshMap.BackgroundImage = global::EvneTra.Properties.Resources.tc_refresh_map;
            this.pictureBoxRefreshMap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxRefreshMap.Location = new System.Drawing.Point(151, 13);
            this.pictureBoxRefreshMap.Name = "pictureBoxRefreshMap";
            this.pictureBoxRefreshMap.Size = new System.Drawing.Size(23, 26);
            this.pictureBoxRefreshMap.TabIndex = 5;
            this.pictureBoxRefreshMap.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxRefreshMap, "刷新");
            this.pictureBoxRefreshMap.Click += new System.EventHandler(this.pictureBoxRefreshMap_Click);
            // 
            // picbox_dispitch
            // 
            this.picbox_dispitch.BackgroundImage = global::EvneTra.Properties.Resources.tc_start_conf_off;
            this.picbox_dispitch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbox_dispitch.Location = new System.Drawing.Point(122, 13);
            this.picbox_dispitch.Name = "picbox_dispitch";
            this.picbox_dispitch.Size = new System.Drawing.Size(23, 26);
            this.picbox_dispitch.TabIndex = 5;
            this.picbox_dispitch.TabStop = false;
            this.toolTip1.SetToolTip(this.picbox_dispitch, "调度");
            this.picbox_dispitch.Click += new System.EventHandler(this.button2_Click);
            // 
            // picbox_select_user
            // 
            this.picbox_select_user.BackgroundImage = global::EvneTra.Properties.Resources.tc_select_user_img_off;
            this.picbox_select_user.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbox_select_user.Location = new System.Drawing.Point(94, 13);
            this.picbox_select_user.Name = "picbox_select_user";
            this.picbox_select_user.Size = new System.Drawing.Size(23, 26);
            this.picbox_select_user.TabIndex = 4;
            this.picbox_select_user.TabStop = false;
            this.toolTip1.SetToolTip(this.picbox_select_user, "圈选");
            this.picbox_select_user.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBoxV
            // 
            this.pictureBoxV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxV.BackgroundImage = global::EvneTra.Properties.Resources.Vertical;
            this.pictureBoxV.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV.Location = new System.Drawing.Point(328, 10);
            this.pictureBoxV.Name = "pictureBoxV";
            this.pictureBoxV.Size = new System.Drawing.Size(28, 29);
            this.pictureBoxV.TabIndex = 3;
            this.pictureBoxV.TabStop = false;
            this.pictureBoxV.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBoxH
            // 
            this.pictureBoxH.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxH.BackgroundImage = global::EvneTra.Properties.Resources.Horizontal;
            this.pictureBoxH.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxH.Location = new System.Drawing.Point(286, 11);
            this.pictureBoxH.Name = "pictureBoxH";
            this.pictureBoxH.Size = new System.Drawing.Size(34, 27);
            this.pictureBoxH.TabIndex = 2;
            this.pictureBoxH.TabStop = false;
            this.pictureBoxH.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "4"});
            this.comboBox1.Location = new System.Drawing.Point(48, 15);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(41, 20);
            this.comboBox1.TabIndex = 1;
            // 
            // MapReviewCtrlsSelection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox1);
            this.Name = "MapReviewCtrlsSelection";
            this.Size = new System.Drawing.Size(363, 45);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefreshMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_dispitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_select_user)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxH)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The setter changes the icon only for ON or OFF and stores the value either way. Clicks
        /// only report this value, so the owner has to set it to change the icon.
        /// </summary>
        public SwitchStatus SelectPuStatus
        {
            get
            {
                return this.selectPuStatus;
            }
            set
            {
                if (value == SwitchStatus.OFF)
                {
                    this.picbox_select_user.BackgroundImage = this.imgSelectOff;
                }
                else if (value == SwitchStatus.ON)
                {
                    this.picbox_select_user.BackgroundImage = this.imgSelectOn;
                }
                this.selectPuStatus = value;
            }
        }

        public SwitchStatus DispitchStatus
        {
            get
            {
                return this.createConfAndShowStatus;
            }
            set
            {
                if (value == SwitchStatus.OFF)
                {
                    this.picbox_dispitch.BackgroundImage = this.dispitchOff;
                }
                else if (value == SwitchStatus.ON)
                {
                    this.picbox_dispitch.BackgroundImage = this.dispitchOn;
                }
                this.createConfAndShowStatus = value;
            }
        }

        /// <summary>
        /// Reports the stored dispatch status and does not change it. For example, if the status is
        /// OFF, a click raises (CREATE_CONF_AND_SHOW, OFF) and the icon stays off.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (this.OnDispitchOperateClick != null)
            {
                this.OnDispitchOperateClick(DispitchOperateMode.CREATE_CONF_AND_SHOW, this.createConfAndShowStatus);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.OnDispitchOperateClick != null)
            {
                this.OnDispitchOperateClick(DispitchOperateMode.SELECT_PU, this.selectPuStatus);
            }
        }

        /// <summary>
        /// Refresh has no state of its own, so it always reports ON.
        /// </summary>
        private void pictureBoxRefreshMap_Click(object sender, EventArgs e)
        {
            if (this.OnDispitchOperateClick != null)
            {
                this.OnDispitchOperateClick(DispitchOperateMode.REFRESH_MAP, SwitchStatus.ON);
            }
        }

        /// <summary>
        /// Receives the split mode after a toggle click or a SetMode call.
        /// </summary>
        public delegate void DeleDisplayModeChange(DisplayMode mode);

        /// <summary>
        /// Receives which button was pressed and the status stored for it at that moment.
        /// </summary>
        public delegate void DeleOnDispitchOperateClick(DispitchOperateMode mode, SwitchStatus sStatus);

        public enum DispitchOperateMode
        {
            SELECT_PU,
            CREATE_CONF_AND_SHOW,
            REFRESH_MAP
        }

        public enum DisplayMode
        {
            NONE,
            HORIZONTAL,
            VERTICAL
        }

        public enum SwitchStatus
        {
            ON,
            OFF
        }
    }
}
