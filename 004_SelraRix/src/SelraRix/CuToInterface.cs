/*
 * Defines an abstract base whose virtual methods the core calls as results and notifications
 * arrive. A derived adapter overrides the ones it wants to show. Nearly every callback has an
 * empty body, so any notification the adapter does not override is dropped without error. State
 * lives in two places. The three values given to the constructor are kept for the object's
 * lifetime and read by showMessageBox. Decoder results are pushed into GlobalParam.decoderManage
 * and its per-device objects. The static showWinMsgBox helpers need no instance and open a modal
 * WinMsgBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// The sink through which the core reports to the user interface (GlobalParam.cuToInterface).
    /// Each program derives its adapter from it (the Monitor's EvneTra.InterfaceAdapter, the
    /// Manager's ElleVo.InterfaceAdapter) and overrides the callbacks it shows; the others do
    /// nothing here, except the decoder callbacks, which keep GlobalParam.decoderManage up to date
    /// (overrides call the base first). Messages go to the status label given to the constructor,
    /// to the event log, or to a message box, as SHOW_MSG_TYPE says.
    /// </summary>
    public abstract class CuToInterface
    {
        /// <summary>
        /// Flags: SHOW puts the text on the status label, WRITE adds the record to the event log,
        /// MSG_BOX shows it in a message box.
        /// </summary>
        [Flags]
        public enum SHOW_MSG_TYPE
        {
            SHOW = 1,
            WRITE = 2,
            /// <summary>
            /// Equals 3 (1 | 2), so it both sets the status label and logs the record. MSG_BOX is a
            /// separate bit (4) and can be added, e.g. SHOW_WRITE | MSG_BOX is 7 and does all
            /// three.
            /// </summary>
            SHOW_WRITE = SHOW | WRITE,
            MSG_BOX = 4,
        }

        /// <summary>
        /// Set once by the constructor and never replaced. It is read for the event log on every
        /// WRITE and by each decoder callback that has a body.
        /// </summary>
        private GlobalParam m_global;
        /// <summary>
        /// Put on the status label every time a message is shown there, so the label carries the
        /// same icon whatever the message.
        /// </summary>
        private Image m_statusImage;
        /// <summary>
        /// May be null. SHOW requests then leave nothing on screen, and only WRITE and MSG_BOX have
        /// an effect.
        /// </summary>
        private ToolStripStatusLabel m_statusLabel;

        /// <summary>
        /// Protected, so only derived adapters construct it. All three values are stored as given,
        /// with no null checks.
        /// </summary>
        protected CuToInterface(GlobalParam globalParam, Image image, ToolStripStatusLabel label)
        {
            m_global = globalParam;
            m_statusImage = image;
            m_statusLabel = label;
        }

        /// <summary>
        /// Shortcut used by showMessageBox for MSG_BOX requests: information icon and a single OK
        /// button.
        /// </summary>
        public static DialogResult showWinMsgBox(string message)
        {
            return showWinMsgBox(message, MessageBoxIcon.Information, MessageBoxButtons.OK);
        }

        public static DialogResult showWinMsgBox(string message, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            // ShowDialog blocks the calling thread until the box closes. A form shown modally is
            // not disposed when it closes, so the using block disposes it after the result has
            // been read.
            using (WinMsgBox msgBox = new WinMsgBox(message, icon, buttons))
            {
                return msgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Defaults to SHOW alone, so the record reaches only the status label: it is not logged
        /// and no box opens. Pass WRITE to the other overload to log it as well.
        /// </summary>
        public void showMessageBox(Event.EventRecord record)
        {
            showMessageBox(record, SHOW_MSG_TYPE.SHOW);
        }

        /// <summary>
        /// The three flags are tested independently and in a fixed order (log, then label, then
        /// message box), so combined flags do every part they name. A type of 0 does nothing.
        /// </summary>
        public virtual void showMessageBox(Event.EventRecord record, SHOW_MSG_TYPE type)
        {
            // When GlobalParam.eventLog is null, the WRITE part is skipped without error and the
            // record is not logged.
            if ((type & SHOW_MSG_TYPE.WRITE) != 0 && m_global.eventLog != null)
            {
                m_global.eventLog.addEvent(record);
            }
            if ((type & SHOW_MSG_TYPE.SHOW) != 0 && m_statusLabel != null)
            {
                // Image and Text both replace what the label showed before; nothing is queued, so
                // the latest message wins.
                m_statusLabel.Image = m_statusImage;
                m_statusLabel.Text = record.message;
            }
            if ((type & SHOW_MSG_TYPE.MSG_BOX) != 0)
            {
                // Runs last and is modal. By the time the box opens, the record is already logged
                // and on the label, and the call returns only after the user closes the box.
                showWinMsgBox(record.message);
            }
        }

        /// <summary>
        /// Empty, like nearly every callback below. Unlike most of them, it takes the session as a
        /// raw IntPtr and userdata as object, so an override gets no CuSession.Session and must
        /// cast userdata itself.
        /// </summary>
        public virtual void queryResultFailed(IntPtr session, string puId, int device, int subMethod, int result, object userdata)
        {
        }

        public virtual void reInit(string sessionName)
        {
        }

        /// <summary>
        /// The callbacks from here down to onGetPuListFinish all have empty bodies. An adapter
        /// receives the session, user info or login outcome only by overriding them.
        /// </summary>
        public virtual void onSessionLoginOk(CuSession.Session session)
        {
        }

        public virtual void onGetUserInfo(UserGroupInfo.UserInfo userInfo)
        {
        }

        public virtual void onGetEmptyUserInfo()
        {
        }

        /// <summary>
        /// Receives success only as a bool beside the video-in settings. Its counterpart
        /// onGetVideoIn takes the channel as well; this one does not.
        /// </summary>
        public virtual void onSetVideoIn(bool result, GARNEMEX_PUCFG_VideoIn pUCFG_VideoIn)
        {
        }

        public virtual void onGetVideoIn(CuSession.Channel channel, GARNEMEX_PUCFG_VideoIn videoIn)
        {
        }

        /// <summary>
        /// bRelogin is passed through untouched; nothing here reads it.
        /// </summary>
        public virtual void onSessionLoginFailed(bool bRelogin)
        {
        }

        public virtual void onSessionDisconnect(CuSession.Session session)
        {
        }

        public virtual void sessionLogoutOk()
        {
        }

        public virtual void onGetPuListFinish(CuSession.Session session)
        {
        }

        /// <summary>
        /// notifyPuList is an untyped ArrayList, so an override must cast each element; the
        /// signature does not fix the element type.
        /// </summary>
        public virtual void onPuChannelNotify(ArrayList notifyPuList)
        {
        }

        public virtual void UpdatePersonalNode()
        {
        }

        public virtual void refreshPuStatus(CuSession.Pu pu)
        {
        }

        public virtual void onGetPuDeviceInfo(CuSession.Pu pu)
        {
        }

        public virtual void ClickDeviceNodeGetPuDeviceInfo(CuSession.Pu pu)
        {
        }

        public virtual void onGetAlertOut(CuSession.Pu pu, int device, GARNEMEX_PUCFG_AlertOut alertOut)
        {
        }

        public virtual void onSetAlertOut(CuSession.Pu pu, int device, GARNEMEX_PUCFG_AlertOut alertOut)
        {
        }

        /// <summary>
        /// onOpenCuDialog takes a CuDialog.Dialog and OnOpenDialog a DialogNode. They are separate
        /// virtuals, so overriding one does not catch calls made to the other. The same holds for
        /// the failed, close and refresh pairs further down.
        /// </summary>
        public virtual void onOpenCuDialog(CuDialog.Dialog cuDlg)
        {
        }

        public virtual void CloseMapDialog(CuSession.Channel channel)
        {
        }

        public virtual void CloseSpeakSetIcon(string sessionName, string puId)
        {
        }

        public virtual void onUpdatePropagandaDialog(CuDialog.Dialog cuDlg)
        {
        }

        public virtual void onOpenGpsDialog(CuDialog.Dialog gpsDlg)
        {
        }

        public virtual void onGetGpsData(CuSession.Channel gps, GARNEMEX_PUCFG_GPSData gpsData)
        {
        }

        public virtual void onGpsDialogClosed(CuDialog.Dialog gpsDlg)
        {
        }

        /// <summary>
        /// errCode reaches an override as a plain int; nothing in this class interprets it.
        /// </summary>
        public virtual void onOpenGpsDialogFailed(CuDialog.Dialog gpsDlg, int errCode)
        {
        }

        public virtual void closeBrowseDialog(CuDialog.Dialog cuDlg)
        {
        }

        public virtual void closeCuDialog(CuDialog.Dialog cuDlg)
        {
        }

        public virtual void onCloseCuDialogOk()
        {
        }

        public virtual void OnOpenDialog(DialogNode node)
        {
        }

        /// <summary>
        /// Takes a DialogNode and an errorCode, whereas onOpenCuDialogFailed takes only the
        /// CuDialog.Dialog with no error code.
        /// </summary>
        public virtual void OnOpenDialogFailed(DialogNode node, int errorCode)
        {
        }

        public virtual void OnCloseDialog(DialogNode node)
        {
        }

        public virtual void restoreOpenTalkFailed(CuDialog.Dialog talkDialog)
        {
        }

        /// <summary>
        /// C# names are case-sensitive, so refreshPlayDialogStatus and RefreshPlayDialogStatus are
        /// two methods. An adapter must override the one matching the argument type the core
        /// passes.
        /// </summary>
        public virtual void refreshPlayDialogStatus(CuDialog.Dialog cuDlg)
        {
        }

        public virtual void RefreshPlayDialogStatus(DialogNode node)
        {
        }

        public virtual void MapSoundOnlyImage(DialogNode node, bool bLoad)
        {
        }

        /// <summary>
        /// storageRecordOk and storageRecordClosed each come in a Control overload and a DialogNode
        /// overload. Overload resolution picks one by argument type, so overriding only the Control
        /// version misses DialogNode calls.
        /// </summary>
        public virtual void storageRecordOk(Control playCtrl)
        {
        }

        public virtual void storageRecordOk(DialogNode node)
        {
        }

        /// <summary>
        /// The Control overload of storageRecordClosed carries the channel, file name and begin and
        /// end timestamps. The DialogNode overload has no channel parameter.
        /// </summary>
        public virtual void storageRecordClosed(Control playCtrl, CuSession.Channel channel, string fileName, DateTime beginTimestamp, DateTime endTimestamp)
        {
        }

        public virtual void storageRecordClosed(DialogNode node, string szFileName, DateTime beginTime, DateTime endTime)
        {
        }

        public virtual void cuDialogReconnect(CuDialog.Dialog cuDlg)
        {
        }

        public virtual void RetryOpenDlg(DialogNode node)
        {
        }

        public virtual void OpenDlgByRetryTimer(DialogNode node)
        {
        }

        public virtual void onGetPTZInfo(PuPtz ptz)
        {
        }

        public virtual void updateDialogNoVideo(CuDialog.Dialog cuDlg)
        {
        }

        public virtual void onCurrentUserModified()
        {
        }

        public virtual void onCurrentGroupModified()
        {
        }

        public virtual void onDeletePu(CuSession.Pu pu)
        {
        }

        public virtual void onGroupDel(String groupId)
        {
        }

        public virtual void onUserDel(String userId)
        {
        }

        /// <summary>
        /// The BVMap callbacks pass a native handle as IntPtr plus a BVMapAdapter.BVMAP_Point. All
        /// are empty here, so map clicks and drags have no effect unless overridden.
        /// </summary>
        public virtual void onBVMapRButtonClick(IntPtr mapHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
        }

        public virtual void onBVMapOnPointRButtonClick(IntPtr pointHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
        }

        public virtual void onBVMapPointDrag(IntPtr pointHandle, BVMapAdapter.BVMAP_Point position)
        {
        }

        public virtual void onBVMapOnLineRButtonClick(IntPtr lineHandle, BVMapAdapter.BVMAP_Point postion)
        {
        }

        public virtual void onBVMapOnLineLButtonClick(IntPtr lineHandle, BVMapAdapter.BVMAP_Point position)
        {
        }

        public virtual void onBVMapInitFinish(IntPtr mapHandle)
        {
        }

        public virtual void onBVMapPointLClick(IntPtr pointHandle, BVMapAdapter.BVMAP_Point position)
        {
        }

        /// <summary>
        /// Has the same parameters as onBVMapPointLClick but is a distinct method; an override of
        /// one does not receive calls to the other.
        /// </summary>
        public virtual void onLButtonClick(IntPtr pointHandle, BVMapAdapter.BVMAP_Point position)
        {
        }

        public virtual void onGpsDialogData(CuSession.Pu pu, GARNEMEX_PUCFG_GPSData data)
        {
        }

        /// <summary>
        /// The conference callbacks from here through onConfParticipatorVolumeChange are all empty.
        /// The list ones take ArrayLists whose element type is not fixed, and iTargetIndex is
        /// passed through without being read.
        /// </summary>
        public virtual void onGetConferenceList(ArrayList confBaseList, int iTargetIndex)
        {
        }

        public virtual void onGetDelConferenceList(ArrayList confBaseList)
        {
        }

        public virtual void onConferenceCreate(GARNEMEX_Conf_BaseInfo conf, GARNEMEX_Conf_Participator_Info creater)
        {
        }

        public virtual void onGetOnlineUserList(ArrayList userList)
        {
        }

        public virtual void onGetUserCmpResult(GARNEMEX_UCFG_User_CmpResult cmpResult, IntPtr userData)
        {
        }

        public virtual void OnSearchUserListNotify(int code, object userData)
        {
        }

        public virtual void onConfDelParticipator(String confId, GARNEMEX_Conf_Participator_Info info)
        {
        }

        public virtual void onConfJoinParticipator(String confId)
        {
        }

        public virtual void onConfModParticipator(String confId, GARNEMEX_Conf_Participator_Info info)
        {
        }

        public virtual void onConferenceStart(String confId)
        {
        }

        public virtual void onConferenceStop(String confId)
        {
        }

        public virtual void onConfInfoModify(GARNEMEX_Conf_BaseInfo info)
        {
        }

        public virtual void onConfAddParticipatorSuccess()
        {
        }

        public virtual void onConfAddParticipatorBeAgreeOrRefuse(string confId, GARNEMEX_Conf_Participator_Info info, bool agree)
        {
        }

        public virtual void onConferenceReturn(String confId)
        {
        }

        public virtual void onRetrunConfFailed(String confId)
        {
        }

        /// <summary>
        /// Takes a SndCmdEventHandler.ConferenceInfo instead of the GARNEMEX_Conf_BaseInfo used by
        /// the other conference callbacks.
        /// </summary>
        public virtual void onGetConfInfo(SndCmdEventHandler.ConferenceInfo info, int iTargetIndex)
        {
        }

        public virtual void onConfParticipatorVolumeChange(String confId, GARNEMEX_Conf_Participator_Info info)
        {
        }

        public virtual void onGetIMMsg(IMMsgData IMdata)
        {
        }

        public virtual void onDeleteConf(String id)
        {
        }

        public virtual void onExitConf(String id)
        {
        }

        public virtual void onConfParticipatorDefaultConf(GARNEMEX_Conf_BaseInfo conf, string szTargetID)
        {
        }

        /// <summary>
        /// The cuCommand callbacks each receive the GARNEMEX_Command, and all but
        /// cuCommandConfInviteSpeakParticipator also receive a typed payload. None does anything by
        /// default.
        /// </summary>
        public virtual void cuCommandConfStart(GARNEMEX_Command command, GARNEMEX_Conf_BaseInfo conf)
        {
        }

        public virtual void cuCommandConfAddParticipator(GARNEMEX_Command command, GARNEMEX_Conf_BaseInfo conf)
        {
        }

        public virtual void cuCommandConfApplySpeakParticipator(GARNEMEX_Command command, GARNEMEX_Conf_Participator_Info info)
        {
        }

        public virtual void cuCommandConfInviteSpeakParticipator(GARNEMEX_Command command)
        {
        }

        public virtual void cuCommandConfJoinParticipator(GARNEMEX_Command command, GARNEMEX_Conf_Participator_Info joinUsr)
        {
        }

        public virtual void cuCommandPuOpenDialog(GARNEMEX_Command command, GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
        }

        public virtual void onPuOpenDialog(GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
        }

        public virtual void cuCommandCuKickOut(GARNEMEX_Command command, GARNEMEX_UCFG_Kickout stKickout)
        {
        }

        public virtual void cuCommandIMMessage(GARNEMEX_Command command, GARNEMEX_IM_Msg iM_Msg)
        {
        }

        /// <summary>
        /// info is typed object, so an override must cast it; the type it needs is not fixed by
        /// this signature.
        /// </summary>
        public virtual void onConferenceNotify(int submethod, String confId, object info)
        {
        }

        public virtual void onGetNruList(GARNEMEX_NRUCFG_NRUItem[] nruList)
        {
        }

        public virtual void onNruOnOffLine(string id, bool online)
        {
        }

        public virtual void onGetRemotePuGroupList()
        {
        }

        public virtual void onGetRemotePuGroupInfo(string id)
        {
        }

        public virtual void onAddRemotePuGroup(string id)
        {
        }

        public virtual void onModRemotePuGroup(string id)
        {
        }

        public virtual void onDelRemotePuGroup(string id)
        {
        }

        public virtual void onGetPuPicture(string id, GARNEMEX_PUCFG_Picture picture)
        {
        }

        public virtual void onLinkActionNotify(GARNEMEX_Event_Source[] sourceList, GARNEMEX_Event_Action[] actionList)
        {
        }

        public virtual void onLinkActionNotifyAction(GARNEMEX_Event_Action action, GARNEMEX_Event_Action_OpenDialog openDialog)
        {
        }

        public virtual void onGetPuRegionList(CuSession.Pu pu, GARNEMEX_Region_Base[] regionBases)
        {
        }

        public virtual void onGetRegion(GARNEMEX_Region_Info regionInfo)
        {
        }

        /// <summary>
        /// Empty here, so calling it on the base class ends nothing; any shutdown happens only in
        /// an override.
        /// </summary>
        public virtual void ExitMonitor()
        {
        }

        public virtual void OnNotify(GARNEMEX_Event_Source eventSource)
        {
        }

        /// <summary>
        /// DeviceNodeFlicker, PlayAudio, MapNodeFlicker, InsertAlarmList and ShowAlarmEventMessage
        /// are all empty, and none of them is called from inside this class.
        /// </summary>
        public virtual void DeviceNodeFlicker(string szPuId, bool isStart)
        {
        }

        public virtual void PlayAudio(string auidioFile, bool isLoop)
        {
        }

        public virtual void MapNodeFlicker(GARNEMEX_Event_Source source)
        {
        }

        public virtual void InsertAlarmList(GARNEMEX_Event_Source source)
        {
        }

        public virtual void ShowAlarmEventMessage(GARNEMEX_Event_Source source)
        {
        }

        /// <summary>
        /// localMsgId and iTargetIndex arrive as plain ints beside the message array; nothing here
        /// reads them.
        /// </summary>
        public virtual void onSendImMsg(String szID, int iTargetIndex, GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
        }

        public virtual void onGetSearchResponse(String szTargetId, BVSearchResponse searchResponse, IntPtr pUserData)
        {
        }

        public virtual void OnGetSearchUAListResult(CuSession.Session session, ArrayList UAList)
        {
        }

        /// <summary>
        /// bFirstResult is the only flag passed with the pu list; an override receives it unread.
        /// </summary>
        public virtual void OnGetSearchPuListResult(CuSession.Session session, ArrayList puList, bool bFirstResult)
        {
        }

        public virtual void OnGetZFYInfo(CuSession.Pu pu, GARNEMEX_PUCFG_ZFYInfo zfyInfo)
        {
        }

        public virtual void OnSearchPuListNotify(int code, object userData)
        {
        }

        public virtual void OnManualSearchPuListNotify(int code, object userData)
        {
        }

        /// <summary>
        /// Unlike the other list callbacks, it takes a typed List&lt;string&gt;, so an override
        /// needs no casts.
        /// </summary>
        public virtual void mapOnSelectedPuOver(List<string> szPuid)
        {
        }

        /// <summary>
        /// The wifi and radio-network queries each have a result callback and a failed callback,
        /// both carrying the Pu and a userData IntPtr. All four are empty.
        /// </summary>
        public virtual void onGetPuWifi(CuSession.Pu pu, GARNEMEX_PUCFG_Wifi wifi, IntPtr userData)
        {
        }

        public virtual void onGetPuWifiFailed(CuSession.Pu pu, IntPtr userData)
        {
        }

        public virtual void onGetPuRadioNet(CuSession.Pu pu, GARNEMEX_PUCFG_RadioNetwork[] radioNetList, IntPtr userData)
        {
        }

        public virtual void onGetPuRaioNetFailed(CuSession.Pu pu, IntPtr userData)
        {
        }

        public virtual void OnFileTransferEvent(IntPtr hTransfer, int iEventCode, int iResult, IntPtr pUserData)
        {
        }

        public virtual void OnGetHistoryMessage(ArrayList lstHistoryMsg, IntPtr pUserData, string szTargetId, GARNEMEX_SearchInfo searchInfo)
        {
        }

        public virtual void onGetAllGroupListFinish(int index)
        {
        }

        public virtual void onGetGroupListFinish(CuSession.Session session)
        {
        }

        public virtual void GetUserList(CuSession.Session session)
        {
        }

        public virtual void OnUserLoginOut(GARNEMEX_Event_Source source)
        {
        }

        public virtual void onGetUserInfoV2(UserGroupInfo.UserInfo userInfo, IntPtr userData)
        {
        }

        public virtual void OnGetOnLineUserInfo(GARNEMEX_UCFG_User_OnlineInfo onlineUserInfo, IntPtr userData)
        {
        }

        /// <summary>
        /// session is an IntPtr here, as in queryResultFailed, while OnGetSearchUAListResult and
        /// OnGetSearchPuListResult take a CuSession.Session.
        /// </summary>
        public virtual void OnGetSearchUserList(IntPtr session, ArrayList userList, bool bFirst)
        {
        }

        /// <summary>
        /// StopTrayIconBlink, StartTaskBarBlink and StopTaskBarBlink do nothing here. Start and
        /// stop are separate calls, so one override does not cover both.
        /// </summary>
        public virtual void StopTrayIconBlink()
        {
        }

        public virtual void StartTaskBarBlink()
        {
        }

        public virtual void StopTaskBarBlink()
        {
        }

        public virtual void onConfStartSpeak(int result)
        {
        }

        public virtual void onConfEndSpeak(int result)
        {
        }

        public virtual void InitializeBVMap()
        {
        }

        public virtual void onVoiceCallCmd(int result, GARNEMEX_PUCFG_OpenDialog openDialogInfo, BVUserData.UserInfoData userInfoData)
        {
        }

        public virtual void ModDeviceChildNode(CuSession.Pu pu)
        {
        }

        public virtual void OnGetPuCarInfo(CuSession.Pu pu, GARNEMEX_PUCFG_CarInfo carInfo)
        {
        }

        public virtual void OnPuUpgrade(int result)
        {
        }

        public virtual void OnSetStorageFormat(string id, int device)
        {
        }

        /// <summary>
        /// addBWList and getBWList share one parameter shape: the CMS id, the list and an untyped
        /// ArrayList of items.
        /// </summary>
        public virtual void addBWList(string cmsID, GARNEMEX_CMSCFG_BWList bwList, ArrayList actionItemList)
        {
        }

        public virtual void getBWList(string cmsID, GARNEMEX_CMSCFG_BWList bwList, ArrayList itemList)
        {
        }

        public virtual void getBWListConfigInfo(string cmsID, GARNEMEX_CMSCFG_BWList_Info info)
        {
        }

        public virtual void getChannelStatusInfo(string vtduId, GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray)
        {
        }

        public virtual void getLoginCMSChannelInfo(CuSession.Channel channel, GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray)
        {
        }

        /// <summary>
        /// groupControlResult and userControlResult have identical parameters; subMethod and result
        /// are raw ints that nothing here checks.
        /// </summary>
        public virtual void groupControlResult(string deviceID, int subMethod, int result)
        {
        }

        public virtual void userControlResult(string deviceID, int subMethod, int result)
        {
        }

        public virtual void onAddAlarmEventActionOk(string name)
        {
        }

        public virtual void onDelAlarmEventAction(string name)
        {
        }

        public virtual void onGetAlarmEventAction(string name)
        {
        }

        public virtual void onGetAlarmEventActionList()
        {
        }

        public virtual void onAddNruSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule schedule)
        {
        }

        public virtual void onDelNruSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem scheduleItem)
        {
        }

        public virtual void onGetNruInfo(GARNEMEX_NRUCFG_NRUInfo nruInfo, GARNEMEX_NRUCFG_StorageMedia[] disks)
        {
        }

        /// <summary>
        /// channelList is an array of ArrayLists, so each element is itself an untyped list whose
        /// items an override must cast.
        /// </summary>
        public virtual void onGetNruSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule schedule, GARNEMEX_NRUCFG_Storage_PU[] puList, ArrayList[] channelList)
        {
        }

        public virtual void onGetNruScheduleList(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem[] list)
        {
        }

        /// <summary>
        /// The add, set and delete link-action callbacks share the (puid,
        /// GARNEMEX_Event_LinkAction_Base) shape, while onGetPuLinkAction receives the full
        /// GARNEMEX_Event_LinkAction.
        /// </summary>
        public virtual void onAddPuLinkAction(string puid, GARNEMEX_Event_LinkAction_Base actionBase)
        {
        }

        public virtual void onSetPuLinkAction(string puid, GARNEMEX_Event_LinkAction_Base actionBase)
        {
        }

        public virtual void onDelPuLinkAction(string puid, GARNEMEX_Event_LinkAction_Base actionBase)
        {
        }

        public virtual void onGetPuLinkAction(string id, GARNEMEX_Event_LinkAction linkAction)
        {
        }

        public virtual void onGetPuLinkActionList(CuSession.Pu pu, GARNEMEX_Event_LinkAction_Base[] actionBases)
        {
        }

        /// <summary>
        /// Same pattern for regions: add, set and delete take a GARNEMEX_Region_Base, and get takes
        /// a GARNEMEX_Region_Info.
        /// </summary>
        public virtual void onAddPuRegion(string puid, GARNEMEX_Region_Base regionBase)
        {
        }

        public virtual void onSetPuRegion(string puid, GARNEMEX_Region_Base regionBase)
        {
        }

        public virtual void onDelPuRegion(string puid, GARNEMEX_Region_Base regionBase)
        {
        }

        public virtual void onGetPuRegion(string id, GARNEMEX_Region_Info regionInfo)
        {
        }

        public virtual void onGetRegionList(GARNEMEX_Region_Base[] regionBases)
        {
        }

        public virtual void onSetRegionReply(bool result, GARNEMEX_Region_Base regionBase)
        {
        }

        public virtual void onBVMapSharePointDrag(IntPtr pointHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
        }

        /// <summary>
        /// Has a body, unlike the callbacks above: it forwards the id and flag unchanged to
        /// GlobalParam.decoderManage. An override that skips the base call leaves decoderManage
        /// without the update.
        /// </summary>
        public virtual void onDecoderDeviceOnOffLine(string id, bool online)
        {
            m_global.decoderManage.onDecoderDeviceOnOffLine(id, online);
        }

        /// <summary>
        /// Hands the whole array to decoderManage; what is kept or replaced is decided there.
        /// </summary>
        public virtual void onGetDecoderDeviceList(GARNEMEX_DECCFG_BaseInfo[] decoderList)
        {
            m_global.decoderManage.onGetDecoderDeviceList(decoderList);
        }

        public virtual void onGetDecoderDeviceInfo(GARNEMEX_DECCFG_DeviceInfo deviceInfo)
        {
            // Looks the device up by deviceInfo.szDeviceID. A null result, meaning an id
            // decoderManage does not know, is ignored without error.
            CDecoderManage.CDecoderDevice device = m_global.decoderManage.getDecoderDevice(deviceInfo.szDeviceID);
            if (device != null)
            {
                device.setDeviceInfo(deviceInfo);
            }
        }

        /// <summary>
        /// Unlike its neighbours, this one is empty and stores nothing in decoderManage, so the
        /// options are lost unless an override keeps them.
        /// </summary>
        public virtual void onGetDecoderOptions(GARNEMEX_DECCFG_Options options, string decoderId)
        {
        }

        public virtual void onGetDecoderChannelParam(GARNEMEX_DECCFG_DecoderParam decoderParam, string decoderId, int decChanIndex)
        {
            // Same lookup-then-store pattern, keyed by decoderId. decChanIndex goes to
            // setDecoderChannelParam with no range check here.
            CDecoderManage.CDecoderDevice device = m_global.decoderManage.getDecoderDevice(decoderId);
            if (device != null)
            {
                device.setDecoderChannelParam(decChanIndex, decoderParam);
            }
        }

        public virtual void onGetDisplayChannelParam(GARNEMEX_DECCFG_DisplayParam displayParam, string decoderId, int disChanIndex)
        {
            // Mirror of onGetDecoderChannelParam for display channels: an unknown decoderId is
            // ignored, and disChanIndex is not checked here.
            CDecoderManage.CDecoderDevice device = m_global.decoderManage.getDecoderDevice(decoderId);
            if (device != null)
            {
                device.setDisplayChannelParam(disChanIndex, displayParam);
            }
        }

        /// <summary>
        /// The configuration getters from here to onGetPuUpdateStatus are all empty. Per-device
        /// ones take an int index or device beside the Pu; per-channel ones take a
        /// CuSession.Channel.
        /// </summary>
        public virtual void onGetAlertIn(CuSession.Pu pu, int index, GARNEMEX_PUCFG_AlertIn alertIn)
        {
        }

        public virtual void onGetAudioIn(CuSession.Pu pu, int index, GARNEMEX_PUCFG_AudioIn audioIn)
        {
        }

        public virtual void onGetAudioOut(CuSession.Pu pu, int index, GARNEMEX_PUCFG_AudioOut audioOut)
        {
        }

        public virtual void onGetSerialPort(CuSession.Pu pu, int index, GARNEMEX_PUCFG_SerialPort serialPort)
        {
        }

        public virtual void onGetChannelEncoderInfo(CuSession.Channel channel)
        {
        }

        public virtual void onGetGpsParam(CuSession.Channel channel, GARNEMEX_PUCFG_GPSParam gpsParam)
        {
        }

        public virtual void onGetGpsSpeedLimit(CuSession.Channel channel, GARNEMEX_PUCFG_GPSSpeedLimit gpsSpeedLimit)
        {
        }

        public virtual void onGetImageExposure(CuSession.Channel channel, GARNEMEX_PUCFG_ImageExposure imageExposure)
        {
        }

        public virtual void onGetPuSnapshotParam(CuSession.Channel channel, GARNEMEX_PUCFG_SnapshotParam snapshotParam)
        {
        }

        public virtual void onGetStorageSchedule(CuSession.Channel channel, GARNEMEX_PUCFG_Storage_Schedule storageSchedule)
        {
        }

        public virtual void onGetStorageFormat(CuSession.Pu pu, int device, GARNEMEX_PUCFG_Storage_Format storageFormat)
        {
        }

        public virtual void onGetStorageMedia(CuSession.Pu pu, int device, GARNEMEX_PUCFG_Storage_Media[] storageMedia)
        {
        }

        public virtual void onGetStorageRule(CuSession.Pu pu, int device, GARNEMEX_PUCFG_Storage_Rule storageRule)
        {
        }

        public virtual void onGetPuDeviceTime(CuSession.Pu pu, GARNEMEX_WallTime deviceTime)
        {
        }

        public virtual void onGetPuEthernet(CuSession.Pu pu, GARNEMEX_PUCFG_Ethernet ethernet)
        {
        }

        public virtual void onGetPuLightInfo(CuSession.Pu pu, GARNEMEX_PUCFG_MiscHardware[] lightInfo)
        {
        }

        public virtual void onGetPuOnlineControl(CuSession.Pu pu, GARNEMEX_PUCFG_OnlineControl onlineControl)
        {
        }

        public virtual void onGetPuPowerInfo(CuSession.Pu pu, GARNEMEX_PUCFG_Power powerInfo)
        {
        }

        public virtual void onGetPuRecordStatus(CuSession.Pu pu, GARNEMEX_OWN_RecordStatus recordStatus)
        {
        }

        public virtual void onGetPuServerInfo(CuSession.Pu pu, GARNEMEX_PUCFG_Servers servers)
        {
        }

        public virtual void onGetPuUpdateStatus(CuSession.Pu pu, GARNEMEX_PUCFG_UpdateStatus updateStatus)
        {
        }

        public virtual void onSetPuChannelInfo(CuSession.Pu pu)
        {
        }

        public virtual void onRegetVideoIn(string id, int device)
        {
        }

        public virtual void onGetGroupInfo(UserGroupInfo.GroupInfo group)
        {
        }

        public virtual void onGetUserListFinish(CuSession.Session session)
        {
        }

        public virtual void onGetLogQurryResult(LogResult result)
        {
        }

        public virtual void onGetVtduInfo(GARNEMEX_VTDUCFG_VTDUInfo vtduInfo)
        {
        }

        public virtual void onGetVtduList(GARNEMEX_VTDUCFG_VTDUItem[] vtduList)
        {
        }

        public virtual void onNotifyNewPu(CuSession.Pu pu)
        {
        }

        /// <summary>
        /// Takes only the dialog, with no error code, unlike OnOpenDialogFailed.
        /// </summary>
        public virtual void onOpenCuDialogFailed(CuDialog.Dialog dlg)
        {
        }

        public virtual void onOpenTspDialogOk(CuDialog.Dialog tspDialog)
        {
        }

        public virtual void onOpenTspDialogFailed(CuDialog.Dialog tspDialog)
        {
        }

        public virtual void onGetCloseTspDialogResult(bool result)
        {
        }

        /// <summary>
        /// data arrives as a raw byte array with the Pu; nothing here reads or copies it.
        /// </summary>
        public virtual void onTspDialogData(CuSession.Pu pu, byte[] data)
        {
        }

        public virtual void onPtzPresetModify(PuPtz ptz)
        {
        }

        /// <summary>
        /// describe is a plain string passed to the adapter unread, separate from
        /// queryResultFailed's numeric result.
        /// </summary>
        public virtual void queryResultDescribe(string describe)
        {
        }
    }
}
