/*
 * Per-user chat state: user info, the user's login instances, a tree node that is set once, and
 * two history lists. Each history list has its own paging cursor. History is handed out in pages
 * of up to ten, and a cursor only moves forward until it is reset. Grouped entries wrap a batch of
 * history messages in one IMMsgData.
 */
using SelraRix;
using static SelraRix.UserGroupInfo;
using System;
using System.Collections;


namespace EvneTra
{
	public class P2PTalkUser
	{
		private UserInfo m_taklUserInfo;

		private ArrayList m_userLoginInstanceList;

		private P2PTalkTreeNode m_TalkTreeNode;

		private ArrayList m_lstHistoryMsg;

		private bool m_isExistInstantMsg;

		private bool m_isSendHistoryMsgSearch;

		/// <summary>
		/// Index of the next history message that getHistoryMsgs will return. Prepending a message
		/// raises it by one.
		/// </summary>
		private int m_historyMsgStartIndex;

		/// <summary>
		/// Page size. The paging methods also use the literal value 10.
		/// </summary>
		private const int EACH_TIME_GET_HISTORY_MSG_NUMBER = 10;

		private ArrayList m_HistoryCombMsgList;

		private int m_historyCombMsgStartIndex;

		public UserInfo TalkUserInfo
		{
			get
			{
				return m_taklUserInfo;
			}
			set
			{
				m_taklUserInfo = value;
			}
		}

		public ArrayList UserLoginInstanceList
		{
			get
			{
				return m_userLoginInstanceList;
			}
			set
			{
				m_userLoginInstanceList = value;
			}
		}

		public ArrayList HistoryMsgList
		{
			get
			{
				return m_lstHistoryMsg;
			}
		}

		public bool IsExistInstantMsg
		{
			get
			{
				return m_isExistInstantMsg;
			}
			set
			{
				m_isExistInstantMsg = value;
			}
		}

		public bool IsSendHistoryMsgSearch
		{
			get
			{
				return m_isSendHistoryMsgSearch;
			}
			set
			{
				m_isSendHistoryMsgSearch = value;
			}
		}

		public int HistoryMsgStartIndex
		{
			get
			{
				return m_historyMsgStartIndex;
			}
			set
			{
				m_historyMsgStartIndex = value;
			}
		}

		public ArrayList HistoryCombMsgList
		{
			get
			{
				return m_HistoryCombMsgList;
			}
		}

		public int HistoryCombMsgStartIndex
		{
			get
			{
				return m_historyCombMsgStartIndex;
			}
		}

		public P2PTalkUser(UserInfo userInfo)
		{
			m_taklUserInfo = userInfo;
			m_userLoginInstanceList = new ArrayList();
			m_TalkTreeNode = null;
			m_lstHistoryMsg = new ArrayList();
			m_isExistInstantMsg = false;
			m_isSendHistoryMsgSearch = false;
			m_historyMsgStartIndex = 0;
			m_HistoryCombMsgList = new ArrayList();
			m_historyCombMsgStartIndex = 0;
		}

