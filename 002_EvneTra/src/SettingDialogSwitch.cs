using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Right side of the settings page: the SettingDialog with OK and Apply below it and the line
    /// that reports whether the settings were saved.
    /// </summary>
    public class SettingDialogSwitch : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private SettingDialogLeft m_settingDialogLeft;
        public SettingDialog pbSettingDialog;
        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonApply;
        private Label labelApplyInfo;
        private bool m_bLoaded;

        public SettingDialogSwitch(MonitorGlobalParam globalParam, SettingDialogLeft settingDialogLeft)
        {
            m_globalParam = globalParam;
            m_settingDialogLeft = settingDialogLeft;
            pbSettingDialog = new SettingDialog(globalParam, this);
            pbSettingDialog.Dock = DockStyle.Fill;
            labelApplyInfo = new Label();
            labelApplyInfo.Name = "labelApplyInfo";
            labelApplyInfo.AutoSize = false;
            labelApplyInfo.Dock = DockStyle.Fill;
            labelApplyInfo.ImageAlign = ContentAlignment.MiddleLeft;
            labelApplyInfo.TextAlign = ContentAlignment.MiddleLeft;
            buttonOK = new Button();
            buttonOK.Name = "buttonOK";
            buttonOK.Dock = DockStyle.Right;
            buttonOK.Width = 90;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonApply = new Button();
            buttonApply.Name = "buttonApply";
            buttonApply.Dock = DockStyle.Right;
            buttonApply.Width = 90;
            buttonApply.Click += new EventHandler(pbSettingDialog.buttonApply_Click);
            panelButtons = new Panel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 32;
            panelButtons.Controls.Add(labelApplyInfo);
            panelButtons.Controls.Add(buttonApply);
            panelButtons.Controls.Add(buttonOK);
            this.Controls.Add(pbSettingDialog);
            this.Controls.Add(panelButtons);
            this.HandleCreated += new EventHandler(SettingDialogSwitch_HandleCreated);
            this.VisibleChanged += new EventHandler(SettingDialogSwitch_VisibleChanged);
            ChangeLanguage();
        }

        /// <summary>
        /// The settings are read from the config before the SettingDialog loads (its Load event
        /// comes with its handle, after this one's).
        /// </summary>
        private void SettingDialogSwitch_HandleCreated(object sender, EventArgs e)
        {
            if (m_bLoaded)
            {
                return;
            }
            m_bLoaded = true;
            pbSettingDialog.onLoadAction(m_globalParam, labelApplyInfo, m_settingDialogLeft);
        }

        /// <summary>
        /// The first group of settings is shown when the page is shown.
        /// </summary>
        private void SettingDialogSwitch_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && m_bLoaded)
            {
                // the pages are sized from this control's size: lay it out first (a hidden docked control keeps its old size)
                this.Parent.PerformLayout();
                this.PerformLayout();
                m_settingDialogLeft.SelectSetting(m_settingDialogLeft.CurrentType);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!pbSettingDialog.buttonOK_Click())
            {
                m_globalParam.MonitorMainForm.leftPanelShiftButton.showVideoPreview();
            }
        }

        /// <summary>
        /// Shows the lock-screen password page.
        /// </summary>
        public void CfgLockScreenPswd()
        {
            m_settingDialogLeft.SelectSetting(SettingDialogLeft.SettingType.LOCKPWD);
        }

        public void ChangeLanguage()
        {
            buttonOK.Text = MultiLanguage.ConvertString("SettingDialog", "OK", "确定");
            buttonApply.Text = MultiLanguage.ConvertString("SettingDialog", "Apply", "应用");
            if (m_bLoaded)
            {
                pbSettingDialog.ChangeLanguage();
            }
            m_settingDialogLeft.ChangeLanguage();
        }
    }
}
