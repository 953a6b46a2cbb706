using System;
using System.Xml.Serialization;
namespace SmartMediaPlayer
{
	/// <summary>
	/// 资源打开成功
	/// </summary>
	public class EventOpen
	{
		/// <summary>
		/// 是否成功
		/// </summary>
		[XmlAttribute("IsSuccess")]
		public int IsSuccess { get; set; }

		/// <summary>
		/// 时长
		/// </summary>
		[XmlAttribute("Duration")]
		public Int64 Duration { get; set; }
		/// <summary>
		/// 检查到视频流
		/// </summary>
		[XmlAttribute("IsVideoStream")]
		public bool IsVideoStream { get; set; }

		/// <summary>
		/// 检查到音频流
		/// </summary>
		[XmlAttribute("IsAudioStream")]
		public bool IsAudioStream { get; set; }

		/// <summary>
		/// 视频宽度
		/// </summary>
		[XmlAttribute("VideoWidth")]
		public int VideoWidth { get; set; }
		/// <summary>
		/// 视频高度
		/// </summary>
		[XmlAttribute("VideoHeight")]
		public int VideoHeight { get; set; }
		/// <summary>
		/// 视频编码格式
		/// </summary>
		[XmlAttribute("VideoFormat")]
		public string VideoFormat { get; set;}
		/// <summary>
		/// 音频编码格式
		/// </summary>
		[XmlAttribute("AudioFormat")]
		public string AudioFormat { get; set; }
	}
	/// <summary>
	/// 视频播放到某一帧
	/// </summary>
	public class EventPlay
	{
		/// <summary>
		/// 时间戳
		/// </summary>
		[XmlAttribute("PTS")]
		public Int64 PTS { get; set; }

	}
	/// <summary>
	/// 视频输出尺寸变化
	/// </summary>
	public class EventPixChange
	{
		/// <summary>
		/// 输出宽度
		/// </summary>
		[XmlAttribute("Width")]
		public int Width { get; set; }
		/// <summary>
		/// 输出高度
		/// </summary>
		[XmlAttribute("Height")]
		public int Height { get; set; }
	}


}
