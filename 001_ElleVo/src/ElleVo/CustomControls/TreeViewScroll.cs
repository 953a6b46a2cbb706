/*
 * Extends TreeView to raise separate events for vertical and horizontal scroll messages and to
 * keep track of the horizontal thumb position. The WndProc override decodes each scroll message's
 * WParam into a ScrollEventArgs after the default handling has run. SetHScrollPos stores a
 * position and sends a thumb-position message directly to the base handler.
 */
using System;
using System.Windows.Forms;

namespace ElleVo
{
    /// <summary>
    /// 可以得知滚动的树：垂直、水平滚动各有一个事件，可以读取和恢复水平滚动位置
    /// </summary>
    public class TreeViewScroll : TreeView
    {
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int SB_THUMBPOSITION = 4;
        private const int SB_THUMBTRACK = 5;

        /// <summary>
        /// Updated by thumb-position and thumb-track messages and by SetHScrollPos. Other scroll
        /// codes leave it unchanged.
        /// </summary>
        private int m_hScrollPos = 0;

        /// <summary>
        /// 垂直滚动
        /// </summary>
        public event ScrollEventHandler Scroll;

        /// <summary>
        /// 水平滚动
        /// </summary>
        public event ScrollEventHandler HorizontalScroll;

        /// <summary>
        /// 当前水平滚动位置
        /// </summary>
        public int HScrollPos
        {
            get { return m_hScrollPos; }
        }

        /// <summary>
        /// 设置水平滚动位置（bar 为 0 表示水平滚动条）
        /// </summary>
        public void SetHScrollPos(int bar, int pos, bool redraw)
        {
            m_hScrollPos = pos;
            if (IsHandleCreated)
            {
                // Puts the position in the high word and the code in the low word: pos 40 gives
                // WParam 0x00280004. Calling base.WndProc directly skips this class's override, so
                // HorizontalScroll is not raised. If no handle exists yet, the position is only
                // stored.
                Message m = Message.Create(Handle, WM_HSCROLL, (IntPtr)((pos << 16) | SB_THUMBPOSITION), IntPtr.Zero);
                base.WndProc(ref m);
            }
            if (redraw)
            {
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The default processing runs first, so the tree has already scrolled when the events
            // fire.
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL || m.Msg == WM_HSCROLL)
            {
                // The low word is the scroll code and the high word is the position. WParam
                // 0x00280005 gives code 5 (thumb track) and position 40.
                int iCode = (int)((long)m.WParam & 0xFFFF);
                int iPos = (int)(((long)m.WParam >> 16) & 0xFFFF);
                ScrollEventArgs e = new ScrollEventArgs((ScrollEventType)iCode, iPos,
                    m.Msg == WM_VSCROLL ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll);
                if (m.Msg == WM_HSCROLL)
                {
                    if (iCode == SB_THUMBPOSITION || iCode == SB_THUMBTRACK)
                    {
                        m_hScrollPos = iPos;
                    }
                    if (HorizontalScroll != null)
                    {
                        HorizontalScroll(this, e);
                    }
                }
                else if (Scroll != null)
                {
                    Scroll(this, e);
                }
            }
        }
    }
}
