/*
 * Builds one flat button per SettingType value, tagged with that value, and turns each click into
 * SelectSetting. SelectSetting highlights the matching button, keeps the previous type, and asks
 * the SettingDialog on the main form to show that type's tab. Only one step of history exists:
 * doBackAction makes the current type the new last type, so two calls in a row switch back and
 * forth between the same two groups.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Left navigation of the settings page: one button per group of settings. A click shows the
    /// group's pages in the SettingDialog of the settings page; doBackAction returns to the group
    /// shown before.
    /// </summary>
    public class SettingDialogLeft : UserControl
    {
        public enum SettingType
        {
            STORAGE,
            EMAP,
            CONNECTION,
            ALARM,
            TALK,
            GROUPPTT,
            ONLINEUPDATE,
            LOCKPWD,
            KEY,
        }

        private MonitorGlobalParam m_globalParam;
        private Button[] m_buttons;
        private SettingType m_currentType = SettingType.STORAGE;
        private SettingType m_lastType = SettingType.STORAGE;

        public SettingDialogLeft(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            // The array is sized from the last member, KEY, so nine buttons; a value added after
            // KEY also needs this size and the defaults in ChangeLanguage changed.
            m_buttons = new Button[(int)SettingType.KEY + 1];
            // The buttons are added in reverse order because the last control added to a
            // top-docked stack goes on top, so they appear in enum order from top to bottom.
            for (int i = m_buttons.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.Name = "button" + ((SettingType)i).ToString();
                button.Dock = DockStyle.Top;
                button.Height = 36;
                button.FlatStyle = FlatStyle.Flat;
                button.Tag = (SettingType)i;
                button.Click += new EventHandler(button_Click);
                m_buttons[i] = button;
                this.Controls.Add(button);
            }
            ChangeLanguage();
        }

        public SettingType CurrentType
        {
            get { return m_currentType; }
        }

        private void button_Click(object sender, EventArgs e)
        {
            SelectSetting((SettingType)((Button)sender).Tag);
        }

        public void SelectSetting(SettingType settingType)
        {
            m_lastType = m_currentType;
            m_currentType = settingType;
            for (int i = 0; i < m_buttons.Length; i++)
            {
                // Button index equals the enum value, since button i was created with SettingType
                // i.
                m_buttons[i].BackColor = (i == (int)settingType) ? Color.FromArgb(25, 159, 245) : SystemColors.Control;
            }
            m_globalParam.MonitorMainForm.SetDlg.pbSettingDialog.selectTabpage_Click(settingType);
        }

        public void doBackAction()
        {
            SelectSetting(m_lastType);
        }

        public void ChangeLanguage()
        {
            // The default texts are indexed in enum order, one per button.
            string[] defaults = { "存储设置", "电子地图", "连接设置", "报警设置", "对讲及启动", "群组对讲", "在线升级", "锁屏密码", "解码密钥" };
            for (int i = 0; i < m_buttons.Length; i++)
            {
                m_buttons[i].Text = MultiLanguage.ConvertString("SettingDialogLeft", m_buttons[i].Name, defaults[i]);
            }
        }
    }
}
