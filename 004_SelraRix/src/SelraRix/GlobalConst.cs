/*
 * Holds process-wide names and prefixes, and brings a running copy of the program to the front.
 * The mutex names join a fixed GUID with BVSDKAdapter.PRODUCT_NAME. RestoreInstance looks for a
 * process by name. If that process runs in another user session it shows an error; otherwise it
 * restores and focuses that process's window.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;


namespace SelraRix
{
    public class GlobalConst
    {
        public static string gGlobalGUID = "6133618D-30AB-475A-B123-4FF101FF29B9";//参见:[C#基本示例程序]/[不同Session中启动多个实例,只允许一个实例被激活的功能实现]/[进程,线程,互斥量互斥方法]

        /// <summary>
        /// The Global\ prefix puts named kernel objects in the namespace that all sessions share,
        /// so every logged-on user sees the same name.
        /// </summary>
        public static string gsSingletonBase = "Global\\" + GlobalConst.gGlobalGUID + ".";
        /// <summary>
        /// Static initializers read PRODUCT_NAME once, when GlobalConst is first used. Later
        /// changes to BVSDKAdapter.PRODUCT_NAME do not alter these names.
        /// </summary>
        public static string gsSingletonMonitor = gsSingletonBase + BVSDKAdapter.PRODUCT_NAME + "_G1A_Client_Monitor_Mutex";
        public static string gsSingletonManager = gsSingletonBase + BVSDKAdapter.PRODUCT_NAME + "_G1A_Client_Manage_Mutex";

        #region 文件下载上传相关
        /// <summary>
        /// 日志内容分隔符
        /// </summary>
        public static string gsLogContentSplitter = "{|}";
        #endregion

        #region 编号前缀
        /// <summary>会议编号前缀</summary>
        public const string sConfIdPreFix = "CONF_";
        /// <summary>设备编号前缀</summary>
        public const string sPUIdPreFix = "PU_";
        /// <summary>用户(客户端)编号前缀</summary>
        public const string sUAIdPreFix = "UA_";
        #endregion
        public static void RestoreInstance(string sProcessName, string sWindowName)
        {
            Process[] AllProcesses = Process.GetProcesses();
            for (int i = 0, iLen = AllProcesses.Length; i < iLen; ++i)
            {
                Process CurrentProcess = AllProcesses[i];
                // The first process whose trimmed name equals sProcessName decides the outcome,
                // and this can be the calling process itself.
                if (CurrentProcess.ProcessName.ToString().Trim() == sProcessName)
                {
                    if (Process.GetCurrentProcess().SessionId != CurrentProcess.SessionId)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "程序已经被另一个登录用户启动"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return;
                    }


                    // The window is found by its exact title, not through the matched process, so
                    // any top-level window with that title is the one restored and focused.
                    IntPtr iHandle = NativeMethods.FindWindow(null, sWindowName);
                    if (NativeMethods.IsWindow(iHandle))
                    {
                        if (NativeMethods.IsIconic(iHandle))
                        {
                            NativeMethods.ShowWindow(iHandle, NativeMethods.SHOWWINDOW_RESTORE);
                        }
                        NativeMethods.SetForegroundWindow(iHandle);
                    }

                    return; //已经发现启动了,退出循环
                }
            }
        }
    }
}
