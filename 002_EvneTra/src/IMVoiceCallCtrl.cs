/*
 * Shows one voice-call record in a chat as a single clickable line. SetVoiceCallStatusText turns
 * the call record into status wording; hovering swaps in the "start voice call" text, and leaving
 * restores the status. Clicking starts a new call for the owning talk node, but only while that
 * node's status is Normal. SetCtrlOperateState disables the call link and, for a finished call
 * with a duration, shows the download link. Clicking the download link asks for confirmation and
 * then searches the SDK for recordings that match the call ID. SetGlobalParam must run first, and
 * SetVoiceCallStatusText must run before the other members read the stored call record.
 */
using System;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.Event;
using static SelraRix.IMMsgData;
using System.Runtime.InteropServices;

namespace EvneTra
{
    public partial class IMVoiceCallCtrl : UserControl
    {
        /// <summary>
        /// Supplies the current user for the status wording, the talk objects used to start a call,
        /// the message-box interface, and the SDK handle and session for the recording search.
        /// </summary>
        private MonitorGlobalParam m_globalParam;              // 全局
        /// <summary>
        /// The conversation this record belongs to. Its VoiceCallStatus decides whether a click may
        /// start a new call, and a null node makes clicks do nothing.
        /// </summary>
        private P2PTalkNode m_p2pTalkNode;
        /// <summary>
        /// Kept from SetVoiceCallStatusText so that SetCtrlOperateState and SearchAVCallFile can
        /// later read the state, duration, call ID and send time.
        /// </summary>
        private SingleIMMsgData m_IMMsgData;
        private GARNEMEX_IM_AV_Call m_stAVCall;
        /// <summary>
        /// Remembered so that MouseLeave can restore the status after MouseEnter replaced it.
        /// </summary>
        private string m_voiceCallStatusText;                // 语音通话当前状态显示文本

        public IMVoiceCallCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化语音通话所需信息
        /// </summary>
        public void SetGlobalParam(MonitorGlobalParam globalParam)
       
        {
            this.m_globalParam = globalParam;
        }

        public void SetP2PTalkNode(P2PTalkNode p2pTalkNode)
        {
            this.m_p2pTalkNode = p2pTalkNode;
        }

        /// <summary>
        /// 设置语音通话状态文本
        /// </summary>
        /// <param name="IMMsgData"></param>
        public void SetVoiceCallStatusText(SelraRix.SingleIMMsgData IMMsgData)
        {
            //设置状态文本
            m_IMMsgData = IMMsgData;
            m_stAVCall = IMMsgData.stAVCall;
            // True when the signed-in user started the call. States 1, 2 and 4 are worded
            // differently for caller and callee, and the callee sees the not-answered text in all
            // three.
            bool isApplyerUserID = m_stAVCall.szApplyerUserID.Equals(m_globalParam.currentUser.id);
            // A state outside 0 to 4 matches no case, so the previous status text is shown again;
            // on first use that text is null.
            switch (m_stAVCall.iState)
            {
                case 0: // 正常结束状态
                    // The duration is whole seconds, so 125 becomes a TimeSpan printed as
                    // 00:02:05.
                    TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(m_stAVCall.iDuration));
                    m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strCallDuration", "通话时长") + " " + ts.ToString();
                    break;
                case 1: // 接收方无应答
                    if (!isApplyerUserID)
                    {
                        m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strVoiceCallNotAnswered", "语音通话未接听");
                    }
                    else
                    {
                        m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strOtherNotAnswer", "对方未接听");
                    }
                    break;
                case 2: // 申请方中途挂断
                    if (!isApplyerUserID)
                    {
                        m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strVoiceCallNotAnswered", "语音通话未接听");
                    }
                    else
                    {
                        m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strVoiceCallHasCancel", "语音通话已取消");
                    }

                    break;

                case 3: // 接收方忙碌
                    m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strVoiceCallStateBusy", "忙线");
                    break;
                case 4: // 接收方拒绝
                    {
                        if (!isApplyerUserID)
                        {
                            m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strVoiceCallNotAnswered", "语音通话未接听");
                        }
                        else
                        {
                            m_voiceCallStatusText = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strOtherRefuse", "对方已拒绝");
                        }
                    }
                    break;
            }
            linkLabelVoiceCall.Text = m_voiceCallStatusText;
        }


        private void linkLabelVoiceCall_MouseEnter(object sender, EventArgs e)
        {
            // 鼠标移上去，超链接显示发起语音通话
            linkLabelVoiceCall.Text = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strInitiateVoiceCall", "发起语音通话");
        }

        private void linkLabelVoiceCall_MouseLeave(object sender, EventArgs e)
        {
            // 鼠标移开，超链接显示原来内容
            linkLabelVoiceCall.Text = m_voiceCallStatusText;
        }

