/*
 * Holds one shared ImageList of tree icons, built from the embedded image stream and reached
 * through the static Instance. ICOSelectIndex names positions in that list, and each value matches
 * the key set at the same index in InitializeComponent.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SelraRix
{
	/// <summary>
	/// 公用图标，公用类，客户端层级树等。
	/// </summary>
	public class CommResource : UserControl
	{
	    /// <summary>
	    /// Created once by the static initializer before the class is first used. Every caller of
	    /// Instance gets this same control and image list.
	    /// </summary>
	    private static CommResource _CommonResource = new CommResource();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imgList;

		/// <summary>
		/// Each value is a position in imgList. Adding an icon means adding its image and key at
		/// the next index (35) and a matching field here.
		/// </summary>
		public class ICOSelectIndex
		{
			public static int Default = 0;
			public static int PuServerOnLine = 1;
			public static int PuServerOffline = 2;
			public static int DeviceOnline = 3;
			public static int DeviceOffline = 4;
			public static int AlarmInOnline = 5;
			public static int AlarmInOffline = 6;
			public static int AlarmOutOnline = 7;
			public static int AlarmOutOffline = 8;
			public static int AudioInOnline = 9;
			public static int AudioInOffline = 10;
			public static int AudioOutOnline = 11;
			public static int AudioOutOffline = 12;
			public static int ChannelOnline = 13;
			public static int ChannelOffline = 14;
			public static int GpsOnline = 15;
			public static int GpsOffline = 16;
			public static int NruOnLine = 17;
			public static int NruOffline = 18; 
			public static int PtzOnline = 19;
			public static int PtzOffLine = 20; 
			public static int RadioOnLine = 21; 
			public static int RadioOffLine = 22;
			public static int SerialOnline = 23;
			public static int SerialOffline = 24; 
			public static int StoreOnline = 25;
			public static int StoreOffline = 26; 
			public static int VideoInOnline = 27;
			public static int VideoInOffline = 28; 
			public static int WifiOnLine = 29;
			public static int WifiOffLine = 30; 
            public static int fencingPlanning = 31;
            public static int pathPlanning = 32;
            public static int path = 33;
            public static int fencing = 34;
		}

		public static CommResource Instance
		{
			get
			{
				return _CommonResource;
			}
		}

		/// <summary>
		/// Protected, so outside this class and its subclasses the only instance is the one from
		/// Instance.
		/// </summary>
		protected CommResource()
		{
			InitializeComponent();
		}

		public System.Windows.Forms.ImageList ICOImgList
		{
			get
			{
				return imgList;
			}
		}
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param> 
		protected override void Dispose(bool disposing)
		{
			// components owns imgList, so disposing the singleton also disposes the shared icons.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommResource));
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "default.png");
			this.imgList.Images.SetKeyName(1, "PuServer.png");
			this.imgList.Images.SetKeyName(2, "PuServerOffline.png");
			this.imgList.Images.SetKeyName(3, "DeviceOnline.png");
			this.imgList.Images.SetKeyName(4, "DeviceOffline.png");
			this.imgList.Images.SetKeyName(5, "AlarmInOnline.png");
			this.imgList.Images.SetKeyName(6, "AlarmInOffline.png");
			this.imgList.Images.SetKeyName(7, "AlarmOutOnline.png");
			this.imgList.Images.SetKeyName(8, "AlarmOutOffline.png");
			this.imgList.Images.SetKeyName(9, "AudioInOnline.png");
			this.imgList.Images.SetKeyName(10, "AudioInOffline.png");
			this.imgList.Images.SetKeyName(11, "AudioOutOnline.png");
			this.imgList.Images.SetKeyName(12, "AudioOutOffline.png");
			this.imgList.Images.SetKeyName(13, "ChannelOnline.png");
			this.imgList.Images.SetKeyName(14, "ChannelOffline.png");
			this.imgList.Images.SetKeyName(15, "GpsOnline.png");
			this.imgList.Images.SetKeyName(16, "GpsOffline.png");
			this.imgList.Images.SetKeyName(17, "Nru.png");
			this.imgList.Images.SetKeyName(18, "NruOffline.png");
			this.imgList.Images.SetKeyName(19, "PtzOnline.png");
			this.imgList.Images.SetKeyName(20, "PtzOffLine.png");
			this.imgList.Images.SetKeyName(21, "Radio.png");
			this.imgList.Images.SetKeyName(22, "RadioOffLine.png");
			this.imgList.Images.SetKeyName(23, "SerialOnline.png");
			this.imgList.Images.SetKeyName(24, "SerialOffline.png");
			this.imgList.Images.SetKeyName(25, "StoreOnline.png");
			this.imgList.Images.SetKeyName(26, "StoreOffline.png");
			this.imgList.Images.SetKeyName(27, "VideoInOnline.png");
			this.imgList.Images.SetKeyName(28, "VideoInOffline.png");
			this.imgList.Images.SetKeyName(29, "Wifi.png");
			this.imgList.Images.SetKeyName(30, "WifiOffLine.png");
            this.imgList.Images.SetKeyName(31, "fencingPlanning.png");
            this.imgList.Images.SetKeyName(32, "pathPlanning.png");
            this.imgList.Images.SetKeyName(33, "path.png");
            this.imgList.Images.SetKeyName(34, "fencing.png");
            // 
            // CommResource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "CommResource";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
