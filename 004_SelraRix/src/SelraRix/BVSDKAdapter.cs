/*
 * Declares each ManagedLayer.dll entry point as a static extern method with the Cdecl calling
 * convention and an int result, so a call passes straight through to native code with no managed
 * step in between. Every call takes the SDK handle first, and CuInit writes that handle back
 * through a ref parameter. Calls that open something, such as CuLogin, the dialog openers and
 * BVFileTransferOpen, write its handle back through ref IntPtr. The later calls that drive or
 * close it take the handle by value. Delegates passed in become native function pointers, id
 * arrays go through a custom marshaler, and structures travel either by ref or as caller-filled
 * IntPtr blocks.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraRix
{
    /// <summary>
    /// The native client SDK (ManagedLayer.dll): session with the CMS server, device configuration,
    /// audio/video dialogs, searches, file transfer, IM, conference, users, alarm link actions,
    /// regions/routes, storage servers and decoders. Every call returns an SDK result (>= 0 = success,
    /// see SUCCEEDED); answers come back through the callbacks registered with the SDK.
    /// IDs are passed as UTF-8 bytes, structs as IntPtr (caller-allocated) or ref.
    /// </summary>
    public static partial class BVSDKAdapter
    {
        #region Session / SDK / callbacks registration
        /// <summary>
        /// Passes the SDK handle, a session and two raw pointers with no managed type behind them.
        /// The caller must supply memory in exactly the layout native code reads and writes, and
        /// must keep it allocated at least until the call returns.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuAfterCuCommand(IntPtr hSdk, IntPtr session, IntPtr commandPointer, IntPtr resultPointer);
        /// <summary>
        /// sessionInfo is passed by ref, so the runtime marshals the caller's struct in and copies
        /// the native result back into the same variable after the call. The managed struct's
        /// layout must match the native one field for field, or the copied values land in the wrong
        /// fields.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetSessionInfo(IntPtr hSdk, IntPtr session, ref GARNEMEX_SessionInfo sessionInfo);
        /// <summary>
        /// This is the one entry point whose SDK handle is a ref parameter, so native code writes
        /// the new handle into the caller's variable. That variable is what every other declaration
        /// here receives as hSdk by value.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuInit(ref IntPtr hSdk);
        /// <summary>
        /// The native side writes the session handle back through the ref parameter, and
        /// serverParam is marshaled in and copied back out. The runtime keeps the two delegates
        /// alive only for the duration of this call. If native code calls them later, the caller
        /// must hold the delegate instances in a field, or the garbage collector can reclaim them
        /// while native code still calls through the pointers.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuLogin(IntPtr hSdk, ref IntPtr session, ref GARNEMEX_ServerParam serverParam, SessionEventHandler.GARNEMEX_Server_OnEvent server_OnEvent, SessionEventHandler.GARNEMEX_Cu_OnCommand cu_OnCommand);
        /// <summary>
        /// The session is passed by value, so this call cannot clear the caller's variable. The
        /// managed side has to reset or drop its own copy of the handle itself.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuLogout(IntPtr hSdk, IntPtr session);
        /// <summary>
        /// Like CuLogout, this takes its handle by value and leaves the caller's variable
        /// unchanged. Delegates registered against this hSdk stay ordinary managed objects, and the
        /// caller decides when to drop its references to them.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuRelease(IntPtr hSdk);
        /// <summary>
        /// command is a blittable byte array, so the runtime passes a pointer to its pinned
        /// elements, and length must not exceed command.Length or native code reads past the array.
        /// outResBuffer is caller-owned unmanaged memory, and outResLen is passed by ref so native
        /// code can change the caller's value. method, submethod and customType are forwarded as
        /// plain ints.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSendRequest(IntPtr hSdk, int method, int submethod, int customType, byte[] command, int length, IntPtr outResBuffer, ref int outResLen);
        /// <summary>
        /// Registers a response delegate against the SDK handle alone, with no session argument.
        /// The runtime guarantees the function pointer only while this call runs, so the delegate
        /// instance must stay referenced from managed code as long as native code may invoke it.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetOnResponseCallBack(IntPtr hSdk, SndCmdEventHandler.GARNEMEX_OnResponseProtobuf onResponseResult);
        /// <summary>
        /// Control results and query results share the delegate type GARNEMEX_Cmd_ControlResult, so
        /// one handler method can be registered here and in CuSetPuQueryResultProcFunc. Each
        /// delegate instance passed needs the same keep-alive reference as the response callback.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuControlResultProcFunc(IntPtr hSdk, SndCmdEventHandler.GARNEMEX_Cmd_ControlResult onControlResult);
        /// <summary>
        /// Registers the query-result handler with the same delegate type as the control-result
        /// handler above, so both may point at one method. The instance still has to stay
        /// referenced for as long as it is registered.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuQueryResultProcFunc(IntPtr hSdk, SndCmdEventHandler.GARNEMEX_Cmd_ControlResult onQueryResult);
        /// <summary>
        /// No EntryPoint is set on any attribute in this class, so DllImport looks each export up
        /// by the C# method name. Renaming this or any other method here breaks its binding to
        /// ManagedLayer.dll at the first call.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetServerOntify(IntPtr hSdk, SessionEventHandler.GARNEMEX_Server_Notify server_onNotify);
        /// <summary>
        /// pCmsCfg_WallTime is a raw pointer that must point at writable memory large enough for
        /// the native time structure. The managed side checks neither its size nor its contents.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_GetServerCurrentTime(IntPtr hSdk, IntPtr session, IntPtr pCmsCfg_WallTime);
        /// <summary>
        /// configpath is a managed string, and no CharSet is set on the attribute, so it is
        /// converted by the runtime's default ANSI rules rather than by the custom byte-array
        /// marshaler the id parameters use. ptr is a caller-supplied block for the native side to
        /// fill.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_Get_SEConfData(IntPtr hSdk, string configpath, IntPtr ptr);
        /// <summary>
        /// commandHandle is opaque to managed code, which only forwards it together with the
        /// session.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_SendCmd(IntPtr hSdk, IntPtr session, IntPtr commandHandle);
        /// <summary>
        /// Takes no session, only the SDK handle and a caller-filled pointer, unlike most calls in
        /// this class.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_SetEncrypt(IntPtr hSdk, IntPtr ptr);
        #endregion

        #region Device list and device
        /// <summary>
        /// Takes no id array, only stManualRecord by ref, which is marshaled in and copied back
        /// after the call. The parallel call PuManualRemoteRecord further down does take a
        /// byte-array target and a channel.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BvManualRemoteRecord(IntPtr hSdk, IntPtr session, ref GARNEMEX_NRUCFG_ManualRecord stManualRecord);
        /// <summary>
        /// The id array is converted by Utf8ZMarshaler before the call, and the runtime invokes the
        /// marshaler's native-data cleanup once the call returns. Native code therefore cannot rely
        /// on the converted pointer after returning, and the same applies to every id parameter
        /// declared with this attribute.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDeletePu(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// alertDevIndex is a plain int index, and userData is an int rather than an IntPtr. In a
        /// 64-bit process it can carry a small value for matching results, but not an address.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuAlertIn(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int alertDevIndex, int userData);
        /// <summary>
        /// The id array plus an int device index are the only arguments besides the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuAlertOut(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int device);
        /// <summary>
        /// Needs only the id array; no channel or index is passed.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuChannelInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// flag is forwarded unchanged as an int alongside the id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuDeviceInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int flag);
        /// <summary>
        /// channelNo is forwarded as a plain int with no managed range check, so an index outside
        /// the device's channel count reaches native code as is. The other channelNo queries that
        /// follow behave the same way.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuEncoderChannel(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuEthernet(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// Shares its exact signature with CuGetPuGpsParam and CuGetPuGpsSpeedLimit, so switching
        /// between the three changes only the entry point, not the argument set.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuGpsInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuGpsParam(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuGpsSpeedLimit(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        /// <summary>
        /// Same id-plus-channelNo shape as the encoder channel and GPS queries above.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuImageExposure(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        /// <summary>
        /// Takes only a flag, with no id or output parameter. The int returned is the only value
        /// this call gives back directly.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuList(IntPtr hSdk, IntPtr session, int flag);
        /// <summary>
        /// Each of the single-id queries from here to CuGetPuZFYInfo takes just the two handles and
        /// the marshaled id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuMiscHardwareInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuOnlineControl(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuPowerInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuPtzAttr(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int ptzIndex);
        /// <summary>
        /// pUserData is declared as IntPtr, unlike the int userData of CuGetPuAlertIn. It can
        /// therefore carry a full pointer-sized value in a 64-bit process.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuRadioNet(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr pUserData);
        /// <summary>
        /// Single-id query with no extra arguments, like the others in this block.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuRecordStatus(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuRegionList(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuServerInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// channelNo selects the channel, with the same unchecked int forwarding as the other
        /// channel queries.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuSnapshotParam(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        /// <summary>
        /// CuSetPuStorageSchedule below takes the same id and channelNo, plus the pointer to the
        /// schedule to write.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuStorageSchedule(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuUpdateStatus(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuUploadConfig(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// Pairs with CuSetPuVideoIn, which passes its channel as index together with a data
        /// pointer.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuVideoIn(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuWifi(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// Same as CuGetPuWifi with an extra pointer-sized hWnd argument passed as IntPtr.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuWifiV2(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr hWnd);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetPuZFYInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// ptr is a caller-allocated block, and only its address crosses into native code. It must
        /// be filled before the call and stay allocated until the call returns.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuPuUpgrade(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuRebootPu(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// Both byte-array arguments go through the custom marshaler, while userData,
        /// iOnlineStatus, page and pageSize are plain ints forwarded unchanged. A caller walking a
        /// result set therefore advances page itself between calls.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSearchPuList(IntPtr hSdk, IntPtr session, int userData, int iOnlineStatus, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] idOrNameBytes, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] groupIdBytes, int page, int pageSize);
        /// <summary>
        /// lvIndex picks the output and ptr points at the caller-filled settings block. Only the
        /// pointer crosses, so the block must be fully written before the call.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuAlertOut(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int lvIndex, IntPtr ptr);
        /// <summary>
        /// userData here is an IntPtr to a caller-filled block, not an int as in CuGetPuAlertIn.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuDeviceInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr userData);
        /// <summary>
        /// ptrEther must point at a fully written unmanaged block, since the runtime marshals
        /// nothing but the address.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuEthernet(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptrEther);
        /// <summary>
        /// ptzIdx selects the PTZ unit by plain int, and pPtzCtrl is the caller-filled control
        /// block.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuPtzControl(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int ptzIdx, IntPtr pPtzCtrl);
        /// <summary>
        /// Writes the schedule for one channel; StoragePtr follows the same caller-allocated,
        /// pointer-only rule as the other Set calls.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuStorageSchedule(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo, IntPtr StoragePtr);
        /// <summary>
        /// Counterpart of CuGetPuUploadConfig, taking the settings as a caller-filled IntPtr.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuUploadConfig(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr userData);
        /// <summary>
        /// index is the channel argument, named differently from channelNo in CuGetPuVideoIn, and
        /// dataPtr is the caller-filled block.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetPuVideoIn(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int index, IntPtr dataPtr);
        /// <summary>
        /// Like CuRebootPu, this takes only the two handles and the marshaled id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuShutdownPu(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        // sends a dialog request (voice call: iType GARNEMEX_PUCFG_DIALOG_TYPE_CUCHAT) to another user; the answer comes as the
        // control result GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE with pUserData echoed
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSendOpenDialogCmd(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] targetUserId, int targetIndex, ref GARNEMEX_PUCFG_OpenDialog openDialog, IntPtr pUserData);
        /// <summary>
        /// flag is a byte array marshaled like the id arrays, not an int. stManualRecord is passed
        /// by ref and so is copied back after the call.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_PuManualRemoteRecord(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] flag, int channelNo, ref GARNEMEX_PUCFG_ManualRecord stManualRecord);
        /// <summary>
        /// pSnap is a caller-supplied block and pUserData a pointer-sized value, both forwarded
        /// without managed inspection.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_PuRemoteSnapshot(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo, IntPtr pSnap, IntPtr pUserData);
        /// <summary>
        /// Add, Del and Mod all take the same pZoneInfo pointer, so one filled block layout serves
        /// all three calls.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_RemotePuGroupAdd(IntPtr hSdk, IntPtr session, IntPtr pZoneInfo);
        /// <summary>
        /// Uses the same pZoneInfo block as RemotePuGroupAdd and RemotePuGroupMod.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_RemotePuGroupDel(IntPtr hSdk, IntPtr session, IntPtr pZoneInfo);
        /// <summary>
        /// Takes a marshaled id instead of the zone block the add, delete and modify calls use.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_RemotePuGroupGetInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// Takes nothing beyond the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_RemotePuGroupGetList(IntPtr hSdk, IntPtr session);
        /// <summary>
        /// Shares the pZoneInfo shape with RemotePuGroupAdd and RemotePuGroupDel.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_RemotePuGroupMod(IntPtr hSdk, IntPtr session, IntPtr pZoneInfo);
        #endregion

        #region Video/audio dialogs
        /// <summary>
        /// Takes a dialog handle by value, as CuCloseDialog below does, so neither close call can
        /// clear the caller's handle variable.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CloseDialog(IntPtr hSdk, IntPtr m_hDialog);
        /// <summary>
        /// With no MarshalAs, each of the four bool parameters is marshaled as a 4-byte Win32 BOOL,
        /// where 0 is false and 1 is true. The native signature must declare 4-byte values in these
        /// positions.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuAVStop(IntPtr hSdk, IntPtr dialog, bool audio, bool video, bool mute, bool fullAudio, IntPtr hWnd);
        /// <summary>
        /// net is passed by ref, so the runtime marshals the caller's network struct in and copies
        /// it back after the call.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuApplyControlParam(IntPtr hSdk, IntPtr dialog, int maxSingleRecordFileTime, int speakVolume, ref GARNEMEX_DialogControlParam_Network net);
        /// <summary>
        /// dialog is a ref, so native code writes the new dialog handle into the caller's variable,
        /// and rect and net travel by ref. id and id10 both go through the custom marshaler, and
        /// videoTrans becomes a 4-byte BOOL. The two delegates follow the keep-alive rule for as
        /// long as the dialog may raise events.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuBrowseAndTalkPu(IntPtr hSdk, ref IntPtr dialog, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo, IntPtr hWnd, ref GARNEMEX_Rect rect, int playVolume, int speakVolume, int singleRecFileSec, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id10, bool videoTrans, int iDataDialogType, ref GARNEMEX_DialogControlParam_Network net, CuDialogEventHandler.GARNEMEX_Dialog_OnDialogEvent dialog_OnDialogEvent, CuDialogEventHandler.GARNEMEX_Dialog_OnStorageEvent dialog_OnStorageEvent);
        /// <summary>
        /// Same shape as CuBrowseAndTalkPu, but with one volume argument instead of play and speak
        /// volumes and an added int fileFormat. The written dialogHandle is what the later dialog
        /// calls take by value.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuBrowsePu(IntPtr hSdk, ref IntPtr dialogHandle, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNumber, IntPtr browControlHandle, ref GARNEMEX_Rect browRect, int volume, int singleRecFileTime, int fileFormat, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id10, bool isTransVideo, int iDataDialogType, ref GARNEMEX_DialogControlParam_Network net, CuDialogEventHandler.GARNEMEX_Dialog_OnDialogEvent dialog_OnDialogEvent, CuDialogEventHandler.GARNEMEX_Dialog_OnStorageEvent dialog_OnStorageEvent);
        /// <summary>
        /// rect is passed by ref, and hWnd is a pointer-sized window handle forwarded unchanged.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuChangeWindow(IntPtr hSdk, IntPtr dialog, IntPtr hWnd, ref GARNEMEX_Rect rect);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuCloseDialog(IntPtr hSdk, IntPtr dialog);
        /// <summary>
        /// speed is a raw int passed straight through, with no managed mapping or range check.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDialogChangeSpeed(IntPtr hSdk, IntPtr hDialog, int speed);
        /// <summary>
        /// jump is a raw int forwarded unchanged, as with the speed call above.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDialogJump(IntPtr hSdk, IntPtr hDialog, int jump);
        /// <summary>
        /// Pause, Resume and Step take only the SDK handle and the dialog handle.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDialogPause(IntPtr hSdk, IntPtr hDialog);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDialogResume(IntPtr hSdk, IntPtr hDialog);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDialogStep(IntPtr hSdk, IntPtr hDialog);
        /// <summary>
        /// All five ref ints are written by native code and copied back into the caller's variables
        /// after the call. Their values before the call play no part on the managed side.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetDialogStatisticData(IntPtr hSdk, IntPtr m_hDialog, ref int iVideoLost, ref int iAudioLost, ref int iFps, ref int iRecvVideoFps, ref int iKbps);
        /// <summary>
        /// Has exactly the same parameter list as CuNewTalk, so code can switch between the two
        /// entry points without changing its arguments. dialog receives the new handle by ref.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuNewPropaganda(IntPtr hSdk, ref IntPtr dialog, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo, int playVolume, int speakVolume, int iDataDialogType, ref GARNEMEX_DialogControlParam_Network net, CuDialogEventHandler.GARNEMEX_Dialog_OnDialogEvent dialog_OnDialogEvent, CuDialogEventHandler.GARNEMEX_Dialog_OnStorageEvent dialog_OnStorageEvent);
        /// <summary>
        /// The dialog handle comes back through the ref parameter, and both delegates must stay
        /// referenced while the dialog is open.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuNewTalk(IntPtr hSdk, ref IntPtr dialog, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo, int playVolume, int speakVolume, int iDataDialogType, ref GARNEMEX_DialogControlParam_Network net, CuDialogEventHandler.GARNEMEX_Dialog_OnDialogEvent dialog_OnDialogEvent, CuDialogEventHandler.GARNEMEX_Dialog_OnStorageEvent dialog_OnStorageEvent);
        /// <summary>
        /// Uses GPS-specific delegate types for event and data callbacks instead of the dialog and
        /// storage delegates. strNetParam is passed by ref.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuOpenGpsDialog(IntPtr hSdk, ref IntPtr dialogHandle, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo, int iDataDialogType, ref GARNEMEX_DialogControlParam_Network strNetParam, CuDialogEventHandler.GARNEMEX_GpsDialog_OnEvent gpsDialog_OnEvent, CuDialogEventHandler.GARNEMEX_GpsDialog_OnData gpsDialog_OnData);
        /// <summary>
        /// The TSP dialog takes iDeviceIndex where the V2 form takes channelNo. Both return the
        /// handle through dialogHandle by ref.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuOpenTspDialog(IntPtr hSdk, ref IntPtr dialogHandle, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int iDeviceIndex, int iDataDialogType, ref GARNEMEX_DialogControlParam_Network net, CuDialogEventHandler.GARNEMEX_TspDialog_OnEvent tspDialog_OnEvent, CuDialogEventHandler.GARNEMEX_TspDialog_OnData tspDialog_OnData);
        /// <summary>
        /// bReadEnable and bWriteEnable are declared as int rather than bool, so the caller passes
        /// integer values directly, with no BOOL conversion by the marshaler.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuOpenTspDialogV2(IntPtr hSdk, ref IntPtr dialogHandle, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int channelNo, int iDataDialogType, ref GARNEMEX_DialogControlParam_Network strNetParam, CuDialogEventHandler.GARNEMEX_TspDialog_OnEvent tspDialog_OnEvent, CuDialogEventHandler.GARNEMEX_TspDialog_OnData tspDialog_OnData, int bReadEnable, int bWriteEnable);
        /// <summary>
        /// volume is forwarded as a raw int for an already opened dialog.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuPlayVolume(IntPtr hSdk, IntPtr dialog, int volume);
        /// <summary>
        /// dispRect is passed by ref and marshaled in and back out.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuResizeDialogWindowV2(IntPtr hSdk, IntPtr dialog, ref GARNEMEX_Display_Rect dispRect);
        /// <summary>
        /// rotateAngle360 is forwarded unchanged as an int.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuRotateDialog(IntPtr hSdk, IntPtr dialog, int rotateAngle360);
        /// <summary>
        /// RecordPath is a byte array converted by the custom marshaler, not a string. The caller
        /// must encode the path before passing it.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetRecordStorageParam(IntPtr hSdk, IntPtr hDialog, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] RecordPath, int MaxSingleRecordFileTime);
        /// <summary>
        /// fill_or_zoom is forwarded as a plain int.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSizeDialog(IntPtr hSdk, IntPtr dialog, int fill_or_zoom);
        /// <summary>
        /// The second argument is a marshaled byte array and quality a plain int.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSnapshot(IntPtr hSdk, IntPtr hDialog, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int quality);
        /// <summary>
        /// SpeakVolume is forwarded unchanged, the counterpart of CuPlayVolume.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSpeakVolume(IntPtr hSdk, IntPtr dialog, int SpeakVolume);
        /// <summary>
        /// strSend is a blittable byte array passed as a pointer to its pinned elements. length
        /// must not exceed strSend.Length, or native code reads beyond the array.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuWriteTsp(IntPtr hSdk, IntPtr dialog, byte[] strSend, uint length);
        /// <summary>
        /// pamPtr and pamControlPtr are two caller-supplied blocks that native code may fill. Both
        /// must be large enough for their native layouts.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_GetDialogInfo(IntPtr hSdk, IntPtr dialog, IntPtr pamPtr, IntPtr pamControlPtr);
        /// <summary>
        /// Takes the V2 delegate types declared on DialogManager rather than those on
        /// CuDialogEventHandler. The ref handle receives the dialog, and the two parameter blocks
        /// are caller-filled pointers.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_OpenDialog(IntPtr hSdk, ref IntPtr m_hDialog, IntPtr m_ptDialogParam, IntPtr m_ptDialogCtrlParam, DialogManager.GARNEMEX_Dialog_OnDialogEventV2 dialog_OnDialogEvent, DialogManager.GARNEMEX_Dialog_OnStorageEventV2 dialog_OnStorageEvent);
        /// <summary>
        /// Uses an OnRenderEvent delegate where the browse and talk calls use a storage event.
        /// hDialog comes back through ref, and the three int options are forwarded unchanged.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_PlayRemoteRecord(IntPtr hSdk, ref IntPtr hDialog, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id4, IntPtr handle, int offsetTime, int iPlayWithNoArchivesIfram, int iPlayWithNoArchivesCompl, int iDataDialogType, CuDialogEventHandler.GARNEMEX_Dialog_OnDialogEvent onDlgEvent, CuDialogEventHandler.GARNEMEX_Dialog_OnRenderEvent onRenderEvent);
        /// <summary>
        /// Registers a render delegate per SDK handle rather than per dialog. The instance must
        /// stay referenced while native code may call it.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_SetAfterRender(IntPtr hSdk, DialogManager.GARNEMEX_Dialog_afterRender dialog_AfterRender);
        /// <summary>
        /// Takes the same parameter-block pointer type as OpenDialog, but with an existing dialog
        /// handle passed by value.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_UpdateDialog(IntPtr hSdk, IntPtr m_hDialog, IntPtr m_ptDialogParam);
        #endregion

        #region Searches
        /// <summary>
        /// pTarget, pRequest and pUserData are all caller-supplied pointers that cross unchanged.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_Search_File(IntPtr hSdk, IntPtr session, IntPtr pTarget, IntPtr pRequest, IntPtr pUserData);
        /// <summary>
        /// request_ptr and puListFilter_ptr are two caller-filled blocks. Nothing on the managed
        /// side validates them.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_Search_PUListV2(IntPtr hSdk, IntPtr session, IntPtr request_ptr, IntPtr puListFilter_ptr);
        /// <summary>
        /// stRequest and stUserData are raw pointers despite their st prefixes, so the caller
        /// marshals the structures itself.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_Search_UserList(IntPtr hSdk, IntPtr session, IntPtr stRequest, IntPtr stUserData);
        #endregion

        #region File transfer
        /// <summary>
        /// Takes the transfer handle by value, so the caller's copy still holds the old pointer
        /// afterwards.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVFileTransferClose(IntPtr hSdk, IntPtr hTransfer);
        /// <summary>
        /// transferInfo is passed by ref, so native code fills the caller's struct and it is copied
        /// back on return.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVFileTransferGetInfo(IntPtr hSdk, IntPtr hTransfer, ref GARNEMEX_File_TransferInfo transferInfo);
        /// <summary>
        /// phTransfer receives the new transfer handle through ref, and structPtr is the
        /// caller-filled open request.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVFileTransferOpen(IntPtr hSdk, ref IntPtr phTransfer, IntPtr structPtr);
        /// <summary>
        /// Takes no transfer handle, only the SDK handle and a caller-filled control block.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVFileTransferSetGlobalParam(IntPtr hSdk, IntPtr stFileTransferControlPoi);
        /// <summary>
        /// The DeleOnTransferOpenEvent delegate becomes a native function pointer, so its instance
        /// must stay referenced as long as native code may call it.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVFileTransferSetProcFunc(IntPtr hSdk, DeleOnTransferOpenEvent m_OnTransferOpenEvent);
        #endregion

        #region IM
        /// <summary>
        /// targetId is a managed string; with no CharSet set, it is converted by the default ANSI
        /// rules, unlike the byte-array ids used elsewhere. pMsg and pUserData are raw pointers.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_SendIMMessage(IntPtr hSdk, IntPtr session, string targetId, int index, IntPtr pMsg, IntPtr pUserData);
        /// <summary>
        /// count should match the number of message entries laid out at pMsgs. Only the pointer and
        /// the int cross, so the managed side cannot check them against each other.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_SendIMMessage_Combination(IntPtr hSdk, IntPtr session, string targetId, int index, IntPtr pMsgs, int count, IntPtr pUserData);
        #endregion

        #region Conference
        /// <summary>
        /// ptr and count travel together, and count should equal the number of entries the caller
        /// laid out at ptr. The same pairing appears in the delete and modify participant calls.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfAddParticipator(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr, int count);
        /// <summary>
        /// info is a caller-filled block for the conference identified by the marshaled id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfCreate(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr info);
        /// <summary>
        /// Same id, ptr and count shape as ConfAddParticipator.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfDelParticipator(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr, int count);
        /// <summary>
        /// Takes only the marshaled conference id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfDelete(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// Takes only the marshaled conference id, like ConfDelete, ConfStart and ConfStop.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfExit(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// bv_attendee_info is a caller-filled pointer passed alongside the id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfJoint(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr bv_attendee_info);
        /// <summary>
        /// bv_conf_baseinfo is a caller-filled pointer passed with the id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfMod(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr bv_conf_baseinfo);
        /// <summary>
        /// Uses the same ptr and count pairing as the add and delete participant calls.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfModParticipator(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr, int count);
        /// <summary>
        /// apply is forwarded as a plain int rather than a bool, so no BOOL conversion happens.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfParticipatorApplySpeak(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr, int apply);
        /// <summary>
        /// invite is a plain int forwarded unchanged, mirroring the apply argument above.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfParticipatorInviteSpeak(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr, int invite);
        /// <summary>
        /// Takes only the marshaled id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfParticipatorLeave(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// A single ptr with no count, unlike the multi-entry participant calls.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfParticipatorModify(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr);
        /// <summary>
        /// intPtr is a caller-supplied block passed unchanged with the id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfParticipatorReturn(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr intPtr);
        /// <summary>
        /// ptr is a caller-filled block passed with the id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfParticipatorVolumeChange(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr);
        /// <summary>
        /// ptrRequest and pUserData are raw pointers with no id array.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfSearchHistoryMsg(IntPtr hSdk, IntPtr session, IntPtr ptrRequest, IntPtr pUserData);
        /// <summary>
        /// ConfStart and ConfStop take identical arguments.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfStart(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ConfStop(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// flag is a plain int forwarded with the marshaled id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetConfInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int flag);
        /// <summary>
        /// Takes only a flag beyond the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetConfList(IntPtr hSdk, IntPtr session, int flag);
        /// <summary>
        /// Pairs with SetConfParticipatorDefaultConf, which adds a ptr and an int set argument.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetConfParticipatorDefaultConf(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        /// <summary>
        /// method is a plain int forwarded unchanged alongside the id and the caller-filled ptr.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_InviteJionOrShiftOutConf(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr, int method);
        /// <summary>
        /// set is an int rather than a bool, so it is passed as is, with no BOOL conversion.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_SetConfParticipatorDefaultConf(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, IntPtr ptr, int set);
        #endregion

        #region Users / groups / online users
        /// <summary>
        /// The group add, delete, get and modify calls each take a single caller-filled pointer
        /// after the session.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuAddGroupInfo(IntPtr hSdk, IntPtr session, IntPtr userData);
        /// <summary>
        /// userData here is an IntPtr to a caller-filled block, like the other user calls that take
        /// a pointer.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuAddUserInfo(IntPtr hSdk, IntPtr session, IntPtr userData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDelGroupInfo(IntPtr hSdk, IntPtr session, IntPtr pUserInfo);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDelUserInfo(IntPtr hSdk, IntPtr session, IntPtr pUserInfo);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetGroupInfo(IntPtr hSdk, IntPtr session, IntPtr pUserInfo);
        /// <summary>
        /// The list calls in this block take an int flag and no pointers.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetGroupList(IntPtr hSdk, IntPtr session, int flag);
        /// <summary>
        /// Takes nothing beyond the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetOnlineUserList(IntPtr hSdk, IntPtr session);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetUserInfo(IntPtr hSdk, IntPtr session, IntPtr pUserInfo);
        /// <summary>
        /// Adds a pointer-sized pUserData to the CuGetUserInfo arguments.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetUserInfoV2(IntPtr hSdk, IntPtr session, IntPtr pUserInfo, IntPtr pUserData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetUserList(IntPtr hSdk, IntPtr session, int flag);
        /// <summary>
        /// Same signature as CuGetUserList, so switching between them changes only the entry point.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetUserListAll(IntPtr hSdk, IntPtr session, int flag);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuModGroupInfo(IntPtr hSdk, IntPtr session, IntPtr userData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuModUserInfo(IntPtr hSdk, IntPtr session, IntPtr userData);
        /// <summary>
        /// resultPointer and queryUserResultPointer are two caller-supplied blocks for native code
        /// to read or fill.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_GetUserCmpResult(IntPtr hSdk, IntPtr session, IntPtr resultPointer, IntPtr queryUserResultPointer);
        /// <summary>
        /// userData and pUserData are both pointer-sized values here.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_GetUserOnlineInfo(IntPtr hSdk, IntPtr session, IntPtr userData, IntPtr pUserData);
        /// <summary>
        /// InviteOnlineUser and KickOutUser take the same single-pointer shape.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_InviteOnlineUser(IntPtr hSdk, IntPtr session, IntPtr userData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_KickOutUser(IntPtr hSdk, IntPtr session, IntPtr userData);
        /// <summary>
        /// pUserInfo must point at a fully written block, since only its address crosses.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_ModfiyUserPassword(IntPtr hSdk, IntPtr session, IntPtr pUserInfo);
        #endregion

        #region Alarm link actions / events
        /// <summary>
        /// pEvent is a caller-filled pointer, forwarded with the session.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_BVEventProcess(IntPtr hSdk, IntPtr session, IntPtr pEvent);
        /// <summary>
        /// ptrLinkAction is caller-allocated and must be fully written before the call.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_EventAddLinkAction(IntPtr hSdk, IntPtr session, IntPtr ptrLinkAction);
        /// <summary>
        /// Takes nothing beyond the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_EventGetLinkActionList(IntPtr hSdk, IntPtr session);
        /// <summary>
        /// belinkAction is a caller-filled pointer like the one EventAddLinkAction takes.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_EventModLinkAction(IntPtr hSdk, IntPtr session, IntPtr belinkAction);
        #endregion

        #region Regions / routes
        /// <summary>
        /// Every region and route call after this one takes either a single caller-filled pointer
        /// or, for the list calls, nothing extra.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuAddRegion(IntPtr hSdk, IntPtr session, IntPtr pData);
        /// <summary>
        /// lpRoutePath is a raw pointer to the caller's path block.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuAddRoutePathInfo(IntPtr hSdk, IntPtr session, IntPtr lpRoutePath);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuAddRoutePlanInfo(IntPtr hSdk, IntPtr session, IntPtr pData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDelRegion(IntPtr hSdk, IntPtr session, IntPtr pData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDelRoutePathInfo(IntPtr hSdk, IntPtr session, IntPtr pData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuDelRoutePlanInfo(IntPtr hSdk, IntPtr session, IntPtr pData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetRegion(IntPtr hSdk, IntPtr session, IntPtr pData);
        /// <summary>
        /// Takes only the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetRegionList(IntPtr hSdk, IntPtr session);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetRoutePathInfo(IntPtr hSdk, IntPtr session, IntPtr pData);
        /// <summary>
        /// Takes only the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetRoutePathList(IntPtr hSdk, IntPtr session);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuGetRoutePlanInfo(IntPtr hSdk, IntPtr session, IntPtr pData);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuModRoutePathInfo(IntPtr hSdk, IntPtr session, IntPtr pData);
        /// <summary>
        /// lpMidRoutePlan is a caller-filled pointer, the same shape as the other route-plan calls.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuModRoutePlanInfo(IntPtr hSdk, IntPtr session, IntPtr lpMidRoutePlan);
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_CuSetRegion(IntPtr hSdk, IntPtr session, IntPtr pData);
        #endregion

        #region NRU / decoder
        /// <summary>
        /// deviceId is marshaled like the other id arrays, and flag is forwarded unchanged.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_DecoderGetDeviceInfo(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] deviceId, int flag);
        /// <summary>
        /// Same argument shape as DecoderGetDeviceInfo.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_DecoderGetOptions(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] deviceId, int flag);
        /// <summary>
        /// decoderChaIndex and userData are plain ints, so userData cannot hold an address in a
        /// 64-bit process.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_GetDecoderChannelParam(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int decoderChaIndex, int userData);
        /// <summary>
        /// Same shape as GetDecoderChannelParam, with a display channel index in place of the
        /// decoder channel index.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_GetDisplayChannelParam(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, int displayChanIndex, int userData);
        /// <summary>
        /// Takes only a flag beyond the two handles.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_NruGetList(IntPtr hSdk, IntPtr session, int flag);
        /// <summary>
        /// item is passed by ref, so the runtime marshals the caller's list item in and copies it
        /// back after the call.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_NruGetOneSchedule(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id, ref GARNEMEX_NRUCFG_Storage_Schedule_ListItem item);
        /// <summary>
        /// Takes only the two handles and the marshaled id.
        /// </summary>
        [DllImport("ManagedLayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManagedLayer_NruGetScheduleList(IntPtr hSdk, IntPtr session, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Utf8ZMarshaler))] byte[] id);
        #endregion
    }
}
