namespace SpacePlayer
{
    partial class FormWave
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
            this.button1 = new System.Windows.Forms.Button();
            this.mCB = new System.Windows.Forms.CheckBox();
            this.mCBX = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(1041, 321);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "打开文件";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnBUtton_Click);
            // 
            // mCB
            // 
            this.mCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCB.AutoSize = true;
            this.mCB.Checked = true;
            this.mCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mCB.Location = new System.Drawing.Point(911, 325);
            this.mCB.Name = "mCB";
            this.mCB.Size = new System.Drawing.Size(108, 16);
            this.mCB.TabIndex = 3;
            this.mCB.Text = "冗余(数据分层)";
            this.mCB.UseVisualStyleBackColor = true;
            this.mCB.CheckedChanged += new System.EventHandler(this.mCB_CheckedChanged);
            // 
            // mCBX
            // 
            this.mCBX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCBX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCBX.FormatString = "N0";
            this.mCBX.FormattingEnabled = true;
            this.mCBX.Items.AddRange(new object[] {
            "0",
            "100",
            "1000",
            "10000"});
            this.mCBX.Location = new System.Drawing.Point(766, 323);
            this.mCBX.Name = "mCBX";
            this.mCBX.Size = new System.Drawing.Size(121, 20);
            this.mCBX.TabIndex = 4;
            this.mCBX.SelectedIndexChanged += new System.EventHandler(this.mCBX_SelectedIndexChanged);
            // 
            // FormWave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1128, 356);
            this.Controls.Add(this.mCBX);
            this.Controls.Add(this.mCB);
            this.Controls.Add(this.button1);
            this.Name = "FormWave";
            this.Text = "FormWave";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox mCB;
        private System.Windows.Forms.ComboBox mCBX;
    }
}
