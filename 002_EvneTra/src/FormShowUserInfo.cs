/*
 * A dialog for one user account. It fills its details label straight away from an info built from
 * the user name alone, then showUserInfo and GetConfParticipatorDefaultConf replace the details
 * and the default-conference line as answers arrive. Both callbacks drop anything whose id differs
 * from the name the form was built with, so answers for other users can be passed to it without
 * effect.
 */
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Shows a participant user's details and the conference set as the user's default; the
    /// details and the default conference arrive as the server answers.
    /// </summary>
    public class FormShowUserInfo : Form
    {
        private string m_userName;
        private Label labelInfo;
        private Label labelDefaultConf;

        public FormShowUserInfo(string userName)
        {
            m_userName = userName;
            labelInfo = new Label() { Location = new Point(12, 12), Size = new Size(296, 150) };
            labelDefaultConf = new Label() { Location = new Point(12, 166), Size = new Size(296, 20) };
            Button buttonOK = new Button() { Location = new Point(233, 194), DialogResult = DialogResult.OK, Text = MultiLanguage.ConvertString("FormShowUserInfo", "buttonOK", "确定") };
            this.Controls.AddRange(new Control[] { labelInfo, labelDefaultConf, buttonOK });
            this.AcceptButton = buttonOK;
            this.ClientSize = new Size(320, 228);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormShowUserInfo", "Title", "用户信息");
            // Fills the label at once with whatever an info built from the name holds, provided
            // its id equals that name; a later matching call overwrites it.
            showUserInfo(new UserGroupInfo.UserInfo(userName));
        }

        public void showUserInfo(UserGroupInfo.UserInfo userInfo)
        {
            // Null infos and infos for other users are ignored; == is ordinal, so "Bob" and "bob"
            // count as different users.
            if (userInfo == null || userInfo.id != m_userName)
            {
                return;
            }
            // Six lines, one per field, joined by "\r\n"; a field left null shows as nothing after
            // its caption.
            labelInfo.Text = MultiLanguage.ConvertString("FormShowUserInfo", "labelId", "用户ID:") + " " + userInfo.id + "\r\n"
                + MultiLanguage.ConvertString("FormShowUserInfo", "labelName", "用户名:") + " " + userInfo.Name + "\r\n"
                + MultiLanguage.ConvertString("FormShowUserInfo", "labelPhone", "电话:") + " " + userInfo.phone + "\r\n"
                + MultiLanguage.ConvertString("FormShowUserInfo", "labelEmail", "邮箱:") + " " + userInfo.email + "\r\n"
                + MultiLanguage.ConvertString("FormShowUserInfo", "labelPosition", "职位:") + " " + userInfo.position + "\r\n"
                + MultiLanguage.ConvertString("FormShowUserInfo", "labelDescription", "描述:") + " " + userInfo.description;
        }

        public void GetConfParticipatorDefaultConf(GARNEMEX_Conf_BaseInfo conf, string szTargetID)
        {
            // The same ordinal id filter as showUserInfo, so a default conference for another user
            // leaves this line unchanged.
            if (szTargetID != m_userName)
            {
                return;
            }
            labelDefaultConf.Text = MultiLanguage.ConvertString("FormShowUserInfo", "labelDefaultConf", "默认会议:") + " " + conf.szName;
        }

        /// <summary>
        /// The session is gone: nothing more will arrive, the dialog closes.
        /// </summary>
        public void onLogout()
        {
            this.Close();
        }
    }
}
