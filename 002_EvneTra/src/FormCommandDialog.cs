/*
 * Prompts about a channel push from a device and closes on its own when time runs out. The
 * constructor builds the controls and a one-second timer, then hands the command to Reset, which
 * fills the message and starts the countdown; a later push can call Reset again to restart it.
 * Each tick lowers the seconds left and closes the form at zero, and Open first passes the stored
 * push to the video preview. However the form closes, its FormClosed handler stops the timer and
 * removes the form from IfAdapter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvneTra;

namespace SelraRix
{
    /// <summary>
    /// A device asks to push one of its channels to this client: the operator opens it in the
    /// video preview, or ignores it. The prompt closes itself after the command's timeout.
    /// </summary>
    public class FormCommandDialog : Form
    {
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// The push last given to Reset; Open hands this one to the preview, and STOpenDialog
        /// exposes it.
        /// </summary>
        private GARNEMEX_PUCFG_OpenDialog m_stOpenDialog;
        private int m_iSecondsLeft;
        private Label labelMessage;
        private Label labelCountDown;
        private Button buttonOpen;
        private Button buttonIgnore;
        private Timer timerCountDown;

        public FormCommandDialog(MonitorGlobalParam globalParam, GARNEMEX_Command command, GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            m_globalParam = globalParam;
            labelMessage = new Label();
            labelMessage.Location = new Point(12, 12);
            labelMessage.Size = new Size(300, 40);
            labelCountDown = new Label();
            labelCountDown.Location = new Point(12, 56);
            labelCountDown.Size = new Size(300, 20);
            buttonOpen = new Button();
            buttonOpen.Name = "buttonOpen";
            buttonOpen.Location = new Point(136, 84);
            buttonOpen.Click += new EventHandler(buttonOpen_Click);
            buttonIgnore = new Button();
            buttonIgnore.Name = "buttonIgnore";
            buttonIgnore.Location = new Point(222, 84);
            buttonIgnore.Click += delegate { this.Close(); };
            this.Controls.AddRange(new Control[] { labelMessage, labelCountDown, buttonOpen, buttonIgnore });
            this.ClientSize = new Size(316, 118);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = MultiLanguage.ConvertString("FormCommandDialog", "Title", "视频推送");
            buttonOpen.Text = MultiLanguage.ConvertString("FormCommandDialog", "buttonOpen", "打开");
            buttonIgnore.Text = MultiLanguage.ConvertString("FormCommandDialog", "buttonIgnore", "忽略");
            timerCountDown = new Timer();
            timerCountDown.Interval = 1000;
            timerCountDown.Tick += new EventHandler(timerCountDown_Tick);
            // Runs on every close, whether by timeout, Open, Ignore or the close box, so the timer
            // is stopped and IfAdapter drops this prompt in each case.
            this.FormClosed += delegate
            {
                timerCountDown.Stop();
                m_globalParam.IfAdapter.RemoveFormCommandDialog(this);
            };
            Reset(command, stOpenDialog);
        }

        public GARNEMEX_PUCFG_OpenDialog STOpenDialog
        {
            get { return m_stOpenDialog; }
        }

        /// <summary>
        /// Shows a new push of the same channel and starts its countdown again.
        /// </summary>
        public void Reset(GARNEMEX_Command command, GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            m_stOpenDialog = stOpenDialog;
            string name = stOpenDialog.szID;
            // The device's name is looked up in the default session; if the device is not found,
            // the message shows its raw ID instead.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, stOpenDialog.szID);
            if (pu != null)
            {
                name = pu.Name;
            }
            labelMessage.Text = string.Format(MultiLanguage.ConvertString("FormCommandDialog", "Request", "{0} 通道{1} 请求推送视频"), name, stOpenDialog.iChannelIndex);
            // A timeout of zero or less falls back to 30 seconds, so the count always starts at 1
            // or more.
            m_iSecondsLeft = command.iTimeOut > 0 ? command.iTimeOut : 30;
            labelCountDown.Text = m_iSecondsLeft.ToString();
            // Starting a timer that is already running leaves it running; only the seconds left
            // are reset.
            timerCountDown.Start();
        }

        private void timerCountDown_Tick(object sender, EventArgs e)
        {
            m_iSecondsLeft--;
            labelCountDown.Text = m_iSecondsLeft.ToString();
            // With 30 seconds, the label counts 29 down to 0 and the form closes on the thirtieth
            // tick.
            if (m_iSecondsLeft <= 0)
            {
                this.Close();
            }
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            m_globalParam.videoReview.onPuOpenDialog(m_stOpenDialog);
            this.Close();
        }
    }
}
