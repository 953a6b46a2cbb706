/*
 * Routes session-level events from the host to plug-ins. For each of six event kinds (PU list,
 * server event, server notify, user-group list, user list, protobuf data), it keeps at most one
 * listener per plug-in. A listener is created by the matching RegisterListener overload and found
 * again by the hash code of the plug-in's ID string. The protected On...EventListener methods
 * forward each event either to every listener or only to the listener whose plug-in ID hash equals
 * args.HashCode. Data events are held separately as GARNEMEXDataEvent objects paired with plug-in
 * info, and their payloads are decoded by method code before the callbacks run.
 */
using InvokeMember;
using LogUtility;
using SelraRix;
using spPlugInterrelate;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;
using System.Collections.Generic;

namespace spPlugInterrelate_Event
{
    ///<summary>
    ///bvcu会话监听管理
    ///</summary>
    public class GARNEMEXSessionListenerManage
    {
        #region 成员变量
        /// <summary>
        /// Each of these lists holds one listener per registered plug-in for its event kind.
        /// Entries are added by RegisterListener and are not removed anywhere in this class.
        /// </summary>
        private IList<GARNEMEXGetPuListListener> GetPuListListenerList = new List<GARNEMEXGetPuListListener>();
        private IList<GARNEMEXServerEventListener> ServerEventListenerList = new List<GARNEMEXServerEventListener>();
        private IList<GARNEMEXServerNotifyListener> ServerNortifyListenerList = new List<GARNEMEXServerNotifyListener>();
        private IList<GARNEMEXGetUserGroupListListener> GetUserGroupListListenerList = new List<GARNEMEXGetUserGroupListListener>();
        private IList<GARNEMEXGetUserListListener> GetUserListListenerList = new List<GARNEMEXGetUserListListener>();
        private IList<GARNEMEXProtobufDataListener> ProtobufDataListenerList = new List<GARNEMEXProtobufDataListener>();

        /// <summary>
        /// Pairs a data-event callback object with the plug-in info it was registered under; the
        /// info's ID decides whether a targeted event reaches it.
        /// </summary>
        private class GARNEMEXDataEvent2
        {
            public GARNEMEXPlugInformation Info { get; set; }
            public GARNEMEXDataEvent DataEvent { get; set; }
        }
        private IList<GARNEMEXDataEvent2> DataEventList = new List<GARNEMEXDataEvent2>();
        #endregion

        //构造函数
        public GARNEMEXSessionListenerManage()
        {
        }


        #region 获取媒体设备列表
        ///<summary>
        ///注册服务器请求消息监听器
        ///</summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXGetPuListEventHandler fOnGetPuList)
        {
            // A null info or ID is rejected and logged, because the ID is the key for every
            // listener lookup.
            if (info == null || info.ID == null)
            {
                Logger.Error("注册服务器事件错误, 无效的插件信息");
                return false;
            }

            //如果监听到已存在, 则更新
            for (int i = 0; i < GetPuListListenerList.Count; i++)
            {
                GARNEMEXGetPuListListener lsn = GetPuListListenerList[i];
                // Plug-ins are matched by the hash code of their ID string, not by the string
                // itself. A match means the plug-in already has a listener, so only the handler is
                // rebound.
                if (lsn.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // Removing before adding keeps the same delegate from being attached twice
                    // when a plug-in registers it again. A different delegate is added next to the
                    // ones already there.
                    lsn.GetPuListEvent -= fOnGetPuList;
                    lsn.GetPuListEvent += fOnGetPuList;
                    return true;
                }
            }

            // The global state supplies the list of loaded plug-ins, which is needed before a new
            // listener can be created.
            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                Logger.Error(string.Format("注册服务器事件错误,内部错误. 插件({0}: {1}).", info.Name, info.ID));
                return false;
            }

            //查找唯一ID标识
            foreach (PlugInterface plug in g_ParamInstance.mainForm.PlugManage.PlugList)
            {
                // A new listener is created only for a plug-in that the main form has loaded.
                if (plug.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    GARNEMEXGetPuListListener lsn = new GARNEMEXGetPuListListener();
                    // The listener keeps the loaded plug-in's own info object, not the instance
                    // the caller passed.
                    lsn.PlugInfo = plug.Info;

                    //产生事件
                    lsn.GetPuListEvent -= fOnGetPuList;
                    // On a fresh listener the removal above does nothing, so the handler ends up
                    // attached exactly once.
                    lsn.GetPuListEvent += fOnGetPuList;
                    // The order of this list is the order in which listeners are notified.
                    GetPuListListenerList.Add(lsn);
                    return true;
                }
            }
            // This point is reached when no loaded plug-in has a matching ID hash, and nothing is
            // registered.
            Logger.Error(string.Format("注册服务器事件错误, 插件({0}: {1})未加载", info.Name, info.ID));
            return false;
        }

