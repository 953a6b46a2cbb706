/*
 * Replays one sound file in cycles until stopped. A 10 ms WinForms timer checks whether the
 * previous cycle has finished and the interval has passed, then queues a three-play Player on the
 * shared SoundPlayer. That Player's finished callback records the time and clears the busy flag,
 * and only then can the next cycle start.
 */
using System;

using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// 定时重复播放提示声音 - 指定播放声音的时间间隔
    /// </summary>
    public class RepeatPlaySound
    {
        private MonitorGlobalParam m_globalParam;
        private SoundPlayer m_SoundPlayer;

        /// <summary>
        /// 定时器，控制播放间隔
        /// </summary>
        private Timer m_timer = null;
        /// <summary>
        /// 播放的声音文件
        /// </summary>
        private string m_szFileName = string.Empty;
        /// <summary>
        /// 播放声音文件间隔时间
        /// </summary>
        private int m_iRepeatInterval = 0;
        /// <summary>
        /// Environment.TickCount at the moment the last cycle finished; it is zero before any cycle
        /// has run.
        /// </summary>
        private int m_iTickCount = 0;
        /// <summary>
        /// False while a queued cycle is still pending, which keeps at most one cycle outstanding.
        /// </summary>
        private bool m_bPlayFinish = true;

        /// <summary>
        /// 播放器
        /// </summary>
        private SoundPlayer.Player m_player = null;
        private SoundPlayer.Player.delegatePlayFinished m_FinishedCallback;

        public RepeatPlaySound(MonitorGlobalParam globalParam, SoundPlayer soundPlayer)
        {
            m_globalParam = globalParam;
            m_SoundPlayer = soundPlayer;

            m_timer = new Timer();
            m_timer.Tick += new EventHandler(TimerProc);

            m_iRepeatInterval = 0;
            m_iTickCount = 0;
            m_bPlayFinish = true;

            m_FinishedCallback = procOnPlayFinishedCallback;
        }

        public bool Start(string szFileName, int iInterval)
        {
            // A zero or negative interval is refused, so such a caller gets false and nothing
            // plays.
            if (szFileName.Length <= 0 || iInterval <= 0)
            {
                return false;
            }

            m_szFileName = szFileName;
            m_iRepeatInterval = iInterval;

            // If the timer is already running, only the file and interval change, and the new
            // values apply from the next cycle.
            if (!m_timer.Enabled)
            {
                m_timer.Interval = 10;
                m_timer.Start();
            }

            return true;
        }

        public void Stop()
        {
            if (m_timer.Enabled)
            {
                m_timer.Stop();

                // SoundPlayer.Stop fires the finished callback of every queued Player, this one's
                // included, which sets m_bPlayFinish again. A later Start can then play, but only
                // once the interval has passed, counted from this stop.
                if (m_SoundPlayer != null)
                {
                    m_SoundPlayer.Stop();
                }
            }       
        }
        private void TimerProc(object myObject, EventArgs myEventArgs)
        {
            // The unsigned difference stays correct when TickCount wraps, and seconds become
            // milliseconds; an interval of 5 needs more than 5000 ms since the last cycle
            // finished.
            if (unchecked((uint)(Environment.TickCount - m_iTickCount)) > m_iRepeatInterval * 1000 && m_bPlayFinish)
            {
                m_bPlayFinish = false;
                m_player = SoundPlayer.Player.CreatePlayer(m_SoundPlayer, m_szFileName, 3, 4000);
                m_player.RegisterCallback(m_FinishedCallback);
                m_SoundPlayer.Play(m_player);
            }

            System.Threading.Thread.Sleep(1);
        }

        private void procOnPlayFinishedCallback(SoundPlayer.Player palyer)
        {
            m_iTickCount = Environment.TickCount;
            m_bPlayFinish = true;
        }
    }
}
