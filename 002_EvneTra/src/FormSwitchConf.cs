/*
 * Conference-switching dialog. On construction it asks the SDK for a conference list, either all
 * conferences or only unattended ones depending on the mode. onGetConfList fills the tree from
 * such a list, with one node per conference, filtered by mode. The tree's selection drives the
 * context-menu actions: they enter a conference through formConference, request its details from
 * the SDK, or delete or exit it through m_globalParam.conference. The chosen id is saved at
 * closing so that callers can still read SelectedConfId afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// 会场切换
    /// </summary>
    public class FormSwitchConf : Form
    {
        /// <summary>
        /// The integer value is passed as the list type to ManagedLayer_CuGetConfList; this form
        /// only uses All_OF_CONF and UNATTEND_CONF.
        /// </summary>
        public enum EnumGetConfList
        {
            All_OF_CONF = 0, //=BVC_GET_CONF_TYPE_ALL_OF_CONF 图像传输服务器分配的所有会场（包括已经申请的会场和未申请的会场），对应于会场列表
            ATTEND_CONF = 1, //=BVC_GET_CONF_TYPE_ATTEND_CONF 申请了的会场，点击进入，连接会场
            UNATTEND_CONF = 2, //=BVC_GET_CONF_TYPE_UNATTEND_CONF 未申请了的会场，未点击进入
            MANAGEABLE_CONF = 3, //=BVC_GET_CONF_TYPE_MANAGEABLE_CONF 客户端有管理权的会场
        };

        /// <summary>
        /// Holds the selection copied in the closing handler.
        /// </summary>
        private string m_selectedConfId = "";

        /// <summary>
        /// currentConf is the conference the caller shows now; entering that same conference again
        /// is ignored. InitializeComponent runs before the refresh so that the tree exists before
        /// any list is loaded into it.
        /// </summary>
        public FormSwitchConf(MonitorGlobalParam global, string title, Mode mode, Conference.Conf currentConf)
        {
            m_currentConf = currentConf;
            m_globalParam = global;
            InitializeComponent();
            Text = m_title = title;
            m_mode = mode;

            // the other modes list the user's own conferences, which the unattended list leaves out
            refreshConfList(m_mode == Mode.UnAttendConfList ? EnumGetConfList.UNATTEND_CONF : EnumGetConfList.All_OF_CONF);
        }

        /// <summary>
        /// 刷新会场
        /// </summary>
        /// <param name="eTag"> 会场类型 </param>
        private void refreshConfList(EnumGetConfList eTag)
        {
            // Without a default session no request is sent and the tree keeps its current nodes.
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            // No list comes back from this call; the tree is filled by onGetConfList.
            BVSDKAdapter.ManagedLayer_CuGetConfList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, (int)eTag);
        }

        /// <summary>
        /// 被选中的会场标识
        /// </summary>
        public string SelectedConfId
        {
            get
            {
                // A node's Name is the conference id set in onGetConfList.
                if (treeView.SelectedNode != null)
                {
                    return treeView.SelectedNode.Name;
                }

                // Callers get an empty string, not null, when no node is selected (or the choice
                // kept when the dialog closed).
                return m_selectedConfId;
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // Uses the same mode-to-type choice as the constructor.
            refreshConfList(m_mode == Mode.UnAttendConfList ? EnumGetConfList.UNATTEND_CONF : EnumGetConfList.All_OF_CONF);
        }

        /// <summary>
        /// 服务器的回应消息
        /// </summary>
        public void onGetConfList(ArrayList confList)
        {
            // The tree is rebuilt on each call, so a refresh replaces earlier nodes instead of
            // adding duplicates.
            treeView.Nodes.Clear();
            foreach (Conference.Conf conf in confList)
            {
                // 判断会场是否超时为空
                if (conf.iTimeOut > 0)
                {
                    continue;
                }

                // UnAttendConfList keeps unattended conferences that are not invite-only.
                // AttendedConfList and DeleteConfList both drop unattended ones, so they list the
                // same set. Any other mode keeps everything.
                switch (m_mode)
                {
                    // 切换会场对话框
                    case Mode.UnAttendConfList:
                        {
                            // 切换会场不能进入公共会场，所以需要判读为不能是邀请会场
                            if (conf.character != Conference.Conf.Character.UnAttend ||
                                conf.attendMode == Conference.Conf.AttendMode.Invite)
                            {
                                continue;
                            }

                            break;
                        }
                    case Mode.AttendedConfList:
                        {
                            // 离开的时候只显示已加入的会场
                            if (conf.character == Conference.Conf.Character.UnAttend)
                            {
                                continue;
                            }

                            break;
                        }
                    case Mode.DeleteConfList:
                        {
                            // 删除的时候只显示创建的会场
                            if (conf.character == Conference.Conf.Character.UnAttend)
                            {
                                continue;
                            }

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                // The image index follows conf.status: index 0 is the ConfStop image and index 1
                // the ConfStart image in imageList.
                TreeNode n = new TreeNode()
                {
                    ImageIndex = (int)conf.status,
                    SelectedImageIndex = (int)conf.status,
                    Name = conf.id,
                    Text = conf.name
                };
                // Only delete-mode nodes get the context menu, so the enter, info and exit items
                // can be reached only in that mode.
                if (m_mode == Mode.DeleteConfList)
                {
                    n.ContextMenuStrip = contextMenuStripOnConf;
                }

                treeView.Nodes.Add(n);
            }
        }

        /// <summary>
        /// 删除会场
        /// </summary>
        private void toolStripMenuItemDelConf_Click(object sender, EventArgs e)
        {
            // The node is removed only when the conference still exists in
            // m_globalParam.conference; a created conference is deleted, a joined one exited.
            if (m_currentMouseNode != null)
            {
                Conference.Conf c = m_globalParam.conference.getConf(m_currentMouseNode.Name);
                if (c != null)
                {
                    m_globalParam.conference.deleteConference(c.id, c.character == Conference.Conf.Character.Creater ? Conference.EExitStyle.DELETE : Conference.EExitStyle.EXIT);
                    treeView.Nodes.Remove(m_currentMouseNode);
                    // Clearing the tracked node stops a second click from acting on a node already
                    // removed.
                    m_currentMouseNode = null;
                }
            }
        }

        /// <summary>
        /// 鼠标左键up事件
        /// </summary>
        private void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            // GetNodeAt returns null over empty space, which clears both the tracked node and the
            // selection. Because this runs on mouse-up for any button, a right-click selects the
            // node before a context-menu item acts on it.
            TreeNode n = treeView.GetNodeAt(e.Location);

            m_currentMouseNode = n;
            treeView.SelectedNode = m_currentMouseNode;
        }

        /// <summary>
        /// 进入会场
        /// </summary>
        private void toolStripMenuItemReturnConf_Click(object sender, EventArgs e)
        {
            // The conference window switches to it (returning to a started one). A missing or
            // unchanged selection is ignored.
            Conference.Conf c = m_globalParam.conference.getConf(SelectedConfId);
            if (c == null || c == m_currentConf)
            {
                return;
            }
            else
            {
                // Remembering the new conference makes a later choice of the same one a no-op.
                m_currentConf = c;
                m_globalParam.formConference.switchCurrentConf(c);
            }
        }

        /// <summary>
        /// 获取会场信息
        /// </summary>
        private void toolStripMenuItemGetInfo_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            Conference.Conf c = m_globalParam.conference.getConf(SelectedConfId);
            if (null == c)
            {
                return;
            }

            // Requests details for the selected conference by its UTF-8 id, with the final
            // argument 2 passed through; this method does not handle the reply.
            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(c.id), 2);
        }

        private void FormSwitchConf_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono clears the tree's selection when the closed dialog's window goes; the choice is
            // kept for the caller that reads SelectedConfId after ShowDialog.
            m_selectedConfId = SelectedConfId;
            // These null checks cover everything the loop reads: the current conference's user
            // list, the default session's CU id, the current user and this dialog's conference
            // PID.
            if (m_globalParam.formConference.CurrentConf != null
                && m_globalParam.garnemexSession.DefaultSession != null
                && m_globalParam.currentUser != null
                && m_globalParam.formConference.CurrentConf != null
                && m_currentConf != null)
            {
                foreach (Conference.User it in m_globalParam.formConference.CurrentConf.userList)
                {
                    if (it.id.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase)
                        && it.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)
                        && it.PID == m_currentConf.PID)
                    {
                        break;
                    }
                }
            }
        }

        private void FormSwitchConf_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// 修改当前窗口中的语言
        /// </summary>
        public virtual void ChangeLanguage()
        {
            // ReadConvertString may overwrite the form text, so the caller's title is restored
            // right after, before the font change.
            MultiLanguage.ReadConvertString(this);

            Text = m_title;

            MultiLanguage.ChangeFont(this);
        }

        #region Controls

        private Button buttonCancel;
        private Button buttonOK;
        private TreeView treeView;
        private Button buttonRefresh;

        #endregion

        private MonitorGlobalParam m_globalParam = null;

        /// <summary>
        /// 打开模式
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// 未进入会场
            /// </summary>
            UnAttendConfList,

            /// <summary>
            /// 进入的会场
            /// </summary>
            AttendedConfList,

            /// <summary>
            /// 删除会议
            /// </summary>
            DeleteConfList
        }

        /// <summary>
        /// 打开方式
        /// </summary>
        private Mode m_mode;

        /// <summary>
        /// 当前会场
        /// </summary>
        private Conference.Conf m_currentConf = null;

        /// <summary>
        /// 窗口标题
        /// </summary>
        private string m_title = "";

        /// <summary>
        /// 当前鼠标所在树节点
        /// </summary>
        private TreeNode m_currentMouseNode = null;

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private ContextMenuStrip contextMenuStripOnConf;
        private ToolStripMenuItem toolStripMenuItemDelConf;
        /// <summary>
        /// Disposes the designer container, which owns imageList and the context menu, and then the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSwitchConf));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.contextMenuStripOnConf = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemReturnConf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGetInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelConf = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripOnConf.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(250, 334);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(169, 334);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // treeView
            // 
            this.treeView.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(12, 12);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(313, 316);
            this.treeView.TabIndex = 2;
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "ConfStop.png");
            this.imageList.Images.SetKeyName(1, "ConfStart.png");
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRefresh.Location = new System.Drawing.Point(12, 334);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 3;
            this.buttonRefresh.Text = "刷新";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // contextMenuStripOnConf
            // 
            this.contextMenuStripOnConf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemReturnConf,
            this.toolStripMenuItemGetInfo,
            this.toolStripMenuItemDelConf});
            this.contextMenuStripOnConf.Name = "contextMenuStripOnConf";
            this.contextMenuStripOnConf.Size = new System.Drawing.Size(149, 70);
            // 
            // toolStripMenuItemReturnConf
            // 
            this.toolStripMenuItemReturnConf.Name = "toolStripMenuItemReturnConf";
            this.toolStripMenuItemReturnConf.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemReturnConf.Text = "进入会议";
            this.toolStripMenuItemReturnConf.Click += new System.EventHandler(this.toolStripMenuItemReturnConf_Click);
            // 
            // toolStripMenuItemGetInfo
            // 
            this.toolStripMenuItemGetInfo.Name = "toolStripMenuItemGetInfo";
            this.toolStripMenuItemGetInfo.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemGetInfo.Text = "查看会议信息";
            this.toolStripMenuItemGetInfo.Click += new System.EventHandler(this.toolStripMenuItemGetInfo_Click);
            // 
            // toolStripMenuItemDelConf
            // 
            this.toolStripMenuItemDelConf.Name = "toolStripMenuItemDelConf";
            this.toolStripMenuItemDelConf.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemDelConf.Text = "退出";
            this.toolStripMenuItemDelConf.Click += new System.EventHandler(this.toolStripMenuItemDelConf_Click);
            // 
            // FormSwitchConf
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(337, 369);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "FormSwitchConf";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSwitchConf_FormClosing);
            this.Load += new System.EventHandler(this.FormSwitchConf_Load);
            this.contextMenuStripOnConf.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// imageList supplies the two status images that onGetConfList picks by index.
        /// </summary>
        private ImageList imageList;
        private ToolStripMenuItem toolStripMenuItemReturnConf;
        private ToolStripMenuItem toolStripMenuItemGetInfo;

    }
}
