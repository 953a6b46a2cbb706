/*
 * Routes plugin-targeted events from the host to handlers that plugins register. Each manager
 * class keeps a list of listeners, one per plugin ID hash per list. RegisterListener either
 * attaches the handler to an existing listener or creates a listener for a plugin found in the
 * host's PlugList. A protected dispatch method walks the list and uses the args' Mode and HashCode
 * to pick which listeners get the event; each listener then hands its event delegate to
 * mainForm.BeginInvoke of the GlobalParam singleton. Registration has to happen before dispatch,
 * since a plugin with no listener in a list receives nothing from that list.
 */
using System;
using System.Collections.Generic;
using SelraRix;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;

namespace spPlugInterrelate_Event
{
    /// <summary>
    /// Per-plugin listener for raw protobuf payloads carried in GARNEMEXProtobufDataArgs.Data; none
    /// of the managers here keeps a list of these, so a caller fires OnProtbufData on an instance
    /// directly.
    /// </summary>
    public class GARNEMEXProtobufDataListener : GARNEMEXBaseListener
    {
        public event GARNEMEXEventHandler.GARNEMEXProtobufEventHandler ProtbufEvent;

		/// <summary>
		/// Does nothing when no handler is subscribed or GlobalParam.GetInstance returns null.
		/// Otherwise it passes the event's current multicast delegate, with sender and args, to
		/// mainForm.BeginInvoke, so every handler subscribed at this moment runs from that one
		/// call.
		/// </summary>
		public void OnProtbufData(object sender, GARNEMEXProtobufDataArgs args)
        {
            if (this.ProtbufEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.ProtbufEvent, sender, args);
            }
        }
    }

    /// <summary>
    /// Listener stored in GARNEMEXGpsListenerManage.GpsDialogEventListenerList; its PlugInfo
    /// identifies the owning plugin for targeted dispatch.
    /// </summary>
    public class GARNEMEXGpsDialogEventListener : GARNEMEXBaseListener
    {
        public event GARNEMEXEventHandler.GARNEMEXGpsDialogEventHandler GpsDialogEvent;

        /// <summary>
        /// Same forwarding as the other listeners: skipped when the event is empty or the singleton
        /// is missing, otherwise the GPS dialog event's invocation list goes to
        /// mainForm.BeginInvoke.
        /// </summary>
        public void OnGpsDialogEvent(object sender, GARNEMEXGpsDialogEventArgs e)
        {
             if (this.GpsDialogEvent != null)
             {
                 GlobalParam par = GlobalParam.GetInstance();
                 if (null == par)
                 {
                     return;
                 }
                 par.mainForm.BeginInvoke(this.GpsDialogEvent, sender, e);
             }
        }
    }

    /// <summary>
    /// Keeps two independent lists, one for GPS data and one for GPS dialog events. A plugin can
    /// hold one entry in each, and both lists match plugins only by comparing ID hash codes.
    /// </summary>
    public class GARNEMEXGpsListenerManage
    {
        /// <summary>
        /// Order of entries is registration order, and targeted dispatch delivers to the first
        /// entry whose ID hash matches.
        /// </summary>
        private IList<GARNEMEXGpsDialogDataListener> GpsDialogDataListenerList = new List<GARNEMEXGpsDialogDataListener>();
        private IList<GARNEMEXGpsDialogEventListener> GpsDialogEventListenerList = new List<GARNEMEXGpsDialogEventListener>();

        /// <summary>
        /// Looks first for an existing listener for this plugin and reuses it; only if none exists
        /// does it search the host's plugin list and append a new listener. Returns true when a
        /// listener now holds the handler. Returns false when GlobalParam is null or no loaded
        /// plugin matches.
        /// </summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXGpsDialogDataHandler fOnGetGpsDialogData)
        {
            for (int i = 0; i < GpsDialogDataListenerList.Count; ++i)
            {
                GARNEMEXGpsDialogDataListener gps = GpsDialogDataListenerList[i];
                // Both the stored and the incoming ID are reduced to GetHashCode() values before
                // comparing, so two IDs with the same hash count as the same plugin.
                if (gps.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // Removing before adding keeps a handler from being attached twice.
                    // Registering handler H for plugin A twice leaves H in the invocation list
                    // once, while a different handler H2 is appended, and then both run for each
                    // event.
                    gps.GpsDialogData -= fOnGetGpsDialogData;
                    gps.GpsDialogData += fOnGetGpsDialogData;
                    return true;
                }
            }

            // A new listener can only be created for a plugin already present in the host's
            // PlugList; without the singleton, nothing is stored.
            GlobalParam par = GlobalParam.GetInstance();
            if (null == par)
            {
                return false;
            }
            foreach (spPlugInterrelate.PlugInterface plugin in par.mainForm.PlugManage.PlugList)
            {
                if (plugin.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    GARNEMEXGpsDialogDataListener gpsdialog = new GARNEMEXGpsDialogDataListener();
                    // The PlugList entry's Info is stored, not the caller's info, so later matches
                    // compare against the loaded plugin's ID.
                    gpsdialog.PlugInfo = plugin.Info;
                    gpsdialog.GpsDialogData -= fOnGetGpsDialogData;
                    gpsdialog.GpsDialogData += fOnGetGpsDialogData;
                    GpsDialogDataListenerList.Add(gpsdialog);
                    return true;
                }
            }
            // Reached when the list was empty of this plugin and no loaded plugin has a matching
            // ID hash; the handler is not kept anywhere.
            return false;
        }

        //本模块支持客户端模块处理命令，服务器主动触发广播命令，广播消息应答
        //client Plug-in only support send command request and process responed for command
        //and process server notify event.
        protected void OnGpsDialogDataListener(GARNEMEXGpsDialogDataArgs args)
        {
            // In EveryOne mode every registered listener receives the data. Otherwise delivery
            // stops at the listener whose plugin ID hash equals args.HashCode.
            for (int i = 0; i < GpsDialogDataListenerList.Count; ++i)
            {
                // For targeted delivery a caller sets args.HashCode to the target plugin's
                // ID.GetHashCode(); if no entry matches, the data is dropped without any signal.
                if (TouchListenerMode.EveryOne == args.Mode || GpsDialogDataListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    // args.Sender, not this manager, is passed on as the sender, so handlers see
                    // the source the caller recorded in the args.
                    GpsDialogDataListenerList[i].OnGetGpsDialogData(args.Sender, args);
                    if (TouchListenerMode.EveryOne != args.Mode)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same reuse-or-create flow as the data overload, but against GpsDialogEventListenerList;
        /// the compiler picks this overload by the handler's delegate type.
        /// </summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXGpsDialogEventHandler fOnGpsDialogEvent)
        {
            for (int i = 0; i < GpsDialogEventListenerList.Count; ++i)
            {
                GARNEMEXGpsDialogEventListener gps = GpsDialogEventListenerList[i];
                if (gps.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // The remove-then-add pair keeps the same handler from being subscribed twice
                    // on this plugin's event listener.
                    gps.GpsDialogEvent -= fOnGpsDialogEvent;
                    gps.GpsDialogEvent += fOnGpsDialogEvent;
                    return true;
                }
            }

            GlobalParam par = GlobalParam.GetInstance();
            if (null == par)
            {
                return false;
            }
            foreach (spPlugInterrelate.PlugInterface plugin in par.mainForm.PlugManage.PlugList)
            {
                if (plugin.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // The new event listener is independent of any data listener the same plugin
                    // may have in the other list.
                    GARNEMEXGpsDialogEventListener gpsdialog = new GARNEMEXGpsDialogEventListener();
                    gpsdialog.PlugInfo = plugin.Info;
                    gpsdialog.GpsDialogEvent -= fOnGpsDialogEvent;
                    gpsdialog.GpsDialogEvent += fOnGpsDialogEvent;
                    GpsDialogEventListenerList.Add(gpsdialog);
                    return true;
                }
            }
            return false;
        }

        //本模块支持客户端模块处理命令，服务器主动触发广播命令，广播消息应答
        //client Plug-in only support send command request and process responed for command
        //and process server notify event.
        protected void OnGpsDialogDataListener(GARNEMEXGpsDialogEventArgs args)
        {
            // Stops at the first match, except in EveryOne mode, where every registered
            // listener receives the event.
            for (int i = 0; i < GpsDialogEventListenerList.Count; ++i)
            {
                // Same routing rule as the data dispatcher; this method shares its name and is
                // chosen by its GARNEMEXGpsDialogEventArgs parameter.
                if (TouchListenerMode.EveryOne == args.Mode || GpsDialogEventListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    GpsDialogEventListenerList[i].OnGpsDialogEvent(args.Sender, args);
                    if (TouchListenerMode.EveryOne != args.Mode)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Listener type held in GpsDialogDataListenerList, one instance per registered plugin.
    /// </summary>
    public class GARNEMEXGpsDialogDataListener : GARNEMEXBaseListener
    {
        public event GARNEMEXEventHandler.GARNEMEXGpsDialogDataHandler GpsDialogData;

        /// <summary>
        /// Returns without posting when nothing is subscribed or GlobalParam is missing; otherwise
        /// the current GPS data subscribers are handed to mainForm.BeginInvoke.
        /// </summary>
        public void OnGetGpsDialogData(object sender, GARNEMEXGpsDialogDataArgs e)
        {
            if (this.GpsDialogData != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.GpsDialogData, sender, e);
            }
        }
    }

    /// <summary>
    /// Single-list counterpart of the GPS manager for audio/video dialog events, with the same
    /// registration and routing rules.
    /// </summary>
    public class GARNEMEXAudioVideoListenerManage
    {
        private IList<GARNEMEXAudioVideoDialogListener> AudioVideoDialogEventListenerList = new List<GARNEMEXAudioVideoDialogListener>();

        /// <summary>
        /// Returns true when the plugin already had a listener or a new one was created. Returns
        /// false when GlobalParam is null or nothing in PlugList matches.
        /// </summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXAudioVideoDialogEventHandler fOnAudioVideoDialogEvent)
        {
            for (int i = 0; i < AudioVideoDialogEventListenerList.Count; ++i)
            {
                GARNEMEXAudioVideoDialogListener gps = AudioVideoDialogEventListenerList[i];
                if (gps.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // Re-registering the same handler leaves exactly one copy of it in this
                    // plugin's event.
                    gps.AudioVideoDialogEvent -= fOnAudioVideoDialogEvent;
                    gps.AudioVideoDialogEvent += fOnAudioVideoDialogEvent;
                    return true;
                }
            }

            GlobalParam par = GlobalParam.GetInstance();
            if (null == par)
            {
                return false;
            }
            foreach (spPlugInterrelate.PlugInterface plugin in par.mainForm.PlugManage.PlugList)
            {
                if (plugin.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // New listeners are appended, so a plugin registered later is checked after
                    // earlier ones in targeted dispatch.
                    GARNEMEXAudioVideoDialogListener audioVideoDialog = new GARNEMEXAudioVideoDialogListener();
                    audioVideoDialog.PlugInfo = plugin.Info;
                    audioVideoDialog.AudioVideoDialogEvent -= fOnAudioVideoDialogEvent;
                    audioVideoDialog.AudioVideoDialogEvent += fOnAudioVideoDialogEvent;
                    AudioVideoDialogEventListenerList.Add(audioVideoDialog);
                    return true;
                }
            }
            return false;
        }

        //本模块支持客户端模块处理命令，服务器主动触发广播命令，广播消息应答
        //client Plug-in only support send command request and process responed for command
        //and process server notify event.
        protected void OnVideoDialogEventListener(GARNEMEXAudioVideoDialogEventArgs args)
        {
            // Only the first matching listener is notified; in EveryOne mode every listener
            // is notified.
            for (int i = 0; i < AudioVideoDialogEventListenerList.Count; ++i)
            {
                // With listeners for plugins A then B and args.HashCode equal to B's ID hash, A is
                // skipped, B is notified and the loop breaks. With Mode EveryOne, A and B are both
                // notified whatever HashCode holds.
                if (TouchListenerMode.EveryOne == args.Mode || AudioVideoDialogEventListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    AudioVideoDialogEventListenerList[i].OnAudioVideoDialogEvent(args.Sender, args);
                    if (TouchListenerMode.EveryOne != args.Mode)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-plugin wrapper around the audio/video dialog event, kept in
    /// AudioVideoDialogEventListenerList.
    /// </summary>
    public class GARNEMEXAudioVideoDialogListener : GARNEMEXBaseListener
    {
        public event GARNEMEXEventHandler.GARNEMEXAudioVideoDialogEventHandler AudioVideoDialogEvent;

        /// <summary>
        /// Posts the audio/video dialog event through mainForm.BeginInvoke only when at least one
        /// handler is subscribed and the GlobalParam singleton exists.
        /// </summary>
        public void OnAudioVideoDialogEvent(object sender, GARNEMEXAudioVideoDialogEventArgs e)
        {
            if (this.AudioVideoDialogEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.AudioVideoDialogEvent, sender, e);
            }
        }
    }

    /// <summary>
    /// Per-plugin listener for alert-in data, stored by GARNEMEXAlertInListenerInManage.
    /// </summary>
    public class GARNEMEXGetAlertDataListener : GARNEMEXBaseListener
    {
        // 调度台的Alert数据事件
        public event GARNEMEXEventHandler.GARNEMEXGetAlertInDataEventHandler GetAlertInDataEvent;

        /// <summary>
        /// Hands the alert args and sender to mainForm.BeginInvoke with the event's current
        /// subscribers; an empty event or a missing singleton means no call is made.
        /// </summary>
        public void OnGetAlertInData(object sender, GARNEMEXAlertInArgs e)
        {
            if (this.GetAlertInDataEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.GetAlertInDataEvent, sender, e);
            }
        }
    }

    /// <summary>
    /// Holds one alert listener per plugin ID hash and routes GARNEMEXAlertInArgs to them by Mode
    /// and HashCode.
    /// </summary>
    public class GARNEMEXAlertInListenerInManage
    {
        private IList<GARNEMEXGetAlertDataListener> GetAlertDataListenerList = new List<GARNEMEXGetAlertDataListener>();

        /// <summary>
        /// A first call for a plugin creates its listener from the matching PlugList entry. Later
        /// calls for the same plugin only add the handler to that listener.
        /// </summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXGetAlertInDataEventHandler fOnGetAlertInData)
        {
            for (int i = 0; i < GetAlertDataListenerList.Count; ++i)
            {
                GARNEMEXGetAlertDataListener gps = GetAlertDataListenerList[i];
                if (gps.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    gps.GetAlertInDataEvent -= fOnGetAlertInData;
                    gps.GetAlertInDataEvent += fOnGetAlertInData;
                    return true;
                }
            }

            GlobalParam par = GlobalParam.GetInstance();
            if (null == par)
            {
                return false;
            }
            // Searched only when the plugin has no listener yet; the first loaded plugin whose ID
            // hash matches wins.
            foreach (spPlugInterrelate.PlugInterface plugin in par.mainForm.PlugManage.PlugList)
            {
                if (plugin.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    GARNEMEXGetAlertDataListener alertInDialog = new GARNEMEXGetAlertDataListener();
                    alertInDialog.PlugInfo = plugin.Info;
                    alertInDialog.GetAlertInDataEvent -= fOnGetAlertInData;
                    alertInDialog.GetAlertInDataEvent += fOnGetAlertInData;
                    GetAlertDataListenerList.Add(alertInDialog);
                    return true;
                }
            }
            return false;
        }

        //本模块支持客户端模块处理命令，服务器主动触发广播命令，广播消息应答
        //client Plug-in only support send command request and process responed for command
        //and process server notify event.
        protected void OnEventListener(GARNEMEXAlertInArgs args)
        {
            // Delivery ends after the first match, except in EveryOne mode, where every
            // listener gets the alert.
            for (int i = 0; i < GetAlertDataListenerList.Count; ++i)
            {
                // In targeted mode an alert with a HashCode that matches no registered plugin
                // reaches nobody. In EveryOne mode it reaches each listener in registration order.
                if (TouchListenerMode.EveryOne == args.Mode || GetAlertDataListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    GetAlertDataListenerList[i].OnGetAlertInData(args.Sender, args);
                    if (TouchListenerMode.EveryOne != args.Mode)
                    {
                        break;
                    }
                }
            }
        }
    }

    /*******获取服务器事件*******/
    public class GARNEMEXBaseListener
    {

        /// <summary>
        /// Set by the managers when a listener is created. Registration and dispatch both read
        /// PlugInfo.ID, so it has to be set before the listener enters a manager's list.
        /// </summary>
        public GARNEMEXPlugInformation PlugInfo
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries routing data alongside each payload: Mode and HashCode decide which listeners a
    /// manager notifies, and Sender becomes the sender argument handlers receive.
    /// </summary>
    public class GARNEMEXBaseEventArgs : System.EventArgs
    {

        /// <summary>
        /// Compared against TouchListenerMode.EveryOne; any other value makes dispatch stop at the
        /// first listener whose ID hash equals HashCode.
        /// </summary>
        public TouchListenerMode Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Compared with each listener's PlugInfo.ID.GetHashCode(); it has no effect when Mode is
        /// EveryOne.
        /// </summary>
        public int HashCode
        {
            get;
            set;
        }

        /// <summary>
        /// Forwarded as the handler's sender parameter, in place of the manager or listener that
        /// did the dispatch.
        /// </summary>
        public object Sender
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload for GARNEMEXGetPuListEventHandler, carrying a list of IBVCUPu entries.
    /// </summary>
    public class GARNEMEXPuListArgs : GARNEMEXBaseEventArgs
    {

        public IList<IBVCUPu> PuList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload for GARNEMEXGetSubDeviceInfoEventHandler, routed by GARNEMEXPuListenerManage.
    /// </summary>
    public class GARNEMEXPuArgs : GARNEMEXBaseEventArgs
    {

        public IBVCUPu Pu
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload routed by GARNEMEXAlertInListenerInManage to GetAlertInDataEvent handlers.
    /// </summary>
    public class GARNEMEXAlertInArgs : GARNEMEXBaseEventArgs
    {
        public IBVCUAlertIn AlertIn
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Server session event payload, pairing the event type with its ResultValue code; delivered
    /// through GARNEMEXServerEventListener.
    /// </summary>
    public class GARNEMEXServerEventArgs : GARNEMEXBaseEventArgs
    {
        public SessionEvent EventType
        {
            get;
            set;
        }

        public ResultValue EventCode
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Notification payload naming a source and a target, each as an ID string plus an index,
    /// together with the sub-method type.
    /// </summary>
    public class GARNEMEXServerNortifyArgs : GARNEMEXBaseEventArgs
    {
        public GARNEMEXCmdSubMethod SubMethodType
        {
            get;
            set;
        }

        public string SourceID
        {
            get;
            set;
        }

        public int SourceIndex
        {
            get;
            set;
        }

        public string TargetID
        {
            get;
            set;
        }

        public int TargetIndex
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Audio/video dialog event payload: event type, result code and the media direction involved.
    /// </summary>
    public class GARNEMEXAudioVideoDialogEventArgs : GARNEMEXBaseEventArgs
    {
        public DialogEventType EventType
        {
            get;
            set;
        }

        public ResultValue EventCode
        {
            get;
            set;
        }

        public GARNEMEXMediaDir MediaDir
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload for GPS data handlers, dispatched by GARNEMEXGpsListenerManage's data list.
    /// </summary>
    public class GARNEMEXGpsDialogDataArgs : GARNEMEXBaseEventArgs
    {
        // 收到GPS时间出发，回调类型
        public GARNEMEXGpsData ActualTimeData { get; set; }
    }

    /// <summary>
    /// Tsp data arrives as raw bytes; GARNEMEXTspListenerManage routes it to TspDialogData
    /// handlers.
    /// </summary>
    public class GARNEMEXTspDialogDataArgs : GARNEMEXBaseEventArgs
    {
        // 收到Tsp时间出发，回调类型
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// GPS dialog state-change payload, carrying a dialog event type and result code without GPS
    /// data.
    /// </summary>
    public class GARNEMEXGpsDialogEventArgs : GARNEMEXBaseEventArgs
    {
        public DialogEventType EventType
        {
            get;
            set;
        }

        public ResultValue EventCode
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Tsp dialog state-change payload with the same fields as the GPS dialog event args.
    /// </summary>
    public class GARNEMEXTspDialogEventArgs : GARNEMEXBaseEventArgs
    {
        public DialogEventType EventType
        {
            get;
            set;
        }

        public ResultValue EventCode
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload for GARNEMEXGetUserGroupListEventHandler, carrying the user group list.
    /// </summary>
    public class GARNEMEXUserGroupListArgs : GARNEMEXBaseEventArgs
    {
        public IList<GARNEMEX_UCFG_UserGroup> UserGroupList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload for GARNEMEXProtobufEventHandler; only the byte array is carried, so decoding into a
    /// message type is left to the handler.
    /// </summary>
    public class GARNEMEXProtobufDataArgs : GARNEMEXBaseEventArgs
    {
        // 收到Proto传输的协议时触发，自定义的二进制协议数据
        public byte[] Data
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload for GARNEMEXGetUserListEventHandler, carrying the user list.
    /// </summary>
    public class GARNEMEXUserListArgs : GARNEMEXBaseEventArgs
    {
        public IList<GARNEMEX_UCFG_User> UserList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Not routed by any manager in this document. It combines integer method, sub-method and
    /// custom-method codes with a layer response and raw bytes.
    /// </summary>
    public class DataEventArgs : GARNEMEXBaseEventArgs
    {
        public int Method
        {
            get;
            set;
        }

        public int SubMethod
        {
            get;
            set;
        }

        public int CustomMethod
        {
            get;
            set;
        }

        public ManagedLayer.LayerResponse Response
        {
            get;
            set;
        }

        public byte[] Data
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Groups delegate types as nested members. Thirteen of them take the (sender, args) shape used
    /// by the listeners and managers, while the four On... delegates take an IntPtr dialog handle
    /// plus raw event values.
    /// </summary>
    public class GARNEMEXEventHandler
    {
        public delegate void GARNEMEXAudioVideoDialogEventHandler(object sender, GARNEMEXAudioVideoDialogEventArgs e);
        public delegate void GARNEMEXGetAlertInDataEventHandler(object sender, GARNEMEXAlertInArgs e);
        public delegate void GARNEMEXGetPuListEventHandler(object sender, GARNEMEXPuListArgs e);
        public delegate void GARNEMEXGetSubDeviceInfoEventHandler(object sender, GARNEMEXPuArgs e);
        public delegate void GARNEMEXGetUserGroupListEventHandler(object sender, GARNEMEXUserGroupListArgs e);
        public delegate void GARNEMEXGetUserListEventHandler(object sender, GARNEMEXUserListArgs e);
        public delegate void GARNEMEXGpsDialogDataHandler(object sender, GARNEMEXGpsDialogDataArgs e);
        public delegate void GARNEMEXGpsDialogEventHandler(object sender, GARNEMEXGpsDialogEventArgs e);
        public delegate void GARNEMEXProtobufEventHandler(object sender, GARNEMEXProtobufDataArgs e);//Data可以传 Proto消息
        public delegate void GARNEMEXServerEventEventHandler(object sender, GARNEMEXServerEventArgs e);
        public delegate void GARNEMEXServerNotifyEventHandler(object sender, GARNEMEXServerNortifyArgs e);
        public delegate void GARNEMEXTspDialogDataHandler(object sender, GARNEMEXTspDialogDataArgs e);
        public delegate void GARNEMEXTspDialogEventHandler(object sender, GARNEMEXTspDialogEventArgs e);
        public delegate void OnGARNEMEXBrowDialogEvent(IntPtr dialogHandle, DialogEventType eventCode, ResultValue errorCode, GARNEMEXMediaDir mediaDir);
        public delegate void OnGARNEMEXBrowStorageEvent(IntPtr dialogHandle, DialogEventType eventCode, ResultValue errorCode, string fileName, long timeStamp);
        public delegate void OnGARNEMEXGpsData(IntPtr gpsDialogHandle, GARNEMEX_PUCFG_GPSData gpsData);
        public delegate void OnGARNEMEXGpsEvent(IntPtr gpsDialogHandle, DialogEventType eventCode, GARNEMEX_Event_Common pParam);
    }

    /// <summary>
    /// Each virtual method here has an empty body, so a subclass overrides only the callbacks it
    /// handles and the rest do nothing.
    /// </summary>
    public class GARNEMEXDataEvent
    {
        public virtual void OnSearchFile(ResultValue result, List<GARNEMEX.Search.Search_FileInfo> fileList)
        {
        }

        public virtual void FileTransferOnEvent(ResultValue result, ManagedLayer.Layer_LCMT_File_TransferParam_OnEvent e)
        { 
        }

        public virtual void OnDialogEvent(ManagedLayer.Layer_LCMT_GARNEMEX_Dialog_OnEvent e)
        {
        }
    }

    /// <summary>
    /// Per-plugin listener for sub-device info, kept by GARNEMEXPuListenerManage.
    /// </summary>
    public class GARNEMEXGetDeviceInfoListener : GARNEMEXBaseListener
    {
        // 获取下级设备的信息事件
        public event GARNEMEXEventHandler.GARNEMEXGetSubDeviceInfoEventHandler GetPuDeviceInfoEvent;

        /// <summary>
        /// Posts the device info args to mainForm.BeginInvoke when handlers exist and the singleton
        /// is available; otherwise returns silently.
        /// </summary>
        public void OnGetPuDeviceInfo(object sender, GARNEMEXPuArgs e)
        {
            if (this.GetPuDeviceInfoEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.GetPuDeviceInfoEvent, sender, e);
            }
        }
    }

    /// <summary>
    /// Routes GARNEMEXPuArgs to one listener per plugin ID hash under the same rules as the other
    /// managers.
    /// </summary>
    public class GARNEMEXPuListenerManage
    {
        private IList<GARNEMEXGetDeviceInfoListener> GetPuDeviceInfotListenerList = new List<GARNEMEXGetDeviceInfoListener>();

        /// <summary>
        /// Existing listener first, then PlugList lookup. A repeated handler is kept once, while
        /// distinct handlers for the same plugin accumulate on one listener.
        /// </summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXGetSubDeviceInfoEventHandler fOnGetPuDeviceInfo)
        {
            for (int i = 0; i < GetPuDeviceInfotListenerList.Count; ++i)
            {
                GARNEMEXGetDeviceInfoListener pu = GetPuDeviceInfotListenerList[i];
                if (pu.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    pu.GetPuDeviceInfoEvent -= fOnGetPuDeviceInfo;
                    pu.GetPuDeviceInfoEvent += fOnGetPuDeviceInfo;
                    return true;
                }
            }

            GlobalParam par = GlobalParam.GetInstance();
            if (null == par)
            {
                return false;
            }

            // Iteration order of PlugList decides which plugin is picked if two loaded plugins
            // share an ID hash.
            foreach (spPlugInterrelate.PlugInterface plugin in par.mainForm.PlugManage.PlugList)
            {
                if (plugin.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    GARNEMEXGetDeviceInfoListener getPuDeviceInfo = new GARNEMEXGetDeviceInfoListener();
                    getPuDeviceInfo.PlugInfo = plugin.Info;
                    getPuDeviceInfo.GetPuDeviceInfoEvent -= fOnGetPuDeviceInfo;
                    getPuDeviceInfo.GetPuDeviceInfoEvent += fOnGetPuDeviceInfo;
                    GetPuDeviceInfotListenerList.Add(getPuDeviceInfo);
                    return true;
                }
            }
            return false;
        }

        //本模块支持客户端模块处理命令，服务器主动触发广播命令，广播消息应答
        //client Plug-in only support send command request and process responed for command
        //and process server notify event.
        protected void OnPuDeviceInfoEventListener(GARNEMEXPuArgs args)
        {
            // Only the first matching listener receives the device info, unless in EveryOne mode.
            for (int i = 0; i < GetPuDeviceInfotListenerList.Count; ++i)
            {
                // A HashCode of a plugin that never registered here matches no entry, and the
                // device info is not delivered.
                if (TouchListenerMode.EveryOne == args.Mode || GetPuDeviceInfotListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    GetPuDeviceInfotListenerList[i].OnGetPuDeviceInfo(args.Sender, args);
                    if (TouchListenerMode.EveryOne != args.Mode)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Listener held in TspDialogDataListenerList. Its forwarding method is named
    /// OnGetGpsDialogData but takes Tsp args and raises TspDialogData.
    /// </summary>
    public class GARNEMEXTspDialogDataListener : GARNEMEXBaseListener
    {
        public event GARNEMEXEventHandler.GARNEMEXTspDialogDataHandler TspDialogData;

        /// <summary>
        /// Forwards Tsp data to mainForm.BeginInvoke with the current TspDialogData subscribers;
        /// skipped if none are subscribed or GlobalParam is null.
        /// </summary>
        public void OnGetGpsDialogData(object sender, GARNEMEXTspDialogDataArgs e)
        {
            if (this.TspDialogData != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.TspDialogData, sender, e);
            }
        }
    }

    /// <summary>
    /// Listener held in TspDialogEventListenerList for Tsp dialog state changes.
    /// </summary>
    public class GARNEMEXTspDialogEventListener : GARNEMEXBaseListener
    {
        public event GARNEMEXEventHandler.GARNEMEXTspDialogEventHandler TspDialogEvent;

        /// <summary>
        /// Same guarded hand-off to mainForm.BeginInvoke as the other listeners, here for
        /// TspDialogEvent.
        /// </summary>
        public void OnTspDialogEvent(object sender, GARNEMEXTspDialogEventArgs e)
        {
            if (this.TspDialogEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.TspDialogEvent, sender, e);
            }
        }
    }

    /// <summary>
    /// Mirrors the GPS manager for Tsp: separate data and event lists, each keyed by plugin ID
    /// hash, filled by two RegisterListener overloads.
    /// </summary>
    public class GARNEMEXTspListenerManage
    {
        private IList<GARNEMEXTspDialogDataListener> TspDialogDataListenerList = new List<GARNEMEXTspDialogDataListener>();
        private IList<GARNEMEXTspDialogEventListener> TspDialogEventListenerList = new List<GARNEMEXTspDialogEventListener>();

        /// <summary>
        /// Chosen when the handler is a GARNEMEXTspDialogDataHandler. It reuses the plugin's data
        /// listener if one exists, otherwise it creates one from PlugList.
        /// </summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXTspDialogDataHandler fOnGetTspDialogData)
        {
            for (int i = 0; i < TspDialogDataListenerList.Count; ++i)
            {
                GARNEMEXTspDialogDataListener dialog = TspDialogDataListenerList[i];
                if (dialog.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    dialog.TspDialogData -= fOnGetTspDialogData;
                    dialog.TspDialogData += fOnGetTspDialogData;
                    return true;
                }
            }

            GlobalParam par = GlobalParam.GetInstance();
            if (null == par)
            {
                return false;
            }
            foreach (spPlugInterrelate.PlugInterface plugin in par.mainForm.PlugManage.PlugList)
            {
                if (plugin.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    GARNEMEXTspDialogDataListener dialog = new GARNEMEXTspDialogDataListener();
                    dialog.PlugInfo = plugin.Info;
                    dialog.TspDialogData -= fOnGetTspDialogData;
                    dialog.TspDialogData += fOnGetTspDialogData;
                    TspDialogDataListenerList.Add(dialog);
                    return true;
                }
            }
            return false;
        }

        //本模块支持客户端模块处理命令，服务器主动触发广播命令，广播消息应答
        //client Plug-in only support send command request and process responed for command
        //and process server notify event.
        protected void OnTspDialogDataListener(GARNEMEXTspDialogDataArgs args)
        {
            // Stops at the first matching listener, except in EveryOne mode, where every
            // listener receives the data.
            for (int i = 0; i < TspDialogDataListenerList.Count; ++i)
            {
                // Calls each matching listener's OnGetGpsDialogData, which raises TspDialogData
                // despite its name.
                if (TouchListenerMode.EveryOne == args.Mode || TspDialogDataListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    TspDialogDataListenerList[i].OnGetGpsDialogData(args.Sender, args);
                    if (TouchListenerMode.EveryOne != args.Mode)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Chosen when the handler is a GARNEMEXTspDialogEventHandler; it fills
        /// TspDialogEventListenerList independently of the data list.
        /// </summary>
        public bool RegisterListener(GARNEMEXPlugInformation info, GARNEMEXEventHandler.GARNEMEXTspDialogEventHandler fOnTspDialogEvent)
        {
            for (int i = 0; i < TspDialogEventListenerList.Count; ++i)
            {
                GARNEMEXTspDialogEventListener dialog = TspDialogEventListenerList[i];
                if (dialog.PlugInfo.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    dialog.TspDialogEvent -= fOnTspDialogEvent;
                    dialog.TspDialogEvent += fOnTspDialogEvent;
                    return true;
                }
            }

            GlobalParam par = GlobalParam.GetInstance();
            if (null == par)
            {
                return false;
            }
            foreach (spPlugInterrelate.PlugInterface plugin in par.mainForm.PlugManage.PlugList)
            {
                if (plugin.Info.ID.GetHashCode() == info.ID.GetHashCode())
                {
                    // A plugin can therefore hold one Tsp data listener and one Tsp event listener
                    // at the same time.
                    GARNEMEXTspDialogEventListener dialog = new GARNEMEXTspDialogEventListener();
                    dialog.PlugInfo = plugin.Info;
                    dialog.TspDialogEvent -= fOnTspDialogEvent;
                    dialog.TspDialogEvent += fOnTspDialogEvent;
                    TspDialogEventListenerList.Add(dialog);
                    return true;
                }
            }
            return false;
        }

        //本模块支持客户端模块处理命令，服务器主动触发广播命令，广播消息应答
        //client Plug-in only support send command request and process responed for command
        //and process server notify event.
        protected void OnTspDialogDataListener(GARNEMEXTspDialogEventArgs args)
        {
            // Only the first matching Tsp event listener is notified, unless in EveryOne mode.
            for (int i = 0; i < TspDialogEventListenerList.Count; ++i)
            {
                // This overload shares the name OnTspDialogDataListener with the data dispatcher
                // and is picked by its GARNEMEXTspDialogEventArgs parameter.
                if (TouchListenerMode.EveryOne == args.Mode || TspDialogEventListenerList[i].PlugInfo.ID.GetHashCode() == args.HashCode)
                {
                    TspDialogEventListenerList[i].OnTspDialogEvent(args.Sender, args);
                    if (TouchListenerMode.EveryOne != args.Mode)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// No manager in this document holds these, so OnGetUserList is called on an instance directly
    /// and HashCode/Mode in the args are not consulted.
    /// </summary>
    public class GARNEMEXGetUserListListener : GARNEMEXBaseListener
    {
        // 用户列表事件
        public event GARNEMEXEventHandler.GARNEMEXGetUserListEventHandler GetUserListEvent;

        /// <summary>
        /// Posts the user list args to mainForm.BeginInvoke with the event's current subscribers,
        /// unless the event is empty or the singleton is missing.
        /// </summary>
        public void OnGetUserList(object sender, GARNEMEXUserListArgs e)
        {
            if (this.GetUserListEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.GetUserListEvent, sender, e);
            }
        }
    }

    /// <summary>
    /// Per-plugin listener for user group lists, fired directly through OnGetUserGroupList.
    /// </summary>
    public class GARNEMEXGetUserGroupListListener : GARNEMEXBaseListener
    {
        /// <summary>
        /// 用户群组事件
        /// </summary>
        public event GARNEMEXEventHandler.GARNEMEXGetUserGroupListEventHandler GetUserGroupListEvent;

        public void OnGetUserGroupList(object sender, GARNEMEXUserGroupListArgs e)
        {
            if (this.GetUserGroupListEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.GetUserGroupListEvent, sender, e);
            }
        }
    }

    /// <summary>
    /// Per-plugin listener for PU lists, fired directly through OnGetPuList.
    /// </summary>
    public class GARNEMEXGetPuListListener : GARNEMEXBaseListener
    {
        // 级联设备列表事件
        public event GARNEMEXEventHandler.GARNEMEXGetPuListEventHandler GetPuListEvent;

        public void OnGetPuList(object sender, GARNEMEXPuListArgs e)
        {
            if (this.GetPuListEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.GetPuListEvent, sender, e);
            }
        }
    }

    /// <summary>
    /// Listener for server session events, with stricter guards than the others.
    /// </summary>
    public class GARNEMEXServerEventListener : GARNEMEXBaseListener
    {
        public event GARNEMEXEventHandler.GARNEMEXServerEventEventHandler ServerEvent;

        /// <summary>
        /// Also returns when mainForm is null, not only when the singleton is. Any exception thrown
        /// by BeginInvoke is caught and discarded, so a failed post neither reaches the caller nor
        /// gets logged.
        /// </summary>
        public void OnServerEvent(object sender, GARNEMEXServerEventArgs e)
        {
            if (this.ServerEvent != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par || null == par.mainForm)
                {
                    return;
                }

                try
                {
                    par.mainForm.BeginInvoke(this.ServerEvent, sender, e);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Listener for server notifications carrying source and target identifiers.
    /// </summary>
    public class GARNEMEXServerNotifyListener : GARNEMEXBaseListener
    {
        /// <summary>
        /// 通知类事件
        /// </summary>
        public event GARNEMEXEventHandler.GARNEMEXServerNotifyEventHandler ServerNortify;

        /// <summary>
        /// Hands the notification to mainForm.BeginInvoke when handlers are subscribed; unlike
        /// OnServerEvent it does not check mainForm for null or catch exceptions.
        /// </summary>
        public void OnServerNortify(object sender, GARNEMEXServerNortifyArgs e)
        {
            if (this.ServerNortify != null)
            {
                GlobalParam par = GlobalParam.GetInstance();
                if (null == par)
                {
                    return;
                }
                par.mainForm.BeginInvoke(this.ServerNortify, sender, e);
            }
        }
    }
}
