/*
 * A chat send box for the conference page: typed text, faces, files, map positions, the speak
 * request and the ring messages all leave the client through this control. Text is cut by
 * splitFaceCodes into plain and face parts against the face list that LoadFaceFileList fills from
 * the face folder. Each send raises LocalMsgId and hands the message to showOwnMessage, so the own
 * item shown in receivedControl and the message given to globalParam.conference carry the same
 * local id. diaplayAConference must be called with the current conference before anything can be
 * sent; with null every send path returns at once.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The send box of the conference chat: text (with faces), files, the speak button and the
    /// ring alert. A sent message is shown at once as the user's own (with a local id); the
    /// server's answer then stamps its time and stores it (ConferenceDialogReceived.modChatPanelMsgTime).
    /// </summary>
    public class ConferenceDialogSend : UserControl
    {
        /// <summary>
        /// A face of the face picker: its picture and its code (file name).
        /// </summary>
        public class ChatFaceImageInfo
        {
            /// <summary>
            /// The loaded picture, shown by the face picker.
            /// </summary>
            public Image m_image;
            /// <summary>
            /// The file name with its extension; the face code is FACE_CODE_PREFIX plus this name
            /// without the extension.
            /// </summary>
            public string m_imageName;

            public ChatFaceImageInfo(Image image, string imageName)
            {
                m_image = image;
                m_imageName = imageName;
            }
        }

        /// <summary>
        /// Marks a face code inside the typed text; splitFaceCodes and imagePopup_Selected both
        /// build codes from it.
        /// </summary>
        private const string FACE_CODE_PREFIX = "/base/";
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// The conference messages go to; null disables the box and makes every send handler return
        /// early.
        /// </summary>
        private Conference.Conf m_currentConf;
        private ConferenceImagePopup m_imagePopup;
        private TextBox textBoxSend;
        private Panel panelTool;
        private Button buttonFace;
        private Button buttonFile;
        private Button buttonGps;
        private Button buttonSpeak;
        private FormGpsMap m_formGpsMap;
        private Button buttonSend;
        private Label labelSpeakPeople;

        /// <summary>
        /// Set from outside; while it is null, sent messages are not shown locally but are still
        /// sent.
        /// </summary>
        public ConferenceDialogReceived receivedControl;
        /// <summary>
        /// Filled by LoadFaceFileList; it is null until the first load and can be empty when the
        /// folder is missing or holds no loadable gif.
        /// </summary>
        public ArrayList m_chatFaceImageList;
        /// <summary>
        /// Raised before each send, so the first message gets 1; it pairs a shown own message with
        /// the server's later answer.
        /// </summary>
        public int LocalMsgId { get; set; }

        /// <summary>
        /// textBoxSend is added first so that, being laid out last among the docked controls, its
        /// Fill takes only the room the top panel and the bottom button leave.
        /// </summary>
        public ConferenceDialogSend()
        {
            panelTool = new Panel();
            panelTool.Dock = DockStyle.Top;
            panelTool.Height = 28;
            buttonFace = toolButton("buttonFace", 0);
            buttonFace.Click += new EventHandler(buttonFace_Click);
            buttonFile = toolButton("buttonFile", 1);
            buttonFile.Click += new EventHandler(buttonFile_Click);
            buttonGps = toolButton("buttonGps", 2);
            buttonGps.Click += new EventHandler(buttonGps_Click);
            buttonSpeak = toolButton("buttonSpeak", 3);
            buttonSpeak.Width = 90;
            buttonSpeak.Click += new EventHandler(buttonSpeak_Click);
            labelSpeakPeople = new Label();
            labelSpeakPeople.Location = new Point(310, 7);
            labelSpeakPeople.AutoSize = true;
            panelTool.Controls.Add(labelSpeakPeople);
            textBoxSend = new TextBox();
            textBoxSend.Name = "textBoxSend";
            textBoxSend.Multiline = true;
            textBoxSend.Dock = DockStyle.Fill;
            textBoxSend.KeyDown += new KeyEventHandler(textBoxSend_KeyDown);
            buttonSend = new Button();
            buttonSend.Name = "buttonSend";
            buttonSend.Dock = DockStyle.Bottom;
            buttonSend.Height = 28;
            buttonSend.Click += new EventHandler(buttonSend_Click);
            this.Controls.Add(textBoxSend);
            this.Controls.Add(buttonSend);
            this.Controls.Add(panelTool);
            ChangeLanguage();
        }

        /// <summary>
        /// Tool buttons sit in a row 70 pixels apart: index 3 gives x = 2 + 3 × 70 = 212, and the
        /// 90-wide speak button then ends at 302, just left of the speaker label at 310.
        /// </summary>
        private Button toolButton(string name, int index)
        {
            Button button = new Button();
            button.Name = name;
            button.Location = new Point(2 + index * 70, 2);
            button.Size = new Size(66, 24);
            button.FlatStyle = FlatStyle.Flat;
            panelTool.Controls.Add(button);
            return button;
        }

        private MonitorGlobalParam globalParam
        {
            // Looked up on first use and kept; the instance is cast to MonitorGlobalParam.
            get { return m_globalParam ?? (m_globalParam = (MonitorGlobalParam)GlobalParam.GetInstance()); }
        }

        /// <summary>
        /// Each call falls back to the given default text when no translation is found; the
        /// constructor calls it once, and it can be called again after a language change.
        /// </summary>
        public void ChangeLanguage()
        {
            buttonFace.Text = MultiLanguage.ConvertString("ConferenceDialogSend", "buttonFace", "表情");
            buttonFile.Text = MultiLanguage.ConvertString("ConferenceDialogSend", "buttonFile", "文件");
            buttonGps.Text = MultiLanguage.ConvertString("ConferenceDialogSend", "buttonGps", "位置");
            buttonSpeak.Text = MultiLanguage.ConvertString("ConferenceDialogSend", "buttonSpeak", "申请发言");
            buttonSend.Text = MultiLanguage.ConvertString("ConferenceDialogSend", "buttonSend", "发送");
        }

        /// <summary>
        /// With a null conference the &amp;&amp; stops before conf.status is read, so all controls
        /// are simply disabled; the speak button also needs the conference to be started.
        /// </summary>
        public void diaplayAConference(Conference.Conf conf)
        {
            m_currentConf = conf;
            bool bEnable = conf != null;
            textBoxSend.Enabled = bEnable;
            buttonSend.Enabled = bEnable;
            buttonFace.Enabled = bEnable;
            buttonFile.Enabled = bEnable;
            buttonGps.Enabled = bEnable;
            buttonSpeak.Enabled = bEnable && conf.status == Conference.Conf.Status.Started;
        }

        public void SetSpeakPeopleName(string speakPeopleName)
        {
            // An empty or null name clears the label instead of showing the "speaking" suffix
            // alone.
            labelSpeakPeople.Text = string.IsNullOrEmpty(speakPeopleName) ? "" : speakPeopleName + " " + MultiLanguage.ConvertString("ConferenceDialogSend", "Speaking", "正在发言");
        }

        public void SpeakBtnIsEnabled(bool bEnabled)
        {
            buttonSpeak.Enabled = bEnabled;
        }

        /// <summary>
        /// Only status changes of a member of the shown conference matter; they rerun
        /// diaplayAConference so the speak button follows the conference's status.
        /// </summary>
        public void onUserStatusChange(Conference.User user, int submethod)
        {
            if (m_currentConf != null && user != null && user.parent == m_currentConf)
            {
                diaplayAConference(m_currentConf);
            }
        }

        public void onConfDeleted()
        {
            diaplayAConference(null);
        }

        /// <summary>
        /// Unlike onConfDeleted, a lost session also throws away the unsent text.
        /// </summary>
        public void onSessionDisconnect()
        {
            textBoxSend.Text = "";
            diaplayAConference(null);
        }

        public void LeftPanelSelectedConfPage()
        {
            textBoxSend.Focus();
        }

        #region 发送
        private void textBoxSend_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Enter sends; plain Enter still adds a line in the multiline box.
            if (e.KeyCode == Keys.Enter && e.Control)
            {
                buttonSend_Click(sender, e);
                // Keeps the Enter from also reaching the box as a new line after the send.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Sends the text; face codes (/base/xxx) go as their own face parts.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            string text = textBoxSend.Text;
            // Blank or whitespace-only text sends nothing and leaves the box as it is.
            if (m_currentConf == null || text.Trim().Length == 0)
            {
                return;
            }
            IMMsgData imMsgData = new IMMsgData();
            imMsgData.MsgList = new System.Collections.Generic.List<SingleIMMsgData>();
            // Each part becomes its own message item; a part is a face when it begins with the
            // prefix, which splitFaceCodes only yields for known face codes, since plain parts
            // start before or after them.
            foreach (string part in splitFaceCodes(text))
            {
                SingleIMMsgData single = new SingleIMMsgData();
                single.imMsgType = part.StartsWith(FACE_CODE_PREFIX) ? GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE : GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT;
                single.TextMsg = part;
                imMsgData.MsgList.Add(single);
            }
            // The id is raised before showOwnMessage so the shown item and the sent message share
            // it.
            LocalMsgId++;
            showOwnMessage(imMsgData);
            // The own message is already shown; the box is cleared only when the send call reports
            // success, so a failed send leaves the text for another try.
            if (globalParam.conference.SendIMMessageList(m_currentConf.id, imMsgData, LocalMsgId))
            {
                textBoxSend.Text = "";
            }
        }

        private void showOwnMessage(IMMsgData imMsgData)
        {
            if (receivedControl == null)
            {
                return;
            }
            // Marked as the user's own message; the sender fields stay unset when there is no
            // current user.
            ConferenceDialogReceived.ReceivedData receivedData = new ConferenceDialogReceived.ReceivedData(ConferenceDialogReceivedItem.MessageBelong.MINE);
            receivedData.LocalMsgId = LocalMsgId;
            if (globalParam.currentUser != null)
            {
                receivedData.m_SendUserID = globalParam.currentUser.id;
                receivedData.SendMsgUserName = globalParam.currentUser.Name;
            }
            foreach (SingleIMMsgData single in imMsgData.MsgList)
            {
                receivedData.listData.Add(new ConferenceDialogReceived.ReceivedDataItem(single.imMsgType, single));
            }
            receivedControl.displayReceivedData(receivedData);
        }

        private void buttonFile_Click(object sender, EventArgs e)
        {
            if (m_currentConf == null)
            {
                return;
            }
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                SingleIMMsgData single = new SingleIMMsgData();
                // a picture (the types of the face picker's picture filter) is sent as a picture, anything else as a file
                single.imMsgType = Array.IndexOf(new string[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, Path.GetExtension(dlg.FileName).ToLower()) >= 0
                    ? GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE : GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY;
                single.stFile.FilePath = dlg.FileName;
                // The file length is cast to a 32-bit unsigned size.
                single.stFile.iFileSize = (uint)new FileInfo(dlg.FileName).Length;
                IMMsgData imMsgData = new IMMsgData();
                imMsgData.MsgList = new System.Collections.Generic.List<SingleIMMsgData>();
                imMsgData.MsgList.Add(single);
                LocalMsgId++;
                // The item shows the file and uploads it; the message is sent when the upload ends.
                showOwnMessage(imMsgData);
            }
        }
        #endregion

        /// <summary>
        /// The map window that picks a position to send.
        /// </summary>
        public FormGpsMap FormGpsMap
        {
            // The map window is made on first use and given sendGps as the callback for a picked
            // position.
            get { return m_formGpsMap ?? (m_formGpsMap = new FormGpsMap(globalParam, sendGps)); }
        }

        private void buttonGps_Click(object sender, EventArgs e)
        {
            FormGpsMap.Show();
            FormGpsMap.Activate();
        }

        /// <summary>
        /// Called by the map window with the chosen position; a position picked while no conference
        /// is shown is dropped.
        /// </summary>
        private void sendGps(GARNEMEX_PUCFG_GPSData gpsData)
        {
            if (m_currentConf == null)
            {
                return;
            }
            SingleIMMsgData single = new SingleIMMsgData();
            single.imMsgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS;
            // The item's text is built from the GPS data so the local item can show it; the raw
            // data goes to the send call as well.
            single.TextMsg = SingleIMMsgData.GpsText(gpsData);
            IMMsgData imMsgData = new IMMsgData();
            imMsgData.MsgList = new System.Collections.Generic.List<SingleIMMsgData>();
            imMsgData.MsgList.Add(single);
            LocalMsgId++;
            showOwnMessage(imMsgData);
            // Unlike text, a position goes through sendIMMessage with its GPS data and the local
            // item, under the same local id as the shown message.
            globalParam.conference.sendIMMessage(m_currentConf.id, GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS, gpsData, single, LocalMsgId);
        }

        #region 表情
        /// <summary>
        /// The faces of the face folder, loaded once.
        /// </summary>
        public ArrayList LoadFaceFileList()
        {
            // Each call starts a new list, so a reload drops faces loaded before.
            m_chatFaceImageList = new ArrayList();
            string faceDir = globalParam.localData.ChatFaceLocation;
            if (Directory.Exists(faceDir))
            {
                // Only gif files are taken.
                foreach (string file in Directory.GetFiles(faceDir, "*.gif"))
                {
                    try
                    {
                        // Backslashes are turned into the platform's directory separator before
                        // loading; a file that fails to load is skipped, so the list can be
                        // shorter than the folder.
                        m_chatFaceImageList.Add(new ChatFaceImageInfo(Image.FromFile(file.Replace('\\', Path.DirectorySeparatorChar)), Path.GetFileName(file)));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return m_chatFaceImageList;
        }

        private void buttonFace_Click(object sender, EventArgs e)
        {
            // The picker is built once and kept; later clicks only show it again.
            if (m_imagePopup == null)
            {
                // The face list is loaded here when it was never loaded or came back empty.
                if (m_chatFaceImageList == null || m_chatFaceImageList.Count == 0)
                {
                    LoadFaceFileList();
                }
                m_imagePopup = new ConferenceImagePopup()
                {
                    ImagePath = globalParam.localData.ChatFaceLocation,
                    CustomImagePath = globalParam.localData.ChatCustomFaceLocation,
                    CanManage = true,
                    ShowDemo = true
                };
                // When Init fails the picker is dropped, so the next click builds it anew.
                if (!m_imagePopup.Init(24, 24, 8, 8, 12, 8, m_chatFaceImageList))
                {
                    m_imagePopup = null;
                    return;
                }
                m_imagePopup.Selected += new SelectFaceHnadler(imagePopup_Selected);
            }
            // the picker opens at the face button (screen coordinates), above it when there is no room below
            Point below = buttonFace.PointToScreen(new Point(0, buttonFace.Height));
            m_imagePopup.Show(below.X, below.Y, buttonFace);
        }

        /// <summary>
        /// The text cut into plain text and face codes (the prefix and the name of a face of the
        /// face folder).
        /// </summary>
        private System.Collections.Generic.List<string> splitFaceCodes(string text)
        {
            System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
            // Loaded only when it was never loaded; an empty list means no face code is recognised
            // and the whole text stays one plain part.
            if (m_chatFaceImageList == null)
            {
                LoadFaceFileList();
            }
            int start = 0;
            // Example with faces smile.gif and smile2.gif and text "hi/base/smile2!": at index 2
            // both codes match, the longer "/base/smile2" wins, and the parts are "hi",
            // "/base/smile2" and "!".
            int index = text.IndexOf(FACE_CODE_PREFIX);
            while (index >= 0)
            {
                string code = null;
                foreach (ChatFaceImageInfo face in m_chatFaceImageList)
                {
                    string faceCode = FACE_CODE_PREFIX + Path.GetFileNameWithoutExtension(face.m_imageName);
                    // Compares in place without making substrings; when several codes match, the
                    // longest one is kept.
                    if (string.CompareOrdinal(text, index, faceCode, 0, faceCode.Length) == 0 && (code == null || faceCode.Length > code.Length))
                    {
                        code = faceCode;
                    }
                }
                if (code != null)
                {
                    if (index > start)
                    {
                        parts.Add(text.Substring(start, index - start));
                    }
                    parts.Add(code);
                    start = index + code.Length;
                }
                // After a match the search goes on from the end of the code; after an unknown
                // "/base/xyz" it goes on one character later, leaving that text inside the next
                // plain part.
                index = text.IndexOf(FACE_CODE_PREFIX, code != null ? start : index + 1);
            }
            // Text after the last code, or all of it when there was none, becomes the final plain
            // part.
            if (start < text.Length)
            {
                parts.Add(text.Substring(start));
            }
            return parts;
        }

        private void imagePopup_Selected(object sender, SelectFaceArgs e)
        {
            // The code is appended at the end of the text, not at the cursor.
            textBoxSend.AppendText(FACE_CODE_PREFIX + Path.GetFileNameWithoutExtension(e.Img.ImageName));
            textBoxSend.Focus();
        }
        #endregion

        #region 发言及振铃
        /// <summary>
        /// Applies to speak, or ends speaking when the user already may speak.
        /// </summary>
        private void buttonSpeak_Click(object sender, EventArgs e)
        {
            // Needs a shown conference and a live session; otherwise the click does nothing.
            if (m_currentConf == null || globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The logged-in user's member entry carries the ids the SDK needs; no entry means no
            // request.
            Conference.User me = globalParam.conference.getLoginUser(m_currentConf);
            if (me == null)
            {
                return;
            }
            GARNEMEX_Conf_Participator_Info info = new GARNEMEX_Conf_Participator_Info();
            info.iApplierID = me.applyID;
            info.iPID = me.PID;
            info.szID = me.id;
            info.szUserName = me.cuUserName;
            // The member info is copied into unmanaged memory for the SDK call.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(info, ptr, false);
            // The last argument is 0 when the user already may speak and 1 otherwise, so the same
            // button both applies to speak and ends speaking.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorApplySpeak(globalParam.garnemexSdkHandle, globalParam.garnemexSession.DefaultSession.session,
                System.Text.Encoding.UTF8.GetBytes(m_currentConf.id), ptr, me.AllowSpeak ? 0 : 1)))
            {
                // The buffer is freed here only when the call does not succeed.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Starts (a notify message) or ends (a control message) the ring alert of the conference.
        /// </summary>
        public void SendRingingCmd(bool bIsInitiate)
        {
            if (m_currentConf == null)
            {
                return;
            }
            // An empty local item travels with the ring message; nothing is shown in the chat for
            // it.
            SingleIMMsgData localMsg = new SingleIMMsgData();
            LocalMsgId++;
            if (bIsInitiate)
            {
                GARNEMEX_IM_Notify notify = new GARNEMEX_IM_Notify();
                // The same notify content onRinging in ConferenceLeft checks for when a ring
                // arrives.
                notify.iContent = unchecked((int)0x80000000);
                globalParam.conference.sendIMMessage(m_currentConf.id, GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY, notify, localMsg, LocalMsgId);
            }
            else
            {
                GARNEMEX_IM_IMCtrl ctrl = new GARNEMEX_IM_IMCtrl();
                // Control operation 2, which onRinging treats as the end of a ring.
                ctrl.iOperate = 2;
                globalParam.conference.sendIMMessage(m_currentConf.id, GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL, ctrl, localMsg, LocalMsgId);
            }
        }

        /// <summary>
        /// Answers a ring alert of the conference.
        /// </summary>
        public void ReplyRinging(string confId, long iMsgId)
        {
            // Uses the given conference id rather than the shown one, so a ring can be answered
            // while another conference is open.
            SingleIMMsgData localMsg = new SingleIMMsgData();
            GARNEMEX_IM_IMCtrl ctrl = new GARNEMEX_IM_IMCtrl();
            // Operation 1; onRinging on the ringer's side reacts only to notify messages and
            // operation 2.
            ctrl.iOperate = 1;
            LocalMsgId++;
            globalParam.conference.sendIMMessage(confId, GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL, ctrl, localMsg, LocalMsgId);
        }
        #endregion
    }
}