		public void AddHistoryMsg(GARNEMEX_History_IMMsg historyMsg, bool bAddToHeader = true)
		{
			if (bAddToHeader)
			{
				// Inserting at position 0 shifts every entry right by one, so the index is raised
				// to keep the cursor on the same message. The new message then sits before the
				// cursor, and later pages skip it. Appended messages come after the cursor and are
				// returned by later pages.
				m_lstHistoryMsg.Insert(0, historyMsg);
				HistoryMsgStartIndex++;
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
			// The start index is left unchanged here, unlike in ClearHistoryCombMsgs.
			m_lstHistoryMsg.Clear();
		}

		public bool historyMsgIsExist(GARNEMEX_History_IMMsg historyMsg)
		{
			// This is a linear scan that matches on stMsg.iMsgID alone.
			foreach (object lstHistoryMsg in m_lstHistoryMsg)
			{
				GARNEMEX_History_IMMsg garneMex_History_IMMsg = (GARNEMEX_History_IMMsg)lstHistoryMsg;
				if (historyMsg.stMsg.iMsgID == garneMex_History_IMMsg.stMsg.iMsgID)
				{
					return true;
				}
			}
			return false;
		}

		public ArrayList getHistoryMsgs()
		{
			ArrayList arrayList = new ArrayList();
			// Example with 25 messages and the cursor at 0: the first call returns 0–9 and moves
			// the cursor to 10. The next returns 10–19, and the third returns 20–24 with the
			// cursor at 25. Any later call returns an empty list.
			if (HistoryMsgStartIndex < HistoryMsgList.Count)
			{
				if (HistoryMsgStartIndex + 10 <= HistoryMsgList.Count)
				{
					arrayList = HistoryMsgList.GetRange(HistoryMsgStartIndex, 10);
					HistoryMsgStartIndex += 10;
				}
				else
				{
					arrayList = HistoryMsgList.GetRange(HistoryMsgStartIndex, HistoryMsgList.Count - HistoryMsgStartIndex);
					HistoryMsgStartIndex = HistoryMsgList.Count;
				}
			}
			return arrayList;
		}

		public void AddHistoryCombMsg(ArrayList historyMsgList)
		{
			IMMsgData iMMsgData = new IMMsgData();
			GARNEMEX_IM_Msg[] array = new GARNEMEX_IM_Msg[historyMsgList.Count];
			for (int i = 0; i < historyMsgList.Count; i++)
			{
				GARNEMEX_History_IMMsg garneMex_History_IMMsg = (GARNEMEX_History_IMMsg)historyMsgList[i];
				array[i] = default(GARNEMEX_IM_Msg);
				array[i] = garneMex_History_IMMsg.stMsg;
				// These fields are overwritten on every pass, so the last message's sender wins.
				// An empty list adds an entry with an empty array and no ids set.
				iMMsgData.targetId = garneMex_History_IMMsg.szSendUserID;
				iMMsgData.sourceId = garneMex_History_IMMsg.szSendDevID;
				iMMsgData.userAccount = garneMex_History_IMMsg.szSendUserID;
			}
			iMMsgData.Msg_TimeType = IMMsgData.IM_MSG_TIME_TYPE.HISTORY;
			iMMsgData.Add_IMMsgDataList(array);
			m_HistoryCombMsgList.Add(iMMsgData);
		}

		/// <summary>
		/// Same paging as getHistoryMsgs over grouped entries. The start index has no public setter
		/// and moves only here, and is reset to 0 by ClearHistoryCombMsgs.
		/// </summary>
		public ArrayList getHistoryCombMsgs()
		{
			ArrayList arrayList = new ArrayList();
			if (HistoryCombMsgStartIndex < HistoryCombMsgList.Count)
			{
				if (HistoryCombMsgStartIndex + 10 <= HistoryCombMsgList.Count)
				{
					arrayList = HistoryCombMsgList.GetRange(HistoryCombMsgStartIndex, 10);
					// The backing field is written directly because the property has no setter.
					m_historyCombMsgStartIndex += 10;
				}
				else
				{
					arrayList = HistoryCombMsgList.GetRange(HistoryCombMsgStartIndex, HistoryCombMsgList.Count - HistoryCombMsgStartIndex);
					m_historyCombMsgStartIndex = HistoryCombMsgList.Count;
				}
			}
			return arrayList;
		}

		public void ClearHistoryCombMsgs()
		{
			if (m_HistoryCombMsgList == null)
			{
				m_HistoryCombMsgList = new ArrayList();
			}
			m_HistoryCombMsgList.Clear();
			m_historyCombMsgStartIndex = 0;
		}

		public void SetTalkTreeNode(P2PTalkTreeNode treeNode)
		{
			// Only the first non-null node is kept, and later calls are ignored.
			if (m_TalkTreeNode == null)
			{
				m_TalkTreeNode = treeNode;
			}
		}

		public P2PTalkTreeNode GetTalkTreeNode()
		{
			return m_TalkTreeNode;
		}
	}
}
