/*
 * Dialog for three event settings. The constructor copies the config values into the spinners,
 * clamped into each spinner's range. The three read-only properties return the spinner values as
 * ints. The dialog writes nothing back, so the caller reads the properties after DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// 事件设置: how many days the local event files are kept, how many days of server event logs
    /// are searched, and how long an event message stays on screen (FormEventManager).
    /// </summary>
    public class FormEventSetting : Form
    {
        private Label labelFileSaveDayCnt;
        private NumericUpDown numericFileSaveDayCnt;
        private Label labelCmsLogDayCount;
        private NumericUpDown numericCmsLogDayCount;
        private Label labelMsgBoxAppearSecond;
        private NumericUpDown numericMsgBoxAppearSecond;
        private Button buttonOK;
        private Button buttonCancel;

        public FormEventSetting(GlobalParam globalParam, FormEventManager eventManager)
        {
            InitializeComponent();
            // Clamping keeps the Value assignment from throwing on out-of-range config values: a
            // stored 5000 days shows as 3650, and 0 shows as 1.
            numericFileSaveDayCnt.Value = Math.Max(numericFileSaveDayCnt.Minimum, Math.Min(numericFileSaveDayCnt.Maximum, globalParam.config.EventFileSaveDayCnt));
            numericCmsLogDayCount.Value = Math.Max(numericCmsLogDayCount.Minimum, Math.Min(numericCmsLogDayCount.Maximum, globalParam.config.EventCmsLogDayCount));
            // This spinner keeps the default Minimum of 0, so 0 seconds is accepted.
            numericMsgBoxAppearSecond.Value = Math.Max(numericMsgBoxAppearSecond.Minimum, Math.Min(numericMsgBoxAppearSecond.Maximum, globalParam.config.EventMsgBoxAppearSecond));
            MultiLanguage.ReadConvertString(this);
        }

        public int EventFileSaveDayCnt
        {
            get { return (int)numericFileSaveDayCnt.Value; }
        }

        public int EventCmsLogDayCount
        {
            get { return (int)numericCmsLogDayCount.Value; }
        }

        public int EventMsgBoxAppearSecond
        {
            get { return (int)numericMsgBoxAppearSecond.Value; }
        }

        private void InitializeComponent()
        {
            this.labelFileSaveDayCnt = new Label();
            this.numericFileSaveDayCnt = new NumericUpDown();
            this.labelCmsLogDayCount = new Label();
            this.numericCmsLogDayCount = new NumericUpDown();
            this.labelMsgBoxAppearSecond = new Label();
            this.numericMsgBoxAppearSecond = new NumericUpDown();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericFileSaveDayCnt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCmsLogDayCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMsgBoxAppearSecond)).BeginInit();
            this.SuspendLayout();
            this.labelFileSaveDayCnt.AutoSize = true;
            this.labelFileSaveDayCnt.Location = new System.Drawing.Point(12, 18);
            this.labelFileSaveDayCnt.Name = "labelFileSaveDayCnt";
            this.labelFileSaveDayCnt.Text = "本地事件保存天数";
            this.numericFileSaveDayCnt.Location = new System.Drawing.Point(180, 14);
            this.numericFileSaveDayCnt.Maximum = 3650;
            this.numericFileSaveDayCnt.Minimum = 1;
            this.numericFileSaveDayCnt.Name = "numericFileSaveDayCnt";
            this.numericFileSaveDayCnt.Size = new System.Drawing.Size(80, 21);
            this.numericFileSaveDayCnt.TabIndex = 0;
            this.labelCmsLogDayCount.AutoSize = true;
            this.labelCmsLogDayCount.Location = new System.Drawing.Point(12, 50);
            this.labelCmsLogDayCount.Name = "labelCmsLogDayCount";
            this.labelCmsLogDayCount.Text = "服务器事件查询天数";
            this.numericCmsLogDayCount.Location = new System.Drawing.Point(180, 46);
            this.numericCmsLogDayCount.Maximum = 3650;
            this.numericCmsLogDayCount.Minimum = 1;
            this.numericCmsLogDayCount.Name = "numericCmsLogDayCount";
            this.numericCmsLogDayCount.Size = new System.Drawing.Size(80, 21);
            this.numericCmsLogDayCount.TabIndex = 1;
            this.labelMsgBoxAppearSecond.AutoSize = true;
            this.labelMsgBoxAppearSecond.Location = new System.Drawing.Point(12, 82);
            this.labelMsgBoxAppearSecond.Name = "labelMsgBoxAppearSecond";
            this.labelMsgBoxAppearSecond.Text = "事件提示显示秒数";
            this.numericMsgBoxAppearSecond.Location = new System.Drawing.Point(180, 78);
            this.numericMsgBoxAppearSecond.Maximum = 3600;
            this.numericMsgBoxAppearSecond.Name = "numericMsgBoxAppearSecond";
            this.numericMsgBoxAppearSecond.Size = new System.Drawing.Size(80, 21);
            this.numericMsgBoxAppearSecond.TabIndex = 2;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(94, 118);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 25);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "确定";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(180, 118);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "取消";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(276, 156);
            this.Controls.Add(this.labelFileSaveDayCnt);
            this.Controls.Add(this.numericFileSaveDayCnt);
            this.Controls.Add(this.labelCmsLogDayCount);
            this.Controls.Add(this.numericCmsLogDayCount);
            this.Controls.Add(this.labelMsgBoxAppearSecond);
            this.Controls.Add(this.numericMsgBoxAppearSecond);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEventSetting";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "事件设置";
            ((System.ComponentModel.ISupportInitialize)(this.numericFileSaveDayCnt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCmsLogDayCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMsgBoxAppearSecond)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
