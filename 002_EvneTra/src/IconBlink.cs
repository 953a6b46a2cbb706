/*
 * Makes a tray NotifyIcon blink by swapping between two icons every 500 ms on a WinForms timer,
 * and records which kind of message the blink is for. The last constructed instance is kept
 * statically so other code can reach it through GetIconBlinkRef. StartIconBlink creates the timer
 * on first use and starts it. StopIconBlink disables the timer and restores the original icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EvneTra
{
    public class IconBlink
    {
        private NotifyIcon m_blinkIcon;
        private IconBlinkData m_iconData;
        private Timer m_timerBlink;
        private IconBlinkType m_iconBlinkType;
        /// <summary>
        /// Overwritten by each constructor call, and null until one has run.
        /// </summary>
        public static IconBlink m_refIconBlink;
        public static IconBlink GetIconBlinkRef()
        {
            return m_refIconBlink;
        }
        public IconBlink(IconBlinkData data)
        {
            m_iconData = data;
            // The NotifyIcon is held both here and in m_iconData.icon, and both must be non-null
            // for blinking to start.
            m_blinkIcon = data.icon;
            m_refIconBlink = this;
        }
        public enum IconBlinkType
        {
            Unknow,
            GroupMsg,   //组消息
            P2pTalkMsg,    //点对点对讲消息
        }
        public bool StartIconBlink(IconBlinkType iconBlinkType)
        {
            if (m_blinkIcon == null || m_iconData.icon == null)
            {
                return false;
            }
            // The timer is created once and reused across later start and stop cycles.
            if (m_timerBlink == null)
            {
                m_timerBlink = new Timer();
                m_timerBlink.Tick += new EventHandler(timerBlinkProc);
                m_timerBlink.Interval = 500;
            }
            // The type is updated even while already blinking, so a repeated start only changes
            // what the blink stands for.
            m_iconBlinkType = iconBlinkType;
            if (false == m_timerBlink.Enabled)
            {
                m_timerBlink.Start();
            }
            return true;
        }
        public void StopIconBlink()
        {
            if (m_timerBlink == null)
            {
                return;
            }
            if (m_timerBlink.Enabled)
            {
                m_timerBlink.Enabled = false;
            }
            // The timer is already disabled at this point, so blinking stops even when the icon
            // cannot be restored.
            if (m_blinkIcon == null || m_iconData.icon == null)
            {
                return;
            }
            m_blinkIcon.Icon = m_iconData.originalStatus;
        }
        public bool IconBlinkStatus()
        {
            if (m_timerBlink != null && m_timerBlink.Enabled)
            {
                return true;
            }
            return false;
        }
        public IconBlinkType GetIconBlinkType()
        {
            return m_iconBlinkType;
        }

        public void SetIconBlinkType(IconBlinkType type)
        {
            m_iconBlinkType = type;
        }
        private void timerBlinkProc(Object myObject, EventArgs myEventArgs)
        {
            // Any icon other than the original flips back to the original. Each tick therefore
            // alternates, starting with the blink icon if the original is showing.
            if (m_blinkIcon.Icon != m_iconData.originalStatus)
            {
                m_blinkIcon.Icon = m_iconData.originalStatus;
            }
            else
            {
                m_blinkIcon.Icon = m_iconData.blinkStatus;
            }
            return;
        }
        public class IconBlinkData
        {
            public NotifyIcon icon;
            public Icon originalStatus;
            public Icon blinkStatus;
        }
    }
}
