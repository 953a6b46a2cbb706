/*
 * Shows a dialog that adds a new PTZ preset point or renames an existing one, then sends the
 * change to the device through the shared network command sender. One constructor takes a
 * zero-based slot for adding and the other takes an existing preset for editing. Load fills the
 * number box from whichever was given. OK validates the name and queues a command.
 * setPuPtzPresetPoint later runs that command, reading the number and name back from the controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


using SelraRix;
using static SelraRix.NetworkCmdSend;
using static SelraRix.Event;

namespace ElleVo
{
	public class PuConf_Preset : System.Windows.Forms.Form
	{
		/// <summary>
		/// Zero-based slot, used only when m_presetPoint is null, that is, after the first
		/// constructor.
		/// </summary>
		int m_index;
		SelraRix.PuPtz m_puPtz;
		ManagerGlobalParam m_globalParam;
		/// <summary>
		/// Non-null only when editing an existing preset; being non-null selects SET instead of ADD
		/// in buttonOK_Click.
		/// </summary>
		SelraRix.PuPresetPoint m_presetPoint;
		
		private SelraRix.TNumEditBox tNumEditBoxPresetName;//prosect point 
		private System.Windows.Forms.NumericUpDown numericUpDown_PresetNo;
		private System.Windows.Forms.Button buttonCansel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		public PuConf_Preset(int idx, SelraRix.PuPtz ptz, ManagerGlobalParam global)
		{
			m_index = idx;
			m_puPtz = ptz;
			m_globalParam = global;

			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		
		public PuConf_Preset(SelraRix.PuPresetPoint presetPoint, SelraRix.PuPtz ptz, ManagerGlobalParam global)
		{
			m_presetPoint = presetPoint;
			m_puPtz = ptz;
			m_globalParam = global;

			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		private void PuConf_Preset_Load(object sender, System.EventArgs e)
		{
			if (m_presetPoint != null)
			{
				// Stored indices are zero-based and the box is one-based, so index 4 shows as 5.
				// The box range is 1 to 255, so an index outside 0 to 254 would make this
				// assignment throw.
				numericUpDown_PresetNo.Value = m_presetPoint.index + 1;
				tNumEditBoxPresetName.Text = m_presetPoint.name;
			}
			else
			{
				numericUpDown_PresetNo.Value = m_index + 1;
			}
			ChangeLanguage();
		}
		
		public virtual void ChangeLanguage()
		{
			SelraRix.MultiLanguage.ReadConvertString(this);
			SelraRix.MultiLanguage.ChangeFont(this);
		}
		
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string strName = tNumEditBoxPresetName.Text;
			strName = strName.Trim();
			if(strName.Length == 0)
			{
				CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG",
																		"NO_PROSECT_POINT_NAMA",
					                                                    "预置位名称未设置"),
					                        	                    MessageBoxIcon.Error, 
					                        	                    MessageBoxButtons.OK);
				return;
			}
			// The limit counts UTF-8 bytes, not characters, so the name plus its terminating zero
			// fits the 32-byte buffer allocated in setPuPtzPresetPoint.
			if(Encoding.UTF8.GetBytes(strName).Length > 31)
			{
				CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG",
					                                                    "PROSECT_POINT_NAMA_OUT_LENGTH",
					                                                    "预置位名称太长"),
					                        	                    MessageBoxIcon.Error, 
					                        	                    MessageBoxButtons.OK);
				return;
			}
			
			SelraRix.NetworkCmdSend.NetCommand cmd = new NetCommand();
			if (m_presetPoint != null)
			{
				cmd.commandType = (int)SelraRix.BVSDKAdapter.BVC_PTZ_COMMAND.BVC_PTZ_SET_PP;
			}
			else
			{
				cmd.commandType = (int)SelraRix.BVSDKAdapter.BVC_PTZ_COMMAND.BVC_PTZ_ADD_PP;
			}
			cmd.commandOper = (int)SelraRix.DefCmdOper.CMD_SET;
			// The PTZ is looked up again by device id and PTZ index in the default session. If it
			// is not found, no command is sent, but the dialog still closes.
			SelraRix.PuPtz ptz = m_globalParam.garnemexSession.getPtz(m_globalParam.garnemexSession.DefaultSessionName, m_puPtz.parent.id, m_puPtz.ptzIndex);
			if (ptz != null)
			{
				cmd.commandData = ptz;
				cmd.pu = m_puPtz.parent;
				// The command carries this delegate, so the number and name controls are read when
				// the sender runs it, not at this point.
				cmd.sendFunction = new NetCommand.SndCommandFunc(setPuPtzPresetPoint);
				m_globalParam.netCmdSender.sendCmdImmediate(cmd);
			}
			
			this.Close();
		}

		object setPuPtzPresetPoint(object obj)
		{
			int ret = (int)SelraRix.BVSDKAdapter.BVErrorCode.GARNEMEX_R_GENERIC_ERROR;
			IntPtr pAttr = IntPtr.Zero;

			if (m_globalParam.garnemexSession.DefaultSession != null)
			{
				NetCommand cmd = (NetCommand)obj;
				SelraRix.PuPtz ptz = (SelraRix.PuPtz)cmd.commandData;
				SelraRix.GARNEMEX_PUCFG_PTZControl setAttribute;
				setAttribute = new SelraRix.GARNEMEX_PUCFG_PTZControl();
				setAttribute.iPTZCommand = cmd.commandType;
				// Converts the one-based box value back to zero-based, reversing the + 1 done in
				// Load.
				setAttribute.iParam1 = (int)numericUpDown_PresetNo.Value - 1;
				setAttribute.iParam3 = (int)SelraRix.bvc_ptz_control_stop_mode.BVC_PTZ_MODE_STOP_NOT_GO_ORIGN;
				byte[] bArr = Encoding.UTF8.GetBytes(tNumEditBoxPresetName.Text.Trim());
				pAttr = Marshal.AllocHGlobal(32);
				Marshal.Copy(bArr, 0, pAttr, bArr.Length);
				// Writes the terminating zero right after the name bytes; a 31-byte name puts it
				// at offset 31, the last byte of the buffer.
				Marshal.WriteByte(pAttr + bArr.Length, (byte)0);
				setAttribute.iParam2 = pAttr;

				ret = m_globalParam.interfaceToCu.PTZControl(m_globalParam.garnemexSession.DefaultSession.session, ptz.parent.id, ptz.ptzIndex, setAttribute);
			}
			// A null default session leaves ret at the generic error, so that case is also
			// reported as a failure.
			if (!SelraRix.BVSDKAdapter.SUCCEEDED(ret))
			{
				m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord("设置预置点错误"), SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW);
				// On this path pAttr may still be IntPtr.Zero, and FreeHGlobal does nothing for
				// that value.
				Marshal.FreeHGlobal(pAttr);
				return (int)SelraRix.DefResError.ABS_ERR_FAILED;
			}

			return (int)SelraRix.DefResError.ABS_ERR_SUCCEED;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCansel = new System.Windows.Forms.Button();
			this.tNumEditBoxPresetName = new SelraRix.TNumEditBox();
			this.numericUpDown_PresetNo = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PresetNo)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(25, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "预置位编号：";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(25, 49);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "预置位名称：";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(48, 83);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "确定";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCansel
			// 
			this.buttonCansel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCansel.Location = new System.Drawing.Point(175, 82);
			this.buttonCansel.Name = "buttonCansel";
			this.buttonCansel.Size = new System.Drawing.Size(75, 23);
			this.buttonCansel.TabIndex = 5;
			this.buttonCansel.Text = "取消";
			this.buttonCansel.UseVisualStyleBackColor = true;
			// 
			// tNumEditBoxPresetName
			// 
			this.tNumEditBoxPresetName.AllowedCharMode = (int)((SelraRix.TNumEditBox.NumEditboxAllowedCharMode)((SelraRix.TNumEditBox.NumEditboxAllowedCharMode.CHAR_NUMBER | SelraRix.TNumEditBox.NumEditboxAllowedCharMode.CHAR_ABC)));
			this.tNumEditBoxPresetName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tNumEditBoxPresetName.Location = new System.Drawing.Point(111, 46);
			this.tNumEditBoxPresetName.MaxByteLength = 31;
			this.tNumEditBoxPresetName.Name = "tNumEditBoxPresetName";
			this.tNumEditBoxPresetName.Size = new System.Drawing.Size(159, 21);
			this.tNumEditBoxPresetName.TabIndex = 6;
			// 
			// numericUpDown_PresetNo
			// 
			this.numericUpDown_PresetNo.Location = new System.Drawing.Point(111, 15);
			this.numericUpDown_PresetNo.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericUpDown_PresetNo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown_PresetNo.Name = "numericUpDown_PresetNo";
			this.numericUpDown_PresetNo.Size = new System.Drawing.Size(159, 21);
			this.numericUpDown_PresetNo.TabIndex = 7;
			this.numericUpDown_PresetNo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// PuConf_Preset
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCansel;
			this.ClientSize = new System.Drawing.Size(303, 120);
			this.Controls.Add(this.numericUpDown_PresetNo);
			this.Controls.Add(this.tNumEditBoxPresetName);
			this.Controls.Add(this.buttonCansel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PuConf_Preset";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "预置位属性设置";
			this.Load += new System.EventHandler(this.PuConf_Preset_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PresetNo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
