/*
 * Plays sound files through the Windows MCI string interface under one alias, "media", closing all
 * open MCI devices before each open so that only one clip sounds at a time. Single plays are
 * posted to the main form's UI thread at once. Repeated plays are wrapped in Player objects whose
 * queues a 10 ms WinForms timer polls: it starts the head entry whenever that Player's interval
 * has passed, and drops the Player with a finished callback once its queue is empty. SynPlay
 * instead polls one Player on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using System.Threading;

namespace EvneTra
{
    /// <summary>
    /// 声音播放器
    /// </summary>
    public class SoundPlayer
    {
        /// <summary>
        /// 播放声音管理定时器
        /// </summary>
        private System.Windows.Forms.Timer m_timerPlayer = null;

        /// <summary>
        /// 播放声音列表
        /// </summary>
        private List<Player> m_SoundPlayerList;

        /// <summary>
        /// A concrete delegate type, needed so the lambda in Play(string) can be handed to
        /// BeginInvoke.
        /// </summary>
        private delegate void delPlayNotifySound(string szSoundPath);

        /// <summary>
        /// Only mainForm is used, as the control whose UI thread runs the MCI commands.
        /// </summary>
        private MonitorGlobalParam m_globalParam;

        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        private static extern int mciSendString(string lpstrCommand, string lpstrReturnString, int uReturnLength, int hwndCallback);

        public SoundPlayer(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;

            CreateTimer();
        }

        public bool Play(string SoundFile, int iPlayCount = 1, int iIntervalSec = 1200)
        {
            if (SoundFile.Length <= 0 || iPlayCount <= 0)
            {
                return false;
            }
            // Intervals outside 1001 to 10000 ms are reset to 1200; a value of 500 becomes 1200,
            // while 4000 stays.
            if (iIntervalSec <= 1000 || iIntervalSec > 10000)
            {
                iIntervalSec = 1200;
            }

            //播放单个文件
            if (iPlayCount == 1)
            {
                // A single play skips the queue and the interval entirely.
                Play(SoundFile);
                return true;
            }

            // Created lazily. It must exist before StartTimer, because the tick handler reads its
            // Count without a null check.
            if (m_SoundPlayerList == null)
            {
                m_SoundPlayerList = new List<Player>();
                m_SoundPlayerList.Clear();
            }

            // Each copy of the file becomes one entry; a count of 3 with an interval of 4000 plays
            // at 0 ms, then after more than 4000 ms and after more than 8000 ms.
            Player player = new Player(this, iIntervalSec);
            for (int i = 0; i < iPlayCount; i++)
            {
                player.AddSoundFile(SoundFile);
            }

            m_SoundPlayerList.Add(player);

            StartTimer();

            return true;
        }

        /// <summary>
        /// Takes a Player that is already built; its interval is not range-checked here, unlike in
        /// the string overload.
        /// </summary>
        public bool Play(Player player)
        {
            if (player == null)
            {
                return false;
            }
           
            if (m_SoundPlayerList == null)
            {
                m_SoundPlayerList = new List<Player>();
                m_SoundPlayerList.Clear();
            }

            m_SoundPlayerList.Add(player);

            StartTimer();

            return true;
        }

        /// <summary>
        /// Blocks the caller until every copy has been started, polling about once a millisecond;
        /// the last clip may still be sounding when it returns.
        /// </summary>
        public bool SynPlay(string SoundFile, int iPlayCount = 1, int iIntervalSec = 1200)
        {
            if (SoundFile.Length <= 0 || iPlayCount <= 0)
            {
                return false;
            }
            if (iIntervalSec <= 1000 || iIntervalSec > 10000)
            {
                iIntervalSec = 1200;
            }

            //播放单个文件
            if (iPlayCount == 1)
            {
                Play(SoundFile);
                return true;
            }

            Player player = new Player(this, iIntervalSec);
            for (int i = 0; i < iPlayCount; i++)
            {
                player.AddSoundFile(SoundFile);
            }

            // Each poll only posts the play to the UI thread, so the sound comes when that thread
            // handles its message queue.
            while(player.GetFileCount() > 0)
            {
                player.PlayerPoll();
                Thread.Sleep(1);
            }

            return true;
        }

        private void Play(string szSoundFile)
        {
            if (szSoundFile == null || szSoundFile.Length <= 0)
            {
                return;
            }

            // Without a main form whose handle exists there is no thread to post to, and the
            // request is dropped without notice.
            if (m_globalParam.mainForm != null &&
                m_globalParam.mainForm.IsHandleCreated)
            {
                // BeginInvoke returns at once, and the MCI commands run later on the UI thread,
                // the same thread the player timer ticks on.
                m_globalParam.mainForm.BeginInvoke(new delPlayNotifySound((soundFile) => 
                { 
                    try
                    {
                        // The quotes keep a path that contains spaces as one argument.
                        String cmd = "open \"" + soundFile + "\" alias media";
                        // Closing every device first frees the alias for the open below and cuts
                        // off any clip still sounding.
                        mciSendString("close all", "", 0, 0);//关闭播放文件
                        mciSendString(cmd, "", 0, 0); //增加播放文件
                        mciSendString("play media", "", 0, 0);//播放
                    }
                    catch
                    { }
                }), 
                new object[] { szSoundFile } );
            }            
        }

        private void Pause()
        {
            mciSendString("pause media", "", 0, 0);
        }

        /// <summary>
        /// Callbacks fire before the list is cleared, which releases any repeater waiting on them;
        /// closing the alias silences the clip that is sounding now.
        /// </summary>
        public void Stop()
        {
            StopTimer();

            if (m_SoundPlayerList != null)
            {           
                foreach (Player player in m_SoundPlayerList)
                {
                    player.OnPlayFinished();
                }
                m_SoundPlayerList.Clear();
            }

            mciSendString("close media", "", 0, 0);//关闭播放文件
        }

        private void CreateTimer()
        {
            if (m_timerPlayer == null)
            {
                m_timerPlayer = new System.Windows.Forms.Timer();
                m_timerPlayer.Tick += TimerPlayerProc;
            }
        }

        private void StartTimer()
        {
            if (!m_timerPlayer.Enabled)
            {
                m_timerPlayer.Interval = 10;
                m_timerPlayer.Enabled = true;
            }
        }

        private void StopTimer()
        {
            if (m_timerPlayer.Enabled)
            {
                m_timerPlayer.Enabled = false;
            }
        }

        private void TimerPlayerProc(object myObject, EventArgs myEventArgs)
        {
            // An empty list stops the timer; both Play overloads restart it when something new is
            // queued.
            if (m_SoundPlayerList.Count <= 0)
            {
                StopTimer();
            }

            // The index moves on only when no Player was removed. After a removal the scan
            // restarts from zero, and polling earlier Players again does no harm, because
            // PlayerPoll plays only once their interval has passed.
            for(int i = 0; i < m_SoundPlayerList.Count;)
            {
                Player player = m_SoundPlayerList[i];

                player.PlayerPoll();

                // The count reaches zero right after the last entry is started, so the finished
                // callback fires when the last clip begins, not when it ends.
                if (player.GetFileCount() <= 0)
                {
                    player.OnPlayFinished();
                    m_SoundPlayerList.Remove(player);
                    i = 0;
                }
                else
                {
                    ++i;
                }                
            }

            System.Threading.Thread.Sleep(1);

            return;
        }

        public class PlayerElement
        {
            private string m_szSoundFile;
            public PlayerElement(string szSoundFile)
            {
                m_szSoundFile = szSoundFile;
            }

            public string GetSoundFile()
            {
                return m_szSoundFile;
            }
        }

        public class Player
        {
            /// <summary>
            /// Entries not yet started; the head entry is removed as soon as it is played.
            /// </summary>
            public List<PlayerElement> m_playerElementList;
            public delegate void delegatePlayFinished(Player player);

            private SoundPlayer m_parent;
            private int m_iTickCount = 0;
            private bool m_bPlayedOnce = false;
            /// <summary>
            /// The gap in milliseconds between entries, used exactly as passed in.
            /// </summary>
            private int m_iIntervalSec = 0;

            private delegatePlayFinished m_playFinished;
            public Player(SoundPlayer parent, int iIntervalSec)
            {
                m_parent = parent;
                m_playerElementList = new List<PlayerElement>();
                m_iTickCount = 0;
               
                m_iIntervalSec = iIntervalSec;
            }

            public void AddSoundFile(string szSoundFile)
            {
                if (szSoundFile.Length > 0)
                {
                    m_playerElementList.Add(new PlayerElement(szSoundFile));
                }                
            }

            public bool PlayerPoll()
            {
                // Nothing has played yet on the first poll, so it plays at once. The interval is in
                // milliseconds.
                if (!m_bPlayedOnce || System.Environment.TickCount - m_iTickCount > m_iIntervalSec)
                {
                    // This also runs when the queue is empty; then nothing plays, but the method
                    // still returns true.
                    PlaySoundFile();

                    m_bPlayedOnce = true;
                    m_iTickCount = System.Environment.TickCount;

                    return true;
                }

                return false;
            }

            public int GetFileCount()
            {
                return m_playerElementList.Count;
            }

            private void PlaySoundFile()
            {
                if (m_playerElementList.Count <= 0)
                {
                    return;
                }

                int i = 0;
                // Always the head entry. Remove then drops that same instance, because every entry
                // is a separate object.
                PlayerElement element = m_playerElementList[i];
                if (element != null)
                {
                    m_parent.Play(element.GetSoundFile());
                    m_playerElementList.Remove(element);
                }
            }

            /// <summary>
            /// Only one callback is held, and registering again replaces the previous one.
            /// </summary>
            public void RegisterCallback(delegatePlayFinished callback)
            {
                m_playFinished = callback;
            }
            public void OnPlayFinished()
            {
                if (m_playFinished != null)
                {
                    m_playFinished(this);
                }
            }

            /// <summary>
            /// Builds the Player without SoundPlayer's interval range check; RepeatPlaySound uses
            /// it for 3 plays at 4000 ms.
            /// </summary>
            public static Player CreatePlayer(SoundPlayer parent, string szSoundFile, int iPlayCount, int iInterval)
            {
                Player player = new Player(parent, iInterval);
                for (int i = 0; i < iPlayCount; i++)
                {
                    player.AddSoundFile(szSoundFile);
                }

                return player;
            }
        }

    }
}
