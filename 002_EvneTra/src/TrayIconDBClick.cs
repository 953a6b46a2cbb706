/*
 * Handles a double-click on the tray icon. It reads the current blink type from IconBlink, runs
 * the matching TrayIconAction if there is one, resets the blink type to Unknow and brings the main
 * form forward. The first GetTrayIconDBClick call that passes a form creates one shared instance,
 * and the action subclasses fetch it through the parameterless overload.
 */
namespace EvneTra
{
    /// <summary>
    /// 托盘图标双击事件类
    /// </summary>
    public class TrayIconDBClick
    {
        private static TrayIconDBClick m_trayIconDBClick;

        /// <summary>
        /// 操作窗体对象---根据此对象去查询FormMonitorMain对象的相应控件
        /// </summary>
        private FormMonitorMain m_parent;
        /// <summary>
        /// 对象操作指针
        /// </summary>
        private TrayIconAction m_trayIconAction;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent">操作窗体对象</param>
        public TrayIconDBClick(FormMonitorMain parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// 获取TrayIconDBClick对象指针
        /// </summary>
        /// <param name="parent">FormMonitorMain对象指针</param>
        /// <returns></returns>
        public static TrayIconDBClick GetTrayIconDBClick(FormMonitorMain parent)
        {
            // The first caller's form wins; later calls that pass a different form still get the
            // first instance.
            if (m_trayIconDBClick == null)
            {
                m_trayIconDBClick = new TrayIconDBClick(parent);
            }

            return m_trayIconDBClick;
        }

        public static TrayIconDBClick GetTrayIconDBClick()
        {
            // Returns null until the overload that takes a form has run, so an action instance
            // created before then keeps a null parent.
            return m_trayIconDBClick;
        }

        /// <summary>
        /// 获取FormMonitorMain对象
        /// </summary>
        /// <returns></returns>
        public FormMonitorMain GetMonitorMain()
        {
            return m_parent;
        }

        public void OnAction()
        {
            if (m_parent == null)
            {
                return;
            }
            IconBlink iconBlink = IconBlink.GetIconBlinkRef();
            if(iconBlink == null)
            {
                return;
            }

            // With no blink in progress and no pending type, the double-click only shows the
            // window.
            if (!m_parent.TrayIconBlinkStatus() && iconBlink.GetIconBlinkType() == IconBlink.IconBlinkType.Unknow)
            {
                //显示主窗体界面
                m_parent.ActivateTheForm();
                return;
            }

            m_trayIconAction = TrayIconAction.GetTrayIconAction(iconBlink.GetIconBlinkType());
            if (m_trayIconAction != null)
            {
                m_trayIconAction.DoIconDBAction();
            }

            // The type is reset even when no action matched, so the next double-click without a
            // new notice only shows the window.
            iconBlink.SetIconBlinkType(IconBlink.IconBlinkType.Unknow);

            m_parent.ActivateTheForm();
        }
    }
}
