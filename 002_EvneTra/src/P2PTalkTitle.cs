/*
 * Title bar for a point-to-point talk view: a label shows the session title, and a one-button
 * toolbar starts a voice call. The button's enabled state and tooltip come from the talk node
 * currently selected in the shared MonitorGlobalParam. SetCurrentTalkNode re-reads that selection
 * on each call. Clicking the button closes the current call, disables the button and sends a call
 * command to the selected node.
 */
using SelraRix;
using static SelraRix.UserGroupInfo;
using EvneTra.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace EvneTra
{
	public class P2PTalkTitle : UserControl
	{
		private MonitorGlobalParam m_globalParam;

		private IContainer components = null;

		private Label labelP2PTalkTitle;

		private ToolStrip toolStripFunctionCollection;

		private ToolStripButton toolStripButtonVoiceCall;

		private string strClientUserToolTipText = "PC端语音通话不支持被呼叫";

		private string strUAToolTipText = "发起语音通话";

		public P2PTalkTitle(MonitorGlobalParam globalParam)
		{
			InitializeComponent();
			m_globalParam = globalParam;
		}

		public void SetP2PTalkTitle(string szTalkTitle)
		{
			// An empty title leaves the previous text on the label. Within this class, only
			// onSessionDisconnect blanks it.
			if (!(szTalkTitle == string.Empty) && szTalkTitle.Length > 0)
			{
				labelP2PTalkTitle.Text = szTalkTitle;
			}
		}

		public void onSessionDisconnect()
		{
			labelP2PTalkTitle.Text = string.Empty;
		}

		private void toolStripButtonVoiceCall_Click(object sender, EventArgs e)
		{
			if (m_globalParam != null && m_globalParam.p2pTalkMain != null)
			{
				// The current call is closed before the new command goes out. The button then
				// stays disabled until SetCurrentTalkNode or voiceCallBtnEnabled turns it back on.
				m_globalParam.p2pTalk.CloseCurrentVoiceCall();
				voiceCallBtnEnabled(bEnabled: false);
				m_globalParam.p2pTalkMain.SendVoiceCallCmd(m_globalParam.p2pTalkMain.GetCurrentSelectNode(), true, 64);
			}
		}

		public void voiceCallBtnEnabled(bool bEnabled)
		{
			toolStripButtonVoiceCall.Enabled = bEnabled;
		}

		public void SetCurrentTalkNode()
		{
			P2PTalkNode currentSelectNode = m_globalParam.p2pTalkMain.GetCurrentSelectNode();
			// With no selection nothing changes. If the node's user has no login instance, the
			// button is disabled and the tooltip is left as it is. Otherwise the button is enabled
			// only while the call status is Normal.
			if (currentSelectNode != null)
			{
				if (m_globalParam.p2pTalk.IsExistUserLoginInstance(currentSelectNode.TalkUser.id))
				{
					voiceCallBtnEnabled(currentSelectNode.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Normal);
					SetToolTipText(strUAToolTipText);
				}
				else
				{
					voiceCallBtnEnabled(bEnabled: false);
				}
			}
		}

		public void SetToolTipText(string text)
		{
			toolStripButtonVoiceCall.ToolTipText = text;
		}

		private void P2PTalkTitle_Load(object sender, EventArgs e)
		{
			changeLanguage();
		}

		public void changeLanguage()
		{
			MultiLanguage.ReadConvertString(this);
			// Each string is looked up under section P2PTalkTitle, with its current text passed as
			// the third argument.
			strClientUserToolTipText = MultiLanguage.ConvertString("P2PTalkTitle", "strClientUserToolTipText", strClientUserToolTipText);
			strUAToolTipText = MultiLanguage.ConvertString("P2PTalkTitle", "strUAToolTipText", strUAToolTipText);
			MultiLanguage.ChangeFont(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			labelP2PTalkTitle = new System.Windows.Forms.Label();
			toolStripFunctionCollection = new System.Windows.Forms.ToolStrip();
			toolStripButtonVoiceCall = new System.Windows.Forms.ToolStripButton();
			toolStripFunctionCollection.SuspendLayout();
			SuspendLayout();
			labelP2PTalkTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			labelP2PTalkTitle.AutoSize = true;
			labelP2PTalkTitle.Font = new System.Drawing.Font("SimSun", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			labelP2PTalkTitle.Location = new System.Drawing.Point(143, 13);
			labelP2PTalkTitle.Name = "labelP2PTalkTitle";
			labelP2PTalkTitle.Size = new System.Drawing.Size(123, 19);
			labelP2PTalkTitle.TabIndex = 0;
			labelP2PTalkTitle.Text = "这里显示标题";
			toolStripFunctionCollection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			toolStripFunctionCollection.AutoSize = false;
			toolStripFunctionCollection.BackColor = System.Drawing.Color.Transparent;
			toolStripFunctionCollection.Dock = System.Windows.Forms.DockStyle.None;
			toolStripFunctionCollection.GripMargin = new System.Windows.Forms.Padding(2, 2, 2, 0);
			toolStripFunctionCollection.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			toolStripFunctionCollection.ImageScalingSize = new System.Drawing.Size(30, 30);
			toolStripFunctionCollection.Items.AddRange(new System.Windows.Forms.ToolStripItem[1]
			{
				toolStripButtonVoiceCall
			});
			toolStripFunctionCollection.Location = new System.Drawing.Point(391, 7);
			toolStripFunctionCollection.Name = "toolStripFunctionCollection";
			toolStripFunctionCollection.Size = new System.Drawing.Size(55, 36);
			toolStripFunctionCollection.TabIndex = 2;
			toolStripFunctionCollection.Text = "toolStrip1";
			toolStripButtonVoiceCall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			toolStripButtonVoiceCall.Image = EvneTra.Properties.Resources.InitiateVoiceCall;
			toolStripButtonVoiceCall.ImageTransparentColor = System.Drawing.Color.Magenta;
			toolStripButtonVoiceCall.Margin = new System.Windows.Forms.Padding(4, 1, 5, 2);
			toolStripButtonVoiceCall.Name = "toolStripButtonVoiceCall";
			toolStripButtonVoiceCall.Size = new System.Drawing.Size(34, 33);
			toolStripButtonVoiceCall.Text = "发起语音通话";
			toolStripButtonVoiceCall.ToolTipText = "发起语音通话";
			toolStripButtonVoiceCall.Click += new System.EventHandler(toolStripButtonVoiceCall_Click);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			base.Controls.Add(toolStripFunctionCollection);
			base.Controls.Add(labelP2PTalkTitle);
			base.Name = "P2PTalkTitle";
			base.Size = new System.Drawing.Size(460, 55);
			base.Load += new System.EventHandler(P2PTalkTitle_Load);
			toolStripFunctionCollection.ResumeLayout(false);
			toolStripFunctionCollection.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
