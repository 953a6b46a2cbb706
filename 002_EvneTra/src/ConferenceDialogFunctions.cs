/*
 * The header bar of the conference chat. displayAConference shows the conference's name with its
 * state and enables leaving. displayAManageConf disables leaving for conferences from the manage
 * tab. Both buttons act through the shared MonitorGlobalParam instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The bar above the conference chat: the conference's name and state, and the buttons to
    /// manage conferences (FormConference) and to leave the conference shown.
    /// </summary>
    public class ConferenceDialogFunctions : UserControl
    {
        private Conference.Conf m_conf;
        private Label labelConfName;
        private Button buttonManage;
        private Button buttonLeave;

        public ConferenceDialogFunctions()
        {
            labelConfName = new Label() { AutoSize = true, Location = new Point(8, 12), Font = new Font(this.Font, FontStyle.Bold) };
            buttonLeave = new Button() { Name = "buttonLeave", Dock = DockStyle.Right, Width = 90, FlatStyle = FlatStyle.Flat };
            buttonLeave.Click += new EventHandler(buttonLeave_Click);
            buttonManage = new Button() { Name = "buttonManage", Dock = DockStyle.Right, Width = 90, FlatStyle = FlatStyle.Flat };
            buttonManage.Click += new EventHandler(buttonManage_Click);
            this.Controls.Add(labelConfName);
            this.Controls.Add(buttonManage);
            this.Controls.Add(buttonLeave);
            buttonLeave.Text = MultiLanguage.ConvertString("ConferenceDialogFunctions", "buttonLeave", "离开会议");
            buttonManage.Text = MultiLanguage.ConvertString("ConferenceDialogFunctions", "buttonManage", "会议管理");
        }

        private MonitorGlobalParam globalParam
        {
            get { return (MonitorGlobalParam)GlobalParam.GetInstance(); }
        }

        /// <summary>
        /// A null conference clears the name and disables leaving. Otherwise the label reads like
        /// "name (已开始)" in the default language.
        /// </summary>
        public void displayAConference(TreeNode node, Conference.Conf conf)
        {
            m_conf = conf;
            labelConfName.Text = conf == null ? "" : conf.name + " (" + (conf.status == Conference.Conf.Status.Started
                ? MultiLanguage.ConvertString("ConferenceDialogFunctions", "Started", "已开始") : MultiLanguage.ConvertString("ConferenceDialogFunctions", "Stopped", "未开始")) + ")";
            buttonLeave.Enabled = conf != null;
        }

        /// <summary>
        /// A conference of the manage tab: there is nothing to leave.
        /// </summary>
        public void displayAManageConf()
        {
            // Only the leave button changes; the label and the kept conference stay as the last
            // displayAConference left them.
            buttonLeave.Enabled = false;
        }

        private void buttonManage_Click(object sender, EventArgs e)
        {
            // Activate follows Show so an already open management window comes to the front.
            globalParam.formConference.Show();
            globalParam.formConference.Activate();
        }

        private void buttonLeave_Click(object sender, EventArgs e)
        {
            if (m_conf != null)
            {
                // Leaves through conference.deleteConference with the EXIT style.
                globalParam.conference.deleteConference(m_conf.id, Conference.EExitStyle.EXIT);
            }
        }
    }
}
