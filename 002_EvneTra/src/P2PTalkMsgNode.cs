/*
 * Forms one node of a doubly linked list of chat rows, and each node owns one control chosen by
 * its RenderType: a P2PTalkMsgDialog for a message, a P2PTalkMsgTimeBar for a time stamp, or a
 * plain UserControl otherwise. The kind is fixed at construction, and the typed getters return
 * null for a kind that does not match. UpdateLocation passes to the owned control, which places
 * the next node's control and calls back into the next node, so a layout change walks the list to
 * its tail.
 */
using System.Windows.Forms;


namespace EvneTra
{
	public class P2PTalkMsgNode
	{
		public enum RenderType
		{
			MsgControl = 0,
			TimeBar = 1,
			Unknow = 2
		}

		#region 方法

		/// <summary>
		/// Any other renderType, including a value outside the enum, gets a plain UserControl;
		/// GetTalkMsgNodeControl matches only the three named kinds, so for an out-of-range value
		/// it returns null. The node starts unlinked.
		/// </summary>
		public P2PTalkMsgNode(P2PTalkRecv talkRecvDialog, RenderType renderType, P2PTalkMsg talkMsg)
		{
			this.m_TalkRecvDialog = talkRecvDialog;
			this.m_renderType = renderType;
			this.m_TalkMsg = talkMsg;

			switch (renderType)
			{
				case RenderType.MsgControl:
					this.m_MsgDialog = new P2PTalkMsgDialog(this);
					this.m_MsgTimeBar = null;
					this.m_UnknowUserControl = null;
					break;
				case RenderType.TimeBar:
					this.m_MsgTimeBar = new P2PTalkMsgTimeBar(this);
					this.m_MsgDialog = null;
					this.m_UnknowUserControl = null;
					break;
				default:
					this.m_UnknowUserControl = new UserControl();
					this.m_MsgTimeBar = null;
					this.m_MsgDialog = null;
					break;
			}

			this.m_PrevMsgNode = null;
			this.m_NextMsgNode = null;
		}

		public RenderType ERenderType { get { return this.m_renderType; } }

		/// <summary>
		/// Sets both directions of the link between this node and the argument, and refuses null
		/// and self links with false. No other neighbour of either node is changed.
		/// </summary>
		public bool AddMsgNodeToTail(P2PTalkMsgNode nextMsgNode)
		{
			if (nextMsgNode == null || nextMsgNode == this)
			{
				return false;
			}

			this.m_NextMsgNode = nextMsgNode;
			nextMsgNode.m_PrevMsgNode = this;
			return true;
		}

		public P2PTalkRecv GetP2PRecvDialog()
		{
			return this.m_TalkRecvDialog;
		}

		public P2PTalkMsg GetP2PTalkMsg()
		{
			return this.m_TalkMsg;
		}

		public UserControl GetTalkMsgNodeControl()
		{
			UserControl talkMsgControl = null;
			switch (this.m_renderType)
			{
				case RenderType.MsgControl:
					talkMsgControl = this.m_MsgDialog;
					break;
				case RenderType.TimeBar:
					talkMsgControl = this.m_MsgTimeBar;
					break;
				case RenderType.Unknow:
					talkMsgControl = this.m_UnknowUserControl;
					break;
				default:
					talkMsgControl = null;
					break;
			}

			return talkMsgControl;
		}

		public P2PTalkMsgDialog GetTalkMsgDialog()
		{
			if (this.m_renderType != RenderType.MsgControl)
			{
				return null;
			}

			return this.m_MsgDialog;
		}

		public P2PTalkMsgTimeBar GetTalkMsgTimeBar()
		{
			if (this.m_renderType != RenderType.TimeBar)
			{
				return null;
			}

			return this.m_MsgTimeBar;
		}

		/// <summary>
		/// Returns false for a non-time-bar node or a missing message; otherwise it returns the
		/// time bar's own result.
		/// </summary>
		public bool BuildTalkMsgTime()
		{
			if (this.m_renderType != RenderType.TimeBar || this.m_MsgTimeBar == null || this.m_TalkMsg == null)
			{
				return false;
			}

			return this.m_MsgTimeBar.BuildTalkMsgTime();
		}

		/// <summary>
		/// Nodes of kind Unknow fall through and do nothing, which ends the layout chain at them.
		/// </summary>
		public void UpdateLocation()
		{
			switch (this.m_renderType)
			{
				case RenderType.MsgControl:
					UpdateLocation_MsgControl();
					break;
				case RenderType.TimeBar:
					UpdateLocation_TimeBar();
					break;
				default:
					break;
			}
		}

		private void UpdateLocation_MsgControl()
		{
			if (this.m_renderType != RenderType.MsgControl || this.m_MsgDialog == null)
			{
				return;
			}
			
			this.m_MsgDialog.UpdateLocation();
		}

		private void UpdateLocation_TimeBar()
		{
			if (this.m_renderType != RenderType.TimeBar || this.m_MsgTimeBar == null)
			{
				return;
			}

			this.m_MsgTimeBar.UpdateLocation();
		}

		#endregion


		#region 成员变量

		private P2PTalkRecv m_TalkRecvDialog;
		private RenderType m_renderType;
		private P2PTalkMsg m_TalkMsg;
		private P2PTalkMsgDialog m_MsgDialog;
		private P2PTalkMsgTimeBar m_MsgTimeBar;
		private UserControl m_UnknowUserControl;

		// 串行链表
		public P2PTalkMsgNode m_PrevMsgNode;	// Prev Node
		public P2PTalkMsgNode m_NextMsgNode;	// Next node

		#endregion

	}
}
