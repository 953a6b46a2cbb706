/*
 * A top-most confirmation dialog that closes itself after a given number of seconds and counts
 * down on the OK button. A one-second timer, started with the form, drives timer_Tick, which
 * advances the elapsed count and closes the form once the count reaches the limit. Constructor
 * flags show two optional controls: a text box read through UserInput and an ignore check box read
 * through bIgnore. The check box also switches the buttons to allow/deny wording.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvneTra
{
    public class FormTimeOutConfirm : System.Windows.Forms.Form
    {
        private int m_timeOutTime;
        /// <summary>
        /// Seconds elapsed so far, one per timer tick; the remaining time shown is m_timeOutTime
        /// minus this value.
        /// </summary>
        private int m_escapedTime;
        public FormTimeOutConfirm(int timeOut, string msg, bool showTextBox = false,bool showCheckBox = false)
        {
            m_timeOutTime = timeOut;
            m_escapedTime = 0;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            labelMessage.Text = msg;
            tNumEditBoxName.Visible = showTextBox;
            if (showCheckBox)
            {
                checkBoxIgnore.Visible = true;
                this.buttonCancel.Text = "拒绝";
            }
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            m_escapedTime++;
            // With timeOut 10, the first tick shows 9 and the tenth tick closes the form; a
            // timeOut of 0 or less closes it on the first tick, about one second after it starts.
            if (m_escapedTime>=m_timeOutTime)
            {
                Close();
                return;
            }
            this.buttonOK.Text = "确定(" + (m_timeOutTime - this.m_escapedTime).ToString() + ")";
            // The check-box variant overwrites the text just set, so dialogs that show the check
            // box count down under the allow wording.
            if (checkBoxIgnore.Visible == true)
            {
                this.buttonOK.Text = "允许(" + (m_timeOutTime - this.m_escapedTime).ToString() + ")";
            }
        }

        public string UserInput
        {
            get
            {
                return tNumEditBoxName.Text;
            }
        }
        /// <summary>
        /// 是否勾选忽略
        /// </summary>
        public bool bIgnore
        {
            get { return checkBoxIgnore.Checked; }
        }

        private void FormTimeOutConfirm_Load(object sender, System.EventArgs e)
        {
            this.ChangeLanguage();
            // Set after ChangeLanguage so that this converted title is the one that remains.
            this.Text = SelraRix.MultiLanguage.ConvertString("CuKickout", "OffLineNotify", "下线通知");
        }
        public virtual void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            SelraRix.MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// 显示取消按钮
        /// </summary>
        /// <param name="bShow"></param>
        public void showCancelBtn(bool bShow)
        {
            this.buttonCancel.Visible = bShow;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.checkBoxIgnore = new System.Windows.Forms.CheckBox();
            this.tNumEditBoxName = new SelraRix.TNumEditBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(252, 228);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(89, 31);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(358, 228);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 31);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelMessage.Location = new System.Drawing.Point(12, 29);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(62, 16);
            this.labelMessage.TabIndex = 2;
            this.labelMessage.Text = "      ";
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // checkBoxIgnore
            // 
            this.checkBoxIgnore.AutoSize = true;
            this.checkBoxIgnore.Location = new System.Drawing.Point(14, 164);
            this.checkBoxIgnore.Name = "checkBoxIgnore";
            this.checkBoxIgnore.Size = new System.Drawing.Size(192, 16);
            this.checkBoxIgnore.TabIndex = 4;
            this.checkBoxIgnore.Text = "不再显示该对话框，并自动拒绝";
            this.checkBoxIgnore.UseVisualStyleBackColor = true;
            this.checkBoxIgnore.Visible = false;
            // 
            // tNumEditBoxName
            // 
            this.tNumEditBoxName.AllowedCharMode = 2;
            this.tNumEditBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tNumEditBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tNumEditBoxName.Location = new System.Drawing.Point(12, 125);
            this.tNumEditBoxName.MaxByteLength = 63;
            this.tNumEditBoxName.Name = "tNumEditBoxName";
            this.tNumEditBoxName.Size = new System.Drawing.Size(434, 21);
            this.tNumEditBoxName.TabIndex = 3;
            this.tNumEditBoxName.Visible = false;
            // 
            // FormTimeOutConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 271);
            this.Controls.Add(this.checkBoxIgnore);
            this.Controls.Add(this.tNumEditBoxName);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTimeOutConfirm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下线通知";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormTimeOutConfirm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Timer timer;
        private SelraRix.TNumEditBox tNumEditBoxName;
        private System.Windows.Forms.CheckBox checkBoxIgnore;
    }
}
