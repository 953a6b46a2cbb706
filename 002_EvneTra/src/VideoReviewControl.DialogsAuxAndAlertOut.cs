/*
 * Reacts to session events and user actions on the video review panel. It keeps the session's UA
 * list in step with user exit and out events, and turns platform open-dialog requests into
 * starting or stopping audio, video and talk transport on a default-session channel. It also
 * reapplies transport mode and language across the channel tree, drives AUX outputs through PTZ
 * commands, cycles review groups on timers, and shows and edits a PU's alarm outputs. The button
 * handler and two one-second timers share isPlay, iIndex, iInterVal and iTimingTime. The
 * alarm-output code needs OnGetDeviceInfoForAlertOut to set AlertPu before per-device queries run,
 * and indexes arrAlertOutInfo by list row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.CuDialog;
using static SelraRix.NetworkCmdSend;
using static SelraRix.UserGroupInfo;

namespace EvneTra
{
    public partial class VideoReviewControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Adds or removes one entry in garnemexSession.UAList for a user event. USER_EXIT appends
        /// an entry; USER_OUT removes the first entry with the same device ID. Events with an empty
        /// ID, any other event type, or a device ID not starting with "UA_" leave the list
        /// unchanged. The stored device ID has "UA_" rewritten to "PU_", so "UA_01" is kept as
        /// "PU_01". Replace rewrites every occurrence of "UA_", not only the prefix.
        /// </summary>
        private void AddDelUAList(GARNEMEX_Event_Source source)
        {
            if (source.szID.Length <= 0)
            {
                return;
            }

            if ((source.iEventType != BVSDK.BVC_EVENTTYPE.BVC_EVENTTYPE_USER_EXIT)
                && (source.iEventType != BVSDK.BVC_EVENTTYPE.BVC_EVENTTYPE_USER_OUT))
            {
                return;
            }

            if (!source.szDevID.StartsWith("UA_"))
            {
                return;
            }

            if (source.iEventType == BVSDK.BVC_EVENTTYPE.BVC_EVENTTYPE_USER_EXIT)
            {
                UserInfo user = m_globalParam.userGroupInfo.getUser(source.szID);
                // An unknown user gets a placeholder UserInfo holding only the ID, plus an
                // immediate query whose send function is queryUserInfoProc. The query is meant to
                // fill in the rest.
                if (user == null)
                {
                    user = new UserInfo(source.szID);

                    NetCommand queryCmd = new NetCommand();
                    queryCmd.commandType = (int)NetCommand.NetCmdType.CMD_TYPE_USERGROUP_USER;
                    queryCmd.commandOper = -2;
                    queryCmd.commandData = user;
                    queryCmd.sendFunction = m_globalParam.userGroupInfo.queryUserInfoProc;

                    m_globalParam.netCmdSender.sendCmdImmediate(queryCmd);
                }

                // user.Name is read right after the query is sent, so the entry gets whatever name
                // the user object holds at that moment.
                GARNEMEX_Search_UAInfo info = new GARNEMEX_Search_UAInfo();
                info.szDevID = source.szDevID.Replace("UA_", "PU_");
                info.szUserName = user.Name;
                info.szDevName = "";
                info.szUserID = source.szID;

                // No duplicate check is made, so two exit events for one device add two entries,
                // and a later USER_OUT removes only the first of them.
                m_globalParam.garnemexSession.UAList.Add(info);
            }
            else if (source.iEventType == BVSDK.BVC_EVENTTYPE.BVC_EVENTTYPE_USER_OUT)
            {
                string szDevID = source.szDevID.Replace("UA_", "PU_");
                // The comparison ignores case. The loop breaks right after RemoveAt, so the index
                // shift that the removal causes never affects the loop.
                for (int i = 0; i < m_globalParam.garnemexSession.UAList.Count; ++i)
                {
                    GARNEMEX_Search_UAInfo oldInfo = (GARNEMEX_Search_UAInfo)m_globalParam.garnemexSession.UAList[i];
                    if (szDevID.Equals(oldInfo.szDevID, StringComparison.OrdinalIgnoreCase))
                    {
                        m_globalParam.garnemexSession.UAList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for user login and logout events; all filtering happens in AddDelUAList.
        /// </summary>
        internal void onUserLoginOut(GARNEMEX_Event_Source source)
        {
            AddDelUAList(source);
        }

        /// <summary>
        /// Switches a channel to audio-only transport and ticks only the audio item in the channel
        /// menu. With no default session it returns before touching the menu or the transport.
        /// </summary>
        private void openDialog_OnlyAudio(String sessionName, String puId, int channelNo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            VideoReview_ChannelMenu_BothAV.Checked = false;
            VideoReview_ChannelMenu_OnlyVideo.Checked = false;
            VideoReview_ChannelMenu_OnlyAudio.Checked = true;
            //只下音频流
            m_globalParam.CuAdapter.setChannelTransportStatus_AVTransStatus(sessionName, puId, channelNo, true, false);

            //这儿应该根据有没有界面来处理：有：根据标志启动录像；否则（没界面或者已经退出了预览）
            Dialog dialog = m_globalParam.garnemexDialog.getDialog(sessionName, puId, channelNo);
            // When a play window exists, a pending recordTrans flag starts recording once through
            // the window's record control. The flag is then cleared, so a later call does not
            // start recording again.
            if (dialog != null && dialog.playDialog != null)
            {
                Channel channel = m_globalParam.garnemexSession.getChannel(sessionName, puId, channelNo);
                if (channel.recordTrans && (!dialog.recording))
                {
                    ((VideoDialog)dialog.playDialog).clickRecordCtrl(true);
                    channel.recordTrans = false;
                }
            }
            else
            {
                // Without a play window, transport is only requested through the adapter, and the
                // pending recordTrans flag is left as it is here.
                m_globalParam.CuAdapter.setChannelTransportStatus_BeginTrans_Request(sessionName, puId, channelNo);
                return;
            }
            return;
        }
        /// <summary>
        /// Acts only when a dialog with a play window exists for the channel; otherwise nothing is
        /// sent to the adapter.
        /// </summary>
        private void openDialog_CloseAV(String sessionName, String puId, int channelNo)
        {
            Dialog dialog = m_globalParam.garnemexDialog.getDialog(sessionName, puId, channelNo);
            if (dialog != null)
            {
                if (dialog.playDialog != null)
                {
                    m_globalParam.CuAdapter.setChannelTransportStatus_BeginTrans(sessionName, puId, channelNo);
                }
            }
        }
        /// <summary>
        /// Stops talk only when the current speak dialog belongs to this PU and session. With no
        /// speak dialog it does nothing.
        /// </summary>
        private void openDialog_CloseTalk(String sessionName, String puId)//关闭语音
        {
            Dialog dialog = m_globalParam.garnemexDialog.SpeakDialog;
            if (dialog == null)
            {
                return;
            }
            // The PU id comparison ignores case, but the session name comparison is exact.
            if (puId.Equals(dialog.channel.parent.id, StringComparison.CurrentCultureIgnoreCase)
                && sessionName.Equals(dialog.channel.parent.parent.Name))
            {
                //说话对话框停止发送语音
                TreeNodeInType puNode = getPu(dialog.channel.parent.parent.Name, dialog.channel.parent.id);
                if (puNode != null)
                {
                    // Resets the PU node's tree icon to image index 3 before talk is closed, and
                    // sets the icon only if it differs.
                    if (puNode.ImageIndex != 3)
                    {
                        puNode.SelectedImageIndex = puNode.ImageIndex = 3;
                    }
                }
                m_globalParam.garnemexDialog.closeTalk();
            }
        }

        //流媒体传输方式
        public void onPuOpenDialog(GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            // Handles a platform request for a channel of the default session only. Offline or
            // unknown channels are ignored. The request's stream bits are decoded into image,
            // sound and talk. Talk is then opened or closed, and image and sound are opened as one
            // of both, video only or audio only.
            Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName,//只处理自己留存的平台的会话
                stOpenDialog.szID, (int)stOpenDialog.iChannelIndex);
            if ((channel == null) || (!channel.onlineStatus))
            {
                return;
            }

            // Bit 2 means image and bit 8 means sound. When the CNL_OFF_A bits are all set, talk
            // is chosen and the sound bit is ignored, so talk and sound are never both true. For
            // example, a value of 10 (2|8) with the talk bits clear gives image plus sound.
            bool bNeedImg = (2 == (stOpenDialog.iAVStreamDir & 2));
            bool bNeedSnd = false;
            bool bNeedTalk = false;
            if (CNL_OFF_A == (stOpenDialog.iAVStreamDir & CNL_OFF_A))
            {
                bNeedTalk = true;
            }
            else if (8 == (stOpenDialog.iAVStreamDir & 8))
            {
                bNeedSnd = true;
            }

            Dialog dialog = m_globalParam.garnemexDialog.getDialog(channel, EDlgOpenType.DEFAULT);

            // A default dialog that the user opened, and not a request, has no Request flag. In
            // that case the platform request is dropped and the dialog stays as it is.
            if (dialog != null)
            {
                if ((dialog.m_iSourceType & Dialog.DialogSourceType.Request) == 0)
                {
                    return;
                }
            }

            // Recording is flagged only when some media stream is wanted and bRecord is 1.
            // openDialog_OnlyAudio reads the flag during its call.
            if ((bNeedImg || bNeedSnd) && (stOpenDialog.bRecord == 1))
            {
                channel.recordTrans = true;
            }
            else
            {
                channel.recordTrans = false;
            }


            if (!bNeedImg && !bNeedSnd)
            {//关闭视音频传输
                openDialog_CloseAV(m_globalParam.garnemexSession.DefaultSessionName,
                    stOpenDialog.szID, (int)stOpenDialog.iChannelIndex);

                channel.recordTrans = false;
            }

            // Talk handling comes in four cases. With no talk, talk is closed and talkTrans is
            // cleared. With talk and no media, talk opens at once. With talk, media and an open
            // dialog, talk also opens at once. With talk, media and no dialog, talk is only marked
            // on the PU and the speak node is refreshed.
            if (!bNeedTalk)//通道不支持说话状态
            {//关闭语音传输
                openDialog_CloseTalk(m_globalParam.garnemexSession.DefaultSessionName, stOpenDialog.szID);

                channel.parent.talkTrans = false;
            }
            else if (!bNeedImg && !bNeedSnd) //仅开启语音传输
            {
                openDialog_OnlyTalk(m_globalParam.garnemexSession.DefaultSessionName, stOpenDialog.szID);
            }
            else if (dialog != null)//两者都开启
            {
                openDialog_OnlyTalk(m_globalParam.garnemexSession.DefaultSessionName, stOpenDialog.szID);
            }
            else
            {
                channel.parent.talkTrans = true;//需要说话！
                m_globalParam.videoReview.refreshSpeakNode(channel.parent.parent.Name, channel.parent.id);
            }

            // Each media branch resets recordTrans and talkTrans after its open call. Flags set
            // above are therefore seen only by that call. For example, talk plus image with no
            // dialog sets talkTrans to true at the talk step, then clears it after
            // openDialog_OnlyVideo.
            if (bNeedImg && bNeedSnd)
            {//开启视音频传输
                openDialog_BothAV(m_globalParam.garnemexSession.DefaultSessionName,
                    stOpenDialog.szID, (int)stOpenDialog.iChannelIndex);

                channel.recordTrans = false;
                channel.parent.talkTrans = false;
            }
            else if (bNeedImg)
            {
                openDialog_OnlyVideo(m_globalParam.garnemexSession.DefaultSessionName,
                    stOpenDialog.szID, (int)stOpenDialog.iChannelIndex);

                channel.recordTrans = false;
                channel.parent.talkTrans = false;
            }
            else if (bNeedSnd)
            {
                openDialog_OnlyAudio(m_globalParam.garnemexSession.DefaultSessionName,
                    stOpenDialog.szID, (int)stOpenDialog.iChannelIndex);

                channel.recordTrans = false;
                channel.parent.talkTrans = false;
            }
        }

        private void VideoReviewControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 通道是否设置传输类型
        /// </summary>
        public bool IsNeedRefChannelTransMode
        {
            // True when the configured MediaTranOpt differs from the mode ModChannelTransMode last
            // stored in curAllChannelDefaultTransMode.
            get
            {
                String curTranMode = GlobalParam.GetInstance().config.MediaTranOpt;
                if (!curAllChannelDefaultTransMode.Equals(curTranMode))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Appends every descendant of treeNode to the shared treeNodeList, depth-first with
        /// parents before children. The caller adds treeNode itself.
        /// </summary>
        private void GetTreeNodeList(TreeNode treeNode)
        {
            if (treeNode.Nodes == null || treeNode.Nodes.Count == 0)
            { return; }
            foreach (TreeNode node in treeNode.Nodes)
            {
                treeNodeList.Add(node);
                GetTreeNodeList(node);
            }
        }

        /// <summary>
        /// Applies a transport-mode change to every channel node in treeViewVideo. Refurbish is
        /// skipped when the configured mode has not changed; Update always runs. The tree is first
        /// flattened into treeNodeList, so the loop walks a flat list.
        /// </summary>
        public virtual void ModChannelTransMode(Channel.ChangeTransModeOPT changeTransModeOPT)
        {
            if (Channel.ChangeTransModeOPT.Refurbish == changeTransModeOPT && 
                !IsNeedRefChannelTransMode)
            {
                return;
            }

            //为了提高效率，定义一个列表保存所有的结点，然后在进行循环遍历
            treeNodeList.Clear();

            foreach (TreeNode node in this.treeViewVideo.Nodes)
            {
                treeNodeList.Add(node);
                GetTreeNodeList(node);
            }

            foreach (TreeNode childNode in treeNodeList)
            {
                TreeNodeInType childNodeInType = childNode as TreeNodeInType;
                if (childNodeInType != null)
                {
                    if (childNodeInType.type == TreeNodeInType.Type.Channel)//通道
                    {
                        // A channel node is resolved through its session and PU node names; nodes
                        // missing either are skipped.
                        if (childNodeInType.SessionNode == null || childNodeInType.PuNode == null)
                        {
                            continue;
                        }

                        // The channel node's Name must hold the channel number as an integer,
                        // because int.Parse throws on anything else.
                        Channel channel = m_globalParam.garnemexSession.getChannel(childNodeInType.SessionNode.Name, childNodeInType.PuNode.Name, int.Parse(childNodeInType.Name));
                        if (channel == null)
                        {
                            continue;
                        }
                        switch (changeTransModeOPT)
                        {
                            case Channel.ChangeTransModeOPT.Update:
                                channel.UpdateTransMode();
                                break;
                            case Channel.ChangeTransModeOPT.Refurbish:
                                channel.RefurbishTransMode();
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            // Records the mode just applied, so later Refurbish calls do nothing until the
            // configuration changes.
            curAllChannelDefaultTransMode = GlobalParam.GetInstance().config.MediaTranOpt;
        }

        /// <summary>
        /// Reapplies translated strings to this control, to the shared video info form if one
        /// exists, and to the PU list and find controls. The font change comes last.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            if (VideoDialog.videoDialogInfoFrom != null)
            {
                VideoDialog.videoDialogInfoFrom.changeLanguage();
            }

            loadPuListControl.ChangeLanguage();
            m_findTreeNode.ChangeLanguage();
            MultiLanguage.ChangeFont(this);
        }

        #region Aux设备控制

        /// <summary>
        /// Switches AUX output iDevice on (1) or off (0) on the channel of the camera control's
        /// current dialog. It sends PTZ command 22 with the device in iParam1 and the on/off value
        /// as a pointer-sized iParam2, addressed by the channel's PTZIdx. With no session, dialog
        /// or channel it returns silently.
        /// </summary>
        private void controlAUX(int iDevice, int iControl)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (m_cameraMoveCtrl.CurrentCuDialog == null)
            {
                return;
            }
            if (m_cameraMoveCtrl.CurrentCuDialog.channel == null)
            {
                return;
            }

            GARNEMEX_PUCFG_PTZControl ptzControl = new GARNEMEX_PUCFG_PTZControl();
            ptzControl.iPTZCommand = 22;
            ptzControl.iParam1 = iDevice;
            ptzControl.iParam2 = (IntPtr)iControl;
            m_globalParam.CuAdapter.PTZControl(m_globalParam.garnemexSession.DefaultSession.session, m_cameraMoveCtrl.CurrentCuDialog.channel.parent.id,
                m_cameraMoveCtrl.CurrentCuDialog.channel.PTZIdx, ptzControl);
        }

        /// <summary>
        /// Each Start/Stop button pair drives AUX device 0 to 3, with Start sending 1 and Stop
        /// sending 0.
        /// </summary>
        private void button_AUX0_Start_Click(object sender, EventArgs e)
        {
            controlAUX(0, 1);
        }

        private void button_AUX0_Stop_Click(object sender, EventArgs e)
        {
            controlAUX(0, 0);
        }

        private void button_AUX1_Start_Click(object sender, EventArgs e)
        {
            controlAUX(1, 1);
        }

        private void button_AUX1_Stop_Click(object sender, EventArgs e)
        {
            controlAUX(1, 0);
        }

        private void button_AUX2_Start_Click(object sender, EventArgs e)
        {
            controlAUX(2, 1);
        }

        private void button_AUX2_Stop_Click(object sender, EventArgs e)
        {
            controlAUX(2, 0);
        }

        private void button_AUX3_Start_Click(object sender, EventArgs e)
        {
            controlAUX(3, 1);
        }

        private void button_AUX3_Stop_Click(object sender, EventArgs e)
        {
            controlAUX(3, 0);
        }
        #endregion

        /// <summary>
        /// Toggles review-group playback. isPlay true means the next click starts playing, and it
        /// is set to false once started. Starting with cycling on arms timerCycle. Without cycling
        /// it opens the selected group once. A positive total time also starts a countdown.
        /// Stopping closes all monitors, stops both timers and resets the cycle index.
        /// </summary>
        private void ViewGroup_CycleVideo_Click(object sender, EventArgs e)
        {
            if (comboBoxReviewGroup.Items.Count <= 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_VIDEO_GROUP", "当前无创建的预览视频"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            if (isPlay)
            {
                if (checkBoxIsCycle.Checked)
                {
                    if (0 >= numericUpDownCycleTime.Value)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "INTERVAL_CANNOT_BE_ZERO", "轮跳时间不能为0"), MessageBoxIcon.Stop, MessageBoxButtons.OK);//间隔时间为0
                        return;
                    }
                    else
                    {
                        // The cycle time in seconds becomes iInterVal in milliseconds, so 5 gives
                        // 5000. The timer first fires after 1000 ms, and TimerEventProcessor then
                        // switches its interval to iInterVal.
                        int num = int.Parse(numericUpDownCycleTime.Value.ToString());
                        iInterVal = num * 1000;
                        this.timerCycle.Interval = 1000;
                        this.timerCycle.Start();
                    }
                }
                else
                {
                    m_globalParam.reviewGroup.openReviewGroup(comboBoxReviewGroup.Text);
                }
                // The total time stays in seconds, because timer_TotalTime subtracts one from
                // iTimingTime on each one-second tick.
                if (0 < this.numericUpDownTotalTime.Value)
                {
                    int num = int.Parse(this.numericUpDownTotalTime.Value.ToString());
                    iTimingTime = num;
                    this.timerTotalTime.Interval = 1000;
                    this.timerTotalTime.Start();
                }

                // The delegate is created on the first start. The stop branch and timer_TotalTime
                // reuse this same delegate.
                if (delegateUpdateButtonNumeric == null)
                {
                    delegateUpdateButtonNumeric = new UpdateButtonNumeric(procUpdateButtonNumeric);
                }

                String str = MultiLanguage.ConvertString("VideoReviewControl", "STOP_PLAY", "结束播放");
                bool bStart = true;
                // Invoke runs procUpdateButtonNumeric on the control's UI thread; it relabels the
                // button and locks the group editing controls while playing.
                this.Invoke(delegateUpdateButtonNumeric, new object[] { str, bStart });
                isPlay = false;
            }
            else
            {
                m_globalParam.monitors.closeAll();

                this.timerTotalTime.Stop();

                if (checkBoxIsCycle.Checked)
                {
                    this.timerCycle.Stop();
                    this.timerCycle.Interval = 1000;
                    // Resetting iIndex makes the next cycling run start at the first group.
                    iIndex = 0;
                }

                String str = MultiLanguage.ConvertString("VideoReviewControl", "START_PLAY", "开始播放");
                bool bStart = false;
                this.Invoke(delegateUpdateButtonNumeric, new object[] { str, bStart });
                isPlay = true;
            }
        }

        /// <summary>
        /// Counts the total play time down once per tick. At exactly 0 it does the same stop as a
        /// manual stop, so a total of 60 stops playback after the 60th tick.
        /// </summary>
        public void timer_TotalTime(Object myObject, EventArgs myEventArgs)
        {
            iTimingTime--;
            if (0 == iTimingTime)
            {
                m_globalParam.monitors.closeAll();

                this.timerTotalTime.Stop();

                if (checkBoxIsCycle.Checked)
                {
                    this.timerCycle.Stop();
                    this.timerCycle.Interval =1000;
                    iIndex = 0;
                }

                String str = MultiLanguage.ConvertString("VideoReviewControl", "START_PLAY", "开始播放");
                bool bStart = false;
                this.Invoke(delegateUpdateButtonNumeric, new object[] { str, bStart });
                isPlay = true;
            }
        }

        /// <summary>
        /// bStart true disables the cycle time, group edit buttons, cycle checkbox and total time
        /// input; false enables them again.
        /// </summary>
        private void procUpdateButtonNumeric(String str, bool bStart)
        {
            ViewGroup_CycleVideo.Text = str;

            if (bStart)
            {
                numericUpDownCycleTime.Enabled = false;
                ViewGroup_Delete.Enabled = false;
                ViewGroup_Apply.Enabled = false;
                ViewGroup_Create.Enabled = false;
                checkBoxIsCycle.Enabled = false;
                numericUpDownTotalTime.Enabled = false;
            }
            else
            {
                numericUpDownCycleTime.Enabled = true;
                ViewGroup_Delete.Enabled = true;
                ViewGroup_Apply.Enabled = true;
                ViewGroup_Create.Enabled = true;
                checkBoxIsCycle.Enabled = true;
                numericUpDownTotalTime.Enabled = true;
            }
        }

        /// <summary>
        /// Cycle tick. It sets the interval to iInterVal each time, so every tick after the first
        /// one-second tick comes at the configured spacing. With one group it opens that group and
        /// stops the timer. With more groups it opens them in turn and selects each in the combo
        /// box. For 3 groups, iIndex 0,1,2,3 gives 0,1,2,0.
        /// </summary>
        public void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            if (comboBoxReviewGroup.Items.Count <= 0)
            {
                return;
            }

            this.timerCycle.Interval = iInterVal;
            int num = comboBoxReviewGroup.Items.Count;
            if (1 == num)
            {
                string item = comboBoxReviewGroup.GetItemText(comboBoxReviewGroup.Items[0]);
                m_globalParam.reviewGroup.openReviewGroup(item);
                this.timerCycle.Stop();
            }
            else
            {
                int i = iIndex++ % num;

                string item = comboBoxReviewGroup.GetItemText(comboBoxReviewGroup.Items[i]);
                comboBoxReviewGroup.SelectedIndex = i;
                m_globalParam.reviewGroup.openReviewGroup(item);
            }
        }

        /// <summary>
        /// Returns -1 when there are no groups. Otherwise it returns the largest trailing digit
        /// among names made of the fixed group-name prefix plus one final character that IsNumber
        /// accepts, or 0 if none match. Only the last character is examined, so a name ending in
        /// "12" leaves "1" on the prefix and does not match. For example, items "&lt;prefix&gt;1",
        /// "&lt;prefix&gt;3" and "abc" give 3.
        /// </summary>
        private int comboBoxReviewGroup_NameLastMax()
        {
            if (comboBoxReviewGroup.Items.Count <= 0)
            {
                return -1;
            }

            int[] number = new int[comboBoxReviewGroup.Items.Count];

            for (int i = 0; i < comboBoxReviewGroup.Items.Count; i++)
            {
                number[i] = 0;
            }

            int max = -1;
            for (int i = 0; i < comboBoxReviewGroup.Items.Count; i++)
            {
                string name = comboBoxReviewGroup.Items[i].ToString().Substring(0, comboBoxReviewGroup.Items[i].ToString().Length - 1);
                string lastName = comboBoxReviewGroup.Items[i].ToString().Substring(comboBoxReviewGroup.Items[i].ToString().Length - 1, 1);

                bool bResult = IsNumber(lastName);

                if (name == "视频分组" && bResult)
                {
                    number[i] = int.Parse(lastName);
                    max = (max > number[i] ? max : number[i]);
                }
            }

            if (max != -1)
                return max;
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Accepts strings made only of digits, '.' and '-' that do not hold two dots or two minus
        /// signs and that match the real or integer pattern. For example, "7", "-3" and "1.5" pass,
        /// while "", "a" and "1.2.3" fail. The regexes are built again on every call.
        /// </summary>
        public bool IsNumber(string strNumber)
        {
            Regex objNotNumberPattern = new Regex("[^0-9.-]");
            Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
            Regex objTwoMinusPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");
            String strValidRealPattern = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
            String strValidIntegerPattern = "^([-]|[0-9])[0-9]*$";
            Regex objNumberPattern = new Regex("(" + strValidRealPattern + ")|(" + strValidIntegerPattern + ")");
            return !objNotNumberPattern.IsMatch(strNumber) && !objTwoDotPattern.IsMatch(strNumber) && !objTwoMinusPattern.IsMatch(strNumber) && objNumberPattern.IsMatch(strNumber);
        }

        public void AlertOutInitializeControl()
        {
            // Image order 0 on, 1 off, 2 flicker matches the combo item order below and the
            // iStatus values used when rows are built and edited.
            this.imglst_genre = new ImageList();                              //创建ImageList对象
            this.imglst_genre.Images.Add(Properties.Resources.AlertOutOpen);  //向ImageList添加第一张位图
            this.imglst_genre.Images.Add(Properties.Resources.AlertOutBreak); //向ImageList添加第二张位图
            this.imglst_genre.Images.Add(Properties.Resources.AlertOutTwinkle);//向ImageList添加第三张位图
            this.alertOutListViewAlert.SmallImageList = this.imglst_genre;     //设置alertOutListViewAlert的小图片列表imglst_genre

            strOn = MultiLanguage.ConvertString("VideoReviewControl", "ON", "通"); ;
            strOff = MultiLanguage.ConvertString("VideoReviewControl", "OFF", "断"); ;
            strFlicker = MultiLanguage.ConvertString("VideoReviewControl", "FLICKER", "闪烁"); ;
            this.comboBoxAlertOut.Items.Clear();//首先清空ComboBox控件中的项
            this.comboBoxAlertOut.Items.Add(strOn);
            this.comboBoxAlertOut.Items.Add(strOff);
            this.comboBoxAlertOut.Items.Add(strFlicker);
            // The combo box starts hidden and is shown only as an in-place editor over a row by
            // the mouse-up handler.
            this.comboBoxAlertOut.Visible = false;

            String aletmCarrier = MultiLanguage.ConvertString("VideoReviewControl", "ALARM_LAMP", "状态");
            String alermStatus = MultiLanguage.ConvertString("VideoReviewControl", "ALARM_STATE", "方式");
            String alermNumber = MultiLanguage.ConvertString("VideoReviewControl", "ALARM_NUMBER", "序号");
            String alemmAlias = MultiLanguage.ConvertString("VideoReviewControl", "ALARM_ALIAS", "别名");

            //设置报警输出列表
            alertOutListViewAlert.View = View.Details;
            alertOutListViewAlert.FullRowSelect = true;
            alertOutListViewAlert.GridLines = false;
            alertOutListViewAlert.FullRowSelect = true;
            alertOutListViewAlert.View = View.Details;
            alertOutListViewAlert.Scrollable = true;
            alertOutListViewAlert.MultiSelect = false;
            alertOutListViewAlert.HeaderStyle = ColumnHeaderStyle.Clickable;

            // Clear removes columns as well as items, so calling this again does not duplicate the
            // four columns.
            this.alertOutListViewAlert.Clear();
            this.alertOutListViewAlert.Columns.Add(aletmCarrier, 50, HorizontalAlignment.Center);
            this.alertOutListViewAlert.Columns.Add(alermStatus, 50, HorizontalAlignment.Center);
            this.alertOutListViewAlert.Columns.Add(alermNumber, 40, HorizontalAlignment.Center);
            this.alertOutListViewAlert.Columns.Add(alemmAlias, 100, HorizontalAlignment.Center);
            this.alertOutListViewAlert.Visible = true;
        }

        /// <summary>
        /// Opens the hidden combo box as an editor over column 1 of the clicked row and stores the
        /// row in lvItem for the later combo handlers. Clicks outside column 1 are ignored. With
        /// column widths of 50 and 50, only x from 50 to 100 opens the editor.
        /// </summary>
        private void alertOutListViewAlert_MouseUp(object sender, MouseEventArgs e)
        {
            lvItem = alertOutListViewAlert.GetItemAt(e.X, e.Y);    //当前项
            if (lvItem != null)
            {
                Rectangle rect = lvItem.Bounds;
                int w  = alertOutListViewAlert.Columns[0].Width;
                int w1 = w + alertOutListViewAlert.Columns[1].Width;

                if ((e.X < w) || (e.X > w1))
                {
                    return;
                }
                UpdateTimer(false);

                // The rect adjustments below set its width. Its X is then replaced outright,
                // placing the editor at the list's left edge plus the column 0 width.
                if (rect.Left + alertOutListViewAlert.Columns[0].Width < 0)
                {
                    return;
                }

                if (rect.Left < 0)
                {
                    if (rect.Left + alertOutListViewAlert.Columns[0].Width > alertOutListViewAlert.Width)
                    {
                        rect.Width = alertOutListViewAlert.Width;
                        rect.X     = 0;
                    }
                    else
                    {
                        rect.Width = alertOutListViewAlert.Columns[0].Width + rect.Left;
                        rect.X     = 2;
                    }
                }
                else
                {
                    if (alertOutListViewAlert.Columns[0].Width > alertOutListViewAlert.Width)
                    {
                        rect.Width = alertOutListViewAlert.Width;
                    }
                    else
                    {
                        rect.Width = alertOutListViewAlert.Columns[0].Width;
                        rect.X     = 2;
                    }
                }
                // The editor is offset by the list's Top and Left because its bounds are set from
                // the row rectangle, which is in list coordinates.
                rect.Y += alertOutListViewAlert.Top;
                rect.X += alertOutListViewAlert.Left;
                rect.X = alertOutListViewAlert.Left + w;  //得到组合框出现的x坐标
                comboBoxAlertOut.Bounds  = rect;
                comboBoxAlertOut.Text    = lvItem.SubItems[1].Text;  //可以清楚地看到组合框的位置在第二列，并显示正确的数据
                comboBoxAlertOut.Visible = true;     //组合框可见
                comboBoxAlertOut.BringToFront();
                comboBoxAlertOut.Focus();            //组合框捕获焦点

                // Blocks the UI thread for CNL_ON_AV milliseconds before arming
                // bFirstClickListCombox. The arming lets the next index change write through to
                // the device.
                Thread.Sleep(CNL_ON_AV);
                bFirstClickListCombox = true;
            }
        }

        private void alertOutListViewAlert_Click(object sender, EventArgs e)
        {
            comboBoxAlertOut.Visible = false;
        }

        /// <summary>
        /// Commits an edited status. It mirrors the combo text into the row and updates the row
        /// icon. It then writes the status into the stored alert-out settings for that row and
        /// sends them to the PU, using the row index as the device number. The flag is cleared on
        /// every path after the check, so each opened editor commits at most one change.
        /// </summary>
        private void comboBoxAlertOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bFirstClickListCombox)
            {
                return;
            }

            lvItem.SubItems[1].Text = comboBoxAlertOut.Text;     //结果显示在listview中
            comboBoxAlertOut.Visible = false;                    //不可见

            if (0 == alertOutListViewAlert.Items.Count)
            {
                return;
            }
            int lvIndex = -1;
            try
            {
                // Reading SelectedItems[0] throws when no row is selected; the catch treats that
                // as nothing to commit.
                lvIndex = alertOutListViewAlert.SelectedItems[0].Index;//选中的项索引
            }
            catch
            {
                bFirstClickListCombox = false;
                return;
            }

            if (lvIndex < 0)
            {
                bFirstClickListCombox = false;
                return;
            }

            if (arrAlertOutInfo[lvIndex] == null)
            {
                String str = MultiLanguage.ConvertString("VideoReviewControl", "EMPTY_DATA", "所选项数据为空");

                bFirstClickListCombox = false;
                return;
            }

            // Combo index 0 to 2 is used directly as both the row image index and the alert-out
            // iStatus.
            var iSelectValue = comboBoxAlertOut.SelectedIndex;
            switch (iSelectValue)
            {
                case 0: alertOutListViewAlert.Items[lvIndex].ImageIndex = 0; break;
                case 1: alertOutListViewAlert.Items[lvIndex].ImageIndex = 1; break;
                case 2: alertOutListViewAlert.Items[lvIndex].ImageIndex = 2; break;
            }
            GARNEMEX_PUCFG_AlertOut AlertOut = (GARNEMEX_PUCFG_AlertOut)arrAlertOutInfo[lvIndex];//选中的项
            AlertOut.iStatus = iSelectValue;//设定的状态

            // Copies the settings into an unmanaged buffer the size of the structure for the SDK
            // call. The PU id is passed as UTF-8 bytes.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_AlertOut)));
            Marshal.StructureToPtr(AlertOut, ptr, false);
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuSetPuAlertOut(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                  Encoding.UTF8.GetBytes(AlertPu.id), lvIndex, ptr)) == false)
            {
                String str = MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONF_ALERT_OUT_FAIL", "配置报警输出设置失败");
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(str), CuToInterface.SHOW_MSG_TYPE.SHOW);
                Marshal.FreeHGlobal(ptr);
            }
            bFirstClickListCombox = false;
        }

        /// <summary>
        /// Mirrors the combo text into the stored row only while that row is still selected, then
        /// hides the editor.
        /// </summary>
        private void comboBoxAlertOut_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!lvItem.Selected)
            {
                return;
            }

            lvItem.SubItems[1].Text   = comboBoxAlertOut.Text;   //结果显示在listview中
            comboBoxAlertOut.Visible  = false;                   //不可见
        }

        /// <summary>
        /// Enter hides the editor. Escape sets the combo text to the row's first-column text, which
        /// UpdateAlertOutListView leaves empty, and hides the editor. Neither key changes the list
        /// cell here.
        /// </summary>
        private void comboBoxAlertOut_KeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;
            switch (ch)
            {
                case '\r':
                    comboBoxAlertOut.Visible = false;
                    break;
                case (char)System.Windows.Forms.Keys.Escape:
                    comboBoxAlertOut.Text     = lvItem.Text;
                    comboBoxAlertOut.Visible  = false;
                    break;
            }
        }

        /// <summary>
        /// Clears rows and stored settings together, so row indexes keep matching arrAlertOutInfo
        /// indexes.
        /// </summary>
        private void CleanAlertListView()
        {
            this.alertOutListViewAlert.Items.Clear();
            this.arrAlertOutInfo.Clear();
        }

        /// <summary>
        /// Sets bClickForDeviceInfo to 1 and queues an immediate device-info query for the PU
        /// through garnemexSession.getPuDeviceInfo. OnGetDeviceInfoForAlertOut sets the flag back
        /// to 0.
        /// </summary>
        private void getPuDeviceInfo(Pu pu)
        {
            bClickForDeviceInfo = 1;

            NetCommand netCmd = new NetCommand();
            netCmd.commandData  = pu;
            netCmd.pu = pu;
            netCmd.sendFunction = m_globalParam.garnemexSession.getPuDeviceInfo;
            netCmd.commandType  = (int)NetCommand.NetCmdType.CMD_TYPE_PU_CFG;
            netCmd.commandOper  = (int)NetCommand.NetCmd.CMD_PU_CFG.CMD_CFGTYPE_DEVICEINFO;
            m_globalParam.netCmdSender.sendCmdImmediate(netCmd);
        }

        /// <summary>
        /// 得到报警输出属性
        /// </summary>
        public void OnGetDeviceInfoForAlertOut(Pu pu)
        {
            // Resets the request flag first, so it is cleared even on the early returns below.
            bClickForDeviceInfo = 0;

            if (pu == null)
            {
                String strMsg = MultiLanguage.ConvertString("VideoReviewControl", "FAILED_GET_PUINFO", "获取PU信息失败");
                return;
            }
            // A result for a PU other than CurrentPu is reported on labelResult and dropped.
            if (!pu.id.Equals(CurrentPu.id))
            {
                labelResult.Text = "查询失败";
                return;
            }
            // With zero alert-out devices it returns before clearing arrAlertOutInfo or changing
            // AlertPu.
            if (0 == pu.alertOut.DeviceCount)
            {
                return;
            }
            arrAlertOutInfo.Clear();
            
            AlertPu = pu;      
            // Queues one getAlertOut command per device, with the device index in commandData, for
            // example three commands with 0, 1 and 2 when DeviceCount is 3.
            for (int device = 0; device < AlertPu.alertOut.DeviceCount; device++)
            {
                NetCommand netCmd = new NetCommand();
                netCmd.commandData  = device;

                netCmd.pu = AlertPu;
                netCmd.sendFunction = getAlertOut;

                netCmd.commandType = (int)NetCommand.NetCmdType.CMD_TYPE_MYO;
                netCmd.commandOper = -2;

                m_globalParam.netCmdSender.sendCmdImmediate(netCmd);
            }
            Thread.Sleep(1);

            // Sets the refresh timer's interval to 6000 ms; starting the timer is not done here.
            timerAlertOutInfo.Interval = 6000;
        }
        /// <summary>
        /// Send function run by the command sender for each queued device. It asks the SDK for that
        /// device's alert-out settings on the PU's own session. It returns 10002 after showing a
        /// message when the SDK call fails, and 10001 otherwise, including when there is no default
        /// session and no call is made.
        /// </summary>
        private object getAlertOut(object obj)
        {
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                NetCommand netCmd = (NetCommand)obj;
                var device = (int)netCmd.commandData;

                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuAlertOut(m_globalParam.garnemexSdkHandle,
                    netCmd.pu.parent.session, Encoding.UTF8.GetBytes(netCmd.pu.id), device)))
                {
                    String str = MultiLanguage.ConvertString("SHOW_BOX_MSG", "GET_ALERT_OUT_INFO_FAIL", "获取报警输出信息失败");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(str), CuToInterface.SHOW_MSG_TYPE.SHOW);

                    return 10002;
                }
            }
            return 10001;
        }

        /// <summary> 定时时间查询报警输出信息 </summary>
        public void AlertOutInfoTimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            // UpdateTimer has an empty body, so this early return only skips the refresh.
            if ((AlertPu == null) || (AlertPu.alertOut.DeviceCount <= 0))
            {
                UpdateTimer(false);
                return;
            }
            // Clears rows and stored settings before querying, so the list is rebuilt from the new
            // results.
            CleanAlertListView();

            // Unlike OnGetDeviceInfoForAlertOut, this loop calls the SDK directly on the timer's
            // thread and pauses CNL_ON_AV milliseconds between devices. The first failure shows a
            // message and ends the loop, so later devices are not queried in that tick.
            for (int device = 0; device < AlertPu.alertOut.DeviceCount; device++)
            {
                NetCommand netCmd = new NetCommand();
                netCmd.commandData  = device;
                netCmd.pu           = AlertPu;
                netCmd.commandType  = (int)NetCommand.NetCmdType.CMD_TYPE_MYO;
                netCmd.commandOper  = -2;

                var iDevice = (int)netCmd.commandData;
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuAlertOut(m_globalParam.garnemexSdkHandle,
                    netCmd.pu.parent.session, Encoding.UTF8.GetBytes(netCmd.pu.id), iDevice)))
                {
                    String str = MultiLanguage.ConvertString("SHOW_BOX_MSG", "GET_ALERT_OUT_INFO_FAIL", "获取报警输出信息失败");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(str), CuToInterface.SHOW_MSG_TYPE.SHOW);

                    String strMsg = MultiLanguage.ConvertString("VideoReviewControl", "FAILED_SEND_COMMAND", "发送报警输出命令失败");
                    return;
                }
                Thread.Sleep(CNL_ON_AV);
            }
        }

        /// <summary> 显示报警输出信息 </summary>
        public void UpdateAlertOutListView(Pu pu, int device, GARNEMEX_PUCFG_AlertOut alertOut)
        {
            // Results for a PU other than CurrentPu are reported as a failed query. Results for a
            // PU other than AlertPu, or with a negative device, are dropped silently.
            if (!CurrentPu.id.Equals(pu.id))
            {
                labelResult.Text = "查询失败";
                return;
            }
            if ((!AlertPu.id.Equals(pu.id)) || (device < 0))
            {
                return;
            }
            //设置查看结果
            String strResult      = MultiLanguage.ConvertString("VideoReviewControl", "QUERYSUCCESS", "查询成功");
            labelResult.Text      = strResult;
            ListViewItem lvi = new ListViewItem();
            lvi.SubItems.Clear();
            lvi.SubItems[0].Text = "";

            // Settings are appended in arrival order, the same order rows are added, so the editor
            // can find a row's settings by its index.
            arrAlertOutInfo.Add(alertOut);       //通道的属性列表
            // Status 0, 1 and 2 choose the icon, the translated mode text and the alias field:
            // szOnName, szOffName or szFlicker. The device number fills the third column.
            switch (alertOut.iStatus)
            {
                case 0:      //常开报警
                    lvi.ImageIndex = 0;
                    lvi.SubItems.Add(strOn);
                    lvi.SubItems.Add(device.ToString());
                    lvi.SubItems.Add(alertOut.szOnName);
                    alertOutListViewAlert.Items.Add(lvi);
                    break;
                case 1:      //常闭报警
                    lvi.ImageIndex = 1;
                    lvi.SubItems.Add(strOff);
                    lvi.SubItems.Add(device.ToString());
                    lvi.SubItems.Add(alertOut.szOffName);
                    alertOutListViewAlert.Items.Add(lvi);
                    break;
                case 2:      //闪烁报警
                    lvi.ImageIndex = 2;
                    lvi.SubItems.Add(strFlicker);
                    lvi.SubItems.Add(device.ToString());
                    lvi.SubItems.Add(alertOut.szFlicker);
                    alertOutListViewAlert.Items.Add(lvi);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Empty body; calls from the mouse-up handler and the refresh timer have no effect.
        /// </summary>
        public void UpdateTimer(bool bState)
        {
        }

        /// <summary>
        /// Disposes the refresh timer and clears the rows and both labels. arrAlertOutInfo and
        /// AlertPu are left unchanged.
        /// </summary>
        public void ClearAlertOutList()
        {
            timerAlertOutInfo.Dispose();
            this.alertOutListViewAlert.Items.Clear();
            this.labelDisplay.Text = "";
            this.labelResult.Text = "";
        }
    }
}
