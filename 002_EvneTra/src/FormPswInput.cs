/*
 * A modal dialog that shows a caller-supplied prompt above a masked text box and returns OK or
 * Cancel through its buttons; the caller reads Password after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Asks for a password (joining a conference with a password, the old lock-screen password).
    /// </summary>
    public class FormPswInput : Form
    {
        private Label labelPrompt;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public FormPswInput(string prompt)
        {
            labelPrompt = new Label();
            labelPrompt.Location = new Point(12, 12);
            labelPrompt.Size = new Size(260, 20);
            labelPrompt.Text = prompt;
            textBoxPassword = new TextBox();
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.Location = new Point(12, 36);
            textBoxPassword.Size = new Size(260, 21);
            // Typed characters are masked with the system password character.
            textBoxPassword.UseSystemPasswordChar = true;
            buttonOK = new Button();
            buttonOK.Name = "buttonOK";
            buttonOK.Location = new Point(116, 68);
            buttonOK.Text = MultiLanguage.ConvertString("FormPswInput", "buttonOK", "确定");
            // A button with a DialogResult closes a modal form with that result when clicked;
            // AcceptButton and CancelButton below bind the two buttons to Enter and Esc.
            buttonOK.DialogResult = DialogResult.OK;
            buttonCancel = new Button();
            buttonCancel.Location = new Point(197, 68);
            buttonCancel.Text = MultiLanguage.ConvertString("FormPswInput", "buttonCancel", "取消");
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { labelPrompt, textBoxPassword, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(284, 104);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = MultiLanguage.ConvertString("FormPswInput", "Title", "输入密码");
            // Each time the form is shown, the box is emptied and focused, so a reused instance
            // never shows the previous password.
            this.Shown += delegate { textBoxPassword.Text = ""; textBoxPassword.Focus(); };
        }

        public string Password
        {
            // Returns the box text exactly as typed, with no trimming; it is empty when nothing
            // was entered.
            get { return textBoxPassword.Text; }
        }
    }
}
