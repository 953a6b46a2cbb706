/*
 * Builds the prompt-settings page from one HintSoundControl per NotifySoundType, created in the
 * constructor, kept in a list and stacked in the supplied panel. Loading, language switching and
 * lookup of the chosen sound file are all forwarded to those controls. The list order therefore
 * fixes both the on-screen order and the order in which the controls are visited.
 */
using System.Collections;

using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// 提示音设置类
    /// 参数设置-提示设置
    /// </summary>
    public class NotifySoundSet
    {
        /// <summary>
        /// Each value names the prompt that one HintSoundControl edits; GetNotifySoundFile maps
        /// each value back to its control.
        /// </summary>
        public enum NotifySoundType
        {
            ServerDisconnect = 0,
            NewIMMessage,
            ConfStartSpeakOK,
            ConfStartSpeakFailed,
            ConfEndSpeak,
        }

        /// <summary>
        /// 服务器断开连接提示声音
        /// </summary>
        private HintSoundControl m_ServerDisconnect;
        /// <summary>
        /// 收到新的 I 消息提示声音
        /// </summary>
        private HintSoundControl m_NewIMMsgHint;
        /// <summary>
        /// 会议发言开始提示-成功
        /// </summary>
        private HintSoundControl m_ConfStartSpeakOK;
        /// <summary>
        /// 会议发言开始提示-失败
        /// </summary>
        private HintSoundControl m_ConfStartSpeakFailed;
        /// <summary>
        /// 会议发言结束提示
        /// </summary>
        private HintSoundControl m_ConfEndSpeadk;

        private MonitorGlobalParam m_globalParam;
        private Panel m_ContainerPanel;

        /// <summary>
        /// Holds the same five controls as the named fields, in the order InitNotifySound adds
        /// them; ShowSoundControls uses that order to place them from top to bottom.
        /// </summary>
        private ArrayList m_soundCtlsList;

        /// <summary>
        /// InitNotifySound runs here, so the list exists before any public method walks it. A null
        /// panel still creates the controls but leaves them undisplayed.
        /// </summary>
        public NotifySoundSet(MonitorGlobalParam globalParam, Panel panel)
        {
            m_globalParam = globalParam;
            m_ContainerPanel = panel;

            InitNotifySound();
        }

        /// <summary>
        /// 加载提示设置
        /// </summary>
        public void LoadNotifySoundSet()
        {
            // Each control loads its own saved setting; nothing is read from configuration at this
            // level.
            for (int i = 0; i < m_soundCtlsList.Count; ++i)
            {
                HintSoundControl soundCtl = (HintSoundControl)m_soundCtlsList[i];
                soundCtl.LoadNotifySoundSet();
            }
        }

        /// <summary>
        /// 获取提示音对应的声音文件名
        /// 参数提示设置中的提示声音文件
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetNotifySoundFile(NotifySoundType type)
        {
            // Starts empty, so a value outside the enum, such as (NotifySoundType)9, returns an
            // empty string rather than throwing.
            string szSoundFile = "";

            switch (type)
            {
                case NotifySoundType.ServerDisconnect:
                    {
                        szSoundFile = m_ServerDisconnect.GetNotifySoundFile();
                    }
                    break;
                case NotifySoundType.NewIMMessage:
                    {
                        szSoundFile = m_NewIMMsgHint.GetNotifySoundFile();
                    }
                    break;
                case NotifySoundType.ConfStartSpeakOK:
                    {
                        szSoundFile = m_ConfStartSpeakOK.GetNotifySoundFile();
                    }
                    break;
                case NotifySoundType.ConfStartSpeakFailed:
                    {
                        szSoundFile = m_ConfStartSpeakFailed.GetNotifySoundFile();
                    }
                    break;
                case NotifySoundType.ConfEndSpeak:
                    {
                        szSoundFile = m_ConfEndSpeadk.GetNotifySoundFile();
                    }
                    break;
                default:
                    szSoundFile = "";
                    break;
            }

            return szSoundFile;
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        public void ChangeLanguage()
        {
            // Lets each control refresh its own text after the interface language changes.
            foreach (object obj in m_soundCtlsList)
            {
                HintSoundControl ctrl = (HintSoundControl)obj;
                ctrl.ChangeLanguage();
            }
        }

        /// <summary>
        /// 初始化提示设置
        /// </summary>
        private void InitNotifySound()
        {
            m_soundCtlsList = new ArrayList();
            // Every control gets the shared settings plus the prompt type it edits.
            m_ServerDisconnect = new HintSoundControl(m_globalParam, NotifySoundType.ServerDisconnect);
            m_NewIMMsgHint = new HintSoundControl(m_globalParam, NotifySoundType.NewIMMessage);
            m_ConfStartSpeakOK = new HintSoundControl(m_globalParam, NotifySoundType.ConfStartSpeakOK);
            m_ConfStartSpeakFailed = new HintSoundControl(m_globalParam, NotifySoundType.ConfStartSpeakFailed);
            m_ConfEndSpeadk = new HintSoundControl(m_globalParam, NotifySoundType.ConfEndSpeak);

            m_soundCtlsList.Add(m_ServerDisconnect);
            m_soundCtlsList.Add(m_NewIMMsgHint);
            m_soundCtlsList.Add(m_ConfStartSpeakOK);
            m_soundCtlsList.Add(m_ConfStartSpeakFailed);
            m_soundCtlsList.Add(m_ConfEndSpeadk);

            this.ShowSoundControls();
        }

        private void ShowSoundControls()
        {
            if (m_ContainerPanel == null)
            {
                return;
            }
            // Existing children are removed first, so the panel shows only these five rows.
            if (m_ContainerPanel.Controls.Count > 0)
            {
                m_ContainerPanel.Controls.Clear();
            }

            for (int i = 0; i < m_soundCtlsList.Count; ++i)
            {
                HintSoundControl soundCtl = (HintSoundControl)m_soundCtlsList[i];
                m_ContainerPanel.Controls.Add(soundCtl);
                // Rows are stacked by index using each control's own height; with a height of 40
                // the tops fall at 0, 40, 80, 120 and 160.
                soundCtl.Location = new System.Drawing.Point(0, soundCtl.Height * i);
            }
        }
    }
}
