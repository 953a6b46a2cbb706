/*
 * Shows a one-line ringing status, an icon and a text label, and rewrites the text from incoming
 * instant-message data. SetRingingStatusText picks the text from the message type and its notify
 * content or control operation. changeLanguage reapplies translated strings and fonts and also
 * runs on Load.
 */
using System;
using System.Windows.Forms;
using SelraRix;
namespace EvneTra
{
    /// <summary>
    /// @biref 会议振铃窗口类
    /// </summary>
    public partial class ConferenceRinging : UserControl
    {
        /// <summary>
        /// 初始化UCConferenceRinging对象
        /// </summary>
        public ConferenceRinging()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置振铃文本状态
        /// @param[in] singleMsg 传入的单个消息
        /// @return void
        /// </summary>
        public void SetRingingStatusText(SingleIMMsgData singleMsgData)
        {
            // A null message leaves the current text as it is; so does any message type other than
            // notify or control.
            if (singleMsgData != null)
            {
                if (singleMsgData.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY)
                {
                    // The literal does not fit in int, so unchecked turns it into -2147483648 for
                    // the comparison with iContent.
                    int iStartRinging = unchecked((int)0x80000000);
                    if (singleMsgData.m_stIMNotify.iContent == iStartRinging)
                    {
                        labelRingingStatusText.Text = MultiLanguage.ConvertString("ConferenceRinging", "strStartRinging", "发起振铃提醒");
                    }
                }
                else if (singleMsgData.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL)
                {
                    // Operate values other than 1 and 2 leave the text unchanged.
                    if (singleMsgData.m_stIMCtrl.iOperate == 2)
                    {
                        labelRingingStatusText.Text = MultiLanguage.ConvertString("ConferenceRinging", "strEndRinging", "结束振铃提醒");
                    }
                    else if (singleMsgData.m_stIMCtrl.iOperate == 1)
                    {
                        labelRingingStatusText.Text = MultiLanguage.ConvertString("ConferenceRinging", "strReplyRingingMessage", "回复振铃消息");
                    }
                  
                }
            }
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        public void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// 加载振铃对象
        /// </summary>
        /// <param name="sender">触发事件对象</param>
        /// <param name="e">触发事件的参数</param>
        private void ConferenceRinging_Load(object sender, EventArgs e)
        {
            // Applies translations and fonts once the control loads, replacing the default text
            // set in InitializeComponent.
            changeLanguage();
        }
    }
}
