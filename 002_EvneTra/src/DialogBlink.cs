/*
 * Bundles the tray-icon blink and the taskbar blink for the main monitor form behind one object.
 * The constructor builds both helpers once, giving the icon helper the form's tray icon plus a
 * normal and a transparent image to alternate between. The public methods only forward to those
 * helpers and guard against a missing one.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SelraRix;

namespace EvneTra
{
    public class DialogBlink
    {
        private MonitorGlobalParam m_globalParam;
        private FormMonitorMain m_mainForm;

        private IconBlink m_iconBlink;
        private IconBlink.IconBlinkData m_iconBlinkData;
        // 任务栏、托盘闪烁控制
        private TaskBarBlink m_taskBarBlink;

        public DialogBlink(MonitorGlobalParam globalParam, FormMonitorMain mainForm)
        {
            m_globalParam = globalParam;
            m_mainForm = mainForm;

            // Icon, normal image and blink image are all filled in before the IconBlink is created
            // from this data, since it receives the data at construction.
            m_iconBlinkData = new IconBlink.IconBlinkData();
            m_iconBlinkData.icon = m_mainForm.GetMonitorTrayIcon();
            m_iconBlinkData.originalStatus = Properties.Resources.MonitorIcon;
            m_iconBlinkData.blinkStatus = Properties.Resources.MonitorTransparent;
            m_iconBlink = new IconBlink(m_iconBlinkData);

            m_taskBarBlink = new TaskBarBlink(m_mainForm);
        }

        /// <summary>
        /// Returns false without blinking when no icon helper exists; otherwise the result is
        /// whatever IconBlink reports for the requested blink type.
        /// </summary>
        public bool StartIconBlink(IconBlink.IconBlinkType type)
        {
            if (null == m_iconBlink)
            {
                return false;
            }
            return m_iconBlink.StartIconBlink(type);
        }

        public void StopIconBlink()
        {
            if (null != m_iconBlink)
            {
                m_iconBlink.StopIconBlink();
            }
        }

        /// <summary>
        /// True only when the helper exists and reports that it is blinking; a missing helper reads
        /// as not blinking.
        /// </summary>
        public bool IconBlinkStatus()
        {
            if (null != m_iconBlink && m_iconBlink.IconBlinkStatus())
            {
                return true;
            }
            return false;
        }

        // 任务栏闪烁控制
        public bool StartTaskBarBlink()
        {
            // A missing taskbar helper yields false instead of an exception.
            if (null == m_taskBarBlink)
            {
                return false;
            }

            return m_taskBarBlink.StartTaskBarBlink();
        }

        // 任务栏闪烁控制
        public void StopTaskBarBlink()
        {
            if (null != m_taskBarBlink)
            {
                m_taskBarBlink.StopTaskBarBlink();
            }
        }
    }
}
