using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SelraRix.Tests
{
    [Collection("SDK stand-in")]
    public class GlobalParamTests
    {
        private readonly SdkStandInClient m_client;

        public GlobalParamTests(SdkStandInClient client)
        {
            m_client = client;
        }

        // The global context reads config.ini from the per-user folder, opens the language file that it names (the
        // login window made with it shows the file's texts), writes the config back there, and exists only once.
        [Fact]
        public void GlobalParamUsesItsConfigAndLanguageFileAndExistsOnce()
        {
            GlobalParam global = m_client.Global;
            Assert.Equal(Path.Combine(m_client.Dir, BVSDKAdapter.PRODUCT_NAME, "config.ini"), global.localData.AppConfig.Replace('\\', '/'));
            Assert.Equal("English.lang", global.config.LanguageFileName);
            Assert.Equal("Log in", m_client.OnUi(() => global.loginForm.AcceptButton is Button button ? button.Text : null));
            Assert.True(Directory.Exists(global.localData.EventDataLocation));

            m_client.OnUi(() =>
            {
                global.config.ChatScale = 150;
                global.config.writeConfigFile();
            });
            Assert.Equal("150", IniFileAdapter.GetIniKeyValue("cu_config", "chatScale", "", 16, global.localData.AppConfig));
            Assert.Equal("English.lang", IniFileAdapter.GetIniKeyValue("cu_config", "language", "", 32, global.localData.AppConfig));

            Exception second = Assert.ThrowsAny<Exception>(() => new GlobalParam(GlobalParam.ComponentType.Player));
            Assert.Contains("twice", second.Message);
        }

        // The login window logs in with what the user typed: a wrong password leaves it open for another try, the right
        // one closes it with OK, and the address, port and user are in config.ini for the next start.
        [Fact]
        public void LoginWindowLogsInAndRemembersTheLogin()
        {
            GlobalParam global = m_client.Global;
            FormLogin login = global.loginForm;
            Button buttonLogin = (Button)m_client.OnUi(() => login.AcceptButton);
            m_client.OnUi(() =>
            {
                login.Show();
                login.DialogResult = DialogResult.None;   // other tests log in through the session too
                login.Controls["textBoxServerIp"].Text = "127.0.0.1";
                login.Controls["textBoxServerPort"].Text = "9701";
                login.Controls["textBoxUserName"].Text = "admin";
                login.Controls["textBoxPassword"].Text = "wrong";
                buttonLogin.PerformClick();
            });
            SdkStandInClient.WaitFor(() => m_client.OnUi(() => buttonLogin.Enabled));
            Assert.NotEqual(DialogResult.OK, m_client.OnUi(() => login.DialogResult));
            Assert.NotEqual("admin", IniFileAdapter.GetIniKeyValue("cu_config", "loginUsrName", "", 64, global.localData.AppConfig));

            m_client.OnUi(() =>
            {
                login.Controls["textBoxPassword"].Text = "admin";
                buttonLogin.PerformClick();
            });
            SdkStandInClient.WaitFor(() => m_client.OnUi(() => login.DialogResult == DialogResult.OK));
            Assert.Equal("admin", global.config.m_memorizedPassword);
            Assert.Equal("admin", IniFileAdapter.GetIniKeyValue("cu_config", "loginUsrName", "", 64, global.localData.AppConfig));
            Assert.Equal("127.0.0.1", IniFileAdapter.GetIniKeyValue("cu_config", "loginIp", "", 64, global.localData.AppConfig));
            Assert.Equal("9701", IniFileAdapter.GetIniKeyValue("cu_config", "loginPort", "", 64, global.localData.AppConfig));
            m_client.Logout();
        }
    }
}