        //监听器通知转发
        protected void OnGetPuListEventListener(GARNEMEXPuListArgs args)
        {
            for (int i = 0; i < GetPuListListenerList.Count; i++)
            {
                // EveryOne mode broadcasts; otherwise only the listener whose plug-in ID hash
                // equals args.HashCode is called. For example, if args.HashCode equals plug-in A's
                // ID hash and the mode is not EveryOne, only A's listener runs.
                if (args.Mode == TouchListenerMode.EveryOne || GetPuListListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    // args.Sender is passed through as the sender, and the whole args object goes
                    // with it.
                    GetPuListListenerList[i].OnGetPuList(args.Sender, args);
                }
            }
        }
        #endregion

        #region 服务器通知服务器事件
        ///<summary>
        ///注册服务器请求消息监听器
        ///</summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXServerEventEventHandler fOnServerEvent)
        {
            // Server event listeners follow the same validate, update-or-create steps as the PU
            // list overload.
            if (info == null || info.ID == null)
            {
                Logger.Error("注册服务器事件错误, 无效的插件信息");
                return false;
            }

            //如果监听到已存在, 则更新
            for (int i = 0; i < ServerEventListenerList.Count; i++)
            {
                GARNEMEXServerEventListener lsn = ServerEventListenerList[i];
                if (lsn.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // Detaching and then attaching means repeated registration of one handler does
                    // not make it fire twice.
                    lsn.ServerEvent -= fOnServerEvent;
                    lsn.ServerEvent += fOnServerEvent;
                    return true;
                }
            }

            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                Logger.Error(string.Format("注册服务器事件错误,内部错误. 插件({0}: {1}).", info.Name, info.ID));
                return false;
            }

