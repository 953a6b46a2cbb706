/*
 * Builds one alarm linkage action (AlarmAction) for batch rule setup. Inital creates the per-type
 * settings controls and must run before the form loads, because Load calls ChangeLanguage, which
 * refills the type combo and selects index 0, firing comboBoxType_SelectedIndexChanged. That
 * handler relabels or hides the shared channel-number box and swaps the matching settings control
 * into panelContainer. The caller then reads Action, which combines the common count, delay and
 * interval values, the channel number and the shown control's settings into a typed action struct,
 * or returns null after showing a message when the input cannot be used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlarmAction = SelraRix.AlarmEventAction.AlarmAction;
using SelraRix;

namespace ElleVo.AlarmEventManager
{
    /// <summary>
    /// 为批量设置联动规则建立一条联动动作。
    /// </summary>
    public partial class FormCreateActionForBatch : Form
    {
        /// <summary>
        /// Settings controls created once in Inital and reused; switching types only removes them
        /// from the panel, so each instance keeps what the user entered in it.
        /// </summary>
        UserControlActionPuRecord m_actionPuRecord;
        UserControlActionAlertOut m_actionAlertOut;
        UserControlActionSnapshot m_actionSnapshot;
        UserControlActionEventRec m_actionEventRec;
        UserControlActionOpenDialog m_actionOpenDialog;
        /// <summary>
        /// Passed to the snapshot, event record and open-dialog settings controls when Inital
        /// creates them.
        /// </summary>
        private ManagerGlobalParam m_globalParam;

        /// <summary>
        /// Combo indices used by both switches in comboBoxType_SelectedIndexChanged and by Action;
        /// they must follow the order of the seven items that ChangeLanguage adds.
        /// </summary>
        private const int COMBO_IDX_PU_RECORD = 0;
        private const int COMBO_IDX_ALERT_OUT = 1;
        private const int COMBO_IDX_SNAPSHOT = 2;
        private const int COMBO_IDX_EVENT_RECORD = 3;
        private const int COMBO_IDX_OPENDIALOG = 4;
        private const int COMBO_IDX_OPENDIALOGGPS = 5;
        private const int COMBO_IDX_OPENTALKING = 6;
        public FormCreateActionForBatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化各联动动作的配置控件。
        /// </summary>
        /// <param name="globalParam">前端的全局变量。</param>
        public void Inital(ManagerGlobalParam globalParam)
        {
            this.m_globalParam = globalParam;

            // The record and alarm-output controls take no global parameters; the other three
            // receive m_globalParam.
            m_actionPuRecord = new UserControlActionPuRecord();
            m_actionAlertOut = new UserControlActionAlertOut();
            m_actionSnapshot = new UserControlActionSnapshot(m_globalParam);
            m_actionEventRec = new UserControlActionEventRec(m_globalParam);
            m_actionOpenDialog = new UserControlActionOpenDialog(m_globalParam);

        }
        /// <summary>
        /// Shows or hides the channel-number label and box, sets the label text, and resets the box
        /// to "0" on every type change, so a number typed for one type is not carried into the
        /// next.
        /// </summary>
        private void SetChannelNumberCtrlVisible(bool bVisible, string labelText)
        {
            labelChannelNumber.Visible = bVisible;
            digitTextBoxChannelNumber.Visible = bVisible;
            labelChannelNumber.Text = labelText;
            digitTextBoxChannelNumber.Text = "0";
        }

        /// <summary>
        /// Sizes the panel to the control's height, or to 0 when null, then adds the control; the
        /// caller clears the panel first so only one settings control is present at a time.
        /// </summary>
        private void resizeAndShowContainerPanel(Control control)
        {
            if (control == null)
            {
                panelContainer.Height = 0;
            }
            else
            {
                panelContainer.Height = control.Height;
            }
            panelContainer.Controls.Add(control);
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelContainer.Controls.Clear();

            // First switch picks the channel box label: channel number for record, event record
            // and open dialog, alarm output number, or video input number; GPS and talking hide
            // the box because Action sets their channel index itself.
            switch (comboBoxType.SelectedIndex)
            {
                case COMBO_IDX_EVENT_RECORD:
                case COMBO_IDX_OPENDIALOG:
                case COMBO_IDX_PU_RECORD:
                    {
                        string labelText = MultiLanguage.ConvertString("FormCreateActionForBatch", "strChannelNumber", "通道号：");
                        SetChannelNumberCtrlVisible(true, labelText);
                    }
                    break;
                case COMBO_IDX_ALERT_OUT:
                    {
                        string labelText = MultiLanguage.ConvertString("FormCreateActionForBatch", "strAlertOutNumber", "报警输出号：");
                        SetChannelNumberCtrlVisible(true, labelText);
                    }
                    break;
                case COMBO_IDX_SNAPSHOT:
                    {
                        string labelText = MultiLanguage.ConvertString("FormCreateActionForBatch", "strVideoInNumber", "视频输入号：");
                        SetChannelNumberCtrlVisible(true, labelText);
                    }
                    break;
                case COMBO_IDX_OPENDIALOGGPS:
                case COMBO_IDX_OPENTALKING:
                    {
                        SetChannelNumberCtrlVisible(false, string.Empty);
                    }
                    break;
                default:
                    break;
            }

            // Second switch shows the settings control. The three dialog types share
            // m_actionOpenDialog, so its options are toggled each time: save data and direction
            // for open dialog, save data only for GPS, neither for talking. Any index without a
            // case, such as -1, collapses the panel to height 0.
            switch (comboBoxType.SelectedIndex)
            {
                case COMBO_IDX_PU_RECORD:
                    resizeAndShowContainerPanel(m_actionPuRecord);
                    break;
                case COMBO_IDX_ALERT_OUT:
                    resizeAndShowContainerPanel(m_actionAlertOut);
                    break;
                case COMBO_IDX_SNAPSHOT:
                    resizeAndShowContainerPanel(m_actionSnapshot);
                    break;
                case COMBO_IDX_EVENT_RECORD:
                    resizeAndShowContainerPanel(m_actionEventRec);
                    break;
                case COMBO_IDX_OPENDIALOG:
                    m_actionOpenDialog.IsVisibleSaveData(true);
                    m_actionOpenDialog.IsVisibleChannelDirection(true);
                    resizeAndShowContainerPanel(m_actionOpenDialog);
                    break;
                case COMBO_IDX_OPENDIALOGGPS:
                    m_actionOpenDialog.IsVisibleSaveData(true);
                    m_actionOpenDialog.IsVisibleChannelDirection(false);
                    resizeAndShowContainerPanel(m_actionOpenDialog);
                    break;
                case COMBO_IDX_OPENTALKING:
                    m_actionOpenDialog.IsVisibleSaveData(false);
                    m_actionOpenDialog.IsVisibleChannelDirection(false);
                    resizeAndShowContainerPanel(m_actionOpenDialog);
                    break;

                default:
                    resizeAndShowContainerPanel(null);
                    break;
            }
        }


        /// <summary>
        /// Parses the channel box as an int; any text int.Parse rejects (empty, non-digits, out of
        /// int range) yields 0. For example "12" gives 12 and "" gives 0.
        /// </summary>
        public int ChannelInfo
        {
            get
            {
                try
                {
                    return int.Parse(this.digitTextBoxChannelNumber.Text);
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Builds a new AlarmAction on each read from the current controls. Returns null when no
        /// known type is selected or validation fails (no file server for event record, empty user
        /// ID for the three dialog types); the message box is shown here, so a caller only needs to
        /// check for null.
        /// </summary>
        public AlarmAction Action
        {
            get
            {
                AlarmAction action = new AlarmAction();

                // Decimal values are cast to int; the designer limits the count to 1..1000 and
                // delay and interval to 0..60000 milliseconds, so the casts stay in range.
                action.iCount = (int)this.numericUpDownTimes.Value;
                action.iDelay = (int)this.numericUpDownDelay.Value;
                action.iInterval = (int)this.numericUpDownInterval.Value;
                // Channel-based cases overwrite this with the raw box text, so non-numeric text is
                // kept here while iIndex falls back to 0 through ChannelInfo.
                action.channelInfo = string.Empty;

                switch (this.comboBoxType.SelectedIndex)
                {
                    case COMBO_IDX_PU_RECORD:
                        action.actionType = SelraRix.GARNEMEX_Type.GARNEMEX_EVENT_ACTION_CU2PU_RECORD;
                        // type holds the localized display name, while actionType holds the
                        // GARNEMEX constant that selects which struct is stored in action.
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "录像");
                        SelraRix.GARNEMEX_Event_Action_PURecord stPURecord = new SelraRix.GARNEMEX_Event_Action_PURecord();
                        stPURecord.iIndex = ChannelInfo;
                        stPURecord.iPostRecord = m_actionPuRecord.AfterAlarmRecordSecond;
                        stPURecord.iPreRecord = m_actionPuRecord.PreAlarmRecordSecond;
                        action.channelInfo = this.digitTextBoxChannelNumber.Text;
                        action.action = stPURecord;
                        break;
                    case COMBO_IDX_ALERT_OUT:
                        action.actionType = SelraRix.GARNEMEX_Type.GARNEMEX_EVENT_ACTION_CU2PU_ALERTOUT;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "报警输出");
                        SelraRix.GARNEMEX_Event_Action_AlertOut stAlertOut = new SelraRix.GARNEMEX_Event_Action_AlertOut();
                        stAlertOut.bAction = m_actionAlertOut.DeviceOpen ? 0 : 1;
                        stAlertOut.iIndex = ChannelInfo;
                        action.channelInfo = this.digitTextBoxChannelNumber.Text;
                        action.action = stAlertOut;
                        break;
                    case COMBO_IDX_SNAPSHOT:
                        action.actionType = SelraRix.GARNEMEX_Type.GARNEMEX_EVENT_ACTION_CU2PU_SNAPSHOT;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "抓拍");
                        SelraRix.GARNEMEX_Event_Action_Snapshot stSnapshot = new SelraRix.GARNEMEX_Event_Action_Snapshot();

                        // Boolean settings are stored as 1 or 0 ints in the struct.
                        stSnapshot.bAttach = m_actionSnapshot.SendAttach ? 1 : 0;
                        stSnapshot.iIndex = ChannelInfo;
                        stSnapshot.iDuration = m_actionSnapshot.DuringTime;
                        stSnapshot.bLocal = m_actionSnapshot.LocalSave ? 1 : 0;
                        stSnapshot.bUpload = m_actionSnapshot.Upload2Nru ? 1 : 0;
                        stSnapshot.bEmail = m_actionSnapshot.SendEmail ? 1 : 0;
                        stSnapshot.szNRUID = m_actionSnapshot.UploadNru.id;

                        stSnapshot.bAttach = m_actionSnapshot.SendAttach ? 1 : 0;
                        // Receiver, copy, blind-copy addresses and title are copied only when
                        // email sending is on; otherwise stEmail stays as the new struct created
                        // it.
                        if (m_actionSnapshot.SendEmail)
                        {
                            stSnapshot.stEmail.szReceiverAddr = m_actionSnapshot.EmailAddr;
                            stSnapshot.stEmail.sCcAddr = m_actionSnapshot.Copy2Addr;
                            stSnapshot.stEmail.sBccAddr = m_actionSnapshot.SilentCopy2Addr;
                            stSnapshot.stEmail.szTitle = m_actionSnapshot.EmailText;
                        }
                        action.channelInfo = this.digitTextBoxChannelNumber.Text;
                        action.action = stSnapshot;

                        break;
                    case COMBO_IDX_EVENT_RECORD:
                        // Checked before Nru.id is read below; without a file server the action
                        // cannot be built.
                        if (m_actionEventRec.Nru == null)
                        {
                            CuToInterface.showWinMsgBox(
                                MultiLanguage.ConvertString("UserControlActionEventRec", "strNoFileServer", "没有可用的文件服务器"),
                                MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                            return null;
                        }
                        action.actionType = SelraRix.GARNEMEX_Type.GARNEMEX_EVENT_ACTION_CU2NRU_EVETNREC;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "平台录像");

                        SelraRix.GARNEMEX_Event_Action_EventRecord stEventRec = new SelraRix.GARNEMEX_Event_Action_EventRecord();
                        stEventRec.iIndex = ChannelInfo;
                        stEventRec.szNRUID = m_actionEventRec.Nru.id;
                        stEventRec.iFileLen = m_actionEventRec.RecordLength;
                        action.channelInfo = this.digitTextBoxChannelNumber.Text;
                        action.action = stEventRec;
                        break;
                    case COMBO_IDX_OPENDIALOG:
                        action.actionType = SelraRix.GARNEMEX_Type.GARNEMEX_EVENT_ACTION_CU2CU_OPENDIALOG;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开会话");
                        SelraRix.GARNEMEX_Event_Action_OpenDialog stOpenDialog = new SelraRix.GARNEMEX_Event_Action_OpenDialog();
                        // A null or empty user ID aborts with a message; the GPS and talking cases
                        // repeat the same check.
                        if (m_actionOpenDialog.szUserID == null || m_actionOpenDialog.szUserID == "")
                        {
                            CuToInterface.showWinMsgBox(
                                MultiLanguage.ConvertString("FormCreateAction", "strUserIdNotNull", "用户ID不能为空"),
                                MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                            return null;
                        }
                        stOpenDialog.szUserID = m_actionOpenDialog.szUserID;
                        stOpenDialog.iChannelIndex = ChannelInfo;
                        stOpenDialog.bRecord = m_actionOpenDialog.bSaveData ? 1 : 0;
                        stOpenDialog.iStreamIndex = -1;
                        // Direction starts at 8 + 2 = 10, then is masked by the control's
                        // AVStreamDir so only bits set in both remain: AVStreamDir 2 gives 2, 15
                        // gives 10, 1 gives 0.
                        stOpenDialog.iAVStreamDir = 0;
                        stOpenDialog.iAVStreamDir += 8;
                        stOpenDialog.iAVStreamDir += 2;
                        //由配置界面决定音视频方向
                        stOpenDialog.iAVStreamDir = stOpenDialog.iAVStreamDir & m_actionOpenDialog.AVStreamDir;
                        action.channelInfo = this.digitTextBoxChannelNumber.Text;
                        action.action = stOpenDialog;
                        break;
                    case COMBO_IDX_OPENDIALOGGPS:
                        action.actionType = SelraRix.GARNEMEX_Type.GARNEMEX_EVENT_ACTION_CU2CU_OPENDIALOG;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开GPS");
                        SelraRix.GARNEMEX_Event_Action_OpenDialog stOpenDialogGPS = new SelraRix.GARNEMEX_Event_Action_OpenDialog();
                        if (m_actionOpenDialog.szUserID == null || m_actionOpenDialog.szUserID == "")
                        {
                            CuToInterface.showWinMsgBox(
                                MultiLanguage.ConvertString("FormCreateAction", "strUserIdNotNull", "用户ID不能为空"),
                                MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                            return null;
                        }
                        stOpenDialogGPS.szUserID = m_actionOpenDialog.szUserID;
                        // GPS ignores the hidden channel box and uses the fixed
                        // GARNEMEX_AVSTREAM_CH_INDEX_POS channel; channelInfo is set to that
                        // value's string so both fields agree.
                        stOpenDialogGPS.iChannelIndex = SelraRix.GARNEMEX_Type.GARNEMEX_AVSTREAM_CH_INDEX_POS;
                        stOpenDialogGPS.bRecord = m_actionOpenDialog.bSaveData ? 1 : 0;
                        stOpenDialogGPS.iStreamIndex = -1;
                        // Direction is fixed at 32 and, unlike open dialog, is not masked by the
                        // settings control.
                        stOpenDialogGPS.iAVStreamDir = 0;
                        stOpenDialogGPS.iAVStreamDir += 32;
                        action.channelInfo = SelraRix.GARNEMEX_Type.GARNEMEX_AVSTREAM_CH_INDEX_POS.ToString();
                        action.action = stOpenDialogGPS;
                        break;

                    case COMBO_IDX_OPENTALKING:
                        action.actionType = SelraRix.GARNEMEX_Type.GARNEMEX_EVENT_ACTION_CU2CU_OPENDIALOG;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开对讲");
                        SelraRix.GARNEMEX_Event_Action_OpenDialog stOpenDialogTalking = new SelraRix.GARNEMEX_Event_Action_OpenDialog();
                        if (m_actionOpenDialog.szUserID == null || m_actionOpenDialog.szUserID == "")
                        {
                            CuToInterface.showWinMsgBox(
                                MultiLanguage.ConvertString("FormCreateAction", "strUserIdNotNull", "用户ID不能为空"),
                                MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                            return null;
                        }
                        stOpenDialogTalking.szUserID = m_actionOpenDialog.szUserID;
                        // Talking never records and always uses channel 0 with direction 8 + 4 =
                        // 12, whatever the hidden channel box or the save-data option holds.
                        stOpenDialogTalking.bRecord = 0;
                        stOpenDialogTalking.iStreamIndex = -1;
                        stOpenDialogTalking.iAVStreamDir = 0;
                        stOpenDialogTalking.iAVStreamDir += 8;
                        stOpenDialogTalking.iAVStreamDir += 4;
                        stOpenDialogTalking.iChannelIndex = 0;
                        action.channelInfo = 0.ToString();
                        action.action = stOpenDialogTalking;
                        break;

                    default:
                        // Reached when SelectedIndex is -1 or outside the seven known items.
                        return null;
                }
                return action;
            }
        }

        /// <summary>
        /// Localizes the form on first show; this also selects the first action type through
        /// ChangeLanguage.
        /// </summary>
        private void FormCreateActionForBatch_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// 更改语言。
        /// </summary>
        public virtual void ChangeLanguage()
        {
            // Runs before the tooltips below are set, so they copy whatever label text it leaves.
            MultiLanguage.ReadConvertString(this);

            // Replaces the designer's item list with seven localized items whose order must match
            // the COMBO_IDX constants. Setting SelectedIndex to 0 then fires
            // comboBoxType_SelectedIndexChanged and shows the record settings, which is why Inital
            // must have run first.
            comboBoxType.Items.Clear();
            comboBoxType.Items.AddRange(new object[]{
            MultiLanguage.ConvertString("FormCreateAction", "strRecord", "录像"),
            MultiLanguage.ConvertString("FormCreateAction", "strAlermOut", "报警输出"),
            MultiLanguage.ConvertString("FormCreateAction", "strSnapped", "抓拍"),
            MultiLanguage.ConvertString("FormCreateAction", "strPTZRecord", "平台录像"),
            MultiLanguage.ConvertString("FormCreateAction", "strOpenDialog", "打开会话"),
           MultiLanguage.ConvertString("FormCreateAction", "strOpenDialogGPS", "打开GPS"),
             MultiLanguage.ConvertString("FormCreateAction", "strOpenTalking", "打开对讲")});
            comboBoxType.SelectedIndex = 0;

            // Tooltips repeat the current text of the three longer labels.
            toolTip1.SetToolTip(this.labelInterval, this.labelInterval.Text);
            toolTip1.SetToolTip(this.labelDelay, this.labelDelay.Text);
            toolTip1.SetToolTip(this.labelTime, this.labelTime.Text);
            // Applied last, after the item list and label texts are set.
            MultiLanguage.ChangeFont(this);
        }
    }
}
