/*
 * Flashes the main form's taskbar button through the Win32 FlashWindowEx call. The static
 * FlashTaskBar fills a FLASHWINFO with the window handle and the chosen flags, then makes the
 * call. An instance keeps the form, so start and stop can be called without passing the handle
 * each time.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace EvneTra
{
    /// <summary>
    /// 任务栏闪烁类
    /// </summary>
    public class TaskBarBlink
    {
        /// <summary>
        /// FlashWindowEx函数
        /// 1.任务栏图标闪烁，有时还会发生颜色变化
        /// 2.在Form标题栏闪烁
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            /// <summary>
            /// 结构大小
            /// </summary>
            public uint cbSize;
            /// <summary>
            /// 执行动作的窗体句柄
            /// </summary>
            public IntPtr hwnd;
            /// <summary>
            /// 标志位标志，表示执行的动作
            /// </summary>
            public uint dwFlags;
            /// <summary>
            /// 闪烁窗口的次数
            /// </summary>
            public uint uCount;
            /// <summary>
            /// 窗口闪烁的频度，单位为毫秒，若该成员设为0，则为默认图标的闪烁频度
            /// </summary>
            public uint dwTimeout;
        }

        /// <summary>
        /// Values are cast straight into dwFlags; this class itself uses only FLASHW_TRAY and
        /// FLASHW_STOP.
        /// </summary>
        public enum FlashType : uint
        {
            /// <summary>
            /// 表示达到函数预定功能之后需要闪烁的次数
            /// </summary>
            FLASHW_STOP = 0,
            /// <summary>
            /// 标题栏图标闪烁
            /// </summary>
            FALSHW_CAPTION = 1,
            /// <summary>
            /// 任务栏按钮闪烁，闪烁时会有颜色变化
            /// </summary>
            FLASHW_TRAY = 2,
            /// <summary>
            /// 标题栏和任务栏闪烁
            /// </summary>
            FLASHW_ALL = 3,
            FLASHW_PARAM1 = 4,
            /// <summary>
            /// 连续闪烁
            /// </summary>
            FLASHW_PARAM2 = 0x0000000C,
            /// <summary>
            /// 直到发送窗口到前台时才停止闪烁
            /// </summary>
            FLASHW_TIMER = 6,
            /// <summary>
            /// 窗口没有被激活一直闪烁，直到活动到窗口才停止闪烁
            /// </summary>
            FLASHW_TIMERNOFG = 14
        }

        /// <summary>
        /// Passed by reference, so the native call reads the structure filled in by the caller.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool FlashWindowEx(ref FLASHWINFO pwfi);//这个函数是通过动态连接库的方式调用的

        /// <summary>
        /// 任务栏图标闪烁
        /// </summary>
        /// <param name="hWnd">执行动作的窗体句柄</param>
        /// <param name="type">任务栏图标</param>
        /// <returns>如果在调用函数之前窗口是被激活的则返回值非0,否则返回值为0</returns>
        public static bool FlashTaskBar(IntPtr hWnd, FlashType type)
        {
            FLASHWINFO info = new FLASHWINFO();
            // cbSize must hold the marshalled size of the structure, and it is computed here from
            // the struct itself rather than written as a constant.
            info.cbSize = Convert.ToUInt32(Marshal.SizeOf(info));
            info.hwnd = hWnd;
            info.dwFlags = (uint)type;
            // Five flashes at a 500 ms rate.
            info.uCount = 5;
            info.dwTimeout = 500;
            return FlashWindowEx(ref info);
        }


        private Form m_mainForm;

        public TaskBarBlink(Form mainForam)
        {
            m_mainForm = mainForam;
        }

        public bool StartTaskBarBlink()
        {
            if (m_mainForm == null)
            {
                return false;
            }

            // Passing the form's handle with FLASHW_TRAY flashes only the taskbar button, not the
            // caption.
            return FlashTaskBar(m_mainForm.Handle, FlashType.FLASHW_TRAY);
        }

        public void StopTaskBarBlink()
        {
            if (m_mainForm == null)
            {
                return;
            }

            // Same call with FLASHW_STOP; the return value is ignored here.
            FlashTaskBar(m_mainForm.Handle, FlashType.FLASHW_STOP);
        }
    }
}
