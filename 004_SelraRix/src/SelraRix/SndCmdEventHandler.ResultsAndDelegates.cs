/*
 * Turns native search responses, link-action records and decoder configuration records into
 * managed structures and delivers them to the user interface. Each native-side handler reads its
 * data from an IntPtr with Marshal.PtrToStructure. Arrays are walked record by record at a stride
 * of Marshal.SizeOf. If the main form exists and its handle is created, the handler lazily creates
 * a cached delegate and queues the matching proc method with BeginInvoke. The proc method then
 * runs on the UI thread and forwards the data to m_globalParam.cuToInterface. When there is no
 * usable form, the data is read but dropped. Search responses are dispatched on
 * stSearchInfo.iType: some types are handled synchronously on the calling thread, and the rest are
 * queued as LogResult, BVSearchResponse, history lists or raw responses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SelraRix;
namespace SelraRix
{
    /// <summary>
    /// 完成结构体序列化
    /// </summary>
    public class LogResult
    {
        /// <summary>
        /// 搜索信息
        /// </summary>
        public GARNEMEX_SearchInfo searchInfo;

        /// <summary>
        /// 前端登录日志
        /// </summary>
        public List<BVSearchLogAdapt.GARNEMEX_Search_PULoginLog> puLoginLog;
        /// <summary>
        /// 客户端登录日志
        /// </summary>
        public List<BVSearchLogAdapt.GARNEMEX_Search_CULoginLog> cuLoginLog;
        /// <summary>
        /// 对话日志
        /// </summary>
        public List<BVSearchLogAdapt.GARNEMEX_Search_DialogLog> dialogLog;
        /// <summary>
        /// 操作日志
        /// </summary>
        public List<BVSearchLogAdapt.GARNEMEX_Search_OperateLog> operateLog;
        /// <summary>
        /// 录像文件查询
        /// </summary>
        public List<BVSearchLogAdapt.GARNEMEX_Search_FileInfo> fileInfo;

        /// <summary>
        /// Creates only the list that matches stSearchInfo.iType (3, 2, 5 or 4) and leaves every
        /// other list null; fileInfo is never assigned here, and for any other iType all lists stay
        /// null. For example, with iType 4, iCount 3 and a record size of S bytes, records are read
        /// at pData, pData+S and pData+2S into operateLog. An iCount of zero or less gives an empty
        /// list and pData is not read.
        /// </summary>
        public LogResult(GARNEMEX_Search_Response logResponse)
        {
            searchInfo = logResponse.stSearchInfo;
            // curPtr is a cursor that moves through the contiguous record array; pData must point
            // to at least iCount records of the type chosen below.
            IntPtr curPtr = logResponse.pData;
            switch (logResponse.stSearchInfo.iType)
            {
                case 3:       //前端登录日志
                    puLoginLog = new List<BVSearchLogAdapt.GARNEMEX_Search_PULoginLog>();
                    for (int i = 0; i < logResponse.iCount; ++i)
                    {
                        BVSearchLogAdapt.GARNEMEX_Search_PULoginLog log = (BVSearchLogAdapt.GARNEMEX_Search_PULoginLog)Marshal.PtrToStructure(curPtr, typeof(BVSearchLogAdapt.GARNEMEX_Search_PULoginLog));
                        puLoginLog.Add(log);
                        // The step is the managed marshalled size, so the managed struct layout
                        // must match the native record size exactly, or every record after the
                        // first is read from the wrong offset.
                        curPtr += Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_PULoginLog));
                    }
                    break;
                case 2:       //客户端登录日志
                    cuLoginLog = new List<BVSearchLogAdapt.GARNEMEX_Search_CULoginLog>();
                    for (int i = 0; i < logResponse.iCount; ++i)
                    {
                        BVSearchLogAdapt.GARNEMEX_Search_CULoginLog log = (BVSearchLogAdapt.GARNEMEX_Search_CULoginLog)Marshal.PtrToStructure(curPtr, typeof(BVSearchLogAdapt.GARNEMEX_Search_CULoginLog));
                        cuLoginLog.Add(log);
                        curPtr += Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_CULoginLog));
                    }
                    break;
                case 5:       // 对话日志
                    dialogLog = new List<BVSearchLogAdapt.GARNEMEX_Search_DialogLog>();
                    for (int i = 0; i < logResponse.iCount; ++i)
                    {
                        BVSearchLogAdapt.GARNEMEX_Search_DialogLog log = (BVSearchLogAdapt.GARNEMEX_Search_DialogLog)Marshal.PtrToStructure(curPtr, typeof(BVSearchLogAdapt.GARNEMEX_Search_DialogLog));
                        dialogLog.Add(log);
                        curPtr += Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_DialogLog));
                    }
                    break;
                case 4:       // 操作日志
                    operateLog = new List<BVSearchLogAdapt.GARNEMEX_Search_OperateLog>();
                    for (int i = 0; i < logResponse.iCount; ++i)
                    {
                        BVSearchLogAdapt.GARNEMEX_Search_OperateLog log = (BVSearchLogAdapt.GARNEMEX_Search_OperateLog)Marshal.PtrToStructure(curPtr, typeof(BVSearchLogAdapt.GARNEMEX_Search_OperateLog));
                        operateLog.Add(log);
                        curPtr += Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_OperateLog));
                    }
                    break;
                // Unknown types leave only searchInfo set, which is how callers receive responses
                // whose type has no list here.
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Same pattern as LogResult for record-file results (iType 1 into fileInfo) and front-end
    /// channel lists (iType 6 into pulist); the list that does not match stays null. In this file
    /// it is constructed only in the iType 1 branch of onGetSearchResponseResult.
    /// </summary>
    public class BVSearchResponse
    {
        public GARNEMEX_SearchInfo searchInfo;
        public List<BVSearchLogAdapt.GARNEMEX_Search_FileInfo> fileInfo;
        public List<GARNEMEX_PUChannelInfo> pulist;

        /// <summary>
        /// Reads iCount records from pData during construction, so pData only needs to be valid
        /// until the constructor returns; iCount of zero or less yields an empty list.
        /// </summary>
        public BVSearchResponse(GARNEMEX_Search_Response searchResponse)
        {
            searchInfo = searchResponse.stSearchInfo;
            IntPtr curPtr = searchResponse.pData;
            switch (searchResponse.stSearchInfo.iType)
            {
                case 1:      //远程录像文件搜索信息
                    fileInfo = new List<BVSearchLogAdapt.GARNEMEX_Search_FileInfo>();
                    for (int i = 0; i < searchResponse.iCount; ++i)
                    {
                        BVSearchLogAdapt.GARNEMEX_Search_FileInfo file = (BVSearchLogAdapt.GARNEMEX_Search_FileInfo)Marshal.PtrToStructure(curPtr, typeof(BVSearchLogAdapt.GARNEMEX_Search_FileInfo));
                        fileInfo.Add(file);
                        curPtr += Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_FileInfo));
                    }
                    break;
                case 6:      //前端列表搜索信息
                    // The list is created before the loop, so an iType 6 response with no records
                    // gives an empty list rather than null.
                    pulist = new List<GARNEMEX_PUChannelInfo>();
                    
                    for (int i = 0; i < searchResponse.iCount; ++i)
                    {
                        GARNEMEX_PUChannelInfo file = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(curPtr, typeof(GARNEMEX_PUChannelInfo));
                        pulist.Add(file);
                        curPtr += Marshal.SizeOf(typeof(GARNEMEX_PUChannelInfo));
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 命令回调处理类
    /// </summary>
    public partial class SndCmdEventHandler
    {
        /// <summary>
        /// Bundles one conference's base info and creator with its participators; participators is
        /// an untyped ArrayList, so readers must cast its elements.
        /// </summary>
        public struct ConferenceInfo
        {
            public GARNEMEX_Conf_BaseInfo baseInfo;
            public GARNEMEX_Conf_Participator_Info creator;
            public ArrayList participators;
        }

        /// <summary>
        /// Delegate types used as BeginInvoke targets; BeginInvoke passes its object[] arguments by
        /// position, so each array built below must match its delegate's parameter order and types
        /// exactly.
        /// </summary>
        delegate void OnPuGpsSpeedLimit(IntPtr seesion, string puId, int device, GARNEMEX_PUCFG_GPSSpeedLimit param);
        delegate void OnAlarmEventActionList(GARNEMEX_Event_LinkAction_Base[] actionBases);
        delegate void OnGetAlarmEventAction(GARNEMEX_Event_LinkAction linkAction, ArrayList actions, ArrayList actionObjs, ArrayList sources);
        delegate void OnQuery(IntPtr session, string id, int device, int subMethod, int result, IntPtr usrData);
        delegate void OnControl(IntPtr session, string id, int device, int subMethod, int result, IntPtr usrData, object cmdData);
        private delegate void OnSetPuRegion(GARNEMEX_Region_Base regionBase, string id);
        private delegate void OnDelPuRegion(GARNEMEX_Region_Base regionBase, string id);
        private delegate void OnGetPuRegion(GARNEMEX_Region_Info regionInfo, string id);
        private delegate void OnPuRegionList(string puid, GARNEMEX_Region_Base[] regionBases);
        private delegate void OnAddPuRegion(GARNEMEX_Region_Base regionBase, string id);
        private delegate void OnGetRegion(GARNEMEX_Region_Info regionInfo);
        private delegate void OnRegionList(GARNEMEX_Region_Base[] regionBases);
        private delegate void DgtOnGetRouteMapRegionList(List<GARNEMEX_Route_Plan> baseRegionInfo);
        private delegate void DgtOnGetMapRegionList(List<GARNEMEX_Region_Base> baseRegionList);
        private delegate void DgtOnGetMapRegionRouteList(List<GARNEMEX_Route_Path> baseRegionInfo);
        private delegate void DgtOnGetRoutePathMapRegionInfo(GARNEMEX_Route_Path baseRegionInfo);
        private delegate void DgtOnGetMapRegionInfo(GARNEMEX_Region_Info baseRegionInfo);
        private delegate void OnSetRegionReply(GARNEMEX_Region_Base regionBase, bool result);
        private delegate void GetUserCmpResult(GARNEMEX_UCFG_User_CmpResult cmpResult, IntPtr userData);
        private delegate void OnSetPuLinkAction(GARNEMEX_Event_LinkAction_Base linkAction, string id);
        private delegate void OnDelPuLinkAction(GARNEMEX_Event_LinkAction_Base linkAction, string id);
        private delegate void OnGetPuLinkAction(GARNEMEX_Event_LinkAction linkAction, string id);
        private delegate void OnPuLinkActionList(string puid, GARNEMEX_Event_LinkAction_Base[] actionBases);
        private delegate void OnAddPuLinkAction(GARNEMEX_Event_LinkAction_Base linkAction, string id);

        /// <summary>
        /// Runs on the UI thread through BeginInvoke; note that the interface call takes puid
        /// first, the reverse of this delegate's order.
        /// </summary>
        private void procOnSetPuLinkAction(GARNEMEX_Event_LinkAction_Base actionBase, string puid)
        {
            m_globalParam.cuToInterface.onSetPuLinkAction(puid, actionBase);
        }
        /// <summary>
        /// The result argument is not consulted: the record is read and forwarded whatever its
        /// value.
        /// </summary>
        private void onSetPuLinkAction(IntPtr usrData, string puid, int result)
        {
            // The full GARNEMEX_Event_LinkAction is read from usrData, but only its stBase part is
            // passed to the interface.
            GARNEMEX_Event_LinkAction linkAction = (GARNEMEX_Event_LinkAction)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Event_LinkAction));
            // BeginInvoke needs a created window handle, so before the form exists, or after its
            // handle is gone, the event is silently dropped.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                // The delegate is created once and cached in a field, and later callbacks reuse
                // the same instance.
                if (deleOnSetPuLinkAction == null)
                {
                    deleOnSetPuLinkAction = new OnSetPuLinkAction(procOnSetPuLinkAction);
                }
                // Only the stBase part is queued; it is a copy taken now, so the UI thread does
                // not read usrData.
                m_globalParam.mainForm.BeginInvoke(deleOnSetPuLinkAction, new object[] { linkAction.stBase, puid });
            }
        }
        /// <summary>
        /// UI-thread side of a delete; forwards puid first to the interface, as with set.
        /// </summary>
        private void procOnDelPuLinkAction(GARNEMEX_Event_LinkAction_Base actionBase, string puid)
        {
            m_globalParam.cuToInterface.onDelPuLinkAction(puid, actionBase);
        }
        private void onDelPuLinkAction(IntPtr usrData, string puid, int result)
        {
            // For delete, usrData is read as the base struct only, so it must point to a
            // GARNEMEX_Event_LinkAction_Base.
            GARNEMEX_Event_LinkAction_Base actionBase = (GARNEMEX_Event_LinkAction_Base)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Event_LinkAction_Base));
            // Same drop-on-no-form rule as onSetPuLinkAction; actionBase is already copied, so
            // usrData is not touched after this method returns.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnDelPuLinkAction == null)
                {
                    deleOnDelPuLinkAction = new OnDelPuLinkAction(procOnDelPuLinkAction);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnDelPuLinkAction, new object[] { actionBase, puid });
            }
        }

        public delegate void GARNEMEX_Cmd_ControlResult(IntPtr session, IntPtr pCommand, IntPtr pEvent);
        public delegate void GARNEMEX_OnResponseProtobuf(int method, int submethod, int customMethod, IntPtr data, int length);
        public delegate void OnPuServerInfo(string puId, GARNEMEX_PUCFG_Servers serverInfo);
        private delegate void OnPuUpdateStatus(string puId, GARNEMEX_PUCFG_UpdateStatus updateStatus);
        private delegate void OnPuOnlineControl(string puId, GARNEMEX_PUCFG_OnlineControl onlineControl);
        private delegate void OnPuEthernet(string puId, GARNEMEX_PUCFG_Ethernet ethernet);
        private delegate void OnPuWifi(string puId, GARNEMEX_PUCFG_Wifi wifi, IntPtr userData);
        private delegate void OnPuPowerInfo(string puId, GARNEMEX_PUCFG_Power power);
        private delegate void OnPuCarInfo(string puId, GARNEMEX_PUCFG_CarInfo carinfo);
        private delegate void OnZFYInfo(string puId, GARNEMEX_PUCFG_ZFYInfo zfyInfo);
        private delegate void OnPuRecordStatus(string puId, GARNEMEX_OWN_RecordStatus recordStatusInfo);
        private delegate void OnPuLightInfo(string puId, GARNEMEX_PUCFG_MiscHardware[] lightInfo);
        private delegate void OnPuRadioNetList(string puId, GARNEMEX_PUCFG_RadioNetwork[] radioNet, IntPtr userData);
        private delegate void OnVideoIn(string puId, int index, GARNEMEX_PUCFG_VideoIn videoIn);
        private delegate void OnAudioIn(IntPtr session, string puId, int index, GARNEMEX_PUCFG_AudioIn audioIn);
        private delegate void OnAudioOut(IntPtr session, string puId, int index, GARNEMEX_PUCFG_AudioOut audioOut);
        private delegate void OnAlertIn(IntPtr session, string puId, int index, GARNEMEX_PUCFG_AlertIn alertIn);
        private delegate void OnAlertOut(IntPtr session, string puId, int index, GARNEMEX_PUCFG_AlertOut alertOut);
        private delegate void OnSerialPort(IntPtr session, string puId, int index, GARNEMEX_PUCFG_SerialPort serialPort);
        private delegate void OnEncoderParam(string puId, int index, CuSession.Channel channel);
        private delegate void OnImageExposure(string puId, int index, GARNEMEX_PUCFG_ImageExposure imageExposure);
        private delegate void OnPuPtzAttr(IntPtr session, string puId, int ptzIndex, GARNEMEX_PUCFG_PTZAttr ptzAttr, bool usrCtrlData);
        private delegate void OnPuSnapshotParam(string puId, int index, GARNEMEX_PUCFG_SnapshotParam snapshotParam);
        private delegate void OnPuDeviceInfo(GARNEMEX_PUCFG_DeviceInfo deviceInfo);
        private delegate void OnGetSignalFailed(string puId, IntPtr userData);
        private delegate void OnGetPuDeviceTime(string puId, GARNEMEX_WallTime deviceTime);
        private delegate void OnGetPuDeviceInfoTick(CuSession.Pu pu);
        private delegate void OnPuGpsInfo(IntPtr session, string puId, int device, GARNEMEX_PUCFG_GPSData gpsdata);
        private delegate void OnPuGpsParam(IntPtr session, string puId, int device, GARNEMEX_PUCFG_GPSParam param);
        private delegate void OnPuStorageRule(IntPtr session, string puId, int device, GARNEMEX_PUCFG_Storage_Rule storageRule);
        private delegate void OnPuStorageMedia(IntPtr session, string puId, int device, GARNEMEX_PUCFG_Storage_Media[] storageMedia);
        private delegate void OnPuStorageFormat(IntPtr session, string puId, int device, GARNEMEX_PUCFG_Storage_Format storageFormat);
        private delegate void OnStorageSchedule(string puId, int index, GARNEMEX_PUCFG_Storage_Schedule storageSchedule);
        private delegate void OnGetServerCurrentTime(GARNEMEX_CMSCFG_WallTime cmsCfg_WallTime);
        private delegate void OnLoginCMSChannelInfo(string puId, int index, GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray);
        private delegate void OnGetChannelStatusInfo(string vtduId, GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray);
        private delegate void OnConferenceInfo(ConferenceInfo info, int iTargetIndex);
        private delegate void OnGetDeleteConfList(ArrayList confList);
        private delegate void OnGetBWList(string cmsID, GARNEMEX_CMSCFG_BWList bwList, ArrayList itemList);
        private delegate void OnGetBWListConfigInfo(string cmsID, GARNEMEX_CMSCFG_BWList_Info info);
        private delegate void OnGetRemotePuGroupInfo(GARNEMEX_PUCFG_GroupInfo info, GARNEMEX_PUCFG_GroupPU[] puList);
        private delegate void OnGetRemotePuGroupList(IntPtr session, GARNEMEX_PUCFG_GroupItem[] itemList);
        /****************************转发器**********************************/
        private delegate void OnGetVtduInfo(GARNEMEX_VTDUCFG_VTDUInfo vtduInfo);
        private delegate void OnVtduList(GARNEMEX_VTDUCFG_VTDUItem[] vtduList);
        /*********************************NRU***********************************/
        private delegate void OnGetNruInfo(GARNEMEX_NRUCFG_NRUInfo nruInfo, GARNEMEX_NRUCFG_StorageMedia[] disks);
        private delegate void OnNruList(GARNEMEX_NRUCFG_NRUItem[] nruList);
        private delegate void OnGetNruSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule schedule,
                                    GARNEMEX_NRUCFG_Storage_PU[] puList, ArrayList[] channelList);
        private delegate void OnNruScheduleList(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem[] scheduleList);
        private delegate void OnList(ArrayList confList);
        private delegate void OnConfList(ArrayList confList, int iTargetIndex);
        private delegate void OnConfParticipatorDefaultConf(GARNEMEX_Conf_BaseInfo confInfo, string szTargetID);

        /// <summary>
        /// Delegate for queuing a LogResult that was already built to the UI thread.
        /// </summary>
        private delegate void OnGetLogQurryResult(LogResult result);
        /// <summary>
        /// Builds the LogResult on the calling thread, as an argument to BeginInvoke, so pData is
        /// fully read before this method returns and the UI thread gets only managed lists.
        /// </summary>
        private void onGetLogQurryResult(IntPtr usrData)
        {
            // usrData must point to a whole GARNEMEX_Search_Response; there is no zero check here,
            // unlike onGetSearchResponseResult.
            GARNEMEX_Search_Response logResponse = (GARNEMEX_Search_Response)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Search_Response));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetLogQurryResult == null)
                {
                    deleOnGetLogQurryResult = new OnGetLogQurryResult(procOnGetLogQurryResult);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetLogQurryResult, new object[] { new LogResult(logResponse) });
            }
        }
        /// <summary>
        /// UI-thread target that hands the finished LogResult to the interface.
        /// </summary>
        private void procOnGetLogQurryResult(LogResult result)
        {
            m_globalParam.cuToInterface.onGetLogQurryResult(result);
        }
        private delegate void OnGetHistoryMessage(ArrayList lstHistoryMsg, IntPtr pUserData, string szTargetId, GARNEMEX_SearchInfo searchInfo);
        /// <summary>
        /// UI-thread target; the argument order matches the object[] built in the iType 9 branch.
        /// </summary>
        private void procOnGetHistoryMessage(ArrayList lstHistoryMsg, IntPtr pUserData, string szTargetId, GARNEMEX_SearchInfo searchInfo)
        {
            m_globalParam.cuToInterface.OnGetHistoryMessage(lstHistoryMsg, pUserData, szTargetId, searchInfo);
        }

        private delegate void OnGetSearchResponse(BVSearchResponse searchResponse, IntPtr pUserData, string szTargetId);

        private delegate void SearchServerEventResponse(GARNEMEX_Search_Response response);

        /// <summary>
        /// Central dispatcher for search results, keyed on stSearchInfo.iType. Types 6, 10 and 8
        /// are handled synchronously on this thread. Types 1, 7 and 9 are queued to the UI thread.
        /// Every other value falls through to LogResult. For example, an iType 3 response goes to
        /// the final else and reaches the interface as a LogResult with puLoginLog filled.
        /// </summary>
        private void onGetSearchResponseResult(IntPtr session, IntPtr responseData, IntPtr userData, string szTragetId)
        {
            // A zero pointer means there is nothing to read, so the method returns without
            // notifying anyone.
            if (responseData == IntPtr.Zero)
            {
                return;
            }
 
        GARNEMEX_Search_Response searchResponse = (GARNEMEX_Search_Response)Marshal.PtrToStructure(responseData, typeof(GARNEMEX_Search_Response));
        if (searchResponse.stSearchInfo.iType == 6)              //getIPClient
        {
            // OnBeginGetResult runs first, so the bFirstResult passed on the next line is the
            // value after that call; the per-batch result call comes last.
            m_globalParam.m_SearchPuListManual.OnBeginGetResult(searchResponse);
            m_globalParam.garnemexSession.SessionEvent.Cmd_OnGetSearchPuList(session, searchResponse, m_globalParam.m_SearchPuListManual.bFirstResult);

            m_globalParam.m_SearchPuListManual.SearchPuListResult(searchResponse,userData);
            // Returns directly, so iType 6 never reaches the UI-queued paths below.
            return;
        }
        else if (searchResponse.stSearchInfo.iType == 10)        //NAT
        {
            
            // Unlike iType 6, there is no OnBeginGetResult step before the session event for this
            // type.
            m_globalParam.garnemexSession.SessionEvent.Cmd_OnGetSearchUAList(session, searchResponse);


            m_globalParam.m_SearchPuListManual.SearchUAListResult(searchResponse, userData);
            return;
        }
        else if (searchResponse.stSearchInfo.iType == 1) //远程录像文件搜索信息
        {
            {
                // The BVSearchResponse is constructed here, before queuing, so its fileInfo list
                // is copied while responseData is still at hand.
                if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    if (deleOnGetSearchResponse == null)
                    {
                        deleOnGetSearchResponse = new OnGetSearchResponse(procOnGetSearchResponse);
                    }
                    m_globalParam.mainForm.BeginInvoke(deleOnGetSearchResponse, new object[] { new BVSearchResponse(searchResponse), userData, szTragetId });
                }


            }

        }
        else if (searchResponse.stSearchInfo.iType == 8) //远程用户列表搜索信息
        {
            // Same three-step order as iType 6: begin, then the event with BFirstResult, then the
            // per-batch result, all on this thread.
            m_globalParam.m_SearchUserList.OnBeginGetResult(searchResponse);
            m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnSearchUserList(session, searchResponse, m_globalParam.m_SearchUserList.BFirstResult);
            m_globalParam.m_SearchUserList.SearchUserListResult(searchResponse, userData);
        }

        else if (searchResponse.stSearchInfo.iType == 7) // event
        {
            // Only the response struct is queued, not its records; procSearchServerEventResponse
            // reads pData later on the UI thread, so that buffer must still be valid when the
            // queued call runs.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleSearchServerEventResponse == null)
                {
                    deleSearchServerEventResponse = new SearchServerEventResponse(procSearchServerEventResponse);
                }
                m_globalParam.mainForm.BeginInvoke(deleSearchServerEventResponse, new object[] { searchResponse });
            }
        }

            else if (searchResponse.stSearchInfo.iType == 9)//历史消息记录
        {
            // Message records are copied into managed history structs here, before queuing,
            // because the UI-thread method receives only the list.
            GARNEMEX_SearchInfo search = searchResponse.stSearchInfo;
            IntPtr curPtr = searchResponse.pData;
            // An ArrayList of boxed GARNEMEX_History_IMMsg values; iCount of zero or less leaves
            // it empty but it is still queued.
            ArrayList alHistoryMsg = new ArrayList();
            for (int i = 0; i < searchResponse.iCount; ++i)
            {
                GARNEMEX_Search_IMMsg stSearchMsg = new GARNEMEX_Search_IMMsg();
                stSearchMsg = (GARNEMEX_Search_IMMsg)Marshal.PtrToStructure(curPtr, typeof(GARNEMEX_Search_IMMsg));
                GARNEMEX_History_IMMsg stHistory = new GARNEMEX_History_IMMsg();
                // Each ID buffer is a fresh zero-filled 32-byte array; when the matching native
                // pointer is zero the array stays all zeros, and otherwise exactly 32 bytes are
                // copied, so each non-zero source must have 32 readable bytes.
                stHistory.m_szSendDevID = new byte[32];
                stHistory.m_szSendUserID = new byte[32];
                stHistory.m_szConfID = new byte[32];
                stHistory.m_szRecvDevID = new byte[32];
                stHistory.m_szRecvUserID = new byte[32];
                if (stSearchMsg.szSendDevID != IntPtr.Zero)
                {
                    Marshal.Copy(stSearchMsg.szSendDevID, stHistory.m_szSendDevID, 0, 32);
                }
                if (stSearchMsg.szSendUserID != IntPtr.Zero)
                {
                    Marshal.Copy(stSearchMsg.szSendUserID, stHistory.m_szSendUserID, 0, 32);
                }
                if (stSearchMsg.szConfID != IntPtr.Zero)
                {
                    Marshal.Copy(stSearchMsg.szConfID, stHistory.m_szConfID, 0, 32);
                }
                if (stSearchMsg.szRecvDevID != IntPtr.Zero)
                {
                    Marshal.Copy(stSearchMsg.szRecvDevID, stHistory.m_szRecvDevID, 0, 32);
                }
                if (stSearchMsg.szRecvUserID != IntPtr.Zero)
                {
                    Marshal.Copy(stSearchMsg.szRecvUserID, stHistory.m_szRecvUserID, 0, 32);
                }
                stHistory.iHasBeenRecv = stSearchMsg.iHasBeenRecv;
                stHistory.iCombMsgOrder = stSearchMsg.iCombMsgOrder;
                // Assigning the struct copies its fields, but its byte array would still be
                // shared, so a new 512-byte array is allocated and filled below; the source stMsg
                // array must hold at least 512 bytes or the loop throws.
                stHistory.stMsg = stSearchMsg.stMsg;
                stHistory.stMsg.stMsg = new byte[512];
                for (int j = 0; j < 512; j++)
                {
                    stHistory.stMsg.stMsg[j] = stSearchMsg.stMsg.stMsg[j];

                }
                // Adding boxes the struct, so later changes to stHistory in the next iteration do
                // not affect entries already in the list.
                alHistoryMsg.Add(stHistory);
                // Advances by the managed size of GARNEMEX_Search_IMMsg, so that layout must match the
                // native record.
                curPtr += Marshal.SizeOf(typeof(GARNEMEX_Search_IMMsg));
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetHistoryMessage == null)
                {
                    deleOnGetHistoryMessage = new OnGetHistoryMessage(procOnGetHistoryMessage);
                }
                // searchInfo goes last, matching the OnGetHistoryMessage parameter order.
                m_globalParam.mainForm.BeginInvoke(deleOnGetHistoryMessage, new object[] { alHistoryMsg, userData, szTragetId,search });
            }
        }
        else
        {
            // Fallback for every other iType: types 2 to 5 fill one LogResult list; any other
            // value still arrives as a LogResult with only searchInfo set.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetLogQurryResult == null)
                {
                    deleOnGetLogQurryResult = new OnGetLogQurryResult(procOnGetLogQurryResult);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetLogQurryResult, new object[] { new LogResult(searchResponse) });
            }
        }

    }
    
        /// <summary>
        /// UI-thread target; the interface takes the target id first, so the order differs from the
        /// delegate's.
        /// </summary>
        private void procOnGetSearchResponse(BVSearchResponse searchResponse, IntPtr pUserData, string szTargetId)
        {
            m_globalParam.cuToInterface.onGetSearchResponse(szTargetId, searchResponse, pUserData);
        }

        /// <summary>
        /// Runs on the UI thread and reads pData itself. It reads iCount records of
        /// GARNEMEX_Event_SourceSaved at a stride of Marshal.SizeOf. The event manager form is optional
        /// and only receives the list when it exists.
        /// </summary>
        private void procSearchServerEventResponse(GARNEMEX_Search_Response response)
        {
            // pData must still point at iCount GARNEMEX_Event_SourceSaved records when this queued
            // call runs.
            IntPtr curPtr = response.pData;
            // The array length is iCount, so a negative count throws OverflowException here; zero
            // gives an empty array.
            GARNEMEX_Event_SourceSaved[] cmsEvtBySearch = new GARNEMEX_Event_SourceSaved[response.iCount];
            for (int i = 0; i < response.iCount; ++i)
            {
                GARNEMEX_Event_SourceSaved log = (GARNEMEX_Event_SourceSaved)Marshal.PtrToStructure(curPtr, typeof(GARNEMEX_Event_SourceSaved));
                cmsEvtBySearch[i] = log;
                curPtr += Marshal.SizeOf(typeof(GARNEMEX_Event_SourceSaved));
            }
            // If there is no event log object, the records are read and then discarded; the event
            // manager form only gets the list when it also exists.
            if (m_globalParam != null && m_globalParam.eventLog != null)
            {
                m_globalParam.eventLog.onGetCmsEvtBySearch(cmsEvtBySearch);
                if(m_globalParam.eventLog.m_formEventManager != null)
                    m_globalParam.eventLog.m_formEventManager.getServerEventList(response, cmsEvtBySearch);
            }

        }
        /// <summary>
        /// Delegate for queuing the decoder device array to the UI thread.
        /// </summary>
        private delegate void OnDecoderDeviceList(GARNEMEX_DECCFG_BaseInfo[] decorderList);
        /// <summary>
        /// Checks the default session on the UI thread at delivery time, so a list that arrives
        /// after the default session is cleared is dropped.
        /// </summary>
        private void proconGetDecoderDeviceList(GARNEMEX_DECCFG_BaseInfo[] decorderList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.cuToInterface.onGetDecoderDeviceList(decorderList);
        }
        /// <summary>
        /// Copies dataCount records of GARNEMEX_DECCFG_BaseInfo at a Marshal.SizeOf stride. A dataCount
        /// of zero gives an empty array and data is not read.
        /// </summary>
        private void onGetDecoderDeviceList(IntPtr session, IntPtr data, int dataCount)
        {
            IntPtr curPtr = data;
            GARNEMEX_DECCFG_BaseInfo[] list = new GARNEMEX_DECCFG_BaseInfo[dataCount];
            for (int i = 0; i < dataCount; i++)
            {
                GARNEMEX_DECCFG_BaseInfo positionAlarmConfig = (GARNEMEX_DECCFG_BaseInfo)Marshal.PtrToStructure(curPtr, typeof(GARNEMEX_DECCFG_BaseInfo));
                list[i] = positionAlarmConfig;
                curPtr += Marshal.SizeOf(typeof(GARNEMEX_DECCFG_BaseInfo));
            }
            // The array is complete before queuing, so the UI thread never reads data.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnDecoderDeviceList == null)
                {
                    deleOnDecoderDeviceList = new OnDecoderDeviceList(proconGetDecoderDeviceList);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnDecoderDeviceList, new object[] { list });
            }
        }

        ///用来加载透传码流的QA解码器参数界面
        private delegate void OnDecoderDeivceInfo(GARNEMEX_DECCFG_DeviceInfo decoderDeviceInfo);
        /// <summary>
        /// Same delivery-time default-session check as the device list.
        /// </summary>
        private void procOnGetDecoderDeviceInfo(GARNEMEX_DECCFG_DeviceInfo decoderDeviceInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.cuToInterface.onGetDecoderDeviceInfo(decoderDeviceInfo);
        }
        /// <summary>
        /// Reads one GARNEMEX_DECCFG_DeviceInfo from data; data must point to a full record, and it
        /// is copied before queuing.
        /// </summary>
        private void onGetDecoderDeviceInfo(IntPtr session, IntPtr data)
        {
            GARNEMEX_DECCFG_DeviceInfo deviceInfo = (GARNEMEX_DECCFG_DeviceInfo)Marshal.PtrToStructure(data, typeof(GARNEMEX_DECCFG_DeviceInfo));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnDecoderDeviceInfo == null)
                {
                    deleOnDecoderDeviceInfo = new OnDecoderDeivceInfo(procOnGetDecoderDeviceInfo);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnDecoderDeviceInfo, new object[] { deviceInfo });
            }
        }

        private delegate void OnDecoderOptions(GARNEMEX_DECCFG_Options decoderOptions, string decoderID);
        /// <summary>
        /// Forwards the options with the decoder id; dropped when no default session exists at
        /// delivery.
        /// </summary>
        private void procOnGetDecoderOptions(GARNEMEX_DECCFG_Options decoderOptions, string decoderID)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.cuToInterface.onGetDecoderOptions(decoderOptions, decoderID);
        }
        /// <summary>
        /// id travels with the copied options so the UI side knows which decoder they belong to.
        /// </summary>
        private void onGetDecoderOptions(IntPtr session, IntPtr data, string id)
        {
            GARNEMEX_DECCFG_Options decoderOptions = (GARNEMEX_DECCFG_Options)Marshal.PtrToStructure(data, typeof(GARNEMEX_DECCFG_Options));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnDecoderOptions == null)
                {
                    deleOnDecoderOptions = new OnDecoderOptions(procOnGetDecoderOptions);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnDecoderOptions, new object[] { decoderOptions, id });
            }
        }

        private delegate void OnGetDecChanParam(GARNEMEX_DECCFG_DecoderParam decoderParam, string decoderId, int decChanIndex);
        /// <summary>
        /// Dropped when the default session is null by the time the UI thread runs this.
        /// </summary>
        private void procOnGetDecoderChannelParam(GARNEMEX_DECCFG_DecoderParam decoderParam, string decoderId, int decChanIndex)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.cuToInterface.onGetDecoderChannelParam(decoderParam, decoderId, decChanIndex);

        }
        /// <summary>
        /// Parameter order differs from the delegate: the pointer comes last here, while the queued
        /// array puts the copied struct first.
        /// </summary>
        private void onGetDecoderChannelParam(IntPtr hSession, string decoderId, int decChanIndex, IntPtr decChanParam)
        {
            GARNEMEX_DECCFG_DecoderParam decoderParam = (GARNEMEX_DECCFG_DecoderParam)Marshal.PtrToStructure(decChanParam, typeof(GARNEMEX_DECCFG_DecoderParam));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetChanParam == null)
                {
                    deleOnGetChanParam = new OnGetDecChanParam(procOnGetDecoderChannelParam);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetChanParam, new object[] { decoderParam, decoderId, decChanIndex });
            }
        }
        
        private delegate void OnGetDisChanParam(GARNEMEX_DECCFG_DisplayParam displayParam, string decoderId, int disChanIndex);
        /// <summary>
        /// Same pattern as the decoder channel path, for display channels.
        /// </summary>
        private void procOnGetDisplayChannelParam(GARNEMEX_DECCFG_DisplayParam displayParam, string decoderId, int disChanIndex)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            m_globalParam.cuToInterface.onGetDisplayChannelParam(displayParam, decoderId, disChanIndex);
        }
        /// <summary>
        /// decoderId and disChanIndex are passed through unchanged so the interface can locate the
        /// display channel.
        /// </summary>
        private void onGetDisplayChannelParam(IntPtr hSession, string decoderId, int disChanIndex, IntPtr disChanParam)
        {
            GARNEMEX_DECCFG_DisplayParam displayParam = (GARNEMEX_DECCFG_DisplayParam)Marshal.PtrToStructure(disChanParam, typeof(GARNEMEX_DECCFG_DisplayParam));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetDisChanParam == null)
                {
                    deleOnGetDisChanParam = new OnGetDisChanParam(procOnGetDisplayChannelParam);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetDisChanParam, new object[] { displayParam, decoderId, disChanIndex });
            }
        }

        private delegate void OnGetPuListCmd(CuSession.Session session);
        /// <summary>
        /// Runs on the UI thread and builds a PU-list query command for the session with no PU
        /// attached.
        /// </summary>
        private void procOnGetPuListCmd(CuSession.Session session)
                {
                    NetworkCmdSend.NetCommand sndNetCmd = new NetworkCmdSend.NetCommand();
                    sndNetCmd.commandData = session;
                    sndNetCmd.pu = null;
                    sndNetCmd.commandType = (int)CmdType.BVC_PUCFG_QUERY_PULIST;
                    sndNetCmd.commandOper = (int)OperateType.BVC_CTRL_OPER_DEFAULT;
                    // If the sender reports an equivalent command as already sent, nothing new is
                    // queued; the check runs on the command before sendFunction is set.
                    if (m_globalParam.netCmdSender.alreadySent(sndNetCmd))
                    {
                        return;
                    }
            
                    // The send function is bound to the session's getPuList and sent at once
                    // instead of through a delayed queue.
                    sndNetCmd.sendFunction = m_globalParam.garnemexSession.getPuList;
                    m_globalParam.netCmdSender.sendCmdImmediate(sndNetCmd);
                }
        /// <summary>
        /// Moves the PU-list request onto the UI thread; with no form or no handle, no request is
        /// made.
        /// </summary>
        private void GetPuListCmd(CuSession.Session session)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetPuListCmd == null)
                {
                    deleOnGetPuListCmd = new OnGetPuListCmd(procOnGetPuListCmd);
                }

                m_globalParam.mainForm.BeginInvoke(deleOnGetPuListCmd, new object[] { session });

            }
         }

    }
}
