using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using InvokeMember;
using spPlugInterrelate;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;

namespace SelraRix
{
    /// <summary>
    /// The common base of both main windows (the Manager's BVManager and the Monitor's main
    /// window), the type of GlobalParam.mainForm. The SDK callbacks are posted to its thread with
    /// BeginInvoke once its handle exists, and arrive at the methods below; each program overrides
    /// those it shows. The base holds the plug-in layer (the plug-ins loaded from the application
    /// folder, the command facade and the session entity) and hands it the replies to plug-in
    /// requests and the server events and notifications.
    /// </summary>
    public class FormMain : Form
    {
        public FormMain()
        {
            PlugManage = new CPlugManage();
            GARNEMEXCmd = new GARNEMEXSendCmdFacade();
            GARNEMEXAssist = new GARNEMEXAssist();
            GarnemexSession = new GARNEMEXSession();
            // The plug-ins (*.bsp) lie in the application folder.
            PlugManage.LoadPlugDLL(GlobalLocalData.AppLocation);
        }

        public CPlugManage PlugManage { get; protected set; }

        public GARNEMEXSendCmdFacade GARNEMEXCmd { get; protected set; }

        public GARNEMEXAssist GARNEMEXAssist { get; protected set; }

        public IBVCUSession GarnemexSession { get; protected set; }

        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        #region 会话
        public virtual void OnLoginOK(IntPtr session)
        {
        }

        public virtual void OnLoginOut(IntPtr session)
        {
        }

        public virtual void OnServerDisconnect(IntPtr session)
        {
        }

        /// <summary>Server events go to every plug-in that listens to them.</summary>
        public virtual void OnGARNEMEXServerEvent(IntPtr session, int eventCode, int errorCode)
        {
            GARNEMEXServerEventArgs args = new GARNEMEXServerEventArgs();
            args.Mode = TouchListenerMode.EveryOne;
            args.Sender = GarnemexSession;
            args.EventType = (SessionEvent)eventCode;
            args.EventCode = (ResultValue)errorCode;
            InvokeUity.InvockFunction(((GARNEMEXSession)GarnemexSession).EventListener, "OnServerEventEventListener", new object[] { args });
        }

        /// <summary>Server notifications go to every plug-in that listens to them.</summary>
        public virtual void OnGARNEMEXServerNotify(IntPtr session, GARNEMEX_NotifyMsgContent content)
        {
            GARNEMEXServerNortifyArgs args = new GARNEMEXServerNortifyArgs();
            args.Mode = TouchListenerMode.EveryOne;
            args.Sender = GarnemexSession;
            args.SubMethodType = (GARNEMEXCmdSubMethod)content.iSubMethod;
            args.SourceID = content.szSourceID;
            args.SourceIndex = content.iSourceIndex;
            args.TargetID = content.szTargetID;
            args.TargetIndex = content.iTargetIndex;
            InvokeUity.InvockFunction(((GARNEMEXSession)GarnemexSession).EventListener, "OnServerNortifyEventListener", new object[] { args });
        }
        #endregion

        #region 插件命令应答
        /// <summary>A query or control reply to a request a plug-in made.</summary>
        public virtual void OnGARNEMEXQueryControlEvent(IntPtr session, IntPtr pCommand, IntPtr pEvent)
        {
            ConvertAssist.ParserGARNEMEXCmdData(session, pCommand, pEvent);
        }

        /// <summary>A reply to a protobuf request (ManagedLayer_CuSendRequest).</summary>
        public virtual void OnResponseProtobuf(int method, int submethod, int customMethod, byte[] data)
        {
            ConvertAssist.OnResponseProtobuf(method, submethod, customMethod, data);
        }
        #endregion

        #region 对话
        public virtual void OnAudioVideoDialogEvent(IntPtr dialog, DialogEventType eventType, ResultValue result, GARNEMEXMediaDir mediaDir)
        {
        }

        public virtual void OnGARNEMEXGetGpsData(IntPtr dialog, GARNEMEX_PUCFG_GPSData data)
        {
        }

        public virtual void OnGARNEMEXGpsEvent(IntPtr dialog, DialogEventType eventType, ResultValue result)
        {
        }

        public virtual void OnGARNEMEXGetTspData(IntPtr dialog, byte[] data)
        {
        }

        public virtual void OnGARNEMEXGetTspEvent(IntPtr dialog, DialogEventType eventType, ResultValue result)
        {
        }
        #endregion

        #region 地图区域, 路线
        public virtual void OnGetMapRegionList(List<GARNEMEX_Region_Base> regionList)
        {
        }

        public virtual void OnGetMapRegionInfo(GARNEMEX_Region_Info regionInfo)
        {
        }

        public virtual void OnGetMapRegionRouteList(List<GARNEMEX_Route_Path> routePathList)
        {
        }

        public virtual void OnGetRoutePathMapRegionInfo(GARNEMEX_Route_Path routePath)
        {
        }

        public virtual void OnGetRouteMapRegionInfo(List<GARNEMEX_Route_Plan> routePlanList)
        {
        }
        #endregion

        #region 在线用户
        public virtual void OnGetOnLineUserList(ArrayList onlineUserList)
        {
        }

        public virtual void OnGetOnLineUserInfo(UserGroupInfo.OnlineUserAllInfo onlineUserInfo)
        {
        }
        #endregion

        #region 设备检索
        public virtual void OnBeginSearchPuList()
        {
        }

        public virtual void OnFinishSearchPuList()
        {
        }

        public virtual void OnFinishSearchPuListAll()
        {
        }

        public virtual void OnFinishSearchPuListOnline()
        {
        }

        public virtual void OnFinishKeywordSearch(string keyword)
        {
        }

        public virtual void OnSearchTimeout()
        {
        }

        public virtual void OnSupportSearch()
        {
        }

        public virtual void OnUnsupportSearch()
        {
        }
        #endregion
    }
}
