using System;
using System.Runtime.InteropServices;
namespace SmartMediaPlayer
{
	/// <summary>
	/// P/Invoke surface of the native engine. Every entry point is Cdecl, but some name the DLL
	/// through LibraryName and others by literal, so a rename must touch both. byte[] file names go
	/// across as a pointer to the first byte. LibraryAdapter fills them with NUL-terminated UTF-8. The delegate
	/// given to init must stay referenced by the caller, as MediaPlayer does with a static field.
	/// </summary>
	public class VideoPlayerManagedLayer
	{
		/// <summary>
		/// The name of the external DLL.
		/// </summary>
		public const string LibraryName = "VideoPlayer.dll";

		/// <summary>
		/// 开始录制音频
		/// </summary>
		/// <param name="filename">录制文件</param>
		/// <returns>0：成功 非0：失败</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int aac_record_start(byte[] filename);

		/// <summary>
		/// 关闭录制
		/// </summary>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int aac_record_stop();

		/// <summary>
		/// 全局初始化
		/// </summary>
		/// <param name="e">事件回调函数</param>
		/// <returns>0</returns>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int init(SmartMediaPlayer.Library_Event e);
		
		
		/// <summary>
		/// DLL反初始化
		/// </summary>
		/// <returns>0</returns>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int deinit();

		/// <summary>
		/// 打开视频文件
		/// </summary>
		/// <param name="filename">视频文件</param>
		/// <param name="hwand">播放窗口句柄</param>
		/// <returns>0</returns>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int open(byte[] filename, IntPtr hwand);

		/// <summary>
		/// 关闭视频
		/// </summary>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int close();

		/// <summary>
		/// 播放
		/// </summary>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int play();

		/// <summary>
		/// 暂停
		/// </summary>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int pause();

		/// <summary>
		/// 定位
		/// </summary>
		/// <param name="percent">0.0~1.0</param>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int jump(double percent);

		/// <summary>
		/// Int64 matches EventPlay.PTS, and MediaPlayer.JumpPTS passes its long through unchanged.
		/// </summary>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int jumpTs(Int64 pts);

		/// <summary>
		/// Takes no argument. MediaPlayer.Step treats 0 as success and then clears its playing
		/// flag.
		/// </summary>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int step();

		/// <summary>
		/// 音量
		/// </summary>
		/// <param name="percent">0.0~1.0</param>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int volume(double percent);


		/// <summary>
		/// MediaPlayer.Init reads this once to seed its cached volume. The adapter's Volume and
		/// setVolume both route to set_volume, not volume.
		/// </summary>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern Double get_volume();

		/// <summary>
		/// 设置音量
		/// </summary>
		/// <param name="percent">0.0~1.0</param>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int set_volume(double percent);

		/// <summary>
		/// 静音设置
		/// </summary>
		/// <param name="muted">0:继续输出，1静音</param>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int set_muted(int muted);

		/// <summary>
		/// 倍速
		/// </summary>
		/// <param name="percent">倍速值</param>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int speed(double percent);

		/// <summary>
		/// 截图
		/// </summary>
		/// <param name="filename">截图文件</param>
		/// <param name="quality">0~100 jpg质量</param>
		/// <returns>0</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int snapshot(byte[] filename, int quality);

		/// <summary>
		/// 格式转换
		/// </summary>
		/// <param name="input">输入文件</param>
		/// <param name="output">输出文件</param>
		/// <param name="onlyGetWav">只输出wav</param>
		/// <param name="progress">格式转换进度</param>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int convertformat(byte[] input, byte[] output, bool onlyGetWav, SmartMediaPlayer.ConvertProgress progress);

		/// <summary>
		/// 更新窗口
		/// </summary>
		/// <returns>0成功</returns>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int update_display();
		
		/// <summary>
		/// 设置加密传输参数
		/// </summary>
		/// <param name="cryptKey">加密KEY，总字节32</param>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int set_crtpt_key(byte[] cryptKey);

		/// <summary>
		/// If the engine keeps the callback past this call, the caller must hold a reference to the
		/// delegate, because the marshalled pointer does not keep it alive.
		/// </summary>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int open_wave(byte[] filename,wave_open_callback cb);


		/// <summary>
		/// 获取wave数据
		/// </summary>
		/// <param name="channel_index">通道索引</param>
		/// <param name="count">共几个数据</param>
		/// <param name="start_pos">开始位置</param>
		/// <param name="end_pos">结束位置</param>
		/// <param name="wave">返回数据，调用方分配的内存</param>
		/// <param name="wave_cont">返回数据的wave长度</param>
		/// <returns>0成功</returns>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int get_wave_data_16(int channel_index, UInt64 count, Int64 start_pos, Int64 end_pos, Int16[] wave, ref Int64 wave_cont);


		/// <summary>
		/// 获取wave层数据信息
		/// </summary>
		/// <param name="channel_index">通道索引</param>
		/// <param name="layer">获取第几层</param>
		/// <param name="start_pos">wave数据开始索引</param> 
		/// <param name="count">wave数据个数</param>
		/// <returns>0成功</returns>
		[DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int get_wave_layer_info(int channel_index, int layer, ref Int64 start_pos, ref Int64 count);
		
		
		/// <summary>
		/// 对图片数据进行加解密
		/// </summary>
		[DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl)]
		public static extern void mp_jpg_cryption(IntPtr frame, int frameLength,char isEncryption);

		/// <summary>
		/// Strings go as UTF-16 pointers. The StringBuilder is the caller's output buffer, so give
		/// it at least bufferSize capacity before the call.
		/// </summary>
		[DllImport(LibraryName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern long ReadIniFile(
		[MarshalAs(UnmanagedType.LPWStr)] string selection,
		[MarshalAs(UnmanagedType.LPWStr)] string key,
		[MarshalAs(UnmanagedType.LPWStr)] string defaultValue,
		[MarshalAs(UnmanagedType.LPWStr)] string fileName,
		[MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder buffer,
		Int64 bufferSize);


		/// <summary>
		/// All four strings are marshalled as UTF-16 pointers, set both by CharSet and by each
		/// MarshalAs.
		/// </summary>
		[DllImport(LibraryName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern int WriteIniFile(
		[MarshalAs(UnmanagedType.LPWStr)] string pSelection,
		[MarshalAs(UnmanagedType.LPWStr)] string pKey,
		[MarshalAs(UnmanagedType.LPWStr)] string pValue,
		[MarshalAs(UnmanagedType.LPWStr)] string pFileName);

	}




}
