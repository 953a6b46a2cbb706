/*
 * Asks whether to accept an invitation to the named conference, and the OK and Cancel buttons
 * return their DialogResult. A 1000 ms timer counts ticks, shows the seconds left on the reject
 * button, and closes the form once the count reaches command.iTimeOut / 1000.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SelraRix;
using System.Media;

namespace EvneTra
{
    public class FormHandleConfStartInvite : Form
    {
        private int m_iTimeOut;				// 超时时间
        private int m_iTickCount;			// 窗口存在时钟

        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private TextBox textBoxTip;
        private Timer timer;

        public FormHandleConfStartInvite(GARNEMEX_Command command, GARNEMEX_Conf_BaseInfo conf)
        {
            InitializeComponent();

            m_iTickCount = 0;
            m_iTimeOut = command.iTimeOut / 1000;

            this.textBoxTip.Text = MultiLanguage.ConvertString("FormHandleConfStartInvite", "strWhetherAcceptJoining", "是否接受加入") + " (" + conf.szName + ") " + MultiLanguage.ConvertString("FormHandleConfStartInvite", "strInvitationToMeeting", "会议的邀请？");
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Example: an iTimeOut of 30000 gives m_iTimeOut 30, so tick 1 shows 29 and tick 30
            // closes the form. Because of integer division, an iTimeOut below 1000 closes the form
            // on the first tick.
            m_iTickCount++;
            if (m_iTickCount >= m_iTimeOut)
            {
                this.Close();
                return;
            }
            //更新取消按钮的文字
            this.buttonCancel.Text = MultiLanguage.ConvertString("FormHandleConfStartInvite", "buttonCancel.Ct", "拒绝") + "(" + (m_iTimeOut - m_iTickCount).ToString() + ")";
        }

        private void FormHandleConfStartInvite_Load(object sender, EventArgs e)
        {
            this.ChangeLanguage();
        }

        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);							// 汉字字体转换
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.textBoxTip = new TextBox();
            this.timer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.AllowDrop = true;
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(53, 112);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 26);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "同意";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(211, 112);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "拒绝";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxTip
            // 
            this.textBoxTip.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.textBoxTip.BackColor = SystemColors.ButtonHighlight;
            this.textBoxTip.BorderStyle = BorderStyle.None;
            this.textBoxTip.Location = new Point(53, 47);
            this.textBoxTip.Multiline = true;
            this.textBoxTip.Name = "textBoxTip";
            this.textBoxTip.ReadOnly = true;
            this.textBoxTip.Size = new Size(233, 60);
            this.textBoxTip.TabIndex = 4;
            this.textBoxTip.Text = "是否接受加入会议的邀请？";
            this.textBoxTip.TextAlign = HorizontalAlignment.Center;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // FormHandleConfStartInvite
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ButtonHighlight;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(336, 156);
            this.Controls.Add(this.textBoxTip);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormHandleConfStartInvite";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "会议开始邀请";
            this.TopMost = true;
            this.Load += new EventHandler(this.FormHandleConfStartInvite_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
