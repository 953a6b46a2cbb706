using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SelraRix.Tests
{
    public class LanguageAndConfigTests : IDisposable
    {
        private class LoginForm : Form
        {
            public Button buttonLogin = new Button { Name = "buttonLogin", Text = "登录" };
            public Button buttonCancel = new Button { Name = "buttonCancel", Text = "取消" };

            public LoginForm()
            {
                Name = "FormLogin";
            }
        }

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "SelraRixTests_" + Guid.NewGuid().ToString("N"));

        public LanguageAndConfigTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        // A language file is an INI file (UTF-16 with BOM, as Windows tools write it): a text found by section and key
        // is used, anything else falls back to the text in the code; ConvertString2 keys UI texts by their MD5.
        [Fact]
        public void LanguageLookupUsesTheFileAndFallsBackToTheDefault()
        {
            string langFile = Path.Combine(m_dir, "English.lang");
            File.WriteAllText(langFile,
                "[String]\r\nCuSession_LoginFail = Login failed\r\n" +
                "[FormLogin]\r\nbuttonLogin.Ct=Log in\r\n" +
                "[SHOW_BOX_MSG]\r\n" + MD5Encrypt.GetMd5String16("密码错误") + "=Wrong password\r\n",
                Encoding.Unicode);

            MultiLanguage language = new MultiLanguage(langFile);
            Assert.Equal(MultiLanguage.LanguageType.English, MultiLanguage.ELanguageType);
            Assert.Equal("Log in", MultiLanguage.ConvertString("formlogin", "BUTTONLOGIN.CT", "登录"));
            Assert.Equal("默认", MultiLanguage.ConvertString("FormLogin", "labelMissing.Ct", "默认"));
            Assert.Equal("Login failed", MultiLanguage.ConvertDynamicString("CuSession_LoginFail"));
            Assert.Equal("CuSession_Unknown", MultiLanguage.ConvertDynamicString("CuSession_Unknown"));
            Assert.Equal("Wrong password", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "密码错误"));
            Assert.Equal("打开失败", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开失败"));

            using (LoginForm form = new LoginForm())
            {
                MultiLanguage.ReadConvertString(form);
                Assert.Equal("Log in", form.buttonLogin.Text);
                Assert.Equal("取消", form.buttonCancel.Text);
            }

            new MultiLanguage(Path.Combine(m_dir, "Missing.lang"));
            Assert.Equal("登录", MultiLanguage.ConvertString("FormLogin", "buttonLogin.Ct", "登录"));
        }

        // The Manager's build has the language pack beside it, and a text that the code looks up by key alone comes from it.
        [Fact]
        public void ShippedPackGivesTheTextsOfTheKeys()
        {
            new MultiLanguage(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ElleVo/bin/Debug/Language/SimpChinese.lang"));
            Assert.Equal("登录服务器成功", MultiLanguage.ConvertDynamicString("CuSession_LoginServerSuccess"));
        }

        // config.ini round trip: an existing file (UTF-16, other casing, a section the client does not know) is read,
        // values set on the properties and handed in by the settings dialog are written, a null field keeps the value,
        // and a new Configuration reads it all back; the Player reads the language the same way (section cu_config).
        [Fact]
        public void ConfigurationIsWrittenToConfigIniAndReadBack()
        {
            string ini = Path.Combine(m_dir, "config.ini");
            File.WriteAllText(ini, "[CU_CONFIG]\r\nLanguage=English.lang\r\nserverretrytimes = 7\r\n[other]\r\nkeep=1\r\n", Encoding.Unicode);

            Configuration config = new Configuration(ini, GlobalParam.ComponentType.Manager);
            Assert.Equal("English.lang", config.LanguageFileName);
            Assert.Equal(7, config.ServerRetryTimes);
            Assert.Equal(10, config.ServerRetryInterval);
            Assert.Equal(Configuration.INVALID_POSITION, config.StartupLatitude);
            Assert.Equal(32, config.AlarmModeList.Count);

            config.LoginIp = "127.0.0.1";
            config.LoginPort = 9702;
            config.LoginUsrName = "admin";
            config.saveSystemConfig(new Configuration.SystemConfig { language = "Russian.lang", startupLatitude = "30.5", startupLongitude = "114.25", serverRetry = "False", msgShowMode = "MSG_SHOW_BY_BALLOON" });
            config.saveAlarmEventModeConfig(new Configuration.AlarmEventModeConfig { amVideoLost = "31" });
            config.saveEventConfig(10, 3, 5);
            Assert.Equal(31, (int)config.AlarmModeList[(int)EventSourceIndex.INDEX_VIDEOLOST]);
            config.writeConfigFile();

            Configuration again = new Configuration(ini, GlobalParam.ComponentType.Manager);
            Assert.Equal("127.0.0.1", again.LoginIp);
            Assert.Equal(9702, again.LoginPort);
            Assert.Equal("admin", again.LoginUsrName);
            Assert.Equal("Russian.lang", again.LanguageFileName);
            Assert.Equal(30.5, again.StartupLatitude);
            Assert.Equal(114.25, again.StartupLongitude);
            Assert.False(again.ServerRetry);
            Assert.Equal(7, again.ServerRetryTimes);
            Assert.Equal(Configuration.MsgShowMode.MSG_SHOW_BY_BALLOON, again.MsgDisplayMode);
            Assert.Equal(31, (int)again.AlarmModeList[(int)EventSourceIndex.INDEX_VIDEOLOST]);
            Assert.Equal(25, (int)again.AlarmModeList[(int)EventSourceIndex.INDEX_SOS]);
            Assert.Equal(10, again.EventFileSaveDayCnt);
            Assert.Equal(5, again.EventCmsLogDayCount);
            Assert.Null(again.m_memorizedPassword);
            Assert.Equal("Russian.lang", IniFileAdapter.GetIniKeyValue("cu_config", "language", "SimpChinese.lang", 32, ini));
            Assert.Equal("1", IniFileAdapter.GetIniKeyValue("other", "keep", "", 32, ini));
            byte[] bytes = File.ReadAllBytes(ini);
            Assert.True(bytes[0] == 0xFF && bytes[1] == 0xFE);
        }
    }
}
