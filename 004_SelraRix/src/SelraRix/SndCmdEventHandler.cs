/*
 * Connects the SDK's control-result, query-result and protobuf-response callbacks to this object's
 * handler methods. It also holds a large set of private delegate fields, one per kind of reply,
 * and the constructor sets none of them. The constructor must run before anything else: it stores
 * the shared GlobalParam, binds three public callback delegates to that object's SDK handle, and
 * starts a Windows Forms timer that calls getPuDeviceInfoTick every two seconds. User data sent
 * with a command comes back as an IntPtr, and UserDataToInt turns it into an int index or id.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SelraRix
{
    /// <summary>
    /// Control命令和Query命令的所有回调函数
    /// 由于这两种命令存在"应答消息"，所以异步回调函数名包含Result
    /// </summary>
    public partial class SndCmdEventHandler
    {
        /// <summary>
        /// Shared program state; its garnemexSdkHandle is the target of every callback registration
        /// in the constructor.
        /// </summary>
        GlobalParam m_globalParam;
        /// <summary>
        /// Public field that keeps the delegate wrapping OnControlResult referenced from this
        /// instance for its whole lifetime after it is handed to the SDK.
        /// </summary>
        public GARNEMEX_Cmd_ControlResult onControlResult;
        OnControl deleControlResult;
        OnPuPtzAttr delePuPtzAttr;
        /// <summary>
        /// Uses the control-result delegate type as well, so query replies arrive with the same
        /// signature as control replies.
        /// </summary>
        public GARNEMEX_Cmd_ControlResult onQueryResult;
        OnQuery deleQueryResultFailed;
        /// <summary>
        /// Holds the delegate wrapping OnResponseProtobuf for the lifetime of this instance, like
        /// the two result fields above.
        /// </summary>
        public GARNEMEX_OnResponseProtobuf onResponseResult;
        OnGetPuDeviceInfoTick deleGetPuDeviceInfoTick;
        /// <summary>
        /// Untyped list that is null until the constructor creates it empty.
        /// </summary>
        ArrayList m_puGotDeviceInfo;
        OnPuUpdateStatus delePuUpdateStatus;
        OnPuDeviceInfo delePuDeviceInfo;
        OnPuDeviceInfo delePuDeviceInfoClick;
        OnPuGpsInfo delePuGpsInfo;        
        OnPuGpsSpeedLimit delePuGpsSpeedLimit;
        OnPuGpsParam delePuGpsParam;
        OnPuStorageMedia delePuStorageMedia;
        OnPuStorageRule delePuStorageRule;
        OnPuStorageFormat delePuStorageFormat;
        OnEncoderParam deleEncoderParam;
        OnVideoIn deleVideoIn;
        OnImageExposure deleImageExposure;
        OnZFYInfo deleZFYInfo;
        OnAudioIn deleAudioIn;
        OnAudioOut deleAudioOut;
        OnAlertIn deleAlertIn;
        OnAlertOut deleAlertOut;
        OnSerialPort deleSerialPort;
        OnStorageSchedule deleStorageSchedule;
        OnGetPuDeviceTime deleOnGetPuDeviceTime;
        OnPuServerInfo delePuServerInfo;
        OnPuEthernet delePuEthernet;
        OnPuRadioNetList delePuRadioNet;
        OnPuWifi delePuWifi;
        OnGetSignalFailed delGetWifiFailed;
        OnGetSignalFailed delGetRadioNetworkFailed;
        OnPuPowerInfo delePuPowerInfo;
        OnPuSnapshotParam delePuSnapshotParam;
        OnPuOnlineControl delePuOnlineControl;
        OnPuRecordStatus delePuRecordStatus;
        OnPuLightInfo delePuLightInfo;
        OnPuCarInfo delePuCarInfo;
        OnList deleOnGetOnlineUser;

        GetUserCmpResult deleGetUserCmpResult;
        OnConfList deleOnConfList;              // 获取会议列表
        OnGetDeleteConfList deleOnGetDeleteConfList;    //获取已删除会议列表
        OnConferenceInfo deleOnGetConfInfo;     // 获取会议信息
        OnConfParticipatorDefaultConf deleOnConfParticipatorDefaultConf;                            //获取的默认会议参会人
        OnGetNruInfo deleGetNruInfo;
        OnNruList deleOnNruList;                       //NRU列表
        OnNruScheduleList deleOnNruScheduleList;
        OnGetNruSchedule deleOnGetNruSchedule;
        OnVtduList deleOnVtduList;
        OnGetVtduInfo deleGetVtduInfo;
        OnGetServerCurrentTime deleGetServerCurrentTime;
        OnLoginCMSChannelInfo deleLoginCMSChannelInfo;
        OnGetChannelStatusInfo deleGetChannelStatusInfo;
        OnGetBWListConfigInfo deleGetBWListConfigInfo;
        OnGetBWList deleGetBWList;
        OnAlarmEventActionList deleOnAlarmEventActionList;
        DgtOnGetMapRegionList dgtOnGetMapRegionList;
        DgtOnGetRoutePathMapRegionInfo dgtOnGetRoutePathMapRegionInfo;
        DgtOnGetMapRegionInfo dgtOnGetMapRegionInfo;
        DgtOnGetMapRegionRouteList dgtOnGetMapRegionRouteList;
        DgtOnGetRouteMapRegionList dgtOnGetRouteMapRegionList;
        OnRegionList deleOnRegionList;
        OnGetRegion deleOnGetRegion;
        OnPuRegionList deleOnPuRegionList;                //圈定区域Pu列表消息处理
        OnGetPuRegion deleOnGetPuRegion;                  //获取Pu圈定区域信息消息处理
        OnAddPuRegion deleOnAddPuRegion;                  //添加Pu圈定区域信息消息处理
        OnSetPuRegion deleOnSetPuRegion;                  //修改Pu圈定区域信息消息处理
        OnSetRegionReply deleOnSetRegionReply;            //锁紧区域修改响应
        OnDelPuRegion deleOnDelPuRegion;                  //删除Pu圈定区域信息消息处理
        OnGetAlarmEventAction deleOnGetAlarmEventAction;
        OnGetRemotePuGroupList deleOnGetRemotePuGroupList;
        OnGetRemotePuGroupInfo deleOnGetRemotePuGroupInfo;
        OnPuLinkActionList deleOnPuLinkActionList;         //获取联动列表
        OnGetPuLinkAction deleOnGetPuLinkAction;           //获取单个联动处理
        OnAddPuLinkAction deleOnAddPuLinkAction;           //添加联动
        OnSetPuLinkAction deleOnSetPuLinkAction;           //修改联动
        OnDelPuLinkAction deleOnDelPuLinkAction;           //删除联动
        OnGetLogQurryResult deleOnGetLogQurryResult;       //获取本地日志查询结果
        OnGetHistoryMessage deleOnGetHistoryMessage;       //获取历史消息
        OnGetSearchResponse deleOnGetSearchResponse;       //获取回应查询服务器结果
        SearchServerEventResponse deleSearchServerEventResponse;   //获取回应搜索服务器结果
        OnDecoderDeviceList deleOnDecoderDeviceList;     //获取的解码器列表
        OnDecoderDeivceInfo deleOnDecoderDeviceInfo;     //获取的解码器信息
        OnDecoderOptions deleOnDecoderOptions;           //获取的解码通道能力列表信息
        OnGetDecChanParam deleOnGetChanParam;            //获取解码通道参数
        OnGetDisChanParam deleOnGetDisChanParam;         //获取轮询方案通道参数的委托
        OnGetPuListCmd deleOnGetPuListCmd;               //获取PU设备列表

        /// <summary>
        /// Registers this object's result callbacks with the SDK and starts a 2-second
        /// device-information poll. global must not be null, because its garnemexSdkHandle is read
        /// during registration.
        /// </summary>
        public SndCmdEventHandler(GlobalParam global)
        {
            // Stored first because each registration call below reads garnemexSdkHandle from it.
            m_globalParam = global;

            // Each delegate is created and stored in a field before registration, so the SDK
            // receives exactly the objects this instance keeps referenced.
            onControlResult = new GARNEMEX_Cmd_ControlResult(OnControlResult);
            onQueryResult = new GARNEMEX_Cmd_ControlResult(OnQueryResult);
            onResponseResult = new GARNEMEX_OnResponseProtobuf(OnResponseProtobuf);
            // Control results are registered before query results and protobuf responses, each
            // against the same SDK handle.
            BVSDKAdapter.ManagedLayer_CuSetPuControlResultProcFunc(m_globalParam.garnemexSdkHandle, onControlResult);
            BVSDKAdapter.ManagedLayer_CuSetPuQueryResultProcFunc(m_globalParam.garnemexSdkHandle, onQueryResult);
            BVSDKAdapter.ManagedLayer_CuSetOnResponseCallBack(m_globalParam.garnemexSdkHandle, onResponseResult);
            
            // The timer is only a local variable, so this class keeps no field referring to it.
            // Windows Forms raises Tick on the thread that runs the message loop, so
            // getPuDeviceInfoTick runs on that thread.
            Timer objTimer = new Timer();
            objTimer.Tick += new EventHandler(getPuDeviceInfoTick);
            // The interval is in milliseconds: 2000 gives one tick about every two seconds while
            // messages are being pumped.
            objTimer.Interval = 2000;
            // Setting Enabled to true starts the timer; the first tick comes one interval later.
            objTimer.Enabled = true;
            // Creates the list empty for each new instance.
            m_puGotDeviceInfo = new ArrayList();
        }

        /// <summary>
        /// A command's user data as the int index or id that was sent with it; a pointer value
        /// outside the int range gives 0.
        /// </summary>
        private static int UserDataToInt(IntPtr usrData)
        {
            // ToInt64 reads the pointer value the same way in 32-bit and 64-bit processes, so the
            // range check below covers both.
            long value = usrData.ToInt64();
            // Values inside the int range pass through unchanged: 7 stays 7 and -5 stays -5. A
            // value of 4294967296 is above int.MaxValue and gives 0, so a result of 0 can mean
            // either a real 0 or a pointer out of range.
            return (value >= int.MinValue && value <= int.MaxValue) ? (int)value : 0;
        }
    }
}
