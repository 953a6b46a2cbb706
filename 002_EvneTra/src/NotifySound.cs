/*
 * Turns application events into audible prompts. Each public method picks a sound file and hands
 * it to a SoundPlayer, preferring a non-empty path from the configuration over a default file in
 * the local notify-sound folder. One-off prompts go straight to SoundPlayer.Play. The disconnect
 * alert and the two incoming-call sounds loop through RepeatPlaySound until the matching stop
 * method is called. All three repeaters share the one SoundPlayer built in the constructor, so
 * every clip goes through the same MCI channel and a newly started clip cuts off whatever is
 * sounding.
 */
using System.Windows.Forms;
using System.Media;


namespace EvneTra
{
    /// <summary>
    /// 声音提示
    /// </summary>
    public class NotifySound
    {
        private delegate void delPlayNotifySound(string szSoundPath);

        /// <summary>
        /// Supplies the configuration read on every call, and the main form that SoundPlayer needs
        /// to post playback onto the UI thread.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        private SoundPlayer m_SoundPlayer;

        /// <summary>
        /// 循环播放
        /// </summary>
        private RepeatPlaySound m_repeatPlaySound;
        /// <summary>
        /// 循环播放来电-客户端间提示音
        /// </summary>
        private RepeatPlaySound m_repeatPlayRingingSound;
        /// <summary>
        /// 循环播放来电-客户端与手机铃声
        /// </summary>
        private RepeatPlaySound m_repeatPlayPhoneRingSound;

        /// <summary>
        /// 收到新消息
        /// </summary>
        private string m_NewMsgSound;
        /// <summary>
        /// 与服务器断开
        /// </summary>
        private string m_SeverDisconnect;
        /// <summary>
        /// 会议发言启动成功
        /// </summary>
        private string m_ConfStartSpeakOK;
        /// <summary>
        /// 会议发言启动失败
        /// </summary>
        private string m_ConfStartSpeakFailed;
        /// <summary>
        /// 会议发言结束声音
        /// </summary>
        private string m_ConfEndSpeak;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="global"></param>
        public NotifySound(MonitorGlobalParam global)
        {
            m_globalParam = global;
            // One player serves the whole class, and its Stop empties every queued sequence.
            // Stopping any one repeater therefore also ends the sequences the others have queued
            // at that moment, though their timers keep running and queue a fresh cycle after their
            // own interval.
            m_SoundPlayer = new SoundPlayer(m_globalParam);

            m_repeatPlaySound = new RepeatPlaySound(m_globalParam, m_SoundPlayer);

            m_repeatPlayRingingSound = new RepeatPlaySound(m_globalParam, m_SoundPlayer);

            m_repeatPlayPhoneRingSound = new RepeatPlaySound(m_globalParam, m_SoundPlayer);

        }

        /// <summary>
        /// 收到i消息
        /// </summary>
        public void NewIMMsgArrived()
        {
            // The default path is built first and used only when the configured path is empty; a
            // configured path is used as given, with no check that the file exists.
            string szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\NewIMMsg.wav";

            string szSoudPath = this.m_globalParam.config.NewIMMessage;
            if (szSoudPath.Length > 0)
            {
                m_NewMsgSound = szSoudPath;
            }
            else
            {
                m_NewMsgSound = szSoundFile;
            }

            // A count of 1 makes SoundPlayer play at once without queuing, so the 1200 ms interval
            // has no effect here.
            m_SoundPlayer.Play(m_NewMsgSound, 1, 1200);
        }
        /// <summary>
        /// 与服务器断开提示
        /// </summary>
        public void ServerDisconnect()
        {
            // Fallback name for any language the switch below does not match; matched languages
            // replace it with their own recording.
            string szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\ServerDisconnect.mp3";

            switch (SelraRix.MultiLanguage.ELanguageType)
            {
                // Chinese falls through to the English clip, so only Uzbek and Russian have their
                // own recordings.
                case SelraRix.MultiLanguage.LanguageType.SimpChinese:
                case SelraRix.MultiLanguage.LanguageType.English:
                    {
                        szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\ServerDisconnect_en.mp3";
                    }
                    break;
                case SelraRix.MultiLanguage.LanguageType.Ozbek:
                    {
                        szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\ServerDisconnect_uz.mp3";
                    }
                    break;
                case SelraRix.MultiLanguage.LanguageType.Russian:
                    {
                        szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\ServerDisconnect_ru.mp3";
                    }
                    break;
                default:
                    break;
            }

            // A configured path overrides the language choice entirely.
            string szSoudPath = this.m_globalParam.config.ServerDisconnectSound;
            if (szSoudPath.Length > 0)
            {
                m_SeverDisconnect = szSoudPath;
            }
            else
            {
                m_SeverDisconnect = szSoundFile;
            }

            // The chosen path is stored before this check, so m_SeverDisconnect is updated even
            // when the hint is switched off and nothing plays.
            if (m_globalParam.config.IsHintServerDisConnect == 0)
            {
                return;
            }

            // With a positive interval the alert repeats until ServerConnectOk. Each cycle plays
            // the clip three times 4000 ms apart, then waits more than ServerDisInterval seconds,
            // so a value of 10 gives starts at about 0, 4, 8 and then 18 s.
            if (m_globalParam.config.ServerDisInterval > 0)
            {
                m_repeatPlaySound.Start(m_SeverDisconnect, m_globalParam.config.ServerDisInterval);
            }
            else
            {
                // Otherwise the clip is queued three times, 4000 ms apart, just once; 4000 lies
                // inside SoundPlayer's accepted range, so it is not reset to 1200.
                m_SoundPlayer.Play(m_SeverDisconnect, 3, 4000);
            }
        }
        /// <summary>
        /// 登陆服务器成功
        /// </summary>
        public void ServerConnectOk()
        {
            // Stop does nothing when the disconnect repeater is idle, so this can be called on
            // every login whether or not an alert is sounding.
            m_repeatPlaySound.Stop();
        }

