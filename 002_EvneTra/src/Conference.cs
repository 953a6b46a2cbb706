/*
 * Keeps the client's in-memory view of conferences and their participants, updated from SDK
 * notifications and used to issue conference and instant-message calls. Conference owns a list of
 * Conf objects, each holding its User list and two paged caches of history messages. Notifications
 * enter through onConfNotify and are posted to the main form's UI thread. There procConfiNotify
 * updates the matching Conf and User, then calls the window objects held in MonitorGlobalParam.
 * Outgoing calls go through BVSDKAdapter with the default session, with message structs packed
 * into unmanaged memory, and history search replies fill the per-conference caches that are read
 * ten entries per page.
 */
using SelraRix;
using static SelraRix.BVUserData;
using GARNEMEX_IM_TYPE = SelraRix.GARNEMEX_IM_TYPE;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace EvneTra
{
	/// <summary>
	/// Holds the conference list and handles conference notifications and sends for one
	/// MonitorGlobalParam. Conf and User are the per-conference and per-participant records it
	/// keeps.
	/// </summary>
	public class Conference
	{
		/// <summary>
		/// One conference as the client sees it: its decoded iMode bits, its participants in
		/// userList, and caches of history messages read page by page.
		/// </summary>
		public class Conf
		{
			public enum AttendMode
			{
				Unknown,
				Invite,
				Password,
				Free
			}

			public enum Character
			{
				Creater,
				Participator,
				UnAttend
			}

			public enum Mode
			{
				Unknown,
				DiscussionGroup,
				Chairman
			}

			public enum RecordingStatus
			{
				Stopped,
				Started
			}

			public enum Status
			{
				Stopped,
				Started
			}

			public enum ConfType
			{
				///AllConf
				All_OF_CONF = 0,
				///用户创建和加入的会议
				ATTEND_CONF = 1,
				///未加入的会议
				UNATTEND_CONF = 2,
				///可管理会议
				MANAGEABLE_CONF = 3,
				///被删除的会议
				DELETE_CONF = 4,
				///发言人信息
				SPEAKER = 5
			}

			public enum CONF_MODE
			{
				///群呼会议 (GARNEMEX_CONF_MODE_CALL)
				GENERAL_CALL = 2
			}

			/// <summary>
			/// Conference id; getConf compares it case-insensitively.
			/// </summary>
			public string id;

			public string name;

			public int iTimeOut;

			/// <summary>
			/// Holds User objects. onGetUserInfo adds or updates entries matched by cuUserName and
			/// PID, and onDelUser removes the first entry with a given PID.
			/// </summary>
			public ArrayList userList;

			/// <summary>
			/// Bit field: the low four bits give mode, bits 4 to 6 give attendMode, bit 7 gives
			/// bAutoApply and bit 8 gives bAutoStart. procConfiNotify also tests the bit of value
			/// 2.
			/// </summary>
			public int iMode;

			public Character character;

			/// <summary>
			/// Nonzero means started; onConferenceStart and onConferenceStop write 1 and 0.
			/// </summary>
			public int iStatus;

			public int iRecordingStatus;

			public string recordNRUID;

			/// <summary>
			/// The login user's participant id in this conference, -1 until a notification or info
			/// reply supplies it. It is compared with participant PIDs to find the own user and the
			/// creator.
			/// </summary>
			private int pId;

			/// <summary>
			/// Set from the creator record by onConfCreate and onConferenceGetInfo; the same User
			/// object is also in userList.
			/// </summary>
			public User creater;

			public ConfType confType;

			/// <summary>
			/// Set by returnConference and cleared by leaveConference and onConferenceStop.
			/// </summary>
			public bool m_bWantReturn;

            public bool bHasRestoreListenStatus;

			private long m_RingingMsgId;

            private bool m_voiceMsgPanelVisible;

            private ArrayList m_lstHistoryMsg;	// 保存所有的历史消息，需要查询则会优先从本地查询，如果取完了再从s2查询

            private bool m_isExistInstantMsg;    // 是否存在即时消息

            private bool m_isSendHistoryMsgSearch;    // 是否发送查询过历史评价

            /// <summary>
            /// Index of the next cached history message that getHistoryMsgs will return.
            /// </summary>
            private int m_historyMsgStartIndex;

            private const int EACH_TIME_GET_HISTORY_MSG_NUMBER = 10; // 一次读取的条数(调整聊天窗口显示的条数)

            private ArrayList m_HistoryCombMsgList;   //用于聊天窗口显示的历史消息，一条为一条组合消息或一个文件或语音    

            /// <summary>
            /// Index of the next combined message that getHistoryCombMsgs returns; only that method
            /// advances it.
            /// </summary>
            private int m_historyCombMsgStartIndex;

            //保存收到的会场配置信息
            public BVUserData.UserInfoData m_confUserData;

			/// <summary>
			/// Decodes the low four bits of iMode. For iMode 0x90 the low nibble is 0, so the
			/// result is DiscussionGroup, and a nibble of 2 gives Unknown.
			/// </summary>
			public Mode mode
			{
				get
				{
					if ((iMode & 0xF) == 0)
					{
						return Mode.DiscussionGroup;
					}
					if ((iMode & 0xF) == 1)
					{
						return Mode.Chairman;
					}
					return Mode.Unknown;
				}
			}

			/// <summary>
			/// For iMode 0x90, (0x90 &gt;&gt; 4) &amp; 7 = 1, so the join mode is Password; values
			/// 3 to 7 give Unknown.
			/// </summary>
			public AttendMode attendMode
			{
				get
				{
					// Bits 4 to 6 of iMode are the join mode, matching GARNEMEX_CONF_MODE_JOIN_* (0,
					// 16, 32). For 0x1A1, (0x1A1 >> 4) & 7 = 2, so the join mode is Free.
					if ((iMode >> 4 & 7) == 0)
					{
						return AttendMode.Invite;
					}
					if ((iMode >> 4 & 7) == 1)
					{
						return AttendMode.Password;
					}
					if ((iMode >> 4 & 7) == 2)
					{
						return AttendMode.Free;
					}
					return AttendMode.Unknown;
				}
			}

			/// <summary>
			/// For iMode 0x90, bit 7 is set, so bAutoApply is true.
			/// </summary>
			public bool bAutoApply
			{
				get
				{
					// Bit 7 (128) matches GARNEMEX_CONF_MODE_APPLY_AUTOAGREE.
					if ((iMode & 0x80) == 128)
					{
						return true;
					}
					return false;
				}
			}

			public bool bAutoStart
			{
				get
				{
					// Bit 8 (256) matches GARNEMEX_CONF_MODE_START_FOREVER.
					if ((iMode & 0x100) == 256)
					{
						return true;
					}
					return false;
				}
			}

			public Status status
			{
				get
				{
					// Any nonzero iStatus counts as started, not just GARNEMEX_CONF_STATUS_STARTED.
					if (iStatus != 0)
					{
						return Status.Started;
					}
					return Status.Stopped;
				}
			}

			/// <summary>
			/// Any nonzero iRecordingStatus counts as started.
			/// </summary>
			public RecordingStatus recordingStatus
			{
				get
				{
					if (iRecordingStatus != 0)
					{
						return RecordingStatus.Started;
					}
					return RecordingStatus.Stopped;
				}
			}

			public int PID
			{
				get
				{
					return pId;
				}
				set
				{
					pId = value;
				}
			}

			public ConfType EConfType
			{
				get
				{
					return confType;
				}
				set
				{
					confType = value;
				}
			}

			public long RingingMsgId
			{
				get
				{
					return m_RingingMsgId;
				}
				set
				{
					m_RingingMsgId = value;
				}
			}

			public bool VoiceMsgPanelVisile
			{
				get
				{
					return m_voiceMsgPanelVisible;
				}
				set
				{
					m_voiceMsgPanelVisible = value;
				}
			}

			/// <summary>
			/// Starts with an empty user list and empty caches, both page indexes at 0, and PID at
			/// -1 until assigned. Name, iMode and status are filled in later by whichever handler
			/// creates the entry.
			/// </summary>
			public Conf(string id, Character cha)
			{
				this.id = id;
				userList = new ArrayList();
				m_lstHistoryMsg = new ArrayList();
				character = cha;
				pId = -1;
				m_confUserData = new BVUserData.UserInfoData();
                m_isExistInstantMsg = false;
                m_isSendHistoryMsgSearch = false;
                m_historyMsgStartIndex = 0;
                m_bWantReturn = false;

                m_HistoryCombMsgList = new ArrayList();
				m_historyCombMsgStartIndex = 0;

                bHasRestoreListenStatus = false;
				m_RingingMsgId = 0L;
				m_voiceMsgPanelVisible = false;
			}

            //历史评价相关
            #region Histrory Message Related Function
            
            // 缓存第一组历史记录
            public void AddHistoryMsg(GARNEMEX_History_IMMsg historyMsg, bool bAddToHeader = true)
            {
                // With bAddToHeader the message goes before all cached entries, which shifts every
                // index by one; raising HistoryMsgStartIndex keeps it on the same next-unread
                // entry. Without bAddToHeader the message is appended and the index is left alone.
                if (bAddToHeader)
                {
                    // 一次性查询的会议历史评价并且在内存中的历史评价也是一次性查询的，显示时按查询顺序显示
                    m_lstHistoryMsg.Insert(0, historyMsg);
                    this.HistoryMsgStartIndex++;
                }
                else
                {
                    m_lstHistoryMsg.Add(historyMsg);
                }
            }

            public void ClearHistoryMsg()
            {
                if (m_lstHistoryMsg == null)
                {
                    m_lstHistoryMsg = new ArrayList();
                }
                m_lstHistoryMsg.Clear();
            }
            
            public ArrayList HistoryMsgList
            {
                get { return m_lstHistoryMsg; }
            }

            public bool IsExistInstantMsg
            {
                get { return m_isExistInstantMsg; }
                set { m_isExistInstantMsg = value; }
            }

            public bool IsSendHistoryMsgSearch
            {
                get { return m_isSendHistoryMsgSearch; }
                set { m_isSendHistoryMsgSearch = value; }
            }

            public int HistoryMsgStartIndex
            {
                get { return m_historyMsgStartIndex; }
                set { m_historyMsgStartIndex = value; }
            }

            /// <summary>
            /// Matches by stMsg.iMsgID only, with a linear scan. OnGetHistoryMesasge uses it to
            /// drop duplicates before caching.
            /// </summary>
            public bool historyMsgIsExist(GARNEMEX_History_IMMsg historyMsg)
            {
                foreach (GARNEMEX_History_IMMsg msg in m_lstHistoryMsg)
                {

                    if (historyMsg.stMsg.iMsgID == msg.stMsg.iMsgID)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Returns the next page of up to ten cached messages and advances the index. With 25
            /// cached and the index at 0, calls return entries 0–9, then 10–19, then 20–24, then an
            /// empty list. GetRange gives a view on the cache rather than a copy, so a page should
            /// be used before the cache grows or shrinks.
            /// </summary>
            public ArrayList getHistoryMsgs()
            {
                ArrayList ret = new ArrayList();
                if (this.HistoryMsgStartIndex < this.HistoryMsgList.Count)
                {
                    if (this.HistoryMsgStartIndex + EACH_TIME_GET_HISTORY_MSG_NUMBER <= this.HistoryMsgList.Count)
                    {
                        ret = this.HistoryMsgList.GetRange(this.HistoryMsgStartIndex, EACH_TIME_GET_HISTORY_MSG_NUMBER);
                        this.HistoryMsgStartIndex += EACH_TIME_GET_HISTORY_MSG_NUMBER;
                    }
                    else
                    {
                        ret = this.HistoryMsgList.GetRange(
                            this.HistoryMsgStartIndex, this.HistoryMsgList.Count - this.HistoryMsgStartIndex);
                        this.HistoryMsgStartIndex = this.HistoryMsgList.Count;
                    }
                }
                return ret;
            }

            public ArrayList HistoryCombMsgList
            {
                get { return m_HistoryCombMsgList; }
            }

            public int HistoryCombMsgStartIndex
            {
                get { return m_historyCombMsgStartIndex; }
            }

            /// 缓存第二组历史记录
            public void AddHistoryCombMsg(ArrayList historyMsgList)
            {
                // Packs one group of history records into a single IMMsgData marked HISTORY. The
                // target, source and account ids are overwritten on each pass, so the last
                // record's values are kept. An empty list leaves them unset and adds an empty
                // array.
                IMMsgData historyMsgData = new IMMsgData();

                GARNEMEX_IM_Msg[] pImMsgs =
                    new GARNEMEX_IM_Msg[historyMsgList.Count];
                for (int i = 0; i < historyMsgList.Count; i++)
                {
                    GARNEMEX_History_IMMsg historyMsg = (GARNEMEX_History_IMMsg)historyMsgList[i];
                    pImMsgs[i] = new GARNEMEX_IM_Msg();
                    pImMsgs[i] = historyMsg.stMsg;
                    historyMsgData.targetId = historyMsg.szConfID;
                    historyMsgData.sourceId = historyMsg.szSendDevID;
                    historyMsgData.userAccount = historyMsg.szSendUserID;
                }
                historyMsgData.Msg_TimeType = IMMsgData.IM_MSG_TIME_TYPE.HISTORY;

                historyMsgData.Add_IMMsgDataList(pImMsgs);
                // Each added IMMsgData is one entry of the comb list, so a page of ten holds ten
                // groups, not ten raw messages.
                m_HistoryCombMsgList.Add(historyMsgData);
            }

            /// <summary>
            /// Pages through combined groups the same way getHistoryMsgs does. It writes the
            /// private index directly because HistoryCombMsgStartIndex has no setter.
            /// </summary>
            public ArrayList getHistoryCombMsgs()
            {
                ArrayList ret = new ArrayList();
                if (this.HistoryCombMsgStartIndex < this.HistoryCombMsgList.Count)
                {
                    if (this.HistoryCombMsgStartIndex + EACH_TIME_GET_HISTORY_MSG_NUMBER <= this.HistoryCombMsgList.Count)
                    {
                        ret = this.HistoryCombMsgList.GetRange(this.HistoryCombMsgStartIndex, EACH_TIME_GET_HISTORY_MSG_NUMBER);
                        this.m_historyCombMsgStartIndex += EACH_TIME_GET_HISTORY_MSG_NUMBER;
                    }
                    else
                    {
                        ret = this.HistoryCombMsgList.GetRange(
                            this.HistoryCombMsgStartIndex, this.HistoryCombMsgList.Count - this.HistoryCombMsgStartIndex);
                        this.m_historyCombMsgStartIndex = this.HistoryCombMsgList.Count;
                    }
                }
                return ret;
            }
            #endregion Histrory Message Related Function
        }

        /// <summary>
        /// One participant of a conference, either Pu or Client. Within a conference it is
        /// identified by cuUserName together with PID.
        /// </summary>
        public class User
        {
            public enum Status
            {
                LEAVED,
                INSEAT,
                SPEAKING,
                UNKNOWN,
                OFFLINE
            }

            public enum Type
            {
                Pu,
                Client
            }

            /// <summary>
            /// Participant id; onGetUserInfo picks Type from its prefix, with CU_ or UA_ giving
            /// Client and PU_ giving Pu.
            /// </summary>
            public string id;

            public string cuIp;

            public string cuUserName;

            public string memberName;

            public string aliasName;

            /// <summary>
            /// Participant id within the conference; compared with Conf.PID to find the login user
            /// and the creator.
            /// </summary>
            public int PID;

            /// <summary>
            /// Applier id; getUser and getConfUser treat a nonzero match as identifying the user.
            /// </summary>
            public int applyID;

            public Type type;

            /// <summary>
            /// Defaults to LEAVED, the first enum value, until StatusCode is set.
            /// </summary>
            private Status m_status;

            public int volume;

            /// <summary>
            /// Power bits read by IsAdmin (1) and IsModetator (2), the same values as the
            /// GARNEMEX_CONF_PARTICIPATOR_POWER_* constants.
            /// </summary>
            public int iPower;

            public int mediaDir;

            /// <summary>
            /// Owning conference. UserStatus reads it, so it must be set, as the three-argument
            /// constructor does.
            /// </summary>
            public Conf parent;

            /// <summary>
            /// Tag bits; DefaultConf tests value 2, the same as
            /// GARNEMEX_CONF_PARTICIPATOR_TAG_DEFAULT.
            /// </summary>
            public int iTag;

			/// <summary>
			/// Bit value 8 allows listening and bit value 4 allows speaking. A mediaDir of 12
			/// allows both, 4 allows speaking only, and 8 allows listening only.
			/// </summary>
			public static bool Listen(int mediaDir)
			{
				return (mediaDir & 8) != 0;
			}

			public static bool Speak(int mediaDir)
			{
				return (mediaDir & 4) != 0;
			}

			public bool IsAdmin
			{
				get
				{
					return (iPower & 1) == 1;
				}
			}

			public bool IsModetator
			{
				get
				{
					return (iPower & 2) == 2;
				}
			}

			/// <summary>
			/// A stopped conference reports every participant as LEAVED, whatever m_status holds,
			/// so onConferenceStop changes the shown status of all its users at once.
			/// </summary>
			public Status UserStatus
			{
				get
				{
					if (parent.status == Conference.Conf.Status.Stopped)
					{
						return Status.LEAVED;
					}
					return m_status;
				}
			}

			/// <summary>
			/// Uses the numbering of GARNEMEX_CONF_PARTICIPATOR_STATUS_*: 1 is LEAVED, 2 is INSEAT
			/// and 3 is SPEAKING. OFFLINE and UNKNOWN both read back as 0. The setter turns any
			/// other value, including -1, into OFFLINE, so UNKNOWN is never set through it.
			/// </summary>
			public int StatusCode
			{
				get
				{
					switch (m_status)
					{
					case Status.INSEAT:
						return 2;
					case Status.SPEAKING:
						return 3;
					case Status.LEAVED:
						return 1;
					default:
						return 0;
					}
				}
				set
				{
					switch (value)
					{
					case 3:
						m_status = Status.SPEAKING;
						break;
					case 2:
						m_status = Status.INSEAT;
						break;
					case 1:
						m_status = Status.LEAVED;
						break;
					default:
						m_status = Status.OFFLINE;
						break;
					}
				}
			}

			public bool AllowListen => Listen(mediaDir);

			public bool AllowSpeak => Speak(mediaDir);

			public bool DefaultConf => (iTag & 2) == 2;

			/// <summary>
			/// Returns the part before the first "(": "user(ip)" gives "user", and text without "("
			/// gives "".
			/// </summary>
			public static string GetCuUsrNameFromText(string cuText)
			{
				int num = cuText.IndexOf("(");
				if (num < 0)
				{
					return "";
				}
				return cuText.Substring(0, num);
			}

			/// <summary>
			/// Reads between the last "(" and the last ")", so it works on both text formats built
			/// below: "user(acc)" gives "acc", and "name[|](id)&lt;ip&gt;" gives "id". Missing
			/// brackets, ")" before "(", or empty brackets such as "user()" give "".
			/// </summary>
			public static string GetCuUsrAccountFromText(string cuText)
			{
				int num = cuText.LastIndexOf("(");
				int num2 = cuText.LastIndexOf(")");
				int num3 = num2 - 1 - num;
				if (num < 0 || num2 < 0 || num3 <= 0)
				{
					return "";
				}
				return cuText.Substring(num + 1, num3);
			}

			/// <summary>
			/// Takes everything after the first "(" and drops the last character, so "user(ip)"
			/// gives "ip". Without "(", IndexOf returns -1, so the whole text minus its last
			/// character is returned.
			/// </summary>
			public static string GetCuIpFromText(string cuText)
			{
				string text = cuText.Substring(cuText.IndexOf("(") + 1);
				return text.Remove(text.Length - 1);
			}

			public static string GetCuTextFromIpUsrName(string usrName, string ip)
			{
				return usrName + "(" + ip + ")";
			}

			/// <summary>
			/// Online entries get the ip in angle brackets after the id; offline entries end at the
			/// id's closing bracket.
			/// </summary>
			public static string GetCuTextFromIpUsrName_New(string usrName, string userId, string ip, bool isOnline)
			{
				if (isOnline)
				{
					return usrName + "[|](" + userId + ")<" + ip + ">";
				}
				return usrName + "[|](" + userId + ")";
			}

			/// <summary>
			/// Uses the same format as GetCuTextFromIpUsrName, so GetCuUsrNameFromText and
			/// GetCuIpFromText take it apart again.
			/// </summary>
			public string CuItemText => cuUserName + "(" + cuIp + ")";

            /// <summary>
            /// Leaves type, parent and volume at their defaults, and UserStatus needs parent.
            /// </summary>
            public User(string id)
            {
                this.id = id;
            }

            /// <summary>
            /// Used by onGetUserInfo, which overwrites the default volume with the reported iVolume
            /// right after construction.
            /// </summary>
            public User(string id, Type type, Conf conf)
			{
				this.id = id;
				this.type = type;
				parent = conf;
				// Default volume, equal to GARNEMEX_CONF_DEFAULT_VOLUME.
				volume = 128;
			}

			
		}

		/// <summary>
		/// Chooses whether deleteConference asks the SDK to delete the conference or only to exit
		/// it.
		/// </summary>
		public enum EExitStyle
		{
			EXIT,
			DELETE
		}

		/// <summary>
		/// Signature of procConfiNotify, used to post it through BeginInvoke.
		/// </summary>
		public delegate void OnParticipatorInfo(int submethod, string confId, object info);

		public const int GARNEMEX_CONF_MODE_RESUMING = -2;

		public const int GARNEMEX_CONF_MODE_SPEAK_UNKNOWN = -1;

		public const int GARNEMEX_CONF_MODE_SPEAK_DISCUSSIONGROUP = 0;

		public const int GARNEMEX_CONF_MODE_SPEAK_CHAIRMAN = 1;

		public const int GARNEMEX_CONF_MODE_SPEAK_PUBLIC = 2;

		/// <summary>
		/// The JOIN, APPLY and START values are the iMode bits that Conf.attendMode, bAutoApply and
		/// bAutoStart decode.
		/// </summary>
		public const int GARNEMEX_CONF_MODE_JOIN_INVITE = 0;

		public const int GARNEMEX_CONF_MODE_JOIN_PASSWORD = 16;

		public const int GARNEMEX_CONF_MODE_JOIN_FREE = 32;

		public const int GARNEMEX_CONF_MODE_APPLY_NEEDAGREE = 0;

		public const int GARNEMEX_CONF_MODE_APPLY_AUTOAGREE = 128;

		public const int GARNEMEX_CONF_MODE_START_STOPADMIN = 0;

		public const int GARNEMEX_CONF_MODE_START_FOREVER = 256;

		public const int GARNEMEX_ONLINE_STATUS_OFFLINE = 0;

		public const int GARNEMEX_ONLINE_STATUS_ONLINE = 1;

		/// <summary>
		/// Values 1 to 3 are the ones User.StatusCode maps; -1 and 0 both become OFFLINE when set.
		/// </summary>
		public const int GARNEMEX_CONF_PARTICIPATOR_STATUS_UNKNOWN = -1;

		public const int GARNEMEX_CONF_PARTICIPATOR_STATUS_OFFLINE = 0;

		public const int GARNEMEX_CONF_PARTICIPATOR_STATUS_ONLINE_LEAVED = 1;

		public const int GARNEMEX_CONF_PARTICIPATOR_STATUS_ONLINE_INSEAT = 2;

		public const int GARNEMEX_CONF_PARTICIPATOR_STATUS_ONLINE_SPEAKING = 3;

		public const int GARNEMEX_CONF_DEFAULT_VOLUME = 128;

		public const int GARNEMEX_CONF_STATUS_STARTED = 1;

		public const int GARNEMEX_CONF_STATUS_STOPPED = 0;

		public const int GARNEMEX_CONF_PARTICIPATOR_POWER_ADMIN = 1;

		public const int GARNEMEX_CONF_PARTICIPATOR_POWER_MODETATOR = 2;

		public const int iTimeOutDispitch = 7200;

		public const int GARNEMEX_CONF_PARTICIPATOR_TAG_INVALID = 0;

		public const int GARNEMEX_CONF_PARTICIPATOR_TAG_RELOGIN = 1;

		public const int GARNEMEX_CONF_PARTICIPATOR_TAG_DEFAULT = 2;

		/// <summary>
		/// Every Conf this instance knows. Handlers add to it, remove from it on delete, and clear
		/// it on exit or disconnect; ConfList exposes this same list, not a copy.
		/// </summary>
		private ArrayList m_ConfList;

		private MonitorGlobalParam m_globalParam;

		/// <summary>
		/// A WinForms timer, so Tick runs on the UI thread.
		/// </summary>
		private Timer m_notifyTimer;

		/// <summary>
		/// Conference whose panels the timer refreshes; set by the PU branch of procConfiNotify.
		/// </summary>
		private Conf m_refreshConf;

		/// <summary>
		/// Created on first use in onConfNotify and reused after that.
		/// </summary>
		private OnParticipatorInfo m_onConfNotify;

		public ArrayList ConfList => m_ConfList;

		/// <summary>
		/// The timer is set to 1000 ms but not started here; procConfiNotify starts it.
		/// </summary>
		public Conference(MonitorGlobalParam global)
		{
			m_globalParam = global;
			m_ConfList = new ArrayList();
			m_notifyTimer = new Timer();
			m_notifyTimer.Interval = 1000;
			m_notifyTimer.Tick += notifyTimer_Tick;
			m_refreshConf = null;
		}

		/// <summary>
		/// One-shot refresh: redraws m_refreshConf in the left and right panels and then stops.
		/// Several PU status updates arriving within the second therefore lead to a single refresh.
		/// </summary>
		private void notifyTimer_Tick(object sender, EventArgs e)
		{
			if (m_refreshConf != null)
			{
				m_globalParam.conferenceLeft.refreshCurrentConf(m_refreshConf);
				m_globalParam.conferenceRight.freshDialogName(m_refreshConf);
			}
			m_notifyTimer.Stop();
		}

		/// <summary>
		/// Without a session the list is only cleared. Otherwise the SDK is asked to delete the
		/// conferences this client created and to exit those it joined, and UnAttend entries get no
		/// call. The list is cleared in every case.
		/// </summary>
		public void exitConference()
		{
			if (m_globalParam.garnemexSession.DefaultSession != null)
			{
				foreach (Conf mConf in m_ConfList)
				{
					if (mConf.character == Conf.Character.Creater)
					{
						BVSDKAdapter.ManagedLayer_ConfDelete(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(mConf.id));
					}
					else if (mConf.character == Conf.Character.Participator)
					{
						BVSDKAdapter.ManagedLayer_ConfExit(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(mConf.id));
					}
				}
			}
			m_ConfList.Clear();
		}

		/// <summary>
		/// Returns false with no SDK call when the id is unknown. It reads DefaultSession directly,
		/// so a session must exist. The entry is removed locally right after the request is sent,
		/// and the SDK result is not checked.
		/// </summary>
		public bool deleteConference(string confId, EExitStyle eStyle)
		{
			Conf conf = getConf(confId);
			if (conf != null)
			{
				if (eStyle == EExitStyle.DELETE)
				{
					BVSDKAdapter.ManagedLayer_ConfDelete(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId));
				}
				else if (eStyle == EExitStyle.EXIT)
				{
					BVSDKAdapter.ManagedLayer_ConfExit(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId));
				}
				m_ConfList.Remove(conf);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Linear search, case-insensitive under the current culture; returns the first match or
		/// null.
		/// </summary>
		public Conf getConf(string confId)
		{
			foreach (Conf mConf in m_ConfList)
			{
				if (mConf.id.Equals(confId, StringComparison.CurrentCultureIgnoreCase))
				{
					return mConf;
				}
			}
			return null;
		}

		/// <summary>
		/// Ids starting with PU_ match on id alone. Otherwise the cuUserName must end with usrName,
		/// and then an exact id or a nonzero applier id equal to iApplierID returns at once. If
		/// neither matches, the last suffix match in the list is returned, or null. For example,
		/// with users "xuser" and "user" and usrName "user", both qualify, so the later one wins
		/// when no id matches.
		/// </summary>
		public User getUser(Conf conf, string userId, string usrName, int iApplierID)
		{
			if (conf == null || userId == null)
			{
				return null;
			}
			User user = null;
			foreach (User user2 in conf.userList)
			{
				if (userId.StartsWith("PU_"))
				{
					if (user2.id.Equals(userId, StringComparison.CurrentCultureIgnoreCase))
					{
						return user2;
					}
					continue;
				}
				if (user2.cuUserName.EndsWith(usrName, StringComparison.CurrentCultureIgnoreCase))
				{
					if (user2.id.Equals(userId, StringComparison.CurrentCultureIgnoreCase) || (iApplierID == user2.applyID && iApplierID != 0))
					{
						return user2;
					}
					user = user2;
				}
			}
			return user;
		}

		public User getLoginUser(Conf conf)
		{
			if (conf == null)
			{
				return null;
			}
			// Finds the own participant using the session cuId, currentUser.id and the session's
			// applyId, so a session must exist.
			return getUser(conf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId);
		}

		/// <summary>
		/// Maps base infos to Conf objects for display. Known ids return the stored instance,
		/// updated in place. Unknown ids get a new UnAttend Conf that is not added to m_ConfList,
		/// so getConf will not find it.
		/// </summary>
		public ArrayList onGetConfListDoTranslate(ArrayList confList)
		{
			ArrayList arrayList = new ArrayList();
            foreach (GARNEMEX_Conf_BaseInfo item in confList)
            {
                Conf conf = getConf(item.szID);
                if (conf == null)
                {
                    conf = new Conf(item.szID, Conf.Character.UnAttend);
                }

                conf.name = item.szName;
                conf.iMode = item.iMode;
                conf.iStatus = item.iConfStatus;
                conf.iTimeOut = item.iTimeOut;
                arrayList.Add(conf);
            }
            return arrayList;
        }

		/// <summary>
		/// An existing entry keeps its character, and a new one is added as Creater. onGetUserInfo
		/// also puts the creator in userList, and the conference PID becomes the creator's.
		/// </summary>
		public Conf onConfCreate(GARNEMEX_Conf_BaseInfo confInfo, GARNEMEX_Conf_Participator_Info creater)
		{
			Conf conf = getConf(confInfo.szID);
			if (conf == null)
			{
				conf = new Conf(confInfo.szID, Conf.Character.Creater);
				m_ConfList.Add(conf);
			}
			conf.iMode = confInfo.iMode;
			conf.name = confInfo.szName;
			conf.iStatus = confInfo.iConfStatus;
			conf.PID = creater.iPID;
            conf.iTimeOut = confInfo.iTimeOut;
			conf.creater = onGetUserInfo(conf, creater);
			return conf;
		}

		/// <summary>
		/// Marks a known conference as joined; unknown ids return null and nothing is added.
		/// </summary>
		public Conf onConfJoint(string confId)
		{
			Conf conf = getConf(confId);
			if (conf == null)
			{
				return null;
			}
			conf.character = Conf.Character.Participator;
			return conf;
		}

		/// <summary>
		/// Runs on the UI thread after onConfNotify posts it. It updates the conference and its
		/// users for one notification and tells the panels. For some submethods it ends with a
		/// login/logout notice that carries the user's status from before the update.
		/// </summary>
		private void procConfiNotify(int submethod, string confId, object info)
		{
			if (m_globalParam.garnemexSession.DefaultSession == null)
			{
				return;
			}
			// info2 stays at its default when info is another type; submethod 70145 casts info
			// itself.
			GARNEMEX_Conf_Participator_Info info2 = default(GARNEMEX_Conf_Participator_Info);
			if (info is GARNEMEX_Conf_Participator_Info)
			{
				info2 = (GARNEMEX_Conf_Participator_Info)info;
			}
			Conf conf = getConf(confId);
			// An unknown conference is created only for submethod 140804 when the participant is
			// this client: same id as the session cuId, same user name as currentUser.id, and same
			// applier id. Anything else for an unknown conference is dropped, including the final
			// login/logout notice.
			if (conf == null)
			{
				if (submethod != 140804 || !info2.szID.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase) || !info2.szUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase) || info2.iApplierID != m_globalParam.garnemexSession.DefaultSession.applyId)
				{
					return;
				}
				conf = new Conf(confId, Conf.Character.Participator);
				onGetUserInfo(conf, info2);
				conf.PID = info2.iPID;
				m_ConfList.Add(conf);
				// Two info requests are sent, with target index 1 and then 3.
				BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 1);
				BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 3);
			}
			else
			{
				// Status the user had before this notification; it stays -2 when no earlier record
				// was found.
				int num = -2;
				User user = null;
				switch (submethod)
				{
                    case 140804:
					{
						// Adds or updates the participant first, so userList already holds it
						// before the checks below.
						User user2 = onGetUserInfo(conf, info2);

						// Same three-part test as for an unknown conference: the participant is
						// this client.
						if (info2.szID.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase) &&
							info2.szUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase) &&
                            info2.iApplierID == m_globalParam.garnemexSession.DefaultSession.applyId)
                        {
							BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 1);
							BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 3);
							// onReturnConf runs before PID and character are updated, so it still
							// sees their previous values.
							m_globalParam.conferenceLeft.onReturnConf(conf);
							conf.PID = info2.iPID;
							conf.character = Conf.Character.Participator;
						}
						else if (user2 != null)
						{
							m_globalParam.conferenceLeft.onUserJoint(user2);
							// A participant missing from the global user list gets a lookup,
							// passing a fresh UserInfoData that carries conf and the type
							// Confrence; this replaces m_confUserData each time.
							if (m_globalParam.userGroupInfo.findUserFromAllUserList(user2.cuUserName) == null)
							{
								conf.m_confUserData = new UserInfoData();
								conf.m_confUserData.m_Type = UserInfoType.Confrence;
								conf.m_confUserData.m_Obj = conf;
								m_globalParam.userGroupInfo.CmdGetNotLinkUserInfo(user2.cuUserName, conf.m_confUserData);
							}
						}
						break;
					}
					case 140809:
						// The old status is read before onGetUserInfo overwrites it with
						// info2.iStatus.
						user = GetUser(conf, info2);
						if (user != null)
						{
							num = user.StatusCode;
						}
						User user3 = onGetUserInfo(conf, info2);
						if (user3 != null)
						{
							m_globalParam.conferenceLeft.onUserJoint(user3);
							// The conference PID is taken from this participant when no current
							// user is set or when the participant is this client.
							if (m_globalParam.currentUser == null || (user3.id.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase) && user3.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase) && user3.applyID == m_globalParam.garnemexSession.DefaultSession.applyId))
							{
								conf.PID = info2.iPID;
							}
						}
						break;
					case 140805:
					case 140810:
						user = GetUser(conf, info2);
						if (user != null)
						{
							num = user.StatusCode;
						}
						// onDelUser removes by PID alone, not by name.
						onDelUser(conf, info2);
						m_globalParam.conferenceLeft.onDeleteUser(confId, info2);
						m_globalParam.dispitchWindow.onDeleteUser(confId, info2);
						if (m_globalParam.generalCallWindow != null)
						{
							m_globalParam.generalCallWindow.onDeleteUser(confId, info2);
						}
						// If the removed participant has this client's user name and the
						// conference's PID, the conference becomes UnAttend.
						if (info2.szUserName.Equals(m_globalParam.currentUser.id) && info2.iPID == conf.PID)
						{
							conf.character = Conf.Character.UnAttend;
						}
						break;
					case 140806:
					case 140807:
					case 140808:
					case 140811:
					case 140812:
						{
							user = GetUser(conf, info2);
							if (user != null)
							{
								num = user.StatusCode;
							}
							// For a conference with the iMode bit of value 2 (the value of
							// CONF_MODE.GENERAL_CALL), 140806 about an unknown participant is
							// ignored. This uses return, not break, so the login/logout notice at
							// the end is skipped too.
							if ((conf.iMode & 2) > 0 && submethod == 140806 && user == null)
							{
								return;
							}
							User user4 = onGetUserInfo(conf, info2);
							if (user4 == null)
							{
								break;
							}
							user4.StatusCode = info2.iStatus;
							user4.iPower = info2.iPower;
							user4.mediaDir = info2.iAllowedMediaDir;
							user4.aliasName = info2.szAliasName;
							user4.iTag = info2.iTag;
							m_globalParam.conferenceLeft.refreshCurrentConf(conf);
							// The same bit picks the targets: the left panel and general call
							// window when it is set, and the right panel and dispitchWindow
							// otherwise.
							if ((conf.iMode & 2) > 0)
							{
								m_globalParam.conferenceLeft.OnStartOrEndSpeak(user4, submethod);
								if (m_globalParam.generalCallWindow != null)
								{
									m_globalParam.generalCallWindow.onMonUser(user4, submethod);
								}
							}
							else
							{
								m_globalParam.conferenceRight.onMonUser(user4, submethod);
								m_globalParam.dispitchWindow.onMonUser(user4, submethod);
							}
							break;
						}
					case 140813:
					case 140814:
					case 140815:
						// Only the first matching participant is updated; the break below runs
						// only after a match, because mismatches continue.
						foreach (User confUser in conf.userList)
						{
							// PU participants match on id. They are refreshed through the
							// one-second timer, and only when this conference is the current one
							// in the left panel. Others match on user name and PID, take a new id
							// and applier id, and are refreshed at once.
							if (info2.szID.StartsWith("PU_"))
							{
								if (!confUser.id.Equals(info2.szID, StringComparison.CurrentCultureIgnoreCase))
								{
									continue;
								}
								confUser.StatusCode = info2.iStatus;
								confUser.iTag = info2.iTag;
								if (conf == m_globalParam.conferenceLeft.CurrentConf)
								{
									m_refreshConf = conf;
									m_notifyTimer.Start();
								}
							}
							else
							{
								if (!confUser.cuUserName.Equals(info2.szUserName, StringComparison.CurrentCultureIgnoreCase) || confUser.PID != info2.iPID)
								{
									continue;
								}
								num = confUser.StatusCode;
								confUser.StatusCode = info2.iStatus;
								confUser.aliasName = info2.szAliasName;
								confUser.id = info2.szID;
								confUser.applyID = info2.iApplierID;
								confUser.iTag = info2.iTag;
								m_globalParam.conferenceLeft.refreshCurrentConf(conf);
								m_globalParam.conferenceRight.freshDialogName(conf);
								m_refreshConf = conf;
							}
							break;
						}
						break;
					case 140801:
						// Removes the conference locally, then tells the left panel,
						// dispitchWindow and, if open, the general call window.
						m_ConfList.Remove(conf);
						m_globalParam.conferenceLeft.onConfDeleted(conf);
						m_globalParam.dispitchWindow.onDeleteConf(conf.id);
						if (m_globalParam.generalCallWindow != null)
						{
							m_globalParam.generalCallWindow.OndeleteConf(conf.id);
						}
						break;
					case 140802:
						onConferenceStart(conf.id);
						m_globalParam.conferenceLeft.refreshCurrentConf(conf);
						break;
					case 140803:
						onConferenceStop(conf.id);
						m_globalParam.conferenceLeft.refreshCurrentConf(conf);
						break;
					case 70145:
					{
						// For this submethod info is a GARNEMEX_Conf_BaseInfo; a value of any
						// other type makes this cast throw InvalidCastException.
						GARNEMEX_Conf_BaseInfo garneMex_Conf_BaseInfo = (GARNEMEX_Conf_BaseInfo)info;
						// A mode change triggers a fresh info request, with target index 1 when
						// tab 0 of the left panel is selected and 3 otherwise. Name, mode and
						// recording status are updated either way.
						if (conf.iMode != garneMex_Conf_BaseInfo.iMode)
						{
							if (m_globalParam.conferenceLeft.GetTabCtrlSelectedTab == 0)
							{
								BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 1);
							}
							else
							{
								BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 3);
							}
						}
						conf.iMode = garneMex_Conf_BaseInfo.iMode;
						conf.name = garneMex_Conf_BaseInfo.szName;
						conf.iRecordingStatus = garneMex_Conf_BaseInfo.iRecordStatus;
						m_globalParam.conferenceLeft.refreshCurrentConf(conf);
						break;
					}
				}
				// Only these five submethods send the login/logout notice; 140805, 140815 and the
				// others do not. num is the pre-update status, or -2.
				if (submethod == 140806 || submethod == 140810 || submethod == 140809 || submethod == 140813 || submethod == 140814)
				{
					if (m_globalParam.p2pTalk != null)
					{
						m_globalParam.p2pTalk.OnConfUserLoginOut(info2);
					}
					m_globalParam.conferenceLeft.OnConfUserLoginOut(conf, info2, submethod, num);
				}
			}
		}

		/// <summary>
		/// Posts procConfiNotify to the main form's thread with BeginInvoke, so it runs later and
		/// this call returns at once. If the form is missing or has no handle yet, the notification
		/// is dropped.
		/// </summary>
		public void onConfNotify(int submethod, string confId, object info)
		{
			if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
			{
				if (m_onConfNotify == null)
				{
					m_onConfNotify = procConfiNotify;
				}
				m_globalParam.mainForm.BeginInvoke(m_onConfNotify, submethod, confId, info);
			}
		}

		/// <summary>
		/// Lookup only: cuUserName (case-insensitive) and PID must both match, and nothing is
		/// added.
		/// </summary>
		public User GetUser(Conf conf, GARNEMEX_Conf_Participator_Info info)
		{
			if (conf != null && conf.userList != null)
			{
				foreach (User user in conf.userList)
				{
					if (user.cuUserName.Equals(info.szUserName, StringComparison.CurrentCultureIgnoreCase) && user.PID == info.iPID)
					{
						return user;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Updates and returns the participant with the same cuUserName and PID, or else creates
		/// one. A new participant's type comes from its id prefix: CU_ or UA_ gives Client, PU_
		/// gives Pu, and any other prefix returns null without adding anything. The update path
		/// ignores the prefix and leaves id and memberName unchanged. conf must not be null.
		/// </summary>
		public User onGetUserInfo(Conf conf, GARNEMEX_Conf_Participator_Info info)
		{
			User.Type type = User.Type.Client;
			User user;
			foreach (User item in conf.userList)
			{
				if (!item.cuUserName.Equals(info.szUserName, StringComparison.CurrentCultureIgnoreCase) || item.PID != info.iPID)
				{
					continue;
				}
				item.mediaDir = info.iAllowedMediaDir;
				item.cuIp = info.szAddr;
				item.StatusCode = info.iStatus;
				item.volume = info.iVolume;
				item.iPower = info.iPower;
				item.aliasName = info.szAliasName;
				item.applyID = info.iApplierID;
				item.iTag = info.iTag;
				return item;
			}
			if (info.szID.StartsWith("CU_") || info.szID.StartsWith("UA_"))
			{
				type = User.Type.Client;
			}
			else if (info.szID.StartsWith("PU_"))
			{
				type = User.Type.Pu;
			}
			else
			{
				return null;
			}
			user = new User(info.szID, type, conf);
			user.mediaDir = info.iAllowedMediaDir;
			user.cuUserName = info.szUserName;
			user.memberName = info.szMemberName;
			user.cuIp = info.szAddr;
			user.StatusCode = info.iStatus;
			user.applyID = info.iApplierID;
			user.PID = info.iPID;
			user.volume = info.iVolume;
			user.iPower = info.iPower;
			user.aliasName = info.szAliasName;
			user.iTag = info.iTag;
			conf.userList.Add(user);
			return user;
		}

		public Conf onDelUser(string confId, GARNEMEX_Conf_Participator_Info info)
		{
			Conf conf = getConf(confId);
			if (conf == null)
			{
				return null;
			}
			onDelUser(conf, info);
			return conf;
		}

		/// <summary>
		/// Removes the first participant with info's PID. The break is needed because removing from
		/// an ArrayList while enumerating it makes the next MoveNext throw.
		/// </summary>
		public void onDelUser(Conf conf, GARNEMEX_Conf_Participator_Info info)
		{
			foreach (User user in conf.userList)
			{
				if (user.PID == info.iPID)
				{
					conf.userList.Remove(user);
					break;
				}
			}
		}

		/// <summary>
		/// Updates only mediaDir and status of a participant matched by name and PID. Returns null
		/// when the conference or the participant is unknown.
		/// </summary>
		public User onModUser(string confId, GARNEMEX_Conf_Participator_Info info)
		{
			Conf conf = getConf(confId);
			if (conf == null)
			{
				return null;
			}
			foreach (User user in conf.userList)
			{
				if (user.cuUserName.Equals(info.szUserName, StringComparison.CurrentCultureIgnoreCase) && user.PID == info.iPID)
				{
					user.mediaDir = info.iAllowedMediaDir;
					user.StatusCode = info.iStatus;
					return user;
				}
			}
			return null;
		}

		/// <summary>
		/// Looks the id up through m_globalParam.conference, then marks the conference started and
		/// requests fresh info with index 1.
		/// </summary>
		public Conf onConferenceStart(string confId)
		{
			Conf conf = m_globalParam.conference.getConf(confId);
			if (conf != null)
			{
				conf.iStatus = 1;
				BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 1);
			}
			return conf;
		}

		/// <summary>
		/// Also clears m_bWantReturn. With iStatus at 0, User.UserStatus reads LEAVED for every
		/// user in the conference.
		/// </summary>
		public Conf onConferenceStop(string confId)
		{
			Conf conf = m_globalParam.conference.getConf(confId);
			if (conf != null)
			{
				conf.iStatus = 0;
				conf.m_bWantReturn = false;
				BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), 1);
			}
			return conf;
		}

		/// <summary>
		/// Only mode and name change; status and participants stay as they are.
		/// </summary>
		public Conf onConferenceModify(GARNEMEX_Conf_BaseInfo info)
		{
			Conf conf = getConf(info.szID);
			if (conf == null)
			{
				return null;
			}
			conf.iMode = info.iMode;
			conf.name = info.szName;
			return conf;
		}

		/// <summary>
		/// A new id is stored as UnAttend with EConfType cast from iTargetIndex. A known one
		/// becomes a Participator with ATTEND_CONF, and its users are cleared. Then the creator and
		/// participants are added, the own user's PID is copied to the conference, and if it equals
		/// the creator's iPID the conference becomes Creater. For example, own PID 5 and creator
		/// iPID 5 give Creater.
		/// </summary>
		public Conf onConferenceGetInfo(SndCmdEventHandler.ConferenceInfo info, int iTargetIndex)
		{
			Conf conf = getConf(info.baseInfo.szID);
			if (conf == null)
			{
				conf = new Conf(info.baseInfo.szID, Conf.Character.UnAttend);
				conf.EConfType = (Conf.ConfType)iTargetIndex;
				m_ConfList.Add(conf);
			}
			else
			{
				conf.character = Conf.Character.Participator;
				if (conf.EConfType != Conf.ConfType.ATTEND_CONF)
				{
					conf.EConfType = Conf.ConfType.ATTEND_CONF;
				}
				// Without this clear, onGetUserInfo would merge the reply into the old list and
				// keep participants that are gone.
				conf.userList.Clear();
			}
			conf.iMode = info.baseInfo.iMode;
			conf.name = info.baseInfo.szName;
			conf.iStatus = info.baseInfo.iConfStatus;
			conf.iRecordingStatus = info.baseInfo.iRecordStatus;
			conf.recordNRUID = info.baseInfo.szRecordNRUID;
            conf.iTimeOut = info.baseInfo.iTimeOut;
            conf.creater = onGetUserInfo(conf, info.creator);
			foreach (GARNEMEX_Conf_Participator_Info participator in info.participators)
			{
				onGetUserInfo(conf, participator);
			}
			// If the own user is not found, PID keeps its earlier value, which is -1 for a new
			// entry.
			User user = getUser(conf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId);
			if (user != null)
			{
				conf.PID = user.PID;
			}
			if (conf.PID == info.creator.iPID)
			{
				conf.character = Conf.Character.Creater;
			}
			return conf;
		}

		/// <summary>
		/// Changes only the volume of the first participant matched by name and PID; unknown ids
		/// are ignored.
		/// </summary>
		public void onConfParticipatorVolumeChange(string confId, GARNEMEX_Conf_Participator_Info info)
		{
			Conf conf = m_globalParam.conference.getConf(confId);
			if (conf == null)
			{
				return;
			}
			foreach (User user in conf.userList)
			{
				if (user.cuUserName.Equals(info.szUserName, StringComparison.CurrentCultureIgnoreCase) && user.PID == info.iPID)
				{
					user.volume = info.iVolume;
					break;
				}
			}
		}

		/// <summary>
		/// Sets m_bWantReturn before sending the request; leaveConference and onConferenceStop
		/// clear it.
		/// </summary>
		public void returnConference(Conf conf)
		{
			conf.m_bWantReturn = true;
			returnConference(conf.id, conf.PID);
		}

		public void leaveConference(Conf conf)
		{
			if (conf != null)
			{
				conf.m_bWantReturn = false;
				BVSDKAdapter.ManagedLayer_ConfParticipatorLeave(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(conf.id));
			}
		}

		/// <summary>
		/// Sends a participator record carrying the conference id in szID, the current user name,
		/// the given PID and the session's applier id. The struct is copied into unmanaged memory
		/// for the call, and this method frees that block only when the call reports failure.
		/// </summary>
		public void returnConference(string confId, int pid)
		{
			GARNEMEX_Conf_Participator_Info structure = default(GARNEMEX_Conf_Participator_Info);
			structure.szID = confId;
			structure.szUserName = m_globalParam.currentUser.id;
			structure.iPID = pid;
			structure.iApplierID = m_globalParam.garnemexSession.DefaultSession.applyId;
			IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
			Marshal.StructureToPtr(structure, intPtr, fDeleteOld: false);
			if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorReturn(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), intPtr)))
			{
				Marshal.FreeHGlobal(intPtr);
			}
		}

		/// <summary>
		/// Forgets all conferences locally, with no SDK call.
		/// </summary>
		public void onServerDisconnect()
		{
			m_ConfList.Clear();
		}

		/// <summary>
		/// Builds the message through IMMsgData and stores it on localSingleMsg, so the caller
		/// keeps the sent form. localMsgId is passed as the call's pointer-sized user value.
		/// Returns false without a session, and the buffers are freed after the call.
		/// </summary>
		public bool sendIMMessage(string targetId, GARNEMEX_IM_TYPE e_IM_Type, object data, SingleIMMsgData localSingleMsg, int localMsgId, int index = 0)
		{
			if (m_globalParam.garnemexSession.DefaultSession == null)
			{
				return false;
			}
			IMMsgData iMMsgData = new IMMsgData();
			iMMsgData.setData(e_IM_Type, data);
			GARNEMEX_IM_Msg garneMex_IM_Msg = iMMsgData.getMsg();
			localSingleMsg.imMsg = garneMex_IM_Msg;
			IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_IM_Msg)));
			Marshal.StructureToPtr(garneMex_IM_Msg, intPtr, fDeleteOld: false);
			IntPtr dst = Marshal.AllocHGlobal(Marshal.SizeOf(garneMex_IM_Msg));
			Marshal.StructureToPtr(garneMex_IM_Msg, dst, fDeleteOld: false);
			int result = BVSDKAdapter.ManagedLayer_SendIMMessage(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, targetId, index, intPtr, (IntPtr)localMsgId);
			Marshal.FreeHGlobal(intPtr);
			Marshal.FreeHGlobal(dst);
			return BVSDKAdapter.SUCCEEDED(result);
		}

		/// <summary>
		/// Sends the messages of imMsgData as one combined call. Returns false without a session,
		/// with an empty target id, or with no messages.
		/// </summary>
		public bool SendIMMessageList(string targetId, IMMsgData imMsgData, int localMsgId, int index = 0)
		{
			if (m_globalParam.garnemexSession.DefaultSession == null)
			{
				return false;
			}
			bool result = false;
			if (targetId.Length > 0 && imMsgData != null && imMsgData.MsgList != null && imMsgData.MsgList.Count > 0)
			{
				GARNEMEX_IM_Msg[] array = new GARNEMEX_IM_Msg[imMsgData.MsgList.Count];
				for (int i = 0; i < imMsgData.MsgList.Count; i++)
				{
					SingleIMMsgData singleIMMsgData = imMsgData.MsgList[i];
					array[i].msgType = singleIMMsgData.imMsgType;
					// Each payload is a fixed 512-byte buffer. UTF-8 text longer than 512 bytes
					// is cut to the bytes that fit.
					array[i].stMsg = new byte[512];
					// Text and expression messages copy their UTF-8 bytes. File, accessory and
					// voice messages copy the marshalled file record. Other types keep the
					// zero-filled buffer.
					if (singleIMMsgData.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_GARNEMEX_IM_TYPE_TEXT ||
						singleIMMsgData.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_GARNEMEX_IM_TYPE_EXPRESSION)
					{//文本消息和表情
						byte[] bytes = Encoding.UTF8.GetBytes(singleIMMsgData.TextMsg);
						Array.Copy(bytes, array[i].stMsg, Math.Min(bytes.Length, array[i].stMsg.Length));
					}
                    else if (singleIMMsgData.imMsgType == GARNEMEX_IM_TYPE.eIM_FILE || singleIMMsgData.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY ||
						singleIMMsgData.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_GARNEMEX_IM_TYPE_VOICE)
                    {//文件和语音消息
                        // The file record is marshalled to a temporary block, its raw bytes are
                        // copied into the payload, and the block is freed.
                        int structureSize = Marshal.SizeOf(typeof(GARNEMEX_IM_File));
                        IntPtr dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                        Marshal.StructureToPtr(singleIMMsgData.stFile, dataPtr, false);
                        // Voice payloads are the raw marshalled bytes of GARNEMEX_IM_File copied into
                        // the same 512-byte buffer.
                        Marshal.Copy(dataPtr, array[i].stMsg, 0, Marshal.SizeOf(typeof(GARNEMEX_IM_File)));
                        Marshal.FreeHGlobal(dataPtr);
                    }
                    // The caller's entry keeps the exact struct that is sent.
                    singleIMMsgData.imMsg = array[i];
				}
				// Messages are written one after another into one block. The pointer moves by one
				// struct size per message and is then moved back by the total: with 3 messages of
				// size S it ends at base + 3S and returns to base, the start address FreeHGlobal
				// needs.
				IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_IM_Msg)) * array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					Marshal.StructureToPtr(array[i], intPtr, fDeleteOld: false);
					intPtr += Marshal.SizeOf(typeof(GARNEMEX_IM_Msg));
				}
				intPtr -= Marshal.SizeOf(typeof(GARNEMEX_IM_Msg)) * array.Length;
				result = BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_SendIMMessage_Combination(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, targetId, index, intPtr, imMsgData.MsgList.Count, (IntPtr)localMsgId));
				Marshal.FreeHGlobal(intPtr);
			}
			return result;
		}

		/// <summary>
		/// Packs getMsg() of the first iMMsgCount entries the same way, sends them with index 0,
		/// and frees the block. iMMsgCount must not exceed the array length.
		/// </summary>
		public bool sendIMMessageCombination(string targetId, IMMsgData[] iMMsgData, int iMMsgCount)
		{
			if (targetId.Length <= 0)
			{
				return false;
			}
			if (iMMsgData == null || iMMsgCount <= 0)
			{
				return false;
			}
			GARNEMEX_IM_Msg[] array = new GARNEMEX_IM_Msg[iMMsgCount];
			for (int i = 0; i < iMMsgCount; i++)
			{
				array[i] = default(GARNEMEX_IM_Msg);
			}
			for (int j = 0; j < iMMsgCount; j++)
			{
				array[j] = iMMsgData[j].getMsg();
			}
			int cb = Marshal.SizeOf(typeof(GARNEMEX_IM_Msg));
			IntPtr intPtr = Marshal.AllocHGlobal(cb * array.Length);
			for (int k = 0; k < array.Length; k++)
			{
				Marshal.StructureToPtr(array[k], intPtr, fDeleteOld: false);
				intPtr += cb;
			}
			intPtr -= cb * array.Length;
			int result = BVSDKAdapter.ManagedLayer_SendIMMessage_Combination(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, targetId, 0, intPtr, iMMsgCount, intPtr);
			Marshal.FreeHGlobal(intPtr);
			return BVSDKAdapter.SUCCEEDED(result);
		}

		/// <summary>
		/// Packs the array into one unmanaged block and returns its start, or IntPtr.Zero for null
		/// or empty input. The caller owns the block and must free it with Marshal.FreeHGlobal.
		/// </summary>
		public IntPtr PointArrayToIntPtr(GARNEMEX_IM_Msg[] garnemexMsgs)
		{
			if (garnemexMsgs == null || garnemexMsgs.Length == 0)
			{
				return IntPtr.Zero;
			}
			int cb = Marshal.SizeOf(typeof(GARNEMEX_IM_Msg));
			IntPtr intPtr = Marshal.AllocHGlobal(cb * garnemexMsgs.Length);
			for (int i = 0; i < garnemexMsgs.Length; i++)
			{
				Marshal.StructureToPtr(garnemexMsgs[i], intPtr, fDeleteOld: false);
				intPtr += cb;
			}
			intPtr -= cb * garnemexMsgs.Length;
			return intPtr;
		}

		/// <summary>
		/// Handles history search replies. With no user data, the messages are cached per
		/// conference and shown as offline messages, and then the whole list goes to p2pTalk.
		/// Otherwise pUserData is an index into m_SearchConfMsg, and the filter's option bits
		/// select the conference cache (0x20), p2pTalk (0x10), or both.
		/// </summary>
		public void OnGetHistoryMesasge(ArrayList lstHistoryMsg, IntPtr pUserData, GARNEMEX_SearchInfo searchInfo)
        {
			if (lstHistoryMsg == null || lstHistoryMsg.Count <= 0)
			{
				return;
			}
			if (pUserData == IntPtr.Zero)
			{
				ArrayList arrayList = new ArrayList();
				// Walks from the end, so each message is inserted at the head of its conference
				// cache. A group is built back to front and shown when an entry has iCombMsgOrder
				// 0 or 1 or when index 0 is reached. For example, orders 1, 2, 3, 0 at indexes 0
				// to 3 show [3] first, then [0, 1, 2].
				for (int i = lstHistoryMsg.Count - 1; i >= 0; i--)
				{
					GARNEMEX_History_IMMsg historyMsg = (GARNEMEX_History_IMMsg)lstHistoryMsg[i];
					// Messages without a conference id, for unknown conferences, or already cached
					// are skipped, and they do not close a group.
					if (historyMsg.szConfID != null && !(historyMsg.szConfID == ""))
					{
						Conf conf = getConf(historyMsg.szConfID);
						if (conf != null && !conf.historyMsgIsExist(historyMsg))
						{
							conf.AddHistoryMsg(historyMsg);
							m_globalParam.conferenceLeft.seeMoreMsgControlIsVisible(conf.id, isVisible: true);
							arrayList.Insert(0, historyMsg);
							if (historyMsg.iCombMsgOrder == 0 || historyMsg.iCombMsgOrder == 1 || i - 1 < 0)
							{
								displayHistoryMsg(arrayList, bOfflineMsg: true);
								arrayList.Clear();
							}
						}
					}
				}
				if (m_globalParam.p2pTalk != null)
				{
					m_globalParam.p2pTalk.OnGetHistoryMesasge(lstHistoryMsg, pUserData, searchInfo);
				}
				return;
			}

			if (lstHistoryMsg.Count > 0)
			{
				// Reads the search filter stored for this index without removing it.
				GARNEMEX_Search_IMMsgFilter garneMex_Search_IMMsgFilter = (GARNEMEX_Search_IMMsgFilter)((SearchCommon.SearchUserData)m_globalParam.m_SearchConfMsg.GetUserDataByIndex((int)pUserData, bIsDelete: false)).oData;
				// a private chat's search is read again, and taken, by P2PTalk.OnGetHistoryMesasge
				if ((garneMex_Search_IMMsgFilter.iOption & 0x10) == 0)
				{
					m_globalParam.m_SearchConfMsg.GetUserDataByIndex((int)pUserData, bIsDelete: true);
				}
				// The conference is taken from the first message, and every message of the reply
				// is cached for that conference.
				if ((garneMex_Search_IMMsgFilter.iOption & 0x20) > 0)
				{
					GARNEMEX_History_IMMsg historyMsg = (GARNEMEX_History_IMMsg)lstHistoryMsg[0];
					Conf conf = getConf(historyMsg.szConfID);
					if (conf != null)
					{
                        // Records whether the cache held anything before this reply; only a reply
                        // into an empty cache is shown straight away.
                        bool isExist = conf.HistoryMsgList.Count == 0 ? false : true;
						ArrayList arrayList = new ArrayList();

                        // Walks forward and appends at the tail, so HistoryMsgStartIndex is
                        // unchanged. A group closes at iCombMsgOrder 0 or -1 or at the last
                        // message, and it becomes one combined entry: orders 1, 2, -1, 0 give [0,
                        // 1, 2] and [3].
                        for (int i = 0; i < lstHistoryMsg.Count; i++)
                        {
                            GARNEMEX_History_IMMsg msg = (GARNEMEX_History_IMMsg)lstHistoryMsg[i];
                            if (!conf.historyMsgIsExist(msg))
                            {
								conf.AddHistoryMsg(msg, false);
								arrayList.Add(msg);
                                if (msg.iCombMsgOrder == 0 
									|| msg.iCombMsgOrder == -1 
									|| (i + 1) == lstHistoryMsg.Count)
                                {
									conf.AddHistoryCombMsg(arrayList);
									arrayList.Clear();
                                }
							}
						}
                        
						m_globalParam.conferenceLeft.seeMoreMsgControlIsVisible(conf.id, isVisible: true);


                        // The first page of ten groups is shown only when the cache was empty and
                        // the chat panel has no message yet.
                        ConferenceDialogReceived.ReceivedData chatMsgData = m_globalParam.conferenceLeft.getChatPanelFirstMsg(conf.id);
						if (!isExist && chatMsgData == null)
						{
							ArrayList arrayList2 = new ArrayList();
							arrayList2 = conf.getHistoryCombMsgs();
							// Walks the page from its last group to its first and shows each group
							// as history rather than offline.
							for (int k = arrayList2.Count - 1; k >= 0; k--)
							{
								IMMsgData historyMsgData = (IMMsgData)arrayList2[k];
								m_globalParam.conferenceLeft.onGetIMMsg(historyMsgData, bOfflineMsg: false);
							}
						}
					}
				}
				if ((garneMex_Search_IMMsgFilter.iOption & 0x10) > 0 && m_globalParam.p2pTalk != null)
				{
					m_globalParam.p2pTalk.OnGetHistoryMesasge(lstHistoryMsg, pUserData, searchInfo);
				}
            }
        }

		/// <summary>
		/// Joins the records into one IMMsgData marked OFFLINE or HISTORY and hands it to the left
		/// panel. The ids come from the last record, because each pass overwrites them.
		/// </summary>
		private void displayHistoryMsg(ArrayList historyMsgList, bool bOfflineMsg)
		{
			IMMsgData iMMsgData = new IMMsgData();
			GARNEMEX_IM_Msg[] array = new GARNEMEX_IM_Msg[historyMsgList.Count];
			for (int i = 0; i < historyMsgList.Count; i++)
			{
				GARNEMEX_History_IMMsg garneMex_History_IMMsg = (GARNEMEX_History_IMMsg)historyMsgList[i];
				array[i] = default(GARNEMEX_IM_Msg);
				array[i] = garneMex_History_IMMsg.stMsg;
				iMMsgData.targetId = garneMex_History_IMMsg.szConfID;
				iMMsgData.sourceId = garneMex_History_IMMsg.szSendDevID;
				iMMsgData.userAccount = garneMex_History_IMMsg.szSendUserID;
			}
			if (bOfflineMsg)
			{
				iMMsgData.Msg_TimeType = IMMsgData.IM_MSG_TIME_TYPE.OFFLINE;
			}
			else
			{
				iMMsgData.Msg_TimeType = IMMsgData.IM_MSG_TIME_TYPE.HISTORY;
            }
			iMMsgData.Add_IMMsgDataList(array);
			m_globalParam.conferenceLeft.onGetIMMsg(iMMsgData, bOfflineMsg);
			System.Threading.Thread.Sleep(1);
		}

		/// <summary>
		/// Same effect as onServerDisconnect: drops the local entries without any SDK call.
		/// </summary>
		internal void clearMConfList()
		{
			m_ConfList.Clear();
		}

		/// <summary>
		/// Finds the sender of a message in a conference. PU_ senders match on id. A nonzero
		/// sourceIndex needs both id and applier id to match. Otherwise cuUserName must equal
		/// userAccount. These comparisons are case-sensitive, unlike getConf. Returns null for an
		/// unknown conference or sender.
		/// </summary>
		public User getConfUser(string confId, string sendDevID, int sourceIndex, string userAccount)
		{
			Conf conf = getConf(confId);
			if (conf == null)
			{
				return null;
			}
			foreach (User user in conf.userList)
			{
				if (sendDevID.StartsWith("PU_"))
				{
					if (!(user.id == sendDevID))
					{
						continue;
					}
					return user;
				}
				if (sourceIndex != 0)
				{
					if (!(user.id == sendDevID) || user.applyID != sourceIndex)
					{
						continue;
					}
					return user;
				}
				if (user.cuUserName == userAccount)
				{
					return user;
				}
			}
			return null;
		}
	}
}
