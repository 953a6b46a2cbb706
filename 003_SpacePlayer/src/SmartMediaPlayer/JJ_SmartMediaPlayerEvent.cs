using System;
using System.Runtime.InteropServices;
namespace SmartMediaPlayer
{
	/// <summary>
	/// 播放事件。The numbers shared with 002's APIPlayer.AACEvent of the same library (PLAY 1, EOF 3)
	/// are kept; the others follow.
	/// </summary>
	public enum PlayEvent
	{
		PLAY_EVENT_PLAY = 1,
		PLAY_EVENT_EOF = 3,
		PLAY_EVENT_OPEN,
		PLAY_EVENT_Snapshot,
		PLAY_EVENT_PIX_CHANGE,
	}

	/// <summary>
	/// 播放事件回调；xml 为事件的 XML 文本（EventOpen、EventPlay、EventPixChange），截图事件为文件名。
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void Library_Event(PlayEvent e, IntPtr xml);

	/// <summary>
	/// 格式转换进度，0~100
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void ConvertProgress(int percent);

	/// <summary>
	/// 波形文件打开回调；strJson 为 JSON 文本，len 为字节数
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void wave_open_callback(IntPtr strJson, int len);
}
