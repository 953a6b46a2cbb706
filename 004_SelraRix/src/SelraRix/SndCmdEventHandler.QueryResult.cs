/*
 * Routes the answers to query commands that the device SDK reports back into the client's session,
 * user-group, device and map handlers. OnQueryResult keeps only answers for the live default
 * session and hands plug-in traffic to the main form. It then decides per sub-method what an empty
 * answer means, and either dispatches successful data through one switch or posts a single failure
 * callback. Most device answers are unmarshalled on the calling thread and queued with BeginInvoke
 * on the main form, so the proc* methods update CuSession objects and notify cuToInterface on the
 * form's thread. Delegate fields are created on first use and reused, and devices collected in
 * m_puGotDeviceInfo are drained later by a tick handler.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using spPlugInterrelate;
using static SelraRix.BVSDK;
using static SelraRix.SearchCommon;

namespace SelraRix
{
    public partial class SndCmdEventHandler
    {
        // 查询返回事件处理
        public void OnQueryResult(IntPtr session, IntPtr pCommand, IntPtr pEvent)
        {
            // Answers for any other session are ignored. A missing default session, a different
            // session handle, or a default session whose status flag is false all end the call
            // here, before either native pointer is read.
            if (m_globalParam.garnemexSession.DefaultSession == null || session != m_globalParam.garnemexSession.DefaultSession.session ||
                !m_globalParam.garnemexSession.DefaultSession.status)
            {
                return;
            }

            // Both native structures are copied into managed values first, and every branch below
            // reads these copies. Only the plug-in forward receives the original pCommand and
            // pEvent pointers.
            GARNEMEX_Command stcommand = (GARNEMEX_Command)Marshal.PtrToStructure(pCommand, typeof(GARNEMEX_Command));
            GARNEMEX_Event_SessionCmd stevent = (GARNEMEX_Event_SessionCmd)Marshal.PtrToStructure(pEvent, typeof(GARNEMEX_Event_SessionCmd));

            /// 如果为厂商侧协议返回消息，则转发至对应厂商侧dll处理
            int plugId = UserDataToInt(stcommand.pUserData);
            // The command's user data is read as an integer plug-in id. When PlugManage knows that
            // id, the whole answer belongs to the plug-in: the main form gets the untouched native
            // pointers and none of the handling below runs. The same user data is also read as a
            // search index or a pointer further down, so an id that matches a registered plug-in
            // takes precedence over those readings. If GetInstance returns null, the plug-in check
            // is skipped and the answer is processed normally.
            GlobalParam globaParam = GlobalParam.GetInstance();
            if (globaParam != null)
            {
                PlugInterface plugIf = null;
                /// 厂商IF集合中如果存在该IF，则证明厂商侧协议返回消息已到达,则将消息转发至厂商侧dll处理
                if (globaParam.mainForm.PlugManage.GetPlug(plugId, out plugIf))
                {
                    // The plug-in forward runs on the calling thread; no handle check or
                    // BeginInvoke is used on this path.
                    m_globalParam.mainForm.OnGARNEMEXQueryControlEvent(session, pCommand, pEvent);
                    return;
                }
            }

            // 当无返回数据时，可根据查询方法处理后直接退出，其他情况均需判断异常返回值则不往下处理
            if (stevent.stContent.iDataCount == 0)
            {
                // With no data rows, each sub-method decides alone whether processing goes on. The
                // witness list, the file search, the ZFY query, ALARMLINKAGE_LIST_GET and the
                // grouped list further down may continue to the result check. The user-info query
                // stops after reporting an empty answer. Every other sub-method returns here
                // without reporting anything, even when the result code is an error.
                if (stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_WITNESS_GETPULIST)
                {
                    // 现场见证查询监控点列表
                    m_globalParam.garnemexSession.SessionEvent.Cmd_OnGetPuList(
                        session,
                        stevent.stContent.pData,
                        stevent.stContent.iDataCount,
                        stevent.iPercent);
                }
                else if (stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_USER_UCFG_USERINFO_GET)
                {
                    // An empty user-info answer ends the call here, so the user-data block for
                    // this query is released on this path. The USERINFO_GET case in the success
                    // switch is therefore only reached with at least one row.
                    m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetEmptyUserInfo(session);
                    Marshal.FreeHGlobal(stcommand.pUserData);
                    return;
                }
                // 搜索文件返回
                else if (stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_SEARCH_FILE)
                {
                    // Without user data there is no search context to inspect, so an empty search
                    // answer is dropped.
                    if (stcommand.pUserData == IntPtr.Zero)
                    {
                        return;
                    }

                    SearchUserData stUserinfo;
                    // The user data has two encodings. A negative integer is a handle looked up in
                    // SearchFile; any other value means pUserData itself points to a
                    // SearchUserData structure, which is marshalled directly. For example, a value
                    // of -3 is resolved through GetUserDataByIndex(-3, false), and if that lookup
                    // returns null the answer is discarded.
                    int index = UserDataToInt(stcommand.pUserData);
                    if (index < 0)
                    {
                        if (null == SearchFile.GetUserDataByIndex(index, false))
                        {
                            return;
                        }

                        stUserinfo = (SearchUserData)SearchFile.GetUserDataByIndex(index, false);
                    }
                    else
                    {
                        stUserinfo = (SearchUserData)Marshal.PtrToStructure(stcommand.pUserData, typeof(SearchUserData));
                    }

                    // Device searches and user searches have separate fallbacks. A search context
                    // of any other type skips both and goes straight to the result check.
                    if (stUserinfo.stSearchInfo.iType == (int)DeviceType.DEVICE_PU)
                    {
                        // When the server reports that searching is unsupported, the manual PU
                        // search records one finished search and marks itself unsupported. It then
                        // falls back to requesting the full PU list for the default session, and
                        // returns so that no failure is posted.
                        if (stevent.iResult == BVSDK.EC_UNSUPPORT)
                        {
                            m_globalParam.m_SearchPuListManual.OnFinishOneSearch();
                            m_globalParam.m_SearchPuListManual.OnNotSupportSearch();

                            GetPuListCmd(m_globalParam.garnemexSession.DefaultSession);
                            return;
                        }
                        else if (stevent.iResult == BVSDK.EC_TIMEOUT)
                        {
                            // A timeout falls back to the full PU list only when the server is not
                            // known to support search; when bServerSupport is true, the search
                            // object is just told about the timeout. Neither branch returns, so
                            // execution continues to the result check below.
                            if (m_globalParam.m_SearchPuListManual.bServerSupport)
                            {
                                m_globalParam.m_SearchPuListManual.OnSearchTimeout();
                            }
                            else
                            {
                                m_globalParam.m_SearchPuListManual.OnFinishOneSearch();
                                m_globalParam.m_SearchPuListManual.OnNotSupportSearch();
                                GetPuListCmd(m_globalParam.garnemexSession.DefaultSession);
                            }
                        }
                    }
                    else if (stUserinfo.stSearchInfo.iType == (int)DeviceType.DEVICE_USER)
                    {
                        if (stevent.iResult == BVSDK.EC_UNSUPPORT)
                        {
                            // The user-list fallback needs the CuSession.Session object rather
                            // than the raw handle. It is looked up from the handle before the
                            // search object is updated and GetUserList is requested.
                            CuSession.Session ses = m_globalParam.garnemexSession.getSession(session);

                            m_globalParam.m_SearchUserList.OnFinishOneSearch();
                            m_globalParam.m_SearchUserList.OnUnsupportSearch();

                            m_globalParam.cuToInterface.GetUserList(ses);
                            return;
                        }
                        else if (stevent.iResult == BVSDK.EC_TIMEOUT)
                        {
                            // Follows the PU timeout rule. With server-side support only
                            // OnSearchTimeOut is called; otherwise the search is closed as
                            // unsupported and the full user list is requested. Execution continues
                            // past this block either way.
                            if (m_globalParam.m_SearchUserList.BServerSuppot)
                            {
                                m_globalParam.m_SearchUserList.OnSearchTimeOut();
                            }
                            else
                            {
                                m_globalParam.m_SearchUserList.OnFinishOneSearch();
                                m_globalParam.m_SearchUserList.OnUnsupportSearch();

                                CuSession.Session session1 = m_globalParam.garnemexSession.getSession(session);
                                m_globalParam.cuToInterface.GetUserList(session1);
                            }
                        }
                    }
                }
                else if (stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_PUCFG_WIFI_GET
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_PUCFG_RADIO_GET_STATICPARAM
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_PU_CHANNEL_STATUS_GET
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_BWLIST_CONFIGLOCALINFO_GET
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_BWLIST_GETFILE
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_REGION_LIST_GET
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_ROUTE_LIST_GET
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_GET
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_LIST_GET
                    || stcommand.iSubMethod == BVCUSDK.GARNEMEX_METHOD_LOG_CMPUSERINFO)
                {
                    // 异常值在下面处理
                }
                else if (BVCUSDK.GARNEMEX_METHOD_PUCFG_ZFYINFO_GET == stcommand.iSubMethod)
                {
                    // An empty ZFY answer is still delivered, with a zero data pointer. Execution
                    // then continues, so on success the switch below calls OnGetZFYInfo again with
                    // the event's data pointer.
                    OnGetZFYInfo(session, stcommand.szTargetID, stcommand.iTargetIndex, IntPtr.Zero);
                }
                else if (BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_LIST_GET != stcommand.iSubMethod)
                {
                    // 其它搜索查询
                    return;
                }
            }

            // 调用成功进行将数据解析放到相对应的事件处理
            if (BVSDKAdapter.SUCCEEDED(stevent.iResult))
            {
                // Each successful sub-method is routed to one handler, usually with the target ID,
                // the target index and the event's data pointer, sometimes with the row count.
                // Sub-methods not listed in this switch are ignored on success.
                switch (stcommand.iSubMethod)
                {
                    // With zero rows this list was already delivered in the empty-data branch, so
                    // the count check keeps a second call with no rows from happening.
                    case BVCUSDK.GARNEMEX_METHOD_WITNESS_GETPULIST:
                        /// <summary>
                        /// 现场见证使用独立接口查询，eg Cmd_OnGetPuList
                        /// </summary>
                        if (stevent.stContent.iDataCount != 0)
                        {
                            // 调用现场见证上报列表的函数
                            m_globalParam.garnemexSession.SessionEvent.Cmd_OnGetPuList(
                                session,
                                stevent.stContent.pData,
                                stevent.stContent.iDataCount,
                                stevent.iPercent);
                        }
                        break;

                    // Set and action commands carry no payload to parse on success, so these cases
                    // accept the result without further work.
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_SET:
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT:
                    case BVCUSDK.GARNEMEX_METHOD_PU_RESTART_SET:
                    case BVCUSDK.GARNEMEX_METHOD_PUPLUG_PARAM_SET:
                    case BVCUSDK.GARNEMEX_METHOD_PUPLUG_ACTION:
                    case BVCUSDK.GARNEMEX_METHOD_PU_FONTINFO_SET:
                    case BVCUSDK.GARNEMEX_METHOD_PU_UPLOAD_CONFIG_SET:
                    case BVCUSDK.GARNEMEX_METHOD_PU_CARINFO_SET:
                        break;

                    // Although this is a set command, its success event carries a
                    // GARNEMEX_PUCFG_UpdateStatus structure. OnGetPuUpdateStatus reads that
                    // structure and hands it to the form's thread.
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_UPDATE_SET:
                        // 监控点升级状态
                        OnGetPuUpdateStatus(session, stcommand.szTargetID, stevent.stContent.pData);
                        break;

                    // A device-info answer leads to two queued updates in OnGetPuDeviceInfo: a
                    // change-detecting refresh and a click refresh.
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_DEVICEINFO_GET:
                        /// <summary>
                        /// 获取PD设备基础信息
                        /// eg GARNEMEX_METHOD_PUCFG_DEVICEINFO_GET
                        /// </summary>
                        OnGetPuDeviceInfo(session, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PU_GPSDATA_REPORT_GET:
                        /// <summary>
                        /// 获取PD设备的gps信息
                        /// eg GARNEMEX_METHOD_PU_GPSDATA_REPORT_GET
                        /// </summary>
                        OnGetPuGpsData(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_GPSPARAM_GET:
                        /// <summary>
                        /// 获取GPS状态信息上报条件参数
                        /// eg GARNEMEX_METHOD_PUCFG_GPSPARAM_GET
                        /// </summary>
                        OnGetPuGpsParam(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_GPSSPEEDLIMIT_GET:
                        /// <summary>
                        /// 获取PD车辆超速报警参数
                        /// eg GARNEMEX_METHOD_PUCFG_GPSSPEEDLIMIT_GET
                        /// </summary>
                        OnGetPuGpsSpeedLimit(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_PTZATTR_GET:
                        /// <summary>
                        /// 查询获取PD设备云台信息
                        /// eg GARNEMEX_METHOD_PUCFG_PTZATTR_GET
                        /// </summary>
                        OnGetPuPtzAttr(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    // Storage media is the only query in this PD group whose handler also receives
                    // the row count.
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_STORAGEMEDIA_GET:
                        /// <summary>
                        /// 查询获取PD设备存储媒介信息
                        /// eg GARNEMEX_METHOD_PUCFG_STORAGEMEDIA_GET
                        /// </summary>
                        OnGetPuStorageMedia(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_GET:
                        /// <summary>
                        /// 获取PD设备视频录制规则
                        /// eg GARNEMEX_METHOD_PUCFG_VIDEORECORD_GET
                        /// </summary>
                        OnGetPuStorageRule(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT_GET:
                        /// <summary>
                        /// 获取PD设备录像文件词典
                        /// eg GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT_GET
                        /// </summary>
                        OnGetPuStorageFormat(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_ENCODERPARAM_GET:
                        /// <summary>
                        /// 获取PD设备编码器参数
                        /// eg GARNEMEX_METHOD_PUCFG_ENCODERPARAM_GET
                        /// </summary>
                        OnGetEncoderParam(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_SCHEDULE_GET:
                        /// <summary>
                        /// 获取PD设备的录像时间表
                        /// eg GARNEMEX_METHOD_PUCFG_VIDEORECORD_SCHEDULE_GET
                        /// </summary>
                        OnGetStorageSchedule(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEOIN_GET:
                        /// <summary>
                        /// 获取PD设备的视频输入参数
                        /// eg GARNEMEX_METHOD_PUCFG_VIDEOIN_GET
                        /// </summary>
                        OnGetVideoIn(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_IMAGEEXPOSURE_GET:
                        /// <summary>
                        /// 获取PD设备的图像和曝光参数
                        /// eg GARNEMEX_METHOD_PUCFG_IMAGEEXPOSURE_GET
                        /// </summary>
                        OnGetImageExposure(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_ZFYINFO_GET:
                        /// <summary>
                        /// 获取PD设备的执法仪视频压制参数
                        /// eg GARNEMEX_METHOD_PUCFG_ZFYINFO_GET
                        /// </summary>
                        OnGetZFYInfo(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;

                    // 音频输入配置信息查询
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_AUDIOIN_GET: OnGetAudioIn(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData); break;
                    // 音频输出配置信息查询
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_AUDIOOUT_GET: OnGetAudioOut(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData); break;
                    // 监控点告警输入配置
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_ALERTIN_GET: OnGetAlertIn(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData); break;
                    // 监控点告警输出配置
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_ALERTOUT_GET: OnGetAlertOut(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData); break;
                    // 监控点串口配置查询
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_SERIALPORT_GET: OnGetSerialPort(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData); break;
                    // Most of these handlers key on the target ID alone. Snapshot parameters also
                    // take the target index, radio and WiFi also receive the command's user data,
                    // and radio and light also receive the row count.
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_DEVICETIME_GET: onGetPuDeviceTime(session, stcommand.szTargetID, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_SERVERINFO_GET: OnGetPuServerInfo(session, stcommand.szTargetID, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_ETHERNET_GET: OnGetPuEthernet(session, stcommand.szTargetID, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_RADIO_GET_STATICPARAM: OnGetPuRadioNetwork(session, stcommand.szTargetID, stevent.stContent.pData, stevent.stContent.iDataCount, stcommand.pUserData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_WIFI_GET: OnGetPuWifi(session, stcommand.szTargetID, stevent.stContent.pData, stcommand.pUserData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_POWER_GET: OnGetPuPowerInfo(session, stcommand.szTargetID, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_SNAPSHOTPARAM_GET: OnGetPuSnapshotParam(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PUCFG_ONLINE_GET: OnGetPuOnlineControl(session, stcommand.szTargetID, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_LIGHT_GET: OnGetPuLightInfo(session, stcommand.szTargetID, stevent.stContent.iDataCount, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PU_UPLOAD_CONFIG_GET: OnGetPuUploadConfig(session, stcommand.szTargetID, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PU_RECORD_GET: OnGetPuRecordInfo(session, stcommand.szTargetID, stevent.stContent.pData); break;
                    case BVCUSDK.GARNEMEX_METHOD_PU_CARINFO_GET: OnGetPuCarInfo(session, stcommand.szTargetID, stevent.stContent.pData); break;

                    // 获取用户组列表
                    case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_GROUPLIST_GET:
                        // The command's target index is passed on as the last argument, so the
                        // index given with the request travels with the group rows.
                        m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetGroupList(
                            session,
                            stevent.stContent.pData,
                            stevent.stContent.iDataCount,
                            stcommand.iTargetIndex);
                        break;

                    // 获取用户组信息
                    case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_GROUPINFO_GET:
                        m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetGroupInfo(
                            session,
                            stevent.stContent.pData,
                            stevent.stContent.iDataCount);
                        // The user-data block is freed as soon as Cmd_OnGetGroupInfo returns, so
                        // the handler cannot use that pointer afterwards.
                        Marshal.FreeHGlobal(stcommand.pUserData);
                        break;

                    // 获取用户列表
                    case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_USERLIST_GET:
                        // The target index acts as a mode flag. Exactly 1 selects
                        // Cmd_OnGetUserListAll; any other value, such as 0 or 2, selects
                        // Cmd_OnGetUserList.
                        if (1 != stcommand.iTargetIndex)
                        {
                            m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetUserList(
                                session,
                                stevent.stContent.pData,
                                stevent.stContent.iDataCount);
                        }
                        else
                        {
                            m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetUserListAll(
                                   session,
                                   stevent.stContent.pData,
                                   stevent.stContent.iDataCount);
                        }
                        break;

                    // 获取用户信息
                    case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_USERINFO_GET:
                        // A zero user-data pointer selects the plain user-info handler. A non-zero
                        // pointer is passed on to Cmd_OnGetUserInfoV2 together with the rows.
                        IntPtr ptr = stcommand.pUserData;
                        if (ptr == IntPtr.Zero)
                        {
                            m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetUserInfo(
                                session,
                                stevent.stContent.pData,
                                stevent.stContent.iDataCount);
                        }
                        else
                        {
                            GARNEMEX_UCFG_UserInfo userinfo = (GARNEMEX_UCFG_UserInfo)Marshal.PtrToStructure(stevent.stContent.pData, typeof(GARNEMEX_UCFG_UserInfo));
                            m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetUserInfoV2(
                                session,
                                stevent.stContent.pData,
                                stevent.stContent.iDataCount,
                                ptr);
                        }
                        break;

                    // 获取在线用户列表
                    case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_ONLINELIST_GET:
                        // 在线用户状态
                        OnGetOnlineUser(session, stevent.stContent.pData, stevent.stContent.iDataCount);

                        // The same online-user rows are reported twice: first through
                        // OnGetOnlineUser, then to the user-group handler.
                        m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetOnLineUserList(
                            session,
                            stevent.stContent.pData,
                            stevent.stContent.iDataCount);
                        break;

                    // 获取在线用户信息
                    case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_ONLINEINFO_GET:
                        m_globalParam.userGroupInfo.UserGroupEventHandler.Cmd_OnGetOnLineUserInfo(
                            session,
                            stevent.stContent.pData,
                            stevent.stContent.iDataCount,
                            stcommand.pUserData);
                        break;

                    // 历史记录密码比较结果
                    case BVCUSDK.GARNEMEX_METHOD_LOG_CMPUSERINFO:
                        OnGetUserCmpResult(session, stevent.stContent.pData, stcommand.pUserData);
                        break;

                    // 会议资讯列表查询
                    case BVCUSDK.GARNEMEX_METHOD_CONF_CFG_LIST_GET:
                        // Conference lists pass the command's target index as the last argument,
                        // as the group list does.
                        OnGetConfList(session, stevent.stContent.pData, stevent.stContent.iDataCount, stcommand.iTargetIndex);
                        break;

                    // 查询已删除的会议列表
                    case BVCUSDK.GARNEMEX_METHOD_CONF_DELETE_GET:
                        OnGetDelConfList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_PU_CHANNEL_GET:
                        // The channel list passes a fixed final argument of 100, where the witness
                        // list passes the event's percent value.
                        m_globalParam.garnemexSession.SessionEvent.Cmd_OnGetPuChannelInfo(
                            session,
                            stevent.stContent.pData,
                            stevent.stContent.iDataCount,
                            100);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_CONF_GETCONFINFO:
                         // 获会议的详细情况
                        onGetConfInfo(session, stevent.stContent.pData, stcommand.iTargetIndex);
                        break;

                    // 获取分域列表
                    case BVCUSDK.GARNEMEX_METHOD_CSUCFG_NRULIST_GET:
                        onGetNruList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;

                    // 获取分域信息
                    case BVCUSDK.GARNEMEX_METHOD_CSUCFG_NRUINFO_GET:
                        onGetNruInfo(session, stevent.stContent.pData);
                        break;

                    // 获取分域调度规则列表
                    case BVCUSDK.GARNEMEX_METHOD_CSUCFG_NRU_SERVERLIST_GET:
                        // Schedule rules are passed on with the command's target ID along with the
                        // rows.
                        onGetNruScheduleList(session, stcommand.szTargetID, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;

                    // 获取分域调度规则信息
                    case BVCUSDK.GARNEMEX_METHOD_CSUCFG_NRU_SERVERINFO_GET:
                        onGetNruSchedule(session, stcommand.szTargetID, stevent.stContent.pData);
                        break;

                    // 获取转发模块列表
                    case BVCUSDK.GARNEMEX_METHOD_CSUCFG_VTDULIST_GET:
                        onGetVtduList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;

                    // 获取转发模块信息
                    case BVCUSDK.GARNEMEX_METHOD_CSUCFG_VTDUINFO_GET:
                        onGetVtduInfo(session, stevent.stContent.pData);
                        break;

                    // 获取服务器当前时间
                    case BVCUSDK.GARNEMEX_METHOD_BASE_GETCURTIME:
                        onGetServerCurrentTime(session, stevent.stContent.pData);
                        break;

                    // 获取终端电视墙配置
                    case BVCUSDK.GARNEMEX_METHOD_PU_CHANNEL_STATUS_GET:
                        // The target ID prefix picks the handler. IDs beginning with "PU" go to
                        // getLoginCMSChannelInfo, IDs beginning with "VTDU" go to
                        // getChannelStatusInfo, and an ID with neither prefix produces no call.
                        if (stcommand.szTargetID.StartsWith("PU"))
                        {
                            getLoginCMSChannelInfo(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData, stevent.stContent.iDataCount);
                        }
                        if (stcommand.szTargetID.StartsWith("VTDU"))
                        {
                            getChannelStatusInfo(session, stcommand.szTargetID, stevent.stContent.pData, stevent.stContent.iDataCount);
                        }
                        break;

                    // 获取黑白名单配置信息
                    case BVCUSDK.GARNEMEX_METHOD_BWLIST_CONFIGLOCALINFO_GET:
                        // UUID
                        getBWListConfigInfo(session, stcommand.szTargetID, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;

                    // 获取黑白名单记录
                    case BVCUSDK.GARNEMEX_METHOD_BWLIST_GETFILE:
                        // ID
                        getBWList(session, stcommand.szTargetID, stevent.stContent.pData, stcommand.pUserData, stevent.stContent.iDataCount);
                        break;

                    case BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_LIST_GET:// 中心或监控点的联动动作列表
                        // A null target, or one whose first character is C or c, is treated as the
                        // center, and its linkage actions go to onGetAlarmEventActionList. Any
                        // other ID, for example one starting with "PU", is handled as a device and
                        // passed on by ID.
                        if (stcommand.szTargetID == null || "C" == stcommand.szTargetID.Substring(0, 1) || "c" == stcommand.szTargetID.Substring(0, 1))
                        {
                            onGetAlarmEventActionList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        }
                        else
                        {
                            onGetPuLinkActionList(session, stcommand.szTargetID, stevent.stContent.pData, stevent.stContent.iDataCount);
                        }
                        break;

                    // 获取中心或监控点的电子围栏
                    case BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_REGION_LIST_GET:
                        // Region lists are handled only for a non-empty target. A center target
                        // updates both the map regions and the region list from the same rows,
                        // while a device target goes to onGetPuRegionList.
                        if (stcommand.szTargetID != null && stcommand.szTargetID != "")
                        {
                            if ("C" == stcommand.szTargetID.Substring(0, 1) || "c" == stcommand.szTargetID.Substring(0, 1))
                            {
                                OnGetMapRegionList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                                onGetRegionList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                            }
                            else
                            {
                                onGetPuRegionList(session, stcommand.szTargetID, stevent.stContent.pData, stevent.stContent.iDataCount);
                            }
                        }
                        break;

                    // 根据中心或监控点的电子围栏紫哦年城
                    case BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_REGION_GET:
                        // A single region uses the same center test as the lists. A center answer
                        // feeds both the map view and the region handler from one data pointer.
                        if (stcommand.szTargetID == null || "C" == stcommand.szTargetID.Substring(0, 1) || "c" == stcommand.szTargetID.Substring(0, 1))
                        {
                            OnGetMapRegionInfo(session, stevent.stContent.pData);
                            onGetRegion(session, stevent.stContent.pData);
                        }
                        else
                        {
                            onGetPuRegion(session, stcommand.szTargetID, stevent.stContent.pData);
                        }
                        break;

                    // 多路径
                    case BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_LIST_GET:
                        // Route-path lists are processed only for center targets; a device target
                        // succeeds without any handler being called.
                        if (stcommand.szTargetID == null || "C" == stcommand.szTargetID.Substring(0, 1) || "c" == stcommand.szTargetID.Substring(0, 1))
                        {
                            OnGetRouteMapRegionRouteList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        }
                        break;

                    // 根据中心或监控点的电子围栏UUID查询成功
                    case BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_GET:
                        // Same center-only rule as the route-path list, for a single route path.
                        if (stcommand.szTargetID == null || "C" == stcommand.szTargetID.Substring(0, 1) || "c" == stcommand.szTargetID.Substring(0, 1))
                        {
                            OnGetRoutePathMapRegionInfo(session, stevent.stContent.pData);
                        }
                        break;

                    // 根据中心或监控点的电子围栏
                    case BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_ROUTE_LIST_GET:
                        // Route lists also pass the row count, and like route paths they ignore
                        // device targets.
                        if (stcommand.szTargetID == null || "C" == stcommand.szTargetID.Substring(0, 1) || "c" == stcommand.szTargetID.Substring(0, 1))
                        {
                            OnGetRouteMapRegionInfo(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        }
                        break;
                    // 获取中心或监控点的其中一条联动动作
                    case BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_GET:
                        if (stcommand.szTargetID == null || "C" == stcommand.szTargetID.Substring(0, 1) || "c" == stcommand.szTargetID.Substring(0, 1))
                        {
                            onGetAlarmEventAction(session, stevent.stContent.pData);
                        }
                        else
                        {
                            onGetPuLinkAction(session, stcommand.szTargetID, stevent.stContent.pData);
                        }
                        break;
                    // 获取可以远程控制的监控点组列表
                    case BVCUSDK.GARNEMEX_METHOD_PU_GROUP_LIST_GET:
                        onGetRemotePuGroupList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;
                    // 获取可以远程控制的监控点组信息
                    case BVCUSDK.GARNEMEX_METHOD_PU_GROUP_GET:
                        onGetRemotePuGroupInfo(session, stevent.stContent.pData);
                        break;
                    // 搜索文件处理
                    case BVCUSDK.GARNEMEX_METHOD_SEARCH_FILE:
                        // The search answer goes to onGetSearchResponseResult with the raw user
                        // data and target ID. The negative-index or structure-pointer decoding
                        // done above for empty answers is not repeated here.
                        onGetSearchResponseResult(session, stevent.stContent.pData, stcommand.pUserData, stcommand.szTargetID);
                        break;
                    // 获取解码器列表成功
                    case BVCUSDK.GARNEMEX_METHOD_VTDU_DECLIST_GET:
                        onGetDecoderDeviceList(session, stevent.stContent.pData, stevent.stContent.iDataCount);
                        break;
                    case BVCUSDK.GARNEMEX_METHOD_VTDU_DECINFO_GET:
                        // 获取解码器参数成功
                        onGetDecoderDeviceInfo(session, stevent.stContent.pData);
                        break;
                    case BVCUSDK.GARNEMEX_METHOD_VTDU_DECOPTION_GET:
                        // 获取解码器选项成功
                        onGetDecoderOptions(session, stevent.stContent.pData, stcommand.szTargetID);
                        // As in the group-info case, the command's user data is freed only after
                        // the handler has returned.
                        Marshal.FreeHGlobal(stcommand.pUserData);
                        break;
                    case BVCUSDK.GARNEMEX_METHOD_VTDU_DECCH_GET:
                        // 获取解码器通道成功
                        onGetDecoderChannelParam(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;
                    case BVCUSDK.GARNEMEX_METHOD_VTDU_DECCH_TVCH_GET:
                        // 获取解码器显示通道参数成功
                        onGetDisplayChannelParam(session, stcommand.szTargetID, stcommand.iTargetIndex, stevent.stContent.pData);
                        break;
                    case BVCUSDK.GARNEMEX_METHOD_CONF_POE_QUERYDEFAULTCONFPARTICIPATOR:
                        // 获取会议默认参与者
                        OnGetConfParticipatorDefaultConf(session, stevent.stContent.pData, stevent.stContent.iDataCount, stcommand.szTargetID);
                        break;
                }
            }
            else if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                // 异常错误统一在这里处理
                if (deleQueryResultFailed == null)
                {
                    // The failure delegate is created on the first failure and reused for later
                    // ones.
                    deleQueryResultFailed = procQueryResultFailed;
                }

                // Failures that get this far, whatever their sub-method, are posted as one queued
                // procQueryResultFailed call with the session, target, index, sub-method, error
                // code and user data. If the form has no window handle, BeginInvoke cannot be used
                // and the failure is not reported.
                m_globalParam.mainForm.BeginInvoke(deleQueryResultFailed,
                    new object[] { session, stcommand.szTargetID, stcommand.iTargetIndex, stcommand.iSubMethod, stevent.iResult, stcommand.pUserData });
            }
        }

        /// <summary>
        /// 响应:响应通知
        /// </summary>
        /// <param name="method">命令方法类型</param>
        /// <param name="submethod">命令方法类型</param>
        /// <param name="customMethod">自定义方法类型</param>
        /// <param name="ptr">数据指针</param>
        /// <param name="length">指针长度</param>
        public void OnResponseProtobuf(int method, int submethod, int customMethod, IntPtr ptr, int length)
        {
            // A zero pointer or a non-positive length leaves nothing to copy, so a notice goes to
            // the console and the main form is not called.
            if (length <= 0 || ptr == IntPtr.Zero)
            {
                Console.WriteLine("OnResponseProtobuf data is null");
                return;
            }

            // The payload is copied into a managed array of exactly length bytes before the form
            // sees it; a length of 24, for example, gives a 24-byte array read from ptr. The form
            // is called directly on the current thread, with no handle check or BeginInvoke.
            byte[] data = new byte[length];
            Marshal.Copy(ptr, data, 0, length);
            m_globalParam.mainForm.OnResponseProtobuf(method, submethod, customMethod, data);
        }

        /// <summary>
        /// Runs on the form's thread once for each device collected by procPuDeviceInfo, and hands
        /// that device to cuToInterface.onGetPuDeviceInfo.
        /// </summary>
        private void procGetPuDeviceInfoTick(CuSession.Pu pu)
        {
            m_globalParam.cuToInterface.onGetPuDeviceInfo(pu);
        }

        // 获取PD设备基础信息定时器处理
        private void getPuDeviceInfoTick(object sender, EventArgs e)
        {
            // An empty list means no device info has arrived since the last drain.
            if (m_puGotDeviceInfo.Count == 0)
            {
                return;
            }

            // Drains the list that procPuDeviceInfo fills. Each collected device is posted to the
            // form's thread on its own, so a device added twice before a tick is posted twice.
            for (int i = 0; i < m_puGotDeviceInfo.Count; i++)
            {
                // The as cast yields null for an entry that is not a CuSession.Pu, and that null
                // is posted like any other entry.
                CuSession.Pu pu = m_puGotDeviceInfo[i] as CuSession.Pu;

                // 通知上层
                if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    if (deleGetPuDeviceInfoTick == null)
                    {
                        // The posting delegate is built once and reused by every later tick.
                        deleGetPuDeviceInfoTick = procGetPuDeviceInfoTick;
                    }

                    m_globalParam.mainForm.BeginInvoke(deleGetPuDeviceInfoTick, new object[] { pu });
                }
            }

            // The list is cleared even when the form had no handle, so entries skipped in that
            // case are not posted later.
            m_puGotDeviceInfo.Clear();
        }

        /// <summary>
        /// Runs on the form's thread. It finds the device by the default session's name and the ID,
        /// reports progress for the update command to netCmdSender, then passes the status to
        /// cuToInterface. A missing session or an unknown device ends it without any notice.
        /// </summary>
        private void procPuUpdateStatus(string puId, GARNEMEX_PUCFG_UpdateStatus updateStatus)
        {

            // The default session is checked again here, since this queued call runs later than
            // the callback that posted it.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(
                    m_globalParam.garnemexSession.DefaultSessionName,
                    puId);
            if (pu == null)
            {
                return;
            }

            // The progress notice pairs the device with the UPDATE_SET command type and the
            // PROGRESS operation. It is sent before the interface receives the status.
            NetworkCmdSend.NetCommand stCommandData = new NetworkCmdSend.NetCommand();
            stCommandData.commandData = pu;
            stCommandData.pu = pu;
            stCommandData.commandType = BVCUSDK.GARNEMEX_METHOD_PUCFG_UPDATE_SET;
            stCommandData.commandOper = GARNEMEX_Event.GARNEMEX_EVENT_RESULT_PROGRESS;

            m_globalParam.netCmdSender.sendDone(stCommandData);

            m_globalParam.cuToInterface.onGetPuUpdateStatus(pu, updateStatus);
        }

        /// <summary>
        /// Reads the status structure from the event data on the calling thread and queues
        /// procPuUpdateStatus with the device ID. The session handle is not forwarded, because the
        /// queued method finds the device through the default session.
        /// </summary>
        public void OnGetPuUpdateStatus(IntPtr session, string puId, IntPtr updateStatusPtr)
        {
            GARNEMEX_PUCFG_UpdateStatus updateStatus = (GARNEMEX_PUCFG_UpdateStatus)Marshal.PtrToStructure(updateStatusPtr, typeof(GARNEMEX_PUCFG_UpdateStatus));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (delePuUpdateStatus == null)
                {
                    delePuUpdateStatus = procPuUpdateStatus;
                }

                m_globalParam.mainForm.BeginInvoke(delePuUpdateStatus, new object[] { puId, updateStatus });
            }
        }

        /// <summary>
        /// First of the two form-thread updates for a device-info answer. It copies descriptive
        /// fields onto the CuSession.Pu, updates capability counts while noting whether a tracked
        /// count changed, adds the device to the list the tick handler drains, and asks
        /// cuToInterface to rebuild the device's child nodes only when a tracked count changed.
        /// </summary>
        private void procPuDeviceInfo(GARNEMEX_PUCFG_DeviceInfo deviceInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // Unlike the update-status path, the device is looked up by the default session's
            // handle rather than its name, with the ID taken from the device-info structure.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(
                    m_globalParam.garnemexSession.DefaultSession.session,
                    deviceInfo.szID);
            if (pu == null)
            {
                return;
            }

            // 视频输入规模等是否变化
            bool isModifyPu = false;
            pu.manufacturerName = deviceInfo.szManufacturer;
            pu.productName = deviceInfo.szProductName;
            pu.softwareVersion = deviceInfo.szSoftwareVersion;
            pu.hardwareVersion = deviceInfo.szHardwareVersion;
            pu.bluetoothAddr = deviceInfo.szbluetoothAddr;
            pu.puType = deviceInfo.iPUType;
            pu.language = deviceInfo.iLanguage;
            pu.languageIndex = deviceInfo.iLanguageIndex;
            pu.Name = deviceInfo.szName;
            // 根据PD设备的能力集相应功能设备有几个
            pu.radioNet.DeviceCount = deviceInfo.iRadioCount;
            pu.wifiNet.DeviceCount = deviceInfo.iWIFICount;
            // Only the audio, GPS, PTZ, serial, channel, alert and storage counts are compared;
            // radio, WiFi and video-in counts are overwritten without touching isModifyPu. For
            // example, if audioIn.DeviceCount is 2 and the device reports 3, the count becomes 3
            // and the child nodes are rebuilt; if it reports 2, nothing is marked.
            if (pu.audioIn.DeviceCount != deviceInfo.iAudioInCount)
            {
                pu.audioIn.DeviceCount = deviceInfo.iAudioInCount;
                isModifyPu = true;
            }

            if (pu.audioOut.DeviceCount != deviceInfo.iAudioOutCount)
            {
                pu.audioOut.DeviceCount = deviceInfo.iAudioOutCount;
                isModifyPu = true;
            }

            pu.videoIn.DeviceCount = deviceInfo.iVideoInCount;
            if (pu.gpsInfo.DeviceCount != deviceInfo.iGPSCount)
            {
                pu.gpsInfo.DeviceCount = deviceInfo.iGPSCount;
                isModifyPu = true;
            }

            if (pu.ptzInfo.DeviceCount != deviceInfo.iPTZCount)
            {
                pu.ptzInfo.DeviceCount = deviceInfo.iPTZCount;
                isModifyPu = true;
            }

            // The PTZ list is rebuilt on every answer, whether or not the count changed. A count
            // of 2 yields PuPtz entries with indexes 0 and 1, and a count of 0 or below leaves the
            // list empty.
            pu.ptzInfo.deviceInfo.Clear();
            for (int i = 0; i < deviceInfo.iPTZCount; i++)
            {
                PuPtz puPtz = new PuPtz(pu, i);
                pu.ptzInfo.deviceInfo.Add(puPtz);
            }

            if (pu.serialInfo.DeviceCount != deviceInfo.iSerialPortCount)
            {
                pu.serialInfo.DeviceCount = deviceInfo.iSerialPortCount;
                isModifyPu = true;
            }

            if (pu.channel.DeviceCount != deviceInfo.iChannelCount)
            {
                pu.channel.DeviceCount = deviceInfo.iChannelCount;
                isModifyPu = true;
            }

            if (pu.alertIn.DeviceCount != deviceInfo.iAlertInCount)
            {
                pu.alertIn.DeviceCount = deviceInfo.iAlertInCount;
                isModifyPu = true;
            }

            if (pu.alertOut.DeviceCount != deviceInfo.iAlertOutCount)
            {
                pu.alertOut.DeviceCount = deviceInfo.iAlertOutCount;
                isModifyPu = true;
            }

            if (pu.storage.DeviceCount != deviceInfo.iStorageCount)
            {
                pu.storage.DeviceCount = deviceInfo.iStorageCount;
                isModifyPu = true;
            }

            // Only the value 1 means SMS support; 0 or any other number sets false.
            pu.supportSMS = (deviceInfo.bSupportSMS == 1);
            pu.presentCount = deviceInfo.iPresetCount;
            pu.cruiseCount = deviceInfo.iCruiseCount;
            pu.alarmLinkActionCount = deviceInfo.iAlarmLinkActionCount;

            // Coordinates arrive as integers scaled by 10,000,000, so 1214737000 becomes 121.4737.
            // A value that ValidLatLngValue rejects leaves the stored coordinate unchanged, and
            // longitude and latitude are checked separately.
            double lng = deviceInfo.iLongitude / 10000000.0;
            if (BVMapAdapter.ValidLatLngValue(lng))
            {
                pu.position.dLng = lng;
            }

            double lat = deviceInfo.iLatitude / 10000000.0;
            if (BVMapAdapter.ValidLatLngValue(lat))
            {
                pu.position.dLat = lat;
            }

            // The device joins the tick handler's list whether or not anything changed.
            m_puGotDeviceInfo.Add(pu);

            if (isModifyPu)
            {
                m_globalParam.cuToInterface.ModDeviceChildNode(pu);
            }
        }

        /// <summary>
        /// Second form-thread update for the same answer, queued after procPuDeviceInfo. It assigns
        /// every field and count without comparing, rebuilds the PTZ list, and applies the same
        /// coordinate scaling and checks. It then calls ClickDeviceNodeGetPuDeviceInfo; it neither
        /// adds the device to the tick list nor asks for a child-node rebuild.
        /// </summary>
        private void procPuDeviceInfoClick(GARNEMEX_PUCFG_DeviceInfo deviceInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(
                    m_globalParam.garnemexSession.DefaultSession.session,
                    deviceInfo.szID);
            if (pu == null)
            {
                return;
            }

            pu.manufacturerName = deviceInfo.szManufacturer;
            pu.productName = deviceInfo.szProductName;
            pu.softwareVersion = deviceInfo.szSoftwareVersion;
            pu.hardwareVersion = deviceInfo.szHardwareVersion;
            pu.bluetoothAddr = deviceInfo.szbluetoothAddr;
            pu.puType = deviceInfo.iPUType;
            pu.language = deviceInfo.iLanguage;
            pu.languageIndex = deviceInfo.iLanguageIndex;
            pu.Name = deviceInfo.szName;
            // 根据PD设备的能力集相应功能设备有几个
            pu.radioNet.DeviceCount = deviceInfo.iRadioCount;
            pu.wifiNet.DeviceCount = deviceInfo.iWIFICount;
            pu.audioIn.DeviceCount = deviceInfo.iAudioInCount;
            pu.audioOut.DeviceCount = deviceInfo.iAudioOutCount;
            pu.videoIn.DeviceCount = deviceInfo.iVideoInCount;
            pu.gpsInfo.DeviceCount = deviceInfo.iGPSCount;
            pu.ptzInfo.DeviceCount = deviceInfo.iPTZCount;

            pu.ptzInfo.deviceInfo.Clear();
            for (int i = 0; i < deviceInfo.iPTZCount; i++)
            {
                PuPtz puPtz = new PuPtz(pu, i);
                pu.ptzInfo.deviceInfo.Add(puPtz);
            }

            pu.serialInfo.DeviceCount = deviceInfo.iSerialPortCount;
            pu.channel.DeviceCount = deviceInfo.iChannelCount;
            pu.alertIn.DeviceCount = deviceInfo.iAlertInCount;
            pu.alertOut.DeviceCount = deviceInfo.iAlertOutCount;
            pu.storage.DeviceCount = deviceInfo.iStorageCount;
            pu.supportSMS = (deviceInfo.bSupportSMS == 1);
            pu.presentCount = deviceInfo.iPresetCount;
            pu.cruiseCount = deviceInfo.iCruiseCount;
            pu.alarmLinkActionCount = deviceInfo.iAlarmLinkActionCount;

            double lng = deviceInfo.iLongitude / 10000000.0;
            if (BVMapAdapter.ValidLatLngValue(lng))
            {
                pu.position.dLng = lng;
            }

            double lat = deviceInfo.iLatitude / 10000000.0;
            if (BVMapAdapter.ValidLatLngValue(lat))
            {
                pu.position.dLat = lat;
            }

            m_globalParam.cuToInterface.ClickDeviceNodeGetPuDeviceInfo(pu);
        }

        /// <summary>
        /// Both updates are posted with the same unmarshalled copy, procPuDeviceInfo first.
        /// BeginInvoke runs posted delegates in posting order, so the change detection compares
        /// against counts from before the click pass writes them. With no form handle, neither
        /// update is posted.
        /// </summary>
        public void OnGetPuDeviceInfo(IntPtr session, IntPtr deviceInfoPtr)
        {
            GARNEMEX_PUCFG_DeviceInfo deviceInfo = (GARNEMEX_PUCFG_DeviceInfo)Marshal.PtrToStructure(deviceInfoPtr, typeof(GARNEMEX_PUCFG_DeviceInfo));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (delePuDeviceInfo == null)
                {
                    delePuDeviceInfo = procPuDeviceInfo;
                }

                m_globalParam.mainForm.BeginInvoke(delePuDeviceInfo, new object[] { deviceInfo });

                if (delePuDeviceInfoClick == null)
                {
                    delePuDeviceInfoClick = procPuDeviceInfoClick;
                }

                m_globalParam.mainForm.BeginInvoke(delePuDeviceInfoClick, new object[] { deviceInfo });
            }
        }

        /// <summary>
        /// Finds the GPS channel by the default session's name, the device ID and the GPS index;
        /// the session argument is not used for this lookup. It then reports progress with command
        /// type 65539 to netCmdSender and passes the data to cuToInterface. A missing session or
        /// channel ends it without any notice.
        /// </summary>
        private void procPuGpsInfo(IntPtr session, string puId, int device, GARNEMEX_PUCFG_GPSData gpsdata)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Channel channel = m_globalParam.garnemexSession.getGpsChannel(
                m_globalParam.garnemexSession.DefaultSessionName, puId, device);
            if (channel == null)
            {
                return;
            }

            NetworkCmdSend.NetCommand stCommandData = new NetworkCmdSend.NetCommand();
            stCommandData.commandData = channel;
            // The progress notice names the channel's parent device as its pu.
            stCommandData.pu = channel.parent;
            stCommandData.commandType = 65539;
            stCommandData.commandOper = GARNEMEX_Event.GARNEMEX_EVENT_RESULT_PROGRESS;

            m_globalParam.netCmdSender.sendDone(stCommandData);

            m_globalParam.cuToInterface.onGetGpsData(channel, gpsdata);
        }

        /// <summary>
        /// Copies the GPS structure on the calling thread and queues procPuGpsInfo with the
        /// session, device ID, GPS index and that copy. With no form handle, the data is discarded.
        /// </summary>
        private void OnGetPuGpsData(IntPtr session, string puId, int index, IntPtr gpsDataInfo)
        {
            GARNEMEX_PUCFG_GPSData gpsdata = (GARNEMEX_PUCFG_GPSData)Marshal.PtrToStructure(gpsDataInfo, typeof(GARNEMEX_PUCFG_GPSData));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (delePuGpsInfo == null)
                {
                    delePuGpsInfo = procPuGpsInfo;
                }

                m_globalParam.mainForm.BeginInvoke(delePuGpsInfo, new object[] { session, puId, index, gpsdata });
            }
        }

        /// <summary>
        /// Same lookup and progress sequence as the GPS data path, except that the progress notice
        /// uses GPSSPEEDLIMIT_GET as its command type before the limits reach cuToInterface.
        /// </summary>
        private void procPuGpsSpeedLimit(IntPtr session, string puId, int device, GARNEMEX_PUCFG_GPSSpeedLimit gpsSpeedLimit)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Channel channel = m_globalParam.garnemexSession.getGpsChannel(
                m_globalParam.garnemexSession.DefaultSessionName, puId, device);
            if (channel == null)
            {
                return;
            }

            NetworkCmdSend.NetCommand stCommandData = new NetworkCmdSend.NetCommand();
            stCommandData.commandData = channel;
            stCommandData.pu = channel.parent;
            stCommandData.commandType = BVCUSDK.GARNEMEX_METHOD_PUCFG_GPSSPEEDLIMIT_GET;
            stCommandData.commandOper = GARNEMEX_Event.GARNEMEX_EVENT_RESULT_PROGRESS;

            m_globalParam.netCmdSender.sendDone(stCommandData);

            m_globalParam.cuToInterface.onGetGpsSpeedLimit(channel, gpsSpeedLimit);
        }

        /// <summary>
        /// Marshals the speed-limit structure right away and queues procPuGpsSpeedLimit on the
        /// form's thread, under the same handle check as the other queries.
        /// </summary>
        private void OnGetPuGpsSpeedLimit(IntPtr session, string puId, int index, IntPtr pGpsSpeedLimit)
        {
            GARNEMEX_PUCFG_GPSSpeedLimit gpsSpeedLimit = (GARNEMEX_PUCFG_GPSSpeedLimit)Marshal.PtrToStructure(pGpsSpeedLimit, typeof(GARNEMEX_PUCFG_GPSSpeedLimit));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (delePuGpsSpeedLimit == null)
                {
                    delePuGpsSpeedLimit = procPuGpsSpeedLimit;
                }

                m_globalParam.mainForm.BeginInvoke(delePuGpsSpeedLimit, new object[] { session, puId, index, gpsSpeedLimit });
            }
        }

        /// <summary>
        /// Finds the GPS channel as the other GPS handlers do, but sends no progress notice to
        /// netCmdSender. The parameters go straight to cuToInterface, and a missing session or
        /// channel ends it without any notice.
        /// </summary>
        private void procPuGpsParam(
            IntPtr session, string puId, int device, GARNEMEX_PUCFG_GPSParam param)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Channel channel = m_globalParam.garnemexSession.getGpsChannel(
                m_globalParam.garnemexSession.DefaultSessionName, puId, device);
            if (channel == null)
            {
                return;
            }
            m_globalParam.cuToInterface.onGetGpsParam(channel, param);
        }
    }
}
