namespace ElleVo.PUControlManager
{
    partial class FormDeleteDevice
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDeleteDevice));
            this.treeViewDevices = new System.Windows.Forms.TreeView();
            this.imageListDevice = new System.Windows.Forms.ImageList(this.components);
            this.button_DeleteDevice = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
            this.filterText = new System.Windows.Forms.TextBox();
            this.filterButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeViewDevices
            // 
            this.treeViewDevices.CheckBoxes = true;
            this.treeViewDevices.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewDevices.HideSelection = false;
            this.treeViewDevices.ImageKey = "DeviceOnline.png";
            this.treeViewDevices.ImageList = this.imageListDevice;
            this.treeViewDevices.Location = new System.Drawing.Point(13, 42);
            this.treeViewDevices.Name = "treeViewDevices";
            this.treeViewDevices.SelectedImageIndex = 0;
            this.treeViewDevices.Size = new System.Drawing.Size(329, 389);
            this.treeViewDevices.TabIndex = 0;
            this.treeViewDevices.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewDevices_DrawNode);
            // 
            // imageListDevice
            // 
            this.imageListDevice.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDevice.ImageStream")));
            this.imageListDevice.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDevice.Images.SetKeyName(0, "DeviceOnline.png");
            this.imageListDevice.Images.SetKeyName(1, "DeviceOffline.png");
            // 
            // button_DeleteDevice
            // 
            this.button_DeleteDevice.Location = new System.Drawing.Point(14, 445);
            this.button_DeleteDevice.Name = "button_DeleteDevice";
            this.button_DeleteDevice.Size = new System.Drawing.Size(109, 28);
            this.button_DeleteDevice.TabIndex = 1;
            this.button_DeleteDevice.Text = "删除";
            this.button_DeleteDevice.UseVisualStyleBackColor = true;
            this.button_DeleteDevice.Click += new System.EventHandler(this.button_DeleteDevice_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(229, 445);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(113, 28);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // checkBoxSelectAll
            // 
            this.checkBoxSelectAll.AutoSize = true;
            this.checkBoxSelectAll.Location = new System.Drawing.Point(13, 12);
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.Size = new System.Drawing.Size(48, 16);
            this.checkBoxSelectAll.TabIndex = 3;
            this.checkBoxSelectAll.Text = "全选";
            this.checkBoxSelectAll.UseVisualStyleBackColor = true;
            this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBoxSelectAll_CheckedChanged);
            // 
            // filterText
            // 
            this.filterText.Location = new System.Drawing.Point(67, 10);
            this.filterText.Name = "filterText";
            this.filterText.Size = new System.Drawing.Size(211, 21);
            this.filterText.TabIndex = 4;
            this.filterText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filterText_KeyDown);
            // 
            // filterButton
            // 
            this.filterButton.Location = new System.Drawing.Point(285, 8);
            this.filterButton.Name = "filterButton";
            this.filterButton.Size = new System.Drawing.Size(57, 25);
            this.filterButton.TabIndex = 5;
            this.filterButton.Text = "查找";
            this.filterButton.UseVisualStyleBackColor = true;
            this.filterButton.Click += new System.EventHandler(this.filterButton_Click);
            // 
            // FormDeleteDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 481);
            this.Controls.Add(this.filterButton);
            this.Controls.Add(this.filterText);
            this.Controls.Add(this.checkBoxSelectAll);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_DeleteDevice);
            this.Controls.Add(this.treeViewDevices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormDeleteDevice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " 请勾选要批量删除的设备";
            this.Load += new System.EventHandler(this.FormDeleteDevice_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView treeViewDevices;
        private System.Windows.Forms.Button button_DeleteDevice;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.ImageList imageListDevice;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.TextBox filterText;
        private System.Windows.Forms.Button filterButton;
    }
}
