/*
 * Lets the user choose whether an alarm output device is opened or closed, using two radio buttons
 * in one group with Open checked by default. DeviceOpen reads and writes the Open button;
 * DeviceClose only sets the Close button. Language texts and fonts are applied on Load.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

#endregion

namespace ElleVo.AlarmEventManager
{
	/// <summary>
	///  添加报警联动动作报警输出界面
	/// </summary>
	public class UserControlActionAlertOut : System.Windows.Forms.UserControl
	{
		public const int OPEN	= 0; //打开设备
		public const int CLOSE	= 1; //关闭设备

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonClose;
		private System.Windows.Forms.RadioButton radioButtonOpen;

		private System.ComponentModel.IContainer components;

		public UserControlActionAlertOut()
		{
			this.InitializeComponent();
		}
			
		//打开设备
		public bool DeviceOpen
		{
			get{return this.radioButtonOpen.Checked;}
			set{this.radioButtonOpen.Checked = value;}
		}
		//关闭设备
		public bool DeviceClose
		{
			// Write-only; both buttons share a group, so checking Close unchecks Open, and callers
			// read the state through DeviceOpen.
			set{this.radioButtonClose.Checked = value;}
		}

		//更改语言
		public virtual void ChangeLanguage()
		{
			MultiLanguage.ReadConvertString(this);
			MultiLanguage.ChangeFont(this);
		}

		//加载该界面
		private void UserControlActionAlertOut_Load(object sender, System.EventArgs e)
		{
			this.ChangeLanguage();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonClose = new System.Windows.Forms.RadioButton();
			this.radioButtonOpen = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			this.groupBox1.Controls.Add(this.radioButtonClose);
			this.groupBox1.Controls.Add(this.radioButtonOpen);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(289, 52);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "报警输出设备";

			this.radioButtonClose.AutoSize = true;
			this.radioButtonClose.Location = new System.Drawing.Point(107, 20);
			this.radioButtonClose.Name = "radioButtonClose";
			this.radioButtonClose.Size = new System.Drawing.Size(47, 16);
			this.radioButtonClose.TabIndex = 1;
			this.radioButtonClose.Text = "关闭";
			this.radioButtonClose.UseVisualStyleBackColor = true;

			this.radioButtonOpen.AutoSize = true;
			this.radioButtonOpen.Checked = true;
			this.radioButtonOpen.Location = new System.Drawing.Point(6, 20);
			this.radioButtonOpen.Name = "radioButtonOpen";
			this.radioButtonOpen.Size = new System.Drawing.Size(47, 16);
			this.radioButtonOpen.TabIndex = 0;
			this.radioButtonOpen.TabStop = true;
			this.radioButtonOpen.Text = "打开";
			this.radioButtonOpen.UseVisualStyleBackColor = true;

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.groupBox1);
			this.Name = "UserControlActionAlertOut";
			this.Size = new System.Drawing.Size(295, 59);
			this.Load += new System.EventHandler(this.UserControlActionAlertOut_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
