/*
 * Two dialogs for creating accounts. FormAddUser wraps an AddUserOne input panel. Once the input
 * is valid, it packs the values into a GARNEMEX_UCFG_UserInfo structure, copies that into
 * unmanaged memory and sends it at once as a user-add command whose send function is
 * addUserInfoProc. FormAddGroup only collects a group id, name and description, requires the first
 * two, and exposes them through its properties.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;
using static SelraRix.NetworkCmdSend;

namespace ElleVo.UserControlMnager
{
    /// <summary>
    /// 新建用户：AddUserOne 录入并检查各项，确定后经 addUserInfoProc 下发
    /// </summary>
    public class FormAddUser : Form
    {
        private ManagerGlobalParam m_globalParam;
        private AddUserOne addUserOne;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// The group is handed to AddUserOne, and the form is sized from that panel plus the button
        /// bar.
        /// </summary>
        public FormAddUser(ManagerGlobalParam globalParam, GroupInfo group)
        {
            m_globalParam = globalParam;
            addUserOne = new AddUserOne(globalParam, group, true);
            addUserOne.Dock = DockStyle.Fill;
            FlowLayoutPanel panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Bottom;
            // With right-to-left flow the first control added sits at the right, so Cancel ends up
            // to the right of OK.
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Height = 34;
            buttonCancel = new Button();
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOK = new Button();
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "确定";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Controls.Add(buttonOK);
            this.Controls.Add(addUserOne);
            this.Controls.Add(panelButtons);
            // Escape closes with DialogResult.Cancel; the OK button sets its result itself, and
            // only after validation.
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(addUserOne.Width, addUserOne.Height + panelButtons.Height);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormAddUser";
            this.Text = "新建用户";
            // Runs last, once every control is on the form.
            MultiLanguage.ReadConvertString(this);
        }

        public AddUserOne UserInput
        {
            get { return addUserOne; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Invalid input keeps the dialog open, and nothing is sent.
            if (!addUserOne.ValidInput)
            {
                return;
            }
            GARNEMEX_UCFG_UserInfo user = default(GARNEMEX_UCFG_UserInfo);
            user.sId = addUserOne.UserId;
            user.sName = addUserOne.UserName;
            user.sPhone = addUserOne.Phone;
            user.sEmail = addUserOne.Email;
            user.sPosition = addUserOne.Position;
            user.sDescription = addUserOne.Description;
            user.sPasswd = addUserOne.Password;
            // A new user's password is always set.
            user.bSetPasswd = 1;
            user.iMaxDialogCount = addUserOne.maxDialogCount;
            user.iExpire = addUserOne.Expire;
            user.sGroupId = addUserOne.CurrentUserGroup.id;
            // The logged-in user's name is recorded as the allocating user.
            user.sAllocateId = m_globalParam.config.LoginUsrName;
            // Each admin right is stored as a byte, 1 when granted and 0 otherwise; the PTZ level
            // is cast directly to a byte.
            user.szSysadmin.useradmin = (byte)(addUserOne.UserAdmin ? 1 : 0);
            user.szSysadmin.groupadmin = (byte)(addUserOne.GroupAdmin ? 1 : 0);
            user.szSysadmin.devadmin = (byte)(addUserOne.DeviceAdmin ? 1 : 0);
            user.szSysadmin.devassign = (byte)(addUserOne.DeviceAllocate ? 1 : 0);
            user.szSysadmin.ptz = (byte)addUserOne.PtzLevel;
            user.szSysadmin.NRU = (byte)(addUserOne.NRUManager ? 1 : 0);
            user.szSysadmin.VTDU = (byte)(addUserOne.VTDUManager ? 1 : 0);
            user.szSysadmin.alarmLinkage = (byte)(addUserOne.AlarmLinkageManager ? 1 : 0);
            user.szSysadmin.electricFence = (byte)(addUserOne.EctricFenceManager ? 1 : 0);
            user.szSysadmin.downloadDataControl = (byte)(addUserOne.DownloadManager ? 1 : 0);
            // The new user starts with no resources: a count of 0 and a null pointer.
            user.iResource = 0;
            user.pResource = IntPtr.Zero;

            NetCommand command = new NetCommand();
            command.commandOper = -1;
            command.commandType = (int)XMessageID.MSG_CU_UCFG_USER_ADD;
            // commandData carries the new user's id alongside the structure.
            command.commandData = user.sId;
            command.sendFunction = m_globalParam.userGroupInfo.addUserInfoProc;
            // The structure is copied into newly allocated unmanaged memory (fDeleteOld is false
            // because the buffer is new), and that pointer travels as userData.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(user));
            Marshal.StructureToPtr(user, ptr, false);
            command.userData = ptr;
            m_globalParam.netCmdSender.sendCmdImmediate(command);
            // The dialog closes with OK as soon as the command is sent, without waiting for any
            // answer.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }

    /// <summary>
    /// 新建群组：群组号、名称、描述
    /// </summary>
    public class FormAddGroup : Form
    {
        private TextBox textBoxGroupId;
        private TextBox textBoxGroupName;
        private TextBox textBoxDescription;

        public FormAddGroup()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            textBoxGroupId = new TextBox();
            textBoxGroupId.Name = "textBoxGroupId";
            textBoxGroupId.Width = 200;
            textBoxGroupName = new TextBox();
            textBoxGroupName.Name = "textBoxGroupName";
            textBoxGroupName.Width = 200;
            textBoxDescription = new TextBox();
            textBoxDescription.Name = "textBoxDescription";
            textBoxDescription.Width = 200;
            addRow(table, "labelGroupId", "群组号:", textBoxGroupId);
            addRow(table, "labelGroupName", "群组名称:", textBoxGroupName);
            addRow(table, "labelDescription", "描述:", textBoxDescription);
            Button buttonOK = new Button();
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "确定";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // The empty label fills the first column, so the OK button lines up under the text
            // boxes.
            table.Controls.Add(new Label());
            table.Controls.Add(buttonOK);
            this.Controls.Add(table);
            // Enter runs the same validation as clicking OK.
            this.AcceptButton = buttonOK;
            this.ClientSize = new Size(320, 130);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormAddGroup";
            this.Text = "新建群组";
            MultiLanguage.ReadConvertString(this);
        }

        private static void addRow(TableLayoutPanel table, string name, string text, Control control)
        {
            Label label = new Label();
            label.Name = name;
            label.AutoSize = true;
            label.Text = text;
            table.Controls.Add(label);
            table.Controls.Add(control);
        }

        public string GroupId
        {
            // Id and name are trimmed, so input of only spaces counts as empty; the description is
            // returned as typed.
            get { return textBoxGroupId.Text.Trim(); }
        }

        public string GroupName
        {
            get { return textBoxGroupName.Text.Trim(); }
        }

        public string GroupDescription
        {
            get { return textBoxDescription.Text; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // If either field is empty after trimming, a message is shown and the dialog stays
            // open.
            if (GroupId.Length == 0 || GroupName.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "群组号和群组名称不能为空"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
