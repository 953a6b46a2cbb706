/*
 * Modal dialog that shows the operator's name and collects a free-text comment of up to 255
 * characters, read back through Comment after it closes.
 */
using System;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// 报警处理: asks the operator for the comment with which the selected alarm events are marked
    /// as handled (FormEventManager).
    /// </summary>
    public class FormAlarmOper : Form
    {
        private Label labelOperator;
        private Label labelComment;
        private TextBox textBoxComment;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// operatorName is appended to the label's designer text; ReadConvertString then runs on
        /// the whole form after InitializeComponent.
        /// </summary>
        public FormAlarmOper(string operatorName)
        {
            InitializeComponent();
            labelOperator.Text += operatorName;
            MultiLanguage.ReadConvertString(this);
        }

        public string Comment
        {
            get { return textBoxComment.Text; }
        }

        private void InitializeComponent()
        {
            this.labelOperator = new Label();
            this.labelComment = new Label();
            this.textBoxComment = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelOperator.AutoSize = true;
            this.labelOperator.Location = new System.Drawing.Point(12, 12);
            this.labelOperator.Name = "labelOperator";
            this.labelOperator.Text = "处理人: ";
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(12, 38);
            this.labelComment.Name = "labelComment";
            this.labelComment.Text = "处理意见";
            this.textBoxComment.Location = new System.Drawing.Point(12, 58);
            this.textBoxComment.MaxLength = 255;
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(300, 90);
            this.textBoxComment.TabIndex = 0;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(146, 160);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(232, 160);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(326, 198);
            this.Controls.Add(this.labelOperator);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAlarmOper";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "报警处理";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
