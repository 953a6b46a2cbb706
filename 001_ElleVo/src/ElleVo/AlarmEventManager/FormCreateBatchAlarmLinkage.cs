/*
 * Walks the user through three pages hosted in one panel: name and schedule, device choice, and
 * event sources with actions. When the dialog is closed with OK, it packs the collected settings
 * into a GARNEMEX_Event_LinkAction in unmanaged memory and passes it to
 * BVSDKAdapter.ManagedLayer_EventAddLinkAction. Inital must run first: it creates the three page
 * controls, hands the shared ManagerGlobalParam to two of them and shows the first page. The Next
 * and Previous handlers swap the page in panelContainer and keep m_currentStep in step with it,
 * checking each page before moving on. The closing handler validates the last page, builds source
 * and action arrays either once for all devices or once per selected device, and cancels the close
 * when validation or the SDK call fails.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.AlarmEventAction;
using ElleVo.CustomControls;

namespace ElleVo.AlarmEventManager
{
    /// <summary>
    /// This is a three-step wizard (basic settings, devices, sources and actions) that builds one
    /// GARNEMEX_Event_LinkAction and sends it through BVSDKAdapter when the dialog closes with OK.
    /// </summary>
    public class FormCreateBatchAlarmLinkage : Form
    {
        /// <summary>
        /// Shared application state. It supplies alarmEventAction for the duplicate-name check, and
        /// the SDK handle and default session used when the linkage is sent.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// First page: name, enable flag, begin and end times, weekly time slices and event
        /// interval. The closing handler reads all of these back.
        /// </summary>
        private UserControlBasicInfo m_basicInfo;
        /// <summary>
        /// Second page: the device tree. Its selection decides whether the closing handler builds
        /// one shared set of sources and actions or one set per selected device.
        /// </summary>
        private UserControlSelectPu m_selectPu;
        // 报警联动来源和动作设置界面       
        private UCEventSourceAndAction m_eventSourceAndAction;
        /// <summary>
        /// Index of the page currently shown in panelContainer. Only the Next and Previous handlers
        /// change it, and both compare it with the three constants below.
        /// </summary>
        private int m_currentStep = 0;
        /// <summary>
        /// Page indexes in wizard order. Next moves up from 0 to 2 and Previous moves down by one,
        /// so the values must stay consecutive.
        /// </summary>
        private const int BASIC_INFO_STEP = 0;
        private const int SELECT_PU_STEP = 1;
        private const int SOURCE_ACTION = 2;
        public FormCreateBatchAlarmLinkage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Must be called before the form is shown. The page fields stay null until here, and the
        /// Next, Previous, closing and query methods dereference them. The basic-info page does not
        /// receive the global parameter; only the device and source/action pages do. It ends by
        /// filling the device tree through RefreshInterface.
        /// </summary>
        public void Inital(ManagerGlobalParam globalParam)
        {
            this.m_globalParam = globalParam;
            this.m_basicInfo = new UserControlBasicInfo();
            this.m_selectPu = new UserControlSelectPu();
            this.m_eventSourceAndAction = new UCEventSourceAndAction();

            this.m_selectPu.SetGlobalParam(this.m_globalParam);
            this.m_eventSourceAndAction.SetGlobalParam(this.m_globalParam);

            this.m_basicInfo.Dock = DockStyle.Fill;
            this.panelContainer.Controls.Add(this.m_basicInfo);

            this.m_currentStep = FormCreateBatchAlarmLinkage.BASIC_INFO_STEP;

            this.RefreshInterface();
        }
        /// <summary>
        /// Replaces only the form's own reference. The page controls keep the object they were
        /// given in Inital.
        /// </summary>
        public void SetGlobalParam(ManagerGlobalParam globalParam)
        {
            this.m_globalParam = globalParam;
        }
        /// <summary>
        /// Reloads the device tree on the device page. The null check makes this a no-op if Inital
        /// has not run yet.
        /// </summary>
        public void RefreshInterface()
        {
            if (this.m_selectPu != null)
            {
                this.m_selectPu.ShowPuTreeList();
            }
        }
        /// <summary>
        /// Forwards a session loss to the device page, and does nothing before Inital has created
        /// it.
        /// </summary>
        public void onSessionDisconnect()
        {
            if (this.m_selectPu != null)
            {
                this.m_selectPu.onSessionDisconnect();
            }
        }
        /// <summary>
        /// Both queries pass straight through to the device page and need Inital to have run.
        /// </summary>
        public bool IsSelectedAllPuNodes()
        {
            return this.m_selectPu.IsSelectedAllPuNodes();
        }
        public ArrayList GetSelectedPuNodes()
        {
            return this.m_selectPu.GetSelectedPuNodes();
        }

        /// <summary>
        /// Steps back one page. From the source/action page it shows the device page again,
        /// re-enables Next and disables OK, since OK belongs only to the last page. From the device
        /// page it shows the basic page and disables Previous. The page objects are kept rather
        /// than recreated, so values already entered survive going back.
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.m_currentStep--;
            // The panel is emptied before a page is added, so it hosts one page at a time.
            this.panelContainer.Controls.Clear();
            if (this.m_currentStep == FormCreateBatchAlarmLinkage.BASIC_INFO_STEP)
            {
                this.m_basicInfo.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(this.m_basicInfo);
                this.buttonPrev.Enabled = false;
            }
            else if (this.m_currentStep == FormCreateBatchAlarmLinkage.SELECT_PU_STEP)
            {
                this.m_selectPu.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(this.m_selectPu);
                this.buttonNext.Enabled = true;
                this.buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// Checks the current page before moving forward. Every failed check returns before
        /// m_currentStep is incremented, so the counter stays on the page still shown. For example,
        /// on page 0 with a valid, unused name the device page appears and the step becomes 1. On
        /// page 1 with no device ticked, a message box appears and the step stays 1.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (this.m_currentStep == FormCreateBatchAlarmLinkage.BASIC_INFO_STEP)
            {
                if (!this.m_basicInfo.checkValid())
                {
                    return;
                }

                // getLinkAction is called only for its out flag, which reports whether a linkage
                // with this name already exists. Its return value is discarded.
                bool isexsit_alarm_name = false;
                this.m_globalParam.alarmEventAction.getLinkAction(this.m_basicInfo.AlarmName, out isexsit_alarm_name);
                if (isexsit_alarm_name)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "与当前已存在的报警联动重名"),
                    MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }

                this.panelContainer.Controls.Clear();
                this.m_selectPu.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(this.m_selectPu);
                this.buttonPrev.Enabled = true;
            }
            else if (this.m_currentStep == FormCreateBatchAlarmLinkage.SELECT_PU_STEP)
            {
                // At least one device must be selected before the source/action page is shown. The
                // closing handler also returns early on an empty selection.
                if (this.m_selectPu.GetSelectedPuNodes().Count == 0)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateBatchAlarmLinkage", "strSelectDevice", "请选择设备"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                this.panelContainer.Controls.Clear();
                this.m_eventSourceAndAction.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(this.m_eventSourceAndAction);
                
                // This is the only place the code turns OK on; the designer starts it disabled.
                // Next is disabled at the same time, since this is the last page.
                this.buttonNext.Enabled = false;
                this.buttonOK.Enabled = true;
            }
            // Reached only when neither check above returned. Next is disabled on the last page,
            // so this handler never moves the step past SOURCE_ACTION.
            this.m_currentStep++;
        }

        /// <summary>
        /// Runs for every close, but only an OK result, set by the OK button's DialogResult, is
        /// processed; any other result passes straight through. Setting e.Cancel keeps the dialog
        /// open so the user can correct the input.
        /// </summary>
        private void FormCreateBatchAlarmLinkage_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            // Both checks run, so the user can see both messages. Setting e.Cancel does not stop
            // this method, so the combined test below returns before anything is built.
            if (this.m_eventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList.Count == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请创建事件源"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                e.Cancel = true;
            }

            if (this.m_eventSourceAndAction.MyUCActionForBatch.ActionList.Count == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请创建事件动作"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                e.Cancel = true;
            }

            if (this.m_eventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList.Count == 0 || this.m_eventSourceAndAction.MyUCActionForBatch.ActionList.Count == 0)
            {
                return;
            }
            // The structure is filled field by field from the pages and copied to unmanaged memory
            // only at the end.
            GARNEMEX_Event_LinkAction stLinkAction = new GARNEMEX_Event_LinkAction();
            stLinkAction.stBase.szName = this.m_basicInfo.AlarmName;
            // The SDK field is an int flag: 1 when the linkage is enabled, 0 otherwise.
            stLinkAction.stBase.bEnable = this.m_basicInfo.AlarmEnabled ? 1 : 0;
            // When this check box is set, the begin time comes from the LINKAGE_TIME_DEFALT
            // constants instead of BeginTime. Otherwise each BeginTime component is narrowed: year
            // to short, the rest to byte. The byte casts hold because month, day, hour, minute and
            // second are all below 256.
            if (this.m_basicInfo.IscheckBoxStartTimeUser() == true)
            {
                stLinkAction.stBase.stBegin.iYear = (short)LINKAGE_TIME_DEFALT.LINKAGE_STARTTIME_YEAR;
                stLinkAction.stBase.stBegin.iMonth = (byte)LINKAGE_TIME_DEFALT.LINKAGE_STARTTIME_MONTH;
                stLinkAction.stBase.stBegin.iDay = (byte)LINKAGE_TIME_DEFALT.LINKAGE_STARTTIME_DAY;
                stLinkAction.stBase.stBegin.iHour = (byte)LINKAGE_TIME_DEFALT.LINKAGE_STARTTIME_HOUR;
                stLinkAction.stBase.stBegin.iMinute = (byte)LINKAGE_TIME_DEFALT.LINKAGE_STARTTIME_MINUTE;
                stLinkAction.stBase.stBegin.iSecond = (byte)LINKAGE_TIME_DEFALT.LINKAGE_STARTTIME_SECOND;
            }
            else
            {
                stLinkAction.stBase.stBegin.iDay = (byte)this.m_basicInfo.BeginTime.Day;
                stLinkAction.stBase.stBegin.iHour = (byte)this.m_basicInfo.BeginTime.Hour;
                stLinkAction.stBase.stBegin.iMinute = (byte)this.m_basicInfo.BeginTime.Minute;
                stLinkAction.stBase.stBegin.iMonth = (byte)this.m_basicInfo.BeginTime.Month;
                stLinkAction.stBase.stBegin.iSecond = (byte)this.m_basicInfo.BeginTime.Second;
                stLinkAction.stBase.stBegin.iYear = (short)this.m_basicInfo.BeginTime.Year;
            }


            // Same choice for the end time, using either the end-time constants or EndTime.
            if (this.m_basicInfo.IscheckBoxEndTimeUser() == true)
            {
                stLinkAction.stBase.stEnd.iYear = (short)LINKAGE_TIME_DEFALT.LINKAGE_ENDTIME_YEAR;
                stLinkAction.stBase.stEnd.iMonth = (byte)LINKAGE_TIME_DEFALT.LINKAGE_ENDTIME_MONTH;
                stLinkAction.stBase.stEnd.iDay = (byte)LINKAGE_TIME_DEFALT.LINKAGE_ENDTIME_DAY;
                stLinkAction.stBase.stEnd.iHour = (byte)LINKAGE_TIME_DEFALT.LINKAGE_ENDTIME_HOUR;
                stLinkAction.stBase.stEnd.iMinute = (byte)LINKAGE_TIME_DEFALT.LINKAGE_ENDTIME_MINUTE;
                stLinkAction.stBase.stEnd.iSecond = (byte)LINKAGE_TIME_DEFALT.LINKAGE_ENDTIME_SECOND;
            }
            else
            {
                stLinkAction.stBase.stEnd.iDay = (byte)this.m_basicInfo.EndTime.Day;
                stLinkAction.stBase.stEnd.iHour = (byte)this.m_basicInfo.EndTime.Hour;
                stLinkAction.stBase.stEnd.iMinute = (byte)this.m_basicInfo.EndTime.Minute;
                stLinkAction.stBase.stEnd.iMonth = (byte)this.m_basicInfo.EndTime.Month;
                stLinkAction.stBase.stEnd.iSecond = (byte)this.m_basicInfo.EndTime.Second;
                stLinkAction.stBase.stEnd.iYear = (short)this.m_basicInfo.EndTime.Year;
            }

            // GetTimeSlice is called just before m_AlarmEventWeekTimes is read. That array then
            // replaces the seven-entry array created on this line as stWeek.
            stLinkAction.stWeek = new Max_Time_Slice_Count[7];
            this.m_basicInfo.GetTimeSlice();
            stLinkAction.stWeek = this.m_basicInfo.m_AlarmEventWeekTimes;

            // Combo index 0 sends the event interval unchanged. Any other index also sets the top
            // bit of iSourceInterval and leaves the interval in the low 31 bits.
            if (this.m_basicInfo.JugecomboBoxAlarmContitionItem() == 0)
            {
                stLinkAction.iSourceInterval = this.m_basicInfo.EventInterval;
            }
            else
            {
                unchecked
                {
                    // unchecked allows 0x80000000 to be cast to int, giving int.MinValue. Example:
                    // interval 5 OR-ed with it gives 0x80000005, which reads as -2147483643 as a
                    // signed int.
                    int m = (int)0x80000000;
                    stLinkAction.iSourceInterval = this.m_basicInfo.EventInterval | m;
                }
            }
            // With no device page or no selected devices, the method returns without sending
            // anything and without cancelling, so the dialog still closes with OK.
            if (this.m_selectPu == null)
            {
                return;
            }
            ArrayList alSelectedPuNodes = this.m_selectPu.GetSelectedPuNodes();
            if (alSelectedPuNodes == null || alSelectedPuNodes.Count <= 0)
            {
                return;
            }
            // With every device selected, one unrepeated set is sent with iType 3. In this branch
            // the sources are written exactly as the source page holds them.
            if (this.m_selectPu.IsSelectedAllPuNodes()) // 全部设备
            {
                stLinkAction.stBase.iType = 3;
                stLinkAction.iSourceCount = this.m_eventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList.Count;
                // The block is sized count × SizeOf(GARNEMEX_Event_Source) and filled back to back.
                // Each write advances pSource by exactly one struct size, so the loop must write
                // exactly iSourceCount entries.
                stLinkAction.pSource = Marshal.AllocHGlobal(stLinkAction.iSourceCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Source)));
                IntPtr pSource = stLinkAction.pSource;
                for (int i = 0; i < stLinkAction.iSourceCount; i++)
                {
                    Marshal.StructureToPtr((GARNEMEX_Event_Source)this.m_eventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList[i], pSource, false);
                    pSource += Marshal.SizeOf(typeof(GARNEMEX_Event_Source));
                }

                // Each action becomes a fixed-size GARNEMEX_Event_Action entry. Its pAction points
                // to a separately allocated block holding the type-specific payload struct chosen
                // by actionType.
                stLinkAction.iActionCount = this.m_eventSourceAndAction.MyUCActionForBatch.ActionList.Count;
                stLinkAction.pAction = Marshal.AllocHGlobal(stLinkAction.iActionCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Action)));
                IntPtr pAction = stLinkAction.pAction;
                for (int i = 0; i < stLinkAction.iActionCount; ++i)
                {
                    AlarmAction action = (AlarmAction)this.m_eventSourceAndAction.MyUCActionForBatch.ActionList[i];

                    GARNEMEX_Event_Action stEventAction = new GARNEMEX_Event_Action();
                    stEventAction.iAction = action.actionType;
                    stEventAction.iCount = action.iCount;
                    stEventAction.iDelay = action.iDelay;
                    stEventAction.iInterval = action.iInterval;

                    // actionType decides which struct type action.action is cast to. The cast
                    // throws InvalidCastException if the stored object is of another type.
                    switch (action.actionType)
                    {
                        case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_PU:
                            {
                                stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_PURecord)));
                                Marshal.StructureToPtr((GARNEMEX_Event_Action_PURecord)action.action, stEventAction.pAction, false);
                            }
                            break;
                        case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_ALARM:
                            {
                                stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_AlertOut)));
                                Marshal.StructureToPtr((GARNEMEX_Event_Action_AlertOut)action.action, stEventAction.pAction, false);
                            }
                            break;
                        case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_SNAP:
                            {
                                stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_Snapshot)));
                                Marshal.StructureToPtr((GARNEMEX_Event_Action_Snapshot)action.action, stEventAction.pAction, false);
                            }
                            break;
                        case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_REC:
                            {
                                stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_EventRecord)));
                                Marshal.StructureToPtr((GARNEMEX_Event_Action_EventRecord)action.action, stEventAction.pAction, false);
                            }
                            break;
                        case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_DIALOG:
                            {
                                stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_OpenDialog)));
                                Marshal.StructureToPtr((GARNEMEX_Event_Action_OpenDialog)action.action, stEventAction.pAction, false);
                            }

                            break;
                        // Any other action type keeps the default pAction from new
                        // GARNEMEX_Event_Action(), so it is sent with no payload.
                        default:
                            break;
                    }

                    // The entry is written after its payload pointer is set, so the pAction stored
                    // inside it refers to the block filled above.
                    Marshal.StructureToPtr(stEventAction, pAction, false);
                    pAction += Marshal.SizeOf(typeof(GARNEMEX_Event_Action));
                }
            }
            else
            {
                // For a partial selection, iType is 2 and sources and actions are repeated once
                // per device. Example: 3 devices, 2 sources and 4 actions give iSourceCount 6 and
                // iActionCount 12. Both are laid out by device: sources 0–1 and actions 0–3 belong
                // to the first device, then the next device follows.
                stLinkAction.stBase.iType = 2;
                stLinkAction.iSourceCount = alSelectedPuNodes.Count * this.m_eventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList.Count;
                stLinkAction.pSource = Marshal.AllocHGlobal(stLinkAction.iSourceCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Source)));
                IntPtr pSource = stLinkAction.pSource;

                stLinkAction.iActionCount = alSelectedPuNodes.Count * this.m_eventSourceAndAction.MyUCActionForBatch.ActionList.Count;
                stLinkAction.pAction = Marshal.AllocHGlobal(stLinkAction.iActionCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Action)));
                IntPtr pAction = stLinkAction.pAction;

                // Sources and actions advance through their own blocks in the same device order,
                // so the n-th group in each block belongs to the n-th selected device.
                for (int j = 0; j < alSelectedPuNodes.Count; j++)
                {
                    TriStateTreeNode treeNode = (TriStateTreeNode)alSelectedPuNodes[j];

                    for (int i = 0; i < this.m_eventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList.Count; i++)
                    {
                        GARNEMEX_Event_Source stEventSource = (GARNEMEX_Event_Source)this.m_eventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList[i];

                        // Each source written in this branch carries the tree node's Name as its
                        // device ID.
                        stEventSource.szID = treeNode.Name;

                        Marshal.StructureToPtr(stEventSource, pSource, false);
                        pSource += Marshal.SizeOf(typeof(GARNEMEX_Event_Source));
                    }

                    for (int i = 0; i < this.m_eventSourceAndAction.MyUCActionForBatch.ActionList.Count; ++i)
                    {
                        AlarmAction action = (AlarmAction)this.m_eventSourceAndAction.MyUCActionForBatch.ActionList[i];

                        GARNEMEX_Event_Action stEventAction = new GARNEMEX_Event_Action();
                        stEventAction.iAction = action.actionType;
                        stEventAction.iCount = action.iCount;
                        stEventAction.iDelay = action.iDelay;
                        stEventAction.iInterval = action.iInterval;
                        // Same payload selection as the all-devices branch, except that each
                        // payload's device ID is set to the node's Name. The event-record payload
                        // uses szPUID where the others use szID.
                        switch (action.actionType)
                        {
                            case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_PU:
                                {
                                    stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_PURecord)));
                                    GARNEMEX_Event_Action_PURecord _stEventAction = (GARNEMEX_Event_Action_PURecord)action.action;
                                    _stEventAction.szID = treeNode.Name;
                                    Marshal.StructureToPtr(_stEventAction, stEventAction.pAction, false);
                                }
                                break;
                            case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_ALARM:
                                {
                                    stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_AlertOut)));
                                    GARNEMEX_Event_Action_AlertOut _stEventAction = (GARNEMEX_Event_Action_AlertOut)action.action;
                                    _stEventAction.szID = treeNode.Name;
                                    Marshal.StructureToPtr(_stEventAction, stEventAction.pAction, false);
                                }
                                break;
                            case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_SNAP:
                                {
                                    stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_Snapshot)));
                                    GARNEMEX_Event_Action_Snapshot _stEventAction = (GARNEMEX_Event_Action_Snapshot)action.action;
                                    _stEventAction.szID = treeNode.Name;
                                    Marshal.StructureToPtr(_stEventAction, stEventAction.pAction, false);
                                }
                                break;
                            case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_REC:
                                {
                                    stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_EventRecord)));
                                    GARNEMEX_Event_Action_EventRecord _stEventAction = (GARNEMEX_Event_Action_EventRecord)action.action;
                                    _stEventAction.szPUID = treeNode.Name;
                                    Marshal.StructureToPtr(_stEventAction, stEventAction.pAction, false);
                                }
                                break;
                            case (int)BVSDK_ALARMACTION.GARNEMEX_ALARMACTION_DIALOG:
                                {
                                    stEventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_OpenDialog)));
                                    GARNEMEX_Event_Action_OpenDialog _stEventAction = (GARNEMEX_Event_Action_OpenDialog)action.action;
                                    _stEventAction.szID = treeNode.Name;
                                    Marshal.StructureToPtr(_stEventAction, stEventAction.pAction, false);
                                }
                                break;
                            default:
                                break;
                        }
                        Marshal.StructureToPtr(stEventAction, pAction, false);
                        pAction += Marshal.SizeOf(typeof(GARNEMEX_Event_Action));
                    }
                }
            }

            // The whole structure, including its pointers to the source and action blocks, is
            // copied into one more unmanaged block. Only that pointer is passed to the SDK,
            // together with the SDK handle and the default session.
            IntPtr linkAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_LinkAction)));
            Marshal.StructureToPtr(stLinkAction, linkAction, false);
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_EventAddLinkAction(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, linkAction)) == false)
            {
                // On failure the top-level block is freed, an error box is shown and the close is
                // cancelled, so the wizard stays open on its last page. On success the dialog
                // closes with OK.
                Marshal.FreeHGlobal(linkAction);
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "创建报警联动失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies the current language once the form has loaded.
        /// </summary>
        private void FormCreateBatchAlarmLinkage_Load(object sender, EventArgs e)
        {
            this.ChangeLanguage();
        }
        /// <summary>
        /// Passes the form to MultiLanguage, first for its display strings and then for its font.
        /// Being virtual, it can be overridden by a derived form.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        #region 窗体设计器生成的代码
        private IContainer components = null;
        /// <summary>
        /// The designer creates only the panel and the four buttons. The page controls are created
        /// in Inital and swapped into panelContainer.
        /// </summary>
        private Panel panelContainer;
        private Button buttonCannel;
        private Button buttonOK;
        private Button buttonNext;
        private Button buttonPrev;

        /// <summary>
        /// components is never assigned in this form's InitializeComponent, so only base.Dispose
        /// does work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. OK and Cancel carry DialogResult values, so clicking either closes the
        /// modal dialog and triggers the closing handler. Only Next and Previous have Click
        /// handlers. OK and Previous start disabled, matching the first page.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContainer = new System.Windows.Forms.Panel();
            this.buttonCannel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Location = new System.Drawing.Point(21, 21);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(862, 426);
            this.panelContainer.TabIndex = 14;
            // 
            // buttonCannel
            // 
            this.buttonCannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCannel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCannel.Location = new System.Drawing.Point(322, 458);
            this.buttonCannel.Name = "buttonCannel";
            this.buttonCannel.Size = new System.Drawing.Size(75, 23);
            this.buttonCannel.TabIndex = 13;
            this.buttonCannel.Text = "取消";
            this.buttonCannel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(221, 458);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "完成";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonNext.Location = new System.Drawing.Point(120, 458);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 10;
            this.buttonNext.Text = "下一步";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPrev.Enabled = false;
            this.buttonPrev.Location = new System.Drawing.Point(21, 458);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(75, 23);
            this.buttonPrev.TabIndex = 11;
            this.buttonPrev.Text = "上一步";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // FormCreateBatchAlarmLinkage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCannel;
            this.ClientSize = new System.Drawing.Size(905, 490);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.buttonCannel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrev);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCreateBatchAlarmLinkage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新建批量报警联动";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCreateBatchAlarmLinkage_FormClosing);
            this.Load += new System.EventHandler(this.FormCreateBatchAlarmLinkage_Load);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
