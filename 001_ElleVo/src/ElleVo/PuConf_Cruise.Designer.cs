namespace ElleVo
{
    partial class PuConf_Cruise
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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripClearAllPreset = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonSetCruiseLine = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonCruisePointDown = new System.Windows.Forms.Button();
            this.buttonCruisePointUp = new System.Windows.Forms.Button();
            this.buttonDelPresetFromCuriseLine = new System.Windows.Forms.Button();
            this.buttonAddPresetToCruiseLine = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.labelCruiseLineNo = new System.Windows.Forms.Label();
            this.listViewPreset = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.dataGridViewCruiseLine = new System.Windows.Forms.DataGridView();
            this.ColumnPresetNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPresetPointName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tNumEditBoxCruiseLineName = new SelraRix.TNumEditBox();
            this.contextMenuStripClearAllPreset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCruiseLine)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStripClearAllPreset
            // 
            this.contextMenuStripClearAllPreset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem});
            this.contextMenuStripClearAllPreset.Name = "contextMenuStripClearAllPreset";
            this.contextMenuStripClearAllPreset.Size = new System.Drawing.Size(161, 26);
            // 
            // ToolStripMenuItem
            // 
            this.ToolStripMenuItem.Name = "ToolStripMenuItem";
            this.ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItem.Text = "删除所有巡航点";
            // 
            // buttonSetCruiseLine
            // 
            this.buttonSetCruiseLine.Location = new System.Drawing.Point(438, 237);
            this.buttonSetCruiseLine.Name = "buttonSetCruiseLine";
            this.buttonSetCruiseLine.Size = new System.Drawing.Size(88, 23);
            this.buttonSetCruiseLine.TabIndex = 34;
            this.buttonSetCruiseLine.Text = "设置巡航路线";
            this.buttonSetCruiseLine.UseVisualStyleBackColor = true;
            this.buttonSetCruiseLine.Click += new System.EventHandler(this.buttonSetCruiseLine_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 13);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 33;
            this.label10.Text = "可选预置点";
            // 
            // buttonCruisePointDown
            // 
            this.buttonCruisePointDown.Location = new System.Drawing.Point(237, 171);
            this.buttonCruisePointDown.Name = "buttonCruisePointDown";
            this.buttonCruisePointDown.Size = new System.Drawing.Size(51, 23);
            this.buttonCruisePointDown.TabIndex = 32;
            this.buttonCruisePointDown.Text = "下移";
            this.buttonCruisePointDown.UseVisualStyleBackColor = true;
            this.buttonCruisePointDown.Click += new System.EventHandler(this.buttonCruisePointDown_Click);
            // 
            // buttonCruisePointUp
            // 
            this.buttonCruisePointUp.Location = new System.Drawing.Point(237, 136);
            this.buttonCruisePointUp.Name = "buttonCruisePointUp";
            this.buttonCruisePointUp.Size = new System.Drawing.Size(51, 23);
            this.buttonCruisePointUp.TabIndex = 31;
            this.buttonCruisePointUp.Text = "上移";
            this.buttonCruisePointUp.UseVisualStyleBackColor = true;
            this.buttonCruisePointUp.Click += new System.EventHandler(this.buttonCruisePointUp_Click);
            // 
            // buttonDelPresetFromCuriseLine
            // 
            this.buttonDelPresetFromCuriseLine.Location = new System.Drawing.Point(237, 101);
            this.buttonDelPresetFromCuriseLine.Name = "buttonDelPresetFromCuriseLine";
            this.buttonDelPresetFromCuriseLine.Size = new System.Drawing.Size(51, 23);
            this.buttonDelPresetFromCuriseLine.TabIndex = 30;
            this.buttonDelPresetFromCuriseLine.Text = "删除";
            this.buttonDelPresetFromCuriseLine.UseVisualStyleBackColor = true;
            this.buttonDelPresetFromCuriseLine.Click += new System.EventHandler(this.buttonDelPresetFromCuriseLine_Click);
            // 
            // buttonAddPresetToCruiseLine
            // 
            this.buttonAddPresetToCruiseLine.Location = new System.Drawing.Point(237, 66);
            this.buttonAddPresetToCruiseLine.Name = "buttonAddPresetToCruiseLine";
            this.buttonAddPresetToCruiseLine.Size = new System.Drawing.Size(51, 23);
            this.buttonAddPresetToCruiseLine.TabIndex = 29;
            this.buttonAddPresetToCruiseLine.Text = "添加";
            this.buttonAddPresetToCruiseLine.UseVisualStyleBackColor = true;
            this.buttonAddPresetToCruiseLine.Click += new System.EventHandler(this.buttonAddPresetToCruiseLine_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(452, 13);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 27;
            this.label12.Text = "名称：";
            // 
            // labelCruiseLineNo
            // 
            this.labelCruiseLineNo.AutoSize = true;
            this.labelCruiseLineNo.Location = new System.Drawing.Point(390, 13);
            this.labelCruiseLineNo.Name = "labelCruiseLineNo";
            this.labelCruiseLineNo.Size = new System.Drawing.Size(0, 12);
            this.labelCruiseLineNo.TabIndex = 26;
            // 
            // listViewPreset
            // 
            this.listViewPreset.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.listViewPreset.FullRowSelect = true;
            this.listViewPreset.GridLines = true;
            this.listViewPreset.HideSelection = false;
            this.listViewPreset.Location = new System.Drawing.Point(12, 37);
            this.listViewPreset.MultiSelect = false;
            this.listViewPreset.Name = "listViewPreset";
            this.listViewPreset.Size = new System.Drawing.Size(214, 194);
            this.listViewPreset.TabIndex = 24;
            this.listViewPreset.UseCompatibleStateImageBehavior = false;
            this.listViewPreset.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "预置点编号";
            this.columnHeader3.Width = 78;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "名称";
            this.columnHeader4.Width = 132;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(295, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 37;
            this.label1.Text = "巡航路径编号：";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(532, 237);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 38;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // dataGridViewCruiseLine
            // 
            this.dataGridViewCruiseLine.AllowUserToAddRows = false;
            this.dataGridViewCruiseLine.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridViewCruiseLine.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewCruiseLine.ColumnHeadersHeight = 25;
            this.dataGridViewCruiseLine.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewCruiseLine.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnPresetNo,
            this.ColumnPresetPointName,
            this.ColumnStopTime,
            this.ColumnSpeed});
            this.dataGridViewCruiseLine.GridColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dataGridViewCruiseLine.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dataGridViewCruiseLine.Location = new System.Drawing.Point(297, 37);
            this.dataGridViewCruiseLine.Name = "dataGridViewCruiseLine";
            this.dataGridViewCruiseLine.RowHeadersVisible = false;
            this.dataGridViewCruiseLine.RowHeadersWidth = 50;
            this.dataGridViewCruiseLine.RowTemplate.Height = 20;
            this.dataGridViewCruiseLine.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCruiseLine.Size = new System.Drawing.Size(310, 194);
            this.dataGridViewCruiseLine.TabIndex = 39;
            this.dataGridViewCruiseLine.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCruiseLine_CellValueChanged);
            this.dataGridViewCruiseLine.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewCruiseLine_EditingControlShowing);
            // 
            // ColumnPresetNo
            // 
            this.ColumnPresetNo.HeaderText = "预置点编号";
            this.ColumnPresetNo.Name = "ColumnPresetNo";
            this.ColumnPresetNo.ReadOnly = true;
            this.ColumnPresetNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnPresetNo.Width = 90;
            // 
            // ColumnPresetPointName
            // 
            this.ColumnPresetPointName.HeaderText = "预置点名称";
            this.ColumnPresetPointName.Name = "ColumnPresetPointName";
            this.ColumnPresetPointName.ReadOnly = true;
            this.ColumnPresetPointName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnPresetPointName.Width = 71;
            // 
            // ColumnStopTime
            // 
            this.ColumnStopTime.HeaderText = "停留时间(秒)";
            this.ColumnStopTime.MaxInputLength = 4;
            this.ColumnStopTime.Name = "ColumnStopTime";
            this.ColumnStopTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnStopTime.Width = 83;
            // 
            // ColumnSpeed
            // 
            this.ColumnSpeed.HeaderText = "云台速度";
            this.ColumnSpeed.MaxInputLength = 2;
            this.ColumnSpeed.Name = "ColumnSpeed";
            this.ColumnSpeed.Width = 78;
            // 
            // tNumEditBoxCruiseLineName
            // 
            this.tNumEditBoxCruiseLineName.AllowedCharMode = 3;
            this.tNumEditBoxCruiseLineName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tNumEditBoxCruiseLineName.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.tNumEditBoxCruiseLineName.Location = new System.Drawing.Point(499, 10);
            this.tNumEditBoxCruiseLineName.MaxByteLength = 31;
            this.tNumEditBoxCruiseLineName.Name = "tNumEditBoxCruiseLineName";
            this.tNumEditBoxCruiseLineName.Size = new System.Drawing.Size(100, 21);
            this.tNumEditBoxCruiseLineName.TabIndex = 41;
            // 
            // PuConf_Cruise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(619, 270);
            this.Controls.Add(this.tNumEditBoxCruiseLineName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.buttonSetCruiseLine);
            this.Controls.Add(this.buttonCruisePointDown);
            this.Controls.Add(this.buttonCruisePointUp);
            this.Controls.Add(this.buttonDelPresetFromCuriseLine);
            this.Controls.Add(this.buttonAddPresetToCruiseLine);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.listViewPreset);
            this.Controls.Add(this.labelCruiseLineNo);
            this.Controls.Add(this.dataGridViewCruiseLine);
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(635, 308);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(635, 308);
            this.Name = "PuConf_Cruise";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "巡航路线设置";
            this.Load += new System.EventHandler(this.PuConf_Cruise_Load);
            this.contextMenuStripClearAllPreset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCruiseLine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonSetCruiseLine;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button buttonCruisePointDown;
        private System.Windows.Forms.Button buttonCruisePointUp;
        private System.Windows.Forms.Button buttonDelPresetFromCuriseLine;
        private System.Windows.Forms.Button buttonAddPresetToCruiseLine;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labelCruiseLineNo;
        private System.Windows.Forms.ListView listViewPreset;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripClearAllPreset;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DataGridView dataGridViewCruiseLine;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPresetNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPresetPointName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStopTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSpeed;
        private SelraRix.TNumEditBox tNumEditBoxCruiseLineName;
    }
}
