namespace ElleVo.AlarmEventManager
{
    partial class UserControlActionPuRecord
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
            this.numericUpDownPreRecSec = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownPostRecSec = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPreRecSec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPostRecSec)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "报警预录时间长度: ";
            // 
            // numericUpDownPreRecSec
            // 
            this.numericUpDownPreRecSec.Location = new System.Drawing.Point(134, 3);
            this.numericUpDownPreRecSec.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownPreRecSec.Name = "numericUpDownPreRecSec";
            this.numericUpDownPreRecSec.Size = new System.Drawing.Size(120, 21);
            this.numericUpDownPreRecSec.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "报警后延录时间长度: ";
            // 
            // numericUpDownPostRecSec
            // 
            this.numericUpDownPostRecSec.Location = new System.Drawing.Point(134, 30);
            this.numericUpDownPostRecSec.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownPostRecSec.Name = "numericUpDownPostRecSec";
            this.numericUpDownPostRecSec.Size = new System.Drawing.Size(120, 21);
            this.numericUpDownPostRecSec.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(260, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "秒";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(260, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "秒";
            // 
            // UserControlActionPuRecord
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownPostRecSec);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDownPreRecSec);
            this.Controls.Add(this.label1);
            this.Name = "UserControlActionPuRecord";
            this.Size = new System.Drawing.Size(358, 55);
            this.Load += new System.EventHandler(this.UserControlActionPuRecord_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPreRecSec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPostRecSec)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownPreRecSec;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownPostRecSec;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
