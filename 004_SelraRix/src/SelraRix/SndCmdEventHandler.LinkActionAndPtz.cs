/*
 * Turns native command results, read from unmanaged pointers with Marshal.PtrToStructure, into
 * managed objects, model updates and interface callbacks. procLinkAction decodes an alarm linkage
 * rule with its action and source arrays. procPtzControl updates a PuPtz's presets and cruise
 * lines after a PTZ command, and procUserControlResult reports user and group edits.
 * OnControlResult and OnGetPuPtzAttr read the native data on the calling thread and then post
 * procControlResult and procPuPtzAttr onto the main form's thread with BeginInvoke, caching each
 * delegate after first use. Several handlers free unmanaged buffers with Marshal.FreeHGlobal once
 * they have read them, so every read must come before the matching free.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

// 命令反馈事件处理类
namespace SelraRix
{
    public partial class SndCmdEventHandler
    {
        // 联动动作账户管理
        private void procLinkAction(IntPtr usrData, int result, bool add)
        {
            // The header's pAction points to iActionCount contiguous GARNEMEX_Event_Action
            // records, and its pSource points to iSourceCount GARNEMEX_Event_Source records.
            GARNEMEX_Event_LinkAction disposeAction = (GARNEMEX_Event_LinkAction)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_Event_LinkAction));
            IntPtr point = disposeAction.pAction;
            // On success every action is added to actionArray, but paraArray gets an entry only
            // for the iAction codes in the switch below. The two lists line up by position only
            // when every code in the rule is listed there.
            ArrayList actionArray = new ArrayList();
            ArrayList paraArray = new ArrayList();
            for (int i = 0; i < disposeAction.iActionCount; ++i)
            {
                GARNEMEX_Event_Action oneAction = (GARNEMEX_Event_Action)Marshal.PtrToStructure(point, typeof(GARNEMEX_Event_Action));
                // The loop also runs when result is non-zero, so that each action's parameter
                // buffer is still released even though nothing is collected.
                if (result == 0)
                {
                    actionArray.Add(oneAction);
                    IntPtr paraPoint = oneAction.pAction;

                    // iAction selects the struct type that pAction points to. Each case copies
                    // that struct into a managed value before the buffer is freed below.
                    switch (oneAction.iAction)
                    {
                        case 4096:
                            {
                                GARNEMEX_Event_Action_PURecord para = (GARNEMEX_Event_Action_PURecord)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_PURecord));
                                paraArray.Add(para);
                            }
                            break;
                        case 4097:
                            {
                                GARNEMEX_Event_Action_AlertOut para = (GARNEMEX_Event_Action_AlertOut)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_AlertOut));
                                paraArray.Add(para);
                            }
                            break;
                        case 4098:
                            {
                                GARNEMEX_Event_Action_Snapshot para = (GARNEMEX_Event_Action_Snapshot)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_Snapshot));
                                paraArray.Add(para);
                            }
                            break;
                        case 4099:
                            {
                                GARNEMEX_Event_Action_PTZ para = (GARNEMEX_Event_Action_PTZ)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_PTZ));
                                paraArray.Add(para);
                            }
                            break;
                        case 4100:
                            {
                                GARNEMEX_Event_Action_AudioOut para = (GARNEMEX_Event_Action_AudioOut)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_AudioOut));
                                paraArray.Add(para);
                            }
                            break;
                        case 4101:
                            {
                                GARNEMEX_Event_Action_SMS para = (GARNEMEX_Event_Action_SMS)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_SMS));
                                paraArray.Add(para);
                            }
                            break;
                        case 12288:
                            {
                                GARNEMEX_Event_Action_Email para = (GARNEMEX_Event_Action_Email)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_Email));
                                paraArray.Add(para);
                            }
                            break;
                        case 1:
                            {
                                GARNEMEX_Event_Action_ShowMsg para = (GARNEMEX_Event_Action_ShowMsg)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_ShowMsg));
                                paraArray.Add(para);
                            }
                            break;
                        case 16384:
                            {
                                GARNEMEX_Event_Action_EventRecord para = (GARNEMEX_Event_Action_EventRecord)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_EventRecord));
                                paraArray.Add(para);
                            }
                            break;
                        case 20480:
                            {
                                GARNEMEX_Event_Action_OpenDialog para = (GARNEMEX_Event_Action_OpenDialog)Marshal.PtrToStructure(paraPoint, typeof(GARNEMEX_Event_Action_OpenDialog));
                                paraArray.Add(para);
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Frees the per-action parameter buffer on both success and failure. This must
                // come after the switch, which is the only place that reads it.
                Marshal.FreeHGlobal(oneAction.pAction);
                // Steps to the next record by the marshalled record size. For example, the third
                // action is read at pAction + 2 * SizeOf(GARNEMEX_Event_Action).
                point = point + Marshal.SizeOf(typeof(GARNEMEX_Event_Action));
            }
            if (result == 0)
            {
                // Sources are read only on success. Unlike actions, they have no nested buffer to
                // free one by one.
                ArrayList sourceArray = new ArrayList();
                IntPtr sourcepoint = disposeAction.pSource;
                for (int i = 0; i < disposeAction.iSourceCount; ++i)
                {
                    GARNEMEX_Event_Source oneSource = (GARNEMEX_Event_Source)Marshal.PtrToStructure(sourcepoint, typeof(GARNEMEX_Event_Source));
                    sourceArray.Add(oneSource);
                    sourcepoint = sourcepoint + Marshal.SizeOf(typeof(GARNEMEX_Event_Source));
                }

                // Hands the header and the three collected lists to the alarm event model before
                // the interface is told the rule name.
                m_globalParam.alarmEventAction.onEventLinkAction(disposeAction, sourceArray, actionArray, paraArray);

                // add selects the callback for the rule name in stBase.szName: the added callback
                // or the fetched callback.
                if (add)
                {
                    m_globalParam.cuToInterface.onAddAlarmEventActionOk(disposeAction.stBase.szName);
                }
                else
                {
                    m_globalParam.cuToInterface.onGetAlarmEventAction(disposeAction.stBase.szName);
                }
            }

            // The two array buffers are freed last, after every element has been read. Freeing
            // them earlier would leave point and sourcepoint reading released memory.
            Marshal.FreeHGlobal(disposeAction.pAction);
            Marshal.FreeHGlobal(disposeAction.pSource);
        }

        //~ PTZ指令控制过程
        private void procPtzControl(PuPtz ptz,ref string cmdString,int result, IntPtr usrData)
        {
            // usrData holds the original PTZ request. iPTZCommand selects the operation, and
            // iParam1 and iParam2 carry its arguments; for commands 20, 15 and 16, iParam2 is an
            // unmanaged pointer.
            GARNEMEX_PUCFG_PTZControl resultInfo = (GARNEMEX_PUCFG_PTZControl)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_PUCFG_PTZControl));
            // tail holds the localized failure text and is replaced by the OK text only when
            // result is 0. It is appended to cmdString at the end.
            string tail = (MultiLanguage.ConvertDynamicString("RESULT_E_FAILED"));
            if (0 == result)
            {
                tail = (MultiLanguage.ConvertDynamicString("RESULT_S_OK"));
            }

            switch (resultInfo.iPTZCommand)
            {
                // iParam2 points to a GARNEMEX_PUCFG_Cruise. The matching line is found by iIndex,
                // or created if none matches, and its points are then rebuilt in full.
                case 20:
                    // 巡航线添加或修改
                    cmdString = MultiLanguage.ConvertString("SHOW_BOX_MSG", "CONFIG_CRUISE_PAHT", "巡航路径设置");
                    if (0 == result)
                    {
                        // 命令修改相应的界面显示
                        GARNEMEX_PUCFG_Cruise tmpStCruise = (GARNEMEX_PUCFG_Cruise)Marshal.PtrToStructure(resultInfo.iParam2, typeof(GARNEMEX_PUCFG_Cruise));
                        // 遍历该前端下的巡航线列表，确定是添加还是修改操作
                        PuCruiseLine tmpCruiseLine = null;
                        // A linear search by line index; the first match wins.
                        for (int i = 0; i < ptz.cruiseLineArray.Count; ++i )
                        {
                            PuCruiseLine itemLine = (PuCruiseLine)ptz.cruiseLineArray[i];
                            if (itemLine.index == tmpStCruise.iIndex)
                            {
                                tmpCruiseLine = itemLine;
                                break;
                            }
                        }
                        // 新生成一条巡航线
                        if (null == tmpCruiseLine)
                        {
                            // A line not yet known is created under this ptz and appended, so
                            // later edits reach it through cruiseLineArray.
                            tmpCruiseLine = new PuCruiseLine(ptz, tmpStCruise.iIndex, tmpStCruise.szName);
                            ptz.cruiseLineArray.Add(tmpCruiseLine);
                        }
                        
                        // 修改巡航线
                        tmpCruiseLine.name = tmpStCruise.szName;
                        tmpCruiseLine.parent = ptz;
                        // 将巡航线中的预置点清除，重新插入
                        tmpCruiseLine.cruisePoints.Clear();
                        // stPoints has a fixed length, and the first iPreset of -1 ends the list.
                        // Each point's index is its position, so the indexes run 0..n-1. For
                        // example, presets 3, 5, -1 give two points with index 0 and 1.
                        for (int cruiseNum = 0; cruiseNum < tmpStCruise.stPoints.Length; ++cruiseNum)
                        {
                            // 检查是否预置点插入已达巡航线底部
                            if(-1 == tmpStCruise.stPoints[cruiseNum].iPreset)
                            {
                                break;
                            }
                            PuCruisePoint cruisePoint = new PuCruisePoint();    // 新生成巡航点
                            cruisePoint.index = cruiseNum;                      // 设置该点在巡航线中的索引
                            cruisePoint.duration = tmpStCruise.stPoints[cruiseNum].iDuration;
                            cruisePoint.presetIdx = tmpStCruise.stPoints[cruiseNum].iPreset;
                            cruisePoint.speed = tmpStCruise.stPoints[cruiseNum].iSpeed;
                            tmpCruiseLine.cruisePoints.Add(cruisePoint);        // 插入巡航点
                        }
                        // 通知界面更新显示
                        m_globalParam.cuToInterface.onPtzPresetModify(ptz);
                    }
                    // iParam2 is freed whether or not the command succeeded, but only after the
                    // cruise struct has been copied out of it.
                    Marshal.FreeHGlobal(resultInfo.iParam2);
                    break;
                case 21:
                    // 巡航线删除
                    cmdString = MultiLanguage.ConvertString("SHOW_BOX_MSG", "DEL_CRUISE_PAHT", "巡航路径删除");
                    if (0 == result)
                    {
                        // This foreach stops right after Remove, because an ArrayList enumerator
                        // throws InvalidOperationException once its list has changed. Only the
                        // first line with a matching index is removed.
                        foreach (PuCruiseLine i in ptz.cruiseLineArray)
                         {
                             if (i.index == resultInfo.iParam1)
                             {
                                 ptz.cruiseLineArray.Remove(i);
                                 break;
                             }
                         }

                        // 通知界面更新显示
                        m_globalParam.cuToInterface.onPtzPresetModify(ptz);
                    }
                    break;
                // iParam1 is the new preset's index, and iParam2 points to a buffer holding its
                // name.
                case 15:            
                    // 预置点添加
                    cmdString = MultiLanguage.ConvertString("SHOW_BOX_MSG", "ADD_PRESET_POINT", "预置点添加");
                    if (0 == result)
                    {
                        // 命令修改相应的界面显示
                        Byte[] tmpNamePos = new Byte[31];
                        // Copies 31 bytes, decodes them as UTF-8 and keeps the text before the
                        // first NUL. For example, "Gate" followed by zero bytes becomes "Gate"; a
                        // name with no NUL keeps all 31 bytes.
                        Marshal.Copy(resultInfo.iParam2, tmpNamePos, 0, 31);
                        string name = System.Text.Encoding.UTF8.GetString(tmpNamePos).Split(new Char[] { '\0' })[0];
                        var tmp = new PuPresetPoint(ptz, name, resultInfo.iParam1);
                        // Finds the insertion slot: the first preset whose index is greater than
                        // the new one. For example, with indexes 1, 4, 9 and a new index 5, i
                        // becomes 2 and the list becomes 1, 4, 5, 9. An equal index goes after the
                        // existing one.
                        int i = 0;
                        foreach(PuPresetPoint itemPreset in ptz.presetArray)
                        {
                            if (itemPreset.index > tmp.index)
                            {
                                break;
                            }
                            ++i;
                        }
                        // The insert happens after the foreach has finished, so the collection is
                        // not changed while it is being enumerated.
                        ptz.presetArray.Insert(i, tmp);

                        m_globalParam.cuToInterface.onPtzPresetModify(ptz);
                    }
                    // The name buffer is released on both outcomes, after it has been copied.
                    Marshal.FreeHGlobal(resultInfo.iParam2);
                    break;
                case 16:
                    // 预置点改名
                    cmdString = MultiLanguage.ConvertString("SHOW_BOX_MSG", "RENAME_PRESET_POINT", "预置点改名");
                    if (0 == result)
                    {
                        // 命令修改相应的界面显示
                        Byte[] tmpNamePos = new Byte[31];
                        // Decodes the same way as in the add case. Only the first preset with
                        // index iParam1 is renamed.
                        Marshal.Copy(resultInfo.iParam2, tmpNamePos, 0, 31);
                        string name = System.Text.Encoding.UTF8.GetString(tmpNamePos).Split(new Char[] { '\0' })[0];
                        foreach (PuPresetPoint itemPreset in ptz.presetArray)
                        {
                            if (itemPreset.index == resultInfo.iParam1)
                            {
                                itemPreset.name = name;
                                break;
                            }
                        }

                        m_globalParam.cuToInterface.onPtzPresetModify(ptz);
                    }
                    // The name buffer is released on both outcomes, after it has been copied.
                    Marshal.FreeHGlobal(resultInfo.iParam2);
                    break;
                case 17:
                    // 预置点删除
                    cmdString = MultiLanguage.ConvertString("SHOW_BOX_MSG", "DEL_PRESET_POINT", "预置点删除");
                    if (0 == result)
                    {
                        // 命令修改相应的界面显示
                        foreach (PuPresetPoint itemPreset in ptz.presetArray)
                        {
                            if (itemPreset.index == resultInfo.iParam1)
                            {
                                // The loop breaks right after Remove, to keep clear of the
                                // changed-collection exception.
                                ptz.presetArray.Remove(itemPreset);
                                break;
                            }
                        }
                        // 对相应的巡航线做相应修改
                        for(int cruiseIdx=ptz.cruiseLineArray.Count; cruiseIdx>0; --cruiseIdx)
                        {
                            PuCruiseLine itemCruiseLine = (PuCruiseLine)ptz.cruiseLineArray[cruiseIdx-1];
                            bool deled = false;
                            // Also runs backwards, so every point that uses the deleted preset is
                            // removed, not just the first one.
                            for(int i=itemCruiseLine.cruisePoints.Count; i>0; --i)
                            {
                                if (((PuCruisePoint)itemCruiseLine.cruisePoints[i-1]).presetIdx == resultInfo.iParam1)
                                {
                                    deled = true;
                                    itemCruiseLine.cruisePoints.RemoveAt(i-1);
                                }
                            }
                            if (deled)
                            {
                                // A line left with no points is dropped, and continue skips the
                                // renumbering for it.
                                if (itemCruiseLine.cruisePoints.Count == 0)
                                {
                                    ptz.cruiseLineArray.RemoveAt(cruiseIdx-1);
                                    continue;
                                }

                                // Renumbers the remaining points by position. For example, points
                                // 0, 1, 2 with the middle one removed become 0 and 1, which keeps
                                // the same rule as the cruise-edit case.
                                int index = 0;
                                foreach (PuCruisePoint itemCruisePoint in itemCruiseLine.cruisePoints)
                                {
                                    itemCruisePoint.index = index++;
                                }
                            }
                        }

                        m_globalParam.cuToInterface.onPtzPresetModify(ptz);
                    }
                    break;
                default:
                    break;
            }
            // For a command code not listed above, cmdString keeps the caller's value. The result
            // text is appended only when that value is non-empty.
            if(cmdString.Length > 0)
            {
                cmdString = cmdString + tail;
            }
            
        }

        // 控制命令结果通用处理函数
        private string procUserControlResult(int subMethod, int result, IntPtr session, IntPtr usrData)
        {
            // Returns the sId read from the request struct. For a subMethod not listed, it returns
            // an empty string and no callback is made.
            string deviceID = "";

            // subMethod decides the struct type behind usrData. User codes report through
            // userControlResult, and group codes through groupControlResult.
            switch (subMethod)
            {      
                // 删除用户
                case 139269:
                    deviceID = ((GARNEMEX_UCFG_User)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_UCFG_User))).sId;
                    m_globalParam.cuToInterface.userControlResult(deviceID, subMethod, result);
                    break;

                // 添加或修改用户信息
                case 139267:
                case 139268:
                {
                    GARNEMEX_UCFG_UserInfo resultUserInfo = (GARNEMEX_UCFG_UserInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_UCFG_UserInfo));
                    deviceID = resultUserInfo.sId;
                    // On success, the user model is updated from the raw usrData before the
                    // interface callback runs.
                    if (result == 0)
                    {
                        m_globalParam.userGroupInfo.onAddOrModUserInfoSuccess(session, usrData);
                    }

                    m_globalParam.cuToInterface.userControlResult(deviceID, subMethod, result);
                    // pResource is freed on both outcomes, after onAddOrModUserInfoSuccess has
                    // received usrData, which refers to it.
                    Marshal.FreeHGlobal(resultUserInfo.pResource);
                }
                break;

                // 修改用户密码
                case 139270:
                    deviceID = ((GARNEMEX_UCFG_ModPasswd)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_UCFG_ModPasswd))).sId;
                    m_globalParam.cuToInterface.userControlResult(deviceID, subMethod, result);
                    break;

                // 删除用户组
                case 139266:
                    deviceID = ((GARNEMEX_UCFG_UserGroup)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_UCFG_UserGroup))).sId;
                    m_globalParam.cuToInterface.groupControlResult(deviceID, subMethod, result);
                    break;

                // 添加或修改用户组
                case 139264:
                case 139265:
                {
                    GARNEMEX_UCFG_UserGroupInfo resultGroupInfo = (GARNEMEX_UCFG_UserGroupInfo)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_UCFG_UserGroupInfo));
                    deviceID = resultGroupInfo.sId;
                    if (result == 0)
                    {
                        // On success, the group model is updated from usrData before the interface
                        // callback runs.
                        m_globalParam.userGroupInfo.onAddOrModeGroupInfoSuccess(session, usrData);
                    }

                    m_globalParam.cuToInterface.groupControlResult(deviceID, subMethod, result);
                    // pResource is freed on both outcomes, after the group model has consumed
                    // usrData.
                    Marshal.FreeHGlobal(resultGroupInfo.pResource);
                }
                break;

                default:
                    break;
            }

            return deviceID;
        }

        private void OnControlResult(IntPtr session, IntPtr pCommand, IntPtr pEvent)
        {
            // Both structs are copied out of native memory on the callback thread. The work posted
            // later uses these copies instead of pCommand and pEvent.
            GARNEMEX_Command command = (GARNEMEX_Command)Marshal.PtrToStructure(pCommand, typeof(GARNEMEX_Command));
            GARNEMEX_Event_SessionCmd theCmd = (GARNEMEX_Event_SessionCmd)Marshal.PtrToStructure(pEvent, typeof(GARNEMEX_Event_SessionCmd));

            object pCommandData = null;
            // pUserData carries an integer tag. If PlugManage.GetPlug finds a plug-in for that
            // tag, the raw event goes to the main form and none of the handling below runs.
            int index = (int)command.pUserData;
            GlobalParam m_param = GlobalParam.GetInstance();
            if (m_param != null)
            {
                spPlugInterrelate.PlugInterface plug = null;
                if (m_param.mainForm.PlugManage.GetPlug(index, out plug))
                {
                    m_globalParam.mainForm.OnGARNEMEXQueryControlEvent(session, pCommand, pEvent);
                    return;
                }
            }

            pCommandData = null;
            // The sub-method decides which extra payload becomes pCommandData. For sub-methods not
            // listed, it stays null.
            switch (command.iSubMethod)
            {
                // 邀请参会
                case 140800:
                    // Participator info is read only on success, following stContent.pNext to a
                    // GARNEMEX_CmdMsgContent and then its pData.
                    if (BVSDKAdapter.SUCCEEDED(theCmd.iResult))
                    {
                        GARNEMEX_CmdMsgContent tmpStMsg = (GARNEMEX_CmdMsgContent)Marshal.PtrToStructure(theCmd.stContent.pNext, typeof(GARNEMEX_CmdMsgContent));
                        pCommandData = (GARNEMEX_Conf_Participator_Info)Marshal.PtrToStructure(tmpStMsg.pData, typeof(GARNEMEX_Conf_Participator_Info));
                    }
                    break;

                case 65542:
                    // The data count is passed as a boxed int instead of a struct.
                    pCommandData = command.stMsgContent.iDataCount;
                    break;

                case 140832:
                    pCommandData = theCmd.stContent;
                    break;

                case BVSDKAdapter.GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE:
                case 131084:
                    {
                        var req = (GARNEMEX_PUCFG_OpenDialog)Marshal.PtrToStructure(command.stMsgContent.pData, typeof(GARNEMEX_PUCFG_OpenDialog));
                        // The reply's payload is read only when its pointer is non-zero; otherwise
                        // pCommandData stays null.
                        if (theCmd.stContent.pData != IntPtr.Zero)
                        {
                            pCommandData = (GARNEMEX_PUCFG_OpenDialog)Marshal.PtrToStructure(theCmd.stContent.pData, typeof(GARNEMEX_PUCFG_OpenDialog));
                        }
                    }
                    break;

                // 应答黑白名单客户端列表获取
                case 143617:
                    // The black and white list is read only when the reply carries data.
                    if ((IntPtr)0 != theCmd.stContent.pData)
                    {
                        pCommandData = (GARNEMEX_CMSCFG_BWList)Marshal.PtrToStructure(theCmd.stContent.pData, typeof(GARNEMEX_CMSCFG_BWList));
                    }
                    break;

                default:
                    break;
            }
            // BeginInvoke needs a created window handle. When the form is null or has no handle
            // yet, the result is dropped. The delegate is created once and then reused.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == deleControlResult)
                {
                    deleControlResult = new OnControl(procControlResult);
                }
                // BeginInvoke queues procControlResult on the form's thread and returns without
                // waiting. The array order must match that method's parameters.
                m_globalParam.mainForm.BeginInvoke(deleControlResult, new Object[] { session, command.szTargetID, command.iTargetIndex, command.iSubMethod, theCmd.iResult, command.pUserData, pCommandData });
            }
        }

        // 云台预置点参数处理过程
        private void procPuPtzAttr(IntPtr session,string puId,int ptzIndex,GARNEMEX_PUCFG_PTZAttr ptzAttr,bool usrCtrlData)
        {
            // Returns silently when there is no default session or the puId is unknown, so no PTZ
            // object is created.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            CuSession.Pu tmpPu = m_globalParam.garnemexSession.getPu(session, puId);
            if (null == tmpPu)
            {
                return;
            }

            PuPtz ptz = null;
            // 遍历确定当前前端是否已有该云台资源，否则新生成一个云台资源
            for (int i = 0; i < tmpPu.ptzInfo.deviceInfo.Count; ++i)
            {
                // Looks up an existing PTZ resource by ptzIndex; the first match is reused.
                PuPtz itemPtz = (PuPtz)tmpPu.ptzInfo.deviceInfo[i];
                if (ptzIndex == itemPtz.ptzIndex)
                {
                    ptz = itemPtz;
                    break;
                }
            }
            // 没找到该云台资源，新生成一个云台资源
            if(null == ptz)
            {
                // A PTZ index not seen before gets a new PuPtz, which is registered on the device
                // so later updates find it.
                ptz = new PuPtz(tmpPu, ptzIndex);
                tmpPu.ptzInfo.deviceInfo.Add(ptz);
            }

            // 设置云台支持的协议
            ptz.supportProtocol.Clear();
            // Each non-zero entry of iPTZProtocolAll becomes a SupportProto that keeps its array
            // position, so the indexes can have gaps. For example, 5, 0, 7 gives (0, 5) and (2,
            // 7).
            for (int i = 0; i < ptzAttr.iPTZProtocolAll.Length; ++i )
            {
                if (ptzAttr.iPTZProtocolAll[i] != 0)
                {
                    PuPtz.SupportProto proto = new PuPtz.SupportProto();
                    proto.index = i;
                    proto.protocol = ptzAttr.iPTZProtocolAll[i];
                    ptz.supportProtocol.Add(proto);
                }
            }
            // 设置云台当前协议（由于前端可能设置多种协议，但是只能同时处理一总协议，这里根据需要设置前端设备的协议）
            ptz.protocol = ptzAttr.iPTZProtocolAll[ptzAttr.iPTZProtocolIndex];

            // 设置云台的485地址
            ptz.address485 = ptzAttr.iAddress;

            // 设置云台的232参数
            ptz.dataBit = ptzAttr.stRS232.iDataBit;
            ptz.stopBit = ptzAttr.stRS232.iStopBit;
            ptz.parity = ptzAttr.stRS232.iParity;
            ptz.baudRate = ptzAttr.stRS232.iBaudRate;
            ptz.flowControl = ptzAttr.stRS232.iFlowControl;

            // 如果是操作自己的请求，不用处理预置点和巡航线
            if (!usrCtrlData)
            {
                // When the data did not come from this client's own request, presets and cruise
                // lines are rebuilt from scratch.
                ptz.presetArray.Clear();
                ptz.cruiseLineArray.Clear();
                // Reads szPreset until the first iIndex of -1. When the same index appears twice,
                // only its first occurrence is kept.
                for (int i = 0; i < ptzAttr.szPreset.Length; ++i)
                {
                    GARNEMEX_PUCFG_Preset itemPreset = ptzAttr.szPreset[i];
                    if (-1 == itemPreset.iIndex)
                        break;
                    // first stays true only if no preset already collected has this index. The
                    // scan does not break early, so it checks the whole list.
                    bool first = true;
                    foreach (PuPresetPoint item in ptz.presetArray)
                    {
                        if (item.index == itemPreset.iIndex)
                        {
                            first = false;
                        }
                    }
                    if (first)
                    {
                        PuPresetPoint newPreset = new PuPresetPoint(ptz, itemPreset.szPreset, itemPreset.iIndex);
                        ptz.presetArray.Add(newPreset);
                    }
                }
                // 云台资源中建立巡航线数组
                for (int i = 0; i < 32 && -1 != ptzAttr.stCruise[i].iIndex; ++i)
                {
                    // At most 32 cruise lines are read, stopping at the first iIndex of -1. A
                    // repeated line index is skipped.
                    bool first = true;
                    foreach (PuCruiseLine item in ptz.cruiseLineArray)
                    {
                        if (item.index == ptzAttr.stCruise[i].iIndex)
                        {
                            first = false;
                        }
                    }
                    if (first)
                    {
                        PuCruiseLine tmpCruiseLine = new PuCruiseLine(ptz, ptzAttr.stCruise[i].iIndex, ptzAttr.stCruise[i].szName);
                        // Each line takes at most 32 points, stopping at the first iPreset of -1.
                        // A point's index is its position in the line.
                        for (int j = 0; j < 32 && -1 != ptzAttr.stCruise[i].stPoints[j].iPreset; ++j)
                        {
                            PuCruisePoint tmpCruisePoint = new PuCruisePoint();
                            tmpCruisePoint.index = j;
                            tmpCruisePoint.presetIdx = ptzAttr.stCruise[i].stPoints[j].iPreset;
                            tmpCruisePoint.speed = ptzAttr.stCruise[i].stPoints[j].iSpeed;
                            tmpCruisePoint.duration = ptzAttr.stCruise[i].stPoints[j].iDuration;
                            tmpCruiseLine.cruisePoints.Add(tmpCruisePoint);
                        }
                        ptz.cruiseLineArray.Add(tmpCruiseLine);
                        // These assignments run only for newly added lines. With no lines at all,
                        // or an active ID that matches none, currentCruise keeps its earlier
                        // value.
                        if (-1 == ptzAttr.iActiveCruiseID)
                        {
                            ptz.currentCruise = null;
                        }
                        else if (ptzAttr.iActiveCruiseID == tmpCruiseLine.index)
                        {
                            ptz.currentCruise = tmpCruiseLine;
                        }
                    }
                }
            }

            // Marks the PTZ as filled and notifies the interface on both branches, including when
            // presets were left untouched.
            ptz.hasValue = true;
            m_globalParam.cuToInterface.onGetPTZInfo(ptz);
        }

        /// <summary>
        /// Copies the attribute struct from ptzAttrPtr on the calling thread, then posts
        /// procPuPtzAttr with usrCtrlData false, so presets and cruise lines are rebuilt. Nothing
        /// is posted if the main form has no handle.
        /// </summary>
        public void OnGetPuPtzAttr(IntPtr session, string puId, int ptzIndex, IntPtr ptzAttrPtr)
        {
            GARNEMEX_PUCFG_PTZAttr ptzAttr = (GARNEMEX_PUCFG_PTZAttr)Marshal.PtrToStructure(ptzAttrPtr, typeof(GARNEMEX_PUCFG_PTZAttr));

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (null == delePuPtzAttr)
                {
                    delePuPtzAttr = new OnPuPtzAttr(procPuPtzAttr);
                }
                m_globalParam.mainForm.BeginInvoke(delePuPtzAttr, new Object[] { session, puId, ptzIndex, ptzAttr, false });
            }
        }

        // 失败命令处理
        private void procQueryResultFailed(IntPtr session, string puId, int device, int subMethod, int result, IntPtr usrData)
        {
            // Returns before sendDone and any reporting when there is no default session.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The command sender is told the pending command is done before the failure is
            // described or reported.
            m_globalParam.netCmdSender.sendDone(null);
            // Builds one line with the target, the sub-method name and the result text, and
            // reports it for every sub-method, listed or not.
            string tmp = MultiLanguage.ConvertString("SHOW_BOX_MSG", "TARGET", "目标: ") + puId
                        + "  " + MultiLanguage.ConvertString("SHOW_BOX_MSG", "COMMAND", "   命令: ") + BVSDKAdapter.ConvertSubMethodToString(subMethod, BVSDKAdapter.EDifVideoAudio.UNKOWN)
                        + "  " + MultiLanguage.ConvertString("SHOW_BOX_MSG", "RESULT", "   结果: ") + BVSDKAdapter.ConvertResultToString(result, BVSDKAdapter.EScenes.COMMON);
            m_globalParam.cuToInterface.queryResultDescribe(tmp);

            // subMethod decides which id and payload go to queryResultFailed. Unlisted codes get
            // only the description line above.
            switch (subMethod)
            {
                // 前端设备、用户组列表、用户列表相关
                case 16:
                case 4096:
                case 4098:
                case 65536:
                    m_globalParam.cuToInterface.queryResultFailed(session, puId, device, subMethod, result, null);
                    break;

                case 4097:                // 获取用户组信息
                    {
                        // A zero usrData skips the report for this case altogether.
                        if (usrData == (IntPtr)0)
                            break;

                        GARNEMEX_UCFG_UserGroup grpGrp = (GARNEMEX_UCFG_UserGroup)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_UCFG_UserGroup));

                        // Reports the group's sId in place of puId, then frees usrData, so the
                        // pointer must not be used after this call.
                        m_globalParam.cuToInterface.queryResultFailed(session, grpGrp.sId, device, subMethod, result, null);

                        Marshal.FreeHGlobal(usrData);
                    }
                    break;

                case 4099:                // 获取用户信息
                    {
                        if (usrData == (IntPtr)0)
                            break;

                        GARNEMEX_UCFG_User grpGrp = (GARNEMEX_UCFG_User)Marshal.PtrToStructure(usrData, typeof(GARNEMEX_UCFG_User));

                        // Reports the user's sId in place of puId, then frees usrData.
                        m_globalParam.cuToInterface.queryResultFailed(session, grpGrp.sId, device, subMethod, result, null);

                        Marshal.FreeHGlobal(usrData);
                    }
                    break;

                case 18:
                    m_globalParam.cuToInterface.queryResultFailed(session, puId, device, subMethod, result, null);
                    break;


                case 6144:                  // 搜索文件

                    if (usrData == (IntPtr)0)
                        break;

                    // 触发认为已经得到前端设备所有录像文件信息，通知上层
                    int tmpinfo = UserDataToInt(usrData);
                    SearchCommon.SearchUserData userD;
                    object outValue = null;
                    if (tmpinfo < 0)
                    {
                        outValue = SearchFile.GetUserDataByIndex(tmpinfo, true);
                    }
                    if (outValue == null)
                    {
                        userD = (SearchCommon.SearchUserData)Marshal.PtrToStructure(usrData, typeof(SearchCommon.SearchUserData));
                    }
                    else
                    {
                        userD = (SearchCommon.SearchUserData)outValue;
                    }

                    // Search types 6 and 8 produce no failure report. Type 1 passes the struct
                    // along, and any other type passes null.
                    if(userD.stSearchInfo.iType !=6
                        && userD.stSearchInfo.iType !=8)
                    {
                        if (userD.stSearchInfo.iType == 1)
                            m_globalParam.cuToInterface.queryResultFailed(session, puId, device, subMethod, result, userD);
                        else
                            m_globalParam.cuToInterface.queryResultFailed(session, puId, device, subMethod, result, null);
                    }



                    // The buffers are freed only when the struct was read from usrData itself. An
                    // entry returned by the lookup owns no buffers here.
                    if (null == outValue && usrData != (IntPtr)0)
                    {
                        if (userD.pData != (IntPtr)0)
                        {
                            Marshal.FreeHGlobal(userD.pData);
                        }
                        Marshal.FreeHGlobal(usrData);
                    }
                    break;

                case 4102:
                    // This case passes the raw usrData pointer on and does not free it.
                    m_globalParam.cuToInterface.queryResultFailed(session, puId, device, subMethod, result, usrData);
                    break;

                case 65562:
                    // Like 4102, this case forwards the pointer unchanged.
                    m_globalParam.cuToInterface.queryResultFailed(session, puId, device, subMethod, result, usrData);
                    break;

                default:
                    break;
            }
        }
    }
}
