using System;
using System.Windows.Forms;

namespace ElleVo
{
	 public class AddUserOne : System.Windows.Forms.UserControl
	{
		private ManagerGlobalParam m_globalParam;
		private bool m_isAdminUser;
		private SelraRix.UserGroupInfo.GroupInfo m_CurrentUserGroup;
		private System.Windows.Forms.TreeNode m_preCheckedNode;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelConfirmPassword;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.TextBox textBoxConfirmPassword;
		private System.Windows.Forms.ComboBox comboBoxUserGroup;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox checkBoxGroupConfig;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.CheckBox checkBoxDeviceConfig;
		private System.Windows.Forms.CheckBox checkBoxUserConfig;
		private System.Windows.Forms.CheckBox checkBoxDeviceAllocateConfig;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.CheckBox checkBoxModPasswd;
		private System.Windows.Forms.Panel panelModifyUser;
		private System.Windows.Forms.Label label3;
		private SelraRix.TNumEditBox textBoxUserId;
		private SelraRix.TNumEditBox textBoxUserName;
		private SelraRix.TNumEditBox textBoxEMail;
		private SelraRix.TNumEditBox textBoxPhone;
		private SelraRix.NumericUpDownEx numericUpDownPtzLevel;
		private System.Windows.Forms.TextBox textBoxUserGroup;
		private System.Windows.Forms.Label labelUpDown;
		private System.Windows.Forms.TextBox textBoxUserPosition;
		private System.Windows.Forms.Label labelUserPosition;
		private System.Windows.Forms.CheckBox checkBoxelEctricFencePermission;
		private System.Windows.Forms.CheckBox checkBoxAlarmLinkagePermission;
		private System.Windows.Forms.CheckBox checkBoxVTDUPermission;
		private System.Windows.Forms.CheckBox checkBoxNRUPermission;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TreeView treeViewUserGroupList;
		private System.Windows.Forms.CheckBox checkBoxUnlimitedDialog;
		private System.Windows.Forms.NumericUpDown numericUpMaxDialog;
		private System.Windows.Forms.Label labelMaxDialog;
		private System.Windows.Forms.CheckBox checkBoxDownload;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.DateTimePicker dateTimePickerExpire;

		public AddUserOne(ManagerGlobalParam global, string groupName)
		{
			this.m_globalParam = global;
			SelraRix.UserGroupInfo.UserInfo user = this.m_globalParam.userGroupInfo.getUser(this.m_globalParam.config.LoginUsrName);
			if (user != null)
			{
				this.InitializeComponent();
				this.comboBoxUserGroup.Items.Add(groupName);
				this.comboBoxUserGroup.SelectedIndex = 0;
				this.checkBoxUserConfig.Enabled = user.userAdmin;
				this.checkBoxDeviceConfig.Enabled = true;
				this.checkBoxDeviceConfig.Checked = true;
				this.checkBoxDeviceAllocateConfig.Enabled = (this.checkBoxUserConfig.Checked && user.deviceAssign);
				if (groupName.Equals("Admin"))
				{
					this.m_isAdminUser = true;
					this.checkBoxDeviceConfig.Enabled = false;
					this.checkBoxDeviceConfig.Checked = true;
					this.checkBoxGroupConfig.Checked = true;
					this.checkBoxGroupConfig.Enabled = false;
					this.checkBoxUserConfig.Checked = true;
					this.checkBoxUserConfig.Enabled = false;
					this.checkBoxDeviceAllocateConfig.Checked = true;
					this.checkBoxDeviceAllocateConfig.Enabled = false;
				}
				return;
			}
		}

		public void setModifyUserInterface(SelraRix.UserGroupInfo.UserInfo user)
		{
			this.textBoxUserId.Enabled = false;
			this.textBoxUserId.Text = user.id;
			this.textBoxUserName.Text = user.name;
			this.textBoxPassword.Enabled = false;
			this.textBoxConfirmPassword.Enabled = false;
			this.checkBoxUserConfig.Checked= user.userAdmin;
			this.checkBoxGroupConfig.Checked = user.groupAdmin;
			this.checkBoxDeviceConfig.Checked = user.deviceAdmin;
			this.checkBoxDeviceAllocateConfig.Checked = (this.checkBoxUserConfig.Checked && user.deviceAssign);
			this.checkBoxNRUPermission.Checked = user.NRU;
			this.checkBoxVTDUPermission.Checked = user.VTDU;
			this.checkBoxAlarmLinkagePermission.Checked = user.alarmLinkage;
			this.checkBoxelEctricFencePermission.Checked = user.electricFence;
			this.checkBoxDownload.Checked = user.downloadDataControl;
			if (user.id.Equals(this.m_globalParam.config.LoginUsrName))
			{
				this.checkBoxDeviceConfig.Enabled = false;
				this.checkBoxDeviceAllocateConfig.Enabled = false;
				this.checkBoxUserConfig.Enabled = false;
				this.checkBoxGroupConfig.Enabled = false;
				this.numericUpDownPtzLevel.Enabled = false;
				this.checkBoxNRUPermission.Enabled = false;
				this.checkBoxVTDUPermission.Enabled = false;
				this.checkBoxAlarmLinkagePermission.Enabled = false;
				this.checkBoxelEctricFencePermission.Enabled = false;
				this.checkBoxDownload.Enabled = false;
			}
			else
			{
				this.checkBoxModPasswd.Visible = true;
				this.panelModifyUser.Location = new System.Drawing.Point(this.panelModifyUser.Location.X, this.panelModifyUser.Location.Y + this.checkBoxModPasswd.Height + 10);
			}
			this.numericUpDownPtzLevel.Value = (decimal)user.ptzLevel;
			this.textBoxPhone.Text = user.phone;
			this.textBoxEMail.Text = user.email;
			this.textBoxUserPosition.Text = user.position;
			this.textBoxDescription.Text = user.description;
			this.maxDialogCount = user.maxDialogCount;
			Expire = user.iExpire;
		}

