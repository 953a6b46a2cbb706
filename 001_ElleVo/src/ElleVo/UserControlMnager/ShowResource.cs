/*
 * Builds two small WinForms dialogs. ShowResource lists device permissions in a three-column
 * detail view. Rows passed to the constructor use the window text color, rows added later through
 * addGroupResource are blue, and devices without permission are gray. Every device cell is
 * resolved through the default session's device lookup. FormSetPassword reads one password twice
 * and closes with DialogResult.OK only when both boxes match, after which Password returns the
 * typed text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;

namespace ElleVo
{
    /// <summary>
    /// 设备权限查看：自身的权限黑色，来自所在群组的权限蓝色，无权限的设备灰色
    /// </summary>
    public class ShowResource : Form
    {
        private ManagerGlobalParam m_globalParam;
        private ListView listViewResource;

        /// <summary>
        /// resourceList holds ResourceInfo entries, and noPermissionPu holds objects whose ToString
        /// gives a device id; either may be null and is then skipped. Own rows are added before the
        /// gray rows, so group rows from addGroupResource come after both.
        /// </summary>
        public ShowResource(ArrayList resourceList, ManagerGlobalParam globalParam, ArrayList noPermissionPu)
        {
            m_globalParam = globalParam;
            listViewResource = new ListView();
            listViewResource.Name = "listViewResource";
            listViewResource.Dock = DockStyle.Fill;
            listViewResource.View = View.Details;
            listViewResource.FullRowSelect = true;
            listViewResource.Columns.Add(MultiLanguage.ConvertString("ShowResource", "Device", "设备"), 220);
            listViewResource.Columns.Add(MultiLanguage.ConvertString("ShowResource", "ManageAuth", "管理权限"), 80);
            listViewResource.Columns.Add(MultiLanguage.ConvertString("ShowResource", "BrowseAuth", "浏览通道"), 160);
            this.Controls.Add(listViewResource);
            this.ClientSize = new Size(480, 360);
            this.Name = "ShowResource";
            this.Text = MultiLanguage.ConvertString("ShowResource", "Title", "设备权限");
            addResources(resourceList, SystemColors.WindowText);
            addNoPermission(noPermissionPu);
        }

        /// <summary>
        /// May be called once per group; each call appends rows without removing duplicates, so a
        /// device granted both directly and through a group appears twice, once in the text color
        /// and once in blue.
        /// </summary>
        public void addGroupResource(ArrayList groupResourceList, ArrayList groupNoPermissionPu)
        {
            addResources(groupResourceList, Color.Blue);
            addNoPermission(groupNoPermissionPu);
        }

        private void addResources(ArrayList resourceList, Color color)
        {
            if (resourceList == null)
            {
                return;
            }
            foreach (ResourceInfo resource in resourceList)
            {
                // Channel numbers with browse set are joined with commas in the order of
                // resource.channel, e.g. browsable channels 1 and 3 give "1,3"; with no browsable
                // channel the cell stays empty.
                string channels = "";
                foreach (ChannelPermission channel in resource.channel)
                {
                    if (channel.browse)
                    {
                        channels += (channels.Length > 0 ? "," : "") + channel.channelNo;
                    }
                }
                // The manage column shows a check mark only when config is set, and is blank
                // otherwise.
                ListViewItem item = new ListViewItem(new string[] { puText(resource.puId), resource.config ? "√" : "", channels });
                item.ForeColor = color;
                listViewResource.Items.Add(item);
            }
        }

        private void addNoPermission(ArrayList noPermissionPu)
        {
            if (noPermissionPu == null)
            {
                return;
            }
            foreach (object pu in noPermissionPu)
            {
                // Gray rows leave both permission columns empty; only the device cell is filled.
                ListViewItem item = new ListViewItem(new string[] { puText(pu.ToString()), "", "" });
                item.ForeColor = Color.Gray;
                listViewResource.Items.Add(item);
            }
        }

        /// <summary>
        /// Looks the id up in the default session. An unknown device shows the bare id; a known one
        /// shows "name(id)", e.g. id "PU_1" named "Gate" becomes "Gate(PU_1)".
        /// </summary>
        private string puText(string puId)
        {
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            return pu == null ? puId : pu.Name + "(" + puId + ")";
        }
    }

    /// <summary>
    /// 导入用户时为所有用户设置的同一个密码，两次输入须一致
    /// </summary>
    public class FormSetPassword : Form
    {
        private TextBox textBoxPassword;
        private TextBox textBoxConfirm;
        private Button buttonOK;

        public FormSetPassword()
        {
            Label labelPassword = new Label();
            Label labelConfirm = new Label();
            textBoxPassword = new TextBox();
            textBoxConfirm = new TextBox();
            buttonOK = new Button();
            labelPassword.Name = "labelPassword";
            labelPassword.Text = "密码:";
            labelPassword.Location = new Point(12, 15);
            labelPassword.Size = new Size(80, 20);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.UseSystemPasswordChar = true;
            textBoxPassword.Location = new Point(96, 12);
            textBoxPassword.Size = new Size(180, 21);
            labelConfirm.Name = "labelConfirm";
            labelConfirm.Text = "确认密码:";
            labelConfirm.Location = new Point(12, 42);
            labelConfirm.Size = new Size(80, 20);
            textBoxConfirm.Name = "textBoxConfirm";
            textBoxConfirm.UseSystemPasswordChar = true;
            textBoxConfirm.Location = new Point(96, 39);
            textBoxConfirm.Size = new Size(180, 21);
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "确定";
            buttonOK.Location = new Point(201, 72);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            this.Controls.AddRange(new Control[] { labelPassword, textBoxPassword, labelConfirm, textBoxConfirm, buttonOK });
            // Pressing Enter runs buttonOK_Click, so the match check also applies from the
            // keyboard.
            this.AcceptButton = buttonOK;
            this.ClientSize = new Size(290, 106);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormSetPassword";
            this.Text = "设置密码";
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// Read by the caller after ShowDialog returns OK; any text, including an empty one, is
        /// accepted as long as both boxes agree.
        /// </summary>
        public string Password
        {
            get { return textBoxPassword.Text; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // On a mismatch the dialog stays open with both texts intact; equality is the only
            // check, so two empty boxes pass.
            if (textBoxPassword.Text != textBoxConfirm.Text)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "两次输入的密码不一致"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
