using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// The voice-call bar of a private chat: the call's state while it is set up or held.
    /// </summary>
    public class TalkingNodeDialog : UserControl
    {
        private P2PTalkNode m_talkNode;
        private Label labelStatus;

        public TalkingNodeDialog(P2PTalkNode talkNode)
        {
            m_talkNode = talkNode;
            labelStatus = new Label() { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            this.Controls.Add(labelStatus);
            this.Height = 28;
        }

        public void ShowStatus(P2PTalkNode.EVoiceCallStatus status)
        {
            string[] texts = { "", "正在呼叫...", "来电...", "通话中" };
            labelStatus.Text = (m_talkNode.TalkUser != null ? m_talkNode.TalkUser.Name + "  " : "") + SelraRix.MultiLanguage.ConvertString("TalkingNodeDialog", status.ToString(), texts[(int)status]);
        }
    }
}
