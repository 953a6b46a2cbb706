/*
 * Dialog that upgrades online devices with a single firmware file. The constructor lists only
 * devices whose onlineStatus is true, and pre-ticks those that match the node selected in the
 * device tree. On upgrade, each ticked device is loaded in turn into the shared device-info page
 * (globalPage.puConfigStartInfo) together with the file path, and that page's
 * uploadUpgradeFileByNewFtp performs the upload. A failure is reported for that device and the
 * loop goes on with the next one.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 设备升级：选择固件文件和要升级的在线设备（右键的设备或设备组中的设备已勾选），逐台经设备信息页上传并升级
    /// </summary>
    public class FormPuUpgrade : Form
    {
        private ManagerGlobalParam m_globalParam;
        private TextBox textBoxFile;
        private Button buttonOpenFile;
        private CheckedListBox checkedListBoxPu;
        private Button buttonUpgrade;
        private Button buttonCancel;

        public FormPuUpgrade()
        {
            m_globalParam = (ManagerGlobalParam)GlobalParam.GetInstance();
            InitializeComponent();
            TreeNode current = m_globalParam.globalPage.deviceLeft.CurrentNode;
            // True when the selected tree node's Tag marks a remote device group; devices found
            // anywhere below that node are then ticked as well.
            bool group = current != null && (PUManageLeftSetting.TREE_NODE_TYPE)current.Tag == PUManageLeftSetting.TREE_NODE_TYPE.REMOTE_PU_GROUP;
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                foreach (Pu pu in m_globalParam.garnemexSession.DefaultSession.puList)
                {
                    if (pu.onlineStatus)
                    {
                        int index = checkedListBoxPu.Items.Add(new PuItem(pu));
                        // Ticked when the selected node's Name equals the device id, or, for a
                        // group node, when some descendant node has that id as its key (Find
                        // searches all children). With no node selected, nothing is ticked.
                        checkedListBoxPu.SetItemChecked(index, current != null && (current.Name.Equals(pu.id) || group && current.Nodes.Find(pu.id, true).Length > 0));
                    }
                }
            }
            MultiLanguage.ReadConvertString(this);
        }

        private class PuItem
        {
            public Pu pu;
            public PuItem(Pu pu)
            {
                this.pu = pu;
            }
            public override string ToString()
            {
                return pu.Name + "(" + pu.id + ")";
            }
        }

        private void InitializeComponent()
        {
            Label labelFile = new Label();
            this.textBoxFile = new TextBox();
            this.buttonOpenFile = new Button();
            this.checkedListBoxPu = new CheckedListBox();
            this.buttonUpgrade = new Button();
            this.buttonCancel = new Button();
            labelFile.Name = "labelFile";
            labelFile.Text = "升级文件:";
            labelFile.Location = new Point(12, 15);
            labelFile.Size = new Size(70, 20);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.ReadOnly = true;
            this.textBoxFile.Location = new Point(86, 12);
            this.textBoxFile.Size = new Size(220, 21);
            this.buttonOpenFile.Name = "buttonOpenFile";
            this.buttonOpenFile.Text = "...";
            this.buttonOpenFile.Location = new Point(312, 11);
            this.buttonOpenFile.Size = new Size(40, 23);
            this.buttonOpenFile.Click += new EventHandler(this.buttonOpenFile_Click);
            this.checkedListBoxPu.Name = "checkedListBoxPu";
            this.checkedListBoxPu.Location = new Point(12, 42);
            this.checkedListBoxPu.Size = new Size(340, 220);
            this.checkedListBoxPu.CheckOnClick = true;
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Text = "升级";
            this.buttonUpgrade.Location = new Point(196, 272);
            this.buttonUpgrade.Click += new EventHandler(this.buttonUpgrade_Click);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "取消";
            this.buttonCancel.Location = new Point(277, 272);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(364, 306);
            this.Controls.AddRange(new Control[] { labelFile, this.textBoxFile, this.buttonOpenFile, this.checkedListBoxPu, this.buttonUpgrade, this.buttonCancel });
            this.CancelButton = this.buttonCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormPuUpgrade";
            this.Text = "设备升级";
        }

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFirmwareFile = new OpenFileDialog();
            // The picker offers only .bin and .apk files.
            openFirmwareFile.Filter = "(*.bin,*.apk)|*.bin;*.apk";
            if (openFirmwareFile.ShowDialog() == DialogResult.OK)
            {
                textBoxFile.Text = openFirmwareFile.FileName;
            }
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            // The box is read-only and filled only from the file dialog, so an empty box means no
            // file was chosen.
            if (textBoxFile.Text.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请指定升级文件"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            PuConf_StartInfo startInfo = m_globalParam.globalPage.puConfigStartInfo;
            TreeNode current = m_globalParam.globalPage.deviceLeft.CurrentPuNode;
            // 设备页显示的设备最后上传：设备页随后仍是它，显示它的上传和升级状态
            foreach (PuItem item in checkedListBoxPu.CheckedItems.Cast<PuItem>().OrderBy(i => current != null && current.Name.Equals(i.pu.id)))
            {
                // Every pass overwrites the same page's device and file fields; the upload call
                // runs synchronously before the next pass changes them.
                startInfo.setPu(item.pu);
                startInfo.textBoxUpgradeFile.Text = textBoxFile.Text;
                if (!startInfo.uploadUpgradeFileByNewFtp())
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "上传失败") + " " + item.pu.id, MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
            }
            // The dialog closes with OK even when some uploads failed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
