using System;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// 登录窗口: the window each program shows first. It takes the server address and port, the
    /// user and the password, starts CuSession.login, and waits for the answer: loginOk closes it
    /// with DialogResult.OK, loginFailed lets the user try again. On a successful login
    /// (saveLoginInfo) the address, port and user go into the local config, so the next start
    /// offers them again; the password is kept in memory only, for the automatic relogin.
    /// </summary>
    public partial class FormLogin : Form
    {
        private GlobalParam m_globalParam;
        private string m_loginIp;
        private int m_loginPort;
        private string m_loginUsrName;
        private string m_loginPassword;

        public FormLogin(GlobalParam globalParam)
        {
            InitializeComponent();
            m_globalParam = globalParam;
            textBoxServerIp.Text = m_globalParam.config.LoginIp;
            textBoxServerPort.Text = m_globalParam.config.LoginPort.ToString();
            textBoxUserName.Text = m_globalParam.config.LoginUsrName;
            ChangeLanguage();
        }

        private void FormLogin_Shown(object sender, EventArgs e)
        {
            if (textBoxUserName.Text.Length > 0)
            {
                textBoxPassword.Focus();
            }
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            int port;
            if (textBoxServerIp.Text.Trim().Length == 0 || !int.TryParse(textBoxServerPort.Text.Trim(), out port)
                || port <= 0 || port > 65535 || textBoxUserName.Text.Trim().Length == 0)
            {
                labelMessage.Text = MultiLanguage.ConvertString("FormLogin", "INPUT_INVALID", "请输入服务器地址、端口和用户名");
                return;
            }
            m_globalParam.config.LoginIp = m_loginIp = textBoxServerIp.Text.Trim();
            m_globalParam.config.LoginPort = m_loginPort = port;
            m_loginUsrName = textBoxUserName.Text.Trim();
            m_loginPassword = textBoxPassword.Text;

            EnableInput(false);
            labelMessage.Text = MultiLanguage.ConvertString("FormLogin", "LOGGING_IN", "正在登录...");
            // The answer comes later through the session callbacks: loginOk or loginFailed.
            m_globalParam.garnemexSession.login(m_loginIp, m_loginPort, m_loginUsrName, m_loginPassword,
                m_globalParam.strUkeyID, m_globalParam.strUkeyCode);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void EnableInput(bool enable)
        {
            textBoxServerIp.Enabled = enable;
            textBoxServerPort.Enabled = enable;
            textBoxUserName.Enabled = enable;
            textBoxPassword.Enabled = enable;
            buttonLogin.Enabled = enable;
        }

        /// <summary>
        /// Called by CuSession when the server accepted the login, before the main window is told.
        /// </summary>
        public void saveLoginInfo()
        {
            if (m_loginIp == null)
            {
                return;
            }
            m_globalParam.config.LoginIp = m_loginIp;
            m_globalParam.config.LoginPort = m_loginPort;
            m_globalParam.config.LoginUsrName = m_loginUsrName;
            m_globalParam.config.m_memorizedPassword = m_loginPassword;
            m_globalParam.config.writeConfigFile();
        }

        public void loginOk()
        {
            EnableInput(true);
            labelMessage.Text = "";
            textBoxPassword.Text = "";
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        public void loginFailed()
        {
            EnableInput(true);
            labelMessage.Text = MultiLanguage.ConvertString("FormLogin", "LOGIN_FAILED", "登录失败");
            textBoxPassword.Focus();
        }

        public void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }
    }
}
