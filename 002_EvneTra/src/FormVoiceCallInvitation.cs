/*
 * A modal prompt for an incoming voice call. It names the caller, returns OK to answer or Cancel
 * to refuse, and stops the ringing through the main form however it closes. CloseForm and
 * onSessionDisconnect let outside code dismiss it as a refusal.
 */
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// A user asks for a voice call: answer (OK) or refuse (Cancel). The phone ring that the
    /// caller started stops when the form closes.
    /// </summary>
    public class FormVoiceCallInvitation : Form
    {
        private MonitorGlobalParam m_globalParam;

        public FormVoiceCallInvitation(MonitorGlobalParam globalParam, GARNEMEX_Command command, GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            m_globalParam = globalParam;
            Label labelInvite = new Label() { Location = new Point(12, 12), Size = new Size(276, 40) };
            // The applicant user id is used when it is set; an empty or null one falls back to the
            // command's source id.
            labelInvite.Text = m_globalParam.userGroupInfo.getUserNameAndAccountText(string.IsNullOrEmpty(stOpenDialog.szApplyerUserID) ? command.szSourceID : stOpenDialog.szApplyerUserID) + " "
                + MultiLanguage.ConvertString("FormVoiceCallInvitation", "labelInvite", "邀请您语音通话");
            Button buttonAnswer = new Button() { Location = new Point(132, 60), DialogResult = DialogResult.OK, Text = MultiLanguage.ConvertString("FormVoiceCallInvitation", "buttonAnswer", "接听") };
            Button buttonRefuse = new Button() { Location = new Point(213, 60), DialogResult = DialogResult.Cancel, Text = MultiLanguage.ConvertString("FormVoiceCallInvitation", "buttonRefuse", "拒绝") };
            this.Controls.AddRange(new Control[] { labelInvite, buttonAnswer, buttonRefuse });
            this.AcceptButton = buttonAnswer;
            this.CancelButton = buttonRefuse;
            this.ClientSize = new Size(300, 94);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Kept above other windows so the call is seen while another window has focus.
            this.TopMost = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormVoiceCallInvitation", "Title", "语音呼叫");
            // Runs on every close path: answer, refuse, Esc, the title-bar close or CloseForm.
            this.FormClosed += delegate { m_globalParam.MonitorMainForm.EndPlayRingingSound(); };
        }

        /// <summary>
        /// The caller hung up before the call was answered: refused.
        /// </summary>
        public void CloseForm()
        {
            // Setting DialogResult on a form shown with ShowDialog closes it with that result,
            // which the caller sees as a refusal.
            this.DialogResult = DialogResult.Cancel;
        }

        public void onSessionDisconnect()
        {
            // A lost session is handled exactly like the caller hanging up.
            CloseForm();
        }
    }
}
