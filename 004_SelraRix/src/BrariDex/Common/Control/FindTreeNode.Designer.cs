namespace BrariDex.Common.Control
{
    partial class FindTreeNode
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
            this.labelFindNode = new System.Windows.Forms.Label();
            this.textBoxFindTreeNode = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelFindNode
            // 
            this.labelFindNode.AutoSize = true;
            this.labelFindNode.Location = new System.Drawing.Point(7, 8);
            this.labelFindNode.Name = "labelFindNode";
            this.labelFindNode.Size = new System.Drawing.Size(29, 12);
            this.labelFindNode.TabIndex = 0;
            this.labelFindNode.Text = "查找";
            // 
            // textBoxFindTreeNode
            // 
            this.textBoxFindTreeNode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFindTreeNode.Location = new System.Drawing.Point(72, 3);
            this.textBoxFindTreeNode.Name = "textBoxFindTreeNode";
            this.textBoxFindTreeNode.Size = new System.Drawing.Size(187, 21);
            this.textBoxFindTreeNode.TabIndex = 1;
            this.textBoxFindTreeNode.TextChanged += new System.EventHandler(this.textBoxFindTreeNode_TextChanged);
            // 
            // FindTreeNode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxFindTreeNode);
            this.Controls.Add(this.labelFindNode);
            this.Name = "FindTreeNode";
            this.Size = new System.Drawing.Size(262, 27);
            this.Load += new System.EventHandler(this.FindTreeNode_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelFindNode;
        private System.Windows.Forms.TextBox textBoxFindTreeNode;
    }
}
