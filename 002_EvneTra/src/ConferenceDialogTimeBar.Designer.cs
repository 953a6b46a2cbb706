namespace EvneTra
{
    partial class ConferenceDialogTimeBar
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
            this.textBoxTimeBar = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxTimeBar
            // 
            this.textBoxTimeBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.textBoxTimeBar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTimeBar.Enabled = false;
            this.textBoxTimeBar.ForeColor = System.Drawing.Color.DarkGray;
            this.textBoxTimeBar.Location = new System.Drawing.Point(28, 0);
            this.textBoxTimeBar.Name = "textBoxTimeBar";
            this.textBoxTimeBar.ReadOnly = true;
            this.textBoxTimeBar.Size = new System.Drawing.Size(140, 14);
            this.textBoxTimeBar.TabIndex = 0;
            this.textBoxTimeBar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ConferenceDialogTimeBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.Controls.Add(this.textBoxTimeBar);
            this.DoubleBuffered = true;
            this.Name = "ConferenceDialogTimeBar";
            this.Size = new System.Drawing.Size(250, 16);
            this.Resize += new System.EventHandler(this.ConferenceDialogTimeBar_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxTimeBar;
    }
}
