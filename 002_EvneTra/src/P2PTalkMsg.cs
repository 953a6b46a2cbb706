/*
 * Collects the messages of one two-person conversation entry. P2PTalkMsg holds the talk node, the
 * sender and receiver, a local message id, a time type and a list of P2PTalkSingleMsg items.
 * CreateSingleMsg wraps each SingleIMMsgData, runs Initialize on it and appends it, creating the
 * list on first use. Initialize copies the text of text messages and instructions, or loads a
 * scaled thumbnail for normal files; resetPicture reloads the thumbnail for a new path.
 * TalkMsgTime takes the first item's send time, converts it from UTC to local time and formats it,
 * falling back to a fixed 1970 string.
 */
using System;
using System.Collections.Generic;
using SelraRix;
using static SelraRix.IMMsgData;
using System.Drawing;
using EvneTra.Properties;
namespace EvneTra
{
    public class P2PTalkMsg
        {
        private string m_szReceiveUserId = string.Empty;   // 接收方ID
        private P2PTalkNode m_p2pTalkNode;   // 对应树节点
        /// <summary>
        /// Records which side of the dialog the message belongs to; Self is the constructor's
        /// default.
        /// </summary>
        public enum MsgDialogType
        {
            Self,
            Other,
            UnKnow,
        }
        public class P2PTalkSingleMsg
        {
            const int iMaxWidth = 200;   // 加载图片的最大宽度

            /// <summary>
            /// A null source makes Initialize return at once, leaving type, text and image at their
            /// defaults.
            /// </summary>
            public SingleIMMsgData m_singleIMMsgData;
            public GARNEMEX_IM_TYPE m_imDataType;

            public GARNEMEX_IM_TYPE IMDataType  // 指令信息,CMU端可以提供多种类型的指令及参数
            {
                get { return m_imDataType; }
            }

            public string m_szText;

            public string Text  // 文本信息
            {
                get { return m_szText; }
            }

            public Image m_Image;

            public Image IMImage  // 图片数据
            {
                get { return m_Image; }
            }

            public string m_imagePath;  // 图片路径
            public string ImagePath
            {
                get { return m_imagePath; }
            }

            /// <summary>
            /// Set only when a thumbnail is actually built, so it keeps its previous value when the
            /// path is null or loading falls back to the placeholder picture.
            /// </summary>
            public Size m_imageSize;

            public object m_userData;

            public P2PTalkSingleMsg(SingleIMMsgData singleIMMsgData)
            {
                m_singleIMMsgData = singleIMMsgData;              
            }


            /// <summary>
            /// 初始化成员数据
            /// </summary>
            public void Initialize()
            {
                if (null == m_singleIMMsgData)
                {
                    return;
                }

                m_imDataType = m_singleIMMsgData.imMsgType;

                // Types other than text, instruction and normal file only record the type; text
                // and image stay unset.
                if (m_imDataType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TEXT_MSG ||
                    m_imDataType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TEXT_INSTRUCTION)
                {
                    // 文本
                    m_szText = m_singleIMMsgData.TextMsg;
                }
                else if (m_imDataType == GARNEMEX_IM_TYPE.GARNEMEX_IM_NORMAL_FILE)
                {
                    // 文件
                    GARNEMEX_IM_File imFile = m_singleIMMsgData.stFile;
                    m_imagePath = imFile.FilePath;
                    m_Image = this.ChangeImageSize(m_imagePath);
                }
            }

            /// <summary>
            /// 更新IM图片
            /// </summary>
            /// <param name="path"></param>
            public void resetPicture(string path)
            {
                m_imagePath = path;
                m_Image = ChangeImageSize(m_imagePath);
            }

            /// <summary>
            /// 按比例生成缩略图
            /// </summary>
            /// <param name="filePath">图片路径</param>
            /// <returns>缩略图</returns>
            private Image ChangeImageSize(string filePath)
            {
                if (null == filePath)
                {
                    return null;
                }

                Image originalImage;

                try
                {
                    // Backslashes in the stored path become the platform's directory separator
                    // before loading. Any load failure returns the placeholder resource image.
                    originalImage = Image.FromFile(filePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                }
                catch (Exception)
                {
                    return Properties.Resources.ContDisplayPicture;
                }

                Image img;

                // 按比例大小，防止太长导致显示不全
                int imagewidth = originalImage.Width < 300 ? originalImage.Width : 300;
                // Each side is capped at 300 pixels. The longer side takes its capped value and
                // the other side is scaled to keep the aspect ratio. For example, 600x400 gives
                // 300x200, 100x500 gives 60x300, 400x400 takes the else branch and gives 300x300,
                // and 100x50 stays 100x50.
                int imageheight = originalImage.Height < 300 ? originalImage.Height : 300;
                Size imageSize;

                if (originalImage.Width > originalImage.Height)
                {
                    imageSize = new Size(imagewidth, (int)(originalImage.Height * 1.0 / originalImage.Width * imagewidth));
                }
                else
                {
                    imageSize = new Size((int)(originalImage.Width * 1.0 / originalImage.Height * imageheight), imageheight);
                }
                img = originalImage.GetThumbnailImage(imageSize.Width, imageSize.Height, null, IntPtr.Zero);

                // The thumbnail is a separate image, so the original can be disposed here, which
                // releases the file it was loaded from.
                originalImage.Dispose();

                m_imageSize = img.Size;

                return img;
            }
        }

