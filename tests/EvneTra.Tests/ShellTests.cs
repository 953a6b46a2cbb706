using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// The Monitor's start after the login: the splash that the config names, then the main window.
    /// </summary>
    [Collection("Monitor")]
    public class ShellTests
    {
        private readonly MonitorFixture m_monitor;

        public ShellTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        // Without a picture in the config the main window comes first; with one, the splash shows it for a while
        // and then gives way to the main window (as Program.Main starts them).
        [Fact]
        public void SplashNamedInTheConfigShowsBeforeTheMainWindow()
        {
            MonitorGlobalParam globalParam = m_monitor.GlobalParam;
            Configuration config = globalParam.config;
            string picture = Path.Combine(m_monitor.DataDir, "splash.png");
            using (Bitmap bitmap = new Bitmap(320, 200))
            {
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            try
            {
                new FormPerviousAnimtion(globalParam);
                Assert.Same(m_monitor.MainForm, FormPerviousAnimtion.WhichFormShouldBeDisplay(m_monitor.MainForm));

                IniFileAdapter.WriteIniKey("cu_config", "previousAnimationPath", picture, globalParam.localData.AppConfig);
                globalParam.config = new Configuration(globalParam.localData.AppConfig, GlobalParam.ComponentType.Monior);
                m_monitor.MainForm.Hide();
                FormPerviousAnimtion splash = new FormPerviousAnimtion(globalParam);
                Form first = FormPerviousAnimtion.WhichFormShouldBeDisplay(m_monitor.MainForm);
                Assert.Same(splash, first);
                first.Show();
                m_monitor.Pump(500);
                Assert.True(splash.Visible);
                Assert.False(m_monitor.MainForm.Visible);
                Assert.NotNull(MonitorFixture.Field<PictureBox>(splash, "pictureBoxPreviousAnimtion").Image);
                Assert.Equal(new Size(320, 200), splash.Size);
                Assert.True(m_monitor.WaitFor(() => m_monitor.MainForm.Visible && !splash.Visible, 6000), "the main window does not follow the splash");
            }
            finally
            {
                IniFileAdapter.WriteIniKey("cu_config", "previousAnimationPath", "", globalParam.localData.AppConfig);
                globalParam.config = config;
                m_monitor.MainForm.Show();
            }
        }
    }
}
