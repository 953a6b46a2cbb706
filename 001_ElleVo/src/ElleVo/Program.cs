/*
 * Entry point of the management client: it builds the global parameter object with its adapter and
 * page container, creates the main window's handle, shows the login dialog modally, runs the main
 * window only when the dialog returns OK, and disposes the global parameters afterwards.
 */
using System;
using System.Windows.Forms;
using SelraRix;

// tests/ElleVo.Tests drives the pages' own steps behind their file dialogs
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ElleVo.Tests")]

namespace ElleVo
{
    static class Program
    {
        /// <summary>
        /// 管理端入口：建立全局参数，先显示登录窗口，登录成功后显示主窗口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // SetInstace makes this object reachable through GlobalParam.GetInstance, which the
            // route panels use.
            ManagerGlobalParam globalParam = new ManagerGlobalParam();
            GlobalParam.SetInstace(globalParam);
            globalParam.interfaceToCu = new CuAdapter(globalParam);
            globalParam.globalPage = new GlobalPage(globalParam);

            // 主窗口先建立窗口句柄：登录结果经 mainForm.BeginInvoke 回到界面线程
            BVManager mainPage = new BVManager(globalParam);
            mainPage.CreateControl();
            IntPtr handle = mainPage.Handle;

            globalParam.loginForm = new FormLogin(globalParam);
            if (globalParam.loginForm.ShowDialog() == DialogResult.OK)
            {
                Application.Run(mainPage);
            }
            // Reached both after the main window closes and when login is cancelled.
            globalParam.Dispose();
        }
    }
}
