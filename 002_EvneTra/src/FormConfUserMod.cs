/*
 * Dialog that shows a participant's alias and two role tick boxes, and hands back the edited alias
 * and a recombined power value. The role boxes are disabled when only the alias may change; after
 * an OK result the caller reads AliasName and PowerCode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Edits a participant: the alias only, or the power (administrator, moderator bits).
    /// </summary>
    public class FormConfUserMod : Form
    {
        private TextBox textBoxAlias;
        private CheckBox checkBoxAdmin;
        private CheckBox checkBoxModerator;
        /// <summary>
        /// The power as it was when the dialog opened; all bits other than the two role bits are
        /// carried through unchanged.
        /// </summary>
        private int m_power;

        public FormConfUserMod(Conference.User user, bool bAliasOnly)
        {
            m_power = user.iPower;
            Label labelAlias = new Label() { Location = new Point(12, 15), Size = new Size(80, 20), Text = MultiLanguage.ConvertString("FormConfUserMod", "Alias", "别名") };
            textBoxAlias = new TextBox() { Name = "textBoxAlias", Location = new Point(96, 12), Size = new Size(180, 21), Text = user.aliasName };
            // The boxes start from IsAdmin and IsModetator. When disabled they keep those states,
            // and PowerCode writes them into bits 1 and 2.
            checkBoxAdmin = new CheckBox() { Name = "checkBoxAdmin", Location = new Point(96, 42), AutoSize = true, Checked = user.IsAdmin, Enabled = !bAliasOnly, Text = MultiLanguage.ConvertString("FormConfUserMod", "Admin", "管理员") };
            checkBoxModerator = new CheckBox() { Name = "checkBoxModerator", Location = new Point(186, 42), AutoSize = true, Checked = user.IsModetator, Enabled = !bAliasOnly, Text = MultiLanguage.ConvertString("FormConfUserMod", "Moderator", "主持人") };
            Button buttonOK = new Button() { Location = new Point(120, 74), DialogResult = DialogResult.OK, Text = MultiLanguage.ConvertString("FormConfUserMod", "buttonOK", "确定") };
            Button buttonCancel = new Button() { Location = new Point(201, 74), DialogResult = DialogResult.Cancel, Text = MultiLanguage.ConvertString("FormConfUserMod", "buttonCancel", "取消") };
            this.Controls.AddRange(new Control[] { labelAlias, textBoxAlias, checkBoxAdmin, checkBoxModerator, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(288, 108);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormConfUserMod", "Title", "修改成员");
        }

        public string AliasName
        {
            // Leading and trailing spaces are removed; an empty alias is returned as it is.
            get { return textBoxAlias.Text.Trim(); }
        }

        /// <summary>
        /// The participant's power with the administrator (1) and moderator (2) bits as ticked.
        /// </summary>
        public int PowerCode
        {
            // Clears the two low bits, then sets them from the boxes. For example, power 6 with
            // admin ticked and moderator not gives (6 & ~3) | 1 = 4 | 1 = 5.
            get { return (m_power & ~3) | (checkBoxAdmin.Checked ? 1 : 0) | (checkBoxModerator.Checked ? 2 : 0); }
        }
    }
}
