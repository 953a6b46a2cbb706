using System;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    static class Program
    {
        /// <summary>
        /// The Monitor starts: global context, main window (which creates the session objects and
        /// adapters), login window; after login the splash where the config names one, then the
        /// main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MonitorGlobalParam globalParam = new MonitorGlobalParam();
            GlobalParam.SetInstace(globalParam);

            FormMonitorMain mainForm = new FormMonitorMain(globalParam);
            // SDK callbacks are marshalled through mainForm.BeginInvoke, so its handle must exist
            // while the login window is up.
            IntPtr handle = mainForm.Handle;

            globalParam.loginForm = new FormLogin(globalParam);
            if (globalParam.loginForm.ShowDialog() != DialogResult.OK)
            {
                globalParam.Dispose();
                return;
            }

            FormPerviousAnimtion previousAnimtion = new FormPerviousAnimtion(globalParam);
            Form firstForm = FormPerviousAnimtion.WhichFormShouldBeDisplay(mainForm);
            firstForm.Show();
            Application.Run();
            globalParam.Dispose();
        }
    }
}
