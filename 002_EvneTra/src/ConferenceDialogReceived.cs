/*
 * Shows a conference chat as a scrolling stack of time bars and message items, linked into a chain
 * that lays itself out. Live or history IMMsgData is turned into a ReceivedData holding one
 * ReceivedDataItem per message part. displayReceivedData then builds a time bar plus a
 * ConferenceDialogReceivedItem and links them either after lastItem (new messages) or right after
 * the hidden firstItem anchor (older history pulled in by the wheel or the see-more link).
 * ScrollAtBottom is updated by scrolling and by the user's own messages, and decides whether the
 * view follows new content. A background thread waits on an event and posts pending relocations to
 * the UI thread, and the context menu rescales items and stores the chosen zoom in the shared
 * config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;
using System.Threading;
using System.Xml.Linq;

namespace EvneTra
{
    public partial class ConferenceDialogReceived : UserControl, IDisposable
    {
        /// <summary>
        /// Shared application state read throughout: face folders, the send dialog's face list, the
        /// zoom config, session, current user, user and device lists, and the message manager form.
        /// </summary>
        private MonitorGlobalParam m_globalParam = null;
        /// <summary>
        /// Downloader for picture parts; onGetIMMsg and onGetIMHistoryMsg hand it the item they
        /// just created together with the part's file info.
        /// </summary>
        private ConferenceFileUpDownLoad mconferenceFileUpDownload;

        /// <summary>
        /// Holds the last IMMsgData passed to onGetIMMsg or onGetIMHistoryMsg; it is replaced even
        /// when that message turns out to have no parts.
        /// </summary>
        private IMMsgData m_CurrentIMMsgData;

        //控件水平左偏移量
        private const int iIntervalX = 20;
        //选择后控件水平左偏移量
        private int iAfterSelectX = iIntervalX;
        //控件垂直上偏移量
        private int iIntervalY = 30;
        /// <summary>
        /// Started each time a time bar is created; its only tick handler stops it again.
        /// </summary>
        private System.Windows.Forms.Timer timer_Show_Time;
        /// <summary>
        /// Timer interval in milliseconds, which is one minute.
        /// </summary>
        private const int iTimeInterval = 60000;
        /// <summary>
        /// Tail of the control chain; new tail content is linked after it and placed just below its
        /// bottom edge. It moves forward to each new time bar and each new item.
        /// </summary>
        private Control lastItem = null;
        /// <summary>
        /// Head of the chain: a zero-width placeholder item created with the first message and
        /// never added to Controls. History is inserted directly after it, and every walk over the
        /// chat starts from it.
        /// </summary>
        private Control firstItem = null;
        /// <summary>
        /// Most recently created message item, which setBelongTo and BelongTo position and which
        /// reLocationScollBar checks for null before scrolling.
        /// </summary>
        private ConferenceDialogReceivedItem currentItem = null;

        /// <summary>
        /// Signature for the focus and space-key notifications; the flag is true on enter or key
        /// down and false on leave or key up.
        /// </summary>
        public delegate void DeleOnConferenceReceivedFocus(bool bIsFocus);

        /// <summary>
        /// Static, so one subscriber list is shared by every instance of this control; raised from
        /// Enter and Leave.
        /// </summary>
        public static DeleOnConferenceReceivedFocus OnConferenceReceivedPanelFocus = null;
        /// <summary>
        /// Also static; raised only for the space key, with true on key down and false on key up.
        /// </summary>
        public static DeleOnConferenceReceivedFocus OnSpaceKeyDownOrUp = null;

        /// <summary>
        /// Every message item created by displayReceivedData, kept so onConfDeleted and
        /// onSessionDisconnect can finish them; the anchor is not in it.
        /// </summary>
        private ArrayList m_ReceiveItemList;

        /// <summary>
        /// Face picker built lazily on the first display and used here only to look up face images
        /// by code.
        /// </summary>
        private ConferenceImagePopup m_conferenceImagePopup = null;
        /// <summary>
        /// Most recent time bar created by displayTime.
        /// </summary>
        private ConferenceDialogTimeBar timeBar;
        /// <summary>
        /// Conference whose messages are shown; set by diaplayAConference, or looked up from the
        /// first live message's target id while it is still null.
        /// </summary>
        private Conference.Conf m_CurrentConf = null;

        /// <summary>
        /// Background thread that waits on m_waitEvent and posts relocation work to the UI thread.
        /// </summary>
        private Thread m_reLocationThread;
        /// <summary>
        /// Created non-signaled; setting it wakes the thread, and ResetModifyUI clears it once the
        /// work has run.
        /// </summary>
        private ManualResetEvent m_waitEvent;
        /// <summary>
        /// Control whose ReLocation the UI thread runs on the next wake-up; cleared after it runs.
        /// </summary>
        private ConferenceDialogControlLocation m_needRelocation;
        /// <summary>
        /// Loop flag for the thread; FinishThread clears it.
        /// </summary>
        private bool m_bRun;
        public ConferenceDialogReceived(MonitorGlobalParam globalParam)
        {
            // Designer controls must exist first, because the later call to
            // seeMoreMsgControlIsVisible changes labelClock and linkLabelSeeMoreMsg. The
            // relocation thread is started last, once the rest of the control is set up.
            InitializeComponent();
            m_globalParam = globalParam;
            initialFTPDownload();
            mconferenceFileUpDownload = new ConferenceFileUpDownLoad(ConferenceFileUpDownLoad.LoadType.DOWNLOAD,
                                                                    ConferenceFileUpDownLoad.FileType.PICTURE,
                                                                    ConferenceFileUpDownLoad.ChatType.GROUP);
            // Built in code with a one-minute interval rather than in the designer.
            timer_Show_Time = new System.Windows.Forms.Timer();
            timer_Show_Time.Interval = iTimeInterval;
            timer_Show_Time.Tick += new EventHandler(timer_Show_Time_Tick);

            // Only vertical scrolling is used; items are sized to the control width minus the
            // margins and anchored left and right, so no horizontal range is needed.
            this.HorizontalScroll.Enabled = false;
            this.VerticalScroll.Enabled = true;
            m_ReceiveItemList = new ArrayList();
            // Replaces the designer's system background colour with a fixed light blue-grey.
            this.BackColor = Color.FromArgb(230, 237, 245);
            // Starts out not following the bottom; displayReceivedData turns this on when the
            // scrollbar is hidden or the user sends a message.
            this.ScrollAtBottom = false;
            // The wheel handler tracks the bottom state and loads more history when the view is at
            // the top.
            this.MouseWheel += new MouseEventHandler(ConferenceDialogReceived_MouseWheel);
            // The clock icon and see-more link stay hidden until a caller shows them through the
            // public seeMoreMsgControlIsVisible.
            seeMoreMsgControlIsVisible(false);//查看更多消息控件不可见
            this.InitializeThread();
        }

        private void initialFTPDownload()
        {
            // Only gives m_CurrentIMMsgData an empty IMMsgData, so it is not null before the first
            // message arrives.
            m_CurrentIMMsgData = new IMMsgData();
        }

        /// <summary>
        /// 时间显示的定时器
        /// </summary>
        private void timer_Show_Time_Tick(object sender, EventArgs e)
        {
            // The tick does no display work; it only stops the timer after its first interval.
            timer_Show_Time.Stop();
        }

        /// <summary>
        /// One part of a chat message, such as a text, face, picture or audio entry, together with
        /// the display data derived from it.
        /// </summary>
        [Serializable]
        public class ReceivedDataItem
        {
            //定义了图片的最大宽度，小于它按原图显示，大于它则会压缩
            private const int iMaxWidth = 200;
            //用于判断是文字还是图片
            public SelraRix.GARNEMEX_IM_TYPE m_EDataType;

            public ReceivedDataItem(SingleIMMsgData msgData)
            {
                // Keeps only the message; m_EDataType stays at its default value, and str, image
                // and the paths stay unset.
                singleIMMsgData = msgData;
            }

            public ReceivedDataItem(SelraRix.GARNEMEX_IM_TYPE eDataType, Object data)
            {
                // Fills fields by part type: text and face copy TextMsg into str, picture loads a
                // thumbnail from the file path, audio records the file path, and the other listed
                // types keep only the message. For the text, face, picture and audio branches,
                // data must be a SingleIMMsgData, because as yields null otherwise and the member
                // access after it throws. Unlisted types leave singleIMMsgData null.
                m_EDataType = eDataType;

                if (eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT)
                {
                    singleIMMsgData = data as SingleIMMsgData;
                    str = singleIMMsgData.TextMsg;
                }

                else if (eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE)
                {
                    singleIMMsgData = data as SingleIMMsgData;
                    Console.WriteLine("表情消息代码: {0}", singleIMMsgData.TextMsg);

                    // An empty face code returns early and leaves str null; displayReceivedData
                    // then finds no "/base/" marker and sets no image for this part.
                    if (singleIMMsgData.TextMsg == string.Empty)
                    {
                        return;
                    }

                    str = singleIMMsgData.TextMsg;
                }

                else if (eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE)
                {
                    singleIMMsgData = data as SingleIMMsgData;
                    GARNEMEX_IM_File file = singleIMMsgData.stFile;
                    imagePath = file.FilePath;
                    // image and imageSize come from ChangeImageSize, which falls back to a
                    // built-in picture when the file cannot be read.
                    image = ChangeImageSize(imagePath);
                }

                else if (eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY ||
                    eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CHAT_RECORD ||
                    eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS)
                {
                    singleIMMsgData = data as SingleIMMsgData;
                }

                else if (eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO ||
                     eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO_OUTSIDE)
                {
                    singleIMMsgData = data as SingleIMMsgData;
                    GARNEMEX_IM_File file = singleIMMsgData.stFile;
                    audioPath = file.FilePath;
                }

                else if (eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_VIDEO)
                {
                    singleIMMsgData = data as SingleIMMsgData;
                }

                else if (eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_COMBINE_MESSAGE ||
                    eDataType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_COMBINE_MESSAGE_FILE)
                {
                    singleIMMsgData = data as SingleIMMsgData;
                }
            }

            public void resetPicture(string path)
            {
                // Reloads the thumbnail from a new path, replacing imagePath and image, and
                // imageSize only when the load succeeds.
                this.imagePath = path;
                image = ChangeImageSize(imagePath);
            }
            //更改图片尺寸
            private Image ChangeImageSize(string filePath)
            {
                // Scales a picture so that neither side exceeds 300 pixels while keeping its
                // aspect ratio. A null path gives null, and any load failure gives the
                // ContDisplayPicture resource without touching imageSize.
                if (filePath == null)
                {
                    return null;
                }
                Image image;
                try
                {
                    // Backslashes are turned into the platform separator, so stored Windows-style
                    // paths also resolve where the separator differs.
                    image = Image.FromFile(filePath.Replace('\\', Path.DirectorySeparatorChar));
                }
                catch (System.Exception ex)
                {
                    return Properties.Resources.ContDisplayPicture;
                }

                Image newSizeImage;
                // Each side is capped at 300 on its own, then only the longer side's cap is kept
                // and the other side is scaled from it. Example: an 800x400 picture gives 300 and
                // 300 here, and the landscape branch yields 300x150.
                int newSizeImage_w = image.Width < 300 ? image.Width : 300;
                int newSizeImage_h = image.Height < 300 ? image.Height : 300;
                Size size;
                if (image.Width > image.Height)
                {
                    size = new Size(newSizeImage_w, (int)((double)image.Height / image.Width * newSizeImage_w));
                }
                else
                {
                    // Portrait and square pictures keep the capped height: 200x600 gives 100x300,
                    // 500x500 gives 300x300, and a small 120x160 keeps 120x160.
                    size = new Size((int)((double)image.Width / image.Height * newSizeImage_h), newSizeImage_h);
                }

                int iDrawImageHeight = image.Size.Height;
                //使用最大宽度来计算高度
                iDrawImageHeight = (int)((iMaxWidth / ((double)image.Size.Width)) * image.Size.Height);
                // GetThumbnailImage returns a new bitmap at the computed size. The source is
                // disposed afterwards, which also releases the file that Image.FromFile keeps
                // open.
                newSizeImage = image.GetThumbnailImage(size.Width, size.Height, null, new IntPtr());
                image.Dispose();
                // imageSize is updated only on this successful path.
                this.imageSize = newSizeImage.Size;
                return newSizeImage;
            }

            public string str;       //用于显示的文字
            public Image image;      //用于显示的图片
            public object fileInfo;
            public string imagePath;
            public System.Drawing.Size imageSize;
            public SingleIMMsgData singleIMMsgData;
            public string audioPath;
            public object useData;
        }

        /// <summary>
        /// One chat message as displayed: its sender, whether it is shown as the user's own or
        /// someone else's, and its parts in order.
        /// </summary>
        public class ReceivedData
        {
            public ConferenceDialogReceivedItem.MessageBelong BelongTo;
            /// <summary>
            /// Parts are kept in arrival order; stime and the GPS and type lookups in
            /// displayReceivedData read only the first one.
            /// </summary>
            public List<ReceivedDataItem> listData;//由于一条消息中可能包含多种消息，故这里采用list结构
            public Conference.User user; //消息发送者，用于显示昵称和头像
            public string m_SendDevID;//消息发送者设备ID
            /// <summary>
            /// Set from IMdata.userAccount in onGetIMMsg.
            /// </summary>
            public string m_SendUserID;//消息发送者设备ID
            /// <summary>
            /// Copied from IMdata.Msg_TimeType in onGetIMMsg.
            /// </summary>
            public IMMsgData.IM_MSG_TIME_TYPE m_MsgTimeType;
            private string sendMsgUserName;

            /// <summary>
            /// Filled by onGetIMHistoryMsg with the "name(id)" text from getSendMsgUserName.
            /// </summary>
            public string SendMsgUserName
            {
                get { return sendMsgUserName; }
                set { sendMsgUserName = value; }
            }
            private int m_localMsgId;

            /// <summary>
            /// displayTime copies it onto the time bar, and modChatPanelMsgTime finds bars by this
            /// id.
            /// </summary>
            public int LocalMsgId
            {
                get { return m_localMsgId; }
                set { m_localMsgId = value; }
            }
            public ReceivedData(ConferenceDialogReceivedItem.MessageBelong BelongTo, DateTime time)
            {
                this.BelongTo = BelongTo;
                this.listData = new List<ReceivedDataItem>();
            }

            public ReceivedData(ConferenceDialogReceivedItem.MessageBelong BelongTo)
            {
                // Starts with no parts and a local message id of 0.
                this.BelongTo = BelongTo;
                this.listData = new List<ReceivedDataItem>();
                m_localMsgId = 0;
            }

            private string utcToLocal(GARNEMEX_WallTime time)
            {
                // Treats the wall-time fields as UTC, converts them to the local time zone and
                // formats them as yyyy-MM-dd HH:mm:ss. For example, 23:30 UTC shown in a zone
                // eight hours ahead becomes 07:30 of the next day. Out-of-range fields make the
                // DateTime constructor throw, and the catch returns the 1970 text instead.
                try
                {
                    DateTime dt = new DateTime((int)time.iYear, (int)time.iMonth, (int)time.iDay,
                        (int)time.iHour, (int)time.iMinute, (int)time.iSecond);
                    DateTime newDt;
                    newDt = System.TimeZoneInfo.ConvertTimeFromUtc(dt, System.TimeZoneInfo.Local);
                    return newDt.ToString("yyyy-MM-dd HH:mm:ss");
                }
                catch { }
                return "1970-01-01 00:00:00";
            }

            public string stime
            {
                get
                {
                    // Send time of the first part only, as local text; an empty part list gives
                    // the 1970 text. The first part's singleIMMsgData must not be null.
                    if (listData.Count > 0)
                        return utcToLocal(listData[0].singleIMMsgData.imMsg.msgSendTime);
                    return "1970-01-01 00:00:00";
                }
            }
        }

        public ConferenceDialogReceivedItem displayReceivedData(ReceivedData receivedData, bool bAddToTail = true )
        {
            // Turns a ReceivedData into a time bar plus a message item, links both into the chain
            // and adds them to Controls. With bAddToTail true they follow lastItem; with false
            // they are inserted right after the anchor, above everything already shown. Returns
            // the new item, or null when receivedData is null or no face list can be loaded.
            List<Control> controlList = new List<Control>();
            if (receivedData == null)
            {
                return null;
            }

            // Both configured face folders are created on demand before they are handed to the
            // popup.
            if (!Directory.Exists(m_globalParam.localData.ChatFaceLocation))
            {
                Directory.CreateDirectory(m_globalParam.localData.ChatFaceLocation);
            }

            if (!Directory.Exists(m_globalParam.localData.ChatCustomFaceLocation))
            {
                Directory.CreateDirectory(m_globalParam.localData.ChatCustomFaceLocation);
            }

            // The popup is built once. If the face list below is empty, the method returns null
            // but the popup stays assigned, so later calls skip this whole block, including that
            // check.
            if (m_conferenceImagePopup == null)
            {
                m_conferenceImagePopup = new ConferenceImagePopup()
                {
                    ImagePath = m_globalParam.localData.ChatFaceLocation,
                    CustomImagePath = m_globalParam.localData.ChatCustomFaceLocation,
                    CanManage = true,
                    ShowDemo = true
                };

                // Prefers the face list already held by the send dialog, and calls
                // LoadFaceFileList only when that list is null or empty.
                ArrayList arrayList = m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.GetDialogSend().m_chatFaceImageList;
                if (arrayList == null || arrayList.Count <= 0)
                {
                    arrayList = m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.GetDialogSend().LoadFaceFileList();
                }
                if (arrayList == null || arrayList.Count <= 0)
                {
                    return null;
                }

                m_conferenceImagePopup.Init(24, 24, 8, 8, 12, 8, arrayList);
            }

            // Resolves face parts to images: "/base/" is removed from the code, codes shorter than
            // four characters are skipped, and ".gif" is appended, so "/base/abcd" is looked up as
            // "abcd.gif". Codes without the marker get no image here.
            for (int i = 0; i < receivedData.listData.Count; i++)
            {
                SingleIMMsgData data = receivedData.listData[i].singleIMMsgData;
                if (data.imMsgType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE)
                {
                    string strTemp = data.TextMsg;
                    string sBase = "/base/";
                    int iIndex = strTemp.IndexOf(sBase);
                    if (iIndex >= 0)
                    {
                        strTemp = strTemp.Remove(iIndex, sBase.Length);
                        if (strTemp.Length < 4)
                        {
                            continue;
                        }
                        strTemp += ".gif";
                        Image image = m_conferenceImagePopup.GetImageByImageCode(strTemp);
                        // A code the popup does not know leaves the part's image as it was.
                        if (image != null)
                        {
                            receivedData.listData[i].image = image;
                        }
                    }
                }
            }

            bool isFirstItem = false;
            // First call only: create the anchor at (20, 30). It is never added to Controls and
            // serves only as the chain head that layout starts from.
            if (lastItem == null)
            {
                lastItem = new ConferenceDialogReceivedItem(0, null);
                lastItem.Location = new Point(iIntervalX, iIntervalY);
                lastItem.BackColor = System.Drawing.Color.Transparent;
                firstItem = lastItem;
                isFirstItem = true;
            }
            Control displayTimeControl = null;
            ReceivedDataItem receivedDataItem = null;
            // The item type comes from the first part; an empty part list leaves it 0 and passes a
            // null part to SetGpsLocationData.
            GARNEMEX_IM_TYPE eReceivedDataItemType = 0;
            if (receivedData.listData.Count != 0)
            {
                receivedDataItem = receivedData.listData[0];
                eReceivedDataItemType = receivedDataItem.m_EDataType;
            }
            // Tail order matters: displayTime links the bar after the old tail and makes the bar
            // lastItem. The item linked next therefore lands after the bar, and setBelongTo places
            // it under the bar.
            if (bAddToTail)
            {
                displayTimeControl = displayTime(receivedData);
                // Width is the control width less a 20-pixel margin on each side, e.g. 465 - 40 =
                // 425.
                currentItem = new ConferenceDialogReceivedItem(this.Width - iIntervalX * 2, m_CurrentConf);
                currentItem.SetGpsLocationData(receivedDataItem);
                currentItem.SetGlobalParam(m_globalParam, eReceivedDataItemType);

                currentItem.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                currentItem.Width = this.Width - iIntervalX * 2;

                currentItem.Left = iIntervalX;

                ConferenceDialogControlLocation objlocation = lastItem as ConferenceDialogControlLocation;
                objlocation.RegisterForAChile(currentItem);
                setBelongTo(receivedData.BelongTo);

                controlList.Add(displayTimeControl);
                controlList.Add(currentItem);

                // The item becomes the new tail, so the next message is linked and placed after
                // it.
                lastItem = currentItem;
            }
            else
            {
                // Head insertion: the item goes between the anchor and the old first child, and
                // only afterwards is displayTime called. displayTime finds this item as the
                // anchor's child and puts the time bar in front of it, giving the order anchor,
                // bar, item, older first child.
                currentItem = new ConferenceDialogReceivedItem(this.Width - iIntervalX * 2, m_CurrentConf);
                currentItem.SetGlobalParam(m_globalParam, eReceivedDataItemType);

                currentItem.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                currentItem.Width = this.Width - iIntervalX * 2;
                currentItem.Left = iIntervalX;

                ConferenceDialogControlLocation objlocation = firstItem as ConferenceDialogControlLocation;
                Control itemsFirstChild = objlocation.getItemChild();
                // With an empty chain the inserted item is also the new tail.
                if (itemsFirstChild == null)
                {
                    objlocation.RegisterForAChile(currentItem);
                    lastItem = currentItem;
                }
                else
                {
                    objlocation.RegisterForAChile(currentItem);
                    ((ConferenceDialogControlLocation)currentItem).RegisterForAChile(itemsFirstChild);
                }
                setBelongTo(receivedData.BelongTo);

                controlList.Add(displayTime(receivedData,bAddToTail));
                controlList.Add(currentItem);

                // Content added at the top must not drag the view to the bottom.
                ScrollAtBottom = false;
            }

            VScrollProperties prop = this.VerticalScroll;
            bool bVisibleOff = false;
            if (prop != null)
            {
                bVisibleOff = !prop.Visible;
            }

            // New tail content pulls the view to the bottom when there is no scrollbar yet or the
            // message is the user's own; otherwise the state set by scrolling is kept.
            if (bAddToTail)
            {
                if (bVisibleOff || receivedData.BelongTo == ConferenceDialogReceivedItem.MessageBelong.MINE)
                {
                    ScrollAtBottom = true;
                }
            }

            // Content is filled in before the bar and item are added to Controls.
            this.currentItem.displayContent(receivedData, this);
            this.Controls.AddRange(controlList.ToArray());

            // Scrolls to the bottom only when ScrollAtBottom is set.
            reLocationScollBar();

            // After the very first message the anchor lays out the whole chain once.
            if (isFirstItem)
            {
                (firstItem as ConferenceDialogControlLocation).ReLocation();
            }

            // Every item is recorded so it can be finished later.
            m_ReceiveItemList.Add(currentItem);
            return currentItem;
        }

        public void FreshItemsName(Conference.Conf conf)
        {
            // Refreshes sender names on every message item currently in Controls; a null
            // conference does nothing. The anchor is not in Controls and is skipped.
            if (conf == null)
            {
                return;
            }
            foreach (object item in this.Controls)
            {
                ConferenceDialogReceivedItem conferenceDialog = item as ConferenceDialogReceivedItem;
                if (conferenceDialog != null)
                {
                    conferenceDialog.FreshName(conf);
                }
            }
        }

        private ConferenceDialogTimeBar displayTime(ReceivedData receivedData, bool bAddToTail = true)
        {
            // Creates the time bar for a message, with text from stime and LocalMsgId from the
            // message. Tail mode links it after lastItem and makes it the tail. Head mode needs
            // the anchor to have a child already, returns null otherwise, and links the bar
            // between the anchor and that child. Both modes start the timer.
            if (bAddToTail)
            {
                timeBar = new ConferenceDialogTimeBar(receivedData.stime);
                timeBar.LocalMsgId = receivedData.LocalMsgId;
                // The bar spans the full control width, unlike items, which are inset by 20 pixels
                // on each side.
                timeBar.Width = this.Width;
                timeBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                ConferenceDialogControlLocation objlocation = lastItem as ConferenceDialogControlLocation;
                objlocation.RegisterForAChile(timeBar);
                // The previous tail is laid out again once something follows it. The anchor is
                // skipped because displayReceivedData lays it out after the first message.
                if (lastItem != firstItem)
                {
                    (lastItem as ConferenceDialogControlLocation).ReLocation();
                }

                lastItem = timeBar;

                this.timer_Show_Time.Start();
                return timeBar;
            }
            else
            {
                timeBar = new ConferenceDialogTimeBar(receivedData.stime);
                timeBar.LocalMsgId = receivedData.LocalMsgId;
                timeBar.Width = this.Width;
                timeBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                ConferenceDialogControlLocation objlocation = firstItem as ConferenceDialogControlLocation;
                Control itemsFirstChild = objlocation.getItemChild();
                if (itemsFirstChild == null)
                {
                    return null;
                }
                objlocation.RegisterForAChile(timeBar);

                objlocation = timeBar as ConferenceDialogControlLocation;
                objlocation.RegisterForAChile(itemsFirstChild);

                // Placed directly under the anchor: an anchor at Y 30 with height h puts the bar
                // at 30 + h.
                timeBar.Location = new Point(0, this.firstItem.Location.Y + this.firstItem.Height);
                this.timer_Show_Time.Start();
                return timeBar;
            }

        }

        /// <summary>
        /// Public setter that positions currentItem exactly as setBelongTo does and also makes it
        /// lastItem.
        /// </summary>
        public ConferenceDialogReceivedItem.MessageBelong BelongTo
        {

            set
            {
                // Own messages are aligned from the right at X = Width - 20 - item width. With the
                // item width of Width - 40 set in displayReceivedData this also gives 20, e.g. 465
                // - 20 - 425.
                if (value == ConferenceDialogReceivedItem.MessageBelong.MINE)
                {
                    int offset = this.VerticalScroll.Visible ? iIntervalX : iIntervalX;
                    currentItem.Location = new System.Drawing.Point(this.Width - offset - currentItem.Width, lastItem.Location.Y + lastItem.Height);

                    if (this.VerticalScroll.Visible)
                    {
                        int newOffset = this.VerticalScroll.Visible ? iIntervalX : iIntervalX;
                        if (offset != newOffset)
                        {
                            currentItem.Location = new System.Drawing.Point(this.Width - newOffset - currentItem.Width, lastItem.Location.Y + lastItem.Height);
                        }
                    }
                }
                else if (value == ConferenceDialogReceivedItem.MessageBelong.OTHERS)
                {
                    // Others' messages sit 20 pixels from the left; both kinds start at the bottom
                    // edge of lastItem.
                    currentItem.Location = new System.Drawing.Point(iIntervalX, lastItem.Location.Y + lastItem.Height);
                }
                currentItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                lastItem = currentItem;
            }
        }

        private void setBelongTo(ConferenceDialogReceivedItem.MessageBelong belongTo)
        {
            // Same placement as the BelongTo setter, but lastItem is left for the caller to
            // update.
            if (belongTo == ConferenceDialogReceivedItem.MessageBelong.MINE)
            {
                int offset = this.VerticalScroll.Visible ? iIntervalX : iIntervalX;
                currentItem.Location = new System.Drawing.Point(this.Width - offset - currentItem.Width, lastItem.Location.Y + lastItem.Height);

                if (this.VerticalScroll.Visible)
                {
                    int newOffset = this.VerticalScroll.Visible ? iIntervalX : iIntervalX;
                    if (offset != newOffset)
                    {
                        currentItem.Location = new System.Drawing.Point(this.Width - newOffset - currentItem.Width, lastItem.Location.Y + lastItem.Height);
                    }
                }
            }
            else if (belongTo == ConferenceDialogReceivedItem.MessageBelong.OTHERS)
            {
                currentItem.Location = new System.Drawing.Point(iIntervalX, lastItem.Location.Y + lastItem.Height);
            }
            currentItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// True while the view should follow new messages; set from the scroll position by the
        /// Scroll and MouseWheel handlers and by displayReceivedData.
        /// </summary>
        private bool ScrollAtBottom
        {
            get;
            set;
        }

        public void reLocationScollBar()
        {
            // Does nothing before any item exists or while not following the bottom. The target is
            // Maximum - LargeChange + 100, e.g. 1000 - 274 + 100 = 826, which lies past the last
            // full page.
            if (currentItem != null)
            {
                if (ScrollAtBottom)
                {
                    VScrollProperties prop = this.VerticalScroll;
                    Point point = new Point(0, prop.Maximum - prop.LargeChange + 100);
                    this.AutoScrollPosition = point;
                }
            }
        }

        /// <summary>
        /// 删除视频会议时
        /// </summary>
        public void onConfDeleted()
        {
            // Finishes and disposes every recorded message item, then empties the list;
            // currentItem is cleared first.
            this.currentItem = null;
            for (int i = 0; i < m_ReceiveItemList.Count; i++)
            {
                ConferenceDialogReceivedItem item = (ConferenceDialogReceivedItem)m_ReceiveItemList[i];
                if (item != null)
                {
                    item.Finish();
                    item.Dispose();
                    item = null;
                }
            }
            m_ReceiveItemList.Clear();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Accepts null: mMenuItemRatio_Click calls it that way to re-apply the bottom scroll
            // without raising SizeChanged. A real resize also re-scrolls while following the
            // bottom.
            if (e != null)
                base.OnSizeChanged(e);
            reLocationScollBar();
        }


        protected override void WndProc(ref Message m)
        {
            const int WM_ERASEBKGND = 0x0014;
            // WM_ERASEBKGND is swallowed, so the background is not erased before each paint.
            if (m.Msg == WM_ERASEBKGND)
                return;
            base.WndProc(ref m);
        }

        void IDisposable.Dispose()
        {
            foreach (Control item in this.Controls)
            {
                item.Dispose();
                this.Dispose(true);
            }
        }

        /// <summary>
        /// 显示接收到的消息
        /// </summary>
        /// <param name="IMdata"></param>
        public void onGetIMMsg(IMMsgData IMdata, bool bAddToTail = true)
        {
            //是否有该会议
            if (m_CurrentConf == null)
            {
                // The conference is looked up only once, and later messages reuse it until
                // diaplayAConference replaces it. Without a conference the message is not shown.
                m_CurrentConf = this.m_globalParam.conference.getConf(IMdata.targetId);
            }

            if (m_CurrentConf == null)
            {
                return;
            }

            // m_CurrentIMMsgData is replaced before the empty check.
            m_CurrentIMMsgData = IMdata;
            if (IMdata.MsgList.Count == 0)
            {
                return;
            }
            // Messages default to others'; they count as the user's own when a default session
            // exists and the sender account equals the current user's id.
            ReceivedData receivedData = new ReceivedData(ConferenceDialogReceivedItem.MessageBelong.OTHERS);

            if (m_globalParam.garnemexSession.DefaultSession != null && m_globalParam.currentUser.id.Equals(IMdata.userAccount))
            {
                receivedData.BelongTo = ConferenceDialogReceivedItem.MessageBelong.MINE;
            }

            // Messages from "Server" get a synthetic user named Server; other senders are looked
            // up in the conference user list and may come back null.
            if (!IMdata.sourceId.Equals("Server"))
            {
                receivedData.user = this.getConfFromLocalById(IMdata.sourceId, IMdata.iSourceIndex, IMdata.userAccount);
            }
            else
            {
                receivedData.user = new Conference.User("Server");
            }
            receivedData.m_SendDevID = IMdata.sourceId;
            receivedData.m_SendUserID = IMdata.userAccount;
            receivedData.m_MsgTimeType = IMdata.Msg_TimeType;

            // Parts are collected in order, and the first picture, file, chat record, audio or
            // combined-message part ends the loop. Only the parts gathered so far are shown and
            // the rest are dropped. Example: text, picture, text shows the first text and the
            // picture and starts the download, while the last text is not displayed. Text, face,
            // GPS and video parts simply accumulate.
            for (int i = 0; i < IMdata.MsgList.Count; i++)
            {
                ReceivedDataItem item = new ReceivedDataItem(IMdata.MsgList[i].imMsgType, IMdata.MsgList[i]);
                receivedData.listData.Add(item);
                if (IMdata.MsgList[i].imMsgType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE)
                {
                    //图片消息，显示图片
                    ConferenceDialogReceivedItem dialog = this.displayReceivedData(receivedData, bAddToTail);
                    // The download starts after the item exists and is given that item along with
                    // the file info.
                    this.mconferenceFileUpDownload.downloadPicture(this.m_CurrentConf, dialog, IMdata.MsgList[i].stFile);
                    return;
                }
                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY)
                {
                    //文件消息，显示文件
                    displayReceivedData(receivedData, bAddToTail);
                    return;
                }
                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CHAT_RECORD)
                {
                    //会话记录消息
                    displayReceivedData(receivedData, bAddToTail);
                    return;
                }
                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO ||
                    IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO_OUTSIDE)
                {
                    displayReceivedData(receivedData, bAddToTail);
                    return;
                }
                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_COMBINE_MESSAGE ||//合并消息
                    IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_COMBINE_MESSAGE_FILE)
                {
                    displayReceivedData(receivedData, bAddToTail);
                    return;
                }
            }
            displayReceivedData(receivedData, bAddToTail);
        }

        /// <summary>
        /// 添加历史记录——获取历史消息
        /// </summary>
        /// <param name="IMdata"></param>
        public void onGetIMHistoryMsg(IMMsgData IMdata)
        {
            // History variant: no conference lookup and no sender user; the message is always
            // shown as others' and always appended at the tail. Unlike onGetIMMsg, a video part
            // also ends the loop here.
            m_CurrentIMMsgData = IMdata;
            if (IMdata.MsgList.Count == 0)
            {
                return;
            }
            ReceivedData receivedData = null;

            receivedData = new ReceivedData(ConferenceDialogReceivedItem.MessageBelong.OTHERS);

            // The sender's "name(id)" text is stored on the message.
            String sendMsgUserName = getSendMsgUserName(IMdata.sourceId, IMdata.userAccount);
            if (sendMsgUserName != null)
            {
                receivedData.SendMsgUserName = sendMsgUserName;
            }
            else
            {
                return;
            }

            // Same stop-at-first-special-part rule as in onGetIMMsg.
            for (int i = 0; i < IMdata.MsgList.Count; i++)
            {
                ReceivedDataItem item = new ReceivedDataItem(IMdata.MsgList[i].imMsgType, IMdata.MsgList[i]);
                receivedData.listData.Add(item);
                if (IMdata.MsgList[i].imMsgType == SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE)
                {
                    //图片消息，显示图片
                    ConferenceDialogReceivedItem dialog = this.displayReceivedData(receivedData);
                    // The picture download here is given no conference.
                    this.mconferenceFileUpDownload.downloadPicture(null, dialog, IMdata.MsgList[i].stFile);
                    return;
                }

                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY)
                {
                    //文件消息，显示文件
                    displayReceivedData(receivedData);
                    return;
                }

                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CHAT_RECORD)
                {
                    //会话记录消息
                    displayReceivedData(receivedData);
                    return;
                }

                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO ||
                    IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO_OUTSIDE)
                {
                    displayReceivedData(receivedData);
                    return;
                }
                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_VIDEO)
                {
                    displayReceivedData(receivedData);
                    return;
                }
                else if (IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_COMBINE_MESSAGE ||
                    IMdata.MsgList[i].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_COMBINE_MESSAGE_FILE)
                {
                    displayReceivedData(receivedData);
                    return;
                }
            }

            displayReceivedData(receivedData);
        }

        /// <summary>
        /// 根据设备ID获取发送者昵称+帐号
        /// 虚拟设备：昵称+UA_设备ID
        /// 实际设备：设备名称+设备ID
        /// </summary>
        /// <param name="sendDevID">设备ID</param>
        /// <param name="userAccount">发送者userAccount</param>
        /// <returns></returns>
        private String getSendMsgUserName(string sendDevID, string userAccount)
        {
            string userName;
            // Builds "name(id)". Ids starting with "PU_" use the device list name and fall back to
            // the bare id. Other senders use the user list entry for the account and fall back to
            // "account(account)", e.g. "u1(u1)".
            if (sendDevID.StartsWith("PU_"))
            {
                foreach (CuSession.Pu pu in m_globalParam.garnemexSession.PuList)
                {
                    if (pu.id.Equals(sendDevID))
                    {
                        userName = pu.Name + "(" + pu.id + ")";
                        return userName;
                    }
                }
                return sendDevID;
            }
            else
            {
                UserInfo userInfo = m_globalParam.userGroupInfo.findUserFromAllUserList(userAccount);
                if (userInfo != null)
                {
                    return userInfo.Name + "(" + userInfo.id + ")";
                }
                else
                {
                    return userAccount + "(" + userAccount + ")";
                }
            }
        }


        /// <summary>
        /// 响应与服务器断开
        /// </summary>
        public void onSessionDisconnect()
        {
            // Stops the relocation thread first, then finishes every recorded item without
            // disposing it or clearing the list.
            FinishThread();
            if (m_ReceiveItemList == null)
            {
                return;
            }
            for (int i = 0; i < m_ReceiveItemList.Count; i++)
            {
                ConferenceDialogReceivedItem item = (ConferenceDialogReceivedItem)m_ReceiveItemList[i];
                if (item != null)
                {
                    item.Finish();
                }
            }
        }

        public Conference.Conf CurrentConf
        {
            get
            {
                return this.m_CurrentConf;
            }
        }

        public void diaplayAConference(Conference.Conf conf)
        {
            // Replaces the conference used for sender lookup and for storing messages; onGetIMMsg
            // skips its own lookup once this is set.
            this.m_CurrentConf = conf;
        }

        //根据设备ID获取用户信息
        private Conference.User getConfFromLocalById(string sendDevID, int sourceIndex, string userAccount)
        {
            // m_CurrentConf must be set, and onGetIMMsg returns before calling this when it is
            // null. The first matching user wins: "PU_" ids match on id alone, other ids with a
            // nonzero source index match on id and applyID, and index 0 matches cuUserName against
            // the account. No match gives null.
            foreach (Conference.User user in this.m_CurrentConf.userList)
            {
                if (sendDevID.StartsWith("PU_"))
                {
                    if (user.id == sendDevID)//实际设备
                    {
                        return user;
                    }
                }
                else if (sourceIndex != 0)//虚拟设备
                {
                    if (user.id == sendDevID
                        && user.applyID == sourceIndex)
                    {
                        return user;
                    }
                }
                else if (user.cuUserName == userAccount)
                {
                    return user;
                }
            }
            return null;
        }

        //在其他区域悬浮，鼠标单击
        protected override void OnClick(EventArgs e)
        {
            // Re-applies the bottom scroll. base.OnClick is not called, so Click subscribers of
            // this control are not raised.
            this.reLocationScollBar();
        }

        /// <summary>
        /// Empty override: base.OnGotFocus is not called, so GotFocus is not raised.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            // Returning the current position keeps the view still when a child control gains
            // focus, instead of scrolling that child into view.
            return this.AutoScrollPosition;
        }

        private void ConferenceDialogReceived_Enter(object sender, EventArgs e)
        {
            //停止托盘图标闪动
            m_globalParam.IfAdapter.StopTrayIconBlink();

            // Entering and leaving both stop the tray blink; subscribers receive true on enter and
            // false on leave.
            if (OnConferenceReceivedPanelFocus != null)
            {
                OnConferenceReceivedPanelFocus(true);
            }
        }

        private void ConferenceDialogReceived_Leave(object sender, EventArgs e)
        {
            //停止托盘图标闪动
            m_globalParam.IfAdapter.StopTrayIconBlink();

            if (OnConferenceReceivedPanelFocus != null)
            {
                OnConferenceReceivedPanelFocus(false);
            }
        }

        private void ConferenceDialogReceived_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the space key is reported; other keys do nothing here.
            if (e.KeyCode == Keys.Space)
            {
                if (OnSpaceKeyDownOrUp != null)
                {
                    OnSpaceKeyDownOrUp(true);
                }
            }
        }

        private void ConferenceDialogReceived_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                if (OnSpaceKeyDownOrUp != null)
                {
                    OnSpaceKeyDownOrUp(false);
                }
            }
        }

        private void ConferenceDialogReceived_Scroll(object sender, ScrollEventArgs e)
        {
            VScrollProperties prop = this.VerticalScroll;
            if (prop != null)
            {
                // Counts as at the bottom once Value reaches Maximum - LargeChange: with Maximum
                // 1000 and LargeChange 274, any value of 726 or more.
                if (prop.Value >= (prop.Maximum - prop.LargeChange))
                {
                    ScrollAtBottom = true;
                }
                else
                {
                    ScrollAtBottom = false;
                }
            }
        }

        /// <summary>
        /// 鼠标滚轮上滑事件，查看更多消息的入口
        /// </summary>
        private void ConferenceDialogReceived_MouseWheel(object sender, MouseEventArgs e)
        {
            // Recomputes the bottom state the same way as the Scroll handler, because wheel
            // scrolling is handled here as well.
            VScrollProperties prop = this.VerticalScroll;
            if (prop != null)
            {
                if (prop.Value >= (prop.Maximum - prop.LargeChange))
                {
                    ScrollAtBottom = true;
                }
                else
                {
                    ScrollAtBottom = false;
                }
                // At the very top, with a visible scrollbar and the see-more link showing, any
                // wheel event loads the next batch of history; the wheel direction is not checked.
                if (prop.Visible &&
                    prop.Value == 0 &&
                    this.linkLabelSeeMoreMsg.Visible)
                {
                    this.getHistoryCombMsgs();
                }
            }
        }

        /// <summary>
        /// 菜单按下时的响应，修改比例
        /// 不会刷新显示中的聊天记录，新消息才生效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mMenuItemRatio_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }
            // The percent sign is stripped and the number parsed, so "150%" stores 150 in the
            // config and scales every message item in Controls by 1.5.
            string strValue = menuItem.Text.Replace("%", "");
            int iValue = 100;
            if (int.TryParse(strValue, out iValue))
            {
                this.m_globalParam.config.ChatScale = iValue;
                foreach (object item in this.Controls)
                {
                    ConferenceDialogReceivedItem conferenceDialog = item as ConferenceDialogReceivedItem;
                    if (conferenceDialog != null)
                    {
                        conferenceDialog.ScaleControlSize(iValue / 100.0f);
                    }
                }
            }

            // The check mark moves to the clicked entry even when parsing failed. Every dropdown
            // entry must be a ToolStripMenuItem, or the cast throws.
            foreach (object item in this.mMenuItemDisplayRatio.DropDownItems)
            {
                ((ToolStripMenuItem)item).CheckState = CheckState.Unchecked;
            }
            menuItem.CheckState = CheckState.Checked;
            // Passing null re-scrolls to the bottom without raising SizeChanged.
            this.OnSizeChanged(null);
        }

        /// <summary>
        /// 菜单将要显示时调用，用于修改菜单中默认选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mMenuChat_Opening(object sender, CancelEventArgs e)
        {
            // Checks the entry whose text equals the configured zoom plus "%"; a value with no
            // matching entry, e.g. 90, leaves every entry unchecked.
            String strValue = string.Format("{0}%", this.m_globalParam.config.ChatScale);
            foreach (ToolStripMenuItem item in this.mMenuItemDisplayRatio.DropDownItems)
            {
                if (item.Text == strValue)
                {
                    item.CheckState = CheckState.Checked;
                }
                else
                {
                    item.CheckState = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// 获取聊天面板在垂直滚动条最顶端的消息（可能是时间面板）
        /// </summary>
        /// <returns></returns>
        public ReceivedData getChatPanelFirstMsg()
        {
            // Goes two links from the anchor because head content is ordered anchor, time bar,
            // item. The result is that item's ListData, or null when the chain is shorter or the
            // second link is not a message item.
            ReceivedData receivedData = null;
            if (firstItem != null)
            {
                Control item = (firstItem as ConferenceDialogControlLocation).getItemChild();
                if (item != null)
                {
                    item = (item as ConferenceDialogControlLocation).getItemChild();
                    if (item != null)
                    {
                        if (item is ConferenceDialogReceivedItem)
                        {
                            receivedData = ((ConferenceDialogReceivedItem)item).ListData;
                        }
                    }
                }
            }
            return receivedData;
        }

        private void getHistoryMsgs()
        {
        }

        private void getHistoryCombMsgs()
        {
            // Loads the conference's next batch of stored history and inserts each message at the
            // top. Once the start index reaches the list count, the see-more controls are swapped
            // for the message manager link instead.
            if (this.m_CurrentConf != null)
            {
                if (this.m_CurrentConf.HistoryCombMsgStartIndex >= m_CurrentConf.HistoryCombMsgList.Count)
                {
                    seeMoreMsgControlIsVisible(false);//查看更多消息控件不可见
                    openMsgManagerControlIsVisible(true);//打开消息管理器控件可见
                    return;
                }
                ArrayList arrayList = new ArrayList();
                // Each message goes in right after the anchor, so a batch a, b, c reads c, b, a
                // from the top. The anchor lays out everything once the whole batch is in.
                arrayList = m_CurrentConf.getHistoryCombMsgs();
                for (int i = 0; i < arrayList.Count; i++)
                {
                    IMMsgData tmpIMMsgData = (IMMsgData)arrayList[i];
                    this.onGetIMMsg(tmpIMMsgData, false);
                }
                (firstItem as ConferenceDialogControlLocation).ReLocation();
            }
        }

        /// <summary>
        /// 查看更多消息（从数据库中获取跟大量聊天记录）
        /// </summary>
        private void linkLabelSeeMoreMsg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            getHistoryCombMsgs();
        }

        /// <summary>
        /// 打开消息管理器
        /// </summary>
        private void linkLabelOpenMsgManager_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens only when no message manager form is recorded in the shared state. ShowDialog
            // blocks until the form closes, and the reference is then cleared so a later click
            // creates a fresh form.
            if (this.m_globalParam.formMessageManager == null)
            {
                this.m_globalParam.formMessageManager = new FormMessageManager(this.m_globalParam);

                // 加载删除会议控件中会议名称
                this.m_globalParam.formMessageManager.GetDelConfList();

                this.m_globalParam.formMessageManager.ShowDialog();
                this.m_globalParam.formMessageManager = null;
            }
        }

        /// <summary>
        /// 设置 查看更多消息 控件是否可见
        /// </summary>
        /// <param name="bVisible">true为可见</param>
        public void seeMoreMsgControlIsVisible(bool bVisible)
        {
            // The clock icon and link are shown or hidden together.
            this.labelClock.Visible = bVisible;
            this.linkLabelSeeMoreMsg.Visible = bVisible;
        }

        /// <summary>
        /// 设置 打开消息管理器 控件是否可见
        /// </summary>
        /// <param name="bVisible">true为可见</param>
        private void openMsgManagerControlIsVisible(bool bVisible)
        {
            this.labelOpenExplain.Visible = bVisible;
            this.linkLabelOpenMsgManager.Visible = bVisible;
        }

        /// <summary>
        /// 查看更多消息控件居中显示
        /// </summary>
        private void seeMsgPanelControlsReLocation()
        {
            // Centres the clock and link as one group with a 5-pixel gap: panel 465, clock 16 and
            // link 77 give (465 - 98) / 2 = 183, with the link at 183 + 16 + 5 = 204. The
            // explanation label and manager link are centred without a gap: (465 - 274) / 2 = 95,
            // with the link at 95 + 185 = 280.
            this.labelClock.Left = (this.panelSeeMsg.Width - (this.labelClock.Width + 5 + this.linkLabelSeeMoreMsg.Width)) / 2;
            this.linkLabelSeeMoreMsg.Left = this.labelClock.Left + this.labelClock.Width + 5;

            this.labelOpenExplain.Left = (this.panelSeeMsg.Width - (this.labelOpenExplain.Width + this.linkLabelOpenMsgManager.Width)) / 2;
            this.linkLabelOpenMsgManager.Left = this.labelOpenExplain.Left + this.labelOpenExplain.Width;
        }

        /// <summary>
        /// 查看更多消息Panel尺寸改变
        /// </summary>
        private void panelSeeMsg_SizeChanged(object sender, EventArgs e)
        {
            // Re-centred on every panel resize, which follows the control's width because the
            // panel is docked to the top.
            this.seeMsgPanelControlsReLocation();
        }

        /// <summary>
        /// 打开消息管理器控件文本改变
        /// </summary>
        private void linkLabelOpenMsgManager_TextChanged(object sender, EventArgs e)
        {
            // A new text changes the link's width, so the group is re-centred.
            this.seeMsgPanelControlsReLocation();
        }

        private void ConferenceDialogReceived_Load(object sender, EventArgs e)
        {
            // Texts are localized once the control loads.
            changeLanguage();
        }

        public void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            // Setting the manager link's text fires its TextChanged handler, which re-centres the
            // panel; the see-more link has no such handler.
            this.linkLabelSeeMoreMsg.Text = MultiLanguage.ConvertString("ConferenceDialogReceived", "SeeMoreMsg", "查看更多消息");
            this.linkLabelOpenMsgManager.Text = MultiLanguage.ConvertString("ConferenceDialogReceived", "OpenMsgManager", "打开消息管理器");
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// 修改聊天面板的昵称
        /// </summary>
        /// <param name="userInfo">用户信息</param>
        public void modChatPanelUserName(UserInfo userInfo)
        {
            // Walks the whole chain from the anchor and renames items whose sender id starts with
            // "CU_" or "UA_"; "PU_" device messages keep their names, and time bars are passed
            // over.
            if (userInfo == null || firstItem == null)
            {
                return;
            }
            ConferenceDialogControlLocation dialogControlLocation = firstItem as ConferenceDialogControlLocation;
            Control item = dialogControlLocation.getItemChild();
            while (item != null)
            {
                dialogControlLocation = item as ConferenceDialogControlLocation;
                if (item is ConferenceDialogReceivedItem)
                {
                    ConferenceDialogReceivedItem receivedItem = (ConferenceDialogReceivedItem)item;
                    if (receivedItem != null
                        && receivedItem.ListData != null
                        && !string.IsNullOrEmpty(receivedItem.ListData.m_SendDevID))
                    {
                        if (receivedItem.ListData.m_SendDevID.StartsWith("CU_")
                            || receivedItem.ListData.m_SendDevID.StartsWith("UA_"))
                        {
                            receivedItem.modChatPanelUserName(userInfo);
                        }
                    }
                    item = dialogControlLocation.getItemChild();
                }
                else
                {
                    item = dialogControlLocation.getItemChild();
                }
            }
        }

        public void modChatPanelMsgTime(GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
            // Finds the time bar whose LocalMsgId matches and updates its time from the first
            // returned message. The parts of the item after it are then stored with the server's
            // ids and times. Stops after the first match, and does nothing without an anchor or
            // when the control after the bar is not a message item.
            if (firstItem == null)
            {
                return;
            }
            ConferenceDialogControlLocation dialogControlLocation = firstItem as ConferenceDialogControlLocation;
            Control item = dialogControlLocation.getItemChild();
            while (item != null)
            {
                dialogControlLocation = item as ConferenceDialogControlLocation;
                if (item is ConferenceDialogTimeBar)
                {
                    ConferenceDialogTimeBar timeBar = (ConferenceDialogTimeBar)item;
                    if (timeBar != null
                        && localMsgId == timeBar.LocalMsgId)
                    {
                        // msgArr must hold at least one entry.
                        timeBar.modMsgTime(msgArr[0].msgSendTime);
                        item = dialogControlLocation.getItemChild();
                        if (!(item is ConferenceDialogReceivedItem))
                        {
                            return;
                        }
                        ConferenceDialogReceivedItem receivedItem = (ConferenceDialogReceivedItem)item;
                        if (receivedItem == null)
                        {
                            return;
                        }

                        // A single returned message updates only the first part.
                        if (msgArr.Length == 1)
                        {
                            AddMsgToDB(receivedItem.ListData.listData[0].singleIMMsgData.imMsg, msgArr[0]);
                        }
                        else if (msgArr.Length > 1)//合并消息的拆分消息
                        {
                            // Combined messages store each part with its position: three parts get
                            // orders 1, 2 and -1, so the last is always -1. listData must hold at
                            // least as many parts as msgArr.
                            for (int i = 0; i < msgArr.Length; i++)
                            {
                                int iCombMsgOrder;
                                if (i == (msgArr.Length - 1))
                                {
                                    iCombMsgOrder = -1;
                                }
                                else
                                {
                                    iCombMsgOrder = i + 1;
                                }
                                AddMsgToDB(receivedItem.ListData.listData[i].singleIMMsgData.imMsg, msgArr[i], iCombMsgOrder);
                            }
                        }

                        break;
                    }
                    item = dialogControlLocation.getItemChild();
                }
                else
                {
                    item = dialogControlLocation.getItemChild();
                }
            }
        }

        private void AddMsgToDB(GARNEMEX_IM_Msg localMsg, GARNEMEX_IM_Msg cmdReturnMsg, int iCombMsgOrder = 0)
        {
            // Copies the server-assigned id and send time into the local message, then stores it
            // with the default session's cuId, the current user's id and the conference id. A
            // missing session or user gives empty strings, and single messages use order 0.
            localMsg.iMsgID = cmdReturnMsg.iMsgID;
            localMsg.msgSendTime = cmdReturnMsg.msgSendTime;
            string targetDeviceId = string.Empty;
            string userAccount = string.Empty;
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                targetDeviceId = this.m_globalParam.garnemexSession.DefaultSession.cuId;
            }

            if (m_globalParam.currentUser != null)
            {
                userAccount = this.m_globalParam.currentUser.id;
            }
            OpeRecordDB.AddMsg(localMsg, targetDeviceId, userAccount, this.m_CurrentConf.id, "", "", iCombMsgOrder);
        }

        private void InitializeThread()
        {
            // The event starts non-signaled, so the thread blocks at once; m_bRun is set before
            // Start so the loop runs. As a background thread it does not keep the process alive.
            if (m_waitEvent == null)
            {
                this.m_waitEvent=new ManualResetEvent(false);
            }
            m_bRun = true;
            if (m_reLocationThread == null)
            {
                this.m_reLocationThread = new Thread(thread_poll) { IsBackground = true };
            }
            m_reLocationThread.Start();
        }
        public void FinishThread()
        {
            // The flag is cleared before the event is set, so the woken thread leaves its loop
            // after one more pass.
            m_bRun = false;
            m_waitEvent.Set();
        }
        private void thread_poll()
        {
            // Blocks until the event is set, posts one relocation to the UI thread, then sleeps 5
            // ms. The event stays set until ResetModifyUI runs, so these passes repeat every few
            // milliseconds until then.
            while (m_bRun)
            {
                this.m_waitEvent.WaitOne();
                ModifyUI();
                Thread.Sleep(5);
            }
        }
        private void ModifyUI()
        {
            // BeginInvoke needs a window handle, so nothing is posted while no handle exists.
            if (!this.IsHandleCreated)
            {
                return;
            }
            // The relocation runs on the UI thread because controls must be changed on the thread
            // that owns them. The pending control is cleared and the event reset only when a
            // control was set.
            this.BeginInvoke(new ThreadStart(delegate
                            {
                                if (m_needRelocation != null)
                                {
                                    m_needRelocation.ReLocation();
                                    ResetModifyUI();
                                }
                            }));
        }
        private void ResetModifyUI()
        {
            // Resetting makes the thread block again until the next request.
            this.m_waitEvent.Reset();
            this.m_needRelocation = null;
        }
        private void ConferenceDialogReceived_Paint(object sender, PaintEventArgs e)
        {
        }

    }
}
