/*
 * A chat bubble for one voice clip: it shows the clip length, a clickable icon that downloads,
 * plays or stops the clip, and an optional PTT label. Uploads and downloads go through a
 * ConferenceFileUpDownLoad that receives this control and reports back through
 * OnTransferSuccessful or onTransferFaild. Four fields drive the click handler: the direction
 * (m_audioType), the transfer stage (m_fileStatus), the last failure (mTransResult) and the
 * playback state (m_audioPlayState). Playback goes through APIPlayer, and player events come back
 * through playStausChange, which switches the icon and the playback state on the UI thread. Before
 * it plays, the control registers itself with conferenceRight.setConfDialogAudio.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using SelraRix;
using static SelraRix.Event;

namespace EvneTra
{
    public partial class ConferenceDialogAudio : UserControl
    {
        //录音文件发送与接收类型
        public enum Audio_Type
        {
            Receive = 0,
            Send = 1,
        }

        //音频文件状态 apiPlayer calling apiRecoder sending：发送中 receiving：接收中 
        public enum File_Status
        {
            Unknow = 0,
            Initalize = 1,
            Handling = 2,//sending || receiving
            Finish = 3,  //sendok || receiveok
        }
        enum Trans_Result
        {
            EeverThingOk = 0,
            SendError = 1,
            ReceiveError = 2,
        }
        //播放状态 播放||停止
        public enum PlayState
        {
            mStop = 1,
            mPlaying = 3,
        }

        /// <summary>
        /// Receive matches the DOWNLOAD direction the constructor gives the transfer helper; the
        /// setter keeps the two in step, so a clip to be sent must have AudioType set to Send
        /// before UpLoadAudio.
        /// </summary>
        private Audio_Type m_audioType = Audio_Type.Receive;//声音类型，发送||接收
        public Audio_Type AudioType
        {
            get { return m_audioType; }
            set
            {
                m_audioType = value;
                m_fileUpDownload.ELoadType = m_audioType == Audio_Type.Receive ? ConferenceFileUpDownLoad.LoadType.DOWNLOAD : ConferenceFileUpDownLoad.LoadType.UPLOAD;
            }
        }

        File_Status m_fileStatus = File_Status.Initalize;//上传文件的状态

        SingleIMMsgData m_imMsgData = null;
        /// <summary>
        /// Creates an empty message object on first read, so callers can fill its fields without
        /// assigning one first.
        /// </summary>
        public SingleIMMsgData IMMsgData
        {
            get 
            {
                if (null == m_imMsgData)
                {
                    m_imMsgData = new SingleIMMsgData();
                }

                return m_imMsgData; }
            set { m_imMsgData = value; }
        }

        public ConferenceFileUpDownLoad.ConferenceFile FileData;    //短信文件信息
        ConferenceFileUpDownLoad m_fileUpDownload = null;           //上下载管理

        /// <summary>
        /// Empty until it is taken from the transfer helper after a finished transfer or from the
        /// message data when an upload starts.
        /// </summary>
        string m_fileLocalPath = string.Empty;//文件的本地路径

        /// <summary>
        /// Target of group-chat transfers; P2P transfers use UserAccount instead.
        /// </summary>
        public Conference.Conf m_Conf;//激活状态的时候 代表会议音频
        PlayState m_audioPlayState = PlayState.mStop;

        int m_localMsgId = 0;
        public int LocalMsgId
        {
            get { return m_localMsgId; }
            set { m_localMsgId = value; }
        }

        private string m_UserAccount;
        public string UserAccount
        {
            get { return m_UserAccount; }
            set { m_UserAccount = value; }
        }

        private ConferenceFileUpDownLoad.ChatType m_eChatType;
        public ConferenceFileUpDownLoad.ChatType EChatType
        {
            get { return m_eChatType; }
            set { m_eChatType = value; }
        }

        private MonitorGlobalParam m_globalParam = null;

        /// <summary>
        /// Last transfer failure; the click handler uses it to choose between a normal action, a
        /// download retry and an upload retry.
        /// </summary>
        private Trans_Result mTransResult = Trans_Result.EeverThingOk;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PPTTextIsVisible">是否显示PPT按钮</param>
        public ConferenceDialogAudio(bool PPTTextIsVisible, ConferenceFileUpDownLoad.ChatType chatType = ConferenceFileUpDownLoad.ChatType.GROUP)
        {
            InitializeComponent();
            pictureBoxRecord.Image = Properties.Resources.record;
            // The helper starts as an audio download for the given chat type.
            m_fileUpDownload = new ConferenceFileUpDownLoad(ConferenceFileUpDownLoad.LoadType.DOWNLOAD, ConferenceFileUpDownLoad.FileType.AUDIO, chatType);
            m_fileStatus = File_Status.Initalize;
            m_fileLocalPath = string.Empty;
            m_audioPlayState = PlayState.mStop;
            m_localMsgId = 0;

            m_eChatType =  chatType;

            labelPPTText.Visible = PPTTextIsVisible;

        }
        /// <summary>
        /// 设置全局参数
        /// </summary>
        public void SetGlobalParam(GlobalParam globalParam)
        {
            // The as cast leaves the field null when the argument is not a MonitorGlobalParam;
            // play and onTransferFaild then skip their message boxes.
            m_globalParam = globalParam as MonitorGlobalParam;
        }
        /// <summary>
        /// 根据毫秒数设置录音时间显示
        /// </summary>
        /// <param name="time"></param>
        public void setRecordTimeLen(uint time)
        {
            // Integer division drops the fraction and anything under a second shows as 1. Example:
            // 2500 ms gives 2" and 400 ms gives 0, which is raised to 1".
            int SecondTime = (int)(time / 1000);

            if (SecondTime < 1)
            {
                SecondTime = 1;
            }

            labelRecordTimeLen.Text = SecondTime.ToString() + "\"";
        }
        /// <summary>
        /// 播放音频
        /// </summary>
        /// <param name="filePath"></param>
        public void play(string filePath)
        {
            // The path is sent as UTF-8 with a trailing NUL for the native call, and any non-zero
            // result counts as a failure.
            int onPlayError = APIPlayer.open_aac(Encoding.UTF8.GetBytes(filePath + "\0"), IntPtr.Zero);

            if (0 != onPlayError)
            {
                //弹窗提示文件无法播放
                if (null != m_globalParam)
                {
                    if (null != m_globalParam.cuToInterface)
                    {
                        string strPlayaudioFailed = MultiLanguage.ConvertString("ConferenceDialogAudio", "play_audio_failed", "播放音频失败");
                        m_globalParam.cuToInterface.showMessageBox(new EventRecord(strPlayaudioFailed), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    }
                }
            }
        }
        /// <summary>
        /// 停止音频播放
        /// </summary>
        public void stop()
        {
            // Closes only the player; the icon and the playback state change when the close event
            // reaches playStausChange, or when OnStop is called.
            APIPlayer.close_aac();

        }

        /// <summary>
        /// 播放状态改变通知其他界面
        /// </summary>
        /// <param name="e"></param>
        public void playStausChange(APIPlayer.AACEvent e)
        {
            // BeginInvoke needs a window handle, so events that arrive before the handle exists
            // are dropped. The control and the event are passed as arguments to the delegate.
            if (IsHandleCreated)
            {
                BeginInvoke(new Action<ConferenceDialogAudio, APIPlayer.AACEvent>((sender, state) =>
                {
                    //播放
                    if (state == APIPlayer.AACEvent.PLAY_EVENT_PLAY)
                    {
                        sender.pictureBoxRecord.Image = Properties.Resources.playRecord;
                        sender.m_audioPlayState = PlayState.mPlaying;
                    }
                    if (state == APIPlayer.AACEvent.PLAY_EVENT_CLOSE || state == APIPlayer.AACEvent.PLAY_EVENT_EOF)
                    {
                        sender.pictureBoxRecord.Image = Properties.Resources.record;
                        sender.m_audioPlayState = PlayState.mStop;
                    }

                    // At end of file the player is also closed here, while a close event only
                    // updates the icon and state.
                    if (state == APIPlayer.AACEvent.PLAY_EVENT_EOF)
                    {
                        APIPlayer.close_aac();
                    }
                }), this, e);
            }

        }

        /// <summary>
        /// Resets the icon and playback state without calling the player.
        /// </summary>
        public void OnStop()
        {
            pictureBoxRecord.Image = Properties.Resources.record;
            m_audioPlayState = PlayState.mStop;
        }

        /// <summary>
        /// 点击播放按钮并播放/停止正在播放的音频
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxRecord_Click(object sender, EventArgs e)
        {
            // A received clip starts its download on the first click in Initalize, by conference
            // for group chats and by account for P2P. After Finish, each click toggles between
            // play and stop. A sent clip only toggles once its upload has finished. After a
            // download failure the next click clears ReceiveError and starts the download again.
            if (mTransResult == Trans_Result.ReceiveError)
            {
                mTransResult = Trans_Result.EeverThingOk;
            }
            if (mTransResult == Trans_Result.EeverThingOk)
            {
                if (this.m_audioType == Audio_Type.Receive)
                {
                    if (File_Status.Initalize == m_fileStatus)
                    {
                        if (ConferenceFileUpDownLoad.ChatType.GROUP == this.EChatType)
                        {
                            m_fileUpDownload.DownloadAudio(m_Conf, this, m_imMsgData.stFile);
                        }
                        else if (ConferenceFileUpDownLoad.ChatType.P2P == this.EChatType)
                        {
                            m_fileUpDownload.DownloadAudio(this.UserAccount, this, m_imMsgData.stFile);
                        }
                    }

                    else if (File_Status.Finish == m_fileStatus)
                    {
                        // Takes the path from the helper the first time it is needed; an empty
                        // result makes the click do nothing.
                        if ((null ==m_fileLocalPath) || (m_fileLocalPath == string.Empty))
                        {
                            m_fileLocalPath = m_fileUpDownload.GetLocalFilePath();
                            if (string.Empty == m_fileLocalPath)
                            {
                                return;
                            }
                        }
                        
                        // While playing, a click stops; while stopped, it registers this bubble
                        // and plays.
                        if (PlayState.mPlaying == m_audioPlayState)
                        {
                            stop();
                            return;
                        }
                        else if(PlayState.mStop == m_audioPlayState)
                        {
                            m_globalParam.conferenceRight.setConfDialogAudio(this);
                            play(m_fileLocalPath);
                            return;
                        }
                    }
                }
                else if (Audio_Type.Send == m_audioType)
                {
                    if (File_Status.Finish == m_fileStatus)
                    {
                        if ((null == m_fileLocalPath)||(m_fileLocalPath == string.Empty))
                        {
                            m_fileLocalPath = m_fileUpDownload.GetLocalFilePath();
                            if (string.Empty == m_fileLocalPath)
                            {
                                return;
                            }
                        }
                        
                        if (PlayState.mPlaying == m_audioPlayState)
                        {
                            stop();

                            return;
                        }
                        else if(PlayState.mStop == m_audioPlayState)
                        {
                            m_globalParam.conferenceRight.setConfDialogAudio(this);
                            play(m_fileLocalPath);

                            return;
                        }
                    }
                }
            }
            else if (mTransResult == Trans_Result.SendError)
            {
                // An upload is retried only while the status is Initalize, which onTransferFaild
                // sets; the failure flag is cleared once the new upload has started.
                if (m_fileStatus == File_Status.Initalize)
                {
                    UpLoadAudio();
                    mTransResult = Trans_Result.EeverThingOk;
                }
            }

        }

        /// <summary>
        /// 发送或者接收成功操作
        /// </summary>
        public void OnTransferSuccessful()
        {
            // A received clip is marked Finish and played at once; a sent clip is only marked
            // Finish, so it can then be played by clicking.
            if (m_audioType == Audio_Type.Receive)
            {
                m_fileStatus = File_Status.Finish;
                if ((null == m_fileLocalPath)||(m_fileLocalPath == string.Empty))
                {
                    m_fileLocalPath = m_fileUpDownload.GetLocalFilePath();
                    if (string.Empty == m_fileLocalPath)
                    {
                        return;
                    }
                }

                m_globalParam.conferenceRight.setConfDialogAudio(this);
                play(m_fileLocalPath);
            }
            else
            {
                m_fileStatus = File_Status.Finish;
            }
        }

        /// <summary>
        /// 发送或者接收失败操作
        /// </summary>
        public void onTransferFaild(ConferenceFileUpDownLoad.LoadType m_ELoadType,string errorDes)
        {
            // Download failures show a message that includes errorDes; upload failures only set
            // SendError. Either way the status goes back to Initalize so the next click retries.
            if (ConferenceFileUpDownLoad.LoadType.DOWNLOAD == m_ELoadType)
            {
                mTransResult = Trans_Result.ReceiveError;
                string strDownloadFailed = MultiLanguage.ConvertString("ConferenceDialogAudio", "DownloadFailed", "音频文件下载失败！");
                strDownloadFailed += ", error code: " + errorDes;
                if (null != m_globalParam)
                {
                    if (null != m_globalParam.cuToInterface)
                    {
                        m_globalParam.cuToInterface.showMessageBox(new EventRecord(strDownloadFailed), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    }
                }
            }
            else if(ConferenceFileUpDownLoad.LoadType.UPLOAD == m_ELoadType)
            {
                mTransResult = Trans_Result.SendError;
            }
            m_fileStatus = File_Status.Initalize;

            ChangeStatusShow();
        }

        public void ChangeStatusShow()
        {
        }

        /// <summary>
        /// 上传音频文件
        /// </summary>
        public void UpLoadAudio()
        {
            // Runs only for a clip being sent that has not started uploading. It records the
            // source path first, so later playback uses the local file. Chat types other than
            // GROUP and P2P upload nothing.
            if (m_audioType == Audio_Type.Send && m_fileStatus == File_Status.Initalize)
            {
                m_fileLocalPath = m_imMsgData.stFile.FilePath;
                if (ConferenceFileUpDownLoad.ChatType.GROUP == this.EChatType)
                {
                    m_fileUpDownload.UploadAudio(m_Conf, this, m_imMsgData.stFile.FilePath);
                }
                else if (ConferenceFileUpDownLoad.ChatType.P2P == this.EChatType)
                {
                    m_fileUpDownload.UploadAudio(this.UserAccount, this, m_imMsgData.stFile.FilePath);
                }
            }
        }

        /// <summary>
        /// 设置PPT窗口用来播放的文本是否隐藏
        /// </summary>
        /// <param name="PPTTextIsVisible"></param>
        public void SetPPTTextIsVisible(bool PPTTextIsVisible)
        {
            labelPPTText.Visible = PPTTextIsVisible;
        }

        private void ConferenceDialogAudio_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }
    }
}