            //查找唯一ID标识
            foreach (PlugInterface plug in g_ParamInstance.mainForm.PlugManage.PlugList)
            {
                // Only a loaded plug-in whose ID hash matches gets a new server event listener.
                if (plug.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    GARNEMEXServerEventListener lsn = new GARNEMEXServerEventListener();
                    lsn.PlugInfo = plug.Info;

                    //产生事件
                    lsn.ServerEvent -= fOnServerEvent;
                    lsn.ServerEvent += fOnServerEvent;
                    ServerEventListenerList.Add(lsn);
                    return true;
                }
            }
            Logger.Error(string.Format("注册服务器事件错误, 插件({0}: {1})未加载", info.Name, info.ID));
            return false;
        }

        //监听器通知转发
        protected void OnServerEventEventListener(GARNEMEXServerEventArgs args)
        {
            for (int i = 0; i < ServerEventListenerList.Count; i++)
            {
                // A broadcast reaches every server event listener; a targeted event reaches only
                // the plug-in with a matching ID hash.
                if (args.Mode == TouchListenerMode.EveryOne || ServerEventListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    ServerEventListenerList[i].OnServerEvent(args.Sender, args);
                }
            }
        }
        #endregion

        #region 服务器通知服务器事件
        ///<summary>
        ///注册服务器请求消息监听器
        ///</summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXServerNotifyEventHandler fOnServerNortify)
        {
            // Server notify registration rejects missing info before touching any list.
            if (info == null || info.ID == null)
            {
                Logger.Error("注册服务器事件错误, 无效的插件信息");
                return false;
            }

            //如果监听到已存在, 则更新
            for (int i = 0; i < ServerNortifyListenerList.Count; i++)
            {
                GARNEMEXServerNotifyListener lsn = ServerNortifyListenerList[i];
                if (lsn.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // The existing listener for this plug-in is reused, with the handler rebound
                    // once.
                    lsn.ServerNortify -= fOnServerNortify;
                    lsn.ServerNortify += fOnServerNortify;
                    return true;
                }
            }

            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                Logger.Error(string.Format("注册服务器事件错误,内部错误. 插件({0}: {1}).", info.Name, info.ID));
                return false;
            }

            //查找唯一ID标识
            foreach (PlugInterface plug in g_ParamInstance.mainForm.PlugManage.PlugList)
            {
                if (plug.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    GARNEMEXServerNotifyListener lsn = new GARNEMEXServerNotifyListener();
                    // The listener is bound to the loaded plug-in's info, which later decides
                    // targeted delivery.
                    lsn.PlugInfo = plug.Info;

                    //产生事件
                    lsn.ServerNortify -= fOnServerNortify;
                    lsn.ServerNortify += fOnServerNortify;
                    ServerNortifyListenerList.Add(lsn);
                    return true;
                }
            }
            Logger.Error(string.Format("注册服务器事件错误, 插件({0}: {1})未加载", info.Name, info.ID));
            return false;
        }

        //监听器通知转发
        protected void OnServerNortifyEventListener(GARNEMEXServerNortifyArgs args)
        {
            for (int i = 0; i < ServerNortifyListenerList.Count; i++)
            {
                // Delivery follows the same broadcast-or-hash rule as the other event kinds.
                if (args.Mode == TouchListenerMode.EveryOne || ServerNortifyListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    ServerNortifyListenerList[i].OnServerNortify(args.Sender, args);
                }
            }
        }
        #endregion

        #region 获取用户组列表
        ///<summary>
        ///注册服务器请求消息监听器
        ///</summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXGetUserGroupListEventHandler fOnGetUserGroupList)
        {
            // User-group list registration validates the info in the same way, so a null ID never
            // reaches the hash comparisons.
            if (info == null || info.ID == null)
            {
                Logger.Error("注册服务器事件错误, 无效的插件信息");
                return false;
            }

            //如果监听到已存在, 则更新
            for (int i = 0; i < GetUserGroupListListenerList.Count; i++)
            {
                GARNEMEXGetUserGroupListListener lsn = GetUserGroupListListenerList[i];
                if (lsn.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // Re-registering a plug-in only rebinds the handler and does not add a second
                    // listener.
                    lsn.GetUserGroupListEvent -= fOnGetUserGroupList;
                    lsn.GetUserGroupListEvent += fOnGetUserGroupList;
                    return true;
                }
            }

            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                Logger.Error(string.Format("注册服务器事件错误,内部错误. 插件({0}: {1}).", info.Name, info.ID));
                return false;
            }

            //查找唯一ID标识
            foreach (PlugInterface plug in g_ParamInstance.mainForm.PlugManage.PlugList)
            {
                if (plug.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // The first registration by a loaded plug-in creates its single user-group
                    // list listener.
                    GARNEMEXGetUserGroupListListener lsn = new GARNEMEXGetUserGroupListListener();
                    lsn.PlugInfo = plug.Info;

                    //产生事件
                    lsn.GetUserGroupListEvent -= fOnGetUserGroupList;
                    lsn.GetUserGroupListEvent += fOnGetUserGroupList;
                    GetUserGroupListListenerList.Add(lsn);
                    return true;
                }
            }
            Logger.Error(string.Format("注册服务器事件错误, 插件({0}: {1})未加载", info.Name, info.ID));
            return false;
        }

        //监听器通知转发
        protected void OnGetUserGroupListEventListener(GARNEMEXUserGroupListArgs args)
        {
            for (int i = 0; i < GetUserGroupListListenerList.Count; i++)
            {
                // The filter uses the stored plug-in info, so a listener receives targeted events
                // only for its own plug-in's ID hash.
                if (args.Mode == TouchListenerMode.EveryOne || GetUserGroupListListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    GetUserGroupListListenerList[i].OnGetUserGroupList(args.Sender, args);
                }
            }
        }
        #endregion

        #region 获取用户列表
        ///<summary>
        ///注册服务器请求消息监听器
        ///</summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXGetUserListEventHandler fOnGetUserList)
        {
            // User list registration follows the same sequence as the other overloads.
            if (info == null || info.ID == null)
            {
                Logger.Error("注册服务器事件错误, 无效的插件信息");
                return false;
            }

            //如果监听到已存在, 则更新
            for (int i = 0; i < GetUserListListenerList.Count; i++)
            {
                GARNEMEXGetUserListListener lsn = GetUserListListenerList[i];
                if (lsn.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // The same delegate stays attached once, however many times it is registered.
                    lsn.GetUserListEvent -= fOnGetUserList;
                    lsn.GetUserListEvent += fOnGetUserList;
                    return true;
                }
            }

            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                Logger.Error(string.Format("注册服务器事件错误,内部错误. 插件({0}: {1}).", info.Name, info.ID));
                return false;
            }

            //查找唯一ID标识
            foreach (PlugInterface plug in g_ParamInstance.mainForm.PlugManage.PlugList)
            {
                if (plug.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // A listener is created only when the plug-in appears in the main form's
                    // loaded list.
                    GARNEMEXGetUserListListener lsn = new GARNEMEXGetUserListListener();
                    lsn.PlugInfo = plug.Info;

                    //产生事件
                    lsn.GetUserListEvent -= fOnGetUserList;
                    lsn.GetUserListEvent += fOnGetUserList;
                    GetUserListListenerList.Add(lsn);
                    return true;
                }
            }
            Logger.Error(string.Format("注册服务器事件错误, 插件({0}: {1})未加载", info.Name, info.ID));
            return false;
        }

        //监听器通知转发
        protected void OnGetUserListEventListener(GARNEMEXUserListArgs args)
        {
            for (int i = 0; i < GetUserListListenerList.Count; i++)
            {
                // User list results reach all listeners or just the one for the targeted plug-in.
                if (args.Mode == TouchListenerMode.EveryOne || GetUserListListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    GetUserListListenerList[i].OnGetUserList(args.Sender, args);
                }
            }
        }


        #endregion

        #region 协议数据异步交互
        ///<summary>
        ///注册服务器请求消息监听器
        ///</summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXProtobufEventHandler fProtbufDataHandler)
        {
            // Protobuf data registration rejects a missing plug-in ID before any lookup.
            if (info == null || info.ID == null)
            {
                Logger.Error("注册服务器事件错误, 无效的插件信息");
                return false;
            }

            //如果监听到已存在, 则更新
            for (int i = 0; i < ProtobufDataListenerList.Count; i++)
            {
                GARNEMEXProtobufDataListener lsn = ProtobufDataListenerList[i];
                if (lsn.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // Rebinds the handler on the plug-in's existing protobuf listener without
                    // duplicating it.
                    lsn.ProtbufEvent -= fProtbufDataHandler;
                    lsn.ProtbufEvent += fProtbufDataHandler;
                    return true;
                }
            }

            GlobalParam g_ParamInstance = GlobalParam.GetInstance();
            if (g_ParamInstance == null)
            {
                Logger.Error(string.Format("注册服务器事件错误,内部错误. 插件({0}: {1}).", info.Name, info.ID));
                return false;
            }

            //查找唯一ID标识
            foreach (PlugInterface plug in g_ParamInstance.mainForm.PlugManage.PlugList)
            {
                if (plug.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // The first registration by a loaded plug-in creates its protobuf data
                    // listener.
                    GARNEMEXProtobufDataListener lsn = new GARNEMEXProtobufDataListener();
                    lsn.PlugInfo = plug.Info;

                    //产生事件
                    lsn.ProtbufEvent -= fProtbufDataHandler;
                    lsn.ProtbufEvent += fProtbufDataHandler;
                    ProtobufDataListenerList.Add(lsn);
                    return true;
                }
            }
            Logger.Error(string.Format("注册服务器事件错误, 插件({0}: {1})未加载", info.Name, info.ID));
            return false;
        }

        //监听器通知转发
        protected void OnProtobufDataEventListener(GARNEMEXProtobufDataArgs args)
        {
            for (int i = 0; i < ProtobufDataListenerList.Count; i++)
            {
                // Protobuf data goes to every listener, or only to the listener whose plug-in ID
                // hash equals args.HashCode.
                if (args.Mode == TouchListenerMode.EveryOne || ProtobufDataListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    ProtobufDataListenerList[i].OnProtbufData(args.Sender, args);
                }
            }
        }
        #endregion


        #region BVCU服务器数据上传下载事件
        ///<summary>
        ///BVCU数据事件监听
        ///</summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXDataEvent dataEvent)
        {
            // Data-event registration checks info the same way but, unlike the other overloads,
            // does not look the plug-in up in the loaded list.
            if (info == null || info.ID == null)
            {
                Logger.Error("注册服务器事件错误, 无效的插件信息");
                return false;
            }

            // A null callback object cannot be registered, so the method reports failure.
            if (dataEvent == null)
            {
                return false;
            }

            for (int i = 0; i < DataEventList.Count; i++)
            {
                // The same callback object is kept only once, compared by reference. On a repeat
                // registration the info stored first is kept, and the call still returns true.
                if ((object)dataEvent == (object)DataEventList[i].DataEvent)
                {
                    return true;
                }
            }

            GARNEMEXDataEvent2 dataEvent2 = new GARNEMEXDataEvent2();
            dataEvent2.DataEvent = dataEvent;
            // The caller's info instance is stored as given, and its ID later filters targeted
            // events.
            dataEvent2.Info = info;
            DataEventList.Add(dataEvent2);
            return true;
        }

        //监听器通知转发
        protected void OnDataEventListener(DataEventArgs args)
        {
            // Each registered data event is checked in turn. For one event, both the search branch
            // and the custom branch below are tested, so a callback can receive at most one call
            // per matching branch.
            for (int i = 0; i < DataEventList.Count; i++)
            {
                GARNEMEXDataEvent2 dataEvent2 = DataEventList[i];
                // Uses the same broadcast-or-targeted rule as the listener lists, with the stored
                // info's ID hash.
                if (args.Mode == TouchListenerMode.EveryOne || dataEvent2.Info.ID.GetHashCode() == args.HashCode)
                {
                    #region seach
                    // A file search response is recognised by both the search method ID and the
                    // file search sub-method ID.
                    if (args.Method == (System.Int32)GARNEMEX.GARNEMEX_METHOD_SEARCH_NS.METHOD_ID_SEARCH &&
                        args.SubMethod == (System.Int32)GARNEMEX.GARNEMEX_METHOD_SUBID_SEARCH_NS.GARNEMEX_METHOD_SUBID_SEARCH_FILE)
                    {
                        // The payload is parsed as a Search_Response, and the callback runs only
                        // when parsing gives a result whose search type is file.
                        GARNEMEX.Search.Search_Response response = SpProtoBuf.Help.ParseFromArray<GARNEMEX.Search.Search_Response>(args.Response.Payload);
                        //检索文件响应，回调检索文件信息
                        if (response != null && response.stSearchInfo.iType == (System.UInt32)GARNEMEX.Search.Search_Type.SEARCH_TYPE_FILE)
                        {
                            // The response's numeric result code is cast to ResultValue and passed
                            // together with the file information list.
                            dataEvent2.DataEvent.OnSearchFile((ResultValue)args.Response.iResult, response.pFileInfo);
                        }
                    }
                    #endregion
                    #region file upload/download
                    // Custom-method events are dispatched by their CustomMethod code.
                    if (args.Method == (System.Int32)GARNEMEX.GARNEMEX_METHOD_NS.GARNEMEX_METHOD_CUSTOM)
                    {
                        if (args.CustomMethod == (int)GARNEMEX.GARNEMEX_METHOD_CUSTOM_NS.GARNEMEX_METHOD_CUSTOM_FILE_NOTIFY)
                        {
                            // A file transfer notification payload is decoded into the transfer
                            // event structure before the callback runs.
                            ManagedLayer.Layer_LCMT_File_TransferParam_OnEvent Event = SpProtoBuf.Help.ParseFromArray<ManagedLayer.Layer_LCMT_File_TransferParam_OnEvent>(args.Response.Payload);
                            // The transfer callback receives the response's result code as well as
                            // the decoded event.
                            dataEvent2.DataEvent.FileTransferOnEvent((ResultValue)args.Response.iResult, Event);
                        }
                        else if (args.CustomMethod == (int)GARNEMEX.GARNEMEX_METHOD_CUSTOM_NS.GARNEMEX_METHOD_CUSTOM_DIALOG_OPEN)
                        {
                            // A dialog-open notification payload is decoded into the dialog event
                            // structure.
                            ManagedLayer.Layer_LCMT_GARNEMEX_Dialog_OnEvent Event = SpProtoBuf.Help.ParseFromArray<ManagedLayer.Layer_LCMT_GARNEMEX_Dialog_OnEvent>(args.Response.Payload);
                            // Unlike the other branches, the dialog callback receives only the
                            // decoded event, without the result code.
                            dataEvent2.DataEvent.OnDialogEvent(Event);
                        }
                    }
                    #endregion
                }
            }
        }
        #endregion
    }
}