        private SelraRix.UserGroupInfo.UserInfo m_sendUser;  // 会话发送用户
        private SelraRix.UserGroupInfo.UserInfo m_receiveUser;  // 会话接收用户
        private int m_localMsgId;   // 本地视频文件临时存储ID
        private IM_MSG_TIME_TYPE m_MsgTimeType;

        public List<P2PTalkSingleMsg> m_TalkMsgList;   // 两人会话消息体

        public int LocalMsgId
        {
            get { return m_localMsgId; }
            set { m_localMsgId = value; }
        }

        public IM_MSG_TIME_TYPE MsgTimeType
        {
            get { return m_MsgTimeType; }
            set { m_MsgTimeType = value; }
        }

        public P2PTalkMsg(P2PTalkNode p2pTalkNode, MsgDialogType type = MsgDialogType.Self)
        {          
            m_p2pTalkNode = p2pTalkNode;
            m_msgDialogType = type;
            m_localMsgId = 0;
            m_MsgTimeType = 0;
        }

        /// <summary>
        /// 会话节点
        /// </summary>
        public P2PTalkNode TalkNode
        {
            get { return m_p2pTalkNode; }
        }

        public void SetSendUserInfo(SelraRix.UserGroupInfo.UserInfo userInfo)
        {
            m_sendUser = userInfo;
        }

        public SelraRix.UserGroupInfo.UserInfo GetSendUserInfo()
        {
            return m_sendUser;
        }

        public void SetReceiveUserInfo(SelraRix.UserGroupInfo.UserInfo userInfo)
        {
            m_receiveUser = userInfo;
        }

        public SelraRix.UserGroupInfo.UserInfo GetReceiveUserInfo()
        {
            return m_receiveUser;
        }

        /// <summary>
        /// 创建两人会话消息体子项
        /// </summary>
        /// <param name="singleIMMsgData">单条IM消息</param>
        public bool CreateSingleMsg(SingleIMMsgData singleIMMsgData)
        {
            if (null == singleIMMsgData)
            {
                return false;
            }

            // The list is created lazily, so m_TalkMsgList stays null until the first successful
            // call and readers must check it.
            if (m_TalkMsgList == null)
            {
                m_TalkMsgList = new List<P2PTalkSingleMsg>();

                m_TalkMsgList.Clear();
            }

            P2PTalkSingleMsg talkMsgChild = new P2PTalkSingleMsg(singleIMMsgData);
            talkMsgChild.Initialize();
            m_TalkMsgList.Add(talkMsgChild);
      
            return true;
        }

        /// <summary>
        /// 两人会话消息体时间
        /// </summary>
        public string TalkMsgTime
        {
            get
            {
                // Only the first message decides the time. A missing or empty list, or a null
                // first source, gives the fixed 1970 string.
                if (m_TalkMsgList != null && m_TalkMsgList.Count > 0)
                {
                    SingleIMMsgData singleIMMsgData = m_TalkMsgList[0].m_singleIMMsgData;
                    if (null == singleIMMsgData)
                    {
                        return "1970-01-01 00:00:00";
                    }

                    return utcToLocal(singleIMMsgData.imMsg.msgSendTime);
                }

                return "1970-01-01 00:00:00";
            }
        }

        private MsgDialogType m_msgDialogType;
        public MsgDialogType MsgDialogBelongTo
        {   
            get { return m_msgDialogType; }       
            set { m_msgDialogType = value; }
        }

        /// <summary>
        /// UTC时间转为Local时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private string utcToLocal(GARNEMEX_WallTime time)
        {
            try
            {
                // The DateTime built from the wall-time fields has unspecified kind, which
                // ConvertTimeFromUtc treats as UTC. Out-of-range fields throw, and the exception
                // is caught so the 1970 string is returned instead.
                DateTime utcTime = TimeZoneInfo.ConvertTimeFromUtc(
                                new DateTime(
                                    Convert.ToInt32(time.iYear),
                                    Convert.ToInt32(time.iMonth),
                                    Convert.ToInt32(time.iDay),
                                    Convert.ToInt32(time.iHour),
                                    Convert.ToInt32(time.iMinute),
                                    Convert.ToInt32(time.iSecond)), TimeZoneInfo.Local);

                return utcTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch
            {
            }

            return "1970-01-01 00:00:00";
        }
    }
    
}