		private void checkBoxUserConfig_CheckedChanged(object sender, System.EventArgs e)
		{
			this.checkBoxGroupConfig.Enabled = false;
			SelraRix.UserGroupInfo.UserInfo user = this.m_globalParam.userGroupInfo.getUser(this.m_globalParam.config.LoginUsrName);
			if (this.checkBoxUserConfig.Checked)
			{
				if (user.groupAdmin && !this.m_isAdminUser)
				{
					this.checkBoxGroupConfig.Enabled = true;
				}
				if (user.deviceAssign && !this.m_isAdminUser)
				{
					this.checkBoxDeviceAllocateConfig.Enabled = true;
					return;
				}
			}
			else
			{
				this.checkBoxGroupConfig.Checked = false;
				this.checkBoxDeviceAllocateConfig.Checked = false;
				this.checkBoxGroupConfig.Enabled = false;
				this.checkBoxDeviceAllocateConfig.Enabled = false;
			}
		}

		private void checkBoxModPasswd_CheckedChanged(object sender, System.EventArgs e)
		{
			bool checked2 = this.checkBoxModPasswd.Checked;
			this.labelPassword.Enabled = checked2;
			this.labelConfirmPassword.Enabled = checked2;
			this.textBoxPassword.Enabled = checked2;
			this.textBoxConfirmPassword.Enabled = checked2;
		}

		public string UserId
		{
			get
			{
				return this.textBoxUserId.Text;
			}
		}

		public string UserName
		{
			get
			{
				return this.textBoxUserName.Text;
			}
		}

		public bool ChangePassword
		{
			get
			{
				return this.checkBoxModPasswd.Checked;
			}
		}

		public string Password
		{
			get
			{
				if (this.textBoxPassword.Text.Equals(this.textBoxConfirmPassword.Text))
				{
					return this.textBoxPassword.Text;
				}
				return "";
			}
		}

		public bool UserAdmin
		{
			get
			{
				return this.checkBoxUserConfig.Checked;
			}
		}

		public bool GroupAdmin
		{
			get
			{
				return this.checkBoxGroupConfig.Checked;
			}
		}

		public bool DeviceAdmin
		{
			get
			{
				return this.checkBoxDeviceConfig.Checked;
			}
		}

		public bool DeviceAllocate
		{
			get
			{
				return this.checkBoxDeviceAllocateConfig.Checked;
			}
		}

        public bool NRUManager
        {
            get
            {
                return this.checkBoxNRUPermission.Checked;
            }
        }

        public bool VTDUManager
        {
            get
            {
                return this.checkBoxVTDUPermission.Checked;
            }
        }
        public bool AlarmLinkageManager
        {
            get
            {
                return this.checkBoxAlarmLinkagePermission.Checked;
            }
        }
        public bool EctricFenceManager
        {
            get
            {
                return this.checkBoxelEctricFencePermission.Checked;
            }
        }
        public bool DownloadManager
        {
            get
            {
                return this.checkBoxDownload.Checked;
            }
        }

        public string Phone
        {
            get
            {
                return this.textBoxPhone.Text;
            }
        }
        
        public string Email
        {
            get
            {
                return this.textBoxEMail.Text;
            }
        }
        public string Position
        {
            get
            {
                return this.textBoxUserPosition.Text;
            }
        }

		public string Description
		{
			get
			{
				return this.textBoxDescription.Text;
			}
		}

		public int PtzLevel
		{
			get
			{
				return (int)this.numericUpDownPtzLevel.Value;
			}
		}

		public int maxDialogCount
		{
			get
			{
				if (!this.checkBoxUnlimitedDialog.Checked)
				{
					return (int)this.numericUpMaxDialog.Value;
				}
				return 0;
			}
			set
			{
				if (value > 0)
				{
					this.checkBoxUnlimitedDialog.Checked = false;
					this.numericUpMaxDialog.Value = value;
					return;
				}
				this.checkBoxUnlimitedDialog.Checked = true;
			}
		}
		public long Expire
		{
			get
			{
				if (dateTimePickerExpire.Checked)
				{
					long lExpire = new DateTimeOffset(dateTimePickerExpire.Value).ToUnixTimeSeconds();
					int tzOffSet =(int)(TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds);
					lExpire += tzOffSet;
					long newDays = lExpire / 86400 + (lExpire % 86400 == 0?0:1);
					return (((-tzOffSet) + (newDays*86400))-1);
				}
				return 0;
			}
			set
			{
				if (value > 0)
				{
					dateTimePickerExpire.Checked = true;
					dateTimePickerExpire.Value = (DateTimeOffset.FromUnixTimeSeconds(value).DateTime).AddSeconds(TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds);
				}
				else
                {
					dateTimePickerExpire.Checked = false;
				}
			}
		}

