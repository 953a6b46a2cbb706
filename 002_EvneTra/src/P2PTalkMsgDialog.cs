/*
 * Shows one chat message row made of a portrait, a sender name label and a P2PTalkMsgContent
 * panel, placed on the right or the left depending on who sent the message. The constructor
 * records the designer gaps between those controls, and UpdateCtrlsLocation and SetMaxWidth reuse
 * them to mirror the layout and size the content. When the row's height changes, the Resize
 * handler moves the next node's control to just below this one, and that move carries on down the
 * linked list of P2PTalkMsgNode objects. Transfer progress, error text and images are passed
 * through to the content panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SelraRix;

namespace EvneTra
{
    public class P2PTalkMsgDialog : UserControl
	{
		#region MsgNode

        /// <summary>
        /// InitializeComponent must run first so the child controls exist; Initialize then reads
        /// their designer positions before any mirroring moves them.
        /// </summary>
        public P2PTalkMsgDialog(P2PTalkMsgNode talkMsgNode)
		{
			InitializeComponent();

			this.m_TalkMsgNode = talkMsgNode;

			// Starting from the designer height (64) means the first Resize only moves the rows
			// below if the height really differs.
			m_iLastHeight = this.Height;
            m_iMaxWidth = this.Width;
            m_MsgContent.SetParentDialog(this);

			Initialize();
		}

		public P2PTalkMsgNode TalkMsgNode { get { return this.m_TalkMsgNode; } }

		#endregion


		#region Init

		/// <summary>
		/// Measures the gaps once from the designer layout: portrait at X 8 and width 38, name at
		/// 53 and content at 52 give a head gap of 8, a name gap of 53-8-38 = 7 and a message gap
		/// of 52-8-38 = 6.
		/// </summary>
		private void Initialize()
		{
			m_iIntervalHead = this.m_MsgHeadPortrait.Location.X;
            m_iIntervalName = this.m_MsgUserName.Location.X - this.m_MsgHeadPortrait.Location.X - this.m_MsgHeadPortrait.Width;
            m_iIntervalMessage = this.m_MsgContent.Location.X - this.m_MsgHeadPortrait.Location.X - this.m_MsgHeadPortrait.Width;
		}

		#endregion

        #region ExternAndInterfacce
        /// <summary>
        /// A width of zero or less collapses the row to 0 by 0 with AutoSize off; both the Resize
        /// handler and ContentHeight ignore a zero height, so a collapsed row no longer moves its
        /// neighbours.
        /// </summary>
        public void SetMaxWidth(int iMaxWidth)
        {
            this.Width = iMaxWidth;
            
            // Uses the head gap, not the portrait's current X, so the side it sits on does not matter.
            // With the designer layout (gap 8, width 38, gap 6), a width of 300 leaves 248 for the content.
            int iMaxMsgWidth = iMaxWidth - m_iIntervalHead - m_MsgHeadPortrait.Width - m_iIntervalMessage;
            m_MsgContent.SetMaxWidth(iMaxMsgWidth);
            if (iMaxWidth <= 0)
            {
                this.AutoSize = false;
                this.Height = 0;
                this.Width = 0;

            }
        }

        /// <summary>
        /// Keeps the next control's X and sets its Y to this row's bottom, so a row at Y 100 with
        /// height 64 puts the next at Y 164. The call into the next node repeats this down to the
        /// tail, and the chain stops after a node of kind Unknow because its UpdateLocation does
        /// nothing.
        /// </summary>
        public void UpdateLocation()
		{
            if (m_TalkMsgNode == null || m_TalkMsgNode.m_NextMsgNode == null)
			{
				return;
			}

			UserControl nextMsgNodeControl = m_TalkMsgNode.m_NextMsgNode.GetTalkMsgNodeControl();
			if (nextMsgNodeControl == null)
			{
				return;
			}

			nextMsgNodeControl.Location = new Point(nextMsgNodeControl.Location.X, this.Location.Y + this.Height);

            m_TalkMsgNode.m_NextMsgNode.UpdateLocation();
		}

        public void UpdateScrollBarLocation()
        {
            P2PTalkRecv talkRecvDialog = m_TalkMsgNode.GetP2PRecvDialog();
            if (talkRecvDialog != null)
            {
                talkRecvDialog.UpdateScrollBarLocation();
            }
        }

        /// <summary>
        /// For Self the portrait is pinned to the right edge and the content and name are placed to
        /// its left; at width 225 the portrait goes to 225-38-8 = 179, the 150-wide content to
        /// 179-150-6 = 23 and the 71-wide name to 179-71-7 = 101. For Other the left-side designer
        /// layout is rebuilt. The anchors change too, so later width changes keep the controls on
        /// the chosen side; any other value leaves the layout as it is.
        /// </summary>
        public void UpdateCtrlsLocation(P2PTalkMsg.MsgDialogType msgBelongTo)
		{
            if (msgBelongTo == P2PTalkMsg.MsgDialogType.Self)
			{
                m_MsgHeadPortrait.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                m_MsgHeadPortrait.Left = this.Width - this.m_MsgHeadPortrait.Width - m_iIntervalHead;

                m_MsgContent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                m_MsgContent.Left = m_MsgHeadPortrait.Left - m_MsgContent.Width - (int)m_iIntervalMessage;

                m_MsgUserName.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                m_MsgUserName.Left = m_MsgHeadPortrait.Left - m_MsgUserName.Width - (int)m_iIntervalName;
			}
            else if (msgBelongTo == P2PTalkMsg.MsgDialogType.Other)
			{
                m_MsgHeadPortrait.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                m_MsgHeadPortrait.Left = this.m_iIntervalHead;

                m_MsgContent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                m_MsgContent.Left = m_MsgHeadPortrait.Left + m_MsgHeadPortrait.Width + (int)m_iIntervalMessage;

                m_MsgUserName.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                m_MsgUserName.Left = m_MsgHeadPortrait.Left + m_MsgHeadPortrait.Width + (int)m_iIntervalName;
			}
		}

		/// <summary>
		/// Renders only when the message passed in is the same instance the node holds; null or a
		/// different message is ignored.
		/// </summary>
		public void RenderTalkMsgContent(P2PTalkMsg talkMessage)
		{
			if (talkMessage == null || m_TalkMsgNode == null)
			{
				return;
			}
			if (m_TalkMsgNode.GetP2PTalkMsg() != talkMessage)
			{
				return;
			}

			//1. Render User Name.
			DisplayUserName();

			//2. Render Message Content.
			DisplayMsgContent();
		}

		private void DisplayUserName()
		{
			if (m_TalkMsgNode.GetP2PTalkMsg() == null)
			{
				return;
			}

            UserGroupInfo.UserInfo userInfo = m_TalkMsgNode.GetP2PTalkMsg().GetSendUserInfo();
            if (userInfo == null)
			{
				return;
			}
            
            m_MsgUserName.Text = userInfo.Name;
		}

        private void DisplayMsgContent()
        {
            if (m_TalkMsgNode == null || m_TalkMsgNode.GetP2PTalkMsg() == null)
            {
                return;
            }

            P2PTalkMsg talkMsg = m_TalkMsgNode.GetP2PTalkMsg();
            // The side is chosen from the message's owner before its content is handed to the
            // panel.
            this.UpdateCtrlsLocation(talkMsg.MsgDialogBelongTo);
            m_MsgContent.DisplayTalkMsgContent(talkMsg);
        }

        private void P2PTalkMsgDialog_Resize(object sender, EventArgs e)
		{
			// Only a real, nonzero height change counts: width-only resizes and collapses to 0 do
			// nothing, so m_iLastHeight keeps the last nonzero height.
			if (this.Height != m_iLastHeight && this.Height != 0)
			{
				m_iLastHeight = this.Height;

				//Update Next P2P Talk Msg Node Control.
                if (m_iLastHeight != 0)
                {
                    UpdateLocation();
                }
                
			}
		}

        /// <summary>
        /// Write-only: resizes the row so its bottom sits at the content panel's top plus the given
        /// height. Example: content at Y 28, value 50 and height 64 give 28+50-64 = 14, so the
        /// height becomes 78 and Resize then moves the rows below. A row with height 0 is left
        /// alone.
        /// </summary>
        public int ContentHeight
        {
            set
            {
                int iValue = m_MsgContent.Location.Y + value - this.Height;
                if (this.Height != 0 && iValue != 0)
                {
                    this.Height += iValue;
                }
            }
        }

        public P2PTalkMsgNode GetTalkMsgNode()
        {
            return m_TalkMsgNode;
        }

        /// <summary>
        /// Clears the cached progress directly, so the content panel is not told; afterwards a
        /// progress value of 0 is dropped by IPercentProcess, and any other value is forwarded.
        /// </summary>
        public void retry()
        {
            ICurrentPercentProcess = 0;
            FileData.retry(FileData);

        }

        /// <summary>
        /// The error text goes to the content panel before progress is set to -1.
        /// </summary>
        internal void onTransferFaild(ConferenceFileUpDownLoad.LoadType m_ELoadType, string strErrDes)
        {
            StrErrorDes = strErrDes;
            IPercentProcess = -1;

        }
        #region Component.
        /// <summary>
        /// Set from outside; retry hands it back to its own retry method.
        /// </summary>
        public ConferenceFileUpDownLoad.ConferenceFile FileData;

        /// <summary>
        /// Write-only; a value equal to the cached one is dropped, so the content panel sees each
        /// change once.
        /// </summary>
        public int IPercentProcess
        {
            set
            {
                if (ICurrentPercentProcess == value)
                {
                    return;
                }
                ICurrentPercentProcess = value;
                m_MsgContent.IPercentProcess = value;
            }
        }

        public string StrErrorDes
        {
            set
            {
                m_MsgContent.strErrDes = value;
            }
        }

        public void resetImage(string path)
        {
            m_MsgContent.resetImage(path);
        }
        public ConferenceDialogFile GetFileDialog()
        {
            return m_MsgContent.GetFileDialog();
        }

        public ConferenceDialogAudio GetAudioDialog()
        {
            return m_MsgContent.GetAudioDialog();
        }
        #endregion
        #endregion


        #region 成员变量

        private P2PTalkMsgNode m_TalkMsgNode;

        /// <summary>
        /// Last nonzero height seen by the Resize handler.
        /// </summary>
        private int m_iLastHeight;
		private int m_iMaxWidth;
        private int m_iIntervalHead;
        private int m_iIntervalName;
        private int m_iIntervalMessage;   

        /// <summary>
        /// Cached copy of the last forwarded progress; since it starts at 0, a first value of 0 is
        /// not forwarded.
        /// </summary>
        private int ICurrentPercentProcess;

        #endregion

        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.m_MsgUserName = new System.Windows.Forms.Label();
            this.m_MsgHeadPortrait = new System.Windows.Forms.PictureBox();
            this.m_MsgContent = new EvneTra.P2PTalkMsgContent();
            ((System.ComponentModel.ISupportInitialize)(this.m_MsgHeadPortrait)).BeginInit();
            this.SuspendLayout();
            // 
            // m_MsgUserName
            // 
            this.m_MsgUserName.AutoSize = true;
            this.m_MsgUserName.Font = new System.Drawing.Font("SimSun", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_MsgUserName.Location = new System.Drawing.Point(53, 8);
            this.m_MsgUserName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_MsgUserName.Name = "m_MsgUserName";
            this.m_MsgUserName.Size = new System.Drawing.Size(71, 15);
            this.m_MsgUserName.TabIndex = 5;
            this.m_MsgUserName.Text = "UserName";
            // 
            // m_MsgHeadPortrait
            // 
            this.m_MsgHeadPortrait.Image = global::EvneTra.Properties.Resources.AlarmSetting;
            this.m_MsgHeadPortrait.Location = new System.Drawing.Point(8, 8);
            this.m_MsgHeadPortrait.Margin = new System.Windows.Forms.Padding(2);
            this.m_MsgHeadPortrait.Name = "m_MsgHeadPortrait";
            this.m_MsgHeadPortrait.Size = new System.Drawing.Size(38, 37);
            this.m_MsgHeadPortrait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_MsgHeadPortrait.TabIndex = 4;
            this.m_MsgHeadPortrait.TabStop = false;
            // 
            // m_MsgContent
            // 
            this.m_MsgContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MsgContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_MsgContent.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.m_MsgContent.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.m_MsgContent.Location = new System.Drawing.Point(52, 28);
            this.m_MsgContent.Margin = new System.Windows.Forms.Padding(2);
            this.m_MsgContent.Name = "m_MsgContent";
            this.m_MsgContent.Size = new System.Drawing.Size(150, 32);
            this.m_MsgContent.TabIndex = 6;
            // 
            // P2PTalkMsgDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_MsgContent);
            this.Controls.Add(this.m_MsgUserName);
            this.Controls.Add(this.m_MsgHeadPortrait);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "P2PTalkMsgDialog";
            this.Size = new System.Drawing.Size(225, 64);
            this.Resize += new System.EventHandler(this.P2PTalkMsgDialog_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.m_MsgHeadPortrait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#region Component.
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_MsgUserName;
        private System.Windows.Forms.PictureBox m_MsgHeadPortrait;
        private P2PTalkMsgContent m_MsgContent;
		#endregion

		#endregion
	}
}
