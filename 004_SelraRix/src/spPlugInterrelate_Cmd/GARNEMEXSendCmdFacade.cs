/*
 * Implements IBVCUSendCmdFacade by passing each plug-in command to the native wrapper
 * BVSDKAdapter, or to the dialog helper held in the GlobalParam singleton, using the SDK handle
 * that singleton keeps. Most methods fetch the singleton, return GARNEMEX_RESULT_E_FAILED when it
 * or a required input is missing, encode string IDs as UTF-8 bytes, and cast the SDK's int result
 * to ResultValue. The generic-request methods build a ManagedLayer.LayerRequest envelope holding
 * the session handle, method, sub-method, customType and a protobuf payload. They serialize it
 * with SpProtoBuf.Help and pass it to ManagedLayer_CuSendRequest along with a 1024-byte unmanaged
 * response buffer. Those that return data copy the bytes out, parse a LayerRequestResponse and
 * take one payload field before freeing the buffer. The list, info and alert queries pass a hash
 * of the plug-in ID and give back only a status code; the class keeps no fields, so all shared
 * state lives in GlobalParam.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using GARNEMEX.Search;
using ManagedLayer;
using SelraRix;
using SpProtoBuf;
using spPlugInterrelate_Entity;

namespace spPlugInterrelate_Cmd
{
    /// <summary>
    /// BVCU接口调用类
    /// </summary>
    public class GARNEMEXSendCmdFacade : IBVCUSendCmdFacade
    {
        #region 会话
        /// <summary>
        /// 获取会话信息（结果为:GARNEMEX_RESULT_S_OK时,获取成功，或者重连成功。）
        /// </summary>
        /// <param name="sessionHandle">会话句柄</param> 
        /// <param name="sessionInfo">返回的会话信息</param>  
        /// <param name="plugInfo">插件信息</param>
        /// <returns></returns>
        public ResultValue SendCmd_SessionInfo_Get(nint sessionHandle,out GARNEMEX_SessionInfo sessionInfo,GARNEMEXPlugInformation plugInfo)
        {
            // info is the object the SDK fills; sessionInfo is set to it now so that the out
            // parameter already holds a freshly constructed instance on the early E_FAILED returns
            // below.
            GARNEMEX_SessionInfo info = new GARNEMEX_SessionInfo();
            sessionInfo = info;
            // A null plugInfo fails before the singleton is touched, even though nothing else in
            // this method reads plugInfo.
            if (plugInfo == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuGetSessionInfo(ptr.garnemexSdkHandle, sessionHandle, ref info);

            // Assigned again after the SDK call, which got info by ref, so the caller sees the
            // filled values; this happens whatever ret is, so check the result before trusting
            // sessionInfo.
            sessionInfo=info;
            // The SDK's int code is cast straight to ResultValue, so a code outside the enum's
            // named values reaches the caller unchanged rather than being mapped to E_FAILED.
            return (ResultValue)ret;
        }

        #endregion 会话

        #region 获取PU列表

        /// <summary>
        /// 获取PU列表
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_PuList_Get(nint sessionHandle ,GARNEMEXPlugInformation plugInfo)
        {
            if (plugInfo == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // After this check the SDK gets the singleton's SDK handle and an int made from
            // plugInfo.ID.GetHashCode(), not the ID itself; only the status code comes back
            // through this method.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuGetPuList(ptr.garnemexSdkHandle, sessionHandle,plugInfo.ID.GetHashCode());

            return (ResultValue)ret;
        }
        #endregion 获取PU列表


        #region 虚拟PU相关操作

        /// <summary>
        /// 搜索PU列表
        /// </summary>
        /// <param name="sessionHandle">被搜索的会话句柄</param>
        /// <param name="plugInfo">插件信息</param>
        /// <param name="iOnlineStatus">上线状态（-1或者未定义:所有 0:非上线  1:上线）</param>
        /// <param name="idOrName">PU_ID或者PU名称或其一部分（留空：不限定）</param>
        /// <param name="groupId">所属分组ID（留空：不限定）</param>
        /// <param name="page">请求的页码（1起编，0：表示获取指定名称下的范围内的数量）</param>
        /// <param name="pageSize">每页的大小 （取值：0~100）</param>
        /// <returns></returns>
        public ResultValue SendCmd_PuList_Search(nint sessionHandle, GARNEMEXPlugInformation plugInfo, int iOnlineStatus, string idOrName, string groupId,int page,int pageSize)
        {
            if (plugInfo == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //调用原始接口
            byte[] idOrNameBytes = System.Text.Encoding.UTF8.GetBytes(idOrName);
            byte[] groupIdBytes = System.Text.Encoding.UTF8.GetBytes(groupId);
            // iOnlineStatus, page and pageSize are forwarded as given; the 0 to 100 range noted
            // for pageSize is not enforced in this method.
            int ret = BVSDKAdapter.ManagedLayer_CuSearchPuList(ptr.garnemexSdkHandle, sessionHandle,plugInfo.ID.GetHashCode()
                ,iOnlineStatus,idOrNameBytes,groupIdBytes,page ,pageSize);

            return (ResultValue)ret;
        }

        #endregion 虚拟PU相关操作

        #region 添加删除用户消息
        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue  SendCmd_Request(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo, int method, int subMethod, byte[] data)
        {
            // Generic request path: the caller supplies method, sub-method and a ready payload,
            // which are wrapped in a LayerRequest envelope; plugInfo is not read here.
            GlobalParam ptr = GlobalParam.GetInstance();
            LayerRequest LayerRequestData = new LayerRequest();
            // Both the 32-bit and 64-bit forms of the session handle are carried, so either
            // pointer width can read it. In a 64-bit process the 32-bit form keeps only the low
            // 32 bits of the handle value.
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = method;
            LayerRequestData.submethod = subMethod;
            // data goes into Payload unchanged; nothing here serializes it or checks it against
            // method and subMethod.
            LayerRequestData.Payload = data;

            // sendData ends up as the same object as LayerRequestData, so the fields read from it
            // in the call below are the ones just set.
            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            // outResLen starts as the capacity of the unmanaged buffer allocated below and goes by
            // ref so the SDK can report a length back; this method does not read it afterwards.
            int outResLen = 1024;
            // The whole envelope is serialized, and Payload is itself a byte array, so the payload
            // is carried as nested bytes inside the outer protobuf message.
            byte[] command = SpProtoBuf.Help.SerializeToArray<LayerRequest>(sendData);

            nint outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            // customType is passed both as a separate int argument and inside the serialized
            // command; it is never assigned in this method, so whatever default LayerRequest gives
            // it is what is sent.
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);
            // Freed straight after the call, so any response the SDK wrote is dropped and only the
            // status code leaves this method.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        #endregion 添加删除用户消息

        #region FileFilter
        /// <summary>
        /// Sends a file search through the generic request path: a Search_Request combining
        /// searchInfo and fileFilter becomes the payload under method 1 and sub-method 6144, while
        /// targetID and targetIndex are set on the envelope itself rather than inside the payload.
        /// </summary>
        public ResultValue SendCmd_Request_Search_FileFilter(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            string targetID, int targetIndex, SearchInfo searchInfo, Search_FileFilter fileFilter)
        {
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 1;
            LayerRequestData.submethod = 6144;
            LayerRequestData.szTargetID = targetID;
            LayerRequestData.iTargetIndex = targetIndex;
            GARNEMEX.Search.Search_Request req = new Search_Request();
            req.stSearchInfo = searchInfo;
            req.stFileFilter = fileFilter;
            // req is serialized on its own first, because Payload takes bytes rather than a
            // message object; the envelope is serialized again a few lines below.
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<GARNEMEX.Search.Search_Request>(req);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);
            // As in SendCmd_Request the response buffer is released unread, so search results are
            // not returned by this method; only the status code is.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        #endregion

        #region FileTransfer
        /// <summary>
        /// Opens a file transfer with the custom request type LCMT_BVFileTransferOpen and returns
        /// the handle found in the response through transferId; the result code and transferId must
        /// be read together.
        /// </summary>
        public ResultValue SendCmd_Request_FileTransferOpen(out long transferId, IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_GARNEMEX_File_TransferParam fileTransferParam)
        {
            // -1 means no handle: it stays -1 when the call returns nonzero, when the SDK reports
            // an empty response, or when the parsed response lacks its BVFileTransferOpen part.
            transferId = -1;
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            // Every custom-request method in this class sends this same method value with
            // sub-method 0; they differ only in customType and in the payload type serialized on
            // the next lines.
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = LayerCustomMethodType.LCMT_BVFileTransferOpen;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_GARNEMEX_File_TransferParam>(fileTransferParam);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            // Data is read only when the SDK returns 0 and reports a positive length; outResLen
            // then holds the count of response bytes, copied from unmanaged memory into a managed
            // array of exactly that size before parsing. Example: a 37-byte response leaves
            // outResLen at 37 and outData with 37 bytes.
            if (ret == 0 && outResLen > 0)
            {
                byte[] outData = new byte[outResLen];
                System.Runtime.InteropServices.Marshal.Copy(outResBuffer, outData, 0, outResLen);
                // Each level is null-checked below because the response payload carries different
                // fields for different requests: this method reads BVFileTransferOpen, while
                // others read BVFileTransferInfo, hDialog or dialogInfo.
                ManagedLayer.LayerRequestResponse resData = SpProtoBuf.Help.ParseFromArray<ManagedLayer.LayerRequestResponse>(outData);

                if (resData != null && resData.payload != null && resData.payload.BVFileTransferOpen != null)
                {
                    transferId = resData.payload.BVFileTransferOpen.hTransfer;
                }
                else
                {
                    // A missing part is only written to the console; the caller still gets ret,
                    // which is 0 here, with transferId left at -1.
                    System.Console.WriteLine("c# parse response fail");
                }
            }

            // Released only after the bytes were copied out, since outData has to be taken while
            // the unmanaged buffer still holds them; this line is reached whether or not a
            // response was parsed.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        /// <summary>
        /// Closes a file transfer by serializing param under LCMT_BVFileTransferClose; the response
        /// buffer is freed unread and only the status code is returned.
        /// </summary>
        public ResultValue SendCmd_Request_FileTransferClose(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_BVFileTransferHand param)
        {
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_BVFileTransferClose;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_BVFileTransferHand>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        /// <summary>
        /// Fetches transfer details with LCMT_BVFileTransferGetInfo. info stays null unless the
        /// call returns 0 with a non-empty response whose payload parses, and even then it is
        /// whatever BVFileTransferInfo holds, which may itself be null.
        /// </summary>
        public ResultValue SendCmd_Request_FileTransferGetInfo(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_BVFileTransferHand param, out Layer_GARNEMEX_File_TransferInfo info)
        {
            info = null;
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_BVFileTransferGetInfo;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_BVFileTransferHand>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            if (ret == 0 && outResLen > 0)
            {
                byte[] outData = new byte[outResLen];
                System.Runtime.InteropServices.Marshal.Copy(outResBuffer, outData, 0, outResLen);
                ManagedLayer.LayerRequestResponse resData = SpProtoBuf.Help.ParseFromArray<ManagedLayer.LayerRequestResponse>(outData);

                if (resData != null && resData.payload != null)
                {
                    info = resData.payload.BVFileTransferInfo;
                }
            }

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        #endregion  FileTransfer

        #region GARNEMEX_Dialog
        /// <summary>
        /// Opens a dialog through the custom request LCMT_GARNEMEX_Dialog_Open and returns the
        /// response's hDialog part, of type Layer_LCMT_GARNEMEX_HDialog, the same type that
        /// Dialog_Close and GetDialogInfo take as their param.
        /// </summary>
        public ResultValue SendCmd_Request_GARNEMEX_Dialog_Open(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_GARNEMEX_Dialog_Open param, out Layer_LCMT_GARNEMEX_HDialog hDialog)
        {
            // Stays null unless a 0 status comes with a non-empty response whose payload parses; a
            // parsed payload without hDialog also leaves it null.
            hDialog = null;
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_GARNEMEX_Dialog_Open;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_GARNEMEX_Dialog_Open>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            if (ret == 0 && outResLen > 0)
            {
                byte[] outData = new byte[outResLen];
                System.Runtime.InteropServices.Marshal.Copy(outResBuffer, outData, 0, outResLen);
                ManagedLayer.LayerRequestResponse resData = SpProtoBuf.Help.ParseFromArray<ManagedLayer.LayerRequestResponse>(outData);

                if (resData != null && resData.payload != null)
                {
                    hDialog = resData.payload.hDialog;
                }
            }

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        /// <summary>
        /// Closes the dialog described by param, the handle type Dialog_Open hands back; sent under
        /// LCMT_GARNEMEX_Dialog_Close with the response discarded.
        /// </summary>
        public ResultValue SendCmd_Request_GARNEMEX_Dialog_Close(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_GARNEMEX_HDialog param)
        {
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_GARNEMEX_Dialog_Close;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_GARNEMEX_HDialog>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        /// <summary>
        /// Sends a Layer_LCMT_GARNEMEX_Dialog_Update payload under LCMT_GARNEMEX_Dialog_Update;
        /// like Close, it reports only the status code and drops any response.
        /// </summary>
        public ResultValue SendCmd_Request_GARNEMEX_Dialog_Update(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_GARNEMEX_Dialog_Update param)
        {
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_GARNEMEX_Dialog_Update;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_GARNEMEX_Dialog_Update>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        /// <summary>
        /// Queries a dialog's details by its handle under LCMT_GARNEMEX_GetDialogInfo; dialogInfo
        /// is filled by the same 0-status, positive-length and parse checks as the other reading
        /// methods, otherwise it stays null.
        /// </summary>
        public ResultValue SendCmd_Request_GARNEMEX_GetDialogInfo(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_GARNEMEX_HDialog param, out Layer_GARNEMEX_DialogInfo dialogInfo)
        {
            dialogInfo = null;
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_GARNEMEX_GetDialogInfo;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_GARNEMEX_HDialog>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            if (ret == 0 && outResLen > 0)
            {
                byte[] outData = new byte[outResLen];
                System.Runtime.InteropServices.Marshal.Copy(outResBuffer, outData, 0, outResLen);
                ManagedLayer.LayerRequestResponse resData = SpProtoBuf.Help.ParseFromArray<ManagedLayer.LayerRequestResponse>(outData);

                if (resData != null && resData.payload != null)
                {
                    dialogInfo = resData.payload.dialogInfo;
                }
            }

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        /// <summary>
        /// Sends a Layer_LCMT_GARNEMEX_Dialog_Control payload under LCMT_GARNEMEX_Dialog_Control;
        /// only the status code is returned.
        /// </summary>
        public ResultValue SendCmd_Request_GARNEMEX_Dialog_Control(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_GARNEMEX_Dialog_Control param)
        {
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_GARNEMEX_Dialog_Control;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_GARNEMEX_Dialog_Control>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        /// <summary>
        /// Sends a Layer_LCMT_GARNEMEX_Dialog_Snapshot payload under LCMT_GARNEMEX_Dialog_Snapshot;
        /// any response the SDK writes is released unread.
        /// </summary>
        public ResultValue SendCmd_Request_GARNEMEX_Dialog_Snapshot(IntPtr sessionHandle, GARNEMEXPlugInformation plugInfo,
            Layer_LCMT_GARNEMEX_Dialog_Snapshot param)
        {
            GlobalParam ptr = GlobalParam.GetInstance();
            ManagedLayer.LayerRequest LayerRequestData = new ManagedLayer.LayerRequest();
            LayerRequestData.session32 = unchecked((int)sessionHandle.ToInt64());
            LayerRequestData.session64 = sessionHandle.ToInt64();
            LayerRequestData.method = 524287;
            LayerRequestData.submethod = 0;
            LayerRequestData.customType = ManagedLayer.LayerCustomMethodType.LCMT_GARNEMEX_Dialog_Snapshot;
            LayerRequestData.Payload = SpProtoBuf.Help.SerializeToArray<ManagedLayer.Layer_LCMT_GARNEMEX_Dialog_Snapshot>(param);

            LayerRequest sendData = new LayerRequest();
            sendData = LayerRequestData;
            int outResLen = 1024;
            byte[] command = SpProtoBuf.Help.SerializeToArray<ManagedLayer.LayerRequest>(sendData);

            IntPtr outResBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(outResLen);
            int ret = BVSDKAdapter.ManagedLayer_CuSendRequest(ptr.garnemexSdkHandle, sendData.method, sendData.submethod, (int)sendData.customType,
                command, command.Length, outResBuffer, ref outResLen);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(outResBuffer);

            return (ResultValue)ret;
        }
        #endregion

        #region 重启PU
        /// <summary>
        /// 重启PU
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="puID"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_Pu_Reboot(nint sessionHandle, string puID, GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // Only the singleton is checked; plugInfo is not read, and a null puID makes
            // UTF8.GetBytes throw ArgumentNullException before the SDK call.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuRebootPu(ptr.garnemexSdkHandle, sessionHandle,
                System.Text.Encoding.UTF8.GetBytes(puID));

            return (ResultValue)ret;
        }
        #endregion 重启PU

        #region 获取PU设备信息
        /// <summary>
        /// 获取PU设备信息
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="puId"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_PuDeviceInfo_Get(nint sessionHandle, string puId, GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // There is no plugInfo guard here, so a null plugInfo throws NullReferenceException
            // when its ID is hashed for the SDK call.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuGetPuDeviceInfo(ptr.garnemexSdkHandle, sessionHandle, System.Text.Encoding.UTF8.GetBytes(puId),
                plugInfo.ID.GetHashCode());

            return (ResultValue)ret;
        }
        #endregion 获取PU设备信息

        #region 开关GPS对话
        /// <summary>
        /// 打开GPS对话
        /// </summary>
        /// <param name="dialogHandle"></param>
        /// <param name="sessionHandle"></param>
        /// <param name="puId"></param>
        /// <param name="gpsChannelNumber"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_GpsDialog_Open(ref nint dialogHandle, nint sessionHandle, string puId, int gpsChannelNumber, GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // Delegates to the dialog helper in GlobalParam; dialogHandle travels by ref, so
            // whatever handle the helper writes reaches the caller, and the helper's ResultValue
            // is returned without a cast.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            ResultValue ret = ptr.garnemexDialog.GARNEMEXOpenGpsDialog(ref dialogHandle, ptr.garnemexSdkHandle, sessionHandle, puId, gpsChannelNumber);

            return ret;
        }

        /// <summary>
        /// 关闭GPS对话框
        /// </summary>
        /// <param name="gpsDialogHandle"></param>
        /// <returns></returns>
        public ResultValue SendCmd_GpsDialog_Close(nint gpsDialogHandle)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // The GPS dialog is closed through the same helper, given the singleton's SDK handle
            // and the handle returned by the open call.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            ResultValue ret = ptr.garnemexDialog.GARNEMEXCloseGpsDialog(ptr.garnemexSdkHandle, gpsDialogHandle);

            return ret;
        }
        #endregion 开关GPS对话
        #region 开关tsp对话
        /// <summary>
        /// 打开交通卡对话框
        /// </summary>
        /// <param name="dialogHandle"></param>
        /// <param name="sessionHandle"></param>
        /// <param name="puId"></param>
        /// <param name="tspChannelNumber"></param>
        /// <param name="plugInfo"></param>
        /// <param name="readEnable"></param>
        /// <param name="writeEnable"></param>
        /// <returns></returns>
        public ResultValue SendCmd_TspDialog_Open(ref nint dialogHandle, nint sessionHandle, string puId, int tspChannelNumber, GARNEMEXPlugInformation plugInfo, bool readEnable, bool writeEnable)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // readEnable and writeEnable are forwarded with puId and the channel number to the
            // helper; dialogHandle is passed by ref as in the GPS open.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            ResultValue ret = ptr.garnemexDialog.GARNEMEXOpenTspDialog(ref dialogHandle, ptr.garnemexSdkHandle, sessionHandle,
                puId, tspChannelNumber, readEnable, writeEnable);

            return ret;
        }
        /// <summary>
        /// 写交通卡对话框
        /// </summary>
        /// <param name="tspDialogHandle"></param>
        /// <param name="data"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_TspDialog_Write(nint tspDialogHandle, byte[] data
           , GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // data is handed to the helper unchanged, together with the SDK handle and the dialog
            // handle; plugInfo is not read.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            ResultValue ret = ptr.garnemexDialog.GARNEMEXWriteTspDialog(ptr.garnemexSdkHandle, tspDialogHandle, data);

            return ret;
        }

        /// <summary>
        /// 关闭交通卡对话框
        /// </summary>
        /// <param name="tspDialogHandle"></param>
        /// <returns></returns>
        public ResultValue SendCmd_TspDialog_Close(nint tspDialogHandle)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            ResultValue ret = ptr.garnemexDialog.GARNEMEXCloseGpsDialog(ptr.garnemexSdkHandle, tspDialogHandle);

            return ret;
        }
        #endregion 
        #region 音视频对话
        /// <summary>
        /// 音视频对话
        /// </summary>
        /// <param name="dialogHandle"></param>
        /// <param name="sessionHandle"></param>
        /// <param name="puId"></param>
        /// <param name="channelNumber"></param>
        /// <param name="browControlHandle"></param>
        /// <param name="browRect"></param>
        /// <param name="volume"></param>
        /// <param name="isTransVideo"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_AudioVideoDialog_Open(ref nint dialogHandle, nint sessionHandle, string puId, int channelNumber, nint browControlHandle, GARNEMEX_Rect browRect, int volume, bool isTransVideo, GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            // Network settings come from ptr.config rather than from the caller: the delay bounds
            // and the smoothing value are copied as is, and the timeout is turned from seconds
            // into milliseconds, e.g. ServerTimeoutSec = 30 gives iTimeOut = 30000; values above
            // 2147483 seconds would wrap in the default unchecked context.
            GARNEMEX_DialogControlParam_Network param = new GARNEMEX_DialogControlParam_Network();
            param.iDelayMax = ptr.config.DialogMaxDelay;
            param.iDelayMin = ptr.config.DialogMinDelay;
            param.iDelayVsSmooth = ptr.config.DialogSmoothVsDelay;
            param.iTimeOut = ptr.config.ServerTimeoutSec * 1000;

            //调用原始接口
            ResultValue ret = ptr.garnemexDialog.OpenAudioVideoDialog(ref dialogHandle, sessionHandle, puId, channelNumber, browControlHandle,
                ref browRect, volume, isTransVideo, ref param);

            // browRect and param go to the helper by ref, but browRect arrives here by value, so a
            // value the helper assigns to it is not seen by this method's caller.
            return ret;
        }

        /// <summary>
        /// 音视频对话
        /// </summary>
        /// <param name="dialogHandle"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_AudioVideoDialog_Close(IntPtr dialogHandle, GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // Closing goes straight to the SDK wrapper's ManagedLayer_CuCloseDialog rather than
            // through the dialog helper the open path used; plugInfo is not read.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuCloseDialog(ptr.garnemexSdkHandle, dialogHandle);

            return (ResultValue)ret;
        }

        /// <summary>
        /// 1.3.4.	对话框窗口变化
        /// </summary>
        /// <param name="sessionHandle"></param> 
        /// <param name="dialogHandle"></param>
        /// <param name="playControl"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_AudioVideoPlayWindow_Resize(nint sessionHandle, nint dialogHandle, Control playControl, GARNEMEXPlugInformation plugInfo)
        {
            // The rectangle spans the whole control in its own coordinates, origin 0,0 with right
            // = Width and bottom = Height; a 640 by 480 control gives left 0, top 0, right 640,
            // bottom 480. playControl must be non-null, and reading its Handle creates the window
            // handle if the control has none yet.
            GARNEMEX_Rect rect = new GARNEMEX_Rect();
            rect.top = 0;
            rect.left = 0;
            rect.bottom = playControl.Height;
            rect.right = playControl.Width;
            int ret = BVSDKAdapter.ManagedLayer_CuChangeWindow(GlobalParam.GetInstance().garnemexSdkHandle, dialogHandle, playControl.Handle,
                ref rect);
            return (ResultValue)ret;
        }
        #endregion 音视频对话

        #region 获取在线开关量报警通道
        /// <summary>
        /// 获取开关量报警信息
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="puID"></param>
        /// <param name="alertDevIndex"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_AlertIn_Get(nint sessionHandle, string puID, int alertDevIndex, GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // puID is UTF-8 encoded and alertDevIndex is forwarded as given; plugInfo is hashed
            // without a null check, so a null plugInfo throws NullReferenceException.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuGetPuAlertIn(ptr.garnemexSdkHandle, sessionHandle,
                System.Text.Encoding.UTF8.GetBytes(puID), alertDevIndex, plugInfo.ID.GetHashCode());

            return (ResultValue)ret;
        }
        #endregion

        #region 获取录像文件列表
        /// <summary>
        /// 录像回放
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_NruList_Get(nint sessionHandle, GARNEMEXPlugInformation plugInfo)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // Besides a missing singleton, a zero SDK handle is refused here, as in the user,
            // group and PTZ methods; plugInfo is hashed without a null check.
            if (ptr == null || ptr.garnemexSdkHandle == IntPtr.Zero)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_NruGetList(ptr.garnemexSdkHandle, sessionHandle,plugInfo.ID.GetHashCode());

            return (ResultValue)ret;
        }
        #endregion 录像回放

        #region 原始命令处理
        /// <summary>
        /// 要求对CUGW]转发上来的原始命令封包进行远程调用
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="commandHandle"></param>
        /// <returns></returns>
        public ResultValue SendCmd_Original(nint sessionHandle, nint commandHandle)
        {
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // commandHandle is forwarded as a raw pointer; SendCmd_SendCmd passes the unmanaged
            // block holding its marshaled GARNEMEX_Command.
            if (ptr == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_SendCmd(ptr.garnemexSdkHandle, sessionHandle, commandHandle);

            return (ResultValue)ret;
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public ResultValue SendCmd_SendCmd(nint sessionHandle, GARNEMEXOnCmdEntityCmd cmd)
        {
            //声明内存空间
            nint hMem = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_Command)));

            //生成结构
            GARNEMEX_Command stCmd = new GARNEMEX_Command();
            // The enum main and sub-methods are cast to the struct's int fields; target index,
            // timeout and target ID are copied as given.
            stCmd.iMethod = (int)cmd.MainMethod;
            stCmd.iSubMethod = (int)cmd.SubMethod;
            stCmd.iTargetIndex = cmd.TargetIndex;
            stCmd.iTimeOut = cmd.TimeOut;
            stCmd.szTargetID = cmd.TargetID;
            // iReserved gets two zeroed ints, and iSize records the same marshaled size used for
            // the allocation above, so the struct carries its own length.
            stCmd.iReserved = new int[2];
            stCmd.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_Command));

            //设备列表
            GetMsgContent(ref stCmd.stMsgContent, cmd.MsgContent, cmd.SubMethod);

            //封包命令结构
            System.Runtime.InteropServices.Marshal.StructureToPtr(stCmd, hMem, true);

            //远程调用
            return SendCmd_Original(sessionHandle, hMem);
        }
        /// <summary>
        /// Fills the message-content part of a command before it is marshaled. Only
        /// GARNEMEX_SUBMETHOD_PU_LIST is handled, by clearing pNext, pData and the count so the
        /// command carries no attached data; for any other sub-method the content is left as it
        /// was.
        /// </summary>
        private void GetMsgContent(ref GARNEMEX_CmdMsgContent cmdMsgContent, IList<object> dataList, GARNEMEXCmdSubMethod subMethod)
        {
            if (subMethod == GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_PU_LIST)
            {
                cmdMsgContent.pNext = IntPtr.Zero;
                cmdMsgContent.iDataCount = 0;
                cmdMsgContent.pData = IntPtr.Zero;
            }
        }
        #endregion 原始命令处理

        #region 用户组用户信息
        /// <summary>
        /// 获取权限用户组列表
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_UserGroupList_Get(nint sessionHandle, GARNEMEXPlugInformation plugInfo)
        {
            // Group and user list queries need a non-null plugInfo, a singleton and a nonzero SDK
            // handle; the group list comes back only as a status code.
            if (plugInfo == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            if (ptr == null || ptr.garnemexSdkHandle == IntPtr.Zero)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuGetGroupList(ptr.garnemexSdkHandle, sessionHandle, plugInfo.ID.GetHashCode());

            return (ResultValue)ret;
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="plugInfo"></param>
        /// <returns></returns>
        public ResultValue SendCmd_UserList_Get(nint sessionHandle, GARNEMEXPlugInformation plugInfo)
        {
            if (plugInfo == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //获取与原始接口的相关信息
            GlobalParam ptr = GlobalParam.GetInstance();
            // Same checks as the group list; the plug-in ID hash goes to
            // ManagedLayer_CuGetUserList and only the status code is returned.
            if (ptr == null || ptr.garnemexSdkHandle == IntPtr.Zero)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            //调用原始接口
            int ret = BVSDKAdapter.ManagedLayer_CuGetUserList(ptr.garnemexSdkHandle, sessionHandle, plugInfo.ID.GetHashCode());

            return (ResultValue)ret;
        }
        #endregion 用户组用户信息

        #region 云台控制
        /// <summary>
        /// 云台控制
        /// </summary>
        /// <param name="sessionHandle"></param>
        /// <param name="plugInfo"></param>
        /// <param name="puId"></param>
        /// <param name="ptzIdx"></param>
        /// <param name="ptzCtrl"></param>
        /// <returns></returns>
        public  ResultValue SendCmd_PTZControl(nint sessionHandle, GARNEMEXPlugInformation plugInfo, string puId, int ptzIdx, GARNEMEX_PUCFG_PTZControl ptzCtrl)
        {
            // Requires plugInfo, the singleton and a nonzero SDK handle before any memory is
            // allocated, so the early returns leave nothing to free.
            if (plugInfo == null)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }
            GlobalParam ptr = GlobalParam.GetInstance();
            if (ptr == null || ptr.garnemexSdkHandle == IntPtr.Zero)
            {
                return ResultValue.GARNEMEX_RESULT_E_FAILED;
            }

            // The PTZ structure is copied into a block sized by its marshaled size because the SDK
            // takes it as a pointer; fDeleteOld is false since the freshly allocated block holds
            // nothing to release.
            nint hMem = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                 System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_PTZControl)));

            System.Runtime.InteropServices.Marshal.StructureToPtr(ptzCtrl, hMem, false);

            int iRet = BVSDKAdapter.ManagedLayer_CuSetPuPtzControl(ptr.garnemexSdkHandle, sessionHandle, System.Text.Encoding.UTF8.GetBytes(puId), ptzIdx, hMem);

            // Success is decided by the SDK's SUCCEEDED test, not by comparing with zero, so other
            // success codes count too; they are all reported as GARNEMEX_RESULT_S_OK.
            bool isSucc = BVSDKAdapter.SUCCEEDED(iRet);
            // On failure the block is freed and the SDK's raw code is returned as a ResultValue.
            if (!isSucc)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(hMem);
                return (ResultValue)iRet;
            }
            else
            {
                // On success the caller gets GARNEMEX_RESULT_S_OK rather than the SDK's own code,
                // so a success code other than zero is reported as plain S_OK.
                return ResultValue.GARNEMEX_RESULT_S_OK;
            }
        }
        #endregion
    }
}
