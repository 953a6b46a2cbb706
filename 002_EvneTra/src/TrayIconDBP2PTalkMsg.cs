/*
 * Double-click action for a blinking one-to-one talk notice: it selects the point-to-point tab in
 * the left panel and shows the conference view of the main form, through one lazily created
 * instance.
 */
namespace EvneTra
{
    /// <summary>
    /// 托盘图标双击
    /// </summary>
    public class TrayIconDBP2PTalkMsg : TrayIconAction
    {
        private static TrayIconDBP2PTalkMsg m_trayIconDBP2PMsg;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public TrayIconDBP2PTalkMsg(TrayIconDBClick parent)
            : base(parent)
        { }

        /// <summary>
        /// 做双击操作
        /// </summary>
        public override void DoIconDBAction()
        {
            if (m_parent == null || m_monitorMain == null || m_globalParam == null)
            {
                return;
            }

            m_globalParam.conferenceLeft.SelectP2PTalkTabPage();
            m_monitorMain.SwitchToConferenct();
        }

        public static TrayIconDBP2PTalkMsg GetTrayIconAction()
        {
            if (m_trayIconDBP2PMsg == null)
            {
                // Same rule as the group action: the parent is captured once, at first use, and
                // stays null if no TrayIconDBClick exists yet.
                m_trayIconDBP2PMsg = new TrayIconDBP2PTalkMsg(TrayIconDBClick.GetTrayIconDBClick());
            }

            return m_trayIconDBP2PMsg;
        }
    }
}
