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

        // INI rules of GetPrivateProfileString/WritePrivateProfileString: keys match without case, a value may hold '=',
        // a write replaces the key in its own section only and keeps the file's encoding, a value is cut to size - 1.
        [Fact]
        public void IniKeysAreWrittenInTheirSectionAndReadBack()
        {
            string ini = Path.Combine(m_dir, "test.ini");
            File.WriteAllText(ini, "; comment\r\n[a]\r\nkey=1\r\n\r\n[b]\r\nKey=x=y\r\n", Encoding.Unicode);

            IniFileAdapter.WriteIniKey("A", "KEY", "2", ini);
            IniFileAdapter.WriteIniKey("a", "other", "3", ini);
            IniFileAdapter.WriteIniKey("c", "key", "4", ini);

            Assert.Equal("2", IniFileAdapter.GetIniKeyValue("a", "key", "", 32, ini));
            Assert.Equal("3", IniFileAdapter.GetIniKeyValue("a", "other", "", 32, ini));
            Assert.Equal("x=y", IniFileAdapter.GetIniKeyValue("b", "key", "", 32, ini));
            Assert.Equal("x", IniFileAdapter.GetIniKeyValue("b", "key", "", 2, ini));
            Assert.Equal("4", IniFileAdapter.GetIniKeyValue("c", "key", "", 32, ini));
            Assert.Equal("none", IniFileAdapter.GetIniKeyValue("d", "key", "none", 32, ini));
            Assert.Equal("none", IniFileAdapter.GetIniKeyValue("a", "key", "none", 32, Path.Combine(m_dir, "missing.ini")));
            byte[] bytes = File.ReadAllBytes(ini);
            Assert.True(bytes[0] == 0xFF && bytes[1] == 0xFE);
            string[] lines = File.ReadAllLines(ini);
            Assert.True(Array.IndexOf(lines, "other=3") < Array.IndexOf(lines, "[b]"));
        }
    }
}
