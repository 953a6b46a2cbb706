/*
 * Wraps the native video engine in two layers. LibraryAdapter turns managed arguments into native
 * ones (NUL-terminated UTF-8 names, bool to 0/1, XML text to objects). MediaPlayer keeps playback
 * state around those calls. MediaPlayer.Init must run first: it gives the engine a callback whose
 * events carry XML text, which On_Library_Event parses into OpenData, PlayData, PixChange or
 * SnapshotFileName before forwarding the event to LibraryEvent subscribers. Open passes the window
 * handle set by SetHandle and first closes any current media. Play, Pause and Step change IsPlay
 * only when the engine returns 0, while Close and an EOF event reset state whatever the result.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
namespace SmartMediaPlayer
{
	public class LibraryAdapter
	{
		public static int Init(Library_Event e)
		{
			return VideoPlayerManagedLayer.init(e);
		}

		public static int Open(string filename, IntPtr playHand)
		{
			// Names starting with "http" (so also "https") skip the existence check and go
			// straight to the engine; anything else must be an existing file, e.g. a missing
			// "a.mp4" returns -65535 without a native call.
			if (filename == null || !filename.StartsWith("http"))
			{
				if (filename == null || false == File.Exists(filename))
				{
					Console.WriteLine("invalid filename");
					return -65535;
				}

			}
			// The trailing "\0" makes the UTF-8 bytes a C string for the native side.
			return VideoPlayerManagedLayer.open(Encoding.UTF8.GetBytes(filename + "\0"), playHand);
		}

		public static int Play()
		{
			return VideoPlayerManagedLayer.play();
		}

		public static int Pause()
		{
			return VideoPlayerManagedLayer.pause();
		}
		public static int Close()
		{
			return VideoPlayerManagedLayer.close();
		}
		public static int Jump(double percent)
		{
			return VideoPlayerManagedLayer.jump(percent);
		}
		public static int JumpPts(long pts)
		{
			return VideoPlayerManagedLayer.jumpTs(pts);
		}
		public static int step()
		{
			return VideoPlayerManagedLayer.step();
		}

		/// <summary>
		/// Same native call as setVolume; both exist side by side.
		/// </summary>
		public static int Volume(double percent)
		{
			return VideoPlayerManagedLayer.set_volume(percent);
		}

		public static double getVolume() {
			return VideoPlayerManagedLayer.get_volume();
		}

		public static int setVolume(double percent)
		{
			return VideoPlayerManagedLayer.set_volume(percent);
		}

		public static int setMuted(bool muted)
		{
			return VideoPlayerManagedLayer.set_muted(muted == true ? 1 : 0);
		}

		public static int Speed(double percent)
		{
			return VideoPlayerManagedLayer.speed(percent);
		}

		public static int update_display()
		{
			return VideoPlayerManagedLayer.update_display();
		}

		public static int set_crtpt_key(string cryptKey)
		{
			// An empty key is replaced with a built-in 32-character default, matching the 32-byte
			// key the native setter expects.
			if (cryptKey.Length == 0)
			{ 
				cryptKey = "ABCDEFGHIJKLMNOPQRSTUVWXYZ123456";
			}
			return VideoPlayerManagedLayer.set_crtpt_key(Encoding.UTF8.GetBytes(cryptKey));
		}

		public static int snapshot(string filename, int quality) 
		{ 

			if (filename == null )
			{ 
				Console.WriteLine("invalid filename");
				return -65535;
			}

			return VideoPlayerManagedLayer.snapshot(Encoding.UTF8.GetBytes(filename + "\0"), quality);
		}

		public static Image GetImage(string filename)
		{
		   // The stream is opened before the try, so a missing file throws to the caller instead
		   // of returning null.
		   FileStream fs=   new FileStream(filename, FileMode.Open, FileAccess.Read);
			try
			{
				int byteLength = Convert.ToInt32(fs.Length);
				byte[] byteArray = new byte[byteLength];
				fs.Read(byteArray, 0, byteLength);
				// The native routine works on unmanaged memory, so the bytes are copied out,
				// transformed in place, and copied back before decoding.
				IntPtr buffer = Marshal.AllocHGlobal(byteLength);
				Marshal.Copy(byteArray, 0, buffer, byteLength);
				char tcharvalue = '\0';
				VideoPlayerManagedLayer.mp_jpg_cryption(buffer, byteArray.Length, tcharvalue);	
				Marshal.Copy(buffer, byteArray, 0, byteLength);
				Marshal.FreeHGlobal(buffer);
				// Decoding failures land in the catch below, which logs and returns null.
				return System.Drawing.Image.FromStream(new System.IO.MemoryStream(byteArray));
			}
			catch (Exception e)
			{
				Console.WriteLine(string.Format("get image error: {0}", e));
				return null;
			}
			finally 
			{ 
				if (fs!=null)
				{ 
					fs.Close();
				}
			}
		}

		public static int DeInit()
		{
			return VideoPlayerManagedLayer.deinit();
		}

		public static object XmlDeserialize(Type type, string xml)
		{
			using (StringReader sr = new StringReader(xml))
			using (XmlReader reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
			{
				XmlSerializer xmldes = new XmlSerializer(type);
				return xmldes.Deserialize(reader);
			}
		}
	}


	public class MediaPlayer
	{
		private IntPtr mHandle = IntPtr.Zero;
		private bool mIsPlay = false;
		private bool mIsEOF = true;
		/// <summary>
		/// Only a starting value; Init replaces it with the engine's current volume.
		/// </summary>
		private double mVolume = 0.1;
		private double mSpeed = 1.0;
		private string mLastOpenFile;
		//打开成功后的信息
		private EventOpen mOpenData;
		//每一帧播放的信息
		private EventPlay mPlayData;
		private bool mIsHaveVolume = true;

		private EventPixChange mPixChange; 

		/// <summary>
		/// Static so the delegate handed to native init stays reachable and is not collected while
		/// the engine can still call it.
		/// </summary>
		static SmartMediaPlayer.Library_Event pro;

		public MediaPlayer() { }
 
		public void SetHandle(IntPtr handle) { mHandle = handle; }

		public event Library_Event LibraryEvent;

        public bool IsPlay { get { return mIsPlay; } }

		public bool IsEOF { get { return mIsEOF; } }

		public double Volume { get { return mVolume; } }

		public double Speed { get { return mSpeed; } }

		public bool IsHaveVolume { get { return mIsHaveVolume; }
			// Muting sends 0 but keeps mVolume, so re-enabling restores it; e.g. with mVolume 0.4,
			// false sends 0, then true sends 0.4.
			set
			{
				mIsHaveVolume = value;
				if (mIsHaveVolume)
				{
					int ret = LibraryAdapter.Volume(Volume);
					Console.WriteLine("Volume " + ret.ToString());
				}
				else
				{
					int ret = LibraryAdapter.Volume(0);
					Console.WriteLine("Volume " + ret.ToString());
				}
			} }

		public string LastOpenFile { get { return mLastOpenFile; } }
		 
		public EventOpen OpenData { get { return mOpenData; } }

		public EventPlay PlayData { get { return mPlayData; } }

		public String SnapshotFileName { get; set; }

		public EventPixChange PixChange { get { return mPixChange; } }


		public int Init()
		{
           pro = new SmartMediaPlayer.Library_Event(On_Library_Event);

            int ret = LibraryAdapter.Init(pro);
			Console.WriteLine("Init "+ret.ToString());
			mVolume = LibraryAdapter.getVolume();
			return ret;
		}

        private void On_Library_Event(PlayEvent e, IntPtr xml)
        { 
			// The payload is read as ANSI text and parsed according to the event kind.
			string text = Marshal.PtrToStringAnsi(xml);
			
			if (e == PlayEvent.PLAY_EVENT_EOF)
			{ 
				mIsPlay = false;
				mIsEOF = true;
				// Dropping the open info on EOF makes OpenData null until the next open event.
				mOpenData = null;
			}
			else if (e == PlayEvent.PLAY_EVENT_OPEN)
			{ 
				mOpenData = LibraryAdapter.XmlDeserialize(typeof(EventOpen), text) as EventOpen;
			}
			else if (e == PlayEvent.PLAY_EVENT_Snapshot)
			{
				SnapshotFileName = text;
			}
			
			else if (e == PlayEvent.PLAY_EVENT_PLAY)
			{ 
				mPlayData = LibraryAdapter.XmlDeserialize(typeof(EventPlay), text) as EventPlay;
			}
			else if (e == PlayEvent.PLAY_EVENT_PIX_CHANGE)
			{
				mPixChange= LibraryAdapter.XmlDeserialize(typeof(EventPixChange), text) as EventPixChange;
			}
			// Every event, recognized or not, is forwarded with the raw pointer after local state
			// is updated.
			if (LibraryEvent != null)
				LibraryEvent(e, xml);
		}

		  
		public int DeInit()
		{
			// The media is closed before the engine is deinitialized.
			LibraryAdapter.Close();
			int ret = LibraryAdapter.DeInit();
			Console.WriteLine("DeInit " + ret.ToString());
			return ret;
		}

        public int Open(string filename) {
			

			LibraryAdapter.Close();
			// Setting true through the setter pushes the stored volume to the engine before
			// opening.
			IsHaveVolume = true;
			int ret = LibraryAdapter.Open(filename, mHandle);
			Console.WriteLine("Open "+ ret.ToString());
			if (ret == 0)
			{ 
				mIsEOF = false;
				mLastOpenFile = filename;
				// Self-assignment on purpose: it re-runs the setter so the volume is applied again
				// to the newly opened media.
				IsHaveVolume = IsHaveVolume;
			}
			return ret;
		}

		public int Close() 
		{ 
			int ret = LibraryAdapter.Close();
			Console.WriteLine("Close " + ret.ToString());
			// State is reset even if the native close failed.
			mIsEOF = true;
			mIsPlay = false;
			mOpenData = null;

			return ret;
		}

		public int Play()
		{
			int ret = LibraryAdapter.Play();
			Console.WriteLine("Play " + ret.ToString());
			if (ret == 0)
			{ 
				mIsPlay = true;
			}
			return ret;
		}

		public int Pause()
		{
			int ret = LibraryAdapter.Pause();
			Console.WriteLine("Pause " + ret.ToString());
			if (ret == 0)
			{ 
				mIsPlay = false;				
			}
			return ret;
		}

		public int Step()
		{
			int ret = LibraryAdapter.step();
			Console.WriteLine("Step " + ret.ToString());
			if (ret == 0)
			{
				// A successful single step leaves playback paused.
				mIsPlay = false;
			}
			return ret;
		}

        public int Jump(double percent) 
		{ 
			int ret = LibraryAdapter.Jump(percent);
			Console.WriteLine("Jump " + ret.ToString());
			return ret;
		}

		public int JumpPTS(long pts)
		{
			int ret = LibraryAdapter.JumpPts(pts);
			Console.WriteLine("Jump pts " + ret.ToString());
			return ret;
		}

		
		public int SetSpeed(double percent)
		{
			// Clamps to 0.2–4.0; e.g. 5.0 becomes 4.0 and 0.1 becomes 0.2. mSpeed stores the
			// clamped value even if the native call fails.
			if (percent < 0.2)
			{ 
				percent = 0.2;
			}
			if (percent > 4.0)
			{ 
				percent = 4.0;
			}
			int ret = LibraryAdapter.Speed(percent);		
			mSpeed = percent;
			Console.WriteLine("Speed "+ ret.ToString() + "  Current:" + mSpeed.ToString()) ;

			return ret;
		}

		public int SetVolume(double percent)
		{
			int ret = LibraryAdapter.Volume(percent);
			Console.WriteLine("Volume " + ret.ToString()) ;
			// Stored regardless of the result; a non-zero value sets the flag field directly,
			// bypassing the setter and its second native call, while 0 leaves the flag unchanged.
			mVolume = percent;
			if (mVolume != 0)
			{ 
				mIsHaveVolume = true;
			}
			return ret;
		}

		public int setMuted(bool muted)
		{
			int ret = LibraryAdapter.setMuted(muted);
			Console.WriteLine("muted " + ret.ToString()) ;

			return ret;
		}

		public int Snapshot(string filename, int quality) 
		{
			int ret = LibraryAdapter.snapshot(filename, quality);
			Console.WriteLine("Snapshot " + ret.ToString());

			return ret;
		}

		public int UpdateDisplay()
		{
			int ret = LibraryAdapter.update_display();
			Console.WriteLine("update_display " + ret.ToString());
			return ret;
		}
	}
}
