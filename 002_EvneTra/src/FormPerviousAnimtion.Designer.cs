namespace EvneTra
{
    partial class FormPerviousAnimtion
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
            this.pictureBoxPreviousAnimtion = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreviousAnimtion)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxPreviousAnimtion
            // 
            this.pictureBoxPreviousAnimtion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPreviousAnimtion.Location = new System.Drawing.Point(1, 1);
            this.pictureBoxPreviousAnimtion.Name = "pictureBoxPreviousAnimtion";
            this.pictureBoxPreviousAnimtion.Size = new System.Drawing.Size(613, 453);
            this.pictureBoxPreviousAnimtion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPreviousAnimtion.TabIndex = 0;
            this.pictureBoxPreviousAnimtion.TabStop = false;
            // 
            // FormPerviousAnimtion
            // 
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(614, 454);
            this.Controls.Add(this.pictureBoxPreviousAnimtion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormPerviousAnimtion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Deactivate += new System.EventHandler(this.FormPerviousAnimtion_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreviousAnimtion)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxPreviousAnimtion;
    }
}
