using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.RoutePlanning
{
    partial class FormAddDevicePlan
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelAddDevicePlan = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.trMapRegionList = new System.Windows.Forms.TreeView();
            this.panelAddDevicePlan.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAddDevicePlan
            // 
            this.panelAddDevicePlan.Controls.Add(this.panel1);
            this.panelAddDevicePlan.Controls.Add(this.buttonOK);
            this.panelAddDevicePlan.Controls.Add(this.button1);
            this.panelAddDevicePlan.Controls.Add(this.trMapRegionList);
            this.panelAddDevicePlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAddDevicePlan.Location = new System.Drawing.Point(0, 0);
            this.panelAddDevicePlan.Name = "panelAddDevicePlan";
            this.panelAddDevicePlan.Size = new System.Drawing.Size(338, 464);
            this.panelAddDevicePlan.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(169, 429);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(76, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(260, 429);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "取消";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // trMapRegionList
            // 
            this.trMapRegionList.Dock = System.Windows.Forms.DockStyle.Top;
            this.trMapRegionList.Location = new System.Drawing.Point(0, 0);
            this.trMapRegionList.Name = "trMapRegionList";
            this.trMapRegionList.Size = new System.Drawing.Size(338, 200);
            this.trMapRegionList.TabIndex = 0;
            this.trMapRegionList.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trMapRegionList_BeforeSelect);
            this.trMapRegionList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trMapRegionList_NodeMouseClick);
            this.trMapRegionList.Leave += new System.EventHandler(this.trMapRegionList_Leave);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(3, 206);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(335, 198);
            this.panel1.TabIndex = 3;
            // 
            // FormAddDevicePlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 464);
            this.Controls.Add(this.panelAddDevicePlan);
            this.Name = "FormAddDevicePlan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加设备规划";
            this.Load += new System.EventHandler(this.FormAddDevicePlan_Load);
            this.panelAddDevicePlan.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelAddDevicePlan;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TreeView trMapRegionList;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel1;
    }
}
