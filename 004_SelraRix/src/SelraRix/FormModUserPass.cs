/*
 * Queues a password change for the current user. On OK the dialog checks that the two new entries
 * match and packs the old and new passwords into a ChangePsw. That object is the command's user
 * data and the current user is its command data. The command is handed to the sender for immediate
 * sending, with modifyUserPasswordProc as its send function.
 */
using System;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// 修改密码: changes the password of the logged-in user. The request goes out through the
    /// command queue (UserGroupInfo.modifyUserPasswordProc); the server's answer arrives as a
    /// user control result.
    /// </summary>
    public class FormModUserPass : Form
    {
        private GlobalParam m_globalParam;
        private Label labelOldPassword;
        private TextBox textBoxOldPassword;
        private Label labelNewPassword;
        private TextBox textBoxNewPassword;
        private Label labelConfirmPassword;
        private TextBox textBoxConfirmPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public FormModUserPass(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();
            MultiLanguage.ReadConvertString(this);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The comparison is exact string equality; on a mismatch a warning is shown and the
            // dialog stays open with its input.
            if (textBoxNewPassword.Text != textBoxConfirmPassword.Text)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "两次输入的密码不一致"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }
            // Without a logged-in user nothing is sent and the dialog stays open, with no message.
            if (m_globalParam.currentUser == null)
            {
                return;
            }
            UserGroupInfo.ChangePsw psw = new UserGroupInfo.ChangePsw();
            psw.oldPsw = textBoxOldPassword.Text;
            psw.newPsw = textBoxNewPassword.Text;

            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = m_globalParam.currentUser;
            cmd.userData = psw;
            cmd.pu = null;
            // 139270: the sub method of the password change, as its control result reports it.
            cmd.commandType = 139270;
            cmd.sendFunction = new NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.modifyUserPasswordProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            // OK here only means the command was queued; success or failure arrives later.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelOldPassword = new Label();
            this.textBoxOldPassword = new TextBox();
            this.labelNewPassword = new Label();
            this.textBoxNewPassword = new TextBox();
            this.labelConfirmPassword = new Label();
            this.textBoxConfirmPassword = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelOldPassword.AutoSize = true;
            this.labelOldPassword.Location = new System.Drawing.Point(12, 18);
            this.labelOldPassword.Name = "labelOldPassword";
            this.labelOldPassword.Text = "旧密码";
            this.textBoxOldPassword.Location = new System.Drawing.Point(100, 14);
            this.textBoxOldPassword.Name = "textBoxOldPassword";
            this.textBoxOldPassword.PasswordChar = '*';
            this.textBoxOldPassword.Size = new System.Drawing.Size(160, 21);
            this.textBoxOldPassword.TabIndex = 0;
            this.labelNewPassword.AutoSize = true;
            this.labelNewPassword.Location = new System.Drawing.Point(12, 50);
            this.labelNewPassword.Name = "labelNewPassword";
            this.labelNewPassword.Text = "新密码";
            this.textBoxNewPassword.Location = new System.Drawing.Point(100, 46);
            this.textBoxNewPassword.Name = "textBoxNewPassword";
            this.textBoxNewPassword.PasswordChar = '*';
            this.textBoxNewPassword.Size = new System.Drawing.Size(160, 21);
            this.textBoxNewPassword.TabIndex = 1;
            this.labelConfirmPassword.AutoSize = true;
            this.labelConfirmPassword.Location = new System.Drawing.Point(12, 82);
            this.labelConfirmPassword.Name = "labelConfirmPassword";
            this.labelConfirmPassword.Text = "确认新密码";
            this.textBoxConfirmPassword.Location = new System.Drawing.Point(100, 78);
            this.textBoxConfirmPassword.Name = "textBoxConfirmPassword";
            this.textBoxConfirmPassword.PasswordChar = '*';
            this.textBoxConfirmPassword.Size = new System.Drawing.Size(160, 21);
            this.textBoxConfirmPassword.TabIndex = 2;
            this.buttonOK.Location = new System.Drawing.Point(94, 116);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 25);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(180, 116);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "取消";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(276, 154);
            this.Controls.Add(this.labelOldPassword);
            this.Controls.Add(this.textBoxOldPassword);
            this.Controls.Add(this.labelNewPassword);
            this.Controls.Add(this.textBoxNewPassword);
            this.Controls.Add(this.labelConfirmPassword);
            this.Controls.Add(this.textBoxConfirmPassword);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormModUserPass";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改密码";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
