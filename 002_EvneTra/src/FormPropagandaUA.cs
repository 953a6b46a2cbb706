/*
 * Keeps a tick-box list of the online user agents found in a personnel tree, and opens or closes
 * one send-audio dialog per ticked user through the shared dialog manager. displayUserTreeList
 * rebuilds the list and refreshes the status. Start opens dialogs and then refreshes. Stop and a
 * user close ask every listed user's dialog to close. Dialogs are not stored here: each lookup
 * rebuilds the parameters with getDialogParam and asks the manager for the matching node, so
 * opening, status and stopping all rely on getDialogParam giving the same values each time.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Broadcast to user agents: the online UA users of the personnel list with a tick box each;
    /// Start opens a send-audio dialog to every ticked user (this form is the dialogs' owner),
    /// Stop closes them.
    /// </summary>
    public class FormPropagandaUA : Form
    {
        /// <summary>
        /// Shared program state, which supplies the dialog manager, the default session name and
        /// the video review object used below.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        private ListView listViewUser;
        private Button buttonStart;
        private Button buttonStop;
        private Label labelStatus;

        public FormPropagandaUA(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listViewUser = new ListView();
            listViewUser.Name = "listViewUser";
            listViewUser.CheckBoxes = true;
            listViewUser.View = View.Details;
            listViewUser.FullRowSelect = true;
            // The headers start empty and get their texts in ChangeLanguage; column 0 holds the
            // user name and column 1 the broadcast status.
            listViewUser.Columns.Add("", 200);
            listViewUser.Columns.Add("", 120);
            listViewUser.Location = new Point(8, 8);
            listViewUser.Size = new Size(340, 260);
            buttonStart = new Button();
            buttonStart.Name = "buttonStart";
            buttonStart.Location = new Point(8, 276);
            buttonStart.Size = new Size(90, 26);
            buttonStart.Click += new EventHandler(buttonStart_Click);
            buttonStop = new Button();
            buttonStop.Name = "buttonStop";
            buttonStop.Location = new Point(104, 276);
            buttonStop.Size = new Size(90, 26);
            buttonStop.Click += new EventHandler(buttonStop_Click);
            labelStatus = new Label();
            labelStatus.Location = new Point(200, 281);
            labelStatus.Size = new Size(150, 20);
            this.Controls.AddRange(new Control[] { listViewUser, buttonStart, buttonStop, labelStatus });
            this.ClientSize = new Size(356, 310);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Closing goes through a handler that hides the form instead of disposing it when the
            // user closes, so this instance can be shown again.
            this.FormClosing += new FormClosingEventHandler(FormPropagandaUA_FormClosing);
            ChangeLanguage();
        }

        private void ChangeLanguage()
        {
            this.Text = MultiLanguage.ConvertString("FormPropagandaUA", "Title", "用户广播");
            buttonStart.Text = MultiLanguage.ConvertString("FormPropagandaUA", "buttonStart", "开始广播");
            buttonStop.Text = MultiLanguage.ConvertString("FormPropagandaUA", "buttonStop", "停止广播");
            listViewUser.Columns[0].Text = MultiLanguage.ConvertString("FormPropagandaUA", "User", "用户");
            listViewUser.Columns[1].Text = MultiLanguage.ConvertString("FormPropagandaUA", "Status", "状态");
        }

        /// <summary>
        /// Lists the online user agents of the personnel tree; ticks are kept for users still listed.
        /// </summary>
        public void displayUserTreeList(TreeView treeViewPersonnalList)
        {
            // Ticks are saved by item key, which addUserAgentNodes sets to the device id, so a
            // tick survives the Clear below only if its device is listed again. For example, a
            // ticked user "A" that is still online stays ticked; if "A" went offline it drops out
            // and its tick is forgotten.
            Hashtable checkedIds = new Hashtable();
            foreach (ListViewItem item in listViewUser.Items)
            {
                if (item.Checked)
                {
                    checkedIds[item.Name] = true;
                }
            }
            // BeginUpdate and EndUpdate keep the list from repainting once for each added item.
            listViewUser.BeginUpdate();
            listViewUser.Items.Clear();
            addUserAgentNodes(treeViewPersonnalList.Nodes, checkedIds);
            listViewUser.EndUpdate();
            // The status cells are recomputed because the new items start with an empty status.
            OnOpenPropagandaUADialog();
        }

        private void addUserAgentNodes(TreeNodeCollection nodes, Hashtable checkedIds)
        {
            foreach (TreeNode node in nodes)
            {
                PersonnalList.TreeNodePersonnal personnalNode = node as PersonnalList.TreeNodePersonnal;
                // Only online user-agent nodes are listed, and the key check keeps a device that
                // appears under several branches to one row.
                if (personnalNode != null && personnalNode.GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.UserAgent
                    && personnalNode.IsOnline && !listViewUser.Items.ContainsKey(personnalNode.DeviceID))
                {
                    // The key is the device id and the text is the node text; an image index of -1
                    // means no image.
                    ListViewItem item = listViewUser.Items.Add(personnalNode.DeviceID, personnalNode.Text, -1);
                    // Creates SubItems[1], the status cell that later code writes by index;
                    // without it those writes would fail.
                    item.SubItems.Add("");
                    // The Tag keeps the tree node so that later lookups can rebuild its dialog
                    // parameters.
                    item.Tag = personnalNode;
                    item.Checked = checkedIds.ContainsKey(personnalNode.DeviceID);
                }
                // Recurses into every child whether or not the node itself was listed, so users
                // nested under groups are found.
                addUserAgentNodes(node.Nodes, checkedIds);
            }
        }

        public void displayTheControl()
        {
            // Show followed by Activate brings a hidden or background form to the front.
            this.Show();
            this.Activate();
        }

        private DialogParam getDialogParam(PersonnalList.TreeNodePersonnal node)
        {
            // The parameters that identify one user's broadcast dialog are the default session,
            // the device id, channel 0, the send-audio talk direction and this form as owner.
            DialogParam dlgParam = new DialogParam(m_globalParam);
            dlgParam.SessionName = m_globalParam.garnemexSession.DefaultSessionName;
            dlgParam.Name = node.Name;
            dlgParam.DeviceID = node.DeviceID;
            dlgParam.ChannelNo = 0;
            dlgParam.MediaDirection = (int)ChannelMediaDir.TALK_SEND_AUDIO;
            dlgParam.m_dialogOwner.ComponentType = GlobalParam.ComponentType.LEFT_MENU;
            // The owner type is stored both as the enum and as its int value.
            dlgParam.m_dialogOwner.Type = (int)GlobalParam.ComponentType.LEFT_MENU;
            dlgParam.m_dialogOwner.Owner = this;
            return dlgParam;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // Only ticked rows get a dialog; the status refresh afterwards shows which of them
            // have begun transmitting.
            foreach (ListViewItem item in listViewUser.CheckedItems)
            {
                m_globalParam.dialogManager.OpenDialog(getDialogParam((PersonnalList.TreeNodePersonnal)item.Tag));
            }
            OnOpenPropagandaUADialog();
        }

        /// <summary>
        /// The dialogs end after the close is asked for (their close events come later), so no user
        /// is shown broadcasting any more.
        /// </summary>
        private void buttonStop_Click(object sender, EventArgs e)
        {
            closeAll();
            // Every row's status is cleared at once instead of waiting for a refresh.
            foreach (ListViewItem item in listViewUser.Items)
            {
                item.SubItems[1].Text = "";
            }
            labelStatus.Text = "";
        }

        private void closeAll()
        {
            // Every listed row is checked, ticked or not, so unticking a user after Start does not
            // keep that user's dialog open.
            foreach (ListViewItem item in listViewUser.Items)
            {
                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(getDialogParam((PersonnalList.TreeNodePersonnal)item.Tag));
                if (dialogNode != null)
                {
                    // a broadcast ended by the user is not opened again by the retry
                    dialogNode.ManuallyClose = true;
                    m_globalParam.dialogManager.CloseDialog(dialogNode);
                }
            }
        }

        /// <summary>
        /// Shows for each user whether its broadcast dialog is open.
        /// </summary>
        public void OnOpenPropagandaUADialog()
        {
            int count = 0;
            foreach (ListViewItem item in listViewUser.Items)
            {
                DialogNode node = m_globalParam.dialogManager.FindDialogNodeWithData(getDialogParam((PersonnalList.TreeNodePersonnal)item.Tag));
                // A row counts as broadcasting only when a dialog node is found and reports that
                // transmission has begun; a dialog that is open but has not begun shows an empty
                // status.
                bool bOpened = node != null && node.GetBeginTrans();
                item.SubItems[1].Text = bOpened ? MultiLanguage.ConvertString("FormPropagandaUA", "Broadcasting", "广播中") : "";
                count += bOpened ? 1 : 0;
            }
            // The count follows the word. For example, three ticked users with two begun gives the
            // word followed by "2"; with none begun the label is empty.
            labelStatus.Text = count > 0 ? MultiLanguage.ConvertString("FormPropagandaUA", "Broadcasting", "广播中") + " " + count : "";
        }

        public void OnGetOnlineUserList(ArrayList userList)
        {
            // Acts only while the form is visible and video review exists; the list passed in is
            // not read here.
            if (this.Visible && m_globalParam.videoReview != null)
            {
                m_globalParam.videoReview.onUAOnlineStatusChanged();
            }
        }

        public void onLogout()
        {
            // The rows are dropped and the form is hidden; the manager's dialogs are not looked at
            // here.
            listViewUser.Items.Clear();
            labelStatus.Text = "";
            this.Hide();
        }

        private void FormPropagandaUA_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user-initiated close stops the broadcasts and turns the close into a hide;
            // other reasons, such as shutdown, let the form close normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                closeAll();
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
