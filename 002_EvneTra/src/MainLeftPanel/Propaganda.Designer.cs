namespace EvneTra.MainLeftPanel
{
    partial class Propaganda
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listViewPropagandaPu = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.treeViewPuFinded = new System.Windows.Forms.TreeView();
            this.addAPuToReadyList = new System.Windows.Forms.Button();
            this.removeTheSelection = new System.Windows.Forms.Button();
            this.btn_StartPropaganda = new System.Windows.Forms.Button();
            this.buttonPause = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewPropagandaPu
            // 
            this.listViewPropagandaPu.BackColor = System.Drawing.Color.AliceBlue;
            this.listViewPropagandaPu.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewPropagandaPu.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listViewPropagandaPu.FullRowSelect = true;
            this.listViewPropagandaPu.HideSelection = false;
            this.listViewPropagandaPu.Location = new System.Drawing.Point(312, 142);
            this.listViewPropagandaPu.Name = "listViewPropagandaPu";
            this.listViewPropagandaPu.Size = new System.Drawing.Size(274, 285);
            this.listViewPropagandaPu.TabIndex = 1;
            this.listViewPropagandaPu.UseCompatibleStateImageBehavior = false;
            this.listViewPropagandaPu.View = System.Windows.Forms.View.Details;
            this.listViewPropagandaPu.DoubleClick += new System.EventHandler(this.listViewPropagandaPu_DoubleClick);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Status";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 65;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 119;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "ID";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 85;
            // 
            // treeViewPuFinded
            // 
            this.treeViewPuFinded.BackColor = System.Drawing.Color.AliceBlue;
            this.treeViewPuFinded.CheckBoxes = true;
            this.treeViewPuFinded.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeViewPuFinded.Indent = 5;
            this.treeViewPuFinded.Location = new System.Drawing.Point(23, 142);
            this.treeViewPuFinded.Name = "treeViewPuFinded";
            this.treeViewPuFinded.ShowLines = false;
            this.treeViewPuFinded.Size = new System.Drawing.Size(274, 285);
            this.treeViewPuFinded.TabIndex = 2;
            this.treeViewPuFinded.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPuFinded_AfterCheck);
            this.treeViewPuFinded.DoubleClick += new System.EventHandler(this.treeViewPuFinded_DoubleClick);
            // 
            // addAPuToReadyList
            // 
            this.addAPuToReadyList.Location = new System.Drawing.Point(23, 105);
            this.addAPuToReadyList.Name = "addAPuToReadyList";
            this.addAPuToReadyList.Size = new System.Drawing.Size(141, 31);
            this.addAPuToReadyList.TabIndex = 3;
            this.addAPuToReadyList.Text = "Add All";
            this.addAPuToReadyList.UseVisualStyleBackColor = true;
            this.addAPuToReadyList.Click += new System.EventHandler(this.addAPuToReadyList_Click);
            // 
            // removeTheSelection
            // 
            this.removeTheSelection.Location = new System.Drawing.Point(445, 105);
            this.removeTheSelection.Name = "removeTheSelection";
            this.removeTheSelection.Size = new System.Drawing.Size(141, 31);
            this.removeTheSelection.TabIndex = 4;
            this.removeTheSelection.Text = "Remove All";
            this.removeTheSelection.UseVisualStyleBackColor = true;
            this.removeTheSelection.Click += new System.EventHandler(this.removeTheSelection_Click);
            // 
            // btn_StartPropaganda
            // 
            this.btn_StartPropaganda.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_StartPropaganda.Location = new System.Drawing.Point(258, 12);
            this.btn_StartPropaganda.Name = "btn_StartPropaganda";
            this.btn_StartPropaganda.Size = new System.Drawing.Size(100, 100);
            this.btn_StartPropaganda.TabIndex = 5;
            this.btn_StartPropaganda.UseVisualStyleBackColor = true;
            this.btn_StartPropaganda.Click += new System.EventHandler(this.btn_StartPropaganda_Click);
            // 
            // buttonPause
            // 
            this.buttonPause.BackColor = System.Drawing.SystemColors.Window;
            this.buttonPause.BackgroundImage = global::EvneTra.Properties.Resources.PropagandaError;
            this.buttonPause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonPause.FlatAppearance.BorderSize = 0;
            this.buttonPause.Location = new System.Drawing.Point(364, 13);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new System.Drawing.Size(62, 57);
            this.buttonPause.TabIndex = 6;
            this.buttonPause.UseVisualStyleBackColor = false;
            this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
            // 
            // Propaganda
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(606, 447);
            this.Controls.Add(this.buttonPause);
            this.Controls.Add(this.btn_StartPropaganda);
            this.Controls.Add(this.removeTheSelection);
            this.Controls.Add(this.addAPuToReadyList);
            this.Controls.Add(this.treeViewPuFinded);
            this.Controls.Add(this.listViewPropagandaPu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Propaganda";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Propaganda";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Propaganda_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewPropagandaPu;
        private System.Windows.Forms.TreeView treeViewPuFinded;
        private System.Windows.Forms.Button addAPuToReadyList;
        private System.Windows.Forms.Button removeTheSelection;
        private System.Windows.Forms.Button btn_StartPropaganda;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button buttonPause;
    }
}
