/*
 * A small dialog for one device. ShowPUInfo writes the id and name lines, and
 * GetConfParticipatorDefaultConf fills the default-conference line when an answer for the same
 * device arrives; the two calls can come in either order.
 */
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Shows a participant device's id and name and the conference set as its default, which
    /// arrives as the server answers.
    /// </summary>
    public class FormShowPUInfo : Form
    {
        private string m_puId;
        private Label labelInfo;
        private Label labelDefaultConf;

        public FormShowPUInfo(string puId)
        {
            // The id given here is the only filter for default-conference answers; ShowPUInfo does
            // not compare its own id with it.
            m_puId = puId;
            labelInfo = new Label() { Location = new Point(12, 12), Size = new Size(296, 40) };
            labelDefaultConf = new Label() { Location = new Point(12, 56), Size = new Size(296, 20) };
            Button buttonOK = new Button() { Location = new Point(233, 84), DialogResult = DialogResult.OK, Text = MultiLanguage.ConvertString("FormShowPUInfo", "buttonOK", "确定") };
            this.Controls.AddRange(new Control[] { labelInfo, labelDefaultConf, buttonOK });
            this.AcceptButton = buttonOK;
            this.ClientSize = new Size(320, 118);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormShowPUInfo", "Title", "设备信息");
        }

        public void ShowPUInfo(string puId, string puName)
        {
            // The "\r\n" puts the name on a second line inside the 40-pixel-high label.
            labelInfo.Text = MultiLanguage.ConvertString("FormShowPUInfo", "labelId", "设备ID:") + " " + puId + "\r\n"
                + MultiLanguage.ConvertString("FormShowPUInfo", "labelName", "设备名称:") + " " + puName;
        }

        public void GetConfParticipatorDefaultConf(GARNEMEX_Conf_BaseInfo conf, string szTargetID)
        {
            // String == compares ordinally, so a form built for "DEV1" ignores an answer for
            // "dev1".
            if (szTargetID != m_puId)
            {
                return;
            }
            labelDefaultConf.Text = MultiLanguage.ConvertString("FormShowPUInfo", "labelDefaultConf", "默认会议:") + " " + conf.szName;
        }

        /// <summary>
        /// The session is gone: nothing more will arrive, the dialog closes.
        /// </summary>
        public void onLogout()
        {
            this.Close();
        }
    }
}
