using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Owners of the dialogs that DialogManager opens (DialogParam.DialogOwner.Type): the preview
    /// page (device and personnel lists) and the private chat.
    /// </summary>
    public class LeftSettingPanel
    {
        public enum ButtonFunctonsEnum
        {
            CUBROWSE = GlobalParam.ComponentType.LEFT_MENU,
            CUPTP2P = GARNEMEX_PUCFG.GARNEMEX_PUCFG_DLG_OWNER_P2P_TALK,
        }
    }
}
