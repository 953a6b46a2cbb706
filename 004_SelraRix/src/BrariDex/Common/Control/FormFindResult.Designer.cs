namespace BrariDex.Common.Control
{
    partial class FormFindResult
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxFindResult = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxFindResult
            // 
            this.listBoxFindResult.BackColor = System.Drawing.SystemColors.Control;
            this.listBoxFindResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxFindResult.FormattingEnabled = true;
            this.listBoxFindResult.ItemHeight = 12;
            this.listBoxFindResult.Location = new System.Drawing.Point(0, 0);
            this.listBoxFindResult.Name = "listBoxFindResult";
            this.listBoxFindResult.Size = new System.Drawing.Size(284, 225);
            this.listBoxFindResult.TabIndex = 0;
            this.listBoxFindResult.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxFindResult_DrawItem);
            this.listBoxFindResult.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBoxFindResult_MeasureItem);
            this.listBoxFindResult.DoubleClick += new System.EventHandler(this.listBoxFindResult_DoubleClick);
            // 
            // FormFindResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 225);
            this.Controls.Add(this.listBoxFindResult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormFindResult";
            this.Text = "FormFindResult";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox listBoxFindResult;
    }
}
