/*
 * Declares cdecl P/Invoke bindings to the native VideoPlayer.dll: a callback type with its event
 * codes, and functions to register that callback, open and close a video file, and start and stop
 * recording. Per the native comments, init_aac and open_aac return 0 on success and a negative
 * value on failure.
 */
using System;
using System.Runtime.InteropServices;

namespace EvneTra
{
	public class APIPlayer
	{
		public const string LIB_NAME_VideoPlayer = "VideoPlayer.dll";	//播放库

        #region 声明播放库SDK接口

        /// <summary>
        /// The native library calls into this delegate, so the instance passed to init_aac must
        /// stay referenced on the managed side for as long as the library may call it; otherwise
        /// the garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void Library_AAC_Event(AACEvent e, IntPtr str);

        //播放事件
        public enum AACEvent
        {
            /// <summary>
            /// Numbering starts at 1, so PLAY_EVENT_CLOSE is 2 and PLAY_EVENT_EOF is 3.
            /// </summary>
            PLAY_EVENT_PLAY =1,
            PLAY_EVENT_CLOSE,
            PLAY_EVENT_EOF,
        }


        //初始化事件库，接收播放的出错事件，录像播放结束事件等；userdata播放控件的句柄；返回0成功，负数失败
        [DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int init_aac(Library_AAC_Event cb);

        //打开视频文件; 返回0成功， 负数失败
        [DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int open_aac(Byte[] filename, IntPtr userdata);

        //关闭当前视频文件
        [DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int close_aac();

        //开始录制视频
        [DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int aac_record_start(Byte[] filename);

        //停止录制视频
        [DllImport("VideoPlayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int aac_record_stop();
        #endregion

    }
}
