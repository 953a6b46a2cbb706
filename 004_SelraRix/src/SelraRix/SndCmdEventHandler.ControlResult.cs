/*
 * Handles the reply to one configuration or control command. It releases the sender's pending
 * command, drops replies that do not belong to the active default session, and then dispatches on
 * the sub-method code. Each branch updates cached device, channel, user, conference, storage,
 * decoder or group state and notifies the interface layer through cuToInterface. Most branches
 * unmarshal structures from the native usrData buffer, and several free nested native arrays they
 * own before the shared FreeHGlobal of usrData after the switch. Meanwhile a log message, a
 * command target string and an operation event type are built; after the switch they become an
 * event record that is shown and written, unless the target is empty or the sub-method is one that
 * skips logging.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
namespace SelraRix
{
    public partial class SndCmdEventHandler
    {
        /// <summary>
        /// Takes the reply's session handle, device id, channel or device index (device),
        /// sub-method code, result code, native reply buffer (usrData) and the managed object kept
        /// with the command (cmdData). The type that cmdData must hold depends on the sub-method,
        /// and the casts below fail if it does not match. The order is fixed: filter the reply,
        /// fill in state per branch, free usrData, then log.
        /// </summary>
        private void procControlResult(IntPtr session, String id, int device, int subMethod, int result, IntPtr usrData, object cmdData)
        {
            // sendDone runs before any filtering, so a reply that is ignored below, such as GPS
            // info or a reply on another session, still releases the sender's pending command.
            m_globalParam.netCmdSender.sendDone(null);
            // GPS info replies return here with no state change and no log entry, and this method
            // does not free their usrData.
            if (subMethod == BVSDKAdapter.GARNEMEX_METHOD_PU_SET_GPS_INFO)
            {
                return;
            }

            // Default operation type for the log record. Only some branches overwrite it
            // (DeletePu, PTZConfig, ChannelEncode, UserChange, GroupChange), and it ends up as the
            // record's subType.
            Event.OperationEvent opEvent = Event.OperationEvent.ConfigPu;
            // Replies are handled only on the current default session while its status is true.
            // Any other reply returns here after sendDone, without freeing usrData and without
            // logging.
            if (m_globalParam.garnemexSession.DefaultSession == null || session != m_globalParam.garnemexSession.DefaultSession.session || m_globalParam.garnemexSession.DefaultSession.status == false)
            {
                return;
            }

            // logMsg collects the readable operation text. Each branch appends its own part to the
            // localized prefix.
            String logMsg = "";
            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "OPTION", "操作") + ":";
            String target = "";
            // The target text is derived from the sub-method, and difVideoAudio tells video from
            // audio variants. NRU info replies replace it with their own localized text.
            target = BVSDKAdapter.ConvertSubMethodToString(subMethod, m_globalParam.difVideoAudio);
            if (subMethod == BVSDKAdapter.GARNEMEX_METHOD_NRU_CTRL_SET_NRU_INFO)
            {
                target = MultiLanguage.ConvertString2("SetNRUInfo", "设置NRU信息");
            }
            // The video/audio flag is reset once it has been used, so a later reply cannot pick up
            // the value set for this command.
            m_globalParam.difVideoAudio = BVSDKAdapter.EDifVideoAudio.UNKOWN;
            switch (subMethod)
            {
                // Device info set. On success, the reply's name and position are copied into the
                // cached Pu and the interface layer is told.
                case BVSDKAdapter.GARNEMEX_METHOD_PU_SET_DEV_INFO:
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备 ") + pu.Name + "(" + id + ")";
                        }
                        if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            // The structure is read before the Pu null check. When the Pu is not
                            // cached, the branch stops without touching any state.
                            GARNEMEX_PUCFG_DeviceInfo info = (GARNEMEX_PUCFG_DeviceInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_DeviceInfo));
                            if (pu == null)
                            {
                                break;
                            }
                            pu.Name = info.szName;

                            // Coordinates arrive as integers scaled by 10,000,000. For example,
                            // iLatitude 311234567 becomes 31.1234567. The cast to double before
                            // the division keeps the fraction.
                            pu.position.dLat = (double)info.iLatitude / 10000000;
                            pu.position.dLng = (double)info.iLongitude / 10000000;
                            m_globalParam.cuToInterface.onGetPuDeviceInfo(pu);
                        }
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_SET_CHANNEL_INFO:
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备 ") + pu.Name + "(" + id + ")" + MultiLanguage.ConvertString("SHOW_BOX_MSG", "CHANNEL", "通道");
                        }
                        // The channel info is read whatever the result, because its pChannel array
                        // has to be freed at the end of this branch in both outcomes.
                        GARNEMEX_PUChannelInfo info = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUChannelInfo));
                        if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS && pu != null)
                        {
                            // pChannel points to iChannelCount contiguous one-channel records, and
                            // ptr advances by the marshalled size of one record. Each record
                            // renames every cached channel whose channelNo equals its index.
                            IntPtr ptr = info.pChannel;
                            for (int i = 0; i < info.iChannelCount; i++)
                            {
                                GARNEMEX_PUOneChannelInfo ch = (GARNEMEX_PUOneChannelInfo)Marshal.PtrToStructure(ptr, typeof(GARNEMEX_PUOneChannelInfo));
                                foreach (CuSession.Channel ch2 in pu.channel.deviceInfo)
                                {
                                    if (ch.iChannelIndex == ch2.channelNo)
                                    {
                                        ch2.channelName = ch.szName;
                                    }
                                }
                                ptr = ptr + System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUOneChannelInfo));
                            }
                            m_globalParam.cuToInterface.onSetPuChannelInfo(pu);
                        }

                        // Frees the nested channel array. The outer usrData buffer is freed after
                        // the switch, so pChannel has to be released here while its value is still
                        // at hand.
                        Marshal.FreeHGlobal(info.pChannel);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_CHANGE_INFO:
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备 ") + pu.Name + "(" + id + ")";
                        }

                        // A PU change counts as done on success and also on request-data-sent.
                        // Both paths remove the device from the interface, from PuList and from
                        // user groups, and mark the operation as a delete.
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS && result != BVSDKAdapter.GARNEMEX_RESULT_E_REQUEST_DATA_SENT)
                        {
                            break;
                        }
                        if (pu != null)
                        {
                            m_globalParam.cuToInterface.onDeletePu(pu);
                        }
                        // PuList.Remove and onPuDeleted run even when the Pu was not found and pu
                        // is null. Only the interface callback above is guarded.
                        m_globalParam.garnemexSession.PuList.Remove(pu);
                        m_globalParam.userGroupInfo.onPuDeleted(pu);
                        opEvent = Event.OperationEvent.DeletePu;

                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_SET_PTZ_INFO:
                    {
                        // The PTZ object is looked up by the default session name rather than the
                        // session handle. procPtzControl may rewrite target through ref, so the
                        // logged target can differ from the one derived above.
                        PuPtz ptzObj = this.m_globalParam.garnemexSession.getPtz(m_globalParam.garnemexSession.DefaultSessionName, id, device);
                        if (ptzObj != null)
                        {
                            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备 ") + ptzObj.parent.Name + "(" + id + ")";
                            procPtzControl(ptzObj, ref target, result, usrData);
                        }
                        // Only a successful PTZ set switches the event type to PTZConfig. A
                        // failure is still logged, but under ConfigPu.
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        opEvent = Event.OperationEvent.PTZConfig;

                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_SET_GPS_CONFIG:
                    {
                        // With no cached channel the branch stops before appending anything, so
                        // the record that is later shown carries only the operation prefix and the
                        // target.
                        CuSession.Channel channelGPS = m_globalParam.garnemexSession.getChannel(session, id, device);
                        if (channelGPS == null)
                        {
                            break;
                        }
                        logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备") + "GPS";
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        // The GPS parameters are unmarshalled only on success and handed to the
                        // interface with the matching channel.
                        GARNEMEX_PUCFG_GPSParam gpsParam = (GARNEMEX_PUCFG_GPSParam)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_GPSParam));
                        m_globalParam.cuToInterface.onGetGpsParam(channelGPS, gpsParam);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_SET_PTZ_ATTR:
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备") + pu.Name + "(" + id + ")";
                        }
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        opEvent = Event.OperationEvent.PTZConfig;
                        // PTZ attributes are unmarshalled after the success check and passed to
                        // procPuPtzAttr with true as its last argument. The event type was set to
                        // PTZConfig first.
                        GARNEMEX_PUCFG_PTZAttr ptzAttr = (GARNEMEX_PUCFG_PTZAttr)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_PTZAttr));
                        procPuPtzAttr(session, id, device, ptzAttr, true);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_SET_ENC_PARAM:
                    {
                        // The encoder parameter set logs the device name, id and channel name when
                        // the channel is cached.
                        CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(session, id, device);
                        if (channel != null)
                        {
                            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备") + channel.parent.Name + "(" + id + "), " + channel.channelName;
                        }
                        if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            opEvent = Event.OperationEvent.ChannelEncode;
                            // OnGetEncoderParam reads usrData itself. It has to run before the
                            // nested stream buffers below are freed.
                            OnGetEncoderParam(session, id, device, usrData);
                        }

                        // The encoder structure is read again whatever the result, because it owns
                        // nested memory. pParams holds iCount stream records, and each record has
                        // its own pstParams buffer. The inner buffers are freed first and the
                        // array last, since freeing the array first would lose the inner pointers.
                        GARNEMEX_PUCFG_EncoderChannel pSetParam = (GARNEMEX_PUCFG_EncoderChannel)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_EncoderChannel));
                        IntPtr streamPtr = pSetParam.pParams;
                        for (int i = 0; i < pSetParam.iCount; i++)
                        {
                            GARNEMEX_PUCFG_EncoderStreamParam stream = (GARNEMEX_PUCFG_EncoderStreamParam)Marshal.PtrToStructure(streamPtr, typeof(GARNEMEX_PUCFG_EncoderStreamParam));
                            Marshal.FreeHGlobal(stream.pstParams);
                            streamPtr = streamPtr + Marshal.SizeOf(typeof(GARNEMEX_PUCFG_EncoderStreamParam));
                        }
                        Marshal.FreeHGlobal(pSetParam.pParams);
                        break;
                    }
                // These numeric sub-method codes share one pattern: append the localized operation
                // text, stop on failure or an unknown Pu, then unmarshal the reply structure and
                // pass it with the Pu to the interface.
                case 65539:
                    {
                        logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE_SERVICE_INFO", "配置设备服务器信息");
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu == null)
                        {
                            break;
                        }
                        GARNEMEX_PUCFG_Servers servers = (GARNEMEX_PUCFG_Servers)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_Servers));
                        m_globalParam.cuToInterface.onGetPuServerInfo(pu, servers);
                        break;
                    }
                case 65540:
                    {
                        logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE_ETHERNET", "配置设备以太网");
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu == null)
                        {
                            break;
                        }
                        GARNEMEX_PUCFG_Ethernet ethernet = (GARNEMEX_PUCFG_Ethernet)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_Ethernet));
                        m_globalParam.cuToInterface.onGetPuEthernet(pu, ethernet);
                        break;
                    }
                case 65542:
                    {
                        logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE_WLAN", "配置设备无线网络");
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu == null)
                        {
                            break;
                        }
                        // Here cmdData must be a boxed int giving how many radio network records
                        // are packed at usrData. For example, with 2 the records are read at
                        // offset 0 and at one marshalled struct size.
                        GARNEMEX_PUCFG_RadioNetwork[] radioNets = new GARNEMEX_PUCFG_RadioNetwork[(int)cmdData];
                        IntPtr radioPtr = usrData;
                        for (int i = 0; i < (int)cmdData; i++)
                        {
                            radioNets[i] = (GARNEMEX_PUCFG_RadioNetwork)Marshal.PtrToStructure(radioPtr, typeof(GARNEMEX_PUCFG_RadioNetwork));
                            radioPtr += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_RadioNetwork));
                        }
                        m_globalParam.cuToInterface.onGetPuRadioNet(pu, radioNets, IntPtr.Zero);
                        break;
                    }
                case 65541:
                    {
                        logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE_WIFI", "配置设备wifi");
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu == null)
                        {
                            break;
                        }
                        GARNEMEX_PUCFG_Wifi wifi = (GARNEMEX_PUCFG_Wifi)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_Wifi));
                        m_globalParam.cuToInterface.onGetPuWifi(pu, wifi, IntPtr.Zero);
                        break;
                    }
                //用户操作
                case BVSDKAdapter.GARNEMEX_METHOD_USER_CONFIG:
                // The four user operations share one branch. procUserControlResult handles the
                // reply and returns text that is added to the target.
                case BVSDKAdapter.GARNEMEX_METHOD_USER_ADD:
                case BVSDKAdapter.GARNEMEX_METHOD_USER_DEL:
                case BVSDKAdapter.GARNEMEX_METHOD_USER_MODIFY:
                    {
                        target += procUserControlResult(subMethod, result, session, usrData);
                        logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "USER_MANAGE", "用户管理 ");

                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        opEvent = Event.OperationEvent.UserChange;
                        break;
                    }
                //用户组操作
                case BVSDKAdapter.GARNEMEX_METHOD_USER_GROUP_ADD:
                case BVSDKAdapter.GARNEMEX_METHOD_USER_GROUP_DEL:
                case BVSDKAdapter.GARNEMEX_METHOD_USER_GROUP_MODIFY:
                    {
                        // The group operations reuse procUserControlResult in the same way and
                        // only change the log text and the event type (GroupChange).
                        target += procUserControlResult(subMethod, result, session, usrData);
                        logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "USER_GROUP_MANAGE", "用户组管理 ");

                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        opEvent = Event.OperationEvent.GroupChange;
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_CREATE:
                    // The conference reply is read before the result check so its name shows up in
                    // the log even when the call fails. cmdData must be a
                    // GARNEMEX_Conf_Participator_Info here.
                    GARNEMEX_Conf_BaseInfo confInfo = (GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Conf_BaseInfo));
                    target += confInfo.szName;
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    m_globalParam.cuToInterface.onConferenceCreate(confInfo, (GARNEMEX_Conf_Participator_Info)cmdData);
                    break;
                // On success the reply begins with a participant record whose iListCount gives the
                // number of contiguous records. The loop starts at usrData itself, so that first
                // record is also the first list item.
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_ADD:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    {
                        GARNEMEX_Conf_Participator_Info confResult = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Conf_Participator_Info));
                        if (confResult.iListCount != 0)
                        {
                            int refuseCount = 0;
                            IntPtr infoResult = usrData;
                            for (int j = 0; j < confResult.iListCount; j++)
                            {
                                GARNEMEX_Conf_Participator_Info tempInfo = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(infoResult, typeof(GARNEMEX_Conf_Participator_Info));
                                // Each participant is reported as agreed or refused, and refusals
                                // are counted. For example, three records with one refusal add a
                                // newline, the count 1 and fixed text to the target.
                                if (BVSDKAdapter.SUCCEEDED(tempInfo.bSuccess))
                                {
                                    m_globalParam.cuToInterface.onConfAddParticipatorBeAgreeOrRefuse(id, tempInfo, true);
                                }
                                else
                                {
                                    m_globalParam.cuToInterface.onConfAddParticipatorBeAgreeOrRefuse(id, tempInfo, false);
                                    ++refuseCount;
                                }
                                infoResult += Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info));
                            }
                            if (refuseCount > 0)
                            {
                                target += "\n" + refuseCount.ToString() + "个用户拒绝会议请求";
                            }
                        }
                        // The success callback fires even when the list is empty and the loop did
                        // not run.
                        m_globalParam.cuToInterface.onConfAddParticipatorSuccess();
                    }
                    break;
                // This and the following conference replies append nothing to logMsg. On success
                // they only forward the id or the unmarshalled record to the interface, so any log
                // record carries just the prefix and the target.
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_JOIN:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        m_globalParam.cuToInterface.onConfJoinParticipator(id);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_DEL:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        GARNEMEX_Conf_Participator_Info info = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Conf_Participator_Info));
                        m_globalParam.cuToInterface.onConfDelParticipator(id, info);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_MOD:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        GARNEMEX_Conf_Participator_Info info = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Conf_Participator_Info));
                        m_globalParam.cuToInterface.onConfModParticipator(id, info);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_START:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        m_globalParam.cuToInterface.onConferenceStart(id);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_STOP:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        m_globalParam.cuToInterface.onConferenceStop(id);
                    }
                    break;
                // A return-to-conference reply notifies the interface on both outcomes, through
                // separate success and failure callbacks.
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_REQ_RET_CONF:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        m_globalParam.cuToInterface.onConferenceReturn(id);
                    }
                    else
                    {
                        m_globalParam.cuToInterface.onRetrunConfFailed(id);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_MOD_INFO:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        GARNEMEX_Conf_BaseInfo info = (GARNEMEX_Conf_BaseInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Conf_BaseInfo));
                        m_globalParam.cuToInterface.onConfInfoModify(info);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_MOD_VOLUME:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        GARNEMEX_Conf_Participator_Info info = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Conf_Participator_Info));
                        m_globalParam.cuToInterface.onConfParticipatorVolumeChange(id, info);
                    }
                    break;
                // The auto-stop replies need no handling here beyond the shared free and the log
                // record after the switch.
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_QUERY_AUTO_STOP:
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_SET_AUTO_STOP:
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_CANCEL_AUTO_STOP:
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_STORAGE_ADD_SCHEDULE:
                    {
                        // The schedule is read whatever the result, because it owns nested arrays.
                        // On success parseStorageSchedule fills puList and chList, which are sized
                        // by iPUCount, before both interface callbacks receive them.
                        GARNEMEX_NRUCFG_Storage_Schedule sched = (GARNEMEX_NRUCFG_Storage_Schedule)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_NRUCFG_Storage_Schedule));
                        if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            GARNEMEX_NRUCFG_Storage_PU[] puList = new GARNEMEX_NRUCFG_Storage_PU[sched.iPUCount];
                            ArrayList[] chList = new ArrayList[puList.Length];
                            parseStorageSchedule(sched, ref puList, ref chList);
                            m_globalParam.cuToInterface.onAddNruSchedule(id, sched);
                            m_globalParam.cuToInterface.onGetNruSchedule(id, sched, puList, chList);
                        }
                        // Each PU record's pChannel buffer is freed before the pStoragePU array
                        // that holds those pointers.
                        IntPtr pPuList = sched.pStoragePU;
                        for (int i = 0; i < sched.iPUCount; i++)
                        {
                            Marshal.FreeHGlobal(((GARNEMEX_NRUCFG_Storage_PU)Marshal.PtrToStructure(pPuList, typeof(GARNEMEX_NRUCFG_Storage_PU))).pChannel);
                            pPuList += System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU));
                        }
                        Marshal.FreeHGlobal(sched.pStoragePU);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_NRU_CTRL_SET_NRU_INFO:
                    {
                        // The NRU info is read whatever the result so that pStorageMedia is always
                        // freed. On success its iStorageMediaCount packed records are copied into
                        // diskInfo first.
                        GARNEMEX_NRUCFG_NRUInfo nru = (GARNEMEX_NRUCFG_NRUInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_NRUCFG_NRUInfo));
                        if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            GARNEMEX_NRUCFG_StorageMedia[] diskInfo = new GARNEMEX_NRUCFG_StorageMedia[nru.iStorageMediaCount];
                            IntPtr diskInfoPtr = nru.pStorageMedia;
                            for (int i = 0; i < diskInfo.Length; i++)
                            {
                                diskInfo[i] = (GARNEMEX_NRUCFG_StorageMedia)Marshal.PtrToStructure(diskInfoPtr, typeof(GARNEMEX_NRUCFG_StorageMedia));
                                diskInfoPtr += Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_StorageMedia));
                            }
                            m_globalParam.cuToInterface.onGetNruInfo(nru, diskInfo);
                        }
                        Marshal.FreeHGlobal(nru.pStorageMedia);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_STORAGE_DEL_SCHEDULE:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }

                    {
                        // Only the list item identifying the removed schedule is unmarshalled, and
                        // it is passed to the interface with the id.
                        GARNEMEX_NRUCFG_Storage_Schedule_ListItem schedItem = (GARNEMEX_NRUCFG_Storage_Schedule_ListItem)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_NRUCFG_Storage_Schedule_ListItem));
                        m_globalParam.cuToInterface.onDelNruSchedule(id, schedItem);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_PU_EVENT_ADD_ACTION:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    {
                        // Whether id names a cached Pu decides the handler: a device-level link
                        // action, or otherwise a server-side alarm action. procLinkAction receives
                        // true for add and false for set.
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            onAddPuLinkAction(usrData, id, result);
                            break;
                        }
                        else
                        {
                            procLinkAction(usrData, result, true);
                            break;
                        }
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_EVENT_SET_ACTION:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }

                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            onSetPuLinkAction(usrData, id, result);
                            break;
                        }
                        else
                        {
                            procLinkAction(usrData, result, false);
                            break;
                        }
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_PU_EVENT_DEL_ACTION:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            onDelPuLinkAction(usrData, id, result);
                            break;
                        }
                        else
                        {
                            // For a server-side action only its name is needed. It is removed from
                            // alarmEventAction and then from the interface.
                            GARNEMEX_Event_LinkAction_Base base4 = (GARNEMEX_Event_LinkAction_Base)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Event_LinkAction_Base));
                            m_globalParam.alarmEventAction.onDelAlarmAction(base4.szName);
                            m_globalParam.cuToInterface.onDelAlarmEventAction(base4.szName);
                            break;
                        }
                    }

                case BVSDKAdapter.GARNEMEX_METHOD_DEV_MGR_ADD_GROUP:
                case BVSDKAdapter.GARNEMEX_METHOD_DEV_MGR_MOD_GROUP:
                    {
                        // Add and modify group share this branch. The group info is read whatever
                        // the result so that pPU can be freed. On success its iPUCount member
                        // records are copied out, given to remotePuGroup, and the add or modify
                        // callback is chosen by subMethod.
                        GARNEMEX_PUCFG_GroupInfo info = (GARNEMEX_PUCFG_GroupInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_GroupInfo));
                        if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            IntPtr ptr = info.pPU;
                            GARNEMEX_PUCFG_GroupPU[] pu = new GARNEMEX_PUCFG_GroupPU[info.iPUCount];
                            for (int i = 0; i < info.iPUCount; i++)
                            {
                                pu[i] = (GARNEMEX_PUCFG_GroupPU)Marshal.PtrToStructure(ptr, typeof(GARNEMEX_PUCFG_GroupPU));
                                ptr += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupPU));
                            }
                            m_globalParam.remotePuGroup.onGetGroupInfo(info, pu);
                            if (subMethod == BVSDKAdapter.GARNEMEX_METHOD_DEV_MGR_ADD_GROUP)
                            {
                                m_globalParam.cuToInterface.onAddRemotePuGroup(info.szID);
                            }
                            else
                            {
                                m_globalParam.cuToInterface.onModRemotePuGroup(info.szID);
                            }
                        }
                        Marshal.FreeHGlobal(info.pPU);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_DEV_MGR_DEL_GROUP:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    {
                        // Deleting a group needs only its id, which is removed from the cached
                        // remote groups and then from the interface.
                        GARNEMEX_PUCFG_GroupItem info = (GARNEMEX_PUCFG_GroupItem)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_GroupItem));
                        m_globalParam.remotePuGroup.onDelGroup(info.szID);
                        m_globalParam.cuToInterface.onDelRemotePuGroup(info.szID);
                        break;
                    }
                // Runs only with a non-zero usrData. The dialog command comes from cmdData when it
                // is supplied, otherwise from the m_Obj field of the unmarshalled user info. The
                // result is forwarded whether or not it succeeded.
                case BVSDKAdapter.GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE:
                    if (usrData != IntPtr.Zero)
                    {
                        BVUserData.UserInfoData usrObj = new BVUserData.UserInfoData();
                        usrObj = (BVUserData.UserInfoData)Marshal.PtrToStructure(usrData, typeof(BVUserData.UserInfoData));

                        GARNEMEX_PUCFG_OpenDialog cmd = new GARNEMEX_PUCFG_OpenDialog();
                        if (cmdData != null)
                        {
                            cmd = (GARNEMEX_PUCFG_OpenDialog)cmdData;
                        }
                        else
                        {
                            cmd = (GARNEMEX_PUCFG_OpenDialog)usrObj.m_Obj;
                        }
                        m_globalParam.cuToInterface.onVoiceCallCmd(result, cmd, usrObj);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_RECORD_ALERT_OUT:
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            logMsg += MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_DEVICE", "配置设备 ") + pu.Name + "(" + id + ")";
                        }
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        // On success the alert-out state is passed to the interface together with
                        // the device index.
                        GARNEMEX_PUCFG_AlertOut alertOut = (GARNEMEX_PUCFG_AlertOut)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_AlertOut));
                        m_globalParam.cuToInterface.onSetAlertOut(pu, device, alertOut);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_RECORD_SET_VIDEO_HANDLE:
                    {
                        GARNEMEX_PUCFG_VideoIn videoIn = new GARNEMEX_PUCFG_VideoIn();
                        videoIn = (GARNEMEX_PUCFG_VideoIn)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_VideoIn));
                        // The result is reduced to a success flag. A re-fetch of the video input
                        // is then requested whatever the outcome.
                        m_globalParam.cuToInterface.onSetVideoIn(result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS ? true : false, videoIn);
                        m_globalParam.cuToInterface.onRegetVideoIn(id, device);
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_RECORD_SET_AUDIO_HANDLE:
                    {
                        GARNEMEX_PUCFG_AudioIn audioIn = new GARNEMEX_PUCFG_AudioIn();
                        audioIn = (GARNEMEX_PUCFG_AudioIn)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_AudioIn));
                        // The audio-input reply gets no interface callback. It only releases
                        // native lists: the loop walks every connect-type slot and uses the same
                        // index into stParam. Only multicast IP channel slots own lists that are
                        // freed here.
                        for (int i = 0; i < audioIn.stChannelDevConnectCfg.szChannelConnectTypeOption.Length; i++)
                        {
                            switch (audioIn.stChannelDevConnectCfg.szChannelConnectTypeOption[i])
                            {
                                case (int)BVSDKAdapter.EMChannelConnectType.GARNEMEX_MULTICAST_IPNETCHANNEL:
                                    {
                                        GARNEMEX_PUCFG_IPChannelConfig ipChannelConfig = audioIn.stChannelDevConnectCfg.stParam[i].stIPChannelConfig;
                                        // Zero pointers are skipped, so only the lists that were
                                        // actually allocated are freed.
                                        if (ipChannelConfig.pstIPChannelConnectList != IntPtr.Zero)
                                        {
                                            Marshal.FreeHGlobal(ipChannelConfig.pstIPChannelConnectList);
                                        }
                                        if (ipChannelConfig.pstIPChannelFindList != IntPtr.Zero)
                                        {
                                            Marshal.FreeHGlobal(ipChannelConfig.pstIPChannelFindList);
                                        }
                                    }
                                    break;
                                case (int)BVSDKAdapter.EMChannelConnectType.GARNEMEX_IPNETCHANNEL:
                                    break;
                            }
                        }
                    }
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_DECODER_CTRL_SET_DEV_INFO:
                    {
                        // The decoder is found by the device id inside the reply structure, not by
                        // the id parameter. Its decoderName is read directly, so the decoder must
                        // be registered.
                        GARNEMEX_DECCFG_DeviceInfo devInfo = (GARNEMEX_DECCFG_DeviceInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_DECCFG_DeviceInfo));
                        CDecoderManage.CDecoderDevice decoder = m_globalParam.decoderManage.getDecoderDevice(devInfo.szDeviceID);
                        logMsg += "配置解码器" + decoder.decoderName + "(" + id + ")";

                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        m_globalParam.cuToInterface.onGetDecoderDeviceInfo(devInfo);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_DECODER_CTRL_SET_OPTIONS:
                    {
                        GARNEMEX_DECCFG_Options devInfo = (GARNEMEX_DECCFG_Options)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_DECCFG_Options));
                        // The options, decode and display branches look the decoder up by the id
                        // parameter instead. Each then passes the unmarshalled parameters to the
                        // interface only on success.
                        CDecoderManage.CDecoderDevice decoder = m_globalParam.decoderManage.getDecoderDevice(id);
                        logMsg += "配置解码器选项参数" + decoder.decoderName + "(" + id + ")";

                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        m_globalParam.cuToInterface.onGetDecoderOptions(devInfo, id);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_DECODER_CTRL_DECODE:
                    {
                        GARNEMEX_DECCFG_DecoderParam devInfo = (GARNEMEX_DECCFG_DecoderParam)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_DECCFG_DecoderParam));
                        CDecoderManage.CDecoderDevice decoder = m_globalParam.decoderManage.getDecoderDevice(id);
                        decoder.getDecoderChannelParam(device);
                        logMsg += "配置解码通道参数" + decoder.decoderName + "(" + id + ") (" + device.ToString() + ")";

                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        m_globalParam.cuToInterface.onGetDecoderChannelParam(devInfo, id, device);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_DECODER_CTRL_DISPLAY:
                    {
                        GARNEMEX_DECCFG_DisplayParam devInfo = (GARNEMEX_DECCFG_DisplayParam)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_DECCFG_DisplayParam));
                        CDecoderManage.CDecoderDevice decoder = m_globalParam.decoderManage.getDecoderDevice(id);
                        decoder.getDisplayChannelParam(device);
                        logMsg += "配置解码通道参数" + decoder.decoderName + "(" + id + ") (" + device.ToString() + ")";

                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                        {
                            break;
                        }
                        m_globalParam.cuToInterface.onGetDisplayChannelParam(devInfo, id, device);
                        break;
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_IM_SEND_MSG:
                    {
                        // usrData carries the sender's message id, not a buffer, so it is not freed below.
                        Int32 handle = (Int32)usrData;
                        // Clearing the local is what makes the shared FreeHGlobal after the switch
                        // skip this value.
                        usrData = IntPtr.Zero;
                        GARNEMEX_CmdMsgContent content = new GARNEMEX_CmdMsgContent();
                        // For this reply cmdData must be a GARNEMEX_CmdMsgContent. The copy's pData is
                        // advanced as the packed messages are read.
                        content = (GARNEMEX_CmdMsgContent)cmdData;
                        // The iDataCount messages are packed contiguously at pData, and all of
                        // them are read before the result check. For example, two messages are
                        // read at pData and at pData plus one struct size.
                        GARNEMEX_IM_Msg[] messageList = new GARNEMEX_IM_Msg[content.iDataCount];
                        for (int i = 0; i < content.iDataCount; i++)
                        {
                            messageList[i] = (GARNEMEX_IM_Msg)Marshal.PtrToStructure(content.pData, typeof(GARNEMEX_IM_Msg));
                            content.pData += Marshal.SizeOf(typeof(GARNEMEX_IM_Msg));
                        }

                        logMsg += "发送即时消息(" + id + ") (" + device.ToString() + ")";

                        // A failure or an empty message list ends without a callback. The log
                        // entry is skipped for this sub-method in any case.
                        if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS || messageList.Length == 0)
                        {
                            break;
                        }

                        m_globalParam.cuToInterface.onSendImMsg(id, device, messageList, handle);
                        break;
                    }

                // The peer-to-peer conference delete and exit replies only notify the interface on
                // success.
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_DEL_PCTOPC:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    m_globalParam.cuToInterface.onDeleteConf(id);
                    break;

                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_EXIT_PCTOPC:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    m_globalParam.cuToInterface.onExitConf(id);
                    break;

                // A storage format reply passes the id and device index to the interface on
                // success.
                case BVSDKAdapter.GARNEMEX_METHOD_STORAGE_FORMAT:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    m_globalParam.cuToInterface.OnSetStorageFormat(id, device);//这里为设备界面刷新
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_START_SPEECH:
                    // Speech start, speech stop and upgrade replies pass the raw result code to
                    // the interface on both outcomes and let it react.
                    m_globalParam.cuToInterface.onConfStartSpeak(result);
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_STOP_SPEECH:
                    m_globalParam.cuToInterface.onConfEndSpeak(result);
                    break;
                case BVSDKAdapter.GARNEMEX_METHOD_DEV_PU_UPGRADE:
                    m_globalParam.cuToInterface.OnPuUpgrade(result);
                    break;
                // These three numeric codes follow the link-action pattern. When id names a cached
                // Pu, the add, set or delete Pu region handler runs; otherwise all three go to
                // onSetRegionReply.
                case 141568:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            onAddPuRegion(usrData, id, result);
                            break;
                        }
                        else
                        {
                            onSetRegionReply(usrData, result);
                            break;
                        }
                    }
                case 141569:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            onSetPuRegion(usrData, id, result);
                            break;
                        }
                        else
                        {
                            onSetRegionReply(usrData, result);
                            break;
                        }
                    }
                case 141570:
                    if (result != BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        break;
                    }
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(session, id);
                        if (pu != null)
                        {
                            onDelPuRegion(usrData, id, result);
                            break;
                        }
                        else
                        {
                            onSetRegionReply(usrData, result);
                            break;
                        }
                    }
                case BVSDKAdapter.GARNEMEX_METHOD_CMS_BWLIST_SET:
                    if (result == BVSDKAdapter.GARNEMEX_RESULT_SUCCESS)
                    {
                        // cmdData must be a GARNEMEX_CMSCFG_BWList. The list is stored only after a
                        // successful set.
                        addBWList(id, (GARNEMEX_CMSCFG_BWList)cmdData);
                    }
                    break;
                // Unlisted sub-methods get only the shared buffer release and logging.
                default:
                    break;
            }

            // The shared release of the reply buffer comes after every branch has finished reading
            // it and its nested pointers. Any exception from FreeHGlobal is swallowed, so logging
            // below still runs.
            if (usrData != IntPtr.Zero)
            {
                try
                {
                    Marshal.FreeHGlobal(usrData);
                }
                catch (System.Exception)
                { }
            }

            // These sub-methods write no log entry. The conference replies' buffer was freed
            // above; a sent message's usrData is its id, not a buffer, and is not freed.
            if (subMethod == BVSDKAdapter.GARNEMEX_METHOD_IM_SEND_MSG || subMethod == BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_MOD_INFO || subMethod == BVSDKAdapter.GARNEMEX_METHOD_CONFERENCE_REQ_RET_CONF)
            {
                return;
            }

            // A record is produced only when target is non-empty. Otherwise the accumulated text
            // is dropped and nothing is shown.
            logMsg += "\n";
            if (target.Length != 0)
            {
                logMsg += "  " + MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONIFG_CMD_TARGET", "命令对象:") + target + "\n";
                // The result line uses the COMMON scene to turn the code into text, so failed
                // commands are logged too, under the event type chosen above.
                logMsg += "  " + MultiLanguage.ConvertDynamicString("RESULT") + BVSDKAdapter.ConvertResultToString(result, BVSDKAdapter.EScenes.COMMON) + "\n";
                // The record is tagged with the logged-in user and the default session name as a
                // local operation, and its subtype comes from opEvent.
                Event.EventRecord record = new Event.EventRecord(logMsg);
                record.usrName = m_globalParam.config.LoginUsrName;
                record.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                record.source = Event.EventSource.Local;
                record.mainType = Event.MainEventType.LocalOperation;
                record.subType = (Int32)opEvent;
                // SHOW_WRITE is the mode passed to showMessageBox for this record.
                m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
            }
        }
    }

}
