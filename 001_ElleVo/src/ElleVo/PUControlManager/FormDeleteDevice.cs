/*
 * Lists the default session's devices in a checkable tree, lets the user narrow the list by a text
 * filter, check all of them, and queue one delete command per checked device. ShowPuList rebuilds
 * the whole tree from the session each time, keeping only nodes whose text contains the shared
 * filter field, then sorts with the DeleteDeviceTreeSort comparer set in the constructor. Node
 * text joins name and number with "[|]", which treeViewDevices_DrawNode splits to draw the name in
 * black and the number in gray. Each delete is a NetCommand whose send function is DeleteDevice,
 * which calls the SDK with the device id.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.Event;
using static SelraRix.NetworkCmdSend;
using System.Collections.Generic;
using System.Resources;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;


namespace ElleVo.PUControlManager 
{
    public partial class FormDeleteDevice : Form
    {
        /// <summary>
        /// Supplies the session, SDK handle, command sender and message display used by every
        /// device operation here.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// Set to 1 by initDeleteDevice and back to 0 by the cancel button; nothing in this class
        /// reads it.
        /// </summary>
        public int flag = 0;
        /// <summary>
        /// These indices match the designer's image list order: key 0 is DeviceOnline.png and key 1
        /// is DeviceOffline.png.
        /// </summary>
        public const int IMAGE_INDEX_ONLINE = 0;
        public const int IMAGE_INDEX_OFFLINE = 1;

        /// <summary>
        /// Scratch list filled by OnDeleteDevice and emptied by DeleteNodes.
        /// </summary>
        private ArrayList NodeList = new ArrayList();
        /// <summary>
        /// Records what the last select-all click did, so the next click does the opposite,
        /// whatever the checkbox shows.
        /// </summary>
        private bool bflagSelectAll = false;
        private DeleteDeviceTreeSort deviceTreeSort;

        /// <summary>
        /// Empty by default, and every string contains the empty string, so the first ShowPuList
        /// shows all devices.
        /// </summary>
        private string filter = ""; // 记录查找条件

        public FormDeleteDevice(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();

            deviceTreeSort = new DeleteDeviceTreeSort();
            // Must be set before any Sort call, or Sort would order nodes by text alone.
            this.treeViewDevices.TreeViewNodeSorter = deviceTreeSort;
        }

        public void initDeleteDevice() {

            flag = 1;
        }

        /// <summary>
        /// 显示Pu
        /// </summary>
        public void ShowPuList()
        {
            // Without a live default session the tree is left as it was, not cleared.
            if (m_globalParam.garnemexSession.DefaultSession == null || !m_globalParam.garnemexSession.DefaultSession.status)
            {
                return;
            }

            treeViewDevices.Nodes.Clear();

            foreach (Pu pu in m_globalParam.garnemexSession.PuList)
            {
                TreeNode treeNode = new TreeNode();

                // The number shown is the part after the first underscore: "abc_42" gives "42",
                // "a_b_c" gives "b", and an id with no underscore is shown whole.
                string[] temp = pu.id.Split('_');
                string temporaryNumber = String.Empty;
                if (temp.Length < 2) { temporaryNumber = pu.id; }
                else { temporaryNumber = temp[1]; }

                // 在pu名称后面拼接设备编号
                treeNode.Text = String.Format("{0}[|]({1})", pu.Name, temporaryNumber);

                 // Contains is case-sensitive, so filter "cam" does not match "Cam[|](42)".
                 if (treeNode.Text.Contains(filter))
                {
                    // The node name holds the device id, which the delete button uses to look the
                    // device up again.
                    treeNode.Name = pu.id;

                    if (!pu.onlineStatus)
                    {
                        treeNode.SelectedImageIndex = treeNode.ImageIndex = 1;
                        treeNode.Checked = false;
                    }
                    else
                    {
                        treeNode.SelectedImageIndex = treeNode.ImageIndex = 0;
                    }

                    treeViewDevices.Nodes.Add(treeNode);
                }
            }

            // Puts online devices first, then orders each group by text.
            treeViewDevices.Sort();
        }
        
        /// <summary>
        /// 点击删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_DeleteDevice_Click(object sender, EventArgs e)
        {
            int count = 0;

            foreach (TreeNode node in treeViewDevices.Nodes)
            {
                if (node.Checked)
                {
                    count++;
                }
            }

            // Checking for zero first means no confirmation is asked when nothing would be sent.
            if (count == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择要批量删除的设备"), MessageBoxIcon.Exclamation, MessageBoxButtons.OKCancel);
                return;
            }

            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认批量删除这些设备吗？"), MessageBoxIcon.Exclamation, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }

            {
                foreach(TreeNode node in treeViewDevices.Nodes)
                {
                    if(node.Checked)
                    {
                        // The device is looked up by the id kept in node.Name; if it is no longer
                        // in the session, that node is skipped.
                        Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, node.Name);

                        if (null != pu)
                        {
                            if (node == null || m_globalParam.garnemexSession.DefaultSession == null)
                            {
                                // Returning here stops the loop, so checked nodes after this one
                                // get no command.
                                return;
                            }

                            NetCommand cmd = new NetCommand();
                            cmd.commandType = 131073;                       //指令类型
                            cmd.commandOper = -1;                           //指令操作类型索引
                            cmd.commandData = pu;              //传递附带数据
                            // The sender later calls DeleteDevice with this whole command, which
                            // is why DeleteDevice reads the device from commandData.
                            cmd.sendFunction = new NetCommand.SndCommandFunc(DeleteDevice);  //与该指令对应的发送函数
                            m_globalParam.netCmdSender.sendCmdImmediate(cmd);               //产生指令并发送执行
                        }
                    }
                }

            }
        }

        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="obj"></param>
        object DeleteDevice(object obj)
        {
            // Starts as an error so that, with no default session, the device is reported as not
            // deleted.
            int rt = (int)GARNEMEXResult.BV_CU_ERR_UNKNOWN;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                Pu item = (Pu)((NetCommand)obj).commandData;

                // The SDK takes the device id as UTF-8 bytes.
                rt = BVSDKAdapter.ManagedLayer_CuDeletePu(
                    m_globalParam.garnemexSdkHandle,
                    m_globalParam.garnemexSession.DefaultSession.session,
                    Encoding.UTF8.GetBytes(item.id));
            }

            if (!BVSDKAdapter.SUCCEEDED(rt))
            {
                string strCallResult = MultiLanguage.ConvertString("SHOW_BOX_MSG", "DEL_DEV_FAIL", "批量删除设备失败");
                EventRecord rtdErr = new EventRecord(strCallResult);
                // A message box is shown for each device that fails.
                this.m_globalParam.cuToInterface.showMessageBox(rtdErr, CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return 10002;
            }
            else
            {
                return 10001;
            }
        }

        /// <summary>
        /// 从树中移除与指定节点同名的节点
        /// </summary>
        /// <param name="node"></param>
        public void OnDeleteDevice(TreeNode node)
        {
            // Cleared first so nodes gathered by an earlier call are not removed again.
            NodeList.Clear();

            if (null != node)
            {
                foreach (TreeNode item in this.treeViewDevices.Nodes)
                {
                    // Nodes are matched by displayed text, not by device id in Name.
                    if (node.Text == item.Text)
                    {
                        NodeList.Add(item);
                    }
                }

                // Removal happens in a separate pass, after the loop ends, because removing nodes
                // from the collection being enumerated would break the enumeration.
                DeleteNodes();
            }
        }

        private void DeleteNodes()
        {
            foreach (TreeNode item in NodeList)
            {
                this.treeViewDevices.Nodes.Remove(item);
            }
        }

        /// <summary>
        /// 点击取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Close();
            flag = 0;
        }

        private void checkBoxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // First click checks every node (flag starts false); the next unchecks them all. Nodes
            // added by a later ShowPuList are not covered until the next click.
            if (bflagSelectAll)
            {
                foreach (TreeNode node in treeViewDevices.Nodes)
                {
                    if (node.Checked)
                    {
                        node.Checked = false;
                    }
                }

                bflagSelectAll = false;
            }
            else
            {
                foreach (TreeNode node in treeViewDevices.Nodes)
                {
                    if (!node.Checked)
                    {
                        node.Checked = true;
                    }
                }

                bflagSelectAll = true;
            }
        }

        private void FormDeleteDevice_Load(object sender, EventArgs e)
        {
            // Translation runs on Load, after InitializeComponent has created the controls it
            // rewrites.
            ChangeLanguage();
        }

        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);

            //按钮
            this.filterButton.Text = MultiLanguage.ConvertString("m_searchTree", "buttonSearch.Ct", "查找");
        }

        /// <summary>
        /// 自定义树节点绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewDevices_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (null == e || null == e.Node || String.IsNullOrEmpty(e.Node.Text)) { return; }

            // Splits on each of '[', '|' and ']' and drops empty pieces, so "Cam[|](42)" gives
            // "Cam" and "(42)".
            char[] ss = "[|]".ToCharArray();
            string[] strText = e.Node.Text.Split(ss, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeViewDevices.Font;

            if (strText.Length > 1)
            {
                e.Graphics.DrawString(strText[0], font, Brushes.Black, e.Bounds.Location);
                SizeF sizeText = e.Graphics.MeasureString(strText[0], font);
                // The number is drawn 5 pixels left of the measured name width, to narrow the gap
                // after the name.
                e.Graphics.DrawString(strText[1], font, Brushes.Gray, new PointF(e.Bounds.Left + sizeText.Width - 5, e.Bounds.Top));
            }
            else
            {
                // A node with no separator is drawn in gray only when it is a root node whose
                // bounds start right of zero.
                if (e.Node.Parent == null)
                {
                    if (e.Node.Bounds.X > 0)
                    {
                        e.Graphics.DrawString(strText[0], font, Brushes.Gray, e.Bounds.Location);
                    }
                }
            }
        }

        /// <summary>
        /// 跟据关键字查找设备（查找按钮）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterButton_Click(object sender, EventArgs e)
        {
            filter = this.filterText.Text;

            ShowPuList();
        }

        /// <summary>
        /// 回车键触发查找事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter runs the same search as the button, reading filterText into filter and
                // rebuilding the list.
                filterButton_Click(sender, e);
            }
        }

    }

    public class DeleteDeviceTreeSort : IComparer
    {
        public int Compare(object x, object y)
        {
            TreeNode tl = x as TreeNode;
            TreeNode tr = y as TreeNode;

            // Objects that are not tree nodes count as equal.
            if (tl == null || tr == null) 
            { 
                return 0; 
            }

            // Nodes are ranked by image index, which ShowPuList sets from each device's online
            // status.
            if (tl.ImageIndex == FormDeleteDevice.IMAGE_INDEX_ONLINE 
                && FormDeleteDevice.IMAGE_INDEX_OFFLINE == tr.ImageIndex)
            {
                return -1;//上线的在前面
            }

            if (FormDeleteDevice.IMAGE_INDEX_OFFLINE == tl.ImageIndex 
                && tr.ImageIndex == FormDeleteDevice.IMAGE_INDEX_ONLINE)
            {
                return 1;//离线的在后面
            }

            // Nodes with the same status are ordered by their full text, which begins with the
            // device name, so "A[|](9)" comes before "B[|](1)".
            return tl.Text.CompareTo(tr.Text);
        }
    }
}
