/*
 * Tests of the Monitor's settings page, run against the shared Monitor of the "Monitor"
 * collection. The constructor switches the main window to the settings button and keeps its page.
 * Each test then sets the page's private controls by field name through Control<T> and saves with
 * Ok(). It checks the result in config.ini, the registry, window texts, downloaded files,
 * DecodeKey.dat or the fixture's collected messages. Tests put back what they changed, because
 * every later test in the collection sees the same settings and config.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Settings, languages and online update through the settings page.
    /// </summary>
    [Collection("Monitor")]
    public class SettingsTests
    {
        private readonly MonitorFixture m_monitor;
        private readonly SettingDialog m_page;

        public SettingsTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            // The settings button must be selected and the UI given time before pbSettingDialog is
            // read, so the page is the one shown.
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.SETTING_BUTTON_IDX);
            m_monitor.Pump(300);
            m_page = m_monitor.MainForm.SetDlg.pbSettingDialog;
        }

        private T Control<T>(string name)
        {
            // Controls are the page's private fields, looked up by name, e.g.
            // Control<TextBox>("textBoxNewPsw"); a renamed field fails only when the test runs.
            return MonitorFixture.Field<T>(m_page, name);
        }

        /// <summary>
        /// OK of the settings page (a saved page returns to the video preview, so the page is shown first).
        /// </summary>
        private void Ok()
        {
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.SETTING_BUTTON_IDX);
            m_monitor.Pump(100);
            // buttonOK belongs to SetDlg rather than the page; the pause after the click lets the
            // save and the switch back to video preview finish before the asserts.
            MonitorFixture.Field<Button>(m_monitor.MainForm.SetDlg, "buttonOK").PerformClick();
            m_monitor.Pump(300);
        }

        // A value changed on the page is in config.ini after OK and is read from there at the next start;
        // 开机自动运行 goes into the user's Run key, which is made when the user has none yet.
        [Fact]
        public void ChangedValueIsSavedToConfigIniAndReadAtTheNextStart()
        {
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // The Run key is removed first (no throw if absent), so the OK below must create it
            // for the value to be found.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(run, false);
            m_monitor.Messages.Clear();
            Control<DigitTextBox>("digitTextBoxSnapshotQuality").Text = "55";
            Control<CheckBox>("checkBoxAutorun").Checked = true;
            try
            {
                Ok();
                Assert.Empty(m_monitor.Messages);
                Assert.NotNull(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(run).GetValue("EvneTra"));
                // Exactly one config.ini line may start with figQuality, and it must hold the
                // typed 55, e.g. figQuality=55.
                Assert.Contains("55", File.ReadAllLines(m_monitor.GlobalParam.localData.AppConfig).Where(l => l.StartsWith("figQuality")).Single());
                // A fresh Configuration proves the value is read from the file, not only held in
                // memory.
                Configuration next = new Configuration(m_monitor.GlobalParam.localData.AppConfig, GlobalParam.ComponentType.Monior);
                Assert.Equal(55, next.CaptureQuality);
                Assert.True(next.AutoRun);
            }
            finally
            {
                Control<CheckBox>("checkBoxAutorun").Checked = false;
                Ok();
            }
            // Unticking and saving removes only the value; OpenSubKey would be null without the
            // key, so the key itself stays.
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(run).GetValue("EvneTra"));
        }

        // A lock-screen password and a different confirmation get the page's message and nothing is saved.
        [Fact]
        public void LockPasswordNotMatchingItsConfirmationIsRefused()
        {
            // Kept so the password can be put back at the end.
            string before = m_monitor.GlobalParam.config.LockScreenPsw;
            m_monitor.Messages.Clear();
            Control<TextBox>("textBoxNewPsw").Text = "abcdefgh";
            Control<TextBox>("textBoxNewPsw2").Text = "abcdefgX";
            Ok();
            // The mismatch is refused before saving, so the in-memory password is still the old
            // one.
            Assert.Contains(m_monitor.Messages, msg => msg.Contains("两次密码输入不一致"));
            Assert.Equal(before, m_monitor.GlobalParam.config.LockScreenPsw);
            // With a matching confirmation the save goes through, and the new Configuration shows
            // it reached config.ini.
            Control<TextBox>("textBoxNewPsw2").Text = "abcdefgh";
            Ok();
            Assert.Equal("abcdefgh", new Configuration(m_monitor.GlobalParam.localData.AppConfig, GlobalParam.ComponentType.Monior).LockScreenPsw);
            Control<TextBox>("textBoxNewPsw").Text = before;
            Control<TextBox>("textBoxNewPsw2").Text = before;
            Ok();
        }

        // The language chosen from the packages beside the program changes the window texts; 简体中文, the
        // program's own pack, is listed beside them and chosen by default.
        [Fact]
        public void ChosenLanguageChangesTheWindowTexts()
        {
            ComboBox languages = Control<ComboBox>("cbLanguage");
            Assert.Contains("English", languages.Items.Cast<object>().Select(o => o.ToString()));
            Assert.Equal("简体中文", languages.SelectedItem);
            // The left panel's video button is taken from its private m_buttons array; its text is
            // what changes with the language file.
            Button video = MonitorFixture.Field<Button[]>(m_monitor.MainForm.leftPanelShiftButton, "m_buttons")[FormMonitorMain.VIDEO_BUTTON_IDX];
            try
            {
                languages.SelectedItem = "English";
                Ok();
                Assert.Equal("Live video", video.Text);
                Assert.Equal("English.lang", m_monitor.GlobalParam.config.LanguageFileName);
            }
            finally
            {
                // Switching back to 简体中文 must turn the same button's text back to 视频预览.
                languages.SelectedItem = "简体中文";
                Ok();
            }
            Assert.Equal("视频预览", video.Text);
        }

        // The update page asks the update service for its version and downloads the package it names.
        [Fact]
        public void UpdateServiceNewVersionIsShownAndItsPackageDownloaded()
        {
            // The stub update service is a Python script four folders above the program's
            // location.
            string server = Path.GetFullPath(Path.Combine(GlobalLocalData.AppLocation, "../../../../stubs/AutoUpdate/server.py"));
            // a free port of this machine: the service is found at the address typed on the page
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            // Port 0 lets the OS pick a free port; the listener is stopped so the service can bind
            // that port.
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (Process service = Process.Start(new ProcessStartInfo("python3", "\"" + server + "\" " + port) { UseShellExecute = false }))
            {
                try
                {
                    // Listening is polled until a TCP connect to the port succeeds.
                    Assert.True(m_monitor.WaitFor(() => Listening(port)), "the update service does not start");
                    MonitorFixture.Field<SettingDialogLeft>(m_monitor.MainForm.SetDlg, "m_settingDialogLeft").SelectSetting(SettingDialogLeft.SettingType.ONLINEUPDATE);
                    m_monitor.Pump(300);
                    // The service is reached at the address typed on the page, so the test types
                    // loopback with the chosen port.
                    Control<TextBox>("textBoxDomainName").Text = "127.0.0.1:" + port;
                    MonitorFixture.Field<Button>(m_page, "buttonCheckUpdate").PerformClick();
                    RichTextBox info = Control<RichTextBox>("richTextBoxInfo");
                    Assert.True(m_monitor.WaitFor(() => info.Text.Contains("1.0.1")), info.Text);
                    MonitorFixture.Field<Button>(m_page, "buttonDownloadSetup").PerformClick();
                    // The stub names version 1.0.1, and the package is expected under the user's
                    // Upgrade folder.
                    string package = Path.Combine(m_monitor.GlobalParam.localData.UserLocation, "Upgrade", "MonitorSetup_1.0.1.exe");
                    Assert.True(m_monitor.WaitFor(() => File.Exists(package)), "no package in " + package);
                    Assert.True(m_monitor.WaitFor(() => Control<ProgressBar>("progressBarDownload").Value == 100));
                }
                finally
                {
                    service.Kill();
                    // Clearing both the box and config.domainName keeps later saves from pointing
                    // at the killed service.
                    Control<TextBox>("textBoxDomainName").Text = "";
                    m_monitor.GlobalParam.config.domainName = "";
                }
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                // The connect succeeds only once the service accepts; a refused connect throws
                // SocketException and yields false, so WaitFor keeps trying.
                using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        // A decode key added for a device on the key page goes to the SDK and into DecodeKey.dat, encrypted; ticking
        // the device again shows its key.
        [Fact]
        public void DeviceDecodeKeyIsKeptEncryptedAndShownAgain()
        {
            // The key page lists devices under a root node; PU_0001 is searched for only among
            // that root's direct children.
            MonitorFixture.Field<SettingDialogLeft>(m_monitor.MainForm.SetDlg, "m_settingDialogLeft").SelectSetting(SettingDialogLeft.SettingType.KEY);
            TreeView devices = Control<TreeView>("mTreePuListPlay");
            Assert.True(m_monitor.WaitFor(() => devices.Nodes.Count > 0 && devices.Nodes[0].Nodes.Find("PU_0001", false).Length > 0), "no devices on the key page");
            TreeNode device = devices.Nodes[0].Nodes.Find("PU_0001", false)[0];
            Action<bool> tick = on =>
            {
                device.Checked = on;
                // Setting Checked alone is not enough here: the page's private AfterCheck handler
                // is called directly with ByMouse, so it loads or clears the device's key.
                MonitorFixture.Call(m_page, "mTreePuListPlay_AfterCheck", devices, new TreeViewEventArgs(device, TreeViewAction.ByMouse));
            };
            tick(true);
            try
            {
                Control<TextBox>("textBoxKeyValue").Text = "0123456789abcdef";
                Control<ComboBox>("comboBoxEncDecType").SelectedItem = "SM4";
                MonitorFixture.Field<Button>(m_page, "buttonAdd").PerformClick();
                Assert.EndsWith("1", Control<Label>("labelShowRes").Text);
                string file = Path.Combine(m_monitor.GlobalParam.localData.UserLocation, "DecodeKey.dat");
                // Single fails if PU_0001 has no line or more than one, so one add must leave
                // exactly one line.
                string line = File.ReadAllLines(file).Single(l => l.StartsWith("PU_0001,"));
                Assert.EndsWith(",SM4", line);
                // The plain key is absent from the line, showing it is stored encrypted.
                Assert.DoesNotContain("0123456789abcdef", line);
                // Unticking, clearing the box and ticking again must refill it from the stored
                // key, decrypted back to 0123456789abcdef.
                tick(false);
                Control<TextBox>("textBoxKeyValue").Text = "";
                tick(true);
                Assert.Equal("0123456789abcdef", Control<TextBox>("textBoxKeyValue").Text);
            }
            finally
            {
                tick(false);
            }
        }
    }
}
