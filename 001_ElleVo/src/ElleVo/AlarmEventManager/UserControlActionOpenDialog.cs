/*
 * Builds a user-ID picker from the global group tree, with options for saving session data and for
 * carrying audio, video or both. The constructor walks every top-level group through the recursive
 * AddUserIdToCbx, then selects the first ID. Callers read the choices through szUserID, bSaveData
 * and AVStreamDir, and can hide the optional parts with the IsVisible methods.
 */
using System;
using System.Windows.Forms;
using static SelraRix.UserGroupInfo;

namespace ElleVo.AlarmEventManager
{
    public partial class UserControlActionOpenDialog : UserControl
    {
        ManagerGlobalParam m_globalParam;
        public UserControlActionOpenDialog(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;

            InitializeComponent();

            for (int i = 0; i < m_globalParam.userGroupInfo.m_groupList.Count; i++)
            {
                GroupInfo orgGroup = (GroupInfo)m_globalParam.userGroupInfo.m_groupList[i];

                AddUserIdToCbx(orgGroup);
            }

            if (this.comboBox_UserName.Items.Count != 0)
            {
                this.comboBox_UserName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Works depth first: a group's child groups are listed before its own users, and its own
        /// users appear only when LinkGroup is set. A group with no children and no users adds
        /// nothing.
        /// </summary>
        private void AddUserIdToCbx(GroupInfo group)
        {
            if (group.childGroupList.Count > 0 || group.userList.Count > 0)//递归调用
            {
                //添加子组织用户表
                for (int i = 0; i < group.childGroupList.Count; i++)
                {
                    GroupInfo orgGroup = (GroupInfo)group.childGroupList[i];
                    AddUserIdToCbx(orgGroup);
                }

                //添加组织用户表
                if (group.LinkGroup)
                {
                    for (int j = 0; j < group.userList.Count; j++)
                    {
                        UserInfo userInfo = (UserInfo)group.userList[j];
                        this.comboBox_UserName.Items.Add(userInfo.id);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the tree gave no IDs; otherwise it returns the shown text.
        /// </summary>
        public string szUserID
        {
            get
            {
                if (this.comboBox_UserName.Items.Count != 0)
                {
                   return this.comboBox_UserName.Text;
                }
                return null;
            }
            set { this.comboBox_UserName.Text = value; }
        }

        public bool bSaveData
        {
            get { return checkBox_SaveData.Checked; }
            set { checkBox_SaveData.Checked = value; }
        }

        private void UserControlActionOpenDialog_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        public virtual void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            // This is set after translation so the tooltip shows the translated label. The label
            // has a fixed size and may clip longer text.
            toolTip1.SetToolTip(label_UserName, label_UserName.Text);
            SelraRix.MultiLanguage.ChangeFont(this);
        }

        public void IsVisibleSaveData(bool bVisible)
        {
            // Because the box is unticked first, hiding or showing it always drops an earlier
            // tick.
            checkBox_SaveData.Checked = false;
            checkBox_SaveData.Visible = bVisible;
        }

        /// <summary>
        /// Showing or hiding the group always resets the choice to audio and video together.
        /// </summary>
        public void IsVisibleChannelDirection(bool bVisible)
        {
            rdbTranVA.Checked = true;
            gbxChannelDir.Visible = bVisible;
        }

        public int AVStreamDir
        {
            get
            {
                // Stays 0 if no button is checked. The value 10 for both equals 8 for audio plus 2
                // for video.
                int avFlags = 0;
                if (this.rdbTranVA.Checked)
                {
                    avFlags = 10;
                }
                if (this.rdbTranAudio.Checked)
                {
                    avFlags = 8;
                }
                if (this.rdbTranVideo.Checked)
                {
                    avFlags = 2;
                }
                return avFlags;
            }
        }
    }
}
