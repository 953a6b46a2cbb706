/*
 * Dialog for a conference's name, speak mode, join mode and password; the second constructor
 * reuses it for editing. The OK button checks the name and, in password mode, the password before
 * it sets DialogResult. The caller then reads ConferenceName, Password and BVSDKConferenceMode.
 * The defaults are discussion and invitation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Creates a conference or edits one: name, speak mode (discussion or chairman), join mode
    /// (invitation, password or free) and password; BVSDKConferenceMode packs the modes into the
    /// SDK's iMode bits.
    /// </summary>
    public class FormCreateConference : Form
    {
        private TextBox textBoxName;
        private RadioButton radioButtonDiscussion;
        private RadioButton radioButtonChairman;
        private RadioButton radioButtonInvite;
        private RadioButton radioButtonPassword;
        private RadioButton radioButtonFree;
        private TextBox textBoxPassword;

        public FormCreateConference()
        {
            Label labelName = new Label() { Location = new Point(12, 15), Size = new Size(80, 20), Text = MultiLanguage.ConvertString("FormCreateConference", "Name", "会议名称") };
            textBoxName = new TextBox() { Name = "textBoxName", Location = new Point(96, 12), Size = new Size(200, 21) };
            GroupBox groupBoxMode = new GroupBox() { Location = new Point(12, 42), Size = new Size(284, 46), Text = MultiLanguage.ConvertString("FormCreateConference", "Mode", "发言模式") };
            radioButtonDiscussion = new RadioButton() { Name = "radioButtonDiscussion", Location = new Point(10, 18), AutoSize = true, Checked = true, Text = MultiLanguage.ConvertString("FormCreateConference", "Discussion", "讨论组") };
            radioButtonChairman = new RadioButton() { Name = "radioButtonChairman", Location = new Point(140, 18), AutoSize = true, Text = MultiLanguage.ConvertString("FormCreateConference", "Chairman", "主席模式") };
            groupBoxMode.Controls.AddRange(new Control[] { radioButtonDiscussion, radioButtonChairman });
            GroupBox groupBoxJoin = new GroupBox() { Location = new Point(12, 94), Size = new Size(284, 74), Text = MultiLanguage.ConvertString("FormCreateConference", "Join", "加入方式") };
            radioButtonInvite = new RadioButton() { Name = "radioButtonInvite", Location = new Point(10, 18), AutoSize = true, Checked = true, Text = MultiLanguage.ConvertString("FormCreateConference", "Invite", "邀请") };
            radioButtonPassword = new RadioButton() { Name = "radioButtonPassword", Location = new Point(96, 18), AutoSize = true, Text = MultiLanguage.ConvertString("FormCreateConference", "Password", "密码") };
            radioButtonFree = new RadioButton() { Name = "radioButtonFree", Location = new Point(182, 18), AutoSize = true, Text = MultiLanguage.ConvertString("FormCreateConference", "Free", "自由") };
            // Disabled until password joining is chosen; the CheckedChanged handler below keeps it
            // in step with radioButtonPassword.
            textBoxPassword = new TextBox() { Name = "textBoxPassword", Location = new Point(96, 44), Size = new Size(170, 21), UseSystemPasswordChar = true, Enabled = false };
            radioButtonPassword.CheckedChanged += delegate { textBoxPassword.Enabled = radioButtonPassword.Checked; };
            groupBoxJoin.Controls.AddRange(new Control[] { radioButtonInvite, radioButtonPassword, radioButtonFree, textBoxPassword });
            // buttonOK has no DialogResult of its own, so Enter or a click runs the checks in
            // buttonOK_Click instead of closing at once.
            Button buttonOK = new Button() { Name = "buttonOK", Location = new Point(140, 178), Text = MultiLanguage.ConvertString("FormCreateConference", "buttonOK", "确定") };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button() { Location = new Point(221, 178), DialogResult = DialogResult.Cancel, Text = MultiLanguage.ConvertString("FormCreateConference", "buttonCancel", "取消") };
            this.Controls.AddRange(new Control[] { labelName, textBoxName, groupBoxMode, groupBoxJoin, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(308, 212);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormCreateConference", "Title", "创建会议");
        }

        public FormCreateConference(Conference.Conf conf)
            : this()
        {
            this.Text = MultiLanguage.ConvertString("FormCreateConference", "TitleMod", "修改会议");
            textBoxName.Text = conf.name;
            // Radio buttons in one group uncheck each other: ticking Chairman clears Discussion,
            // and leaving it unticked keeps the Discussion default. The join buttons work the same
            // way, so invitation stays chosen unless Password or Free is set.
            radioButtonChairman.Checked = conf.mode == Conference.Conf.Mode.Chairman;
            // The password box is not filled from the conference, so editing a password conference
            // needs the password typed again before OK accepts it.
            radioButtonPassword.Checked = conf.attendMode == Conference.Conf.AttendMode.Password;
            radioButtonFree.Checked = conf.attendMode == Conference.Conf.AttendMode.Free;
        }

        public string ConferenceName
        {
            get { return textBoxName.Text.Trim(); }
        }

        public string Password
        {
            // Empty unless password joining is chosen, so text typed before switching to another
            // mode is not passed on.
            get { return radioButtonPassword.Checked ? textBoxPassword.Text : ""; }
        }

        public int BVSDKConferenceMode
        {
            get
            {
                // One speak bit is always present. At most one join bit is added, and invitation
                // adds none; for example, chairman with password gives
                // GARNEMEX_CONF_MODE_SPEAK_CHAIRMAN | GARNEMEX_CONF_MODE_JOIN_PASSWORD.
                int mode = radioButtonChairman.Checked ? Conference.GARNEMEX_CONF_MODE_SPEAK_CHAIRMAN : Conference.GARNEMEX_CONF_MODE_SPEAK_DISCUSSIONGROUP;
                if (radioButtonPassword.Checked)
                {
                    mode |= Conference.GARNEMEX_CONF_MODE_JOIN_PASSWORD;
                }
                else if (radioButtonFree.Checked)
                {
                    mode |= Conference.GARNEMEX_CONF_MODE_JOIN_FREE;
                }
                return mode;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The trimmed name is checked, so a name made only of spaces is refused.
            if (ConferenceName.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateConference", "NameEmpty", "会议名称不能为空"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }
            // The untrimmed password is checked, so spaces alone count as a password.
            if (radioButtonPassword.Checked && textBoxPassword.Text.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateConference", "PasswordEmpty", "密码不能为空"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }
            // Setting DialogResult closes the modal dialog with OK; a failed check above returns
            // first and leaves the dialog open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
