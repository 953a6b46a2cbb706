/*
 * Edits one custom map mark in a modal dialog. The caller fills MarkID, MarkName, Lat, Lng and
 * MarkIco, shows the form, and on DialogResult.OK reads the same properties back. The icon list is
 * built once in the constructor from the .png files in the map icon directory, and MarkIco adds
 * any icon path that is not already in that list. OK closes the dialog only when the trimmed name
 * is not empty, and Lat and Lng read as 0 when their text does not parse.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Adds or edits a custom map mark: its name, position and icon (one of the map icons of
    /// MapIcoLocation). A new mark gets a new id.
    /// </summary>
    public class FormMapCustomPoint : Form
    {
        private TextBox textBoxName;
        private TextBox textBoxLat;
        private TextBox textBoxLng;
        private ComboBox comboBoxIcon;
        private Button buttonOK;
        private Button buttonCancel;
        private string m_markId;

        public FormMapCustomPoint()
        {
            textBoxName = addRow("Name", "名称", 12);
            textBoxLat = addRow("Lat", "纬度", 42);
            textBoxLng = addRow("Lng", "经度", 72);
            Label labelIcon = new Label();
            labelIcon.Location = new Point(12, 105);
            labelIcon.Size = new Size(70, 20);
            labelIcon.Text = MultiLanguage.ConvertString("FormMapCustomPoint", "Icon", "图标");
            comboBoxIcon = new ComboBox();
            comboBoxIcon.Name = "comboBoxIcon";
            comboBoxIcon.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxIcon.Location = new Point(86, 102);
            comboBoxIcon.Size = new Size(200, 21);
            // Without a GlobalParam instance the path is empty, Directory.Exists returns false for
            // it, and the icon list stays empty.
            string iconDir = GlobalParam.GetInstance() != null ? GlobalParam.GetInstance().localData.MapIcoLocation : "";
            if (Directory.Exists(iconDir))
            {
                foreach (string file in Directory.GetFiles(iconDir, "*.png"))
                {
                    // Items are the paths as Directory.GetFiles returns them, the directory joined
                    // with the file name, so MarkIco hands back a path rather than a bare file
                    // name.
                    comboBoxIcon.Items.Add(file);
                }
            }
            buttonOK = new Button();
            buttonOK.Name = "buttonOK";
            buttonOK.Location = new Point(130, 136);
            buttonOK.Text = MultiLanguage.ConvertString("FormMapCustomPoint", "buttonOK", "确定");
            // OK has no DialogResult of its own; the click handler sets it only after validation,
            // so pressing Enter (AcceptButton) runs the same check.
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel = new Button();
            buttonCancel.Location = new Point(211, 136);
            buttonCancel.Text = MultiLanguage.ConvertString("FormMapCustomPoint", "buttonCancel", "取消");
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { labelIcon, comboBoxIcon, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(298, 172);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Adds a label and a text box at height y, with the label 3 pixels lower so its text lines
        /// up with the box. The name is both the translation key and the suffix of the box's Name,
        /// so "Lat" gives textBoxLat.
        /// </summary>
        private TextBox addRow(string name, string text, int y)
        {
            Label label = new Label();
            label.Location = new Point(12, y + 3);
            label.Size = new Size(70, 20);
            label.Text = MultiLanguage.ConvertString("FormMapCustomPoint", name, text);
            TextBox textBox = new TextBox();
            textBox.Name = "textBox" + name;
            textBox.Location = new Point(86, y);
            textBox.Size = new Size(200, 21);
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            return textBox;
        }

        public string MarkID
        {
            // A missing id is created on first read and stored, so every later read returns the
            // same 32-hex-digit Guid (format "N" has no dashes); an id set by the caller is kept.
            get { return string.IsNullOrEmpty(m_markId) ? (m_markId = Guid.NewGuid().ToString("N")) : m_markId; }
            set { m_markId = value; }
        }

        public string MarkName
        {
            // Trimmed, so a name made only of spaces reads as empty and OK rejects it.
            get { return textBoxName.Text.Trim(); }
            set { textBoxName.Text = value; }
        }

        public string MarkIco
        {
            get { return comboBoxIcon.SelectedItem == null ? "" : (string)comboBoxIcon.SelectedItem; }
            set
            {
                // An icon outside the scanned directory is appended so it can still be shown as
                // the selection.
                if (!string.IsNullOrEmpty(value) && !comboBoxIcon.Items.Contains(value))
                {
                    comboBoxIcon.Items.Add(value);
                }
                comboBoxIcon.SelectedItem = value;
            }
        }

        public double Lat
        {
            // Parsing uses the current culture, as ToString does in the setter; text that does not
            // parse, such as "abc" or an empty box, reads as 0.
            get { double v; return double.TryParse(textBoxLat.Text, out v) ? v : 0; }
            set { textBoxLat.Text = value.ToString(); }
        }

        public double Lng
        {
            get { double v; return double.TryParse(textBoxLng.Text, out v) ? v : 0; }
            set { textBoxLng.Text = value.ToString(); }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (MarkName.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormMapCustomPoint", "NameEmpty", "名称不能为空"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }
            // Setting DialogResult on a modal form closes it; the early return above leaves the
            // dialog open so the name can be entered.
            this.DialogResult = DialogResult.OK;
        }
    }
}