        /// <summary>
        /// 开始播放来电提醒音-长音
        /// </summary>
        public void StartPlayRingingSound()
        {
            // There is no configuration override here; the clip always comes from the local sound
            // folder.
            string szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\dispatch_join.mp3";

            // An interval of 1 follows each cycle of three plays 4000 ms apart with just over a
            // second of quiet, so clip starts fall at about 0, 4, 8, 9, 13 and 17 s until
            // EndPlayRingingSound.
            m_repeatPlayRingingSound.Start(szSoundFile, 1);
        }
        /// <summary>
        /// 结束播放来电提醒音-长音
        /// </summary>
        public void EndPlayRingingSound()
        {
            m_repeatPlayRingingSound.Stop();
        }

        /// <summary>
        /// 开始播放来电铃声
        /// </summary>
        public void StartPlayPhoneRingSound()
        {
            string szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\phonering.mp3";

            // This uses its own repeater and timing, separate from the ringing loop, but both feed
            // the shared player, whose next clip replaces whatever is sounding.
            m_repeatPlayPhoneRingSound.Start(szSoundFile, 1);
        }
        /// <summary>
        /// 结束播放来电铃声
        /// </summary>
        public void EndPlayPhoneRingSound()
        {
            m_repeatPlayPhoneRingSound.Stop();
        }

        /// <summary>
        /// 会议发言提示音-成功
        /// </summary>
        public void ConfStartSpeakOK()
        {
            // Same override rule as the other one-off prompts: the configured path first, the
            // bundled default otherwise, played once.
            string szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\ConfStartSpeakOK.wav";

            string szSoudPath = this.m_globalParam.config.ConfStartSpeakOK;
            if (szSoudPath.Length > 0)
            {
                m_ConfStartSpeakOK = szSoudPath;
            }
            else
            {
                m_ConfStartSpeakOK = szSoundFile;
            }

            m_SoundPlayer.Play(m_ConfStartSpeakOK, 1, 1200);
        }
        /// <summary>
        /// 会议发言提示 - 失败
        /// </summary>
        public void ConfStartSpeakFailed()
        {
            string szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\ConfStartSpeakFailed.mp3";

            string szSoudPath = this.m_globalParam.config.ConfStartSpeakFailed;
            if (szSoudPath.Length > 0)
            {
                m_ConfStartSpeakFailed = szSoudPath;
            }
            else
            {
                m_ConfStartSpeakFailed = szSoundFile;
            }

            m_SoundPlayer.Play(m_ConfStartSpeakFailed, 1, 1200);
        }

        /// <summary>
        /// 会议发言结束提示音
        /// </summary>
        public void ConfEndSpeak()
        {
            string szSoundFile = SelraRix.GlobalParam.GetInstance().localData.NotifySoundLocation + "\\ConfEndSpeak.wav";

            string szSoudPath = this.m_globalParam.config.ConfEndSpeak;
            if (szSoudPath.Length > 0)
            {
                m_ConfEndSpeak = szSoudPath;
            }
            else
            {
                m_ConfEndSpeak = szSoundFile;
            }

            m_SoundPlayer.Play(m_ConfEndSpeak, 1, 1200);
        }
    }
}
