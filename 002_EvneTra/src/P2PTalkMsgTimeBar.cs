/*
 * Shows a centred time stamp between chat messages. BuildTalkMsgTime fills the read-only text box
 * from the owning node's message time string, while modMsgTime replaces that text with a UTC wall
 * time converted to local time. Like the message row, UpdateLocation stacks the next node's
 * control directly below this one and carries on down the list, and each resize re-centres the
 * text box.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SelraRix;

namespace EvneTra
{
    public class P2PTalkMsgTimeBar : UserControl
    {
        public int LocalMsgId
        {
            get 
            { 
                return this.m_localMsgId; 
            }
            set 
            { 
                this.m_localMsgId = value; 
            }
        }
        public P2PTalkMsgTimeBar(P2PTalkMsgNode talkMsgNode)
		{
			InitializeComponent();

			this.m_TalkMsgNode = talkMsgNode;
			this.m_szTalkMsgTime = string.Empty;
            this.m_localMsgId = 0;
		}

		/// <summary>
		/// Stores the message's time string, then returns false and leaves the box unchanged when
		/// that string is empty.
		/// </summary>
		public bool BuildTalkMsgTime()
		{
			if (this.m_TalkMsgNode == null || this.m_TalkMsgNode.GetP2PTalkMsg() == null)
			{
				return false;
			}

			P2PTalkMsg pTalkMsg = m_TalkMsgNode.GetP2PTalkMsg();
            m_szTalkMsgTime = pTalkMsg.TalkMsgTime;

			if (this.m_szTalkMsgTime.Length <= 0)
			{
				return false;
			}

			this.textBoxTimeBar.Text = this.m_szTalkMsgTime;
			return true;
		}

        /// <summary>
        /// The fields are read as UTC and shown in local time on a 24-hour clock. Fields that form
        /// no valid date, such as a month of 0, make the DateTime constructor throw, and the text
        /// is then left as it was.
        /// </summary>
        public void modMsgTime(GARNEMEX_WallTime time)
        {
            try
            {
                DateTime dateTime = new DateTime((int)time.iYear, (int)time.iMonth, (int)time.iDay, (int)time.iHour, (int)time.iMinute, (int)time.iSecond);
                DateTime localTime = TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneInfo.Local);
                this.textBoxTimeBar.Text = localTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch { }
        }

		/// <summary>
		/// Places the next control the same way the message row does: X kept, Y at this bar's
		/// bottom, then the next node continues the chain.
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


        //Events.
        private void P2PTalkMsgTimeBar_Resize(object sender, EventArgs e)
        {
			TBXTimeBarLocationCentered();
        }

        /// <summary>
        /// Integer division drops the half pixel: width 295 and box width 140 give Left 77, the
        /// designer position.
        /// </summary>
        private void TBXTimeBarLocationCentered()
        {
            this.textBoxTimeBar.Left = (this.Width - this.textBoxTimeBar.Width) / 2;
        }

        #region Members.
        private P2PTalkMsgNode m_TalkMsgNode;
		private string m_szTalkMsgTime;
        /// <summary>
        /// Starts at 0 and is only stored and exposed here through LocalMsgId.
        /// </summary>
        private int m_localMsgId;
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
            this.textBoxTimeBar = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxTimeBar
            // 
            this.textBoxTimeBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.textBoxTimeBar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTimeBar.Enabled = false;
            this.textBoxTimeBar.ForeColor = System.Drawing.Color.DarkGray;
            this.textBoxTimeBar.Location = new System.Drawing.Point(77, 6);
            this.textBoxTimeBar.Name = "textBoxTimeBar";
            this.textBoxTimeBar.ReadOnly = true;
            this.textBoxTimeBar.Size = new System.Drawing.Size(140, 14);
            this.textBoxTimeBar.TabIndex = 1;
            this.textBoxTimeBar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // P2PTalkMsgTimeBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.Controls.Add(this.textBoxTimeBar);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "P2PTalkMsgTimeBar";
            this.Size = new System.Drawing.Size(295, 27);
            this.Resize += new System.EventHandler(this.P2PTalkMsgTimeBar_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#region Component.
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxTimeBar;
		#endregion

		#endregion
	}
}
