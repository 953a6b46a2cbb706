/*
 * A three-page wizard (basic info, alarm sources, linked actions) that builds one alarm link
 * action and registers it through the SDK adapter when the dialog closes with OK. The Next and
 * Prev handlers swap one page control at a time into panelContainer and keep m_currentStep in step
 * with it. The closing handler copies the pages' data into a GARNEMEX_Event_LinkAction and writes
 * its source and action arrays into unmanaged memory. The action list's nodes can be ordered with
 * AlarmActionSort.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using SelraRix;
using static SelraRix.AlarmEventAction;

namespace ElleVo.AlarmEventManager
{
    /// <summary>
    /// Orders tree nodes for an action list by the item type kept in each node's Tag, which is cast
    /// to int, so every node compared needs an int-convertible Tag.
    /// </summary>
    public class AlarmActionSort : IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Rules are checked in order: two alerOut nodes sort by the number in Name; an email node
        /// comes before any non-email node; two nodes where neither is common tie; otherwise the
        /// nodes sort by Text.
        /// </summary>
        public int Compare(object x, object y)
        {
            TreeNode tx = x as TreeNode;
            TreeNode ty = y as TreeNode;

            // Anything that is not a TreeNode counts as equal to everything, so it is left where
            // the sort puts it.
            if (tx == null || ty == null)
            {
                return 0;
            }

            if ((int)TreeViewAction.TreeViewItemType.alerOut == (int)tx.Tag && (int)TreeViewAction.TreeViewItemType.alerOut == (int)ty.Tag)
            {
                // Numeric rather than string order: Names "3" and "10" give 3 - 10 = -7, so "3"
                // sorts first, where a string compare would put "10" first. A Name that is not an
                // integer makes int.Parse throw.
                return (int.Parse(tx.Name) - int.Parse(ty.Name));
            }
            else if ((int)TreeViewAction.TreeViewItemType.email == (int)tx.Tag && (int)TreeViewAction.TreeViewItemType.email != (int)ty.Tag)
            {
                return -1;
            }
            else if ((int)TreeViewAction.TreeViewItemType.email != (int)tx.Tag && (int)TreeViewAction.TreeViewItemType.email == (int)ty.Tag)
            {
                return 1;
            }
            else if ((int)tx.Tag != (int)TreeViewAction.TreeViewItemType.common && (int)ty.Tag != (int)TreeViewAction.TreeViewItemType.common)
            {
                // Reached when neither node is email or common and they are not both alerOut, so
                // mixed non-common types keep no fixed order between them.
                return 0;
            }
            else
            {
                // Reached only when at least one node is common.
                return tx.Text.CompareTo(ty.Text);
            }
        }

        #endregion
    }

    public partial class FormCreateAlarmEvent : Form
    {
        /// <summary>
        /// Shared with the source and action pages; it supplies the link-action lookup used for the
        /// name check and the SDK handle and session for the final add.
        /// </summary>
        private ManagerGlobalParam m_globalParam = null;
        /// <summary>
        /// The three pages are built once and only removed from and re-added to the panel, so what
        /// the user entered stays when moving back and forth.
        /// </summary>
        private UserControlBasicInfo m_basicInfo = null;
        private UserControlAlarmSource m_alarmSource = null;
        private UserControlAction m_eventAction = null;
        /// <summary>
        /// Stays within BASIC_INFO_STEP..LINK_ACTION and must match the page shown in
        /// panelContainer.
        /// </summary>
        private int m_currentStep = 0;

        private const int BASIC_INFO_STEP = 0;
        private const int ALARM_SOURCE_STEP = 1;
        private const int LINK_ACTION = 2; 

        public FormCreateAlarmEvent(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;

            InitializeComponent();

            m_basicInfo = new UserControlBasicInfo();
            m_alarmSource = new UserControlAlarmSource(m_globalParam);
            m_eventAction = new UserControlAction(m_globalParam);

            m_basicInfo.Dock = DockStyle.Fill;
            // Only the first page starts in the panel; the others are added by buttonNext_Click.
            this.panelContainer.Controls.Add(m_basicInfo); 

            m_currentStep = BASIC_INFO_STEP;
        }

        /// <summary>
        /// Each step checks its page before moving on; any failed check returns before the
        /// increment at the end, so the step and the shown page stay together.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if ( m_currentStep == BASIC_INFO_STEP )
            {
                if ( false == m_basicInfo.checkValid() )
                {
                    return;
                }
                Boolean bRst = false;
                // Only the out flag is used: when it comes back true, a link action with this name
                // already exists and the wizard stays on the first page.
                m_globalParam.alarmEventAction.getLinkAction(m_basicInfo.AlarmName, out bRst);

                if (bRst == true)//进行联动重名检查
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "与当前已存在的报警联动重名"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
                else//没有重名
                {
                    this.panelContainer.Controls.Clear();
                    m_alarmSource.Dock = DockStyle.Fill;
                    this.panelContainer.Controls.Add(m_alarmSource);
                    buttonPrev.Enabled = true;
                }
                
            }
            else if ( m_currentStep == ALARM_SOURCE_STEP )
            {
                // At least one event source is needed before the action page opens.
                if ( 0 == m_alarmSource.EventSourceList.Count )
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请创建事件源"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                this.panelContainer.Controls.Clear();  
                m_eventAction.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(m_eventAction);
                // On the last page Next is off and OK (finish) is on, which keeps m_currentStep
                // from going past LINK_ACTION.
                buttonNext.Enabled = false;
                buttonOK.Enabled = true; 
            }

            ++m_currentStep;
        }

        /// <summary>
        /// The step is lowered first and then picks the page to show; Prev is disabled on the first
        /// page, so the step does not drop below zero.
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            --m_currentStep;

            this.panelContainer.Controls.Clear();
            if ( BASIC_INFO_STEP == m_currentStep )
            {
                m_basicInfo.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(m_basicInfo);
                buttonPrev.Enabled = false;
                return;

            }
            else if ( ALARM_SOURCE_STEP == m_currentStep )
            {
                m_alarmSource.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(m_alarmSource);
                // Going back from the action page turns Next on again; the finish button is not
                // turned off here.
                buttonNext.Enabled = true;
            }
        }

        /// <summary>
        /// Runs for every close, but only an OK close is checked and sent; Cancel and the window
        /// close button return at once.
        /// </summary>
        private void FormCreateAlarmEvent_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                return;
            }

            // With no actions, the close is cancelled and the action page is shown again with its
            // step and buttons reset, so the user can add one.
            if ( 0 == m_eventAction.ActionList.Count )
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请创建事件动作"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                this.panelContainer.Controls.Clear();
                this.panelContainer.Controls.Add(m_eventAction);
                m_currentStep = LINK_ACTION;
                buttonNext.Enabled = false;
                buttonPrev.Enabled = true;
                e.Cancel = true;
                return;
            }

            // 基本信息
            GARNEMEX_Event_LinkAction action = new GARNEMEX_Event_LinkAction();
            action.stBase.szName = m_basicInfo.AlarmName;
            action.stBase.bEnable = (m_basicInfo.AlarmEnabled == true) ? 1 : 0;
            action.stBase.iType = (m_basicInfo.AlarmInAction == true) ? 1 : 0;
            // When this checkbox is set, a fixed begin of 1970-01-01 00:00:00 is sent in place of
            // the picked time; the end check below sends 9999-01-01 00:00:00 the same way.
            if (m_basicInfo.IscheckBoxStartTimeUser())
            {
                action.stBase.stBegin.iYear = 1970;
                action.stBase.stBegin.iDay = action.stBase.stBegin.iMonth = 1;
                action.stBase.stBegin.iHour = action.stBase.stBegin.iMinute = action.stBase.stBegin.iSecond = 0;
            }
            else // 有效期
            {
                // Each DateTime part is narrowed to the struct's field type; day, month, hour,
                // minute and second all fit in a byte.
                action.stBase.stBegin.iDay = (byte)m_basicInfo.BeginTime.Day;
                action.stBase.stBegin.iHour = (byte)m_basicInfo.BeginTime.Hour;
                action.stBase.stBegin.iMinute = (byte)m_basicInfo.BeginTime.Minute;
                action.stBase.stBegin.iMonth = (byte)m_basicInfo.BeginTime.Month;
                action.stBase.stBegin.iSecond = (byte)m_basicInfo.BeginTime.Second;
                action.stBase.stBegin.iYear = (short)m_basicInfo.BeginTime.Year;
            }
            if (m_basicInfo.IscheckBoxEndTimeUser())
            {
                action.stBase.stEnd.iYear = 9999;
                action.stBase.stEnd.iDay = action.stBase.stEnd.iMonth = 1;
                action.stBase.stEnd.iHour = action.stBase.stEnd.iMinute = action.stBase.stEnd.iSecond = 0;
            }
            else
            {
                action.stBase.stEnd.iDay = (byte)m_basicInfo.EndTime.Day;
                action.stBase.stEnd.iHour = (byte)m_basicInfo.EndTime.Hour;
                action.stBase.stEnd.iMinute = (byte)m_basicInfo.EndTime.Minute;
                action.stBase.stEnd.iMonth = (byte)m_basicInfo.EndTime.Month;
                action.stBase.stEnd.iSecond = (byte)m_basicInfo.EndTime.Second;
                action.stBase.stEnd.iYear = (short)m_basicInfo.EndTime.Year;
            }

            // 有效时间
            action.stWeek = new Max_Time_Slice_Count[7];
            // GetTimeSlice runs before the week table is read, and that table then replaces the
            // seven-slot array made just above.
            m_basicInfo.GetTimeSlice();
            action.stWeek = m_basicInfo.m_AlarmEventWeekTimes;

            // 事件间隔
            if (m_basicInfo.JugecomboBoxAlarmContitionItem() == 0)//组合条件为"与",事件间隔正数表示满足间隔以后再报
            {
                action.iSourceInterval = m_basicInfo.EventInterval;
            }
            else//事件组合条件为"或"，事件间隔以负数表示满足间隔以后再报
            {
                // OR-ing with int.MinValue sets only the sign bit, marking the "or" combine mode
                // in the same field: an interval of 30 becomes -2147483648 + 30 = -2147483618,
                // while "and" sends 30 unchanged.
                int INT_NEGATIVE_FLAG = int.MinValue;
                action.iSourceInterval = m_basicInfo.EventInterval | INT_NEGATIVE_FLAG;
            }

            // 事件源
            action.iSourceCount = m_alarmSource.EventSourceList.Count;
            // One unmanaged block holds all sources back to back; it is sized from the count, so
            // the loop writes exactly iSourceCount structs.
            action.pSource = Marshal.AllocHGlobal(action.iSourceCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Source)));
            IntPtr ptrEventSource = action.pSource;
            for (int i = 0; i < action.iSourceCount; ++i)
            {
                Marshal.StructureToPtr((GARNEMEX_Event_Source)m_alarmSource.EventSourceList[i], ptrEventSource, false);
                // Moving the pointer by one struct size puts item i at pSource + i * size; with
                // size S, the third source goes to pSource + 2S.
                ptrEventSource += Marshal.SizeOf(typeof(GARNEMEX_Event_Source));
            }

            // 事件动作
            action.iActionCount = m_eventAction.ActionList.Count;
            // The action array is laid out the same way as the sources, but each entry also points
            // to its own payload block.
            action.pAction = Marshal.AllocHGlobal(action.iActionCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Action)));
            IntPtr ptrEventAction = action.pAction;
            for (int i = 0; i < action.iActionCount; ++i)
			{
                AlarmAction alarmAction = (AlarmAction)m_eventAction.ActionList[i];
                GARNEMEX_Event_Action actionItem = new GARNEMEX_Event_Action();
                actionItem.iAction = alarmAction.actionType;
                actionItem.iCount = alarmAction.iCount;
                actionItem.iDelay = alarmAction.iDelay;
                actionItem.iInterval = alarmAction.iInterval;
                // Each known actionType code picks the payload struct that alarmAction.action is
                // cast to and gives it a separate unmanaged block; the cast throws if action holds
                // a different type. For any other code, pAction keeps its default zero pointer.
                switch(alarmAction.actionType)
                {
                    case 4096:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_PURecord)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_PURecord)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 4097:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_AlertOut)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_AlertOut)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 4098:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_Snapshot)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_Snapshot)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 4099:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_PTZ)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_PTZ)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 4100:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_AudioOut)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_AudioOut)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 4101:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_SMS)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_SMS)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 12288:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_Email)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_Email)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 1:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_ShowMsg)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_ShowMsg)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 16384:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_EventRecord)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_EventRecord)alarmAction.action, actionItem.pAction, false);
                        break;
                    case 20480:
                        actionItem.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_OpenDialog)));
                        Marshal.StructureToPtr((GARNEMEX_Event_Action_OpenDialog)alarmAction.action, actionItem.pAction, false);
                        break;
                    default:
                        break;
                }

                // The entry is written after the switch so the payload pointer set there is part
                // of the copied struct.
                Marshal.StructureToPtr(actionItem, ptrEventAction, false);
                ptrEventAction += Marshal.SizeOf(typeof(GARNEMEX_Event_Action));
            }

            // The whole link action, holding pointers to the source and action arrays, is copied
            // into its own block and passed to the SDK by pointer.
            IntPtr ptrLinkAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_LinkAction)));
            Marshal.StructureToPtr(action, ptrLinkAction, false);
            // If the add does not succeed, the outer block is freed, an error is shown and the
            // close is cancelled, so the user can change the data and press finish again.
            if (false == BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_EventAddLinkAction(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, ptrLinkAction)))
            {
                Marshal.FreeHGlobal(ptrLinkAction);
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "创建报警联动失败"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Forwards PTZ data to the action page, which is kept alive even while it is not shown.
        /// </summary>
        public void onGetPuPtz(PuPtz puPtz)
        {
            m_eventAction.onGetPtzInfo(puPtz);
        }

        /// <summary>
        /// Forwards the online user list to the action page in the same way.
        /// </summary>
        public void onGetOnlineCuUsrList(ArrayList userList)
        {
            m_eventAction.onGetOnlineCuUsrList(userList); 
        }

        private void FormCreateAlarmEvent_Load(object sender, EventArgs e)
        {
            this.ChangeLanguage();
        }

        /// <summary>
        /// Virtual so derived forms can add their own text changes; it fills in this form's
        /// translated strings and applies the language font.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

    }
}
