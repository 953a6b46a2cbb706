namespace ElleVo.AlarmEventManager
{
    partial class UserControlActionPtz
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
            this.comboBoxPtzAction = new System.Windows.Forms.ComboBox();
            this.labelPtz = new System.Windows.Forms.Label();
            this.comboBoxPreset = new System.Windows.Forms.ComboBox();
            this.buttonGetPreset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "云台操作: ";
            // 
            // comboBoxPtzAction
            // 
            this.comboBoxPtzAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPtzAction.FormattingEnabled = true;
            this.comboBoxPtzAction.Items.AddRange(new object[] {
            "放大",
            "缩小",
            "焦距调远",
            "焦距调近",
            "转到预置点",
            "启动巡航",
            "停止巡航"});
            this.comboBoxPtzAction.Location = new System.Drawing.Point(74, 5);
            this.comboBoxPtzAction.Name = "comboBoxPtzAction";
            this.comboBoxPtzAction.Size = new System.Drawing.Size(121, 20);
            this.comboBoxPtzAction.TabIndex = 1;
            this.comboBoxPtzAction.SelectedIndexChanged += new System.EventHandler(this.comboBoxPtzAction_SelectedIndexChanged);
            // 
            // labelPtz
            // 
            this.labelPtz.AutoSize = true;
            this.labelPtz.Location = new System.Drawing.Point(3, 34);
            this.labelPtz.Name = "labelPtz";
            this.labelPtz.Size = new System.Drawing.Size(41, 12);
            this.labelPtz.TabIndex = 2;
            this.labelPtz.Text = "label2";
            // 
            // comboBoxPreset
            // 
            this.comboBoxPreset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPreset.FormattingEnabled = true;
            this.comboBoxPreset.Location = new System.Drawing.Point(74, 31);
            this.comboBoxPreset.Name = "comboBoxPreset";
            this.comboBoxPreset.Size = new System.Drawing.Size(121, 20);
            this.comboBoxPreset.TabIndex = 3;
            // 
            // buttonGetPreset
            // 
            this.buttonGetPreset.Location = new System.Drawing.Point(219, 29);
            this.buttonGetPreset.Name = "buttonGetPreset";
            this.buttonGetPreset.Size = new System.Drawing.Size(110, 23);
            this.buttonGetPreset.TabIndex = 4;
            this.buttonGetPreset.Text = "获取预置点信息";
            this.buttonGetPreset.UseVisualStyleBackColor = true;
            this.buttonGetPreset.Click += new System.EventHandler(this.buttonGetPreset_Click);
            // 
            // UserControlActionPtz
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.buttonGetPreset);
            this.Controls.Add(this.comboBoxPreset);
            this.Controls.Add(this.labelPtz);
            this.Controls.Add(this.comboBoxPtzAction);
            this.Controls.Add(this.label1);
            this.Name = "UserControlActionPtz";
            this.Size = new System.Drawing.Size(437, 56);
            this.Load += new System.EventHandler(this.UserControlActionPtz_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxPtzAction;
        private System.Windows.Forms.Label labelPtz;
        private System.Windows.Forms.ComboBox comboBoxPreset;
        private System.Windows.Forms.Button buttonGetPreset;
    }
}
