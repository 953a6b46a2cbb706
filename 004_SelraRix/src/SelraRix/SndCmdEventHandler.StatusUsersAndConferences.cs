/*
 * Receives status, configuration, user, conference and server results from native callbacks and
 * hands them to the UI layer. Each On/on handler runs on whatever thread the native side calls it
 * from. It copies the unmanaged memory it receives into managed structs, arrays or ArrayLists.
 * Once the main form has a window handle, it queues the matching proc handler onto the UI thread
 * with BeginInvoke, reusing a delegate field it creates on first use. The proc handler re-checks
 * that a default session exists, resolves the device or channel where needed, and forwards the
 * data to cuToInterface or serverCurrentTime. The upload-config handler differs: it raises its
 * event directly, without BeginInvoke.
 */
using System;
using System.Collections;
using SelraRix;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Windows.Forms;


namespace SelraRix
{
    public partial class SndCmdEventHandler
    {
        #region on exc
        /// <summary>
        /// Runs on the UI thread after OnGetPuWifiFailed queues it. It drops the report silently
        /// when no default session is open or the id is not found in that session. Otherwise it
        /// passes the resolved Pu and the caller's userData, unchanged, to onGetPuWifiFailed.
        /// </summary>
        private void procPuWifiFailed(string puId, IntPtr userData)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu == null)
                return;
            m_globalParam.cuToInterface.onGetPuWifiFailed(pu, userData);
        }
        /// <summary>
        /// Failure callback: nothing is marshaled, because only an id and an opaque userData
        /// pointer arrive. The handle check matters because Control.BeginInvoke throws when the
        /// form has no window handle yet or the handle has been destroyed. In that case the failure
        /// is dropped.
        /// </summary>
        private void OnGetPuWifiFailed(IntPtr hSession, string puId, IntPtr userData)
        {
            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;
            // The delegate is built once and cached in a field, so later callbacks reuse the same
            // instance instead of allocating a new one each time.
            if (this.delGetWifiFailed == null)
                this.delGetWifiFailed = new OnGetSignalFailed(this.procPuWifiFailed);
            // BeginInvoke returns at once. procPuWifiFailed runs later on the thread that owns the
            // main form's handle, receiving puId and userData in that order.
            m_globalParam.mainForm.BeginInvoke(this.delGetWifiFailed, puId, userData);
        }

        /// <summary>
        /// Follows the same flow as the WiFi failure path, but ends in onGetPuRaioNetFailed for the
        /// radio network query.
        /// </summary>
        private void procPuRadioNetworkFailed(string puId, IntPtr userData)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu == null)
                return;
            m_globalParam.cuToInterface.onGetPuRaioNetFailed(pu, userData);
        }
        /// <summary>
        /// Mirrors OnGetPuWifiFailed, using its own cached delegate field delGetRadioNetworkFailed.
        /// </summary>
        private void OnGetRadioNetworkFailed(IntPtr hSession, string puId, IntPtr userData)
        {
            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;
            if (this.delGetRadioNetworkFailed == null)
                this.delGetRadioNetworkFailed = new OnGetSignalFailed(this.procPuRadioNetworkFailed);
            m_globalParam.mainForm.BeginInvoke(this.delGetRadioNetworkFailed, puId, userData);
        }
        #endregion


        /// <summary>
        /// 获取设备电源信息
        /// </summary>
        /// <param name="puId"></param>
        /// <param name="powerInfo"></param>
        private void procPuPowerInfo(string puId, GARNEMEX_PUCFG_Power powerInfo)
        {
            // The session check is repeated here, not only in the callback, because this runs
            // later on the UI thread and the default session may have closed in the meantime.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // getPu looks the id up within the default session by name. An unknown id ends the
            // call without notifying the interface or touching the command queue.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu == null)
            {
                return;
            }

            //这里是模拟一个命令，用来清除命令缓存队列中相同命令对象
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            // Every synthetic command in this file uses commandOper -2 and a commandType tied to
            // the result it answers. For device results, the device is stored as both commandData
            // and pu.
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.commandType = 65557;//获取设备电源信息
            cmd.commandOper = -2;
            // sendDone is called before the UI is notified, so the queue entry is settled by the
            // time onGetPuPowerInfo runs.
            m_globalParam.netCmdSender.sendDone(cmd);

            m_globalParam.cuToInterface.onGetPuPowerInfo(pu, powerInfo);
        }
        private void OnGetPuPowerInfo(IntPtr hSession, string puId, IntPtr info)
        {
            // The struct is copied out of unmanaged memory immediately, on the callback thread, so
            // the queued UI handler receives a managed value rather than the pointer. The copy
            // happens before the form check, even when the result is then discarded.
            GARNEMEX_PUCFG_Power powerInfo = (GARNEMEX_PUCFG_Power)Marshal.PtrToStructure(info, typeof(GARNEMEX_PUCFG_Power));

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.delePuPowerInfo == null)
                this.delePuPowerInfo = new OnPuPowerInfo(this.procPuPowerInfo);
            // The struct is boxed into BeginInvoke's argument array, so procPuPowerInfo receives
            // its own copy, independent of later callbacks.
            m_globalParam.mainForm.BeginInvoke(this.delePuPowerInfo, puId, powerInfo);
        }

        /// <summary>
        /// 获取通道抓图配置
        /// </summary>
        /// <param name="puId"></param>
        /// <param name="index"></param>
        private void procPuSnapshotParam(string puId, int index, GARNEMEX_PUCFG_SnapshotParam snapshotParam)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // Channels are found by the default session's handle, the device id and the channel
            // index. A channel that does not exist drops the result before any queue clearing.
            CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSession.session, puId, index);
            if (channel == null)
            {
                return;
            }

            //这里是模拟一个命令，用来清除命令缓存队列中相同命令对象
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = channel;
            // For channel results, the synthetic command carries the channel as data and its
            // parent device as pu, unlike device results where both fields are the device.
            cmd.pu = channel.parent;
            cmd.commandType = 65556;//获取通道抓图配置
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(cmd);

            m_globalParam.cuToInterface.onGetPuSnapshotParam(channel, snapshotParam);
        }
        private void OnGetPuSnapshotParam(IntPtr hSession, string puId, int index, IntPtr snapshot)
        {
            // Marshals the snapshot configuration for the given channel index on the callback
            // thread, before deciding whether the UI can receive it.
            GARNEMEX_PUCFG_SnapshotParam snapshotParam = (GARNEMEX_PUCFG_SnapshotParam)Marshal.PtrToStructure(snapshot, typeof(GARNEMEX_PUCFG_SnapshotParam));

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.delePuSnapshotParam == null)
                this.delePuSnapshotParam = new OnPuSnapshotParam(this.procPuSnapshotParam);
            // The argument order puId, index, snapshotParam must match procPuSnapshotParam's
            // signature. BeginInvoke binds the array positionally, and a mismatch fails only when
            // the UI thread invokes it.
            m_globalParam.mainForm.BeginInvoke(this.delePuSnapshotParam, puId, index, snapshotParam);
        }


        /// <summary>
        /// 获取设备是否定时下线信息
        /// </summary>
        /// <param name="puId"></param>
        private void procPuOnlineControl(string puId, GARNEMEX_PUCFG_OnlineControl onlineControl)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu == null)
            {
                return;
            }
            //这里是模拟一个命令，用来清除命令缓存队列中相同命令对象
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.commandType = 65555;//获取设备是否定时下线信息
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(cmd);

            // Forwards the scheduled-offline setting for the resolved device after the same
            // session, lookup and queue steps as the power info path.
            m_globalParam.cuToInterface.onGetPuOnlineControl(pu, onlineControl);
        }
        private void OnGetPuOnlineControl(IntPtr hSession, string puId, IntPtr online)
        {
            // Uses the same copy-then-dispatch pattern as the power info handler, here for
            // GARNEMEX_PUCFG_OnlineControl.
            GARNEMEX_PUCFG_OnlineControl onlineControl = (GARNEMEX_PUCFG_OnlineControl)Marshal.PtrToStructure(online, typeof(GARNEMEX_PUCFG_OnlineControl));

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.delePuOnlineControl == null)
                this.delePuOnlineControl = new OnPuOnlineControl(this.procPuOnlineControl);
            m_globalParam.mainForm.BeginInvoke(this.delePuOnlineControl, puId, onlineControl);
        }



        /// <summary>
        /// 获取记录仪录像参数
        /// </summary>
        /// <param name="puId"></param>
        private void procRecordStatus(string puId, GARNEMEX_OWN_RecordStatus RecordStatusInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null) { return; }
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu == null) { return; }

            //这里是模拟一个命令，用来清除命令缓存队列中相同命令对象
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            // This synthetic command uses type 28, not one of the 655xx values the other device
            // and channel results in this file use.
            cmd.commandType = 28;//获取设备录像信息
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(cmd);

            // The interface receives the converted GARNEMEX_OWN_RecordStatus, not the native
            // struct.
            m_globalParam.cuToInterface.onGetPuRecordStatus(pu, RecordStatusInfo);
        }

        /// <summary>
        /// Converts the native record status into GARNEMEX_OWN_RecordStatus, whose file-name field
        /// is a managed byte array instead of a pointer. The data handed to the UI thread therefore
        /// does not depend on unmanaged memory.
        /// </summary>
        private void OnGetPuRecordInfo(IntPtr session, string puId, IntPtr recordStatusData)
        {
            // A null status pointer ends the call with no UI notification.
            if (recordStatusData == IntPtr.Zero) { return; }

            // Any exception during marshaling, copying or dispatch is caught and discarded by the
            // empty catch. A failure here therefore produces neither a notification nor an error.
            try
            {
                GARNEMEX_PUCFG_RecordStatus RecordStatusInfoTemp = new GARNEMEX_PUCFG_RecordStatus();
                RecordStatusInfoTemp = (GARNEMEX_PUCFG_RecordStatus)Marshal.PtrToStructure(recordStatusData, typeof(GARNEMEX_PUCFG_RecordStatus));

                GARNEMEX_OWN_RecordStatus RecordStatusInfo = new GARNEMEX_OWN_RecordStatus();
                // The four recording flags are copied one field at a time into the managed struct.
                RecordStatusInfo.bRecordAudio = RecordStatusInfoTemp.bRecordAudio;
                RecordStatusInfo.bRecordGPS = RecordStatusInfoTemp.bRecordGPS;
                RecordStatusInfo.bRecordImage = RecordStatusInfoTemp.bRecordImage;
                RecordStatusInfo.bRecordVideo = RecordStatusInfoTemp.bRecordVideo;
                // The buffer is always 1024 bytes. When pFileNames is null it stays all zero;
                // otherwise exactly 1024 bytes are read from that address.
                RecordStatusInfo.pFileNames = new Byte[1024];
                if (RecordStatusInfoTemp.pFileNames != IntPtr.Zero)
                {
                    Marshal.Copy(RecordStatusInfoTemp.pFileNames, RecordStatusInfo.pFileNames, 0, 1024);
                }

                if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                    return;

                if (this.delePuRecordStatus == null)
                    this.delePuRecordStatus = new OnPuRecordStatus(this.procRecordStatus);
                m_globalParam.mainForm.BeginInvoke(this.delePuRecordStatus, puId, RecordStatusInfo);
            }
            catch
            { }
        }


        /// <summary>
        /// 获取灯信息
        /// </summary>
        /// <param name="puId"></param>
        private void procPuLightInfo(string puId, GARNEMEX_PUCFG_MiscHardware[] lightInfo)
        {
            // Resolves the device, clears the matching light-info entry through the synthetic
            // command, then hands the whole array, one GARNEMEX_PUCFG_MiscHardware per entry, to
            // onGetPuLightInfo.
            if (m_globalParam.garnemexSession.DefaultSession == null) { return; }
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu == null) { return; }

            //这里是模拟一个命令，用来清除命令缓存队列中相同命令对象
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.commandType = 65563;//获取灯信息
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(cmd);

            m_globalParam.cuToInterface.onGetPuLightInfo(pu, lightInfo);
        }
        private void OnGetPuLightInfo(IntPtr hSession, string puId, int count, IntPtr light)
        {
            // Unlike most list callbacks here, a null pointer or a count of zero or less ends the
            // call before anything is allocated. The UI therefore never receives an empty light
            // list.
            if (light == IntPtr.Zero || count <= 0) { return; }
            GARNEMEX_PUCFG_MiscHardware[] lightInfo = new GARNEMEX_PUCFG_MiscHardware[count];

            // The entries are contiguous, and each step advances the pointer by the marshaled size
            // of one struct. If that size were 24 bytes and count were 3, entries would be read at
            // light, light+24 and light+48.
            IntPtr pray = light;
            for (int i = 0; i < count; i++)
            {
                lightInfo[i] = (GARNEMEX_PUCFG_MiscHardware)Marshal.PtrToStructure(pray, typeof(GARNEMEX_PUCFG_MiscHardware));
                pray += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_MiscHardware));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.delePuLightInfo == null)
                this.delePuLightInfo = new OnPuLightInfo(this.procPuLightInfo);
            // lightInfo is an array, a reference type, so it travels as one BeginInvoke argument
            // and the handler receives this same instance.
            m_globalParam.mainForm.BeginInvoke(this.delePuLightInfo, puId , lightInfo);
        }




        /// <summary>
        /// 获取Pu上传配置
        /// </summary>
        public event Action<string, GARNEMEX_PUCFG_UploadConfig> GetPuUploadConfig;
        /// <summary>
        /// Unlike the other handlers, this raises GetPuUploadConfig synchronously on the thread
        /// that delivered the callback, without BeginInvoke. Subscribers that touch controls must
        /// switch to the UI thread themselves. No session check, device lookup or synthetic command
        /// happens on this path.
        /// </summary>
        private void OnGetPuUploadConfig(IntPtr hSession, string puId, IntPtr upload)
        {
            if (upload == IntPtr.Zero) { return; }
            GARNEMEX_PUCFG_UploadConfig uploadConfig = (GARNEMEX_PUCFG_UploadConfig)Marshal.PtrToStructure(upload, typeof(GARNEMEX_PUCFG_UploadConfig));

            // The event is still skipped when the main form has no handle, even though no
            // BeginInvoke follows.
            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (GetPuUploadConfig != null)
            {
                GetPuUploadConfig(puId, uploadConfig);
            }
        }

        /// <summary>
        /// Runs the same session, device lookup and command-queue steps as the other device
        /// results, then forwards through cuToInterface.OnGetPuCarInfo.
        /// </summary>
        private void procPuCarInfo(string puId, GARNEMEX_PUCFG_CarInfo carInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            if (pu == null) {
                return;
            }
            //这里是模拟一个命令，用来清除命令缓存队列中相同命令对象
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.commandType = 65559;//获取车辆信息
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(cmd);

            m_globalParam.cuToInterface.OnGetPuCarInfo(pu, carInfo);
        }
        private void OnGetPuCarInfo(IntPtr hSession, string puId, IntPtr carinfo)
        {
            // Copied on the callback thread; the form check comes afterwards, as in the power info
            // handler.
            GARNEMEX_PUCFG_CarInfo carInfo = (GARNEMEX_PUCFG_CarInfo)Marshal.PtrToStructure(carinfo, typeof(GARNEMEX_PUCFG_CarInfo));

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.delePuCarInfo == null)
                this.delePuCarInfo = new OnPuCarInfo(this.procPuCarInfo);
            m_globalParam.mainForm.BeginInvoke(this.delePuCarInfo, puId, carInfo);
        }



        /// <summary>
        /// 获取在线用户列表信息
        /// </summary>
        private void procOnGetOnlineUser(ArrayList confList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // There is no device lookup or synthetic command here: the whole online-user list is
            // forwarded as is.
            m_globalParam.cuToInterface.onGetOnlineUserList(confList);
        }
        /// <summary>
        /// Reads arrayCnt contiguous GARNEMEX_UCFG_User_Online entries into an ArrayList of boxed
        /// structs. A count of zero or less leaves the list empty, and the empty list is still
        /// dispatched.
        /// </summary>
        private void OnGetOnlineUser(IntPtr session, IntPtr onlineUsers, int arrayCnt)
        {
            IntPtr temp = onlineUsers;
            ArrayList confList = new ArrayList();
            for (int i = 0; i < arrayCnt; i++)
            {
                GARNEMEX_UCFG_User_Online info = (GARNEMEX_UCFG_User_Online)Marshal.PtrToStructure(temp, typeof(GARNEMEX_UCFG_User_Online));
                confList.Add(info);
                // IntPtr plus int advances by bytes, so adding Marshal.SizeOf of the struct moves
                // to the next entry.
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_UCFG_User_Online));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnGetOnlineUser == null)
                this.deleOnGetOnlineUser = new OnList(this.procOnGetOnlineUser);
            m_globalParam.mainForm.BeginInvoke(this.deleOnGetOnlineUser, confList);
        }

        /// <summary>
        /// 通过账号或手机号获取用户名对比结果
        /// </summary>
        /// <param name="cmpResult"></param>
        /// <param name="userData"></param>
        private void procOnGetUserCmpResult(GARNEMEX_UCFG_User_CmpResult cmpResult, IntPtr userData)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // The comparison result and the caller's userData are forwarded unchanged; userData is
            // never dereferenced in this code.
            m_globalParam.cuToInterface.onGetUserCmpResult(cmpResult, userData);
        }
        private void OnGetUserCmpResult(IntPtr session, IntPtr cmdData, IntPtr userData)
        {
            IntPtr tempPar = cmdData;
            GARNEMEX_UCFG_User_CmpResult cmpResult = new GARNEMEX_UCFG_User_CmpResult();
            // When cmdData is null, a default-initialized struct is sent instead. The UI is still
            // notified, with empty values, rather than skipped.
            if (tempPar != IntPtr.Zero)
            {
                cmpResult = (GARNEMEX_UCFG_User_CmpResult)Marshal.PtrToStructure(tempPar, typeof(GARNEMEX_UCFG_User_CmpResult));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleGetUserCmpResult == null)
                this.deleGetUserCmpResult = new GetUserCmpResult(this.procOnGetUserCmpResult);
            m_globalParam.mainForm.BeginInvoke(this.deleGetUserCmpResult, cmpResult, userData);
        }

        /// <summary>
        /// 获取会议列表信息
        /// </summary>
        private void procOnConfList(ArrayList confList, int iTargetIndex)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // iTargetIndex is passed through unchanged from the native callback to the interface.
            m_globalParam.cuToInterface.onGetConferenceList(confList,iTargetIndex);
        }
        /// <summary>
        /// The parameter named confList is the native pointer, while list holds the managed copies.
        /// arrayCnt contiguous GARNEMEX_Conf_BaseInfo entries are read into it.
        /// </summary>
        private void OnGetConfList(IntPtr session, IntPtr confList, int arrayCnt ,int iTargetIndex)
        {
            IntPtr temp = confList;
            ArrayList list = new ArrayList();
            for (int i = 0; i < arrayCnt; i++)
            {
                GARNEMEX_Conf_BaseInfo info = (GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(temp, typeof(GARNEMEX_Conf_BaseInfo));
                list.Add(info);
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnConfList == null)
                this.deleOnConfList = new OnConfList(this.procOnConfList);
            m_globalParam.mainForm.BeginInvoke(this.deleOnConfList, list, iTargetIndex);
        }

        /// <summary>
        /// 获取已删除会议ID列表
        /// </summary>
        private void procOnGetDeleteConfList(ArrayList confList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            m_globalParam.cuToInterface.onGetDelConferenceList(confList);
        }
        /// <summary>
        /// Uses the same layout as the conference list, again GARNEMEX_Conf_BaseInfo entries, but
        /// dispatches without a target index.
        /// </summary>
        private void OnGetDelConfList(IntPtr session, IntPtr confList, int arrayCnt)
        {
            IntPtr temp = confList;
            ArrayList list = new ArrayList();
            for (int i = 0; i < arrayCnt; i++)
            {
                GARNEMEX_Conf_BaseInfo info = (GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(temp, typeof(GARNEMEX_Conf_BaseInfo));
                list.Add(info);
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnGetDeleteConfList == null)
                this.deleOnGetDeleteConfList = new OnGetDeleteConfList(this.procOnGetDeleteConfList);
            m_globalParam.mainForm.BeginInvoke(this.deleOnGetDeleteConfList, list);
        }

        /// <summary>
        /// 获取会议信息
        /// </summary>
        private void procOnGetConfInfo(ConferenceInfo info,int iTargetIndex)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            m_globalParam.cuToInterface.onGetConfInfo(info, iTargetIndex);
        }
        /// <summary>
        /// Flattens a GARNEMEX_Conf_Info with two nested pointers into a ConferenceInfo that holds
        /// only managed data: the base info by value, the creator struct, and an ArrayList of
        /// participators.
        /// </summary>
        private void onGetConfInfo(IntPtr session, IntPtr data, int iTargetIndex)
        {
            GARNEMEX_Conf_Info temp = (GARNEMEX_Conf_Info)Marshal.PtrToStructure(data, typeof(GARNEMEX_Conf_Info));
            ConferenceInfo info = new ConferenceInfo();
            info.baseInfo = temp.baseInfo;
            GARNEMEX_Conf_Participator_Info creator = new GARNEMEX_Conf_Participator_Info();
            // A null creator pointer leaves creator default-initialized, so ConferenceInfo.creator
            // is always set to some value.
            if (temp.pCreator != IntPtr.Zero)
            {
                creator = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(temp.pCreator, typeof(GARNEMEX_Conf_Participator_Info));
            }
            info.creator = creator;
            // Participators are iParticipatorCount contiguous entries starting at pParticipators.
            // With a count of zero the pointer is never read and the list stays empty.
            IntPtr tmep = temp.pParticipators;
            info.participators = new ArrayList();
            for (int i = 0; i < temp.iParticipatorCount; i++)
            {
                GARNEMEX_Conf_Participator_Info participators = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(tmep, typeof(GARNEMEX_Conf_Participator_Info));
                info.participators.Add(participators);
                tmep = tmep + Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnGetConfInfo == null)
                this.deleOnGetConfInfo = new OnConferenceInfo(this.procOnGetConfInfo);
            m_globalParam.mainForm.BeginInvoke(this.deleOnGetConfInfo, info, iTargetIndex);
        }


        /// <summary>
        /// 获取与会者的默认会议
        /// </summary>
        private void procOnConfParticipatorDefaultConf(GARNEMEX_Conf_BaseInfo confInfo,string szTargetID)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            m_globalParam.cuToInterface.onConfParticipatorDefaultConf(confInfo, szTargetID);
        }
        private void OnGetConfParticipatorDefaultConf(IntPtr session, IntPtr confList, int arrayCnt ,string szTargetID)
        {
            // Reads a single GARNEMEX_Conf_BaseInfo at the confList pointer and dispatches it
            // together with szTargetID.
            GARNEMEX_Conf_BaseInfo info = (GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(confList, typeof(GARNEMEX_Conf_BaseInfo));

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnConfParticipatorDefaultConf == null)
                this.deleOnConfParticipatorDefaultConf = new OnConfParticipatorDefaultConf(this.procOnConfParticipatorDefaultConf);
            m_globalParam.mainForm.BeginInvoke(this.deleOnConfParticipatorDefaultConf, info, szTargetID);
        }



        /// <summary>
        /// 获取存储服务器信息
        /// </summary>
        private void procGetNruInfo(GARNEMEX_NRUCFG_NRUInfo nruInfo, GARNEMEX_NRUCFG_StorageMedia[] disks)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            m_globalParam.cuToInterface.onGetNruInfo(nruInfo, disks);
        }
        /// <summary>
        /// Reads the server info, then follows its pStorageMedia pointer to iStorageMediaCount
        /// contiguous disk entries. The disk array is sized from that count before the walk.
        /// </summary>
        private void onGetNruInfo(IntPtr session, IntPtr data)
        {
            GARNEMEX_NRUCFG_NRUInfo nruInfo = (GARNEMEX_NRUCFG_NRUInfo)Marshal.PtrToStructure(data, typeof(GARNEMEX_NRUCFG_NRUInfo));
            // A negative iStorageMediaCount makes this array creation throw OverflowException on
            // the callback thread.
            GARNEMEX_NRUCFG_StorageMedia[] disks = new GARNEMEX_NRUCFG_StorageMedia[nruInfo.iStorageMediaCount];

            IntPtr temp = nruInfo.pStorageMedia;
            for (int i = 0; i < nruInfo.iStorageMediaCount; i++)
            {
                GARNEMEX_NRUCFG_StorageMedia tempStorage = (GARNEMEX_NRUCFG_StorageMedia)Marshal.PtrToStructure(temp, typeof(GARNEMEX_NRUCFG_StorageMedia));
                disks[i] = tempStorage;
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_StorageMedia));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleGetNruInfo == null)
                this.deleGetNruInfo = new OnGetNruInfo(this.procGetNruInfo);
            m_globalParam.mainForm.BeginInvoke(this.deleGetNruInfo, nruInfo, disks);
        }


        /// <summary>
        /// 获取存储集群服务器列表
        /// </summary>
        private void procOnNruList(GARNEMEX_NRUCFG_NRUItem[] nruList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null) { return; }

            m_globalParam.cuToInterface.onGetNruList(nruList);
        }
        /// <summary>
        /// Copies dataCount contiguous items into a typed array. A count of zero yields an empty
        /// array that is still dispatched.
        /// </summary>
        private void onGetNruList(IntPtr session, IntPtr data, int dataCount)
        {
            IntPtr temp = data;
            GARNEMEX_NRUCFG_NRUItem[] nruList = new GARNEMEX_NRUCFG_NRUItem[dataCount];
            for (int i = 0; i < dataCount; i++)
            {
                GARNEMEX_NRUCFG_NRUItem nru = (GARNEMEX_NRUCFG_NRUItem)Marshal.PtrToStructure(temp, typeof(GARNEMEX_NRUCFG_NRUItem));
                nruList[i] = nru;
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_NRUItem));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnNruList == null)
                this.deleOnNruList = new OnNruList(this.procOnNruList);
            m_globalParam.mainForm.BeginInvoke(this.deleOnNruList, nruList);
        }


        /// <summary>
        /// 获取存储集群服务器的备份计划任务列表
        /// </summary>
        /// <param name="id">搜索的服务器本地ID</param>
        private void procOnNruScheduleList(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem[] list)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null) { return; }

            m_globalParam.cuToInterface.onGetNruScheduleList(id, list);
        }
        /// <summary>
        /// The server id string is carried alongside the list, so the UI handler receives both
        /// together.
        /// </summary>
        private void onGetNruScheduleList(IntPtr session, string id, IntPtr data, int dataCount)
        {
            IntPtr temp = data;
            GARNEMEX_NRUCFG_Storage_Schedule_ListItem[] scheduleList = new GARNEMEX_NRUCFG_Storage_Schedule_ListItem[dataCount];
            for (int i = 0; i < dataCount; i++)
            {
                GARNEMEX_NRUCFG_Storage_Schedule_ListItem nru = (GARNEMEX_NRUCFG_Storage_Schedule_ListItem)Marshal.PtrToStructure(temp, typeof(GARNEMEX_NRUCFG_Storage_Schedule_ListItem));
                scheduleList[i] = nru;
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Schedule_ListItem));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnNruScheduleList == null)
                this.deleOnNruScheduleList = new OnNruScheduleList(this.procOnNruScheduleList);
            m_globalParam.mainForm.BeginInvoke(this.deleOnNruScheduleList, id, scheduleList);
        }


        /// <summary>
        /// 获取其中一个备份计划状态信息
        /// </summary>
        /// <param name="id">请求的备份计划ID</param>
        private void procGetNruSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule schedule, GARNEMEX_NRUCFG_Storage_PU[] puList, ArrayList[] channelList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null) { return; }

            m_globalParam.cuToInterface.onGetNruSchedule(id, schedule, puList, channelList);
        }
        /// <summary>
        /// Reads the schedule, sizes puList from iPUCount and channelArrayList to match, and lets
        /// parseStorageSchedule fill both before dispatch. puList[i] and channelArrayList[i]
        /// describe the same device.
        /// </summary>
        private void onGetNruSchedule(IntPtr session, string id, IntPtr data)
        {
            GARNEMEX_NRUCFG_Storage_Schedule storageSche = (GARNEMEX_NRUCFG_Storage_Schedule)Marshal.PtrToStructure(data, typeof(GARNEMEX_NRUCFG_Storage_Schedule));
            GARNEMEX_NRUCFG_Storage_PU[] puList = new GARNEMEX_NRUCFG_Storage_PU[storageSche.iPUCount];
            ArrayList[] channelArrayList = new ArrayList[puList.Length];

            parseStorageSchedule(storageSche, ref puList, ref channelArrayList);

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnGetNruSchedule == null)
                this.deleOnGetNruSchedule = new OnGetNruSchedule(this.procGetNruSchedule);
            // The arguments are id, the schedule struct, the PU array and the per-PU channel
            // lists, matching procGetNruSchedule's parameter order.
            m_globalParam.mainForm.BeginInvoke(this.deleOnGetNruSchedule, id, storageSche, puList, channelArrayList);
        }

        /// <summary>
        /// Walks a two-level layout: puList.Length PU structs packed after pStoragePU, each with
        /// its own pChannel block of iChannelCount channel structs. Both arrays must already be
        /// allocated with equal length; they are filled in place. For two PUs with 3 and 1
        /// channels, channelArrayList ends up holding lists of 3 and 1
        /// GARNEMEX_NRUCFG_Storage_Channel items.
        /// </summary>
        private void parseStorageSchedule(GARNEMEX_NRUCFG_Storage_Schedule sche, ref GARNEMEX_NRUCFG_Storage_PU[] puList, ref ArrayList[] channelArrayList)
        {
            IntPtr temp = sche.pStoragePU;
            for (int i = 0; i < puList.Length; i++)
            {
                GARNEMEX_NRUCFG_Storage_PU tempPu = (GARNEMEX_NRUCFG_Storage_PU)Marshal.PtrToStructure(temp, typeof(GARNEMEX_NRUCFG_Storage_PU));
                puList[i] = tempPu;
                // A fresh list is created for every PU, even one with no channels, so no element
                // of channelArrayList is left null.
                channelArrayList[i] = new ArrayList();
                IntPtr tempChannel = tempPu.pChannel;
                for (int j = 0; j < tempPu.iChannelCount; j++)
                {
                    GARNEMEX_NRUCFG_Storage_Channel tempStorageChannel = (GARNEMEX_NRUCFG_Storage_Channel)Marshal.PtrToStructure(tempChannel, typeof(GARNEMEX_NRUCFG_Storage_Channel));
                    channelArrayList[i].Add(tempStorageChannel);
                    tempChannel = tempChannel + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel));
                }
                // The outer pointer advances only after the inner walk, which moves its own
                // tempChannel pointer and leaves temp untouched.
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU));
            }
        }



        /// <summary>
        /// 获取转发服务器列表
        /// </summary>
        private void procOnVtduList(GARNEMEX_VTDUCFG_VTDUItem[] vtduList)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null) { return; }

            m_globalParam.cuToInterface.onGetVtduList(vtduList);
        }
        /// <summary>
        /// Copies dataCount contiguous GARNEMEX_VTDUCFG_VTDUItem entries into a typed array, the
        /// same way as the storage server list.
        /// </summary>
        private void onGetVtduList(IntPtr session, IntPtr data, int dataCount)
        {
            IntPtr temp = data;
            GARNEMEX_VTDUCFG_VTDUItem[] vtduList = new GARNEMEX_VTDUCFG_VTDUItem[dataCount];
            for (int i = 0; i < dataCount; i++)
            {
                GARNEMEX_VTDUCFG_VTDUItem vtdu = (GARNEMEX_VTDUCFG_VTDUItem)Marshal.PtrToStructure(temp, typeof(GARNEMEX_VTDUCFG_VTDUItem));
                vtduList[i] = vtdu;
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_VTDUCFG_VTDUItem));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleOnVtduList == null)
                this.deleOnVtduList = new OnVtduList(this.procOnVtduList);
            m_globalParam.mainForm.BeginInvoke(this.deleOnVtduList, vtduList);
        }


        /// <summary>
        /// 获取转发服务器信息
        /// </summary>
        private void procGetVtduInfo(GARNEMEX_VTDUCFG_VTDUInfo vtduInfo)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null) { return; }
            m_globalParam.cuToInterface.onGetVtduInfo(vtduInfo);
        }
        private void onGetVtduInfo(IntPtr session, IntPtr data)
        {
            // A single struct with no nested pointers is copied, then dispatched.
            GARNEMEX_VTDUCFG_VTDUInfo vtduInfo = (GARNEMEX_VTDUCFG_VTDUInfo)Marshal.PtrToStructure(data, typeof(GARNEMEX_VTDUCFG_VTDUInfo));

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleGetVtduInfo == null)
                this.deleGetVtduInfo = new OnGetVtduInfo(this.procGetVtduInfo);
            m_globalParam.mainForm.BeginInvoke(this.deleGetVtduInfo, vtduInfo);
        }

        /// <summary>
        /// 获取服务器系统时间
        /// </summary>
        private void procGetServerCurrentTime(GARNEMEX_CMSCFG_WallTime cmsCfg_WallTime)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // Unlike the others, this result goes to serverCurrentTime rather than cuToInterface,
            // and still only while a default session exists.
            m_globalParam.serverCurrentTime.onGetServerCurrentTime(cmsCfg_WallTime);
        }

        private void onGetServerCurrentTime(IntPtr session, IntPtr data)
        {
            GARNEMEX_CMSCFG_WallTime cmsCfg_WallTime = (GARNEMEX_CMSCFG_WallTime)Marshal.PtrToStructure(data, typeof(GARNEMEX_CMSCFG_WallTime));

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleGetServerCurrentTime == null)
                this.deleGetServerCurrentTime = new OnGetServerCurrentTime(this.procGetServerCurrentTime);
            m_globalParam.mainForm.BeginInvoke(this.deleGetServerCurrentTime, cmsCfg_WallTime);
        }       

        /// <summary>
        /// 获取CMS信令通道信息
        /// </summary>
        /// <param name="puId"></param>
        /// <param name="index"></param>
        private void procLoginCMSChannelInfo(string puId, int index, GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // The channel is looked up by session handle, device id and index, as in the snapshot
            // path.
            CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSession.session, puId, index);
            if (channel == null)
            {
                return;
            }

            //这里是模拟一个命令，用来清除命令缓存队列中相同命令对象
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = channel;
            cmd.pu = channel.parent;
            cmd.commandType = 65552;//获取CMS信令通道信息
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendDone(cmd);

            // The interface receives the resolved channel rather than the raw id and index.
            m_globalParam.cuToInterface.getLoginCMSChannelInfo(channel, dialogInfoArray);
        }

        /// <summary>
        /// Copies dataCount contiguous dialog entries into an array, then dispatches puId, index
        /// and the array to procLoginCMSChannelInfo in that order.
        /// </summary>
        private void getLoginCMSChannelInfo(IntPtr session, string puId, int index, IntPtr data, int dataCount)
        {
            IntPtr temp = data;
            GARNEMEX_CMSCFG_DialogInfo[] dialogInfoArray = new GARNEMEX_CMSCFG_DialogInfo[dataCount];
            for (int i = 0; i < dataCount; i++)
            {
                GARNEMEX_CMSCFG_DialogInfo dialogInfo = (GARNEMEX_CMSCFG_DialogInfo)Marshal.PtrToStructure(temp, typeof(GARNEMEX_CMSCFG_DialogInfo));
                dialogInfoArray[i] = dialogInfo;
                temp = temp + Marshal.SizeOf(typeof(GARNEMEX_CMSCFG_DialogInfo));
            }

            if (m_globalParam.mainForm == null || !m_globalParam.mainForm.IsHandleCreated)
                return;

            if (this.deleLoginCMSChannelInfo == null)
                this.deleLoginCMSChannelInfo = new OnLoginCMSChannelInfo(this.procLoginCMSChannelInfo);
            m_globalParam.mainForm.BeginInvoke(this.deleLoginCMSChannelInfo, puId, index, dialogInfoArray);
        }


    }
}
