/*
 * Dialog that collects a new device group's number, name and description, and lets the user tick
 * devices from the default session's device list. The caller reads GroupID, GroupName,
 * GroupDescription and PuNameList after the dialog returns. OK is set only when both number and
 * name are non-empty after trimming, and only then is PuNameList refilled with the ids of the
 * ticked devices.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 新建设备组：组号、组名、描述，勾选组内设备
    /// </summary>
    public class FormCreateRemotePuGroup : Form
    {
        private ManagerGlobalParam m_globalParam;
        private TextBox textBoxGroupID;
        private TextBox textBoxGroupName;
        private TextBox textBoxDescription;
        private CheckedListBox checkedListBoxPu;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Written only by buttonOK_Click. It holds the id of each ticked device, even though the
        /// property exposing it is called PuNameList.
        /// </summary>
        private ArrayList m_puNameList = new ArrayList();

        public FormCreateRemotePuGroup(string parentText, ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();
            // InitializeComponent has already set the title, so the suffix is appended to it, for
            // example "新建设备组 - " followed by the parent text.
            if (parentText != null && parentText.Length > 0)
            {
                this.Text += " - " + parentText;
            }
            // Without a default session the list stays empty, and a group can still be created
            // with no devices.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                foreach (Pu pu in m_globalParam.garnemexSession.DefaultSession.puList)
                {
                    checkedListBoxPu.Items.Add(new PuItem(pu));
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
                // Display text of a list entry: the name followed by the id in parentheses. The
                // entry keeps the Pu itself so the OK handler can read its id.
                return pu.Name + "(" + pu.id + ")";
            }
        }

        public string GroupID
        {
            // Trimmed, so input made only of spaces counts as empty in the OK check.
            get { return textBoxGroupID.Text.Trim(); }
        }

        public string GroupName
        {
            get { return textBoxGroupName.Text.Trim(); }
        }

        public string GroupDescription
        {
            // Neither trimmed nor checked, so it may be empty.
            get { return textBoxDescription.Text; }
        }

        /// <summary>
        /// 勾选的设备号
        /// </summary>
        public ArrayList PuNameList
        {
            get { return m_puNameList; }
        }

        private void InitializeComponent()
        {
            Label labelGroupID = new Label();
            Label labelGroupName = new Label();
            Label labelDescription = new Label();
            Label labelPu = new Label();
            this.textBoxGroupID = new TextBox();
            this.textBoxGroupName = new TextBox();
            this.textBoxDescription = new TextBox();
            this.checkedListBoxPu = new CheckedListBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            labelGroupID.Name = "labelGroupID";
            labelGroupID.Text = "组号:";
            labelGroupID.Location = new Point(12, 15);
            labelGroupID.Size = new Size(80, 20);
            this.textBoxGroupID.Name = "textBoxGroupID";
            this.textBoxGroupID.Location = new Point(96, 12);
            this.textBoxGroupID.Size = new Size(260, 21);
            this.textBoxGroupID.MaxLength = 31;
            labelGroupName.Name = "labelGroupName";
            labelGroupName.Text = "组名:";
            labelGroupName.Location = new Point(12, 42);
            labelGroupName.Size = new Size(80, 20);
            this.textBoxGroupName.Name = "textBoxGroupName";
            this.textBoxGroupName.Location = new Point(96, 39);
            this.textBoxGroupName.Size = new Size(260, 21);
            this.textBoxGroupName.MaxLength = 63;
            labelDescription.Name = "labelDescription";
            labelDescription.Text = "描述:";
            labelDescription.Location = new Point(12, 69);
            labelDescription.Size = new Size(80, 20);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Location = new Point(96, 66);
            this.textBoxDescription.Size = new Size(260, 21);
            this.textBoxDescription.MaxLength = 127;
            labelPu.Name = "labelPu";
            labelPu.Text = "设备:";
            labelPu.Location = new Point(12, 96);
            labelPu.Size = new Size(80, 20);
            this.checkedListBoxPu.Name = "checkedListBoxPu";
            this.checkedListBoxPu.Location = new Point(96, 93);
            this.checkedListBoxPu.Size = new Size(260, 200);
            this.checkedListBoxPu.CheckOnClick = true;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "确定";
            this.buttonOK.Location = new Point(190, 305);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "取消";
            this.buttonCancel.Location = new Point(281, 305);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(370, 340);
            this.Controls.AddRange(new Control[] { labelGroupID, this.textBoxGroupID, labelGroupName, this.textBoxGroupName,
                labelDescription, this.textBoxDescription, labelPu, this.checkedListBoxPu, this.buttonOK, this.buttonCancel });
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormCreateRemotePuGroup";
            this.Text = "新建设备组";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open with its inputs intact, and PuNameList keeps its
            // previous content.
            if (GroupID.Length == 0 || GroupName.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "组号和组名不能为空"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            // Cleared first, so the list holds exactly the items ticked at this click.
            m_puNameList.Clear();
            foreach (PuItem item in checkedListBoxPu.CheckedItems)
            {
                m_puNameList.Add(item.pu.id);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
