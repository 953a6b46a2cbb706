/*
 * Shows one batch alarm linkage rule for editing and writes it back through the SDK.
 * ShowBatchAlarmEventActionInfo loads the rule by name into three child controls: the basic info,
 * the device tree, and the source and action lists. It also keeps a snapshot of what it showed in
 * m_ruleSources, m_ruleActions and m_ruleDevices. The 应用 handler checks the page and builds a
 * GARNEMEX_Event_LinkAction from the controls, copying sources and actions per ticked device when
 * not all devices are chosen or the rule came from the wizard. It then copies everything into
 * unmanaged memory and passes it to ManagedLayer_EventModLinkAction; the snapshot is set when a
 * rule is shown, which is also when the button becomes enabled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.AlarmEventAction;

namespace ElleVo.AlarmEventManager
{
        public class UCShowBatchAlarmLinkageInfo : UserControl
        {

               /// <summary>
               /// Shared context: supplies the alarmEventAction store the rule is read from, and
               /// the SDK handle and default session the rule is written with.
               /// </summary>
               private ManagerGlobalParam m_globalParam;

               private IContainer components = null;
               private Panel panelTop;
               private Button buttonConfig;
               private Label labelConfigCenter;
               private Panel panelEventAndAction;
               private UserControlBasicInfo userControlBasicInfo;
               private PictureBox pictureBoxAlarmLinkage;
               private Label labelAlarmLinkageInfo;
               private UserControlSelectPu userControlSelectPu;
               private UCEventSourceAndAction ucEventSourceAndAction;
               private GroupBox groupBoxPuList;
               // The sources, actions and ticked devices that the page showed of the rule: 应用 on
               // a wizard rule tells from them what was added, ticked or unticked.
               private ArrayList m_ruleSources;
               private ArrayList m_ruleActions;
               private string[] m_ruleDevices;

               public UCShowBatchAlarmLinkageInfo(ManagerGlobalParam globalParam)
               {
                      // InitializeComponent creates the child controls, so it must run before the
                      // global param is handed to them below.
                      InitializeComponent();
                      m_globalParam = globalParam;
                      userControlSelectPu.SetGlobalParam(m_globalParam);
                      ucEventSourceAndAction.SetGlobalParam(m_globalParam);
               }

               /// <summary>
               /// 除了显示报警联动信息外,还更新视频通道树列表
               /// </summary>
               public void ShowBatchAlarmEventActionInfo(String name, Boolean bAllPu)
               {
                      // The designer starts the button disabled; it is enabled only here, so 应用
                      // cannot run before the snapshot fields at the end of this method are set.
                      if (buttonConfig.Enabled == false)
                             buttonConfig.Enabled = true;

                      bool bSuccess = false;
                      // Looks the rule up by name; bSuccess tells whether it was found, and the
                      // basic info is filled only then, otherwise those controls keep what they
                      // held.
                      GARNEMEX_Event_LinkAction linkAction = m_globalParam.alarmEventAction.getLinkAction(name, out bSuccess);

                      if (bSuccess == true)
                             //设置自定义用户控件的值
                             userControlBasicInfo.setModifyInfo(linkAction);

                      //获取音视频通道树形结构	
                      userControlSelectPu.ShowPuTreeList();

                      // With bAllPu every device is ticked and the per-source ticking below is
                      // skipped.
                      if (bAllPu == true)
                      {
                             userControlSelectPu.IsSelectAllPu(bAllPu);
                      }

                      //设置事件源和事件动作
                      ArrayList sourceList = m_globalParam.alarmEventAction.getEventSourceListForBatch(name);
                      // A rule for chosen devices (iType 2) holds its sources and actions once for
                      // each device, device by device: the page edits the first device's copy.
                      int devices = 1;
                      // Counts the distinct device IDs among the sources to learn how many copies
                      // the list holds. Example: sources on A, A, B, B, C, C give 3 devices, so 6
                      // / 3 = 2 sources are shown. For any other rule type devices stays 1 and the
                      // whole list is shown; Max keeps the divisor at 1 when the list is empty.
                      if (bSuccess && linkAction.stBase.iType == (int)E_AlarmEventTypeBit.AEB_Event_UpSource && sourceList != null)
                             devices = Math.Max(1, sourceList.Cast<EventSource>().Select(s => s.source.szID).Distinct().Count());
                      if (sourceList != null)
                      {
                             // Integer division: with 7 sources over 3 devices only the first 2
                             // are shown.
                             ucEventSourceAndAction.MyUCAlarmSourceForBatch.setModifyInfo(sourceList.GetRange(0, sourceList.Count / devices));
                             if (bAllPu == false)
                             {
                                    // Each pass calls IsSelectAllPu(false) and then ticks the node
                                    // whose ID matches the source's device; null entries are
                                    // skipped.
                                    foreach (EventSource eventSource in sourceList)
                                    {
                                           userControlSelectPu.IsSelectAllPu(bAllPu);
                                           if (eventSource != null)
                                                  userControlSelectPu.SelectOneNode(eventSource.source.szID);
                                    }
                             }
                      }

                      ArrayList actionList = m_globalParam.alarmEventAction.getEventActionListForBatch(name);
                      if (actionList != null)
                      {
                             // The same device count divides the action list, as actions are
                             // stored per device alongside the sources.
                             ucEventSourceAndAction.MyUCActionForBatch.setModifyInfo(actionList.GetRange(0, actionList.Count / devices));
                      }
                      // new ArrayList(...) copies the list, not its items, so adding or removing
                      // entries on the page later leaves the snapshot as it was loaded.
                      m_ruleSources = new ArrayList(ucEventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList);
                      m_ruleActions = new ArrayList(ucEventSourceAndAction.MyUCActionForBatch.ActionList);
                      // Device IDs are the tree nodes' Name values, the same IDs the sources carry
                      // in szID and the tree is ticked by above.
                      m_ruleDevices = userControlSelectPu.GetSelectedPuNodes().Cast<TreeNode>().Select(node => node.Name).ToArray();


               }

               /// <summary>
               /// Forwards the session loss to the device tree only.
               /// </summary>
               public void onSessionDisconnect()
               {
                      userControlSelectPu.onSessionDisconnect();
               }

               /// <summary>
               /// 将表格数据转换成报警联动信息结构
               /// </summary>
               private void buttonConfig_Click(object sender, EventArgs e)
               {
                      //判断传过来的文字、勾选框是否有效
                      if (userControlBasicInfo.checkValid() == false)
                             return;

                      // The checks run in order: basic info, then at least one ticked device, one
                      // source and one action; the first failure shows a message and returns
                      // before any unmanaged memory is taken.
                      if (userControlSelectPu.GetSelectedPuNodes().Count == 0)
                      {
                             CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateBatchAlarmLinkage", "strSelectDevice", "请选择设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                             return;
                      }

                      if (ucEventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList.Count == 0)
                      {
                             CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请创建事件源"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                             return;
                      }

                      if (ucEventSourceAndAction.MyUCActionForBatch.ActionList.Count == 0)
                      {
                             CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请创建事件动作"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                             return;
                      }

                      // A fresh struct filled from the page's controls, not from the rule read in
                      // ShowBatchAlarmEventActionInfo.
                      GARNEMEX_Event_LinkAction linkAction = new GARNEMEX_Event_LinkAction();

                      //name,enable
                      linkAction.stBase.szName = userControlBasicInfo.AlarmName;
                      // The enable flag goes to the SDK as 1 or 0.
                      linkAction.stBase.bEnable = userControlBasicInfo.AlarmEnabled ? 1 : 0;

                      // When this box is ticked the start is pinned to 1970-01-01 00:00:00 instead
                      // of the picker's value; the end below uses 9999-01-01 the same way.
                      if (userControlBasicInfo.IscheckBoxStartTimeUser())
                      {
                             linkAction.stBase.stBegin.iYear = 1970;
                             linkAction.stBase.stBegin.iMonth = linkAction.stBase.stBegin.iDay = 1;
                             linkAction.stBase.stBegin.iHour = linkAction.stBase.stBegin.iMinute = linkAction.stBase.stBegin.iSecond = 0;
                      }
                      else
                      {
                             // Each part of the picker's time is narrowed: day, month, hour,
                             // minute and second to a byte, the year to a short.
                             linkAction.stBase.stBegin.iDay = (byte)userControlBasicInfo.BeginTime.Day;
                             linkAction.stBase.stBegin.iHour = (byte)userControlBasicInfo.BeginTime.Hour;
                             linkAction.stBase.stBegin.iMinute = (byte)userControlBasicInfo.BeginTime.Minute;
                             linkAction.stBase.stBegin.iMonth = (byte)userControlBasicInfo.BeginTime.Month;
                             linkAction.stBase.stBegin.iSecond = (byte)userControlBasicInfo.BeginTime.Second;
                             linkAction.stBase.stBegin.iYear = (short)userControlBasicInfo.BeginTime.Year;
                      }

                      if (userControlBasicInfo.IscheckBoxEndTimeUser())
                      {
                             linkAction.stBase.stEnd.iYear = 9999;
                             linkAction.stBase.stEnd.iMonth = linkAction.stBase.stEnd.iDay = 1;
                             linkAction.stBase.stEnd.iHour = linkAction.stBase.stEnd.iMinute = linkAction.stBase.stEnd.iSecond = 0;
                      }
                      else
                      {
                             linkAction.stBase.stEnd.iDay = (byte)userControlBasicInfo.EndTime.Day;
                             linkAction.stBase.stEnd.iHour = (byte)userControlBasicInfo.EndTime.Hour;
                             linkAction.stBase.stEnd.iMinute = (byte)userControlBasicInfo.EndTime.Minute;
                             linkAction.stBase.stEnd.iMonth = (byte)userControlBasicInfo.EndTime.Month;
                             linkAction.stBase.stEnd.iSecond = (byte)userControlBasicInfo.EndTime.Second;
                             linkAction.stBase.stEnd.iYear = (short)userControlBasicInfo.EndTime.Year;
                      }
                      linkAction.stWeek = new Max_Time_Slice_Count[7];

                      //时间段布防
                      userControlBasicInfo.GetTimeSlice();
                      linkAction.stWeek = userControlBasicInfo.m_AlarmEventWeekTimes;

                      //相同PU上报警联动时间，单位：s，0表示不检查时间间隔  
                      //最高位位1：有新增事件发生时，重置延时时间 
                      //目前只设置最高位，判断intervalcheck下拉栏是否勾选
                      //满足勾选就是1，为0就是未勾选
                      if (userControlBasicInfo.JugecomboBoxAlarmContitionItem() == 0)
                             linkAction.iSourceInterval = userControlBasicInfo.EventInterval;
                      else
                      {
                             // Worked example: an interval of 30 with the condition chosen gives
                             // 0x80000000 | 30 = 0x8000001E, which as an int reads -2147483618;
                             // with item 0 the plain 30 is sent.
                             UInt32 TheHighestBitIs1 = 0x80000000;
                             linkAction.iSourceInterval = (int)(userControlBasicInfo.EventInterval
                                                                | TheHighestBitIs1);
                      }


                      //source的id由一列变为多列的session配置
                      if (userControlSelectPu == null) return;
                      ArrayList sNodes = userControlSelectPu.GetSelectedPuNodes();
                      // A rule made with the wizard (iType 0 or 1) keeps its type.
                      bool bWizard = m_globalParam.alarmEventAction.getLinkAction(linkAction.stBase.szName, out bool bFound).stBase.iType < (int)E_AlarmEventTypeBit.AEB_Event_UpSource && bFound;
                      if (sNodes != null && sNodes.Count > 0)
                      {
                             ArrayList sources = ucEventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList;
                             ArrayList actions = ucEventSourceAndAction.MyUCActionForBatch.ActionList;
                             // With every device ticked and a non-wizard rule, the page's sources
                             // and actions go out once, unchanged, as a global rule.
                             linkAction.stBase.iType = (int)E_AlarmEventTypeBit.AEB_Event_Global;
                             if (bWizard || !userControlSelectPu.IsSelectedAllPuNodes())
                             {
                                    // When only some devices are selected, the rule is sent per
                                    // source: each selected device gets its own copy of every source
                                    // and action, aimed at it. With 3 devices and 2 sources that is
                                    // 6 entries, stored device by device. A wizard rule keeps its
                                    // type and its entries as they stand, but for the sources of the
                                    // devices unticked: what was added on the page goes to each
                                    // ticked device, and a device newly ticked gets the rule's
                                    // sources too.
                                    linkAction.stBase.iType = bWizard ? (userControlBasicInfo.AlarmInAction ? 1 : 0) : (int)E_AlarmEventTypeBit.AEB_Event_UpSource;
                                    string[] ticked = sNodes.Cast<TreeNode>().Select(node => node.Name).ToArray();
                                    sources = new ArrayList();
                                    actions = new ArrayList();
                                    // Wizard only: a rule source stays as it is if its device is
                                    // ticked or was not ticked when the rule was shown. Example:
                                    // ticked A and B before, A and C now: a source on A stays, one
                                    // on B is dropped. For a non-wizard rule nothing is added
                                    // here, so both lists start empty.
                                    foreach (GARNEMEX_Event_Source source in ucEventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList)
                                    {
                                           if (bWizard && m_ruleSources.Contains(source) && (ticked.Contains(source.szID) || !m_ruleDevices.Contains(source.szID)))
                                                  sources.Add(source);
                                    }
                                    foreach (AlarmAction alarmAction in ucEventSourceAndAction.MyUCActionForBatch.ActionList)
                                    {
                                           // Wizard only: actions the rule already had are kept
                                           // unchanged, once, not per device.
                                           if (bWizard && m_ruleActions.Contains(alarmAction))
                                                  actions.Add(alarmAction);
                                    }
                                    foreach (string id in ticked)
                                    {
                                           foreach (GARNEMEX_Event_Source source in ucEventSourceAndAction.MyUCAlarmSourceForBatch.EventSourceList)
                                           {
                                                  GARNEMEX_Event_Source copy = source;
                                                  copy.szID = copy.szDevID = id;
                                                  // Per ticked device, each page source is copied with
                                                  // szID and szDevID set to that device. It is added
                                                  // for a non-wizard rule, for a source added on the
                                                  // page, or for a device not ticked before; Contains
                                                  // skips an equal entry already present. Example,
                                                  // wizard with A and B before and A and C now: the
                                                  // rule's sources are copied to C only, since A
                                                  // already has them.
                                                  if ((!bWizard || !m_ruleSources.Contains(source) || !m_ruleDevices.Contains(id)) && !sources.Contains(copy))
                                                         sources.Add(copy);
                                           }
                                           foreach (AlarmAction alarmAction in ucEventSourceAndAction.MyUCActionForBatch.ActionList)
                                           {
                                                  // New actions, or every action for a non-wizard
                                                  // rule, are re-targeted at each ticked device;
                                                  // unlike sources they are not checked for
                                                  // duplicates.
                                                  if (!bWizard || !m_ruleActions.Contains(alarmAction))
                                                         actions.Add(retarget(alarmAction, id));
                                           }
                                    }
                             }

                             linkAction.iSourceCount = sources.Count;
                             // Sources are laid out back to back in one unmanaged block of count
                             // times struct size, which pSource and iSourceCount describe.
                             linkAction.pSource = Marshal.AllocHGlobal(linkAction.iSourceCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Source)));
                             IntPtr pSource = linkAction.pSource;
                             for (int i = 0; i < linkAction.iSourceCount; i++)
                             {
                                    Marshal.StructureToPtr((GARNEMEX_Event_Source)sources[i], pSource, false);
                                    pSource += Marshal.SizeOf(typeof(GARNEMEX_Event_Source));
                             }

                             linkAction.iActionCount = actions.Count;
                             // Actions use the same array layout, but each element also points to
                             // its own payload block, allocated in the switch by the payload's
                             // struct type.
                             linkAction.pAction = Marshal.AllocHGlobal(linkAction.iActionCount * Marshal.SizeOf(typeof(GARNEMEX_Event_Action)));
                             IntPtr pAction = linkAction.pAction;
                             for (int index = 0; index < linkAction.iActionCount; index++)
                             {
                                    AlarmAction alarmAction = (AlarmAction)actions[index];
                                    GARNEMEX_Event_Action eventAction = new GARNEMEX_Event_Action();
                                    eventAction.iAction = alarmAction.actionType;
                                    eventAction.iCount = alarmAction.iCount;
                                    eventAction.iDelay = alarmAction.iDelay;
                                    eventAction.iInterval = alarmAction.iInterval;
                                    // Each action type gets its payload block: a wizard rule's
                                    // PTZ, sound, SMS, e-mail and message actions as they stand.
                                    switch (alarmAction.actionType)
                                    {
                                           case (int)E_AlarmEventActionBit.E_ACTIONBIT_RECORD_PU:
                                                  eventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_PURecord)));
                                                  Marshal.StructureToPtr((GARNEMEX_Event_Action_PURecord)alarmAction.action, eventAction.pAction, false);
                                                  break;
                                           case (int)E_AlarmEventActionBit.E_ACTIONBIT_OUTPUT_ALERT:
                                                  eventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_AlertOut)));
                                                  Marshal.StructureToPtr((GARNEMEX_Event_Action_AlertOut)alarmAction.action, eventAction.pAction, false);
                                                  break;
                                           case (int)E_AlarmEventActionBit.E_ACTIONBIT_SNAPSHOT:
                                                  eventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_Snapshot)));
                                                  Marshal.StructureToPtr((GARNEMEX_Event_Action_Snapshot)alarmAction.action, eventAction.pAction, false);
                                                  break;
                                           case (int)E_AlarmEventActionBit.E_ACTIONBIT_EVENT_RECORD:
                                                  eventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_EventRecord)));
                                                  Marshal.StructureToPtr((GARNEMEX_Event_Action_EventRecord)alarmAction.action, eventAction.pAction, false);
                                                  break;
                                           case (int)E_AlarmEventActionBit.E_ACTIONBIT_OPENDIALOG:
                                                  eventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_Action_OpenDialog)));
                                                  Marshal.StructureToPtr((GARNEMEX_Event_Action_OpenDialog)alarmAction.action, eventAction.pAction, false);
                                                  break;
                                           default:
                                                  // Other action types are marshalled by the payload
                                                  // object's runtime type and size.
                                                  eventAction.pAction = Marshal.AllocHGlobal(Marshal.SizeOf(alarmAction.action));
                                                  Marshal.StructureToPtr(alarmAction.action, eventAction.pAction, false);
                                                  break;
                                    }
                                    Marshal.StructureToPtr(eventAction, pAction, false);
                                    pAction += Marshal.SizeOf(typeof(GARNEMEX_Event_Action));

                             }

                             // The whole rule struct, holding the two array pointers, is copied
                             // into one more block and passed with the SDK handle and the default
                             // session.
                             IntPtr belinkAction = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_LinkAction)));
                             Marshal.StructureToPtr(linkAction, belinkAction, false);

                             if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_EventModLinkAction(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, belinkAction)) == false)
                             {
                                    // When the call does not succeed, the block holding the rule
                                    // struct is released here.
                                    Marshal.FreeHGlobal(belinkAction);
                             }
                      }
               }
               /// <summary>
               /// A copy of the action with its payload re-targeted at the device.
               /// </summary>
               private static AlarmAction retarget(AlarmAction alarmAction, string id)
               {
                      // The copy starts with the original's count, delay, interval and payload;
                      // for five action types the payload's device field (szPUID for an event
                      // record, szID for the rest) is then set to id. Any other type keeps the
                      // original payload.
                      AlarmAction copy = new AlarmAction();
                      copy.actionType = alarmAction.actionType;
                      copy.iCount = alarmAction.iCount;
                      copy.iDelay = alarmAction.iDelay;
                      copy.iInterval = alarmAction.iInterval;
                      copy.action = alarmAction.action;
                      switch (alarmAction.actionType)
                      {
                             case (int)E_AlarmEventActionBit.E_ACTIONBIT_RECORD_PU:
                                    GARNEMEX_Event_Action_PURecord puRecord = (GARNEMEX_Event_Action_PURecord)alarmAction.action;
                                    puRecord.szID = id;
                                    copy.action = puRecord;
                                    break;
                             case (int)E_AlarmEventActionBit.E_ACTIONBIT_OUTPUT_ALERT:
                                    GARNEMEX_Event_Action_AlertOut alertOut = (GARNEMEX_Event_Action_AlertOut)alarmAction.action;
                                    alertOut.szID = id;
                                    copy.action = alertOut;
                                    break;
                             case (int)E_AlarmEventActionBit.E_ACTIONBIT_SNAPSHOT:
                                    GARNEMEX_Event_Action_Snapshot snapshot = (GARNEMEX_Event_Action_Snapshot)alarmAction.action;
                                    snapshot.szID = id;
                                    copy.action = snapshot;
                                    break;
                             case (int)E_AlarmEventActionBit.E_ACTIONBIT_EVENT_RECORD:
                                    GARNEMEX_Event_Action_EventRecord eventRecord = (GARNEMEX_Event_Action_EventRecord)alarmAction.action;
                                    eventRecord.szPUID = id;
                                    copy.action = eventRecord;
                                    break;
                             case (int)E_AlarmEventActionBit.E_ACTIONBIT_OPENDIALOG:
                                    GARNEMEX_Event_Action_OpenDialog openDialog = (GARNEMEX_Event_Action_OpenDialog)alarmAction.action;
                                    openDialog.szID = id;
                                    copy.action = openDialog;
                                    break;
                      }
                      return copy;
               }

               //改变语言
               public virtual void ChangeLanguage()
               {
                      // Reads translated strings and the font for this control and its children;
                      // called from Load so the text is switched when the page first appears.
                      MultiLanguage.ReadConvertString(this);
                      MultiLanguage.ChangeFont(this);
               }

               /// <summary>
               /// 加载多语言
               /// </summary>
               private void UCShowBatchAlarmLinkageInfo_Load(object sender, EventArgs e)
               {
                      //加载多语言
                      ChangeLanguage();
               }

               protected override void Dispose(bool disposing)
               {
                      // Standard designer cleanup: disposes the component container when there is
                      // one.
                      if (disposing && (components != null))
                      {
                             components.Dispose();
                      }
                      base.Dispose(disposing);
               }

               /// <summary>
               /// Designer layout: the top bar with 应用, disabled until a rule is shown, the basic
               /// info, the source and action panel below it, and the device tree in a group box on
               /// the right; it also wires the button's Click and the control's Load.
               /// </summary>
               private void InitializeComponent()
               {
                      ComponentResourceManager resources = new ComponentResourceManager(typeof(UCShowBatchAlarmLinkageInfo));
                      this.panelTop = new Panel();
                      this.buttonConfig = new Button();
                      this.labelConfigCenter = new Label();
                      this.panelEventAndAction = new Panel();
                      this.pictureBoxAlarmLinkage = new PictureBox();
                      this.labelAlarmLinkageInfo = new Label();
                      this.groupBoxPuList = new GroupBox();
                      this.userControlSelectPu = new UserControlSelectPu();
                      this.ucEventSourceAndAction = new UCEventSourceAndAction();
                      this.userControlBasicInfo = new UserControlBasicInfo();
                      this.panelTop.SuspendLayout();
                      this.panelEventAndAction.SuspendLayout();
                      ((ISupportInitialize)(this.pictureBoxAlarmLinkage)).BeginInit();
                      this.groupBoxPuList.SuspendLayout();
                      this.SuspendLayout();
                      // 
                      // panelTop
                      // 
                      this.panelTop.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
                      this.panelTop.BackColor = SystemColors.ControlLightLight;
                      this.panelTop.BorderStyle = BorderStyle.FixedSingle;
                      this.panelTop.Controls.Add(this.buttonConfig);
                      this.panelTop.Controls.Add(this.labelConfigCenter);
                      this.panelTop.Location = new Point(7, 5);
                      this.panelTop.Name = "panelTop";
                      this.panelTop.Size = new Size(1236, 33);
                      this.panelTop.TabIndex = 104;
                      // 
                      // buttonConfig
                      // 
                      this.buttonConfig.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
                      this.buttonConfig.Enabled = false;
                      this.buttonConfig.FlatStyle = FlatStyle.System;
                      this.buttonConfig.Location = new Point(1156, 2);
                      this.buttonConfig.Name = "buttonConfig";
                      this.buttonConfig.Size = new Size(75, 27);
                      this.buttonConfig.TabIndex = 2;
                      this.buttonConfig.Text = "应用";
                      this.buttonConfig.UseVisualStyleBackColor = true;
                      this.buttonConfig.Click += new EventHandler(this.buttonConfig_Click);
                      // 
                      // labelConfigCenter
                      // 
                      this.labelConfigCenter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left));
                      this.labelConfigCenter.AutoSize = true;
                      this.labelConfigCenter.Font = new Font("宋体", 15F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
                      this.labelConfigCenter.ForeColor = SystemColors.HotTrack;
                      this.labelConfigCenter.Location = new Point(3, 5);
                      this.labelConfigCenter.Name = "labelConfigCenter";
                      this.labelConfigCenter.Size = new Size(93, 20);
                      this.labelConfigCenter.TabIndex = 0;
                      this.labelConfigCenter.Text = "配置中心";
                      // 
                      // panelEventAndAction
                      // 
                      this.panelEventAndAction.Controls.Add(this.ucEventSourceAndAction);
                      this.panelEventAndAction.Location = new Point(7, 493);
                      this.panelEventAndAction.Name = "panelEventAndAction";
                      this.panelEventAndAction.Size = new Size(833, 402);
                      this.panelEventAndAction.TabIndex = 109;
                      // 
                      // pictureBoxAlarmLinkage
                      // 
                      this.pictureBoxAlarmLinkage.BackgroundImageLayout = ImageLayout.None;
                      this.pictureBoxAlarmLinkage.Image = ((Image)(resources.GetObject("pictureBoxAlarmLinkage.Image")));
                      this.pictureBoxAlarmLinkage.Location = new Point(26, 44);
                      this.pictureBoxAlarmLinkage.Name = "pictureBoxAlarmLinkage";
                      this.pictureBoxAlarmLinkage.Size = new Size(35, 34);
                      this.pictureBoxAlarmLinkage.SizeMode = PictureBoxSizeMode.StretchImage;
                      this.pictureBoxAlarmLinkage.TabIndex = 106;
                      this.pictureBoxAlarmLinkage.TabStop = false;
                      // 
                      // labelAlarmLinkageInfo
                      // 
                      this.labelAlarmLinkageInfo.AutoSize = true;
                      this.labelAlarmLinkageInfo.Font = new Font("宋体", 14.25F, FontStyle.Bold);
                      this.labelAlarmLinkageInfo.ForeColor = SystemColors.WindowText;
                      this.labelAlarmLinkageInfo.Location = new Point(67, 55);
                      this.labelAlarmLinkageInfo.Name = "labelAlarmLinkageInfo";
                      this.labelAlarmLinkageInfo.Size = new Size(169, 19);
                      this.labelAlarmLinkageInfo.TabIndex = 105;
                      this.labelAlarmLinkageInfo.Text = "批量报警联动信息";
                      // 
                      // groupBoxPuList
                      // 
                      this.groupBoxPuList.Controls.Add(this.userControlSelectPu);
                      this.groupBoxPuList.Location = new Point(800, 55);
                      this.groupBoxPuList.Name = "groupBoxPuList";
                      this.groupBoxPuList.Size = new Size(439, 410);
                      this.groupBoxPuList.TabIndex = 111;
                      this.groupBoxPuList.TabStop = false;
                      this.groupBoxPuList.Text = "设备列表";
                      // 
                      // userControlSelectPu
                      // 
                      this.userControlSelectPu.Location = new Point(9, 21);
                      this.userControlSelectPu.Name = "userControlSelectPu";
                      this.userControlSelectPu.Size = new Size(417, 382);
                      this.userControlSelectPu.TabIndex = 110;
                      // 
                      // ucEventSourceAndAction
                      // 
                      this.ucEventSourceAndAction.Location = new Point(10, 8);
                      this.ucEventSourceAndAction.Name = "ucEventSourceAndAction";
                      this.ucEventSourceAndAction.Size = new Size(814, 387);
                      this.ucEventSourceAndAction.TabIndex = 0;
                      // 
                      // userControlBasicInfo
                      // 
                      this.userControlBasicInfo.Location = new Point(7, 84);
                      this.userControlBasicInfo.Name = "userControlBasicInfo";
                      this.userControlBasicInfo.Size = new Size(776, 395);
                      this.userControlBasicInfo.TabIndex = 107;
                      // 
                      // UCShowBatchAlarmLinkageInfo
                      // 
                      this.AutoScaleMode = AutoScaleMode.None;
                      this.Controls.Add(this.groupBoxPuList);
                      this.Controls.Add(this.panelTop);
                      this.Controls.Add(this.panelEventAndAction);
                      this.Controls.Add(this.userControlBasicInfo);
                      this.Controls.Add(this.pictureBoxAlarmLinkage);
                      this.Controls.Add(this.labelAlarmLinkageInfo);
                      this.Name = "UCShowBatchAlarmLinkageInfo";
                      this.Size = new Size(1251, 898);
                      this.Load += new EventHandler(this.UCShowBatchAlarmLinkageInfo_Load);
                      this.panelTop.ResumeLayout(false);
                      this.panelTop.PerformLayout();
                      this.panelEventAndAction.ResumeLayout(false);
                      ((ISupportInitialize)(this.pictureBoxAlarmLinkage)).EndInit();
                      this.groupBoxPuList.ResumeLayout(false);
                      this.ResumeLayout(false);
                      this.PerformLayout();
               }
        }
}
