/*
 * Collects pending ringing reminders from conferences and lists them in one read-only text box.
 * Each reminder is a RingingInstance keyed by conference ID and message ID. AddRingingInstance and
 * DeleteRingingInstance maintain the list and refresh the text. The form closes and stops the main
 * form's ringing sound when the list empties, when OK replies to every reminder, or when the
 * session disconnects.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelraRix;
using static EvneTra.Conference;

namespace EvneTra
{
    public class FormRinging : Form
    {
        /// <summary>
        /// Holds one reminder: its conference, its message ID, and the source device ID and index
        /// used to find who sent it.
        /// </summary>
        public class RingingInstance
        {
            private Conf m_Conf;
            private Int64 m_MsgId;
            private string m_sourceId;
            private int m_iSourceIndex;
         
            public RingingInstance(Conf conf, Int64 iMsgID, string sourceId, int sourceIndex)
            {
                m_Conf = conf;
                m_MsgId = iMsgID;
                m_sourceId = sourceId;
                m_iSourceIndex = sourceIndex;
            }

            public Conf MyConf
            {
                get { return m_Conf; }
                set { m_Conf = value; }
            }

            public Int64 MsgId
            {
                get { return m_MsgId; }
                set { m_MsgId = value; }
            }

            public string SourceId
            {
                get { return m_sourceId; }
                set { m_sourceId = value; }
            }

            public int SourceIndex
            {
                get { return m_iSourceIndex; }
                set { m_iSourceIndex = value; }
            }
        }

   


        private MonitorGlobalParam m_globalParam;
        private List<RingingInstance> m_RingingInstanceList;

        private IContainer components;
        private Button buttonOK;
        private TextBox textBoxText;

        public FormRinging(MonitorGlobalParam globalParam)
        {
            InitializeComponent();
            m_globalParam = globalParam;
            m_RingingInstanceList = new List<RingingInstance>();
        }

        public void AddRingingInstance(Conf conf, Int64 iMsgID, string sourceId,int sourceIndex)
        {
            // A reminder with the same conference ID and message ID is never added twice, but the
            // text is refreshed either way.
            if (FindRingingInstance(conf.id, iMsgID) == null)
            {
                RingingInstance newMesaage = new RingingInstance(conf, iMsgID, sourceId, sourceIndex);
                m_RingingInstanceList.Add(newMesaage);
            }
            ShowBeRingingList();
        }

        public void DeleteRingingInstance(string confId, Int64 iMsgId)
        {
            // Removes only the first match. The form then closes whenever the list is empty, even
            // if nothing matched.
            for (int i = 0; i < m_RingingInstanceList.Count; i++)
            {
                RingingInstance Instance = m_RingingInstanceList[i];
                if (Instance.MyConf.id.Equals(confId) && Instance.MsgId == iMsgId)
                {
                    m_RingingInstanceList.RemoveAt(i);
                    break;
                }
            }
            ShowBeRingingList();
            if (m_RingingInstanceList.Count == 0)
            {
                CloseForm();
            }
        }

        private void ShowBeRingingList()
        {
            string sMessageList = string.Empty;
            for (int i = 0; i < m_RingingInstanceList.Count; i++)
            {
                string sender = string.Empty;
                RingingInstance Instance = m_RingingInstanceList[i];
                // The sender name falls back in steps: the directory Name of the matched
                // conference user, then that user's cuUserName, then the raw source ID when no
                // conference user matches.
                User um = getConfUser(Instance.MyConf, Instance.SourceId, Instance.SourceIndex, "");
                if (um == null)
                {
                    sender = Instance.SourceId;
                }
                else
                {
                    UserGroupInfo.UserInfo user = m_globalParam.userGroupInfo.findUserFromAllUserList(um.cuUserName);
                    if (user == null)
                    {
                        sender = um.cuUserName;
                    }
                    else
                    {
                        sender = user.Name;
                    }
                }
                // Each reminder becomes one paragraph that names the conference in parentheses and
                // the sender in angle brackets, followed by a blank line.
                sMessageList = sMessageList + "(" + Instance.MyConf.name + ")群组的<" + sender + ">发起了振铃提醒。\n\n";
            }
            this.textBoxText.Text = sMessageList;
        }

        private User getConfUser(Conf conf, string sendDevID, int sourceIndex ,string userAccount)
        {
            foreach (User pU in conf.userList)
            {
                // A PU_ source matches on ID alone. Other sources match on both ID and applyID
                // when the index is nonzero, and otherwise on cuUserName equal to userAccount.
                // ShowBeRingingList passes an empty string for userAccount. The first matching
                // user is returned, or null if none matches.
                if (sendDevID.StartsWith("PU_"))
                {
                    if (pU.id == sendDevID)
                    {
                        return pU;
                    }
                }
                else
                {
                    if (sourceIndex != 0)
                    {
                        if (pU.id == sendDevID && pU.applyID == sourceIndex)
                        {
                            return pU;
                        }
                    }
                    else
                    {
                        if (pU.cuUserName == userAccount)
                        {
                            return pU;
                        }
                    }
                }
            }
            return null;
        }
        public RingingInstance FindRingingInstance(string confId, Int64 iMsgId)
        {
                // A linear search on the same key that AddRingingInstance checks, with a
                // case-sensitive ID comparison.
                RingingInstance findInstance = null;
                foreach (RingingInstance instance in m_RingingInstanceList)
                {
                    if (instance.MyConf.id.Equals(confId) && instance.MsgId == iMsgId)
                    {
                        findInstance = instance;
                        break;
                    }
                }
            return findInstance;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
           // Sends a ringing reply through conferenceRight for every listed reminder before
           // closing.
           for (int i = 0; i < m_RingingInstanceList.Count; i++)
            {
                RingingInstance Instance = m_RingingInstanceList[i];
                m_globalParam.conferenceRight.ReplyRinging(Instance.MyConf.id, Instance.MsgId);
            }
            CloseForm();
        }

        public void onSessionDisconnect()
        {
            CloseForm();
        }

        private void CloseForm()
        {
            // The sound is stopped here, so every close path in this form silences the ringing.
            m_globalParam.MonitorMainForm.EndPlayRingingSound();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonOK = new Button();
            this.textBoxText = new TextBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(102, 178);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // textBoxText
            // 
            this.textBoxText.Location = new Point(1, 2);
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.ReadOnly = true;
            this.textBoxText.ScrollBars = ScrollBars.Both;
            this.textBoxText.Size = new Size(282, 156);
            this.textBoxText.TabIndex = 1;
            // 
            // FormRinging
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 215);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormRinging";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "会议振铃提醒";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
     }
}