        private void linkLabelVoiceCall_Click(object sender, EventArgs e)
        {
            if (m_p2pTalkNode == null)
            {
                return;
            }

            // A new call starts only from Normal; Inviting, BeInviting or Chating show a message
            // box instead.
            if (m_p2pTalkNode.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Normal)
            {
                // Any current voice call is closed and the title bar's call button is disabled
                // before the start command is sent for this node.
                if (null != m_globalParam && null != m_globalParam.p2pTalkMain)
                {
                    // 关闭当前会话
                    m_globalParam.p2pTalk.CloseCurrentVoiceCall();
                    // 设置
                    m_p2pTalkNode.GetTalkTitleDialog().voiceCallBtnEnabled(false);

                    m_globalParam.p2pTalkMain.SendVoiceCallCmd(m_p2pTalkNode, true, (int)GARNEMEX_IM_TYPE.GARNEMEX_IM_AV_CALL_START); // 语音通话开始
                }
            }
            else
            {
                string strMsg = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strHasInitiateVoiceCall", "你正在进行两人语音通话，暂时不能发起两人语音通话");
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
            }

        }

        private void IMVoiceCallCtrl_Load(object sender, EventArgs e)
        {
            changeLanguage();
        }
        public void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// 设置控件操作状态
        /// </summary>
        public void SetCtrlOperateState()
        {
            // The download link appears only for a call that ended normally (state 0) with a
            // duration above zero. The call link is disabled in every case.
            if (m_stAVCall.iState == 0 && m_stAVCall.iDuration > 0)
            {
                linkLabelDownload.Visible = true;
            }
            
            linkLabelVoiceCall.Enabled = false;  // 设置自己不可点击
        }


        /// <summary>
        /// 查询并下载语音通话记录
        /// </summary>
        private void linkLabelDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string strQuestion = MultiLanguage.ConvertString("IMVoiceCallCtrl", "strQueryDownloadVoiceCallRecords", "确定要查询和下载语音通话记录？");
            if (CuToInterface.showWinMsgBox(strQuestion, MessageBoxIcon.Question, MessageBoxButtons.YesNoCancel) == DialogResult.OK)
            {
                SearchAVCallFile();
            }
        }

        /// <summary>
        /// 查询语音文件，
        /// </summary>
        /// <returns></returns>
        private int SearchAVCallFile()
        {
            // 1、查询条件
            GARNEMEX_SearchInfo searchInfo = new GARNEMEX_SearchInfo();
            // Asks for up to 100 results, starting at position 0.
            searchInfo.iPostition = 0;
            searchInfo.iCount = 100;
            searchInfo.iType = 1;

            // 2、文件过滤条件，以通话时间前后两天为范围
            BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = new BVSearchLogAdapt.GARNEMEX_Search_FileFilter();
            fileFilter.iChannelIndex = -1;
            GARNEMEX_WallTime sendTime = m_IMMsgData.imMsg.msgSendTime;
            DateTime callTime = new DateTime(
                                    Convert.ToInt32(sendTime.iYear),
                                    Convert.ToInt32(sendTime.iMonth),
                                    Convert.ToInt32(sendTime.iDay),
                                    Convert.ToInt32(sendTime.iHour),
                                    Convert.ToInt32(sendTime.iMinute),
                                    Convert.ToInt32(sendTime.iSecond));
            // The window runs from two days before to two days after the message send time, four
            // days in all. desc1 narrows the match to this call's ID.
            fileFilter.iTimeBegin = SearchFile.getSecByUTCTime(callTime.AddDays(-2));
            fileFilter.iTimeEnd = SearchFile.getSecByUTCTime(callTime.AddDays(2));
            fileFilter.desc1 = m_stAVCall.szCallID;

            GARNEMEX_Search_Request searchRequest = new GARNEMEX_Search_Request();
            searchRequest.stSearchInfo = searchInfo;

            int filterSize = Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_FileFilter));
            // The filter goes into unmanaged memory only to get its raw bytes, which are then
            // copied into the request's pData array. A failed allocation returns -0x10000 before
            // anything else is allocated.
            IntPtr pFilter = Marshal.AllocHGlobal(filterSize);
            if (pFilter == IntPtr.Zero)
            {
                return -0x10000;
            }

            searchRequest.pData = GARNEMEX_Search_Request.CreateDataArray();
            // (zeroed first: Mono leaves the bytes of the arrays never set, such as the file name, as they were)
            Marshal.Copy(new byte[filterSize], 0, pFilter, filterSize);
            Marshal.StructureToPtr(fileFilter, pFilter, false);
            Marshal.Copy(pFilter, searchRequest.pData, 0, filterSize);

            IntPtr pRequest = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            if (pRequest == IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pFilter);
                return -0x10000;
            }

            // pData must be filled before this point, because the whole request, including that
            // array, is marshalled here.
            Marshal.StructureToPtr(searchRequest, pRequest, false);

            // 3、向NRU发起查询
            IntPtr pTarget = Marshal.StringToHGlobalAnsi("NRU_");
            // The SDK result is returned unchanged. All three unmanaged blocks are freed after the
            // call, whatever it returned.
            int result = BVSDKAdapter.ManagedLayer_Search_File(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, pTarget, pRequest, IntPtr.Zero);

            Marshal.FreeHGlobal(pFilter);
            Marshal.FreeHGlobal(pRequest);
            Marshal.FreeHGlobal(pTarget);
            return result;
        }

    }
}
