/*
 * Builds one settings row in code and fills it from the shared configuration. The constructor lays
 * out a label, a read-only path box and two buttons. It then loads the stored file for its sound
 * type and sets the label texts. Browse puts a chosen .wav path in the box and the default button
 * empties it. Nothing is written back here: the owner reads the current choice through
 * GetNotifySoundFile and stores it itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// One row of the notification-sound settings: the sound's name, the chosen .wav file (empty
    /// for the built-in sound) and a button to choose it.
    /// </summary>
    public class HintSoundControl : UserControl
    {
        /// <summary>
        /// Its config is read on every LoadNotifySoundSet call, so calling that again discards
        /// edits made in the box.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Picks both the config field that is shown and the label key, and its integer value also
        /// indexes the fallback names in ChangeLanguage.
        /// </summary>
        private NotifySoundSet.NotifySoundType m_type;
        private Label labelName;
        private TextBox textBoxFile;
        private Button buttonBrowse;
        private Button buttonClear;

        public HintSoundControl(MonitorGlobalParam globalParam, NotifySoundSet.NotifySoundType type)
        {
            m_globalParam = globalParam;
            m_type = type;
            labelName = new Label();
            labelName.Location = new Point(4, 8);
            labelName.Size = new Size(120, 20);
            textBoxFile = new TextBox();
            // The type is part of the name so each row's box is distinct, e.g.
            // "textBoxFileNewIMMessage".
            textBoxFile.Name = "textBoxFile" + type.ToString();
            textBoxFile.Location = new Point(128, 5);
            textBoxFile.Size = new Size(220, 21);
            // Read-only, so the path can only change through browse or the default button.
            textBoxFile.ReadOnly = true;
            buttonBrowse = new Button();
            buttonBrowse.Location = new Point(352, 4);
            buttonBrowse.Size = new Size(30, 23);
            buttonBrowse.Text = "...";
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            buttonClear = new Button();
            buttonClear.Location = new Point(386, 4);
            buttonClear.Size = new Size(60, 23);
            buttonClear.Click += new EventHandler(buttonClear_Click);
            this.Controls.AddRange(new Control[] { labelName, textBoxFile, buttonBrowse, buttonClear });
            this.Size = new Size(450, 32);
            LoadNotifySoundSet();
            ChangeLanguage();
        }

        /// <summary>
        /// Shows the file saved in the config for this sound.
        /// </summary>
        public void LoadNotifySoundSet()
        {
            Configuration config = m_globalParam.config;
            // A type with no case here leaves the box unchanged, which on the first load means
            // empty.
            switch (m_type)
            {
                case NotifySoundSet.NotifySoundType.ServerDisconnect:
                    textBoxFile.Text = config.ServerDisconnectSound;
                    break;
                case NotifySoundSet.NotifySoundType.NewIMMessage:
                    textBoxFile.Text = config.NewIMMessage;
                    break;
                case NotifySoundSet.NotifySoundType.ConfStartSpeakOK:
                    textBoxFile.Text = config.ConfStartSpeakOK;
                    break;
                case NotifySoundSet.NotifySoundType.ConfStartSpeakFailed:
                    textBoxFile.Text = config.ConfStartSpeakFailed;
                    break;
                case NotifySoundSet.NotifySoundType.ConfEndSpeak:
                    textBoxFile.Text = config.ConfEndSpeak;
                    break;
            }
        }

        /// <summary>
        /// Returns what the box shows now, which may not be saved yet; an empty string means the
        /// built-in sound.
        /// </summary>
        public string GetNotifySoundFile()
        {
            return textBoxFile.Text;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "wav|*.wav";
                // Cancelling the dialog keeps the previous path.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    textBoxFile.Text = dlg.FileName;
                }
            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // An empty path means the built-in sound.
            textBoxFile.Text = "";
        }

        public void ChangeLanguage()
        {
            // Indexed by (int)m_type, so the type's integer value must lie in 0 to 4, in the same
            // order as these five fallback names.
            string[] defaults = { "服务器断开", "新消息", "发言成功", "发言失败", "发言结束" };
            // Looks up the text under the type's enum name and falls back to the built-in name
            // when no translation exists.
            labelName.Text = MultiLanguage.ConvertString("NotifySoundSet", m_type.ToString(), defaults[(int)m_type]);
            buttonClear.Text = MultiLanguage.ConvertString("NotifySoundSet", "Default", "默认");
        }
    }
}
