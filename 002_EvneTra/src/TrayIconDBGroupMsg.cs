/*
 * Double-click action for a blinking group-message notice. It selects the first unread conference
 * node when there is one, switches the left panel to the conference tab and shows the conference
 * view of the main form.
 */
namespace EvneTra
{
    /// <summary>
    /// 托盘图标双击
    /// </summary>
    public class TrayIconDBGroupMsg : TrayIconAction
    {
        /// <summary>
        /// 唯一对象
        /// </summary>
        private static TrayIconDBGroupMsg m_trayIconDBConfMsg;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public TrayIconDBGroupMsg(TrayIconDBClick parent)
            : base(parent)
        { }

        /// <summary>
        /// 做双击操作
        /// </summary>
        public override void DoIconDBAction()
        {
            // A reference the base constructor could not fill makes the action do nothing.
            if (m_parent == null || m_monitorMain == null || m_globalParam == null)
            {
                return;
            }
            System.Windows.Forms.TreeNode treeNode = m_globalParam.conferenceLeft.GetUnReadConferenceNode();
            if (treeNode != null)
            {
                m_globalParam.conferenceLeft.SelectedConferenctNode(treeNode);
            }
            m_globalParam.conferenceLeft.SelectConferenctTabPage();
            m_monitorMain.SwitchToConferenct();
        }

        public static TrayIconDBGroupMsg GetTrayIconAction()
        {
            if (m_trayIconDBConfMsg == null)
            {
                // Built once. Its parent is whatever TrayIconDBClick instance exists at that
                // moment, and it is never refreshed.
                m_trayIconDBConfMsg = new TrayIconDBGroupMsg(TrayIconDBClick.GetTrayIconDBClick());
            }

            return m_trayIconDBConfMsg;
        }
    }
}
