namespace ElleVo.AlarmEventManager
{
    partial class UserControlActionEventRec
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxNruList = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownRecordLength = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRecordLength)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "文件服务器: ";
            // 
            // comboBoxNruList
            // 
            this.comboBoxNruList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNruList.FormattingEnabled = true;
            this.comboBoxNruList.Location = new System.Drawing.Point(98, 3);
            this.comboBoxNruList.Name = "comboBoxNruList";
            this.comboBoxNruList.Size = new System.Drawing.Size(176, 20);
            this.comboBoxNruList.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "录像时间长度: ";
            // 
            // numericUpDownRecordLength
            // 
            this.numericUpDownRecordLength.Location = new System.Drawing.Point(98, 29);
            this.numericUpDownRecordLength.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numericUpDownRecordLength.Name = "numericUpDownRecordLength";
            this.numericUpDownRecordLength.Size = new System.Drawing.Size(120, 21);
            this.numericUpDownRecordLength.TabIndex = 3;
            this.numericUpDownRecordLength.Value = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(224, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "秒";
            // 
            // UserControlActionEventRec
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownRecordLength);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxNruList);
            this.Controls.Add(this.label1);
            this.Name = "UserControlActionEventRec";
            this.Size = new System.Drawing.Size(415, 54);
            this.Load += new System.EventHandler(this.UserControlActionEventRec_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRecordLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxNruList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownRecordLength;
        private System.Windows.Forms.Label label3;
    }
}
