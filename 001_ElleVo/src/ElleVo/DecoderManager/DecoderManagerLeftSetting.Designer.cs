using SelraRix;
namespace ElleVo.DecoderManager
{
    partial class DecoderManagerLeftSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecoderManagerLeftSetting));
            this.m_searchTree = new SelraRix.SearchTree();
            this.treeViewDecoder = new System.Windows.Forms.TreeView();
            this.imageListDecoderDevice = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_searchTree
            // 
            this.m_searchTree.BackColor = System.Drawing.SystemColors.Control;
            this.m_searchTree.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_searchTree.Location = new System.Drawing.Point(0, 0);
            this.m_searchTree.Name = "m_searchTree";
            this.m_searchTree.Size = new System.Drawing.Size(287, 27);
            this.m_searchTree.TabIndex = 3;
            // 
            // treeViewDecoder
            // 
            this.treeViewDecoder.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.treeViewDecoder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDecoder.HideSelection = false;
            this.treeViewDecoder.ImageIndex = 0;
            this.treeViewDecoder.ImageList = this.imageListDecoderDevice;
            this.treeViewDecoder.ItemHeight = 20;
            this.treeViewDecoder.LineColor = System.Drawing.Color.DimGray;
            this.treeViewDecoder.Location = new System.Drawing.Point(0, 27);
            this.treeViewDecoder.Name = "treeViewDecoder";
            this.treeViewDecoder.SelectedImageIndex = 0;
            this.treeViewDecoder.ShowLines = false;
            this.treeViewDecoder.Size = new System.Drawing.Size(287, 440);
            this.treeViewDecoder.TabIndex = 4;
            this.treeViewDecoder.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewDecoder_NodeMouseClick);
            // 
            // imageListDecoderDevice
            // 
            this.imageListDecoderDevice.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDecoderDevice.ImageStream")));
            this.imageListDecoderDevice.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDecoderDevice.Images.SetKeyName(0, "ServerOnLine.png");
            this.imageListDecoderDevice.Images.SetKeyName(1, "ServerOffLine.png");
            this.imageListDecoderDevice.Images.SetKeyName(2, "DecoderDeviceOnline.png");
            this.imageListDecoderDevice.Images.SetKeyName(3, "DecoderDeviceOffline.png");
            this.imageListDecoderDevice.Images.SetKeyName(4, "DecoderChannelOnline.png");
            this.imageListDecoderDevice.Images.SetKeyName(5, "DecoderChannelOffline.png");
            this.imageListDecoderDevice.Images.SetKeyName(6, "DisplayChannelOnline.png");
            this.imageListDecoderDevice.Images.SetKeyName(7, "DisplayChannelOffline.png");
            // 
            // DecoderManagerLeftSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewDecoder);
            this.Controls.Add(this.m_searchTree);
            this.Name = "DecoderManagerLeftSetting";
            this.Size = new System.Drawing.Size(287, 467);
            this.Load += new System.EventHandler(this.DecoderManagerLeftSetting_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private SearchTree m_searchTree;
        private System.Windows.Forms.TreeView treeViewDecoder;
        public System.Windows.Forms.ImageList imageListDecoderDevice;
    }
}
