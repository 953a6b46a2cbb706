/*
 * Creates one flat button for each LeftPanelKind value up to Setting and stacks them at the top.
 * Each click, and each call to showMapReview or showVideoPreview, goes through SelectButton.
 * SelectButton highlights the chosen button, remembers its index and raises OnButtonChanged with
 * that index. Button texts come from MultiLanguage with built-in fallbacks, and GetButtonsText
 * returns them in index order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The button strip at the left of the main window. Each button selects one page; the index of
    /// a button is the FormMonitorMain.*_BUTTON_IDX of its page.
    /// </summary>
    public class LeftPanelShiftButton : UserControl
    {
        public delegate void DeleButtonChanged(int buttonIdx);
        public event DeleButtonChanged OnButtonChanged;

        private Button[] m_buttons;
        /// <summary>
        /// Stays -1 until SelectButton is first called.
        /// </summary>
        private int m_currentButtonIdx = -1;

        public LeftPanelShiftButton()
        {
            // The size assumes the kinds are numbered 0 through Setting.
            m_buttons = new Button[(int)FormMonitorMain.LeftPanelKind.Setting + 1];
            // Top-docked controls added later are placed above earlier ones, so adding in reverse
            // leaves index 0 at the top.
            for (int i = m_buttons.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.Dock = DockStyle.Top;
                button.Height = 64;
                button.FlatStyle = FlatStyle.Flat;
                // The index is kept in Tag so the shared click handler knows which page was
                // chosen.
                button.Tag = i;
                button.Name = "button" + ((FormMonitorMain.LeftPanelKind)i).ToString();
                button.Click += new EventHandler(button_Click);
                m_buttons[i] = button;
                this.Controls.Add(button);
            }
            // The record-play button's generic handler is replaced by a public one that selects
            // RECORDPLAY_BUTTON_IDX directly, so outside code can call it too.
            m_buttons[FormMonitorMain.RECORDPLAY_BUTTON_IDX].Click -= new EventHandler(button_Click);
            m_buttons[FormMonitorMain.RECORDPLAY_BUTTON_IDX].Click += new EventHandler(buttonRecordPlay_Click);
            this.BackColor = Color.FromArgb(36, 44, 56);
            ChangeLanguage();
        }

        public int CurrentButtonIdx
        {
            get { return m_currentButtonIdx; }
        }

        private void button_Click(object sender, EventArgs e)
        {
            SelectButton((int)((Button)sender).Tag);
        }

        public void buttonRecordPlay_Click(object sender, EventArgs e)
        {
            SelectButton(FormMonitorMain.RECORDPLAY_BUTTON_IDX);
        }

        public void showMapReview()
        {
            SelectButton(FormMonitorMain.GPSMAP_BUTTON_IDX);
        }

        public void showVideoPreview()
        {
            SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
        }

        public void SelectButton(int buttonIdx)
        {
            // An out-of-range index, e.g. -1, selects the video page instead.
            if (buttonIdx < 0 || buttonIdx >= m_buttons.Length)
            {
                buttonIdx = FormMonitorMain.VIDEO_BUTTON_IDX;
            }
            m_currentButtonIdx = buttonIdx;
            for (int i = 0; i < m_buttons.Length; i++)
            {
                // The chosen button turns blue and every other button takes the strip's background
                // colour.
                m_buttons[i].BackColor = (i == buttonIdx) ? Color.FromArgb(25, 159, 245) : Color.FromArgb(36, 44, 56);
            }
            // The event fires even when the index is already the current one.
            if (OnButtonChanged != null)
            {
                OnButtonChanged(buttonIdx);
            }
        }

        public string[] GetButtonsText()
        {
            string[] texts = new string[m_buttons.Length];
            for (int i = 0; i < m_buttons.Length; i++)
            {
                texts[i] = m_buttons[i].Text;
            }
            return texts;
        }

        public void ChangeLanguage()
        {
            // Indexed by button index, so there must be at least Setting + 1 entries.
            string[] defaults = { "视频预览", "录像查询", "录像回放", "电子地图", "会议调度", "远程回放", "系统设置" };
            for (int i = 0; i < m_buttons.Length; i++)
            {
                // Keyed by the button name, "button" plus the kind's name.
                m_buttons[i].Text = MultiLanguage.ConvertString("MainForm", m_buttons[i].Name, defaults[i]);
                m_buttons[i].ForeColor = Color.White;
            }
        }
    }
}
