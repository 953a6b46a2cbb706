/*
 * Receives callbacks from the core library through the CuToInterface base and routes each one to
 * the matching panel or page held in globalPage. A successful login starts a chain of queries: the
 * user's own record, the device list, then user groups, and each completion asks for the next
 * step. Requests are built as NetCommand objects and handed to netCmdSender, whose sendFunction
 * runs later. Several completion and failure handlers report back with sendDone(null). Device
 * configuration replies are usually stored into the Pu first through keep, because the pages they
 * notify receive only the device.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.NetworkCmdSend;

namespace ElleVo
{
    /// <summary>
    /// 管理端的界面适配：核心库的回调在这里转到 globalPage 中对应的面板和页面
    /// </summary>
    public class InterfaceAdapter : CuToInterface
    {
        /// <summary>
        /// Shared application state; the base class gets the same object, and every handler reaches
        /// panels, caches and the command sender through it.
        /// </summary>
        private ManagerGlobalParam m_globalParam;

        public InterfaceAdapter(ManagerGlobalParam globalParam, Image image, ToolStripStatusLabel label)
            : base(globalParam, image, label)
        {
            m_globalParam = globalParam;
        }

        /// <summary>
        /// Read on each use, so handlers always reach the globalPage currently held by
        /// m_globalParam.
        /// </summary>
        private GlobalPage page
        {
            get { return m_globalParam.globalPage; }
        }

        #region 会话
        /// <summary>
        /// 请求设备列表；bRetry 为 true 时按服务器超时的两倍延后重发
        /// </summary>
        public void getPuList(Session session, bool bRetry)
        {
            NetCommand cmd = new NetCommand();
            cmd.commandData = session;
            // pu stays null; the query carries only the session.
            cmd.pu = null;
            cmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST;
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.garnemexSession.getPuList);
            // The retry waits twice the configured server timeout before the query goes out again;
            // for example, 10 s gives 20 s.
            if (bRetry)
            {
                m_globalParam.netCmdSender.sendCmdAfterSec(cmd, m_globalParam.config.ServerTimeoutSec * 2);
            }
            else
            {
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
        }

        public void getGroupList(Session session, int index = 1)
        {
            NetCommand cmd = new NetCommand();
            cmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_GROUP_GETLIST;
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            cmd.commandData = session;
            // The index rides in userData to getGroupListProc. onGetAllGroupListFinish sends a new
            // query with the index it is given.
            cmd.userData = index;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getGroupListProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        public void getUserList(Session session)
        {
            NetCommand cmd = new NetCommand();
            cmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GETLIST;
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            cmd.commandData = session;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getUserListProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        public override void onSessionLoginOk(Session session)
        {
            m_globalParam.loginForm.loginOk();
            // An existing currentUser is kept only if its id equals the configured login name.
            // Otherwise it is replaced by a fresh one with an empty group name.
            if (m_globalParam.currentUser == null || !m_globalParam.currentUser.id.Equals(m_globalParam.config.LoginUsrName))
            {
                m_globalParam.currentUser = new UserGroupInfo.UserInfo(new UserGroupInfo.GroupInfo(""), m_globalParam.config.LoginUsrName);
            }
            // 登录用户的权限（设备管理等）决定可配置的设备，先于设备列表查询
            NetCommand cmd = new NetCommand();
            cmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GET;
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            cmd.commandData = m_globalParam.currentUser;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.queryUserInfoProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            // After the user query: device tree session node, device list, user groups, NRU and
            // alarm panels, then the decoder tree's session node.
            page.deviceLeft.createSessionNode();
            getPuList(session, false);
            getGroupList(session);
            page.nruLeft.onSessionLoginOk(session);
            page.alarmLeft.onSessionLoginOk(session);
            page.decoderManagerLeft.createSessionNode();
        }

        public override void onSessionLoginFailed(bool bRelogin)
        {
            m_globalParam.loginForm.loginFailed();
            // On a failed relogin only the login form is told. On a failed first login the core is
            // also logged out.
            if (bRelogin)
            {
                return;
            }
            m_globalParam.interfaceToCu.logout();
        }

        public override void reInit(string sessionName)
        {
            m_globalParam.globalPage.mainPage.ClearResource();
        }

        public override void onSessionDisconnect(Session session)
        {
            // Only the device tree and the alarm panel are reset here.
            page.deviceLeft.ClearAllNode();
            page.alarmLeft.onSessionDisconnect();
        }

        public override void queryResultFailed(IntPtr session, string puId, int device, int subMethod, int result, object userdata)
        {
            // Every failed query is reported to the sender. Only the device list query is
            // repeated, and only while a default session exists.
            m_globalParam.netCmdSender.sendDone(null);
            if (subMethod == BVSDKAdapter.GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST && m_globalParam.garnemexSession.DefaultSession != null)
            {
                getPuList(m_globalParam.garnemexSession.DefaultSession, true);
            }
        }
        #endregion

        #region 设备树
        public override void onGetPuListFinish(Session session)
        {
            // Completion is reported to the sender before the tree is built, and remote device
            // groups are requested only after the tree exists.
            m_globalParam.netCmdSender.sendDone(null);
            page.deviceLeft.CreatePuListTree();
            m_globalParam.remotePuGroup.getGroupList();
        }

        public override void OnGetSearchPuListResult(Session session, ArrayList puList, bool bFirstResult)
        {
            page.deviceLeft.CreateSearchPuList(session, puList, bFirstResult);
            // Groups are requested with the first batch of search results only, not with each
            // later batch.
            if (bFirstResult)
            {
                m_globalParam.remotePuGroup.getGroupList();
            }
        }

        public override void OnManualSearchPuListNotify(int code, object userData)
        {
            // Each search notice maps to one main-form handler; codes not listed do nothing.
            switch (code)
            {
                case (int)SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_CODE_BEGIN:
                    m_globalParam.mainForm.OnBeginSearchPuList();
                    break;
                case (int)SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_CODE_FINISH:
                    m_globalParam.mainForm.OnFinishSearchPuList();
                    break;
                case (int)SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_SUPPORT:
                    m_globalParam.mainForm.OnSupportSearch();
                    break;
                case (int)SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_UNSUPPORT:
                    m_globalParam.mainForm.OnUnsupportSearch();
                    break;
                case (int)SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_TIMEOUT:
                    m_globalParam.mainForm.OnSearchTimeout();
                    break;
                case (int)SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_KEYWORD_FINISH:
                    // For this code userData is cast to string, so it must carry the keyword.
                    m_globalParam.mainForm.OnFinishKeywordSearch((string)userData);
                    break;
                default:
                    break;
            }
        }

        public override void onPuChannelNotify(ArrayList notifyPuList)
        {
            page.deviceLeft.onNotifyPuChannel(notifyPuList);
        }

        /// <summary>
        /// Status refreshes and explicit child-node changes share the same tree update.
        /// </summary>
        public override void refreshPuStatus(Pu pu)
        {
            page.deviceLeft.modifyDeviceChildNode(pu);
        }

        public override void ModDeviceChildNode(Pu pu)
        {
            page.deviceLeft.modifyDeviceChildNode(pu);
        }

        public override void onGetPuDeviceInfo(Pu pu)
        {
            page.deviceLeft.onGetPuDeviceInfo(pu);
        }

        public override void onDeletePu(Pu pu)
        {
            page.deviceLeft.onDeletePu(pu);
        }

        public override void OnUserLoginOut(GARNEMEX_Event_Source source)
        {
            page.deviceLeft.onUserLoginOut(source);
        }

        public override void onPtzPresetModify(PuPtz ptz)
        {
            page.deviceLeft.onPtzModify(ptz);
        }

        public override void onGetPTZInfo(PuPtz ptz)
        {
            // The PTZ page and the alarm panel both receive the same object.
            page.puPtzConf.onGetPtzInfo(ptz);
            page.alarmLeft.onGetPtzInfo(ptz);
        }

        public override void onGetRemotePuGroupList()
        {
            page.deviceLeft.onGetRemotePuGroup();
            // the groups' devices come with each group's info
            m_globalParam.remotePuGroup.GetAllGroupInfo();
        }

        public override void onGetRemotePuGroupInfo(string id)
        {
            // Reported done before the lookup; an id with no group in remotePuGroup updates
            // nothing.
            m_globalParam.netCmdSender.sendDone(null);
            RemotePuGroup.Group group = m_globalParam.remotePuGroup.getGroup(id);
            if (group != null)
            {
                page.deviceLeft.onGetRemotePuGroupInfo(group);
            }
        }

        public override void onAddRemotePuGroup(string id)
        {
            page.deviceLeft.onAddRemotePuGroup(id);
        }

        public override void onModRemotePuGroup(string id)
        {
            page.deviceLeft.onModRemotePuGroup(id);
        }

        public override void onDelRemotePuGroup(string id)
        {
            page.deviceLeft.onDelRemotePuGroup(id);
        }
        #endregion

        #region 设备配置
        /// <summary>
        /// 设备信息页读取 pu 中缓存的配置，应答先存入对应的 PuDevice
        /// </summary>
        private static void keep(PuDevice device, object value)
        {
            // Replaces the list with the single latest reply, so a page reading deviceInfo finds
            // exactly one item. Replies that come as arrays use Clear and AddRange instead.
            device.deviceInfo.Clear();
            device.deviceInfo.Add(value);
        }

        public override void onGetPuServerInfo(Pu pu, GARNEMEX_PUCFG_Servers servers)
        {
            keep(pu.serverInfo, servers);
            // onGetStartInfo gets only the device and a section type, so the reply must already be
            // stored in pu before the call.
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.SERVER);
        }

        public override void onGetPuDeviceTime(Pu pu, GARNEMEX_WallTime deviceTime)
        {
            // Device time is not stored in pu; it goes straight to the server page.
            page.puConfigPuServer.onGetPuDeviceTime(pu, deviceTime);
        }

        public override void onGetPuPowerInfo(Pu pu, GARNEMEX_PUCFG_Power powerInfo)
        {
            keep(pu.powerInfo, powerInfo);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.SERVER);
        }

        public override void onGetPuOnlineControl(Pu pu, GARNEMEX_PUCFG_OnlineControl onlineControl)
        {
            keep(pu.onlineControl, onlineControl);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.ONLINE);
        }

        public override void onGetPuLightInfo(Pu pu, GARNEMEX_PUCFG_MiscHardware[] lightInfo)
        {
            // The whole array replaces the list, so an empty array leaves it empty.
            pu.MiscHardware.deviceInfo.Clear();
            pu.MiscHardware.deviceInfo.AddRange(lightInfo);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.LIGHTINFO);
        }

        public override void onGetPuRecordStatus(Pu pu, GARNEMEX_OWN_RecordStatus recordStatus)
        {
            keep(pu.recordStatus, recordStatus);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.RECORDSTATUS);
        }

        public override void onGetPuEthernet(Pu pu, GARNEMEX_PUCFG_Ethernet ethernet)
        {
            keep(pu.etherNet, ethernet);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.ETHERNET);
        }

        public override void onGetPuWifi(Pu pu, GARNEMEX_PUCFG_Wifi wifi, IntPtr userData)
        {
            keep(pu.wifiNet, wifi);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.WIFI);
        }

        public override void onGetPuRadioNet(Pu pu, GARNEMEX_PUCFG_RadioNetwork[] radioNetList, IntPtr userData)
        {
            pu.radioNet.deviceInfo.Clear();
            pu.radioNet.deviceInfo.AddRange(radioNetList);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.RADIO);
        }

        public override void OnGetPuCarInfo(Pu pu, GARNEMEX_PUCFG_CarInfo carInfo)
        {
            keep(pu.carInfo, carInfo);
            // showCarInfo receives only pu, so it reads the car info stored just above.
            page.puConfigCarInfo.showCarInfo(pu);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.CARINFO);
        }

        public override void OnGetZFYInfo(Pu pu, GARNEMEX_PUCFG_ZFYInfo zfyInfo)
        {
            keep(pu.zfyInfo, zfyInfo);
            // Stored first for the same reason: showZFYInfo receives only pu.
            page.puConfigPoliceInfo.showZFYInfo(pu);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.ZFYINFO);
        }

        public override void onGetPuLinkActionList(Pu pu, GARNEMEX_Event_LinkAction_Base[] actionBases)
        {
            pu.linkAction.deviceInfo.Clear();
            pu.linkAction.deviceInfo.AddRange(actionBases);
            // The action list is read back from pu.linkAction, which holds exactly this reply.
            page.puConfigLinkAction.showLinkActionList(pu);
            page.puConfigStartInfo.onGetStartInfo(pu, PUControlManager.PuConf_StartInfo.InfoType.LINKACTION);
        }

        public override void onGetPuUpdateStatus(Pu pu, GARNEMEX_PUCFG_UpdateStatus updateStatus)
        {
            // Update status goes straight to the page without being stored.
            page.puConfigStartInfo.onGetUpdateStatus(pu, updateStatus);
        }

        public override void OnPuUpgrade(int result)
        {
            page.puConfigStartInfo.OnPuUpgrade(result);
        }

        // 管理端唯一的共享地图在设备信息页的“位置设置”中
        public override void onBVMapInitFinish(IntPtr mapHandle)
        {
            page.puConfigStartInfo.onMapInitFinish();
        }

        public override void onBVMapRButtonClick(IntPtr mapHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
            // Right-clicks on the map and on a point open different menus on the same page.
            page.puConfigStartInfo.showContextMenuStripMapReview();
        }

        public override void onBVMapOnPointRButtonClick(IntPtr pointHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
            page.puConfigStartInfo.showContextMenuStripMapPoint();
        }

        public override void onBVMapSharePointDrag(IntPtr pointHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
            // A dragged point hands its new position to the page.
            page.puConfigStartInfo.onGpsMapPointDrag(pointPos);
        }

        public override void onGetChannelEncoderInfo(Channel channel)
        {
            page.puConfigChannel.onGetPuEncorderChannelInfo(channel);
        }

        public override void onGetVideoIn(Channel channel, GARNEMEX_PUCFG_VideoIn videoIn)
        {
            page.puConfigVideoIn.onGetVideoIn(channel, videoIn);
        }

        public override void onSetVideoIn(bool result, GARNEMEX_PUCFG_VideoIn videoIn)
        {
            page.puConfigVideoIn.onSetVideoIn(result);
        }

        public override void onRegetVideoIn(string id, int device)
        {
            // A re-read request for one device index goes back to the device tree with the device
            // id.
            page.deviceLeft.RegetVideoInInfo(id, device);
        }

        public override void onGetImageExposure(Channel channel, GARNEMEX_PUCFG_ImageExposure imageExposure)
        {
            page.puConfigVideoIn.onGetImageExposure(channel, imageExposure);
        }

        public override void onGetPuSnapshotParam(Channel channel, GARNEMEX_PUCFG_SnapshotParam snapshotParam)
        {
            page.puConfigVideoIn.onGetPuSnapshotParam(channel, snapshotParam);
        }

        public override void onGetStorageSchedule(Channel channel, GARNEMEX_PUCFG_Storage_Schedule storageSchedule)
        {
            // Stored on the channel first because onGetStorageSchedule receives only the channel.
            keep(channel.storageSchedule, storageSchedule);
            page.puConfigStorageSchedule.onGetStorageSchedule(channel);
        }

        public override void onGetAudioIn(Pu pu, int index, GARNEMEX_PUCFG_AudioIn audioIn)
        {
            // Audio, alarm and serial-port values go to their pages with the device and index and
            // are not stored in pu.
            page.puConfigAudioIn.showValue(pu, index, audioIn);
        }

        public override void onGetAudioOut(Pu pu, int index, GARNEMEX_PUCFG_AudioOut audioOut)
        {
            page.puConfigAudioOut.showValue(pu, index, audioOut);
        }

        public override void onGetAlertIn(Pu pu, int index, GARNEMEX_PUCFG_AlertIn alertIn)
        {
            page.puConfigAlertIn.showValue(pu, index, alertIn);
        }

        public override void onGetAlertOut(Pu pu, int device, GARNEMEX_PUCFG_AlertOut alertOut)
        {
            page.puConfigAlertOut.showValue(pu, device, alertOut);
        }

        public override void onGetSerialPort(Pu pu, int index, GARNEMEX_PUCFG_SerialPort serialPort)
        {
            page.puConfigSerialPortConf.showValue(pu, index, serialPort);
        }

        public override void onGetStorageMedia(Pu pu, int device, GARNEMEX_PUCFG_Storage_Media[] storageMedia)
        {
            // Only the first medium is shown; an empty array leaves the page as it was.
            if (storageMedia.Length > 0)
            {
                page.puConfigStorage.showValue(pu, device, storageMedia[0]);
            }
        }

        public override void onGetStorageRule(Pu pu, int device, GARNEMEX_PUCFG_Storage_Rule storageRule)
        {
            // Rule and format replies go to the same storage page as the media, with the same
            // device index.
            page.puConfigStorage.showValue(pu, device, storageRule);
        }

        public override void onGetStorageFormat(Pu pu, int device, GARNEMEX_PUCFG_Storage_Format storageFormat)
        {
            page.puConfigStorage.showValue(pu, device, storageFormat);
        }

        public override void onGetGpsData(Channel gps, GARNEMEX_PUCFG_GPSData gpsData)
        {
            // GPS data is stored on the channel's parent device, not on the channel.
            keep(gps.parent.gpsInfo, gpsData);
            page.puConfigGPS.onGetGpsData(gps, gpsData);
        }

        public override void onGetGpsParam(Channel channel, GARNEMEX_PUCFG_GPSParam gpsParam)
        {
            page.puConfigGPS.onGetGpsParam(channel, gpsParam);
        }

        public override void onGetGpsSpeedLimit(Channel channel, GARNEMEX_PUCFG_GPSSpeedLimit gpsSpeedLimit)
        {
            page.puConfigGPS.onGetGpsSpeedLimit(channel, gpsSpeedLimit);
        }

        public override void onGetRegionList(GARNEMEX_Region_Base[] regionBases)
        {
            page.puConfigGPS.onGetRegionList(regionBases);
        }

        public override void onGetPuRegionList(Pu pu, GARNEMEX_Region_Base[] regionBases)
        {
            page.puConfigGPS.onGetPuRegionList(pu, regionBases);
        }
        #endregion

        #region 用户与群组
        public override void onGetAllGroupListFinish(int index)
        {
            // The follow-up group query needs the default session; without one, the chain stops
            // here.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                getGroupList(m_globalParam.garnemexSession.DefaultSession, index);
            }
        }

        public override void onGetGroupListFinish(Session session)
        {
            // A finished group list leads to the user list. Its completion, below, reports to the
            // sender and redraws the user tree.
            getUserList(session);
        }

        public override void GetUserList(Session session)
        {
            getUserList(session);
        }

        public override void onGetUserListFinish(Session session)
        {
            m_globalParam.netCmdSender.sendDone(null);
            page.userLeft.showUserTree();
        }

        public override void onGetUserInfo(UserGroupInfo.UserInfo userInfo)
        {
            page.userLeft.onGetUserInfo(userInfo);
        }

        public override void onGetGroupInfo(UserGroupInfo.GroupInfo group)
        {
            page.userLeft.onGetGroupInfo(group);
        }

        public override void onUserDel(string userId)
        {
            // A deletion redraws the whole user tree rather than removing one node.
            page.userLeft.showUserTree();
        }

        public override void onGroupDel(string groupId)
        {
            page.userLeft.showUserTree();
        }

        public override void userControlResult(string deviceID, int subMethod, int result)
        {
            // User and group control results both end in onControlResult with the device id and
            // result code.
            page.userLeft.onControlResult(deviceID, result);
        }

        public override void groupControlResult(string deviceID, int subMethod, int result)
        {
            page.userLeft.onControlResult(deviceID, result);
        }

        public override void onGetOnlineUserList(ArrayList userList)
        {
            page.OnlineUserInfo.onGetOnlineUserList(userList);
            page.alarmLeft.onGetOnlineUserList(userList);
        }
        #endregion

        #region 日志
        public override void onGetLogQurryResult(LogResult result)
        {
            // While a month export is running, its object takes every log result and the result
            // page receives none.
            if (page.logLeft.MonthExport != null)
            {
                page.logLeft.MonthExport.onSearchResponse(result);
                return;
            }
            page.logQurryResult.onResponse(result);
        }
        #endregion

        #region 存储服务器
        public override void onGetNruList(GARNEMEX_NRUCFG_NRUItem[] nruList)
        {
            // nruManager gets the list before the panel does.
            m_globalParam.nruManager.onGetNruList(nruList);
            page.nruLeft.onGetNruList(nruList);
        }

        public override void onNruOnOffLine(string id, bool online)
        {
            page.nruLeft.onNruOnOffLine(id, online);
        }

        public override void onGetNruInfo(GARNEMEX_NRUCFG_NRUInfo nruInfo, GARNEMEX_NRUCFG_StorageMedia[] disks)
        {
            // The panel shows the object nruManager.onGetNruInfo returns, not the raw reply.
            page.nruLeft.onGetNruInfo(m_globalParam.nruManager.onGetNruInfo(nruInfo, disks));
        }

        public override void onGetNruScheduleList(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem[] list)
        {
            page.nruLeft.onGetScheduleList(m_globalParam.nruManager.onGetScheduleList(id, list));
        }

        public override void onGetNruSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule schedule, GARNEMEX_NRUCFG_Storage_PU[] puList, ArrayList[] channelList)
        {
            page.nruLeft.onGetSchedule(id, m_globalParam.nruManager.onGetSchedule(id, schedule, puList, channelList));
        }

        public override void onDelNruSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem scheduleItem)
        {
            // After removing the schedule from nruManager, the panel is refilled with that NRU's
            // current entry from the manager.
            m_globalParam.nruManager.onDelSchedule(id, scheduleItem);
            page.nruLeft.onGetScheduleList(m_globalParam.nruManager.getNru(id));
        }
        #endregion

        #region 告警联动
        public override void onGetAlarmEventActionList()
        {
            page.alarmLeft.onGetAlarmEventActionList();
        }

        public override void onAddAlarmEventActionOk(string name)
        {
            page.alarmLeft.onAddAlarmEventActionOk(name);
        }

        public override void onGetAlarmEventAction(string name)
        {
            page.alarmLeft.onGetAlarmEventAction(name);
        }

        public override void onDelAlarmEventAction(string name)
        {
            // A deletion reloads the whole action list in the panel.
            page.alarmLeft.onGetAlarmEventActionList();
        }
        #endregion

        #region 解码器
        public override void onGetDecoderDeviceList(GARNEMEX_DECCFG_BaseInfo[] decoderList)
        {
            // Each decoder handler calls the base implementation first, then passes the tree the
            // device it finds by id in decoderManage.
            base.onGetDecoderDeviceList(decoderList);
            page.decoderManagerLeft.onGetDecoderDeviceList();
        }

        public override void onGetDecoderDeviceInfo(GARNEMEX_DECCFG_DeviceInfo deviceInfo)
        {
            base.onGetDecoderDeviceInfo(deviceInfo);
            page.decoderManagerLeft.onGetDecoderDeviceInfo(m_globalParam.decoderManage.getDecoderDevice(deviceInfo.szDeviceID));
        }

        public override void onGetDecoderOptions(GARNEMEX_DECCFG_Options options, string decoderId)
        {
            base.onGetDecoderOptions(options, decoderId);
            // Options are stored in the options page by decoder id before the tree is told, so a
            // lookup made from that notification finds them.
            page.decoderOptions.onGetOptions(decoderId, options);
            page.decoderManagerLeft.onGetDecoderOptions(m_globalParam.decoderManage.getDecoderDevice(decoderId));
        }

        public override void onGetDecoderChannelParam(GARNEMEX_DECCFG_DecoderParam decoderParam, string decoderId, int decChanIndex)
        {
            base.onGetDecoderChannelParam(decoderParam, decoderId, decChanIndex);
            // The tree gets the device and the channel index, not the parameters themselves.
            page.decoderManagerLeft.onGetDecoderChannelParam(m_globalParam.decoderManage.getDecoderDevice(decoderId), decChanIndex);
        }

        public override void onGetDisplayChannelParam(GARNEMEX_DECCFG_DisplayParam displayParam, string decoderId, int disChanIndex)
        {
            base.onGetDisplayChannelParam(displayParam, decoderId, disChanIndex);
            page.decoderManagerLeft.onGetDisplayChannelParam(m_globalParam.decoderManage.getDecoderDevice(decoderId), disChanIndex);
        }

        public override void onDecoderDeviceOnOffLine(string id, bool online)
        {
            base.onDecoderDeviceOnOffLine(id, online);
            // The tree receives the device found by id in decoderManage, not the online flag.
            page.decoderManagerLeft.onDecoderDeviceOnlineStatusChange(m_globalParam.decoderManage.getDecoderDevice(id));
        }
        #endregion

        #region VTDU
        public override void onGetVtduList(GARNEMEX_VTDUCFG_VTDUItem[] vtduList)
        {
            // VTDU list and info are not cached here; they go straight to their panel and page.
            page.vtduLeft.onGetVtduList(vtduList);
        }

        public override void onGetVtduInfo(GARNEMEX_VTDUCFG_VTDUInfo vtduInfo)
        {
            page.vtduInfo.onGetVtduInfo(vtduInfo);
        }
        #endregion
    }
}
