using System.Windows.Forms;

namespace spPlugInterrelate
{
    /// <summary>
    /// 插件辅助: tells the user about the plug-in layer (FormMain.GARNEMEXAssist).
    /// </summary>
    public class GARNEMEXAssist
    {
        public void ShowMsg(string msg)
        {
            LogUtility.Logger.Error(msg);
            SelraRix.CuToInterface.showWinMsgBox(msg, MessageBoxIcon.Warning, MessageBoxButtons.OK);
        }
    }
}
