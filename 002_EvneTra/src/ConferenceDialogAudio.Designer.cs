namespace EvneTra
{
    partial class ConferenceDialogAudio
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
            this.labelRecordTimeLen = new System.Windows.Forms.Label();
            this.pictureBoxRecord = new System.Windows.Forms.PictureBox();
            this.labelPPTText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRecord)).BeginInit();
            this.SuspendLayout();
            // 
            // labelRecordTimeLen
            // 
            this.labelRecordTimeLen.ForeColor = System.Drawing.Color.White;
            this.labelRecordTimeLen.Location = new System.Drawing.Point(0, 17);
            this.labelRecordTimeLen.Name = "labelRecordTimeLen";
            this.labelRecordTimeLen.Size = new System.Drawing.Size(30, 15);
            this.labelRecordTimeLen.TabIndex = 1;
            this.labelRecordTimeLen.Text = "1\"";
            // 
            // pictureBoxRecord
            // 
            this.pictureBoxRecord.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxRecord.Image = global::EvneTra.Properties.Resources.record;
            this.pictureBoxRecord.ImageLocation = "";
            this.pictureBoxRecord.Location = new System.Drawing.Point(32, 15);
            this.pictureBoxRecord.Name = "pictureBoxRecord";
            this.pictureBoxRecord.Size = new System.Drawing.Size(78, 18);
            this.pictureBoxRecord.TabIndex = 2;
            this.pictureBoxRecord.TabStop = false;
            this.pictureBoxRecord.Click += new System.EventHandler(this.pictureBoxRecord_Click);
            // 
            // labelPPTText
            // 
            this.labelPPTText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelPPTText.ForeColor = System.Drawing.Color.White;
            this.labelPPTText.Location = new System.Drawing.Point(80, 0);
            this.labelPPTText.Name = "labelPPTText";
            this.labelPPTText.Size = new System.Drawing.Size(32, 15);
            this.labelPPTText.TabIndex = 1;
            this.labelPPTText.Text = "PTT";
            // 
            // ConferenceDialogAudio
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.SkyBlue;
            this.Controls.Add(this.pictureBoxRecord);
            this.Controls.Add(this.labelPPTText);
            this.Controls.Add(this.labelRecordTimeLen);
            this.DoubleBuffered = true;
            this.Name = "ConferenceDialogAudio";
            this.Size = new System.Drawing.Size(113, 35);
            this.Load += new System.EventHandler(this.ConferenceDialogAudio_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRecord)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelRecordTimeLen;
        private System.Windows.Forms.PictureBox pictureBoxRecord;
        private System.Windows.Forms.Label labelPPTText;
    }
}
