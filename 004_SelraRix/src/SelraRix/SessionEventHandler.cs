/*
 * Moves native SDK callbacks onto the WinForms UI thread. Server events, server notifications,
 * client commands and IM send results arrive on SDK threads. Each handler first copies the native
 * structures it needs with Marshal.PtrToStructure, then queues a proc* method on the main form
 * with BeginInvoke. Those proc* methods hand the data to garnemexSession, cuToInterface,
 * remotePuGroup or the user-group handler. All state is shared through GlobalParam. Work is
 * dropped when the form is missing or has no handle, and most proc* methods also drop it when
 * there is no default session.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.Runtime.InteropServices;
namespace SelraRix
{
    /// <summary>
    /// Holds the shared GlobalParam and one cached delegate per UI-thread handler. Each cached
    /// delegate is created on first use and reused for later callbacks, so repeated notifications
    /// do not allocate new delegate objects.
    /// </summary>
    public class SessionEventHandler
    {        
        /// <summary>
        /// Set once by the constructor. Every handler reads mainForm, garnemexSession,
        /// cuToInterface and the SDK handle through it, so these must be assigned before callbacks
        /// start arriving.
        /// </summary>
        private GlobalParam m_globalParam;

        /// <summary>
        /// 监听BVCU客户端接口库服务端事件
        /// </summary>
        public GARNEMEX_Server_OnEvent server_OnEvent;
        /// <summary>
        /// 用于在主窗口线程运行事件处理过程的委托
        /// </summary>
        private OnSessionEvent deleSessionEvent;
        
        #region 服务器端事件通知

        // 服务器端通知事件
        private GARNEMEX_Server_Notify server_onNotify;
        
        /// <summary>
        /// 获取设备图像
        /// </summary>
        private SessionEventHandler.OnGetPuPicture deleOnGetPuPicture;
        /// <summary>
        /// UI-thread signature for a device picture. It carries the target PU id and the picture
        /// struct already copied out of native memory.
        /// </summary>
        private delegate void OnGetPuPicture(string puid, GARNEMEX_PUCFG_Picture picture);

        /// <summary>
        /// 删除的远程设备组池
        /// </summary>
        private OnRemotePuGroupItem deleOnDelRemotePuGroup;
        /// <summary>
        /// UI-thread signature for a remote PU group deletion. Only the group item's szID is used
        /// by procDelRemotePuGroup.
        /// </summary>
        private delegate void OnRemotePuGroupItem(GARNEMEX_PUCFG_GroupItem item);
        /// <summary>
        /// 修改群组状态处理
        /// </summary>
        private OnRemotePuGroupInfo deleOnRemotePuGroupInfo;
        /// <summary>
        /// UI-thread signature for remote PU group add or modify. submethod tells
        /// procOnRemotePuGroupInfo which interface callback to raise.
        /// </summary>
        private delegate void OnRemotePuGroupInfo(int submethod, GARNEMEX_PUCFG_GroupInfo info, GARNEMEX_PUCFG_GroupPU[] puList);

        /// <summary>
        /// 通知设备是否在线
        /// </summary>
        private OnNruOnOffLine deleOnNruOnOffLine;
        /// <summary>
        /// UI-thread signature for a PU online or offline change, keyed by the event source's szID.
        /// </summary>
        private delegate void OnNruOnOffLine(string id, bool online);

        /// <summary>
        /// 通知普通信息
        /// </summary>
        private dgeOnNotify deleOnNotyfy;
        /// <summary>
        /// Signature matching proOnNotify, which forwards a whole event source to
        /// cuToInterface.OnNotify.
        /// </summary>
        private delegate void dgeOnNotify(GARNEMEX_Event_Source eventSource);

        /// <summary>
        /// 通知处理的动作列表
        /// </summary>
        private OnLinkActionNotifyAction deleOnLinkActionNotifyAction;
        /// <summary>
        /// UI-thread signature for a linked open-channel action. It carries the action together
        /// with its dialog payload, both already marshaled.
        /// </summary>
        private delegate void OnLinkActionNotifyAction(GARNEMEX_Event_Action action,GARNEMEX_Event_Action_OpenDialog openDialog);
        /// <summary>
        /// Signature matching procOnLinkActionNotify, which takes the full source and action
        /// arrays.
        /// </summary>
        private delegate void OnLinkActionNotify(GARNEMEX_Event_Source[] sourceList, GARNEMEX_Event_Action[] actionList);

        /// <summary>
        /// 控制端通知设备视频解码器是否在线
        /// </summary>
        private OnDecoderDeviceOnOffLine deleOnDecoderDeviceOnOffLine;
        /// <summary>
        /// UI-thread signature for a decoder device's online state, queued by onEventNotify for the
        /// two decoder event types.
        /// </summary>
        private delegate void OnDecoderDeviceOnOffLine(string id, bool online);

        /// <summary>
        /// 通知处理用户退出事件
        /// </summary>
        private OnUserLoginOut deleOnUserLoginOut;
        /// <summary>
        /// UI-thread signature for a user logout. onEventNotify queues it for defense and disarm
        /// events.
        /// </summary>
        private delegate void OnUserLoginOut(GARNEMEX_Event_Source source);
        //通知处理设备退出登录事件
        private OnPuLoginOut deleOnPuLoginOut;
        /// <summary>
        /// Also carries the session handle, because garnemexSession.onNotifyPuLoginOutInfo needs it
        /// alongside the event source.
        /// </summary>
        private delegate void OnPuLoginOut(IntPtr session,GARNEMEX_Event_Source source);
        /// <summary>
        /// 消息框显示报警事件通知的内容
        /// </summary>
        private OnShowAlarmEventMsg deleOnShowAlarmEventMsg;
        /// <summary>
        /// UI-thread signature for showing an alarm message box. onEventNotify queues it only when
        /// componentType is Manager.
        /// </summary>
        private delegate void OnShowAlarmEventMsg(GARNEMEX_Event_Source source);

        /// <summary>
        /// 获取设备信息
        /// </summary>
        private OnGetChannelInfo deleNotifyChannelInfo;
        /// <summary>
        /// Three separate caches of the same delegate type, each bound to a different proc method:
        /// notify-driven channel updates, PU list replies and channel-info replies.
        /// </summary>
        private OnGetChannelInfo deleGetPuList;
        /// <summary>
        /// Bound to procGetPuChannelInfo, which passes the whole list and then each PU in turn to
        /// the session.
        /// </summary>
        private OnGetChannelInfo deleGetPuChannelInfo;
        /// <summary>
        /// 获取搜索结果
        /// </summary>
        private OnGetSearchUAList delegateSearchUAList;
        /// <summary>
        /// Bound to procOnGetSearchPuList. bFirstResult travels with it to the session.
        /// </summary>
        private OnGetSearchPuList delegateSearchPuList;
        /// <summary>
        /// 删除设备
        /// </summary>
        private GARNEMEX_Server_OnDeletePu onDeletePu;
        /// <summary>
        /// Bound to procDelPu. Only the PU id string is queued, not the session handle.
        /// </summary>
        private OnStringDelegate deleDelPu;


        #endregion
        #region 客户端命令通知

        /// <summary>
        /// 监听BVCU客户端命令
        /// </summary>
        public GARNEMEX_Cu_OnCommand cu_OnCommand;
        /// <summary>
        /// 用于在主窗口线程运行事件处理过程的委托
        /// </summary>
        private DeleProcOnCuCommand deleOnCuCommand;
        //用于捕获消息
        public GARNEMEX_Cu_OnMessage OnMessage;
        //发送消息
        public GARNEMEX_OnSendIMMessage OnSendIMMessage;
        /// <summary>
        /// Cached UI-thread counterpart of the public OnSendIMMessage callback. It uses the same
        /// delegate type.
        /// </summary>
        private GARNEMEX_OnSendIMMessage deleOnSendIMMessage;
        //获取消息
        private DeleProcOngetIMMsg deleProcOngetIMMsg;
        #endregion
        /// <summary>
        /// globalParam must already hold a valid garnemexSdkHandle, because the notify callback is
        /// registered with the SDK before the constructor returns. server_OnEvent, cu_OnCommand and
        /// OnSendIMMessage are only exposed as public fields here, so other code has to register
        /// them.
        /// </summary>
        public SessionEventHandler( GlobalParam globalParam )
        {
            m_globalParam = globalParam;

            // The public field holds the delegate instance, and the field keeps that instance
            // reachable for as long as this handler is alive.
            server_OnEvent = new GARNEMEX_Server_OnEvent(Server_OnEvent);
            cu_OnCommand = new GARNEMEX_Cu_OnCommand(Cu_OnCommand);
            OnSendIMMessage = new GARNEMEX_OnSendIMMessage(onSendIMMessage);
            // procDeletePu is reachable both through this delegate and directly from
            // Server_OnNotify, so both paths queue the same UI work.
            onDeletePu = new GARNEMEX_Server_OnDeletePu(procDeletePu);
            server_onNotify = new GARNEMEX_Server_Notify(Server_OnNotify);
            // The delegate stored in server_onNotify is handed to native code. Keeping it in a
            // field keeps it from being garbage-collected while the SDK can still call it.
            BVSDKAdapter.ManagedLayer_CuSetServerOntify(m_globalParam.garnemexSdkHandle, server_onNotify);
        }

        #region 服务器端事件通知

        /// <summary>
        /// Runs on the UI thread. The main form always sees the event first. Login and logout
        /// results are then routed to garnemexSession, and other event codes stop after the form.
        /// </summary>
        private void procSessionEvent( IntPtr session, int eventCode, int errorCode )
        {
            // Drops the event entirely, including the main form notification, while no default
            // session exists.
            if ( m_globalParam.garnemexSession.DefaultSession == null )
            {
                return;
            }

            // The form is notified for every event code, before the switch below. Codes other than
            // 1 and 2 are seen only by the form.
            m_globalParam.mainForm.OnGARNEMEXServerEvent(session, eventCode, errorCode);

            switch (eventCode)
            {
                // errorCode 0 means login succeeded. Any other value is passed to onLoginFailed
                // unchanged.
                case 1: //  eventLogin  = 1  //  登录事件，如果eventUA.errorCode=0登录成功，否则登录失败
                    {
                        if (errorCode == 0)
                        {
                            m_globalParam.garnemexSession.onLoginOk(session);
                        }
                        else
                        {
                            m_globalParam.garnemexSession.onLoginFailed(session, errorCode);
                        }
                    }
                    break;
                // A logout with a nonzero errorCode is treated as a server disconnect rather than
                // a failed logout.
                case 2: // eventLogout	= 2,//  退出事件，如果eventUA.errorCode=0退出成功，否则退出失败
                    {
                        if (errorCode == 0)
                        {
                            m_globalParam.garnemexSession.onLogoutOk(session);
                        }
                        else
                        {
                            Console.WriteLine("onServerDisconnect");
                            m_globalParam.garnemexSession.onServerDisconnect(session, errorCode);
                        }
                    }
                    break;
                // Other event codes need no session routing. The form has already received them
                // above.
                default:
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// 服务器端通知事件
        /// </summary>
        private void Server_OnEvent(IntPtr session, int eventCode, ref GARNEMEX_Event_Common eventCommon)
        {
            // Runs on the SDK thread. If the form is not ready, the event is discarded and never
            // reaches procSessionEvent.
            if ( m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                // Creates the cached delegate on first use. Later events reuse it.
                if ( deleSessionEvent == null )
                {
                    deleSessionEvent = new OnSessionEvent(procSessionEvent);
                }
                // Note: 这个BeginInvoke对应的EndInvoke在这个dll中没有被调用
                // 因此，如果我们确信这样写不会导致回调过程重复调用BeginInvoke的话
                // 我们就假设dele这个委托对象的引用计数总是在大于0，然后让这个dele方法返回。
                m_globalParam.mainForm.BeginInvoke(deleSessionEvent, session, eventCode, eventCommon.errorCode);
            }
        }

        /// <summary>
        /// Runs on the SDK callback thread, and msgContent is only read during this call. Every
        /// payload that leaves this method is therefore copied first. Sub-methods the switch does
        /// not list skip straight to the form notification at the end.
        /// </summary>
        private void Server_OnNotify(IntPtr session, IntPtr msgContent)
        {
            // Ignores notifications for any session other than the current default one, and all
            // notifications while no session is open.
            if (m_globalParam.garnemexSession.DefaultSession == null || session != m_globalParam.garnemexSession.DefaultSession.session)
            {
                return;
            }
            // Copies the notify header into managed memory. Its stMsgContent.pData still points
            // into native memory, so each case below reads that pointer before returning.
            GARNEMEX_NotifyMsgContent content = (GARNEMEX_NotifyMsgContent)Marshal.PtrToStructure(msgContent, typeof(GARNEMEX_NotifyMsgContent));
            
            // Each case is selected by iSubMethod. The labels beside the cases name the operation
            // each one handles.
            switch (content.iSubMethod)
            {
                // szTargetID carries the deleted PU id. procDeletePu only queues UI work and does
                // not touch native memory.
                case 131073://设备删除                
                    {
                        procDeletePu(session, content.szTargetID);
                    }
                    break;
                // Resource update notices are passed on with percent fixed at 100, because each
                // notice is handled as a complete batch.
                case 65537://设备资源更新通知
                    {
                        Server_ProcNotifyChannelInfo(session,content.stMsgContent.pData, content.stMsgContent.iDataCount, 100);
                    }
                    break;
                // The handler receives the raw pData pointer, so it must read the device info
                // synchronously before this callback returns.
                case 65536: //GARNEMEX_METHOD_PUCFG_ReqDeviceInfo   = 00010000, // 请求设备信息
                    {
                        m_globalParam.cmdEventHandler.OnGetPuDeviceInfo(session, content.stMsgContent.pData);
                    }
                    break;
                // The PTZ attribute handler receives the target id and index along with the raw
                // payload pointer, which is valid only during this call.
                case 65543: //GARNEMEX_METHOD_PUCFG_ReqPtzAttr            = 00010007, // 请求 PTZ 属性
                    {
                        m_globalParam.cmdEventHandler.OnGetPuPtzAttr(session, content.szTargetID, content.iTargetIndex, content.stMsgContent.pData);
                    }
                    break;
                // Same pattern as the PTZ case, for encoder parameters: target id, index and raw
                // pointer.
                case 65544: //GARNEMEX_METHOD_PUCFG_ReqEncoderParam = 00010008, // 请求 Encoder 参数
                    {
                         m_globalParam.cmdEventHandler.OnGetEncoderParam(session, content.szTargetID, content.iTargetIndex, content.stMsgContent.pData);
                    }
                    break;
                // Add and modify group share one handler. The fourth argument is always
                // IntPtr.Zero on this path.
                case 139264://NOTIFY_GARNEMEX_METHOD_UCFG_AddGroup      = 00022000, // 新增群组
                case 139265:// 修改群组
                    {
                        m_globalParam.userGroupInfo.UserGroupEventHandler.notify_GroupInfo(session, content.stMsgContent.pData, content.stMsgContent.iDataCount, IntPtr.Zero);
                    }
                    break;
                // Group deletion receives the raw data pointer and its item count.
                case 139266://NOTIFY_GARNEMEX_METHOD_UCFG_DelGroup      = 00022002, // 删除群组
                    {
                        m_globalParam.userGroupInfo.UserGroupEventHandler.notify_DelGroup(session, content.stMsgContent.pData, content.stMsgContent.iDataCount);
                    }
                    break;
                // Add and modify user share one handler, with IntPtr.Zero as the last argument,
                // mirroring the group case.
                case 139267://NOTIFY_GARNEMEX_METHOD_UCFG_AddUser       = 00022003, // 新增用户  
                case 139268:// 修改用户 
                    {
                        m_globalParam.userGroupInfo.UserGroupEventHandler.notify_UserInfo(session, content.stMsgContent.pData, content.stMsgContent.iDataCount, IntPtr.Zero);
                    }
                    break;
                // User deletion mirrors group deletion: raw pointer plus count.
                case 139269://NOTIFY_GARNEMEX_METHOD_UCFG_DelUser       = 00022005, // 删除用户
                    {
                        m_globalParam.userGroupInfo.UserGroupEventHandler.notify_DelUser(session, content.stMsgContent.pData, content.stMsgContent.iDataCount);
                    }
                    break;
                // Conference participant events from 140804 through 140815 share one payload
                // layout, GARNEMEX_Conf_Participator_Info.
                case 140804:	//GB 会议参与者相关通知
                case 140805:
                case 140806:
                case 140807:
                case 140808:
                case 140809:
                case 140810:
                case 140811:
                case 140812:
                case 140813:
                case 140814:
                case 140815:
                    {
                       // A participant notice without a payload is skipped entirely, so the
                       // interface never sees it.
                       if (content.stMsgContent.pData != IntPtr.Zero)
                        {
                            // Copies one participant record. iDataCount is not consulted, so only
                            // the first record at pData is read.
                            GARNEMEX_Conf_Participator_Info confPartiInfo = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(content.stMsgContent.pData, typeof(GARNEMEX_Conf_Participator_Info));
                            m_globalParam.cuToInterface.onConferenceNotify(content.iSubMethod, content.szTargetID, confPartiInfo);
                        }
                    }
                    break;
                // These three conference notices carry no payload that is read here, so the
                // interface receives null as the data argument.
                case 140801:	//GB 预约会议
                case 140802:	//GB 开始会议
                case 140803:	//GB 结束会议
                    {
                        m_globalParam.cuToInterface.onConferenceNotify(content.iSubMethod, content.szTargetID, null);
                    }
                    break;
                // Conference state changes carry a base-info struct instead of participant info.
                // The interface distinguishes them by iSubMethod.
                case 70145: //	GARNEMEX_METHOD_CONF_CHANGE         = 00011201, // 会议状态改变通知
                    {
                        if (content.stMsgContent.pData != IntPtr.Zero)
                        {
                            GARNEMEX_Conf_BaseInfo stBase = (GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(content.stMsgContent.pData, typeof(GARNEMEX_Conf_BaseInfo));
                            m_globalParam.cuToInterface.onConferenceNotify(content.iSubMethod, content.szTargetID, stBase);
                        }
                    }
                    break;
                // The link-action payload holds its own source and action pointers, which
                // onLinkActionNotify walks before this callback returns.
                case 196608:  // LINKACTION 相关动作
                    {
                        if (content.stMsgContent.pData != IntPtr.Zero)
                        {
                            GARNEMEX_Event_LinkAction_Notify laNotify = (GARNEMEX_Event_LinkAction_Notify)Marshal.PtrToStructure(content.stMsgContent.pData, typeof(GARNEMEX_Event_LinkAction_Notify));
                            onLinkActionNotify(laNotify);
                        }

                    }
                    break;
                case 196609://报警事件通知加载
                    {
                        //事件类
                        if (content.stMsgContent.pData != IntPtr.Zero)
                        {
                            // Copies the event source so that onEventNotify can queue it safely.
                            GARNEMEX_Event_Source eventSource = (GARNEMEX_Event_Source)Marshal.PtrToStructure(content.stMsgContent.pData, typeof(GARNEMEX_Event_Source));
                            // onEventNotify runs here on the SDK thread and does its own queuing
                            // to the UI thread.
                            onEventNotify(session,eventSource);
                        }
                    }
                    break;
                // Add and modify share one path. procOnRemotePuGroupInfo later tells them apart by
                // this same sub-method value.
                case 131081: //GARNEMEX_METHOD_PUCFG_AddGroup = 00020009,//新增PU远程模块组
                case 131082: //GARNEMEX_METHOD_PUCFG_ModGroup = 0002000A,//修改pu远程模块组
                    {
                        if (content.stMsgContent.pData != IntPtr.Zero)
                        {
                            GARNEMEX_PUCFG_GroupInfo info = (GARNEMEX_PUCFG_GroupInfo)Marshal.PtrToStructure(content.stMsgContent.pData, typeof(GARNEMEX_PUCFG_GroupInfo));
                            // The member array is sized from iPUCount. For example, with iPUCount
                            // 3 the loop reads records at pPU, pPU+size and pPU+2*size, where size
                            // is the marshaled size of GARNEMEX_PUCFG_GroupPU.
                            GARNEMEX_PUCFG_GroupPU[] puList = new GARNEMEX_PUCFG_GroupPU[info.iPUCount];
                            IntPtr pPU = info.pPU;
                            for( int i = 0; i < info.iPUCount; i ++ )
                            {
                                puList[i] = (GARNEMEX_PUCFG_GroupPU)Marshal.PtrToStructure(pPU, typeof(GARNEMEX_PUCFG_GroupPU));
                                // Steps the pointer by the marshaled struct size. The native
                                // records are assumed to be packed contiguously.
                                pPU = (IntPtr)((long)(pPU) + Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupPU)));
                            }
                            // Queues the copied header and members. The native pPU pointer inside
                            // info is not dereferenced again after this point.
                            onRemotePuGroupInfo(content.iSubMethod, info, puList);
                        }
                    }
                    break;
                case 131083://GARNEMEX_METHOD_PUCFG_DelGroup    = 0002000B,//删除PU远程模块组
                    {
                        if (content.stMsgContent.pData != IntPtr.Zero)
                        {
                            // Only the group item's id is used downstream.
                            GARNEMEX_PUCFG_GroupItem item = (GARNEMEX_PUCFG_GroupItem)Marshal.PtrToStructure(content.stMsgContent.pData, typeof(GARNEMEX_PUCFG_GroupItem));
                            onDelRemotePuGroup(item);
                        }
                    }
                    break;
                case 131085://GARNEMEX_METHOD_PUCFG_GetPic		= 0002000D,//设备图像
                    {                       
                        if (content.stMsgContent.pData != IntPtr.Zero)
                        {
                            // The picture struct is copied here. Any pointers inside it are passed
                            // along as they are.
                            GARNEMEX_PUCFG_Picture picture = (GARNEMEX_PUCFG_Picture)Marshal.PtrToStructure(content.stMsgContent.pData, typeof(GARNEMEX_PUCFG_Picture));
                            onGetPuPicture(content.szTargetID, picture);
                        }
                    }
                    break;
                case 140832://通知收到Ｘｍｐｐ消息
                    {
                        // Requires both a payload and a positive count. An empty message batch is
                        // dropped without reaching the UI.
                        if (content.stMsgContent.pData != IntPtr.Zero && content.stMsgContent.iDataCount >0)
                        {
                            // One managed slot per message. For example, iDataCount 2 reads
                            // records at pData and at pData plus one GARNEMEX_IM_Msg size.
                            GARNEMEX_IM_Msg[] msgList = new GARNEMEX_IM_Msg[content.stMsgContent.iDataCount];
                            IntPtr pIMMsg = content.stMsgContent.pData;
                            for (int i = 0; i < content.stMsgContent.iDataCount; i++)
                            {

                                GARNEMEX_IM_Msg stmsg = (GARNEMEX_IM_Msg)Marshal.PtrToStructure(pIMMsg, typeof(GARNEMEX_IM_Msg));
                                msgList[i] = stmsg;
                                // Advances by the marshaled size, assuming the messages are laid
                                // out contiguously.
                                pIMMsg = (IntPtr)((long)(pIMMsg) + Marshal.SizeOf(typeof(GARNEMEX_IM_Msg)));
                            }
                            // Chooses the array overload of onGetIMMsg, which wraps the header and
                            // all messages into one IMMsgData.
                            onGetIMMsg(content, msgList);
                        }
                    }
                    break;
            }
            

            // Called directly on the SDK thread, not through BeginInvoke. It runs for every
            // accepted notification, after any case-specific work above.
            m_globalParam.mainForm.OnGARNEMEXServerNotify(session,content);
        }

        /// <summary>
        /// UI-thread side. It is skipped if the session closed between queuing and execution.
        /// </summary>
        private void procGetPuPicture(string puid, GARNEMEX_PUCFG_Picture picture)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            m_globalParam.cuToInterface.onGetPuPicture(puid, picture);
        }
        /// <summary>
        /// If the form is not ready, the picture is dropped rather than delivered later.
        /// </summary>
        private void onGetPuPicture(string puid, GARNEMEX_PUCFG_Picture picture)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnGetPuPicture == null)
                {
                    deleOnGetPuPicture = new OnGetPuPicture(procGetPuPicture);
                    
                }
                m_globalParam.mainForm.BeginInvoke(deleOnGetPuPicture, puid, picture);
            }
        }

        /// <summary>
        /// Removes the group from the local model first, so the interface is notified only after
        /// the model no longer holds it.
        /// </summary>
        private void procDelRemotePuGroup(GARNEMEX_PUCFG_GroupItem item)
        {
            m_globalParam.remotePuGroup.onDelGroup(item.szID);

            m_globalParam.cuToInterface.onDelRemotePuGroup(item.szID);
        }
        /// <summary>
        /// Runs on the SDK thread. Only the copied item struct is queued.
        /// </summary>
        private void onDelRemotePuGroup(GARNEMEX_PUCFG_GroupItem item)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnDelRemotePuGroup == null)
                {
                    deleOnDelRemotePuGroup = new OnRemotePuGroupItem(procDelRemotePuGroup);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnDelRemotePuGroup, item);
            }
        }

        /// <summary>
        /// The model is updated for every sub-method. Only add and modify, matched through
        /// GARNEMEX_METHOD_CODE, also raise an interface callback.
        /// </summary>
        private void procOnRemotePuGroupInfo(int submethod, GARNEMEX_PUCFG_GroupInfo info, GARNEMEX_PUCFG_GroupPU[] puList)
        {
            m_globalParam.remotePuGroup.onNotifyGroupInfo(info, puList);
            if (submethod == (int)(GARNEMEX_METHOD_CODE.GARNEMEX_METHOD_PUCFG_AddGroup))
            {
                m_globalParam.cuToInterface.onAddRemotePuGroup(info.szID);
                
            }
            else if (submethod == (int)GARNEMEX_METHOD_CODE.GARNEMEX_METHOD_PUCFG_ModGroup)
            {
                m_globalParam.cuToInterface.onModRemotePuGroup(info.szID);
            }
        }
        /// <summary>
        /// Queues the sub-method, the group header and the already-copied member array together.
        /// </summary>
        private void onRemotePuGroupInfo(int submethod, GARNEMEX_PUCFG_GroupInfo info, GARNEMEX_PUCFG_GroupPU[] puList)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnRemotePuGroupInfo == null)
                {
                    deleOnRemotePuGroupInfo = new OnRemotePuGroupInfo(procOnRemotePuGroupInfo);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnRemotePuGroupInfo, submethod, info, puList);
            }
        }

        /// <summary>
        /// Queued from onEventNotify for PU online and out events. It does nothing once the session
        /// is gone.
        /// </summary>
        private void procOnNruOnOffLine(string id, bool online)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            m_globalParam.cuToInterface.onNruOnOffLine(id, online);
        }
        /// <summary>
        /// Has no session check, unlike most proc methods here, so it forwards even after the
        /// session closes.
        /// </summary>
        private void proOnNotify(GARNEMEX_Event_Source eventSource)
        {
            m_globalParam.cuToInterface.OnNotify(eventSource);
        }

        /// <summary>
        /// Forwards full source and action lists. It returns early while no session exists.
        /// </summary>
        private void procOnLinkActionNotify(GARNEMEX_Event_Source[] sourceList, GARNEMEX_Event_Action[] actionList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }            
            m_globalParam.cuToInterface.onLinkActionNotify(sourceList, actionList);
        }
        /// <summary>
        /// UI-thread side of an open-channel action. It is skipped once the session is gone.
        /// </summary>
        private void procOnLinkActionNotifyAction(GARNEMEX_Event_Action action, GARNEMEX_Event_Action_OpenDialog openDialog)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.cuToInterface.onLinkActionNotifyAction(action, openDialog);
        }
        /// <summary>
        /// Runs on the SDK thread and copies iSourceCount contiguous sources from pSource. It then
        /// reads only the first action. The UI is queued only when that first action is an
        /// open-channel action, and every other action type ends here with nothing queued.
        /// </summary>
        private void onLinkActionNotify(GARNEMEX_Event_LinkAction_Notify laNotify)
        {
            IntPtr pSource = laNotify.pSource;//报警源
            // Sized from iSourceCount. A count of 0 gives an empty array and skips the loop.
            GARNEMEX_Event_Source[] sourceList = new GARNEMEX_Event_Source[laNotify.iSourceCount];
            
            for (int i = 0; i < laNotify.iSourceCount;i++ )
            {
                Object objSource = Marshal.PtrToStructure(pSource, typeof(GARNEMEX_Event_Source));
                GARNEMEX_Event_Source source = (GARNEMEX_Event_Source)objSource;
                sourceList[i] = source;
                // 跳转到下一个 GARNEMEX_Event_Source 结构
                pSource = (IntPtr)((Int64)(pSource) + Marshal.SizeOf(typeof(GARNEMEX_Event_Source)));
            }

            // The action list is sized here, but the code below copies only the first action.
            IntPtr pAction = laNotify.pAction;//触发动作
            GARNEMEX_Event_Action[] actionList = new GARNEMEX_Event_Action[laNotify.iActionCount];
            // Reads the first action only when pAction is set; a notification without actions
            // is ignored.
            if (pAction == IntPtr.Zero)
            {
                return;
            }
            // Reads exactly one GARNEMEX_Event_Action at pAction, whatever iActionCount says.
            Object objAction = Marshal.PtrToStructure(pAction, typeof(GARNEMEX_Event_Action));
            GARNEMEX_Event_Action action = (GARNEMEX_Event_Action)objAction;
            // Matches iAction against the open-channel action type. Any other value is ignored.
            if ((int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN == action.iAction)
            {
                // action.pAction points to the dialog payload. It is copied now, while the native
                // memory is still valid.
                GARNEMEX_Event_Action_OpenDialog openDialog = (GARNEMEX_Event_Action_OpenDialog)Marshal.PtrToStructure(action.pAction, typeof(GARNEMEX_Event_Action_OpenDialog));
                if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    if (deleOnLinkActionNotifyAction == null)
                    {
                        deleOnLinkActionNotifyAction = new OnLinkActionNotifyAction(procOnLinkActionNotifyAction);
                    }
                    m_globalParam.mainForm.BeginInvoke(deleOnLinkActionNotifyAction, action, openDialog);
                }
            }
        }

        /// <summary>
        /// UI-thread side for decoder online state, guarded by the default session.
        /// </summary>
        private void procOnDecoderDeviceOnOffLine(string id, bool online)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            
            m_globalParam.cuToInterface.onDecoderDeviceOnOffLine(id, online);
        }

        
        /// <summary>
        /// No session guard: the user logout event is forwarded unconditionally once it runs.
        /// </summary>
        private void procOnUserLoginOut(GARNEMEX_Event_Source source)
        {
            m_globalParam.cuToInterface.OnUserLoginOut(source);
        }

        /// <summary>
        /// Queues a copy of the event source. It is dropped if the form has no handle.
        /// </summary>
        private void onUserLoginOut(GARNEMEX_Event_Source source)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnUserLoginOut == null)
                {
                    deleOnUserLoginOut = new OnUserLoginOut(procOnUserLoginOut);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnUserLoginOut, source);
            }
        }
        /// <summary>
        /// Passes the original session handle to the session object, which resolves the PU from the
        /// source.
        /// </summary>
        private void procOnPuLoginOut(IntPtr session,GARNEMEX_Event_Source source)
        {
            m_globalParam.garnemexSession.onNotifyPuLoginOutInfo(session, source);
        }

        /// <summary>
        /// Queued for defense/disarm events and for PU out, offline and reset events, so one event
        /// can queue this once.
        /// </summary>
        private void onPuLoginOut(IntPtr session, GARNEMEX_Event_Source source)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnPuLoginOut == null)
                {
                    deleOnPuLoginOut = new OnPuLoginOut(procOnPuLoginOut);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnPuLoginOut, session, source);
            }
        }

        /// <summary>
        /// Shows the alarm message box through cuToInterface on the UI thread.
        /// </summary>
        private void procOnShowAlarmEventMsg(GARNEMEX_Event_Source source)
        {
            m_globalParam.cuToInterface.ShowAlarmEventMessage(source);
        }

        /// <summary>
        /// Queues the message box. It is reached only for Manager components, as decided in
        /// onEventNotify.
        /// </summary>
        private void onShowAlarmEventMsg(GARNEMEX_Event_Source source)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleOnShowAlarmEventMsg == null)
                {
                    deleOnShowAlarmEventMsg = new OnShowAlarmEventMsg(procOnShowAlarmEventMsg);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnShowAlarmEventMsg, source);
            }
        }       

        /// <summary>
        /// Runs on the SDK thread with a copied event source. Log and transparent-data events stop
        /// immediately. The others pass through logout handling, the alert and alarm box, and a
        /// final online/offline switch, in that order. A single event can trigger several of these
        /// steps, and each one queues its own UI work.
        /// </summary>
        private void onEventNotify(IntPtr session, GARNEMEX_Event_Source source)
        {
            //标注日志
            if ((int)EventType.AVTYPE_LOG == source.iEventType || (int)EventType.BVTYPE_TransparentData == source.iEventType)
            {
                return;
            }
            //用户退出
            if ((int)EventType.ETYPE_DEFENSE == source.iEventType
                || (int)EventType.ETYPE_DISARM == source.iEventType)
            {
                // Defense and disarm are both treated as a user logout and as a PU logout. Two
                // separate UI calls are queued.
                onUserLoginOut(source);
                onPuLoginOut(session, source);
            }
            //设备退出
            if ((int)EventType.ETYPE_PUOUT == source.iEventType
                || (int)GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OFFLINE == source.iEventType
                || (int)EventType.ETYPE_PUReset == source.iEventType)
            {
                // ETYPE_PUOUT also reaches the switch below, so a PU out event queues both a
                // logout notice and an offline notice.
                onPuLoginOut(session,source);
            }

            //声光报警
            if (m_globalParam.alarmEventMode != null)
            {
                // Starts the audible or visual alert directly on the SDK thread, whenever an alarm
                // mode object exists.
                m_globalParam.alarmEventMode.StartAlertToUser(source);
            }

            //消息框报警
            if (GlobalParam.ComponentType.Manager == m_globalParam.componentType )
            {
                // The message box is shown only in the Manager component type.
                onShowAlarmEventMsg(source);
            }
            
            // Stops here when the form is not ready. The alert above has still run by then.
            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
            {
                return;
            }

            // Creates the three delegates used below on first use, so the switch can pass them
            // directly to BeginInvoke.
            if ( deleOnNruOnOffLine == null )
            {
                deleOnNruOnOffLine = new OnNruOnOffLine(procOnNruOnOffLine);
            }
            if ( deleOnNotyfy == null )
            {
                deleOnNotyfy = new dgeOnNotify(proOnNotify);
            }
            if ( deleOnDecoderDeviceOnOffLine == null )
            {
                deleOnDecoderDeviceOnOffLine = new OnDecoderDeviceOnOffLine(procOnDecoderDeviceOnOffLine);
            }

            // Casts the raw integer to EventType. Values without a matching case fall to the empty
            // default.
            switch ((EventType)source.iEventType)
            {
                // PU online events mark the device id as online in the interface.
                case EventType.ETYPE_PUONLINE: // 128<<6
                    {
                        m_globalParam.mainForm.BeginInvoke(deleOnNruOnOffLine, source.szID, true);
                        break;
                    }
                case EventType.ETYPE_PUOUT:
                    {
                        // 用PU上线下线的方式来实现设备添加、删除的"热插拔"，其他热插拔方式可能待定                        
                        m_globalParam.mainForm.BeginInvoke(deleOnNruOnOffLine, source.szID, false);
                        break;
                    }
                // Decoder devices use their own delegate, so they reach onDecoderDeviceOnOffLine
                // rather than the PU online path.
                case EventType.ETYPE_DECODER_PUONLINE: // 384<<6
                    {
                        m_globalParam.mainForm.BeginInvoke(deleOnDecoderDeviceOnOffLine, source.szID, true);
                    }
                    break;
                // Decoder out events mark the decoder offline through the same decoder delegate.
                case EventType.ETYPE_DECODER_PUOUT:
                    {
                        m_globalParam.mainForm.BeginInvoke(deleOnDecoderDeviceOnOffLine, source.szID, false);
                    }
                    break;

                // Other event types have already been handled by the alert and message-box steps
                // above.
                default:
                    {
                        }
                        break;
                }
        }

        //收到资源目录通知，先处理列表位置
        private void SearchPuListPositionProc()
        {
            // Adjusts the position only when a manual search object exists and the server supports
            // it.
            if (m_globalParam.m_SearchPuListManual != null && m_globalParam.m_SearchPuListManual.bServerSupport)
            {
                // Decrements the search position and clamps it at zero. For example, 3 becomes 2,
                // while 0 becomes -1 and is then reset to 0.
                m_globalParam.m_SearchPuListManual.m_iSearchPuPosition--;
                if (m_globalParam.m_SearchPuListManual.m_iSearchPuPosition < 0)
                {
                    m_globalParam.m_SearchPuListManual.m_iSearchPuPosition = 0;
                }
            }
        }

        /// <summary>
        /// UI-thread side of notify-driven channel updates. The search position is adjusted before
        /// the session receives the channels.
        /// </summary>
        private void procNotifyChannelInfo(IntPtr session, PuInfo[] puChannels, int percent)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            //收到资源目录通知，先处理列表位置
            SearchPuListPositionProc();
            // Passes the whole copied batch to the session in a single call.
            m_globalParam.garnemexSession.onNotifyChannelInfo(session, puChannels);
        }
        /// <summary>
        /// Copies a native array of GARNEMEX_PUChannelInfo, each with its own pChannel array of
        /// iChannelCount entries, into managed PuInfo objects on the SDK thread. This must finish
        /// before the callback returns, because the native buffers are not kept alive. A count of 0
        /// yields an empty array that is still queued.
        /// </summary>
        private void Server_ProcNotifyChannelInfo(IntPtr session, IntPtr puChannelInfo, int puChannelCnt, int percent)
        {
            // A negative puChannelCnt would make this allocation throw. A count of 0 produces an
            // empty array.
            PuInfo[] puChannels = new PuInfo[puChannelCnt];
            IntPtr p = puChannelInfo;
            for (int i = 0; i < puChannels.Length; i++)
            {
                puChannels[i] = new PuInfo();
                puChannels[i].puChannelInfo = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(p, typeof(GARNEMEX_PUChannelInfo));
                // Each PU gets its own channel array sized by its iChannelCount. For example, a
                // count of 4 reads four records starting at that PU's pChannel.
                puChannels[i].channels = new GARNEMEX_PUOneChannelInfo[puChannels[i].puChannelInfo.iChannelCount];
                // Each PU's channel pointer is independent of the outer array, so the inner loop
                // restarts at pChannel for every PU.
                IntPtr p1 = puChannels[i].puChannelInfo.pChannel;
                for (int j = 0; j < puChannels[i].channels.Length; j++)
                {
                    puChannels[i].channels[j] = (GARNEMEX_PUOneChannelInfo)Marshal.PtrToStructure(p1, typeof(GARNEMEX_PUOneChannelInfo));
                    // Steps by the marshaled size of GARNEMEX_PUOneChannelInfo, assuming the
                    // channels are packed contiguously.
                    p1 = (IntPtr)((long)p1 + Marshal.SizeOf(typeof(GARNEMEX_PUOneChannelInfo)));
                }
                // Moves to the next PU header, which is assumed to follow the previous one
                // directly in native memory.
                p = (IntPtr)((long)p + Marshal.SizeOf(typeof(GARNEMEX_PUChannelInfo)));
            }
            // The copy above always runs. Only queuing depends on the form being ready, so a
            // copied list can be discarded.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleNotifyChannelInfo == null)
                {
                    deleNotifyChannelInfo = new OnGetChannelInfo(procNotifyChannelInfo);
                }
                m_globalParam.mainForm.BeginInvoke(deleNotifyChannelInfo, session, puChannels, percent);
            }
        }

        /// <summary>
        /// Passes percent through, so the session can track progress across a list that arrives in
        /// several callbacks.
        /// </summary>
        private void procGetPuList(IntPtr session, PuInfo[] puChannels, int percent)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.garnemexSession.onGetPuList(session, puChannels, percent);
        }
        /// <summary>
        /// Public entry for PU list replies. puChannelInfo must point to puChannelCnt contiguous
        /// headers, each with its own channel array, valid for the duration of the call. The copy
        /// logic is the same as in Server_ProcNotifyChannelInfo.
        /// </summary>
        public void Cmd_OnGetPuList(IntPtr session, IntPtr puChannelInfo, int puChannelCnt, int percent)
        {
            PuInfo[] puChannels = new PuInfo[puChannelCnt];
            IntPtr p = puChannelInfo;
            for (int i = 0; i < puChannels.Length; i++)
            {
                puChannels[i] = new PuInfo();
                puChannels[i].puChannelInfo = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(p, typeof(GARNEMEX_PUChannelInfo));
                puChannels[i].channels = new GARNEMEX_PUOneChannelInfo[puChannels[i].puChannelInfo.iChannelCount];
                IntPtr p1 = puChannels[i].puChannelInfo.pChannel;
                for (int j = 0; j < puChannels[i].channels.Length; j++)
                {
                    puChannels[i].channels[j] = (GARNEMEX_PUOneChannelInfo)Marshal.PtrToStructure(p1, typeof(GARNEMEX_PUOneChannelInfo));
                    p1 = (IntPtr)((long)p1 + Marshal.SizeOf(typeof(GARNEMEX_PUOneChannelInfo)));
                }
                p = (IntPtr)((long)p + Marshal.SizeOf(typeof(GARNEMEX_PUChannelInfo)));
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleGetPuList == null)
                {
                    deleGetPuList = new OnGetChannelInfo(procGetPuList);
                }
                // Logs each batch's progress percent to the console before queuing it.
                Console.WriteLine("percent = " + percent.ToString());
                m_globalParam.mainForm.BeginInvoke(deleGetPuList, session, puChannels, percent);
            }
        }

        /// <summary>
        /// First passes the whole list to the session, then passes each PU individually to
        /// onGetPuChannelInfo, in that order.
        /// </summary>
        private void procGetPuChannelInfo(IntPtr session, PuInfo[] puChannels, int percent)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.garnemexSession.onNotifyChannelInfo(session, puChannels);
            foreach (PuInfo puChannelInfo in puChannels)
            {
                m_globalParam.garnemexSession.onGetPuChannelInfo(puChannelInfo);
            }
        }
        /// <summary>
        /// Public entry for channel-info replies, with the same layout requirements as
        /// Cmd_OnGetPuList. The result is routed to procGetPuChannelInfo.
        /// </summary>
        public void Cmd_OnGetPuChannelInfo(IntPtr session, IntPtr puChannelInfo, int puChannelCnt, int percent)
        {
            PuInfo[] puChannels = new PuInfo[puChannelCnt];
            IntPtr p = puChannelInfo;
            for (int i = 0; i < puChannels.Length; i++)
            {
                puChannels[i] = new PuInfo();
                puChannels[i].puChannelInfo = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(p, typeof(GARNEMEX_PUChannelInfo));
                puChannels[i].channels = new GARNEMEX_PUOneChannelInfo[puChannels[i].puChannelInfo.iChannelCount];
                IntPtr p1 = puChannels[i].puChannelInfo.pChannel;
                for (int j = 0; j < puChannels[i].channels.Length; j++)
                {
                    puChannels[i].channels[j] = (GARNEMEX_PUOneChannelInfo)Marshal.PtrToStructure(p1, typeof(GARNEMEX_PUOneChannelInfo));
                    p1 = (IntPtr)((long)p1 + Marshal.SizeOf(typeof(GARNEMEX_PUOneChannelInfo)));
                }
                p = (IntPtr)((long)p + Marshal.SizeOf(typeof(GARNEMEX_PUChannelInfo)));
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleGetPuChannelInfo == null)
                {
                    deleGetPuChannelInfo = new OnGetChannelInfo(procGetPuChannelInfo);
                }
                m_globalParam.mainForm.BeginInvoke(deleGetPuChannelInfo, session, puChannels, percent);
            }
        }

        /// <summary>
        /// UI-thread side of a UA search result, guarded by the default session.
        /// </summary>
        private void procOnGetSearchUAList(IntPtr session, GARNEMEX_Search_UAInfo[] searchUAList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.garnemexSession.OnGetSearchUAList(session, searchUAList);
        }
        /// <summary>
        /// Returns early only when the response count is not positive. Unlike the other handlers,
        /// this one calls BeginInvoke without checking that the form handle exists.
        /// </summary>
        public void Cmd_OnGetSearchUAList(IntPtr session, GARNEMEX_Search_Response searchResponse)
        {
            if (searchResponse.iCount <= 0)
            {
                return;
            }
            IntPtr searchData = searchResponse.pData;
            // For example, iCount 2 reads two GARNEMEX_Search_UAInfo records starting at pData.
            GARNEMEX_Search_UAInfo[] info = new GARNEMEX_Search_UAInfo[searchResponse.iCount];
            for (int i = 0; i < searchResponse.iCount; i++)
            {
                info[i] = (GARNEMEX_Search_UAInfo)Marshal.PtrToStructure(searchData, typeof(GARNEMEX_Search_UAInfo));
                // Advances through ToInt64, giving the same byte stepping as the casts used
                // elsewhere.
                searchData = new IntPtr(searchData.ToInt64() + Marshal.SizeOf(typeof(GARNEMEX_Search_UAInfo)));
            }
            if (delegateSearchUAList == null)
            {
                delegateSearchUAList = new OnGetSearchUAList(procOnGetSearchUAList);
            }
            m_globalParam.mainForm.BeginInvoke(delegateSearchUAList, session, info);
        }

        /// <summary>
        /// Forwards bFirstResult unchanged, so the session can tell a first result from later ones.
        /// </summary>
        private void procOnGetSearchPuList(IntPtr session, PuInfo[] searchPuList, bool bFirstResult)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.garnemexSession.OnGetSearchPUList(session, searchPuList, bFirstResult);
        }

        /// <summary>
        /// Uses iCount as the number of GARNEMEX_PUChannelInfo entries at pData, with no
        /// early return. A count of 0 queues an empty list. bFirstResult defaults to false.
        /// </summary>
        public void Cmd_OnGetSearchPuList(IntPtr session, GARNEMEX_Search_Response searchResponse, bool bFirstResult = false)
        {
            IntPtr searchData = searchResponse.pData;
            // A negative iCount would make this allocation throw.
            PuInfo[] info = new PuInfo[searchResponse.iCount];
            for (int i = 0; i < searchResponse.iCount; i++)
            {
                info[i] = new PuInfo();
                info[i].puChannelInfo = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(searchData, typeof(GARNEMEX_PUChannelInfo));
                info[i].channels = new GARNEMEX_PUOneChannelInfo[info[i].puChannelInfo.iChannelCount];
                IntPtr p1 = info[i].puChannelInfo.pChannel;
                for (int j = 0; j < info[i].channels.Length; j++)
                {
                    info[i].channels[j] = (GARNEMEX_PUOneChannelInfo)Marshal.PtrToStructure(p1, typeof(GARNEMEX_PUOneChannelInfo));
                    p1 = (IntPtr)((long)p1 + Marshal.SizeOf(typeof(GARNEMEX_PUOneChannelInfo)));
                }
                // Steps to the next PU header, using the same layout assumption as the other
                // channel copies.
                searchData = (IntPtr)((long)searchData + Marshal.SizeOf(typeof(GARNEMEX_PUChannelInfo)));
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (delegateSearchPuList == null)
                {
                    delegateSearchPuList = new OnGetSearchPuList(procOnGetSearchPuList);
                }
                m_globalParam.mainForm.BeginInvoke(delegateSearchPuList, session, info, bFirstResult);
            }
        }
        /// <summary>
        /// Looks the PU up in the default session by name. An id that is not found is ignored
        /// silently.
        /// </summary>
        private void procDelPu(string puId)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu != null)
            {
                m_globalParam.cuToInterface.onDeletePu(pu);
            }
        }
        
        /// <summary>
        /// Has the GARNEMEX_Server_OnDeletePu signature, so it serves as the onDeletePu delegate
        /// and is also called from Server_OnNotify. The session argument is not forwarded.
        /// </summary>
        private void procDeletePu(IntPtr session, string puId)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleDelPu == null)
                {
                    deleDelPu = new OnStringDelegate(procDelPu);
                }
                m_globalParam.mainForm.BeginInvoke(deleDelPu, puId);
            }
        }
        #endregion
        #region 客户端命令通知
        /// <summary>
        /// 处理客户端发送过来的命令
        /// </summary>
        private void procOnCuCommand( GARNEMEX_Command command, object cmdData )
        {
            // 特殊的几个Command事件需要与UI界面的执行步骤一致，所以这部分交由具体的UI界面去处理
            if ( m_globalParam.garnemexSession.DefaultSession != null )
            {
                // Each listed case returns early, so ManagedLayer_CuAfterCuCommand is not called
                // from this method for those sub-methods.
                switch (command.iSubMethod)
                {
                    case 140802:	//GB 开始会议 
                    {
                        // cmdData must be the boxed type that Cu_OnCommand queued for this
                        // sub-method. Here that is GARNEMEX_Conf_BaseInfo.
                        GARNEMEX_Conf_BaseInfo stBase = (GARNEMEX_Conf_BaseInfo)cmdData;
                        m_globalParam.cuToInterface.cuCommandConfStart(command, stBase);
                        return;
                    }
                    case 140804://GB新增一个会议参加者 
                        {
                            // Cu_OnCommand queues base info for 140804 as well, which matches this
                            // cast.
                            GARNEMEX_Conf_BaseInfo stBase = (GARNEMEX_Conf_BaseInfo)cmdData;
                            m_globalParam.cuToInterface.cuCommandConfAddParticipator(command, stBase);
                                
                        }
                        return;

                    case 140809://GB加入会议
			            {
                            // Participant info is queued for both 140809 and 140811, so both casts
                            // below rely on it.
                            GARNEMEX_Conf_Participator_Info partiInfo = (GARNEMEX_Conf_Participator_Info)cmdData;
                            m_globalParam.cuToInterface.cuCommandConfJoinParticipator(command, partiInfo);
                        }
                        return;
                    case 140811://GB 申请发言
                        {
                            GARNEMEX_Conf_Participator_Info partiInfo = (GARNEMEX_Conf_Participator_Info)cmdData;
                            m_globalParam.cuToInterface.cuCommandConfApplySpeakParticipator(command, partiInfo);
                        }
                        return;
                    case 140807://GB邀请发言                        
                        {
                            // No payload is used. Cu_OnCommand's default path queues null for this
                            // sub-method.
                            m_globalParam.cuToInterface.cuCommandConfInviteSpeakParticipator(command);
                        }
                        return;
                    case 131084:	//GB 打开回放
                        {
                            // Unboxes the open-dialog payload copied by Cu_OnCommand.
                            GARNEMEX_PUCFG_OpenDialog openDialog = (GARNEMEX_PUCFG_OpenDialog)cmdData;
                            m_globalParam.cuToInterface.cuCommandPuOpenDialog(command, openDialog);
                        }
                        return;
                    case 139271:
                        {
                            // Unboxes the kickout payload, which Cu_OnCommand copied for 139271.
                            GARNEMEX_UCFG_Kickout kickout = (GARNEMEX_UCFG_Kickout)cmdData;
                            m_globalParam.cuToInterface.cuCommandCuKickOut(command, kickout);
                        }return;
                    case 140832:
                        {
                            // Unboxes the single IM message copied by Cu_OnCommand for 140832.
                            GARNEMEX_IM_Msg imMsg = (GARNEMEX_IM_Msg)cmdData;
                            m_globalParam.cuToInterface.cuCommandIMMessage(command, imMsg);
                        }
                        return;
                    default:
                        break;

                }
            }
            // 对于不在以上两种情况的命令作为通用命令处理，执行类似于回调方法最后一部分的执行
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Command)));
            // Marshals the command into a freshly allocated buffer. fDeleteOld is false because
            // the buffer has no earlier contents to release.
            Marshal.StructureToPtr(command, p, false);
            // With no session, IntPtr.Zero is passed in place of a session handle.
            if ( m_globalParam.garnemexSession.DefaultSession == null )
            {
                BVSDKAdapter.ManagedLayer_CuAfterCuCommand(m_globalParam.garnemexSdkHandle, IntPtr.Zero, p, IntPtr.Zero);
            }
            else
            {
                BVSDKAdapter.ManagedLayer_CuAfterCuCommand(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, p, IntPtr.Zero);
            }
            // Frees the buffer right after the native call returns, so that call must not keep the
            // pointer.
            Marshal.FreeHGlobal(p);
        }

        /// <summary>
        /// Runs on the SDK thread. If the form is not ready, the command is dropped before any
        /// processing.
        /// </summary>
        private void Cu_OnCommand( IntPtr pCommand )
        {
            if ( m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
            {
                return;
            }

            if ( deleOnCuCommand == null )
            {
                deleOnCuCommand = new DeleProcOnCuCommand(procOnCuCommand);
            }
            // 为方便处理交换，将参数构建在这里
            GARNEMEX_Command command = (GARNEMEX_Command)Marshal.PtrToStructure(pCommand, typeof(GARNEMEX_Command));
            
            // 当arg为空的时候要小心，某些命令没有附带参数
            if ( m_globalParam.garnemexSession.DefaultSession != null )
            {
                // Copies each known command's payload now, while pData is valid, and boxes it as
                // cmdData. Each box must match the cast in procOnCuCommand.
                switch (command.iSubMethod)
                {
                    // Both conference start and add-participant carry GARNEMEX_Conf_BaseInfo.
                    case 140802:
                    case 140804:
                        {
                            // BaseInfo类型基本属性
                            GARNEMEX_Conf_BaseInfo stBase = (GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(command.stMsgContent.pData, typeof(GARNEMEX_Conf_BaseInfo));
                            m_globalParam.mainForm.BeginInvoke(deleOnCuCommand, command, stBase);
                            break;
                        }
                    // Join and apply-to-speak both carry participant info.
                    case 140809:
			        case 140811:
                        {
                            GARNEMEX_Conf_Participator_Info participatorInfo = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(command.stMsgContent.pData, typeof(GARNEMEX_Conf_Participator_Info));
                            m_globalParam.mainForm.BeginInvoke(deleOnCuCommand, command, participatorInfo);
                            break;
                        }
                
                    // Copies the open-dialog payload before queuing it.
                    case 131084:	//GB 打开回放
                    {
                        GARNEMEX_PUCFG_OpenDialog openDialog = (GARNEMEX_PUCFG_OpenDialog)Marshal.PtrToStructure(command.stMsgContent.pData, typeof(GARNEMEX_PUCFG_OpenDialog));
                        m_globalParam.mainForm.BeginInvoke(deleOnCuCommand, command, openDialog);
                        break;
                    }
                    // Copies one IM message. Only the first record at pData is read.
                    case 140832:
                    {
                        GARNEMEX_IM_Msg message = (GARNEMEX_IM_Msg)Marshal.PtrToStructure(command.stMsgContent.pData, typeof(GARNEMEX_IM_Msg));
                        m_globalParam.mainForm.BeginInvoke(deleOnCuCommand, command, message);
                        break;
                    }
                    // Copies the kickout payload before queuing it.
                    case 139271:
                    {
                        GARNEMEX_UCFG_Kickout kickout = (GARNEMEX_UCFG_Kickout)Marshal.PtrToStructure(command.stMsgContent.pData, typeof(GARNEMEX_UCFG_Kickout));
                        m_globalParam.mainForm.BeginInvoke(deleOnCuCommand, command, kickout);
                        break;
                    }
                    default: ////对于其他情况，在这里也可以统一做成先不带参数异步执行
                        // 由原来同步操作改成异步执行，避免回调执行过久导致底层线程的中断
                        m_globalParam.mainForm.BeginInvoke(deleOnCuCommand, command, null);
                        break;

                }
            }
            else
            {
                // Without a session, every command is queued with null data and ends in the
                // generic completion path.
                m_globalParam.mainForm.BeginInvoke(deleOnCuCommand, command, null);
            }
        }
        #endregion

        
        #region 发送以及缓存消息
        //消息通知元素 
        private void procOnSendIMMessage(IntPtr hSession, int iResult, IntPtr pUserData )
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || hSession != m_globalParam.garnemexSession.DefaultSession.session)
            {
                return;
            }

        }
        /// <summary>
        /// Exposed through the public OnSendIMMessage field. iResult and pUserData are queued as
        /// they are, and pUserData is not dereferenced here.
        /// </summary>
        private void onSendIMMessage(IntPtr session, int iResult, IntPtr pUserData)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (this.deleOnSendIMMessage == null)
                {
                    deleOnSendIMMessage = new GARNEMEX_OnSendIMMessage(procOnSendIMMessage);
                }
                m_globalParam.mainForm.BeginInvoke(deleOnSendIMMessage, session, iResult, pUserData);
            }

        }

        /// <summary>
        /// Passes the wrapped message data to the interface, guarded by the default session.
        /// </summary>
        private void procOnGetIMMsg(IMMsgData IMdata)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.cuToInterface.onGetIMMsg(IMdata);
        }

        //收到的消息
        private void onGetIMMsg(GARNEMEX_NotifyMsgContent content, GARNEMEX_IM_Msg stmsg)
        {
            // Single-message overload. The header and message are wrapped into one IMMsgData
            // before queuing.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleProcOngetIMMsg == null)
                {
                    deleProcOngetIMMsg = new DeleProcOngetIMMsg(procOnGetIMMsg);
                }
                IMMsgData IMdata = new IMMsgData(content,stmsg);
                m_globalParam.mainForm.BeginInvoke(deleProcOngetIMMsg, IMdata);
            }
        }
        /// <summary>
        /// Array overload used by Server_OnNotify. All messages of one notification travel together
        /// in one IMMsgData.
        /// </summary>
        private void onGetIMMsg(GARNEMEX_NotifyMsgContent content, GARNEMEX_IM_Msg[] msgList)
        {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleProcOngetIMMsg == null)
                {
                    deleProcOngetIMMsg = new DeleProcOngetIMMsg(procOnGetIMMsg);
                }
                IMMsgData IMData = new IMMsgData(content, msgList);
                m_globalParam.mainForm.BeginInvoke(deleProcOngetIMMsg, IMData);
            }
        }
        #endregion
        #region 消息回调定义
        //消息回调函数定义
        /// <summary>
        /// 会话事件
        /// </summary>
        /// <param name="session"></param>
        /// <param name="eventCode"></param>
        /// <param name="eventCommon">通用的会话事件信息,如果是其他事件类型，需要根据硬件码转换成相应的指针+类型结构体进行再次解析"common.data")</param>
        public delegate void GARNEMEX_Server_OnEvent(IntPtr session, int eventCode, ref GARNEMEX_Event_Common eventCommon);

        //用来获取消息
        public delegate void GARNEMEX_OnSendIMMessage(IntPtr session, int iResult, IntPtr pUserData);
        /// <summary>
        /// 服务器端通知事件
        /// </summary>
        /// <param name="msgContent">消息类型 如BVCU_NotifyMsgContent,2013</param>
        public delegate void GARNEMEX_Server_Notify(IntPtr session, IntPtr msgContent);

        /// <summary>
        /// 客户端命令
        /// </summary>
        public delegate void GARNEMEX_Cu_OnCommand(IntPtr pCommand);

        //接收到消息
        public delegate void GARNEMEX_Cu_OnMessage(IntPtr hSession, IntPtr msgContent);

        /// <summary>
        /// 指示一个模块已经删除的消息
        /// </summary>
        /// <param name="session">会话信息对象</param>
        /// <param name="puId">视频服务端模块ID</param>
        public delegate void GARNEMEX_Server_OnDeletePu(IntPtr session, string puId);
        /// <summary>
        /// 服务器应答事件
        /// </summary>
        /// <param name="session"></param>
        /// <param name="eventCode"></param>
        /// <param name="errorCode"></param>
        public delegate void OnSessionEvent(IntPtr session, int eventCode, int errorCode);

        /// <summary>
        /// 字符串参数的通用委托
        /// </summary>
        public delegate void OnStringDelegate(string str);


        /// <summary>
        /// 获取布放设备的属性、状态、能力集信息
        /// </summary>
        /// <param name="session">会话信息对象</param>
        /// <param name="puChannels">单个设备的属性、状态信息和其通道信息</param>
        /// <param name="percent">该回调执行可能会被分为多次(功能能力集不同)，percent指示总体完成的百分比。</param>
        /// <returns>无返回</returns>  
        public delegate void OnGetChannelInfo(IntPtr session, PuInfo[] puChannels, int percent);

        /// <summary>
        /// 获取局域网搜索到的设备列表
        /// </summary>
        /// <param name="session">会话信息对象</param>
        /// <param name="searchPuList">单个设备的属性、状态信息和其通道信息</param>
        /// <param name="bFirstSearch">是否是首次搜索</param>
        /// <returns>无返回</returns>  
        public delegate void OnGetSearchPuList(IntPtr session, PuInfo[] searchPuList, bool bFirstSearch);

        /// <summary>
        /// 获取局域网搜索到的UA服务列表
        /// </summary>
        /// <param name="session">会话信息对象</param>
        /// <param name="searchUAList">搜索到的UA服务列表</param>
        /// <returns>无返回</returns>  
        public delegate void OnGetSearchUAList(IntPtr session,GARNEMEX_Search_UAInfo[] searchUAList);
        #endregion
    /// <summary>
    /// Pairs one native PU header with a managed copy of its channel array. It is filled either by
    /// the copy loops above or by SetInfo from a session Pu.
    /// </summary>
    public class PuInfo
        {
            /// <summary>
            /// Copied header. Its pChannel still holds the native address it had when copied.
            /// </summary>
            public GARNEMEX_PUChannelInfo puChannelInfo;
            /// <summary>
            /// Managed channel records. Length equals puChannelInfo.iChannelCount after a copy
            /// loop.
            /// </summary>
            public GARNEMEX_PUOneChannelInfo[] channels;
 

            /// <summary>
            /// Builds the header from a managed Pu. Every count except iChannelCount is cast to
            /// byte, so a count above 255 wraps. For example, 300 becomes 44.
            /// </summary>
            public void SetInfo(CuSession.Pu pu)
            {
                this.puChannelInfo.iChannelCount = pu.channel.DeviceCount;
                this.puChannelInfo.iVideoInCount = (byte)pu.videoIn.DeviceCount;
                this.puChannelInfo.iAudioInCount = (byte)pu.audioIn.DeviceCount;
                this.puChannelInfo.iAudioOutCount = (byte)pu.audioOut.DeviceCount;
                this.puChannelInfo.iPTZCount = (byte)pu.ptzInfo.deviceInfo.Count;
                this.puChannelInfo.iSerialPortCount = (byte)pu.serialInfo.DeviceCount;
                this.puChannelInfo.iAlertInCount = (byte)pu.alertIn.DeviceCount;
                this.puChannelInfo.iAlertOutCount = (byte)pu.alertOut.DeviceCount;
                this.puChannelInfo.iStorageCount = (byte)pu.storage.DeviceCount;

                this.puChannelInfo.iGPSCount = (byte)pu.gpsInfo.DeviceCount;
                this.puChannelInfo.iAVCount = (byte)pu.iAVCount;
                this.puChannelInfo.stIPAddr = pu.m_stIPAddr;
                // Scales degrees by ten million into fixed point. For example, 116.3975 becomes
                // 1163975000, which fits in int because 180 times ten million is below
                // int.MaxValue.
                double x = pu.position.dLng * 10000000;
					// Writes the longitude only when it passes the validity check. Otherwise the
					// field keeps its previous value.
					if( BVMapAdapter.ValidLatLngValue(pu.position.dLng) ) //无效数0非零判断
				{
                    this.puChannelInfo.iLongitude = (int)x;
                }
                // Latitude follows the same scaling. The (int) cast below truncates toward zero.
                double y =  pu.position.dLat * 10000000;
                if( BVMapAdapter.ValidLatLngValue(pu.position.dLat) ) //无效数0非零判断
				{
                    this.puChannelInfo.iLatitude = (int)y;
                }
            }
        }
        //deletegate definition
        private delegate void DeleProcOnCuCommand( GARNEMEX_Command command, object cmdData );
        /// <summary>
        /// Carries one IMMsgData onto the UI thread for procOnGetIMMsg. Both onGetIMMsg overloads
        /// use it.
        /// </summary>
        private delegate void DeleProcOngetIMMsg(IMMsgData IMdata );
    }
}
