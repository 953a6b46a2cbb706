/*
 * Lens and pan-tilt control strip. Six lens buttons and a PTZControl child build
 * GARNEMEX_PUCFG_PTZControl commands and send them through m_globalParam.interfaceToCu.PTZControl
 * to the channel of the CuDialog.Dialog given to PTZEnable. SetGlobalParam must run before
 * PTZEnable or any button press, because both read m_globalParam. Pressing a button sends a start
 * command, and releasing it or leaving it sends a stop. Start commands from the buttons and from
 * the PTZControl callback share one send token: commandSpeedCtrlFlag hands it out once and a
 * one-second timer gives it back, while stop commands bypass the token.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelraRix
{
	/// <summary>
	/// 摄像头移动控制条（云台转动）
	/// </summary>
	public class CameraMoveCtrl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private Label label4;
		private TrackBar trackBarPTZSpeed;
		/// <summary>
		/// Must be assigned through SetGlobalParam before PTZEnable or lensControl run, since both
		/// read it directly.
		/// </summary>
		private GlobalParam m_globalParam;
		private System.Windows.Forms.Button buttonApertureDec;
		private System.Windows.Forms.Button buttonApertureInc;
		private System.Windows.Forms.Button buttonFocusOut;
		private System.Windows.Forms.Button buttonFocusIn;
		private System.Windows.Forms.Button buttonFocusAdjDec;
		private System.Windows.Forms.Button buttonFocusAdjInc;
		private ImageList imageListLensCtrl;
		private PTZControl m_ptzControl;

		/// <summary>
		/// The image list holds pairs, with the enabled image at an even index and its disabled
		/// image at the next one. A disabled index is therefore the enabled constant plus
		/// IMAGE_IDX_DISABLE; for example FOCUS_OUT 10 + 1 = 11, which is FocusOutDisable.png.
		/// </summary>
		private const int IMAGE_IDX_APERTURE_DEC = 0;
		private const int IMAGE_IDX_APERTURE_INC = 2;
		private const int IMAGE_IDX_FOCUS_DEC = 4;
		private const int IMAGE_IDX_FOCUS_IN = 6;
		private const int IMAGE_IDX_FOCUS_INC = 8;
		private const int IMAGE_IDX_FOCUS_OUT = 10;
		private const int IMAGE_IDX_ENABLE = 0;
		private const int IMAGE_IDX_DISABLE = 1;

		/// <summary>
		/// Dialog whose channel receives commands. Null means control is disabled, and PTZDisable
		/// and PTZEnable test it to skip repeated calls.
		/// </summary>
		private CuDialog.Dialog m_currentCuDialog;
		/// <summary>
		/// 鼠标按下后活动的按钮
		/// </summary>
		private Button m_activeButton;
		/// <summary>
		/// 对发送的云台命令进行控制标志，true：可以发送，false，禁止发送。
		/// </summary>
		private bool _commandSndFlag = true;
		/// <summary>
		/// 大于等于这个发送间隔的命令将被发送给目标设备。
		/// </summary>
		private System.Windows.Forms.Timer commandSpeedCtrlTimer = new System.Windows.Forms.Timer();

		public CameraMoveCtrl()
		{
			InitializeComponent();
			// Overrides the designer position (3, 8) of the joystick control.
			m_ptzControl.Location = new System.Drawing.Point(1, 1);
			m_activeButton = null;
			//为操作杆绑定控制命令
			m_ptzControl.SetCameraMoveCtrl(this);
			// Only sets the interval and the Tick handler. The timer first starts when a command
			// consumes the send token.
			initianCommandSpeendCtrlTimer();
		}


		public void SetGlobalParam(GlobalParam global)
		{
			m_globalParam = global;
		}

		/// <summary>
		/// 禁用云台控制
		/// </summary>
		public void PTZDisable()
		{
			if (m_currentCuDialog == null)
				return;

			m_currentCuDialog = null;
			m_ptzControl.PTZDisable();

			buttonApertureDec.Enabled = false;
			// IMAGE_IDX_APERTURE_DEC is 0, so its disabled image is just IMAGE_IDX_DISABLE (1).
			buttonApertureDec.ImageIndex = IMAGE_IDX_DISABLE;
			buttonApertureInc.Enabled = false;
			buttonApertureInc.ImageIndex = IMAGE_IDX_DISABLE + IMAGE_IDX_APERTURE_INC;
			buttonFocusAdjDec.Enabled = false;
			buttonFocusAdjDec.ImageIndex = IMAGE_IDX_DISABLE + IMAGE_IDX_FOCUS_DEC;
			buttonFocusAdjInc.Enabled = false;
			buttonFocusAdjInc.ImageIndex = IMAGE_IDX_DISABLE + IMAGE_IDX_FOCUS_INC;
			buttonFocusIn.Enabled = false;
			buttonFocusIn.ImageIndex = IMAGE_IDX_DISABLE + IMAGE_IDX_FOCUS_IN;
			buttonFocusOut.Enabled = false;
			buttonFocusOut.ImageIndex = IMAGE_IDX_DISABLE + IMAGE_IDX_FOCUS_OUT;
		}

		/// <summary>
		/// 启用云台控制
		/// </summary>
		public void PTZEnable(CuDialog.Dialog cuDlg)
		{
			// Reference comparison: enabling again for the same dialog does nothing, so the speed
			// below is only copied when the target changes.
			if ((object)m_currentCuDialog == (object)cuDlg)
				return;

			m_currentCuDialog = cuDlg;
			m_ptzControl.PTZEnable();

			buttonApertureDec.Enabled = true;
			buttonApertureDec.ImageIndex = IMAGE_IDX_APERTURE_DEC + IMAGE_IDX_ENABLE;
			buttonApertureInc.Enabled = true;
			buttonApertureInc.ImageIndex = IMAGE_IDX_APERTURE_INC + IMAGE_IDX_ENABLE;
			buttonFocusAdjDec.Enabled = true;
			buttonFocusAdjDec.ImageIndex = IMAGE_IDX_FOCUS_DEC + IMAGE_IDX_ENABLE;
			buttonFocusAdjInc.Enabled = true;
			buttonFocusAdjInc.ImageIndex = IMAGE_IDX_FOCUS_INC + IMAGE_IDX_ENABLE;
			buttonFocusIn.Enabled = true;
			buttonFocusIn.ImageIndex = IMAGE_IDX_FOCUS_IN + IMAGE_IDX_ENABLE;
			buttonFocusOut.Enabled = true;
			buttonFocusOut.ImageIndex = IMAGE_IDX_FOCUS_OUT + IMAGE_IDX_ENABLE;

			// Copies the slider value (range 1 to 15, default 8) into the shared dialog settings.
			// This class does not copy later slider moves.
			m_globalParam.garnemexDialog.PTZSpeed = trackBarPTZSpeed.Value;
		}

		#region 镜头控制按钮
		/// <summary>
		/// Sends the start command first, then remembers the button so that only a matching MouseUp
		/// or MouseLeave sends the stop.
		/// </summary>
		private void buttonLensCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			Button btn = sender as Button;
			lensControl(btn, false);
			m_activeButton = btn;
		}

		private void buttonLensCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			Button btn = sender as Button;
			// Buttons are matched by Name. A release that follows a leave finds m_activeButton
			// null and sends nothing more.
			if ((m_activeButton != null) && btn.Name.Equals(m_activeButton.Name))
			{
				lensControl(btn, true);
				m_activeButton = null;
			}
		}

		/// <summary>
		/// Dragging off a held button counts as a release, so a stop is still sent.
		/// </summary>
		private void buttonLensCtrl_MouseLeave(object sender, System.EventArgs e)
		{
			Button btn = sender as Button;
			if ((m_activeButton != null) && btn.Name.Equals(m_activeButton.Name))
			{
				lensControl(btn, true);
				m_activeButton = null;
			}
		}

		/// <summary>
		/// Maps the button's Name to a command number and sends it as a start (bStop 0) or a stop
		/// (bStop 1). A name not listed keeps -1.
		/// </summary>
		private void lensControl(Button button, bool stop)
		{
			if (m_globalParam.garnemexSession.DefaultSession == null)
				return;

			int iPTZCmd = -1;
			if (button.Name.Equals("buttonApertureDec"))
				iPTZCmd = 13;
			else if (button.Name.Equals("buttonApertureInc"))
				iPTZCmd = 12;
			else if (button.Name.Equals("buttonFocusAdjDec"))
				iPTZCmd = 11;
			else if (button.Name.Equals("buttonFocusAdjInc"))
				iPTZCmd = 10;
			else if (button.Name.Equals("buttonFocusIn"))
				iPTZCmd = 8;
			else if (button.Name.Equals("buttonFocusOut"))
				iPTZCmd = 9;

			GARNEMEX_PUCFG_PTZControl ctrl = new GARNEMEX_PUCFG_PTZControl();
			// The three extra parameters are sent as zero for lens commands.
			ctrl.iParam1 = 0;
			ctrl.iParam2 = new IntPtr(0);
			ctrl.iParam3 = 0;
			if (stop)
				ctrl.bStop = 1;
			else
				ctrl.bStop = 0;
			ctrl.iPTZCommand = iPTZCmd;

			if (null != CurrentCuDialog) {
				// Order matters: for a stop, short-circuiting skips the flag getter, so stops
				// neither wait for the send token nor consume it.
				if (stop || commandSpeedCtrlFlag)
					m_globalParam.interfaceToCu.PTZControl(m_globalParam.garnemexSession.DefaultSession.session,
						m_currentCuDialog.channel.parent.id,	// PU
						m_currentCuDialog.channel.PTZIdx,		// 通道
						ctrl);
			}
		}
		#endregion

		//操作台控制摄像头--call back function
		public void PTZMoveCtrl(GARNEMEX_PUCFG_PTZControl ctrl,bool isStop)
		{
			// Forwards ctrl unchanged with the same send token as lensControl, so starts from the
			// joystick and from the lens buttons together pass at most once per timer interval.
			if (m_globalParam.garnemexSession.DefaultSession == null)
				return;

			//对云台控件的发送命令进行速度控制
			if (isStop || commandSpeedCtrlFlag) {
				m_globalParam.interfaceToCu.PTZControl(m_globalParam.garnemexSession.DefaultSession.session,
						m_currentCuDialog.channel.parent.id,	// PU
						m_currentCuDialog.channel.PTZIdx,		// 通道
						ctrl);
			}
		}

		/// <summary>
		/// set参数为true表示可以发送，false为禁止发送
		/// </summary>
		private bool commandSpeedCtrlFlag {
			// Reading consumes the token. A true result clears the flag through the setter, which
			// starts the one-second timer. Example: a start at t=0 passes, one at t=0.4s is
			// dropped, and after the tick at t=1s the next one passes.
			get {
				if (this._commandSndFlag) {
					this.commandSpeedCtrlFlag = false;
					return true;
				} else {
					return false;
				}
			}
			set {
				// Setting true does not stop the timer; the Tick handler stops it before restoring
				// the flag.
				this._commandSndFlag = value;
				if (!value) {
					this.commandSpeedCtrlTimer.Start();
				}
			}
		}

		private void initianCommandSpeendCtrlTimer() {
			//1秒发送一次命令
			this.commandSpeedCtrlTimer.Interval = 1000;
			this.commandSpeedCtrlTimer.Tick += new EventHandler(this.commandSpeedCtrlTimer_Tick);
		}

		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread. The handler stops the timer so the
		/// token is refilled once, then returns the token.
		/// </summary>
		private void commandSpeedCtrlTimer_Tick(Object sender, EventArgs e)
		{
			// 关闭定时器
			this.commandSpeedCtrlTimer.Stop();
			// 定时器事件
			this.commandSpeedCtrlFlag = true;
		}

		public int PTZSpeed
		{
			get { return trackBarPTZSpeed.Value; }
		}

		public CuDialog.Dialog CurrentCuDialog
		{
			get { return m_currentCuDialog; }
		}

		private void CameraMoveCtrl_Load(object sender, EventArgs e)
		{
			this.ChangeLanguage();
		}

		public virtual void ChangeLanguage()
		{
			MultiLanguage.ReadConvertString(this);
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraMoveCtrl));
			label4 = new System.Windows.Forms.Label();
			trackBarPTZSpeed = new System.Windows.Forms.TrackBar();
			buttonApertureDec = new System.Windows.Forms.Button();
			imageListLensCtrl = new System.Windows.Forms.ImageList(components);
			buttonApertureInc = new System.Windows.Forms.Button();
			buttonFocusOut = new System.Windows.Forms.Button();
			buttonFocusIn = new System.Windows.Forms.Button();
			buttonFocusAdjDec = new System.Windows.Forms.Button();
			buttonFocusAdjInc = new System.Windows.Forms.Button();
			m_ptzControl = new PTZControl();
			((System.ComponentModel.ISupportInitialize)trackBarPTZSpeed).BeginInit();
			SuspendLayout();
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(0, 162);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(58, 19);
			label4.TabIndex = 26;
			label4.Text = "云台速度";
			// 
			// trackBarPTZSpeed
			// 
			trackBarPTZSpeed.AutoSize = false;
			trackBarPTZSpeed.BackColor = System.Drawing.SystemColors.Control;
			trackBarPTZSpeed.LargeChange = 1;
			trackBarPTZSpeed.Location = new System.Drawing.Point(64, 161);
			trackBarPTZSpeed.Maximum = 15;
			trackBarPTZSpeed.Minimum = 1;
			trackBarPTZSpeed.Name = "trackBarPTZSpeed";
			trackBarPTZSpeed.Size = new System.Drawing.Size(187, 20);
			trackBarPTZSpeed.TabIndex = 25;
			trackBarPTZSpeed.TickStyle = System.Windows.Forms.TickStyle.None;
			trackBarPTZSpeed.Value = 8;
			// 
			// buttonApertureDec
			// 
			buttonApertureDec.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			buttonApertureDec.BackColor = System.Drawing.Color.Transparent;
			buttonApertureDec.Enabled = false;
			buttonApertureDec.ImageIndex = 1;
			buttonApertureDec.ImageList = imageListLensCtrl;
			buttonApertureDec.Location = new System.Drawing.Point(197, 106);
			buttonApertureDec.Name = "buttonApertureDec";
			buttonApertureDec.Size = new System.Drawing.Size(48, 52);
			buttonApertureDec.TabIndex = 24;
			buttonApertureDec.UseVisualStyleBackColor = false;
			buttonApertureDec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseDown);
			buttonApertureDec.MouseLeave += new System.EventHandler(this.buttonLensCtrl_MouseLeave);
			buttonApertureDec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseUp);
			// 
			// imageListLensCtrl
			// 
			imageListLensCtrl.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageListLensCtrl.ImageStream");
			imageListLensCtrl.TransparentColor = System.Drawing.Color.Transparent;
			imageListLensCtrl.Images.SetKeyName(0, "ApertureDec.png");
			imageListLensCtrl.Images.SetKeyName(1, "ApertureDecDisable.png");
			imageListLensCtrl.Images.SetKeyName(2, "ApertureInc.png");
			imageListLensCtrl.Images.SetKeyName(3, "ApertureIncDisable.png");
			imageListLensCtrl.Images.SetKeyName(4, "FocusDec.png");
			imageListLensCtrl.Images.SetKeyName(5, "FocusDecDisable.png");
			imageListLensCtrl.Images.SetKeyName(6, "FocusIn.png");
			imageListLensCtrl.Images.SetKeyName(7, "FocusInDisable.png");
			imageListLensCtrl.Images.SetKeyName(8, "FocusInc.png");
			imageListLensCtrl.Images.SetKeyName(9, "FocusIncDisable.png");
			imageListLensCtrl.Images.SetKeyName(10, "FocusOut.png");
			imageListLensCtrl.Images.SetKeyName(11, "FocusOutDisable.png");
			// 
			// buttonApertureInc
			// 
			buttonApertureInc.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			buttonApertureInc.BackColor = System.Drawing.Color.Transparent;
			buttonApertureInc.Enabled = false;
			buttonApertureInc.ImageIndex = 3;
			buttonApertureInc.ImageList = imageListLensCtrl;
			buttonApertureInc.Location = new System.Drawing.Point(149, 106);
			buttonApertureInc.Name = "buttonApertureInc";
			buttonApertureInc.Size = new System.Drawing.Size(48, 52);
			buttonApertureInc.TabIndex = 23;
			buttonApertureInc.UseVisualStyleBackColor = false;
			buttonApertureInc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseDown);
			buttonApertureInc.MouseLeave += new System.EventHandler(this.buttonLensCtrl_MouseLeave);
			buttonApertureInc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseUp);
			// 
			// buttonFocusOut
			// 
			buttonFocusOut.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			buttonFocusOut.BackColor = System.Drawing.Color.Transparent;
			buttonFocusOut.Enabled = false;
			buttonFocusOut.ImageIndex = 11;
			buttonFocusOut.ImageList = imageListLensCtrl;
			buttonFocusOut.Location = new System.Drawing.Point(197, 54);
			buttonFocusOut.Name = "buttonFocusOut";
			buttonFocusOut.Size = new System.Drawing.Size(48, 52);
			buttonFocusOut.TabIndex = 22;
			buttonFocusOut.UseVisualStyleBackColor = false;
			buttonFocusOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseDown);
			buttonFocusOut.MouseLeave += new System.EventHandler(this.buttonLensCtrl_MouseLeave);
			buttonFocusOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseUp);
			// 
			// buttonFocusIn
			// 
			buttonFocusIn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			buttonFocusIn.BackColor = System.Drawing.Color.Transparent;
			buttonFocusIn.Enabled = false;
			buttonFocusIn.ImageIndex = 7;
			buttonFocusIn.ImageList = imageListLensCtrl;
			buttonFocusIn.Location = new System.Drawing.Point(149, 54);
			buttonFocusIn.Name = "buttonFocusIn";
			buttonFocusIn.Size = new System.Drawing.Size(48, 52);
			buttonFocusIn.TabIndex = 21;
			buttonFocusIn.UseVisualStyleBackColor = false;
			buttonFocusIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseDown);
			buttonFocusIn.MouseLeave += new System.EventHandler(this.buttonLensCtrl_MouseLeave);
			buttonFocusIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseUp);
			// 
			// buttonFocusAdjDec
			// 
			buttonFocusAdjDec.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			buttonFocusAdjDec.BackColor = System.Drawing.Color.Transparent;
			buttonFocusAdjDec.Enabled = false;
			buttonFocusAdjDec.ImageIndex = 5;
			buttonFocusAdjDec.ImageList = imageListLensCtrl;
			buttonFocusAdjDec.Location = new System.Drawing.Point(197, 3);
			buttonFocusAdjDec.Name = "buttonFocusAdjDec";
			buttonFocusAdjDec.Size = new System.Drawing.Size(48, 52);
			buttonFocusAdjDec.TabIndex = 20;
			buttonFocusAdjDec.UseVisualStyleBackColor = false;
			buttonFocusAdjDec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseDown);
			buttonFocusAdjDec.MouseLeave += new System.EventHandler(this.buttonLensCtrl_MouseLeave);
			buttonFocusAdjDec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseUp);
			// 
			// buttonFocusAdjInc
			// 
			buttonFocusAdjInc.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			buttonFocusAdjInc.BackColor = System.Drawing.Color.Transparent;
			buttonFocusAdjInc.Enabled = false;
			buttonFocusAdjInc.ImageIndex = 9;
			buttonFocusAdjInc.ImageList = imageListLensCtrl;
			buttonFocusAdjInc.Location = new System.Drawing.Point(149, 3);
			buttonFocusAdjInc.Name = "buttonFocusAdjInc";
			buttonFocusAdjInc.Size = new System.Drawing.Size(48, 52);
			buttonFocusAdjInc.TabIndex = 19;
			buttonFocusAdjInc.UseVisualStyleBackColor = false;
			buttonFocusAdjInc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseDown);
			buttonFocusAdjInc.MouseLeave += new System.EventHandler(this.buttonLensCtrl_MouseLeave);
			buttonFocusAdjInc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonLensCtrl_MouseUp);
			// 
			// m_ptzControl
			// 
			m_ptzControl.BackColor = System.Drawing.Color.Transparent;
			m_ptzControl.Location = new System.Drawing.Point(3, 8);
			m_ptzControl.Name = "m_ptzControl";
			m_ptzControl.Size = new System.Drawing.Size(145, 143);
			m_ptzControl.TabIndex = 27;
			// 
			// CameraMoveCtrl
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			BackColor = System.Drawing.Color.Transparent;
			Controls.Add(label4);
			Controls.Add(m_ptzControl);
			Controls.Add(buttonApertureDec);
			Controls.Add(buttonApertureInc);
			Controls.Add(buttonFocusOut);
			Controls.Add(buttonFocusIn);
			Controls.Add(buttonFocusAdjDec);
			Controls.Add(buttonFocusAdjInc);
			Controls.Add(trackBarPTZSpeed);
			MinimumSize = new System.Drawing.Size(263, 194);
			Name = "CameraMoveCtrl";
			Size = new System.Drawing.Size(263, 194);
			Load += new System.EventHandler(this.CameraMoveCtrl_Load);
			((System.ComponentModel.ISupportInitialize)(trackBarPTZSpeed)).EndInit();
			ResumeLayout(false);

		}
		#endregion
	}
}
