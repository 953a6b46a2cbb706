/*
 * These tests drive the player window the way a user would: through its buttons, keys, menu items
 * and bar events. They check the results on the window's MediaPlayer, its labels and title, and
 * the files it writes. Each test makes its media with ffmpeg in a private temp folder. It opens a
 * Window on that media, then uses Pump to run the message loop until the asynchronous playback
 * reaches an expected state or a timeout passes. Settings go under that same folder through
 * XDG_DATA_HOME, so two windows opened within one test share them.
 */
using SmartMediaPlayer;
using SpacePlayer;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Player.Tests
{
    /// <summary>
    /// The player window as the user drives it, on the VideoPlayer stand-in, with media made by ffmpeg.
    /// The settings folder (%LOCALAPPDATA%, XDG_DATA_HOME under Mono) is a fresh temp folder.
    /// </summary>
    public class PlayerTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, because xUnit creates a new class instance for every
        /// test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "PlayerTests." + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Subclass that exposes protected state and handlers of FormPlayer, so the tests can call
        /// what a click, key or menu choice would call and read back the labels, title and config.
        /// </summary>
        private class Window : FormPlayer
        {
            public MediaPlayer Player { get { return mParam.Player; } }
            public string Position { get { return mLabInfoA.Text; } }
            public string Duration { get { return mLabInfoB.Text; } }
            public string Title { get { return mTitle; } }
            public SpaceSkinUI.InterfaceUI.RecordConfig Config { get { return m_config; } }
            public void Press(Func<Window, Control> button) { mOnButtonClick(button(this), EventArgs.Empty); }
            public void Key(Keys key) { OnKeyUp(new KeyEventArgs(key)); }
            public void Menu(Func<Window, ToolStripItem> item) { mMenuItem_Click(item(this), EventArgs.Empty); }
            // The seek bar's value event, as releasing the mouse on the bar raises it.
            public void Seek(double percent)
            {
                // The handler is private to FormPlayer, so it can only be reached by reflection.
                // The same handler serves both bars and tells them apart by the sender argument;
                // Volume below passes the volume bar instead.
                typeof(FormPlayer).GetMethod("mPro_SkinBarValueEventHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { mSkinBarPlay, percent });
            }
            // The volume bar's value event, as releasing the mouse on it raises it.
            public void Volume(double percent)
            {
                typeof(FormPlayer).GetMethod("mPro_SkinBarValueEventHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { mSkinBarVolume, percent });
            }
            public Control Speaker { get { return mSkinPicPlayVolume; } }
            public Control PlayPause { get { return mSkinPicPlayPause; } }
            public Control Faster { get { return mSkinPicPlayVFast; } }
            public Control Next { get { return mSkinPicPlayNext; } }
            public Control Previous { get { return mSkinPicPlayPre; } }
            public ToolStripItem Snapshot { get { return mMenuItemSnapshot; } }
        }

        public PlayerTests()
        {
            Directory.CreateDirectory(dir);
            // The variable is process-wide, so every window created afterwards in this test reads
            // and writes its settings under this folder's data subfolder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "data"));
        }

        public void Dispose()
        {
            // Recursive, so snapshots, settings and generated media all go with the folder.
            Directory.Delete(dir, true);
        }

        private string Make(string name, string input)
        {
            string file = Path.Combine(dir, name);
            // The input text is placed unquoted after -i, so a caller can append output options
            // after the lavfi source, as Video does with -c:v mpeg4. -y overwrites an existing
            // file. If name is an absolute path, Path.Combine returns it unchanged, which lets a
            // test write outside the temp folder.
            using (Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -y -f lavfi -i " + input + " \"" + file + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
            return file;
        }

        private string Video(string name, int seconds)
        {
            return Make(name, "testsrc=size=160x120:rate=25:duration=" + seconds + " -c:v mpeg4");
        }

        /// <summary>
        /// Runs the WinForms message loop in 10 ms steps until the condition holds or ms elapses,
        /// then evaluates the condition once more. A condition that becomes true on the last step
        /// still counts. Pump(() =&gt; false, n) is simply a wait of n ms that keeps events
        /// flowing.
        /// </summary>
        private static bool Pump(Func<bool> until, int ms = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!until() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until();
        }

        private static Window Start(string file)
        {
            // The file name is set before Show so it is already in place when the form starts up;
            // null starts the window with nothing open.
            Window w = new Window { StartOpenFileName = file };
            w.Show();
            return w;
        }

        [Fact]
        public void CommandLineFileOpensShowsItsDurationAndPlaysToTheEnd()
        {
            using (Window w = Start(Video("a.mp4", 2)))
            {
                Assert.True(Pump(() => w.Player.OpenData != null && w.Player.IsPlay));
                Assert.Equal(2, w.Player.OpenData.Duration);
                Assert.Equal("00:02", w.Duration);
                Assert.Equal("a.mp4", w.Title);
                Assert.True(Pump(() => w.Position == "00:01"));
                // At the end of the file the position label goes back to 00:00, and the assertions
                // below expect playback stopped and OpenData cleared.
                Assert.True(Pump(() => w.Player.IsEOF && w.Position == "00:00"));
                Assert.False(w.Player.IsPlay);
                Assert.Null(w.Player.OpenData);
                w.Close();
            }
        }

        [Fact]
        public void PauseSeekStepAndSpeedDriveThePlayClock()
        {
            using (Window w = Start(Video("long.mp4", 20)))
            {
                Assert.True(Pump(() => w.Player.IsPlay && w.Player.PlayData != null));
                w.Press(x => x.PlayPause);
                Assert.False(w.Player.IsPlay);
                // The first wait lets the pause settle before the PTS is sampled. The second wait
                // then shows that the clock no longer moves.
                Pump(() => false, 300);
                long paused = w.Player.PlayData.PTS;
                Pump(() => false, 600);
                Assert.Equal(paused, w.Player.PlayData.PTS);

                // Half of the 20 s clip puts the position label at 00:10.
                w.Seek(0.5);
                Assert.True(Pump(() => w.Position == "00:10"));
                long at = w.Player.PlayData.PTS;
                w.Key(Keys.N);
                // At 25 frames a second, one frame step (the N key) is 1/25 s, which is 40000 in
                // the PTS units this assertion assumes.
                Assert.True(Pump(() => w.Player.PlayData.PTS == at + 40000));

                for (int i = 0; i < 20; i++)
                {
                    w.Press(x => x.Faster);
                }
                // Twenty presses that end at exactly 4.0 mean the test relies on the speed
                // stopping at that value.
                Assert.Equal(4.0, w.Player.Speed);
                w.Press(x => x.PlayPause);
                at = w.Player.PlayData.PTS;
                Pump(() => false, 1000);
                // One second of wall time at 4x would advance the clock by 4000000 in those units.
                // The bound of 2000000 leaves room for startup and timing slack.
                Assert.True(w.Player.PlayData.PTS - at >= 2000000);
                w.Close();
            }
        }

        [Fact]
        public void SpeakerMutesAtOnceAfterTheVolumeBarIsMovedAndRestoresTheLevel()
        {
            using (Window w = Start(null))
            {
                w.Volume(0.5);
                Assert.Equal(0.5, LibraryAdapter.getVolume());
                w.Press(x => x.Speaker);
                Assert.False(w.Player.IsHaveVolume);
                Assert.Equal(0, LibraryAdapter.getVolume());
                w.Press(x => x.Speaker);
                Assert.Equal(0.5, LibraryAdapter.getVolume());
                w.Close();
            }
        }

        [Fact]
        public void SnapshotWritesTheFrameIntoTheSnapshotFolderAndOnTheClipboard()
        {
            using (Window w = Start(Video("a.mp4", 2)))
            {
                Assert.True(Pump(() => w.Player.IsPlay));
                // With this flag set, the test expects the snapshot to also land on the clipboard.
                w.Config.IsSaveSnapshot2Mem = true;
                w.Menu(x => x.Snapshot);
                Assert.True(Pump(() => w.Player.SnapshotFileName != null));
                // Single also asserts that exactly one JPEG was written; its size must match the
                // 160x120 source video.
                string file = Directory.GetFiles(w.Config.SnapshotPath, "*.jpg").Single();
                using (Image image = Image.FromFile(file))
                {
                    Assert.Equal(new Size(160, 120), image.Size);
                }
                Assert.True(Pump(() => Clipboard.ContainsImage()));
                w.Close();
            }
        }

        [Fact]
        public void LanguagePackAndIconBesideThePlayerAreUsed()
        {
            string app = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(app, "Language"));
            Directory.CreateDirectory(Path.Combine(app, "DATA", "EXEIcon"));
            Directory.CreateDirectory(Path.Combine(dir, "data", "SmartEye"));
            // The config lives in the test's data folder, and it selects a language file that is
            // placed next to the test binaries.
            File.WriteAllText(Path.Combine(dir, "data", "SmartEye", "config.ini"), "[cu_config]\nlanguage=PlayerTests.lang\n");
            File.WriteAllText(Path.Combine(app, "Language", "PlayerTests.lang"), "[FormPlayer]\nKey_Menu_Snapshot=Snapshot\n");
            // The absolute path survives the Path.Combine in Make, so the 32x32 icon is written
            // into the application folder.
            Make(Path.Combine(app, "DATA", "EXEIcon", "Player.ico"), "color=red:size=32x32 -frames:v 1 -pix_fmt bgra");
            try
            {
                using (Window w = Start(null))
                {
                    Assert.True(Pump(() => w.Snapshot.Text == "Snapshot"));
                    Assert.Equal(32, w.Icon.Width);
                    w.Close();
                }
            }
            finally
            {
                // These files sit in the shared application folder rather than the temp folder, so
                // they are removed here even if an assertion fails.
                File.Delete(Path.Combine(app, "Language", "PlayerTests.lang"));
                File.Delete(Path.Combine(app, "DATA", "EXEIcon", "Player.ico"));
            }
        }

        [Fact]
        public void NextAndPreviousGoThroughThePlaylist()
        {
            string a = Video("a.mp4", 2), b = Video("b.mp4", 2);
            // Opening a and then b in separate windows, both under the same settings folder,
            // leaves both files where b's window can step back to a.
            using (Window w = Start(a))
            {
                Assert.True(Pump(() => w.Player.OpenData != null));
                w.Close();
            }
            using (Window w = Start(b))
            {
                Assert.True(Pump(() => w.Player.OpenData != null));
                w.Press(x => x.Previous);
                // LastOpenFile changes as soon as the button is pressed; the title only follows
                // after the new file has been opened, hence the Pump below.
                Assert.Equal(a, w.Player.LastOpenFile);
                w.Press(x => x.Next);
                Assert.Equal(b, w.Player.LastOpenFile);
                Assert.True(Pump(() => w.Player.OpenData != null && w.Title == "b.mp4"));
                w.Close();
            }
        }

        [Fact]
        public void PictureOpensInTheImageViewFittedToTheWindow()
        {
            string jpg = Make("big.jpg", "testsrc=size=3000x2000 -frames:v 1");
            using (Window w = Start(jpg))
            {
                // A picture opens a FormImage and hides the player window, instead of playing the
                // picture in the player.
                Assert.True(Pump(() => Application.OpenForms.OfType<FormImage>().Any()));
                FormImage image = Application.OpenForms.OfType<FormImage>().Single();
                Assert.True(Pump(() => !w.Visible));
                // The image window's title is the file name, a space and the zoom percentage, for
                // example "big.jpg 25%", which parses to 25. A 3000x2000 picture fitted to the
                // window is expected to show at 50% or less.
                int zoom = int.Parse(image.Text.Substring("big.jpg ".Length).TrimEnd('%'));
                Assert.InRange(zoom, 1, 50);
                image.Close();
                // Closing the image view is expected to dispose the hidden player window as well.
                Assert.True(Pump(() => w.IsDisposed));
            }
        }

        [Fact]
        public void UnreadableOrMissingFileGivesThePlayersErrorAndPlaysNothing()
        {
            string bad = Path.Combine(dir, "bad.mp4");
            // Writes 4000 bytes computed by a fixed formula, so the player gets a file that exists
            // but is not playable media.
            File.WriteAllBytes(bad, Enumerable.Range(0, 4000).Select(i => (byte)(i * 7919 % 251)).ToArray());
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            // The player reports open errors on the console, so output is captured here and
            // restored in the finally block.
            Console.SetOut(log);
            try
            {
                using (Window w = Start(bad))
                {
                    Pump(() => false, 500);
                    Assert.Null(w.Player.OpenData);
                    Assert.False(w.Player.IsPlay);
                    Assert.Equal(string.Empty, w.Title);
                    Assert.Contains("Open -", log.ToString());

                    // A file that does not exist makes Open return this code synchronously and log
                    // "invalid filename".
                    Assert.Equal(-65535, w.Player.Open(Path.Combine(dir, "missing.mp4")));
                    Assert.Contains("invalid filename", log.ToString());
                    w.Close();
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