		public bool ValidInput
		{
			get
			{
				if (this.UserId.Length == 0)
				{
					SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "帐号不能为空"), System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
					return false;
				}
				if (this.m_globalParam.userGroupInfo.getUser(this.UserId.ToLower()) != null && this.textBoxUserId.Enabled)
				{
					SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "不能与现有用户重名"), System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
					return false;
				}
				if (this.textBoxPassword.Enabled && !this.textBoxPassword.Text.Equals(this.textBoxConfirmPassword.Text))
				{
					SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "两次输入密码不一致"), System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
					return false;
				}
				if (this.textBoxUserName.Text.Length == 0)
				{
					SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString("AddUserOne", "USER_NAME_NOT_NULL", "用户姓名不能为空"), System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
					return false;
				}
				return true;
			}
		}

		private void AddUserOne_Load(object sender, System.EventArgs e)
		{
			this.ChangeLanguage();
		}

		public virtual void ChangeLanguage()
		{
			SelraRix.MultiLanguage.ReadConvertString(this);
			SelraRix.MultiLanguage.ChangeFont(this);
			this.toolTip1.SetToolTip(this.checkBoxUserConfig, this.checkBoxUserConfig.Text);
			this.toolTip1.SetToolTip(this.checkBoxGroupConfig, this.checkBoxGroupConfig.Text);
			this.toolTip1.SetToolTip(this.checkBoxDeviceAllocateConfig, this.checkBoxDeviceAllocateConfig.Text);
			this.toolTip1.SetToolTip(this.checkBoxDeviceConfig, this.checkBoxDeviceConfig.Text);
            this.toolTip1.SetToolTip(this.checkBoxNRUPermission, this.checkBoxNRUPermission.Text);
            this.toolTip1.SetToolTip(this.checkBoxVTDUPermission, this.checkBoxVTDUPermission.Text);
            this.toolTip1.SetToolTip(this.checkBoxAlarmLinkagePermission, this.checkBoxAlarmLinkagePermission.Text);
            this.toolTip1.SetToolTip(this.checkBoxelEctricFencePermission, this.checkBoxelEctricFencePermission.Text);
            this.toolTip1.SetToolTip(this.checkBoxDownload, this.checkBoxDownload.Text);
            this.toolTip1.SetToolTip(this.labelConfirmPassword, this.labelConfirmPassword.Text);
			this.toolTip1.SetToolTip(this.label2, this.label2.Text);
			this.toolTip1.SetToolTip(this.label7, this.label7.Text);
			this.toolTip1.SetToolTip(this.labelMaxDialog, this.labelMaxDialog.Text);
		}

		public SelraRix.UserGroupInfo.GroupInfo CurrentUserGroup
		{
			get
			{
				return this.m_CurrentUserGroup;
			}
			set
			{
				this.m_CurrentUserGroup = value;
			}
		}

		public AddUserOne(ManagerGlobalParam global, SelraRix.UserGroupInfo.GroupInfo group, bool isAddUser = true)
		{
			this.m_globalParam = global;
			SelraRix.UserGroupInfo.UserInfo user = this.m_globalParam.userGroupInfo.getUser(this.m_globalParam.config.LoginUsrName);
			if (user != null)
			{
				this.InitializeComponent();
				this.textBoxUserGroup.Text = group.Name;
				this.CurrentUserGroup = group;
				if (isAddUser==true)
                {
					this.textBoxUserGroup.Enabled = false;
					this.labelUpDown.Enabled = false;
                }
                else
                {
					this.textBoxUserGroup.Enabled = true;
					this.labelUpDown.Enabled = true;
					this.getUserGroupListByUser(user);
				}
				this.checkBoxUserConfig.Enabled = user.userAdmin;
				this.checkBoxDeviceConfig.Enabled = true;
				this.checkBoxDeviceConfig.Checked = true;
				this.checkBoxDeviceAllocateConfig.Enabled = (this.checkBoxUserConfig.Checked && user.deviceAssign);
				if (group.id.Equals("Admin"))
				{
					this.m_isAdminUser = true;
					this.checkBoxDeviceConfig.Enabled = false;
					this.checkBoxDeviceConfig.Checked = true;
					this.checkBoxGroupConfig.Checked = true;
					this.checkBoxGroupConfig.Enabled = false;
					this.checkBoxUserConfig.Checked = true;
					this.checkBoxUserConfig.Enabled = false;
					this.checkBoxDeviceAllocateConfig.Checked = true;
					this.checkBoxDeviceAllocateConfig.Enabled = false;
					this.checkBoxNRUPermission.Checked = true;
					this.checkBoxNRUPermission.Enabled = false;
					this.checkBoxVTDUPermission.Checked = true;
					this.checkBoxVTDUPermission.Enabled = false;
					this.checkBoxAlarmLinkagePermission.Checked = true;
					this.checkBoxAlarmLinkagePermission.Enabled = false;
					this.checkBoxelEctricFencePermission.Checked = true;
					this.checkBoxelEctricFencePermission.Enabled = false;
					this.checkBoxDownload.Checked = true;
					this.checkBoxDownload.Enabled = false;
				}
				return;
			}
		}

        private void getUserGroupListByUser(SelraRix.UserGroupInfo.UserInfo user)
        {
            if (user.groupInfo.id.Equals("Admin"))
            {
				treeViewUserGroupList.Nodes.Clear();
                for (int i = 0; i < this.m_globalParam.userGroupInfo.m_groupList.Count; i++)
                {
                    SelraRix.UserGroupInfo.GroupInfo group = (SelraRix.UserGroupInfo.GroupInfo)this.m_globalParam.userGroupInfo.m_groupList[i];
                    this.addGroupNode(treeViewUserGroupList.Nodes, group);
                }
            }
            else
            {
				treeViewUserGroupList.Nodes.Clear();
				SelraRix.UserGroupInfo.GroupInfo group = user.groupInfo;
                this.addGroupNode(treeViewUserGroupList.Nodes, group);
            }
        }

        private TreeNode addGroupNode(TreeNodeCollection parentNodes, SelraRix.UserGroupInfo.GroupInfo group)
        {
            TreeNode newNode = new TreeNode();
            newNode.Text = group.Name;
            newNode.Name = group.id;
			newNode.Tag = group;
            if (group.childGroupList.Count > 0)
            {
                for (int i = 0; i < group.childGroupList.Count; i++)
                {
                    SelraRix.UserGroupInfo.GroupInfo sortedGroup = (SelraRix.UserGroupInfo.GroupInfo)group.childGroupList[i];
                    if (group.LinkGroup)
                    {
                        this.addGroupNode(newNode.Nodes, sortedGroup);
                    }
                    else
                    {
                        this.addGroupNode(parentNodes, sortedGroup);
                    }
                }
            }
            group.userTreeNode = newNode;
            if (group.LinkGroup)
            {
                parentNodes.Add(newNode);
            }
            return newNode;
        }

        private void treeViewUserGroupList_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode node = this.treeViewUserGroupList.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                if (node.Checked == true)
                {
                    if (this.m_preCheckedNode !=null && this.m_preCheckedNode!=node)
                    {
						this.m_preCheckedNode.Checked = false;
					}
                    this.m_preCheckedNode = node;
                    this.CurrentUserGroup = (SelraRix.UserGroupInfo.GroupInfo)node.Tag;
					this.textBoxUserGroup.Text= node.Text;
                }
            }
        }

        private void userGroupListIsVisible()
        {
            if (this.treeViewUserGroupList.Visible)
            {
                this.treeViewUserGroupList.Visible = false;
                this.labelUpDown.Image = global::ElleVo.Properties.Resources.login_inputbtn_normal;
            }
            else
            {
                this.treeViewUserGroupList.Visible = true;
                this.labelUpDown.Image = global::ElleVo.Properties.Resources.login_inputbtn_down;
            }
        }
        
        private void labelUpDown_MouseDown(object sender, MouseEventArgs e)
        {
            this.userGroupListIsVisible();
        }

        private void labelUpDown_MouseEnter(object sender, EventArgs e)
        {
            if (!this.treeViewUserGroupList.Visible)
            {
                this.labelUpDown.Image = global::ElleVo.Properties.Resources.login_inputbtn_highlight;
            }
        }

        private void labelUpDown_MouseLeave(object sender, EventArgs e)
        {
            if (!this.treeViewUserGroupList.Visible)
            {
                this.labelUpDown.Image = global::ElleVo.Properties.Resources.login_inputbtn_normal;
            }
        }

        private void panelModifyUser_Paint(object sender, PaintEventArgs e)
        {

        }

        private void checkBoxUnlimitedDialog_CheckedChanged(object sender, EventArgs e)
        {
			this.numericUpMaxDialog.Enabled = !checkBoxUnlimitedDialog.Checked;
		}

        private void checkBoxUnlimitedDialog_Click(object sender, EventArgs e)
        {
			CheckBox cb = sender as CheckBox;
			if (null != cb)
			{
				if (!cb.Checked)
                {
					this.numericUpMaxDialog.Focus();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelConfirmPassword = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxConfirmPassword = new System.Windows.Forms.TextBox();
			this.comboBoxUserGroup = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBoxGroupConfig = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.checkBoxDeviceConfig = new System.Windows.Forms.CheckBox();
			this.checkBoxUserConfig = new System.Windows.Forms.CheckBox();
			this.checkBoxDeviceAllocateConfig = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.checkBoxModPasswd = new System.Windows.Forms.CheckBox();
			this.panelModifyUser = new System.Windows.Forms.Panel();
			this.treeViewUserGroupList = new System.Windows.Forms.TreeView();
			this.checkBoxDownload = new System.Windows.Forms.CheckBox();
			this.checkBoxUnlimitedDialog = new System.Windows.Forms.CheckBox();
			this.numericUpMaxDialog = new System.Windows.Forms.NumericUpDown();
			this.labelMaxDialog = new System.Windows.Forms.Label();
			this.checkBoxelEctricFencePermission = new System.Windows.Forms.CheckBox();
			this.checkBoxAlarmLinkagePermission = new System.Windows.Forms.CheckBox();
			this.checkBoxVTDUPermission = new System.Windows.Forms.CheckBox();
			this.checkBoxNRUPermission = new System.Windows.Forms.CheckBox();
			this.textBoxUserPosition = new System.Windows.Forms.TextBox();
			this.labelUserPosition = new System.Windows.Forms.Label();
			this.labelUpDown = new System.Windows.Forms.Label();
			this.textBoxUserGroup = new System.Windows.Forms.TextBox();
			this.numericUpDownPtzLevel = new SelraRix.NumericUpDownEx();
			this.textBoxEMail = new SelraRix.TNumEditBox();
			this.textBoxPhone = new SelraRix.TNumEditBox();
			this.label3 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.textBoxUserName = new SelraRix.TNumEditBox();
			this.textBoxUserId = new SelraRix.TNumEditBox();
			this.label11 = new System.Windows.Forms.Label();
			this.dateTimePickerExpire = new System.Windows.Forms.DateTimePicker();
			this.panelModifyUser.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpMaxDialog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPtzLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(28, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "账户信息";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(18, 61);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 21);
			this.label2.TabIndex = 1;
			this.label2.Text = "用户姓名：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(42, 5);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(41, 12);
			this.labelPassword.TabIndex = 2;
			this.labelPassword.Text = "密码：";
			// 
			// labelConfirmPassword
			// 
			this.labelConfirmPassword.Location = new System.Drawing.Point(3, 32);
			this.labelConfirmPassword.Name = "labelConfirmPassword";
			this.labelConfirmPassword.Size = new System.Drawing.Size(98, 18);
			this.labelConfirmPassword.TabIndex = 3;
			this.labelConfirmPassword.Text = "再次输入密码：";
			this.labelConfirmPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(30, 59);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(53, 12);
			this.label5.TabIndex = 4;
			this.label5.Text = "所属组：";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(0, 287);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(89, 12);
			this.label6.TabIndex = 5;
			this.label6.Text = "云台控制级别：";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.textBoxPassword.Location = new System.Drawing.Point(107, 2);
			this.textBoxPassword.MaxLength = 31;
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.ShortcutsEnabled = false;
			this.textBoxPassword.Size = new System.Drawing.Size(262, 21);
			this.textBoxPassword.TabIndex = 4;
			// 
			// textBoxConfirmPassword
			// 
			this.textBoxConfirmPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxConfirmPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.textBoxConfirmPassword.Location = new System.Drawing.Point(107, 29);
			this.textBoxConfirmPassword.MaxLength = 31;
			this.textBoxConfirmPassword.Name = "textBoxConfirmPassword";
			this.textBoxConfirmPassword.PasswordChar = '*';
			this.textBoxConfirmPassword.ShortcutsEnabled = false;
			this.textBoxConfirmPassword.Size = new System.Drawing.Size(262, 21);
			this.textBoxConfirmPassword.TabIndex = 5;
			// 
			// comboBoxUserGroup
			// 
			this.comboBoxUserGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxUserGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUserGroup.Enabled = false;
			this.comboBoxUserGroup.FormattingEnabled = true;
			this.comboBoxUserGroup.Location = new System.Drawing.Point(107, 56);
			this.comboBoxUserGroup.Name = "comboBoxUserGroup";
			this.comboBoxUserGroup.Size = new System.Drawing.Size(69, 20);
			this.comboBoxUserGroup.TabIndex = 6;
			this.comboBoxUserGroup.Visible = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(23, 33);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(78, 21);
			this.label7.TabIndex = 11;
			this.label7.Text = "帐号：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// checkBoxGroupConfig
			// 
			this.checkBoxGroupConfig.AutoSize = true;
			this.checkBoxGroupConfig.Enabled = false;
			this.checkBoxGroupConfig.Location = new System.Drawing.Point(82, 104);
			this.checkBoxGroupConfig.Name = "checkBoxGroupConfig";
			this.checkBoxGroupConfig.Size = new System.Drawing.Size(162, 16);
			this.checkBoxGroupConfig.TabIndex = 8;
			this.checkBoxGroupConfig.Text = "组管理权限(添加/删除组)";
			this.checkBoxGroupConfig.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(3, 315);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(65, 12);
			this.label8.TabIndex = 16;
			this.label8.Text = "联系电话：";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(3, 396);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(41, 12);
			this.label9.TabIndex = 17;
			this.label9.Text = "描述：";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxDescription.Location = new System.Drawing.Point(105, 393);
			this.textBoxDescription.MaxLength = 300;
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(289, 97);
			this.textBoxDescription.TabIndex = 14;
			// 
			// checkBoxDeviceConfig
			// 
			this.checkBoxDeviceConfig.AutoSize = true;
			this.checkBoxDeviceConfig.Location = new System.Drawing.Point(64, 148);
			this.checkBoxDeviceConfig.Name = "checkBoxDeviceConfig";
			this.checkBoxDeviceConfig.Size = new System.Drawing.Size(186, 16);
			this.checkBoxDeviceConfig.TabIndex = 9;
			this.checkBoxDeviceConfig.Text = "设备管理权限(添加/删除设备)";
			this.checkBoxDeviceConfig.UseVisualStyleBackColor = true;
			// 
			// checkBoxUserConfig
			// 
			this.checkBoxUserConfig.AutoSize = true;
			this.checkBoxUserConfig.Location = new System.Drawing.Point(64, 82);
			this.checkBoxUserConfig.Name = "checkBoxUserConfig";
			this.checkBoxUserConfig.Size = new System.Drawing.Size(186, 16);
			this.checkBoxUserConfig.TabIndex = 7;
			this.checkBoxUserConfig.Text = "用户管理权限(添加/删除用户)";
			this.checkBoxUserConfig.UseVisualStyleBackColor = true;
			this.checkBoxUserConfig.CheckedChanged += new System.EventHandler(this.checkBoxUserConfig_CheckedChanged);
			// 
			// checkBoxDeviceAllocateConfig
			// 
			this.checkBoxDeviceAllocateConfig.AutoSize = true;
			this.checkBoxDeviceAllocateConfig.Enabled = false;
			this.checkBoxDeviceAllocateConfig.Location = new System.Drawing.Point(82, 126);
			this.checkBoxDeviceAllocateConfig.Name = "checkBoxDeviceAllocateConfig";
			this.checkBoxDeviceAllocateConfig.Size = new System.Drawing.Size(180, 16);
			this.checkBoxDeviceAllocateConfig.TabIndex = 10;
			this.checkBoxDeviceAllocateConfig.Text = "设备分配权限(分配已有设备)";
			this.checkBoxDeviceAllocateConfig.UseVisualStyleBackColor = true;
			// 
			// label13
			// 
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(158, 202);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(0, 12);
			this.label13.TabIndex = 22;
			// 
			// checkBoxModPasswd
			// 
			this.checkBoxModPasswd.AutoSize = true;
			this.checkBoxModPasswd.Location = new System.Drawing.Point(129, 92);
			this.checkBoxModPasswd.Name = "checkBoxModPasswd";
			this.checkBoxModPasswd.Size = new System.Drawing.Size(72, 16);
			this.checkBoxModPasswd.TabIndex = 3;
			this.checkBoxModPasswd.Text = "修改密码";
			this.checkBoxModPasswd.UseVisualStyleBackColor = true;
			this.checkBoxModPasswd.Visible = false;
			this.checkBoxModPasswd.CheckedChanged += new System.EventHandler(this.checkBoxModPasswd_CheckedChanged);
			// 
			// panelModifyUser
			// 
			this.panelModifyUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panelModifyUser.BackColor = System.Drawing.Color.Transparent;
			this.panelModifyUser.Controls.Add(this.dateTimePickerExpire);
			this.panelModifyUser.Controls.Add(this.label11);
			this.panelModifyUser.Controls.Add(this.treeViewUserGroupList);
			this.panelModifyUser.Controls.Add(this.checkBoxDownload);
			this.panelModifyUser.Controls.Add(this.checkBoxUnlimitedDialog);
			this.panelModifyUser.Controls.Add(this.numericUpMaxDialog);
			this.panelModifyUser.Controls.Add(this.labelMaxDialog);
			this.panelModifyUser.Controls.Add(this.checkBoxDeviceConfig);
			this.panelModifyUser.Controls.Add(this.checkBoxDeviceAllocateConfig);
			this.panelModifyUser.Controls.Add(this.checkBoxUserConfig);
			this.panelModifyUser.Controls.Add(this.checkBoxelEctricFencePermission);
			this.panelModifyUser.Controls.Add(this.checkBoxAlarmLinkagePermission);
			this.panelModifyUser.Controls.Add(this.checkBoxVTDUPermission);
			this.panelModifyUser.Controls.Add(this.checkBoxNRUPermission);
			this.panelModifyUser.Controls.Add(this.checkBoxGroupConfig);
			this.panelModifyUser.Controls.Add(this.textBoxUserPosition);
			this.panelModifyUser.Controls.Add(this.labelUserPosition);
			this.panelModifyUser.Controls.Add(this.labelUpDown);
			this.panelModifyUser.Controls.Add(this.textBoxUserGroup);
			this.panelModifyUser.Controls.Add(this.numericUpDownPtzLevel);
			this.panelModifyUser.Controls.Add(this.textBoxEMail);
			this.panelModifyUser.Controls.Add(this.textBoxPhone);
			this.panelModifyUser.Controls.Add(this.label3);
			this.panelModifyUser.Controls.Add(this.label13);
			this.panelModifyUser.Controls.Add(this.textBoxDescription);
			this.panelModifyUser.Controls.Add(this.label9);
			this.panelModifyUser.Controls.Add(this.label8);
			this.panelModifyUser.Controls.Add(this.comboBoxUserGroup);
			this.panelModifyUser.Controls.Add(this.textBoxConfirmPassword);
			this.panelModifyUser.Controls.Add(this.textBoxPassword);
			this.panelModifyUser.Controls.Add(this.label6);
			this.panelModifyUser.Controls.Add(this.label5);
			this.panelModifyUser.Controls.Add(this.labelConfirmPassword);
			this.panelModifyUser.Controls.Add(this.labelPassword);
			this.panelModifyUser.Location = new System.Drawing.Point(18, 86);
			this.panelModifyUser.Name = "panelModifyUser";
			this.panelModifyUser.Size = new System.Drawing.Size(397, 581);
			this.panelModifyUser.TabIndex = 25;
			this.panelModifyUser.Paint += new System.Windows.Forms.PaintEventHandler(this.panelModifyUser_Paint);
			// 
			// treeViewUserGroupList
			// 
			this.treeViewUserGroupList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.treeViewUserGroupList.CheckBoxes = true;
			this.treeViewUserGroupList.Location = new System.Drawing.Point(107, 76);
			this.treeViewUserGroupList.Name = "treeViewUserGroupList";
			this.treeViewUserGroupList.Size = new System.Drawing.Size(262, 274);
			this.treeViewUserGroupList.TabIndex = 26;
			this.treeViewUserGroupList.Visible = false;
			this.treeViewUserGroupList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewUserGroupList_MouseClick);
			// 
			// checkBoxDownload
			// 
			this.checkBoxDownload.AutoSize = true;
			this.checkBoxDownload.Location = new System.Drawing.Point(64, 258);
			this.checkBoxDownload.Name = "checkBoxDownload";
			this.checkBoxDownload.Size = new System.Drawing.Size(96, 16);
			this.checkBoxDownload.TabIndex = 32;
			this.checkBoxDownload.Text = "文件下载权限";
			this.checkBoxDownload.UseVisualStyleBackColor = true;
			// 
			// checkBoxUnlimitedDialog
			// 
			this.checkBoxUnlimitedDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxUnlimitedDialog.AutoSize = true;
			this.checkBoxUnlimitedDialog.Checked = true;
			this.checkBoxUnlimitedDialog.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUnlimitedDialog.Location = new System.Drawing.Point(190, 500);
			this.checkBoxUnlimitedDialog.Name = "checkBoxUnlimitedDialog";
			this.checkBoxUnlimitedDialog.Size = new System.Drawing.Size(72, 16);
			this.checkBoxUnlimitedDialog.TabIndex = 31;
			this.checkBoxUnlimitedDialog.Text = "取消限制";
			this.checkBoxUnlimitedDialog.UseVisualStyleBackColor = true;
			this.checkBoxUnlimitedDialog.CheckedChanged += new System.EventHandler(this.checkBoxUnlimitedDialog_CheckedChanged);
			this.checkBoxUnlimitedDialog.Click += new System.EventHandler(this.checkBoxUnlimitedDialog_Click);
			// 
			// numericUpMaxDialog
			// 
			this.numericUpMaxDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.numericUpMaxDialog.Enabled = false;
			this.numericUpMaxDialog.Location = new System.Drawing.Point(104, 497);
			this.numericUpMaxDialog.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpMaxDialog.Name = "numericUpMaxDialog";
			this.numericUpMaxDialog.Size = new System.Drawing.Size(79, 21);
			this.numericUpMaxDialog.TabIndex = 30;
			this.numericUpMaxDialog.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpMaxDialog.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			// 
			// labelMaxDialog
			// 
			this.labelMaxDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelMaxDialog.Location = new System.Drawing.Point(5, 497);
			this.labelMaxDialog.Name = "labelMaxDialog";
			this.labelMaxDialog.Size = new System.Drawing.Size(89, 21);
			this.labelMaxDialog.TabIndex = 29;
			this.labelMaxDialog.Text = "最大并发视频数";
			this.labelMaxDialog.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// checkBoxelEctricFencePermission
			// 
			this.checkBoxelEctricFencePermission.AutoSize = true;
			this.checkBoxelEctricFencePermission.Location = new System.Drawing.Point(64, 236);
			this.checkBoxelEctricFencePermission.Name = "checkBoxelEctricFencePermission";
			this.checkBoxelEctricFencePermission.Size = new System.Drawing.Size(120, 16);
			this.checkBoxelEctricFencePermission.TabIndex = 9;
			this.checkBoxelEctricFencePermission.Text = "电子围栏管理权限";
			this.checkBoxelEctricFencePermission.UseVisualStyleBackColor = true;
			// 
			// checkBoxAlarmLinkagePermission
			// 
			this.checkBoxAlarmLinkagePermission.AutoSize = true;
			this.checkBoxAlarmLinkagePermission.Location = new System.Drawing.Point(64, 215);
			this.checkBoxAlarmLinkagePermission.Name = "checkBoxAlarmLinkagePermission";
			this.checkBoxAlarmLinkagePermission.Size = new System.Drawing.Size(120, 16);
			this.checkBoxAlarmLinkagePermission.TabIndex = 9;
			this.checkBoxAlarmLinkagePermission.Text = "报警联动管理权限";
			this.checkBoxAlarmLinkagePermission.UseVisualStyleBackColor = true;
			// 
			// checkBoxVTDUPermission
			// 
			this.checkBoxVTDUPermission.AutoSize = true;
			this.checkBoxVTDUPermission.Location = new System.Drawing.Point(64, 193);
			this.checkBoxVTDUPermission.Name = "checkBoxVTDUPermission";
			this.checkBoxVTDUPermission.Size = new System.Drawing.Size(96, 16);
			this.checkBoxVTDUPermission.TabIndex = 9;
			this.checkBoxVTDUPermission.Text = "VTDU管理权限";
			this.checkBoxVTDUPermission.UseVisualStyleBackColor = true;
			// 
			// checkBoxNRUPermission
			// 
			this.checkBoxNRUPermission.AutoSize = true;
			this.checkBoxNRUPermission.Location = new System.Drawing.Point(64, 171);
			this.checkBoxNRUPermission.Name = "checkBoxNRUPermission";
			this.checkBoxNRUPermission.Size = new System.Drawing.Size(90, 16);
			this.checkBoxNRUPermission.TabIndex = 9;
			this.checkBoxNRUPermission.Text = "NRU管理权限";
			this.checkBoxNRUPermission.UseVisualStyleBackColor = true;
			// 
			// textBoxUserPosition
			// 
			this.textBoxUserPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxUserPosition.Location = new System.Drawing.Point(105, 366);
			this.textBoxUserPosition.Name = "textBoxUserPosition";
			this.textBoxUserPosition.Size = new System.Drawing.Size(262, 21);
			this.textBoxUserPosition.TabIndex = 28;
			// 
			// labelUserPosition
			// 
			this.labelUserPosition.AutoSize = true;
			this.labelUserPosition.Location = new System.Drawing.Point(3, 369);
			this.labelUserPosition.Name = "labelUserPosition";
			this.labelUserPosition.Size = new System.Drawing.Size(41, 12);
			this.labelUserPosition.TabIndex = 27;
			this.labelUserPosition.Text = "职称：";
			// 
			// labelUpDown
			// 
			this.labelUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelUpDown.Image = global::ElleVo.Properties.Resources.login_inputbtn_normal;
			this.labelUpDown.Location = new System.Drawing.Point(369, 55);
			this.labelUpDown.Name = "labelUpDown";
			this.labelUpDown.Size = new System.Drawing.Size(21, 21);
			this.labelUpDown.TabIndex = 25;
			this.labelUpDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelUpDown_MouseDown);
			this.labelUpDown.MouseEnter += new System.EventHandler(this.labelUpDown_MouseEnter);
			this.labelUpDown.MouseLeave += new System.EventHandler(this.labelUpDown_MouseLeave);
			// 
			// textBoxUserGroup
			// 
			this.textBoxUserGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxUserGroup.Location = new System.Drawing.Point(107, 55);
			this.textBoxUserGroup.Name = "textBoxUserGroup";
			this.textBoxUserGroup.Size = new System.Drawing.Size(262, 21);
			this.textBoxUserGroup.TabIndex = 24;
			// 
			// numericUpDownPtzLevel
			// 
			this.numericUpDownPtzLevel.Location = new System.Drawing.Point(107, 280);
			this.numericUpDownPtzLevel.MaxDigitLength = 2;
			this.numericUpDownPtzLevel.Maximum = new decimal(new int[] {
			63,
			0,
			0,
			0});
			this.numericUpDownPtzLevel.Name = "numericUpDownPtzLevel";
			this.numericUpDownPtzLevel.Size = new System.Drawing.Size(141, 21);
			this.numericUpDownPtzLevel.TabIndex = 11;
			this.numericUpDownPtzLevel.Value = new decimal(new int[] {
			63,
			0,
			0,
			0});
			// 
			// textBoxEMail
			// 
			this.textBoxEMail.AllowedCharMode = 2;
			this.textBoxEMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxEMail.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxEMail.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.textBoxEMail.Location = new System.Drawing.Point(105, 339);
			this.textBoxEMail.MaxByteLength = 127;
			this.textBoxEMail.Name = "textBoxEMail";
			this.textBoxEMail.Size = new System.Drawing.Size(262, 21);
			this.textBoxEMail.TabIndex = 13;
			// 
			// textBoxPhone
			// 
			this.textBoxPhone.AllowedCharMode = 1;
			this.textBoxPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxPhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxPhone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.textBoxPhone.Location = new System.Drawing.Point(105, 312);
			this.textBoxPhone.MaxByteLength = 31;
			this.textBoxPhone.Name = "textBoxPhone";
			this.textBoxPhone.Size = new System.Drawing.Size(262, 21);
			this.textBoxPhone.TabIndex = 12;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 342);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 12);
			this.label3.TabIndex = 23;
			this.label3.Text = "电子邮件：";
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.AllowedCharMode = 2;
			this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxUserName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxUserName.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.textBoxUserName.Location = new System.Drawing.Point(125, 61);
			this.textBoxUserName.MaxByteLength = 63;
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(260, 21);
			this.textBoxUserName.TabIndex = 2;
			// 
			// textBoxUserId
			// 
			this.textBoxUserId.AllowedCharMode = 1;
			this.textBoxUserId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxUserId.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxUserId.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.textBoxUserId.Location = new System.Drawing.Point(125, 33);
			this.textBoxUserId.MaxByteLength = 31;
			this.textBoxUserId.Name = "textBoxUserId";
			this.textBoxUserId.Size = new System.Drawing.Size(260, 21);
			this.textBoxUserId.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(5, 536);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(53, 12);
			this.label11.TabIndex = 195;
			this.label11.Text = "有效期：";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateTimePickerExpire
			// 
			this.dateTimePickerExpire.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dateTimePickerExpire.Location = new System.Drawing.Point(104, 530);
			this.dateTimePickerExpire.Name = "dateTimePickerExpire";
			this.dateTimePickerExpire.ShowCheckBox = true;
			this.dateTimePickerExpire.Size = new System.Drawing.Size(132, 21);
			this.dateTimePickerExpire.TabIndex = 196;
			// 
			// AddUserOne
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.panelModifyUser);
			this.Controls.Add(this.textBoxUserName);
			this.Controls.Add(this.textBoxUserId);
			this.Controls.Add(this.checkBoxModPasswd);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.ImeMode = System.Windows.Forms.ImeMode.On;
			this.Name = "AddUserOne";
			this.Size = new System.Drawing.Size(450, 683);
			this.Load += new System.EventHandler(this.AddUserOne_Load);
			this.panelModifyUser.ResumeLayout(false);
			this.panelModifyUser.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpMaxDialog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPtzLevel)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
