/*
 * Base class for what a tray-icon double-click does for each kind of blinking notice. The
 * constructor takes the main form from the TrayIconDBClick and the global parameters from that
 * form, leaving either one null when its source is missing. GetTrayIconAction maps a blink type to
 * a single shared subclass instance, whose DoIconDBAction does the work.
 */
namespace EvneTra
{
    /// <summary>
    /// 托盘图标响应双击事件
    /// </summary>
    public class TrayIconAction
    {
        /// <summary>
        /// TrayIconDBClick对象指针
        /// </summary>
        protected TrayIconDBClick m_parent;
        protected FormMonitorMain m_monitorMain;
        protected MonitorGlobalParam m_globalParam;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public TrayIconAction(TrayIconDBClick parent)
        {
            m_parent = parent;
            if (m_parent != null)
            {
                m_monitorMain = m_parent.GetMonitorMain();
            }
            if (m_monitorMain != null)
            {
                m_globalParam = m_monitorMain.GetGlobalParam();
            }
        }

        /// <summary>
        /// 做相应的操作
        /// </summary>
        public virtual void DoIconDBAction()
        {

        }

        /// <summary>
        /// Only GroupMsg and P2pTalkMsg have actions; every other type, Unknow included, returns
        /// null, which callers must check for.
        /// </summary>
        public static TrayIconAction GetTrayIconAction(IconBlink.IconBlinkType type)
        {
            if (type == IconBlink.IconBlinkType.GroupMsg)
            {
                return TrayIconDBGroupMsg.GetTrayIconAction();
            }
            else if (type == IconBlink.IconBlinkType.P2pTalkMsg)
            {
                return TrayIconDBP2PTalkMsg.GetTrayIconAction();
            }

            return null;
        }
    }
}
