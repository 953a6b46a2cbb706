/*
 * Turns native session-command results and protobuf responses into the plugin's managed device,
 * channel and user objects, then raises listener events carrying them. Native results enter
 * through ParserGARNEMEXCmdData, which marshals the command and event structures and passes only
 * query commands on to ParserSubmetData; that method checks the result code and dispatches by
 * sub-method to parsers that walk unmanaged arrays. Protobuf responses enter through
 * OnResponseProtobuf, which may refresh devices through mParsePuList2 or m_hand_pu and then hands
 * every response to ParseProtobufData. The methods share the session reached through GlobalParam's
 * main form, look up or create entities in its managers, fill them through reflective "Set" calls,
 * and tag events with the request's user data as the hash code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GARNEMEX.PUConfig;
using GARNEMEX.Search;
using DebugException;
using InvokeMember;
using LogUtility;
using SelraRix;
using static SelraRix.SessionEventHandler;
using SpProtoBuf;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;
namespace spPlugInterrelate
{
	/// <summary>
	/// Holds only static methods and no fields; all shared state is the session reached through the
	/// GlobalParam singleton.
	/// </summary>
	internal class ConvertAssist
	{
		/// <summary>
		/// pCommand and pEvent must point to native memory laid out as GARNEMEX_Command and
		/// GARNEMEX_Event_SessionCmd; PtrToStructure copies both into managed structs before
		/// anything else reads them. Only the query main method leads to further parsing. Control,
		/// subscribe and reserved commands are accepted and ignored, the unknown method is logged
		/// at debug level, and any other value is logged as an error together with the raw iMethod.
		/// </summary>
		public static void ParserGARNEMEXCmdData(IntPtr session, IntPtr pCommand, IntPtr pEvent)
		{
			GARNEMEX_Command garneMex_Command = (GARNEMEX_Command)Marshal.PtrToStructure(pCommand, typeof(GARNEMEX_Command));
			GARNEMEX_Event_SessionCmd sessionCommand = (GARNEMEX_Event_SessionCmd)Marshal.PtrToStructure(pEvent, typeof(GARNEMEX_Event_SessionCmd));
			GARNEMEXOnCmdEntityCmd garneMexOnCmdEntityCmd = new GARNEMEXOnCmdEntityCmd();
			garneMexOnCmdEntityCmd.MainMethod = (GARNEMEXCmdMainMthod)garneMex_Command.iMethod;
			garneMexOnCmdEntityCmd.SubMethod = (GARNEMEXCmdSubMethod)garneMex_Command.iSubMethod;
			garneMexOnCmdEntityCmd.TargetID = garneMex_Command.szTargetID;
			garneMexOnCmdEntityCmd.TargetIndex = garneMex_Command.iTargetIndex;
			garneMexOnCmdEntityCmd.TimeOut = garneMex_Command.iTimeOut;
			// The command's pUserData is carried as an int; the sub-parsers make the same cast
			// when they set event hash codes.
			garneMexOnCmdEntityCmd.UserData = (int)garneMex_Command.pUserData;
			// The position of the default label does not affect matching in a C# switch, so the
			// three cases listed after it still end without action.
			switch (garneMexOnCmdEntityCmd.MainMethod)
			{
			case GARNEMEXCmdMainMthod.GARNEMEX_METHOD_UNKNOWN:
				Logger.Debug("\u672a\u77e5\u4e3b\u547d\u4ee4");
				break;
			case GARNEMEXCmdMainMthod.GARNEMEX_METHOD_QUERY:
				ParserSubmetData(garneMexOnCmdEntityCmd, session, garneMex_Command, sessionCommand);
				break;
			default:
				Logger.Error("\u9519\u8bef\u4e3b\u547d\u4ee4:" + garneMexOnCmdEntityCmd.MainMethod.ToString() + "  " + garneMex_Command.iMethod);
				break;
			case GARNEMEXCmdMainMthod.GARNEMEX_METHOD_CONTROL:
			case GARNEMEXCmdMainMthod.GARNEMEX_METHOD_SUBSCRIBE:
			case GARNEMEXCmdMainMthod.GARNEMEX_METHOD_RESERVED:
				break;
			}
		}

		/// <summary>
		/// Maps the native iResult onto ResultValue and goes on only when it is zero or one of the
		/// IGNORE, PENDING and CONTINUE results. Any other result code ends the call silently, with
		/// no log entry and no event.
		/// </summary>
		private static void ParserSubmetData(GARNEMEXOnCmdEntityCmd garnemexCmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
			GARNEMEXOnCmdEntityData garneMexOnCmdEntityData = new GARNEMEXOnCmdEntityData();
			garneMexOnCmdEntityData.ResultCode = (ResultValue)sessionCmd.iResult;
			garneMexOnCmdEntityData.Percent = sessionCmd.iPercent;
			// Example: a result of 0 reaches the sub-method switch; a code that is none of these
			// four values returns before any parser runs.
			if ((int)garneMexOnCmdEntityData.ResultCode == 0 || garneMexOnCmdEntityData.ResultCode == ResultValue.GARNEMEX_RESULT_S_IGNORE || garneMexOnCmdEntityData.ResultCode == ResultValue.GARNEMEX_RESULT_S_PENDING || garneMexOnCmdEntityData.ResultCode == ResultValue.GARNEMEX_RESULT_S_CONTINUE)
			{
				// The sub-method chooses which parser reads stContent.pData, so the native payload
				// must match the struct that parser expects. Unknown and unlisted sub-methods are
				// only logged.
				switch (garnemexCmd.SubMethod)
				{
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_UNKNOWN:
					Logger.Debug("\u672a\u77e5\u5b50\u547d\u4ee4UnKnown");
					break;
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_PU_LIST:
					ParserPuList(garnemexCmd, sessionHandle, command, sessionCmd);
					break;
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_SEARCH_LIST:
					ParserPuListOfSearch(garnemexCmd, sessionHandle, command, sessionCmd);
					break;
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_PU_DEVICEINFO:
					ParserPuDeviceInfo(garnemexCmd, sessionHandle, command, sessionCmd);
					break;
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_PU_ALERTIN:
					ParserAlertInData(garnemexCmd, sessionHandle, command, sessionCmd);
					break;
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_NRU_LIST:
					ParserNruList(garnemexCmd, sessionHandle, command, sessionCmd);
					break;
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_USER_GROUPLIST:
					ParserUserGroupList(garnemexCmd, sessionHandle, command, sessionCmd);
					break;
				case GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_USER_USERLIST:
					ParserUserList(garnemexCmd, sessionHandle, command, sessionCmd);
					break;
				default:
					Logger.Debug("\u672a\u77e5\u5b50\u547d\u4ee4");
					break;
				}
			}
		}

		/// <summary>
		/// data is first parsed as a LayerResponse envelope, and its Payload is parsed a second
		/// time into a type chosen by the (method, submethod) pair. A negative iResult is logged as
		/// an error and skips the entity updates, but the response still goes to ParseProtobufData
		/// afterwards, so listeners also receive failures.
		/// </summary>
		public static void OnResponseProtobuf(int method, int submethod, int customMethod, byte[] data)
		{
			ManagedLayer.LayerResponse layerResponse = Help.ParseFromArray<ManagedLayer.LayerResponse>(data);
			if (layerResponse.iResult >= 0)
			{
				// For this pair the payload is a Search_Response; only search info of type 6
				// updates devices, and all other types are only forwarded below.
				if (method == 1 && submethod == 6144)
				{
					Search_Response search_Response = Help.ParseFromArray<Search_Response>(layerResponse.Payload);
					if (6 == search_Response.stSearchInfo.iType)
					{
						// The UserData of the original request becomes the hash code of the
						// device-list event, so the requester can match the reply.
						mParsePuList2(search_Response, layerResponse.request.UserData);
					}
				}
				// For this pair the payload is a single PUChannelInfo. It is copied field by field
				// into a Search_PUList so that m_hand_pu can apply the same update path that
				// search results use.
				if (method == 524290 && submethod == 65537)
				{
					PUChannelInfo puinfo = Help.ParseFromArray<PUChannelInfo>(layerResponse.Payload);
					GARNEMEXSession garneMexSession = GlobalParam.GetInstance().mainForm.GarnemexSession as GARNEMEXSession;
					Search_PUList search_PUList = new Search_PUList();
					search_PUList.iAlertInCount = puinfo.iAlertInCount;
					search_PUList.iAlertOutCount = puinfo.iAlertOutCount;
					search_PUList.iAudioInCount = puinfo.iAudioInCount;
					search_PUList.iAudioOutCount = puinfo.iAudioOutCount;
					search_PUList.iAVCount = puinfo.iAVCount;
					search_PUList.iBootDuration = puinfo.iBootDuration;
					search_PUList.iGPSCount = puinfo.iGPSCount;
					search_PUList.iLatitude = puinfo.iLatitude;
					search_PUList.iLongitude = puinfo.iLongitude;
					search_PUList.iOnlineStatus = puinfo.iOnlineStatus;
					search_PUList.iOnlineThrough = puinfo.iOnlineThrough;
					search_PUList.iPTZCount = puinfo.iPTZCount;
					search_PUList.iSerialPortCount = puinfo.iSerialPortCount;
					search_PUList.iStorageCount = puinfo.iStorageCount;
					search_PUList.iStreamPathWay = puinfo.iStreamPathWay;
					search_PUList.iVideoInCount = puinfo.iVideoInCount;
					search_PUList.stBootTime = puinfo.stBootTime;
					search_PUList.stIPAddr = puinfo.stIPAddr;
					search_PUList.stOnlineTime = puinfo.stOnlineTime;
					search_PUList.szID = puinfo.szID;
					search_PUList.szPUName = puinfo.szPUName;
					// The channels are appended to the new object's channel list, so it ends up
					// holding exactly the channels in puinfo.
					search_PUList.pChannel.AddRange(puinfo.pChannel);
					// m_hand_pu adds the device to this list, but no list event is raised on this
					// path; the only effect is the updated device in PuManage.
					List<IBVCUPu> list = new List<IBVCUPu>();
					m_hand_pu(garneMexSession, search_PUList, list);
				}
			}
			else
			{
				Logger.Error(string.Format("method: {0} submethod: {1} fail {2}", method, submethod, layerResponse.iResult));
			}
			// Runs for every response, successful or not, and after any entity update, so
			// listeners that get the raw data already see the refreshed devices.
			ParseProtobufData(method, submethod, customMethod, layerResponse, data);
		}

		/// <summary>
		/// Walks iDataCount records from pData; a count of zero reads no memory.
		/// </summary>
		private static void ParserNruList(GARNEMEXOnCmdEntityCmd garnemexCmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
			IntPtr intPtr = sessionCmd.stContent.pData;
			for (int i = 0; i < sessionCmd.stContent.iDataCount; i++)
			{
				_ = (GARNEMEX_NRUCFG_NRUItem)Marshal.PtrToStructure(intPtr, typeof(GARNEMEX_NRUCFG_NRUItem));
				// The pointer advances by the size of GARNEMEX_NRUCFG_NRUInfo while each element is
				// read as GARNEMEX_NRUCFG_NRUItem, so the stride follows the Info layout; any change
				// to either struct changes where items after the first are read. The read result
				// is discarded.
				intPtr += Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_NRUInfo));
			}
		}

		/// <summary>
		/// The command's target ID and index select the device and its alert input. The device is
		/// looked up by ID, or created and added to PuManage if missing. The alert input is updated
		/// only if AlertInManage already holds that index. An entry of INVALID type is replaced by
		/// a typed object chosen by the native iAlertInType; an entry that is already typed is
		/// updated in place from pAlertData. Whenever entity2 ends up non-null, an event carrying
		/// it is raised.
		/// </summary>
		private static void ParserAlertInData(GARNEMEXOnCmdEntityCmd cmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
			string szTargetID = command.szTargetID;
			int iTargetIndex = command.iTargetIndex;
			// The alert-in header is read before the GlobalParam null check, so pData must point
			// to a valid GARNEMEX_PUCFG_AlertIn even when the method then returns early.
			GARNEMEX_PUCFG_AlertIn garneMex_PUCFG_AlertIn = (GARNEMEX_PUCFG_AlertIn)Marshal.PtrToStructure(sessionCmd.stContent.pData, typeof(GARNEMEX_PUCFG_AlertIn));
			GlobalParam instance = GlobalParam.GetInstance();
			if (instance == null)
			{
				return;
			}
			IBVCUSession garnemexSession = instance.mainForm.GarnemexSession;
			IBVCUPu entity = null;
			// A newly created device is added without a Set call, so its ID and name are not
			// filled from this data.
			if (!garnemexSession.PuManage.Get(szTargetID, out entity))
			{
				entity = new GARNEMEXPu(garnemexSession);
				Logger.Debug(string.Format("add pudevice [{0}]", szTargetID));
				InvokeUity.InvockFunction(garnemexSession.PuManage, "Add", new object[1] { entity });
			}
			IBVCUAlertIn entity2 = null;
			if (entity.AlertInManage.Get(iTargetIndex, out entity2))
			{
				// The typed replacement is given to the event but is not added to AlertInManage
				// here, so the manager keeps its existing entry for this index.
				if (entity2.AlertInType == GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_INVALID)
				{
					// For -1 only a message is logged; entity2 stays the existing entry and is
					// still sent in the event below.
					switch (garneMex_PUCFG_AlertIn.iAlertInType)
					{
					case -1:
						DebugUtility.Debug("\u6307\u5411\u6709\u6548\u6570\u636e, \u65e0\u6548\u5904\u8b66\u8f93\u5165\u7c7b\u578b");
						break;
					case 0:
					{
						GARNEMEXAlertInNormal garneMexAlertInNormal = new GARNEMEXAlertInNormal(entity);
						GARNEMEX_PUCFG_AlertIn_Normal garneMex_PUCFG_AlertIn_Normal = (GARNEMEX_PUCFG_AlertIn_Normal)Marshal.PtrToStructure(garneMex_PUCFG_AlertIn.pAlertData, typeof(GARNEMEX_PUCFG_AlertIn_Normal));
						// The replacement takes over the existing entry's handle and event
						// listener. The normal type always passes false for its enabled flag and
						// converts bType to an alarm mode.
						InvokeUity.InvockFunction(garneMexAlertInNormal, "Set", new object[6]
						{
							iTargetIndex,
							entity2.Handle,
							false,
							entity2.EventListener,
							(GARNEMEXAlartMode)garneMex_PUCFG_AlertIn_Normal.bType,
							garneMex_PUCFG_AlertIn_Normal.iInterval
						});
						entity2 = garneMexAlertInNormal;
						break;
					}
					case 1:
					{
						GARNEMEXAlertInTemperature garneMexAlertInTemperature = new GARNEMEXAlertInTemperature(entity);
						GARNEMEX_PUCFG_AlertIn_Temperature garneMex_PUCFG_AlertIn_Temperature = (GARNEMEX_PUCFG_AlertIn_Temperature)Marshal.PtrToStructure(garneMex_PUCFG_AlertIn.pAlertData, typeof(GARNEMEX_PUCFG_AlertIn_Temperature));
						// Readings are scaled by 1000: an iCurTemperature of 25500 becomes 25.5,
						// and an iMaxTemperature of -5000 becomes -5.0.
						InvokeUity.InvockFunction(garneMexAlertInTemperature, "Set", new object[8]
						{
							iTargetIndex,
							entity2.Handle,
							garneMex_PUCFG_AlertIn_Temperature.bEnable == 1,
							entity2.EventListener,
							(double)garneMex_PUCFG_AlertIn_Temperature.iCurTemperature / 1000.0,
							(double)garneMex_PUCFG_AlertIn_Temperature.iMaxTemperature / 1000.0,
							(double)garneMex_PUCFG_AlertIn_Temperature.iMinTemperature / 1000.0,
							garneMex_PUCFG_AlertIn_Temperature.iDelay
						});
						entity2 = garneMexAlertInTemperature;
						break;
					}
					case 2:
					{
						GARNEMEXAlertInVoltage garneMexAlertInVoltage = new GARNEMEXAlertInVoltage(entity);
						GARNEMEX_PUCFG_AlertIn_Voltage garneMex_PUCFG_AlertIn_Voltage = (GARNEMEX_PUCFG_AlertIn_Voltage)Marshal.PtrToStructure(garneMex_PUCFG_AlertIn.pAlertData, typeof(GARNEMEX_PUCFG_AlertIn_Voltage));
						// Voltage uses the same scaling: an iCurVoltage of 12000 becomes 12.0 and
						// 3300 becomes 3.3.
						InvokeUity.InvockFunction(garneMexAlertInVoltage, "Set", new object[8]
						{
							iTargetIndex,
							entity2.Handle,
							garneMex_PUCFG_AlertIn_Voltage.bEnable == 1,
							entity2.EventListener,
							(double)garneMex_PUCFG_AlertIn_Voltage.iCurVoltage / 1000.0,
							(double)garneMex_PUCFG_AlertIn_Voltage.iMaxVoltage / 1000.0,
							(double)garneMex_PUCFG_AlertIn_Voltage.iMinVoltage / 1000.0,
							garneMex_PUCFG_AlertIn_Voltage.iDelay
						});
						entity2 = garneMexAlertInVoltage;
						break;
					}
					default:
						DebugUtility.Debug("\u9519\u8bef\u5904\u8b66\u8f93\u5165\u7c7b\u578b" + garneMex_PUCFG_AlertIn.iAlertInType.ToString());
						break;
					}
				}
				else
				{
					// Typed entries are updated through their own Set. The type pattern guards
					// against an AlertInType that does not match the object's class; on a
					// mismatch, or for a type not listed here, nothing is updated but the event is
					// still raised.
					switch (entity2.AlertInType)
					{
					case GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_NORMAL:
						if (entity2 is GARNEMEXAlertInNormal garneMexAlertInNormal2)
						{
							GARNEMEX_PUCFG_AlertIn_Normal garneMex_PUCFG_AlertIn_Normal2 = (GARNEMEX_PUCFG_AlertIn_Normal)Marshal.PtrToStructure(garneMex_PUCFG_AlertIn.pAlertData, typeof(GARNEMEX_PUCFG_AlertIn_Normal));
							InvokeUity.InvockFunction(garneMexAlertInNormal2, "Set", new object[6]
							{
								iTargetIndex,
								entity2.Handle,
								false,
								entity2.EventListener,
								(GARNEMEXAlartMode)garneMex_PUCFG_AlertIn_Normal2.bType,
								garneMex_PUCFG_AlertIn_Normal2.iInterval
							});
						}
						break;
					case GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_TEMPERATURE:
						if (entity2 is GARNEMEXAlertInTemperature garneMexAlertInTemperature2)
						{
							GARNEMEX_PUCFG_AlertIn_Temperature garneMex_PUCFG_AlertIn_Temperature2 = (GARNEMEX_PUCFG_AlertIn_Temperature)Marshal.PtrToStructure(garneMex_PUCFG_AlertIn.pAlertData, typeof(GARNEMEX_PUCFG_AlertIn_Temperature));
							InvokeUity.InvockFunction(garneMexAlertInTemperature2, "Set", new object[8]
							{
								iTargetIndex,
								entity2.Handle,
								garneMex_PUCFG_AlertIn_Temperature2.bEnable == 1,
								entity2.EventListener,
								(double)garneMex_PUCFG_AlertIn_Temperature2.iCurTemperature / 1000.0,
								(double)garneMex_PUCFG_AlertIn_Temperature2.iMaxTemperature / 1000.0,
								(double)garneMex_PUCFG_AlertIn_Temperature2.iMinTemperature / 1000.0,
								garneMex_PUCFG_AlertIn_Temperature2.iDelay
							});
						}
						break;
					case GARNEMEXAlertInType.GARNEMEX_ALERTIN_TYPE_VOLTAGE:
						if (entity2 is GARNEMEXAlertInVoltage garneMexAlertInVoltage2)
						{
							GARNEMEX_PUCFG_AlertIn_Voltage garneMex_PUCFG_AlertIn_Voltage2 = (GARNEMEX_PUCFG_AlertIn_Voltage)Marshal.PtrToStructure(garneMex_PUCFG_AlertIn.pAlertData, typeof(GARNEMEX_PUCFG_AlertIn_Voltage));
							// garneMexAlertInVoltage2 is the same object as entity2, so its Handle
							// is the same value that the other branches pass.
							InvokeUity.InvockFunction(garneMexAlertInVoltage2, "Set", new object[8]
							{
								iTargetIndex,
								garneMexAlertInVoltage2.Handle,
								garneMex_PUCFG_AlertIn_Voltage2.bEnable == 1,
								entity2.EventListener,
								(double)garneMex_PUCFG_AlertIn_Voltage2.iCurVoltage / 1000.0,
								(double)garneMex_PUCFG_AlertIn_Voltage2.iMaxVoltage / 1000.0,
								(double)garneMex_PUCFG_AlertIn_Voltage2.iMinVoltage / 1000.0,
								garneMex_PUCFG_AlertIn_Voltage2.iDelay
							});
						}
						break;
					}
				}
			}
			else
			{
				// The index is not in AlertInManage, so entity2 stays null and no event is raised.
				DebugUtility.Debug("\u610f\u5916\u60c5\u51b5\uff0c\u5904\u8b66\u7c7b\u578b\u5df2\u5728\u83b7\u5f97\u8bbe\u5907\u4fe1\u606f\u65f6\u6dfb\u52a0");
			}
			// Mode PlugInfoIDHashCode with the command's user data as the hash code ties this
			// reply to its request. The device is the sender.
			if (entity2 != null)
			{
				GARNEMEXAlertInArgs garneMexAlertInArgs = new GARNEMEXAlertInArgs();
				garneMexAlertInArgs.AlertIn = entity2;
				garneMexAlertInArgs.Mode = TouchListenerMode.PlugInfoIDHashCode;
				garneMexAlertInArgs.HashCode = (int)command.pUserData;
				garneMexAlertInArgs.Sender = entity;
				InvokeUity.InvockFunction(entity2.EventListener, "OnEventListener", new object[1] { garneMexAlertInArgs });
			}
		}

		/// <summary>
		/// Reads a single DeviceInfo record from pData and looks up the device by its szID. A new
		/// device is first Set as offline and then added. Name and position are then refreshed for
		/// every device while its current online status is kept. Next it makes sure that
		/// placeholder alert-in, GPS and serial-port entries exist for indices 0 to count-1;
		/// entries that already exist are left as they are, and a count of zero or less adds none.
		/// It ends by raising OnPuDeviceInfoEventListener.
		/// </summary>
		private static void ParserPuDeviceInfo(GARNEMEXOnCmdEntityCmd cmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
			GARNEMEX_PUCFG_DeviceInfo garneMex_PUCFG_DeviceInfo = (GARNEMEX_PUCFG_DeviceInfo)Marshal.PtrToStructure(sessionCmd.stContent.pData, typeof(GARNEMEX_PUCFG_DeviceInfo));
			GlobalParam instance = GlobalParam.GetInstance();
			if (instance == null)
			{
				return;
			}
			// Coordinates are divided by 10,000,000 here, like the device-list paths.
			GARNEMEXPoint value = new GARNEMEXPoint((decimal)garneMex_PUCFG_DeviceInfo.iLatitude / 10000000m, (decimal)garneMex_PUCFG_DeviceInfo.iLongitude / 10000000m);
			IBVCUSession garnemexSession = instance.mainForm.GarnemexSession;
			IBVCUPu entity = null;
			if (!garnemexSession.PuManage.Get(garneMex_PUCFG_DeviceInfo.szID, out entity))
			{
				entity = new GARNEMEXPu(garnemexSession);
				InvokeUity.InvockFunction(entity, "Set", new object[4]
				{
					garneMex_PUCFG_DeviceInfo.szID,
					garneMex_PUCFG_DeviceInfo.szName,
					value,
					GARNEMEXOnLineStatus.GARNEMEX_ONLINE_STATUS_OFFLINE
				});
				InvokeUity.InvockFunction(garnemexSession.PuManage, "Add", new object[1] { entity });
			}
			// For a device created just above, entity.OnlineStatus is the offline status from the
			// first Set, so both calls leave it offline.
			InvokeUity.InvockFunction(entity, "Set", new object[4]
			{
				garneMex_PUCFG_DeviceInfo.szID,
				garneMex_PUCFG_DeviceInfo.szName,
				value,
				entity.OnlineStatus
			});
			// Placeholders get a zero handle, a false enabled flag and a null listener.
			// ParserAlertInData later replaces or updates them by index.
			for (int i = 0; i < garneMex_PUCFG_DeviceInfo.iAlertInCount; i++)
			{
				IBVCUAlertIn entity2 = null;
				if (!entity.AlertInManage.Get(i, out entity2))
				{
					entity2 = new GARNEMEXAlertIn(entity);
					InvokeUity.InvockFunction(entity2, "Set", new object[4]
					{
						i,
						IntPtr.Zero,
						false,
						null
					});
					InvokeUity.InvockFunction(entity.AlertInManage, "Add", new object[1] { entity2 });
				}
			}
			// These placeholders go into entity.GPSManage, while the list parsers store GPS
			// channels in entity.ChannelManage.GpsManage.
			for (int l = 0; l < garneMex_PUCFG_DeviceInfo.iGPSCount; l++)
			{
				IBVCUGps entity3 = null;
				if (!entity.GPSManage.Get(l, out entity3))
				{
					entity3 = new GARNEMEXGps(entity);
					InvokeUity.InvockFunction(entity3, "Set", new object[2] { l, "" });
					InvokeUity.InvockFunction(entity.GPSManage, "Add", new object[1] { entity3 });
				}
			}
			for (int m = 0; m < garneMex_PUCFG_DeviceInfo.iSerialPortCount; m++)
			{
				IBVCUTsp entity4 = null;
				if (!entity.TspManage.Get(m, out entity4))
				{
					entity4 = new GARNEMEXTsp(entity);
					InvokeUity.InvockFunction(entity4, "Set", new object[2] { m, "" });
					InvokeUity.InvockFunction(entity.TspManage, "Add", new object[1] { entity4 });
				}
			}
			GARNEMEXPuArgs garneMexPuArgs = new GARNEMEXPuArgs();
			garneMexPuArgs.Pu = entity;
			garneMexPuArgs.Sender = entity;
			garneMexPuArgs.Mode = TouchListenerMode.PlugInfoIDHashCode;
			garneMexPuArgs.HashCode = (int)command.pUserData;
			InvokeUity.InvockFunction(entity.EventListener, "OnPuDeviceInfoEventListener", new object[1] { garneMexPuArgs });
		}

		/// <summary>
		/// Copies iDataCount GARNEMEX_PUChannelInfo records, stepping by that struct's marshaled
		/// size. Each record's pChannel points to its own block of iChannelCount channel records,
		/// read with the stride of GARNEMEX_PUOneChannelInfo. All native reads happen here, before
		/// mParsePuList works on the managed PuInfo copies.
		/// </summary>
		private static void ParserPuList(GARNEMEXOnCmdEntityCmd garnemexCmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
			PuInfo[] array = new PuInfo[sessionCmd.stContent.iDataCount];
			IntPtr intPtr = sessionCmd.stContent.pData;
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new PuInfo();
				array[i].puChannelInfo = (GARNEMEX_PUChannelInfo)Marshal.PtrToStructure(intPtr, typeof(GARNEMEX_PUChannelInfo));
				// A channel count of zero gives an empty array, and pChannel is then never read.
				array[i].channels = new GARNEMEX_PUOneChannelInfo[array[i].puChannelInfo.iChannelCount];
				IntPtr intPtr2 = array[i].puChannelInfo.pChannel;
				for (int j = 0; j < array[i].channels.Length; j++)
				{
					array[i].channels[j] = (GARNEMEX_PUOneChannelInfo)Marshal.PtrToStructure(intPtr2, typeof(GARNEMEX_PUOneChannelInfo));
					intPtr2 += Marshal.SizeOf(typeof(GARNEMEX_PUOneChannelInfo));
				}
				intPtr += Marshal.SizeOf(typeof(GARNEMEX_PUChannelInfo));
			}
			mParsePuList(array, (int)command.pUserData);
		}

		/// <summary>
		/// For each PuInfo it finds or creates the device by szPUID, sets its name, position and
		/// online status, then sorts its channels by ChannelIndexValueRange.GetChannelType into
		/// audio-video or GPS entries. TSP channels and any other types are skipped. Every device,
		/// new or existing, is appended to the list in input order, so a repeated ID appears twice.
		/// At the end a single OnGetPuListEventListener event goes to the session listener.
		/// </summary>
		private static void mParsePuList(PuInfo[] puInfo, int userData)
		{
			GARNEMEXSession garneMexSession = GlobalParam.GetInstance().mainForm.GarnemexSession as GARNEMEXSession;
			List<IBVCUPu> list = new List<IBVCUPu>();
			for (int i = 0; i < puInfo.Length; i++)
			{
				IBVCUPu entity = null;
				if (!garneMexSession.PuManage.Get(puInfo[i].puChannelInfo.szPUID, out entity))
				{
					entity = new GARNEMEXPu(garneMexSession);
					InvokeUity.InvockFunction(garneMexSession.PuManage, "Add", new object[1] { entity });
				}
				list.Add(entity);
				// Coordinates come in as integers scaled by 10^7 and are divided as decimals: an
				// iLatitude of 301234567 becomes exactly 30.1234567.
				InvokeUity.InvockFunction(entity, "Set", new object[4]
				{
					puInfo[i].puChannelInfo.szPUID,
					puInfo[i].puChannelInfo.szPUName,
					new GARNEMEXPoint((decimal)puInfo[i].puChannelInfo.iLatitude / 10000000m, (decimal)puInfo[i].puChannelInfo.iLongitude / 10000000m),
					(GARNEMEXOnLineStatus)puInfo[i].puChannelInfo.iOnlineStatus
				});
				for (int j = 0; j < puInfo[i].channels.Length; j++)
				{
					switch (ChannelIndexValueRange.GetChannelType(puInfo[i].channels[j].iChannelIndex))
					{
					case ChannelType.AudioVideo:
					{
						IBVCUAudioVideo entity2 = null;
						if (!entity.ChannelManage.AudioVideoManage.Get(puInfo[i].channels[j].iChannelIndex, out entity2))
						{
							entity2 = new GARNEMEXAudioVideo(entity);
							InvokeUity.InvockFunction(entity.ChannelManage.AudioVideoManage, "Add", new object[1] { entity2 });
						}
						InvokeUity.InvockFunction(entity2, "Set", new object[5]
						{
							puInfo[i].channels[j].iChannelIndex,
							entity2.Handle,
							puInfo[i].channels[j].szName,
							GARNEMEXMediaDir.Convert(puInfo[i].channels[j].iMediaDir),
							Convert.ToChar(puInfo[i].channels[j].iPTZIndex)
						});
						break;
					}
					case ChannelType.GPS:
					{
						IBVCUGps entity3 = null;
						if (!entity.ChannelManage.GpsManage.Get(puInfo[i].channels[j].iChannelIndex, out entity3))
						{
							entity3 = new GARNEMEXGps(entity);
							InvokeUity.InvockFunction(entity.ChannelManage.GpsManage, "Add", new object[1] { entity3 });
						}
						// Every refresh of a GPS channel passes a new, empty GARNEMEXGpsData.
						InvokeUity.InvockFunction(entity3, "Set", new object[3]
						{
							puInfo[i].channels[j].iChannelIndex,
							puInfo[i].channels[j].szName,
							new GARNEMEXGpsData()
						});
						break;
					}
					case ChannelType.TSP:
						break;
					}
				}
			}
			GARNEMEXPuListArgs garneMexPuListArgs = new GARNEMEXPuListArgs();
			garneMexPuListArgs.PuList = list;
			garneMexPuListArgs.Mode = TouchListenerMode.PlugInfoIDHashCode;
			garneMexPuListArgs.HashCode = userData;
			garneMexPuListArgs.Sender = garneMexSession;
			InvokeUity.InvockFunction(garneMexSession.EventListener, "OnGetPuListEventListener", new object[1] { garneMexPuListArgs });
		}

		/// <summary>
		/// Applies the same per-device update as mParsePuList to a protobuf Search_PUList. Channel
		/// index and media direction are cast to int, and iPTZ is passed as it is. The device is
		/// appended to the caller's puList; this method raises no event itself.
		/// </summary>
		private static void m_hand_pu(GARNEMEXSession garnemexSession, Search_PUList pu, List<IBVCUPu> puList)
		{
			IBVCUPu entity = null;
			if (!garnemexSession.PuManage.Get(pu.szID, out entity))
			{
				entity = new GARNEMEXPu(garnemexSession);
				InvokeUity.InvockFunction(garnemexSession.PuManage, "Add", new object[1] { entity });
			}
			puList.Add(entity);
			InvokeUity.InvockFunction(entity, "Set", new object[4]
			{
				pu.szID,
				pu.szPUName,
				new GARNEMEXPoint((decimal)pu.iLatitude / 10000000m, (decimal)pu.iLongitude / 10000000m),
				(GARNEMEXOnLineStatus)(int)pu.iOnlineStatus
			});
			for (int i = 0; i < pu.pChannel.Count; i++)
			{
				switch (ChannelIndexValueRange.GetChannelType((int)pu.pChannel[i].iChannelIndex))
				{
				case ChannelType.AudioVideo:
				{
					IBVCUAudioVideo entity2 = null;
					if (!entity.ChannelManage.AudioVideoManage.Get((int)pu.pChannel[i].iChannelIndex, out entity2))
					{
						entity2 = new GARNEMEXAudioVideo(entity);
						InvokeUity.InvockFunction(entity.ChannelManage.AudioVideoManage, "Add", new object[1] { entity2 });
					}
					InvokeUity.InvockFunction(entity2, "Set", new object[5]
					{
						(int)pu.pChannel[i].iChannelIndex,
						entity2.Handle,
						pu.pChannel[i].szName,
						GARNEMEXMediaDir.Convert((int)pu.pChannel[i].iMediaDir),
						pu.pChannel[i].iPTZ
					});
					break;
				}
				case ChannelType.GPS:
				{
					IBVCUGps entity3 = null;
					if (!entity.ChannelManage.GpsManage.Get((int)pu.pChannel[i].iChannelIndex, out entity3))
					{
						entity3 = new GARNEMEXGps(entity);
						InvokeUity.InvockFunction(entity.ChannelManage.GpsManage, "Add", new object[1] { entity3 });
					}
					InvokeUity.InvockFunction(entity3, "Set", new object[3]
					{
						(int)pu.pChannel[i].iChannelIndex,
						pu.pChannel[i].szName,
						new GARNEMEXGpsData()
					});
					break;
				}
				case ChannelType.TSP:
					break;
				}
			}
		}

		/// <summary>
		/// Runs m_hand_pu for each pPUList entry in order and then raises one list event with
		/// userData as the hash code. An empty pPUList still raises the event, with an empty list.
		/// </summary>
		private static void mParsePuList2(Search_Response response, int userData)
		{
			List<IBVCUPu> list = new List<IBVCUPu>();
			GARNEMEXSession garneMexSession = GlobalParam.GetInstance().mainForm.GarnemexSession as GARNEMEXSession;
			for (int i = 0; i < response.pPUList.Count; i++)
			{
				m_hand_pu(garneMexSession, response.pPUList[i], list);
			}
			GARNEMEXPuListArgs garneMexPuListArgs = new GARNEMEXPuListArgs();
			garneMexPuListArgs.PuList = list;
			garneMexPuListArgs.Mode = TouchListenerMode.PlugInfoIDHashCode;
			garneMexPuListArgs.HashCode = userData;
			garneMexPuListArgs.Sender = garneMexSession;
			InvokeUity.InvockFunction(garneMexSession.EventListener, "OnGetPuListEventListener", new object[1] { garneMexPuListArgs });
		}

		/// <summary>
		/// The body is empty, so search-list commands on the native path produce no entity updates
		/// and no events.
		/// </summary>
		private static void ParserPuListOfSearch(GARNEMEXOnCmdEntityCmd garnemexCmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
		}

		/// <summary>
		/// Copies iDataCount user-group structs, stepping by their marshaled size, and passes the
		/// array straight into the event; no entity manager is involved. A count of zero sends an
		/// empty array.
		/// </summary>
		private static void ParserUserGroupList(GARNEMEXOnCmdEntityCmd garnemexCmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
			GARNEMEX_UCFG_UserGroup[] array = new GARNEMEX_UCFG_UserGroup[sessionCmd.stContent.iDataCount];
			IntPtr intPtr = sessionCmd.stContent.pData;
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (GARNEMEX_UCFG_UserGroup)Marshal.PtrToStructure(intPtr, typeof(GARNEMEX_UCFG_UserGroup));
				intPtr += Marshal.SizeOf(typeof(GARNEMEX_UCFG_UserGroup));
			}
			GARNEMEXSession garneMexSession = GlobalParam.GetInstance().mainForm.GarnemexSession as GARNEMEXSession;
			GARNEMEXUserGroupListArgs garneMexUserGroupListArgs = new GARNEMEXUserGroupListArgs();
			garneMexUserGroupListArgs.UserGroupList = array;
			garneMexUserGroupListArgs.Mode = TouchListenerMode.PlugInfoIDHashCode;
			garneMexUserGroupListArgs.HashCode = (int)command.pUserData;
			garneMexUserGroupListArgs.Sender = garneMexSession;
			InvokeUity.InvockFunction(garneMexSession.EventListener, "OnGetUserGroupListEventListener", new object[1] { garneMexUserGroupListArgs });
		}

		/// <summary>
		/// Works like ParserUserGroupList, but with GARNEMEX_UCFG_User records and
		/// OnGetUserListEventListener.
		/// </summary>
		private static void ParserUserList(GARNEMEXOnCmdEntityCmd garnemexCmd, IntPtr sessionHandle, GARNEMEX_Command command, GARNEMEX_Event_SessionCmd sessionCmd)
		{
			GARNEMEX_UCFG_User[] array = new GARNEMEX_UCFG_User[sessionCmd.stContent.iDataCount];
			IntPtr intPtr = sessionCmd.stContent.pData;
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (GARNEMEX_UCFG_User)Marshal.PtrToStructure(intPtr, typeof(GARNEMEX_UCFG_User));
				intPtr += Marshal.SizeOf(typeof(GARNEMEX_UCFG_User));
			}
			GARNEMEXSession garneMexSession = GlobalParam.GetInstance().mainForm.GarnemexSession as GARNEMEXSession;
			GARNEMEXUserListArgs garneMexUserListArgs = new GARNEMEXUserListArgs();
			garneMexUserListArgs.UserList = array;
			garneMexUserListArgs.Mode = TouchListenerMode.PlugInfoIDHashCode;
			garneMexUserListArgs.HashCode = (int)command.pUserData;
			garneMexUserListArgs.Sender = garneMexSession;
			InvokeUity.InvockFunction(garneMexSession.EventListener, "OnGetUserListEventListener", new object[1] { garneMexUserListArgs });
		}

		/// <summary>
		/// Uses Mode EveryOne, unlike the other events here, which use PlugInfoIDHashCode. It still
		/// sets the request's UserData as the hash code. Both the raw bytes and the parsed envelope
		/// are attached, so a listener can decode payloads that the parsers above do not handle.
		/// </summary>
		private static void ParseProtobufData(int method, int submethod, int customMethod, ManagedLayer.LayerResponse lay_response, byte[] data)
		{
			GARNEMEXSession garneMexSession = GlobalParam.GetInstance().mainForm.GarnemexSession as GARNEMEXSession;
			DataEventArgs dataEventArgs = new DataEventArgs();
			dataEventArgs.Mode = TouchListenerMode.EveryOne;
			dataEventArgs.HashCode = lay_response.request.UserData;
			dataEventArgs.Sender = garneMexSession;
			dataEventArgs.Method = method;
			dataEventArgs.SubMethod = submethod;
			dataEventArgs.CustomMethod = customMethod;
			dataEventArgs.Data = data;
			dataEventArgs.Response = lay_response;
			InvokeUity.InvockFunction(garneMexSession.EventListener, "OnDataEventListener", new object[1] { dataEventArgs });
		}
	}
}
