/*
 * Dialog that asks for a view group name. It accepts the name only when it is not blank and not
 * already among the items of a given ComboBox. The collection is held by reference, so the check
 * sees the list as it stands when OK is pressed.
 */
using System;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Asks for the name of a new view group; an empty name or one already in the list is refused.
    /// </summary>
    public class FormCreateReviewGroup : Form
    {
        /// <summary>
        /// Items of the caller's ComboBox; may be null, which turns the duplicate check off.
        /// </summary>
        private ComboBox.ObjectCollection m_existingNames;
        private TextBox textBoxName;
        private Label labelName;
        private Button buttonOK;
        private Button buttonCancel;

        public FormCreateReviewGroup(ComboBox.ObjectCollection existingNames)
        {
            m_existingNames = existingNames;
            labelName = new Label();
            labelName.Location = new System.Drawing.Point(12, 18);
            labelName.Size = new System.Drawing.Size(80, 20);
            labelName.Text = MultiLanguage.ConvertString("FormCreateReviewGroup", "labelName", "分组名称");
            textBoxName = new TextBox();
            textBoxName.Name = "textBoxName";
            textBoxName.Location = new System.Drawing.Point(96, 15);
            textBoxName.Size = new System.Drawing.Size(180, 21);
            buttonOK = new Button();
            buttonOK.Name = "buttonOK";
            buttonOK.Location = new System.Drawing.Point(110, 52);
            buttonOK.Text = MultiLanguage.ConvertString("FormCreateReviewGroup", "buttonOK", "确定");
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel = new Button();
            buttonCancel.Location = new System.Drawing.Point(200, 52);
            buttonCancel.Text = MultiLanguage.ConvertString("FormCreateReviewGroup", "buttonCancel", "取消");
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { labelName, textBoxName, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new System.Drawing.Size(290, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormCreateReviewGroup", "Title", "新建窗口分组");
        }

        public string ReviewGroupName
        {
            get { return textBoxName.Text.Trim(); }
            // Sets the text as given, for example to prefill a name; only the getter trims.
            set { textBoxName.Text = value; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A name made only of spaces trims to empty and is refused.
            if (ReviewGroupName.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateReviewGroup", "NameEmpty", "分组名称不能为空"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }
            // Contains compares items with Equals, so for string items the match is exact and
            // case-sensitive: with "Group" in the list, "group" is still accepted.
            if (m_existingNames != null && m_existingNames.Contains(ReviewGroupName))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateReviewGroup", "NameExist", "分组名称已存在"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }
            // Only here does the dialog close with OK; a refused name leaves it open for another
            // try.
            this.DialogResult = DialogResult.OK;
        }
    }
}
