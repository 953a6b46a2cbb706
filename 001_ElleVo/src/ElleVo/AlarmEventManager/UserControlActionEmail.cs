/*
 * Holds the fields of an email action: send-to, copy-to and silent-copy-to address inputs plus a
 * multiline body box. Each public property reads or writes one control's Text directly, with no
 * checks. The designer limits the address boxes with MaxByteLength 127 and AllowedCharMode 2, and
 * limits the body with MaxLength 128. Language texts and fonts are applied on Load.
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
	/// 添加报警联动动作邮件界面
	/// </summary>
	public class UserControlActionEmail : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Label label6;
		private SelraRix.TNumEditBox tNumEditBoxSilentCopyTo;
		private SelraRix.TNumEditBox tNumEditBoxCopyTo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private SelraRix.TNumEditBox tNumEditBoxSendTo;

		private System.ComponentModel.IContainer components;

		public UserControlActionEmail()
		{
			this.InitializeComponent();
		}

		//邮件地址
		public string EmailAddr
		{
			get{return this.tNumEditBoxSendTo.Text;}
			set{this.tNumEditBoxSendTo.Text = value;}
		}
		//抄送给
		public string Copy2Addr
		{
			get{return this.tNumEditBoxCopyTo.Text;}
			set{this.tNumEditBoxCopyTo.Text = value;}
		}
		//暗送给
		public string SlientCopy2Addr
		{
			get{return this.tNumEditBoxSilentCopyTo.Text;}
			set{this.tNumEditBoxSilentCopyTo.Text = value;}
		}
		//邮件正文
		public string EmailText
		{
			get{return this.textBoxEmail.Text;}
			set{this.textBoxEmail.Text = value;}
		}

		private void UserControlActionEmail_Load(object sender, System.EventArgs e)
		{
			this.ChangeLanguage();
		}

		//更改显示语言
		public virtual void ChangeLanguage()
		{
			MultiLanguage.ReadConvertString(this);
			MultiLanguage.ChangeFont(this);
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
		/// <summary>
		/// Labels sit at the left and inputs at a shared offset of 74; only the body box stretches
		/// with the control's width.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tNumEditBoxSilentCopyTo = new SelraRix.TNumEditBox();
			this.tNumEditBoxCopyTo = new SelraRix.TNumEditBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tNumEditBoxSendTo = new SelraRix.TNumEditBox();
			this.SuspendLayout();

			this.textBoxEmail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this.textBoxEmail.Location = new System.Drawing.Point(74, 87);
			this.textBoxEmail.MaxLength = 128;
			this.textBoxEmail.Multiline = true;
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(258, 93);
			this.textBoxEmail.TabIndex = 25;

			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 90);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(65, 12);
			this.label6.TabIndex = 24;
			this.label6.Text = "邮件正文: ";

			this.tNumEditBoxSilentCopyTo.AllowedCharMode = 2;
			this.tNumEditBoxSilentCopyTo.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tNumEditBoxSilentCopyTo.Location = new System.Drawing.Point(74, 60);
			this.tNumEditBoxSilentCopyTo.MaxByteLength = 127;
			this.tNumEditBoxSilentCopyTo.Name = "tNumEditBoxSilentCopyTo";
			this.tNumEditBoxSilentCopyTo.Size = new System.Drawing.Size(224, 21);
			this.tNumEditBoxSilentCopyTo.TabIndex = 23;

			this.tNumEditBoxCopyTo.AllowedCharMode = 2;
			this.tNumEditBoxCopyTo.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tNumEditBoxCopyTo.Location = new System.Drawing.Point(74, 33);
			this.tNumEditBoxCopyTo.MaxByteLength = 127;
			this.tNumEditBoxCopyTo.Name = "tNumEditBoxCopyTo";
			this.tNumEditBoxCopyTo.Size = new System.Drawing.Size(224, 21);
			this.tNumEditBoxCopyTo.TabIndex = 22;

			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 63);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(41, 12);
			this.label5.TabIndex = 21;
			this.label5.Text = "暗送: ";

			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 36);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 12);
			this.label4.TabIndex = 20;
			this.label4.Text = "抄送: ";

			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 12);
			this.label3.TabIndex = 19;
			this.label3.Text = "发送到: ";

			this.tNumEditBoxSendTo.AllowedCharMode = 2;
			this.tNumEditBoxSendTo.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tNumEditBoxSendTo.Location = new System.Drawing.Point(74, 6);
			this.tNumEditBoxSendTo.MaxByteLength = 127;
			this.tNumEditBoxSendTo.Name = "tNumEditBoxSendTo";
			this.tNumEditBoxSendTo.Size = new System.Drawing.Size(224, 21);
			this.tNumEditBoxSendTo.TabIndex = 18;

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.textBoxEmail);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.tNumEditBoxSilentCopyTo);
			this.Controls.Add(this.tNumEditBoxCopyTo);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tNumEditBoxSendTo);
			this.Name = "UserControlActionEmail";
			this.Size = new System.Drawing.Size(441, 184);
			this.Load += new System.EventHandler(this.UserControlActionEmail_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}//class:UserControlActionEmail
}//namespace:AlarmEventManager
