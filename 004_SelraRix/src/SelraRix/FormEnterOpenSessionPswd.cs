/*
 * Modal password prompt: the caller sets the channel caption, shows the dialog and, on OK, reads
 * the masked entry from Password.
 */
using System;
using System.Windows.Forms;

namespace BrariDex
{
    /// <summary>
    /// 输入通道密码: asks for the password of a channel that needs one before its video is shown
    /// (CuDialog, DialogNode).
    /// </summary>
    public class FormEnterOpenSessionPswd : Form
    {
        private Label labelChannel;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public FormEnterOpenSessionPswd()
        {
            InitializeComponent();
            SelraRix.MultiLanguage.ReadConvertString(this);
        }

        public string Password
        {
            get { return textBoxPassword.Text; }
        }

        /// <summary>
        /// labelChannel has no designer text, so it stays blank unless this is called before the
        /// dialog is shown; e.g. "Gate" and "Cam 2" give "Gate - Cam 2".
        /// </summary>
        public void SetChannelInfoDisPlay(string deviceName, string channelName)
        {
            labelChannel.Text = deviceName + " - " + channelName;
        }

        private void InitializeComponent()
        {
            this.labelChannel = new Label();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelChannel.AutoSize = true;
            this.labelChannel.Location = new System.Drawing.Point(12, 14);
            this.labelChannel.Name = "labelChannel";
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 44);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "密码";
            this.textBoxPassword.Location = new System.Drawing.Point(70, 40);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(180, 21);
            this.textBoxPassword.TabIndex = 0;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(84, 76);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(170, 76);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(266, 114);
            this.Controls.Add(this.labelChannel);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEnterOpenSessionPswd";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "输入通道密码";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
