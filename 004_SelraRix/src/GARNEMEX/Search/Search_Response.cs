/*
 * Carries the server's answer to a search: the stSearchInfo header plus ten repeated result lists,
 * one per kind of search, numbered 2 to 11 like the filters of Search_Request. Each list is
 * created empty by its field initializer and exposed get-only, so it is never null. protobuf-net
 * appends decoded elements into the list and writes nothing for an empty one. Nothing here
 * restricts a response to one kind, so any mix of lists can be filled.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using GARNEMEX.PUConfig;
using GARNEMEX.UserConfig;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 服务器应答前端发起的搜索请求
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_Response")]
    public class Search_Response : ProtoBuf.IExtensible
    {
        // 错误码、页数、类型等信息
        private SearchInfo _stSearchInfo;
        /// <summary>
        /// Null by default and omitted while null, so a decoded response that arrived without a
        /// header leaves this null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stSearchInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SearchInfo stSearchInfo
        {
            get { return _stSearchInfo; }
            set { _stSearchInfo = value; }
        }

        // 文件列表
        [global::ProtoBuf.ProtoMember(2, Name = @"pFileInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_FileInfo> pFileInfo
        {
            get { return _pFileInfo; }
        }
        /// <summary>
        /// Readonly and initialized here, so the list object lives as long as the response.
        /// Deserializing into a response that already holds files adds to the existing entries
        /// rather than replacing them.
        /// </summary>
        private readonly List<Search_FileInfo> _pFileInfo = new List<Search_FileInfo>();

        // 操作员登录登出日志
        [global::ProtoBuf.ProtoMember(3, Name = @"pCULoginLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_CULoginLog> pCULoginLog
        {
            get { return _pCULoginLog; }
        }
        private readonly List<Search_CULoginLog> _pCULoginLog = new List<Search_CULoginLog>();

        // 设备登录登出日志
        [global::ProtoBuf.ProtoMember(4, Name = @"pPULoginLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_PULoginLog> pPULoginLog
        {
            get { return _pPULoginLog; }
        }
        private readonly List<Search_PULoginLog> _pPULoginLog = new List<Search_PULoginLog>();

        // 操作日志
        [global::ProtoBuf.ProtoMember(5, Name = @"pOperateLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_OperateLog> pOperateLog
        {
            get { return _pOperateLog; }
        }
        private readonly List<Search_OperateLog> _pOperateLog = new List<Search_OperateLog>();

        // 会话日志
        [global::ProtoBuf.ProtoMember(6, Name = @"pDialogLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_DialogLog> pDialogLog
        {
            get { return _pDialogLog; }
        }
        private readonly List<Search_DialogLog> _pDialogLog = new List<Search_DialogLog>();

        // 采集设备列表
        [global::ProtoBuf.ProtoMember(7, Name = @"pPUList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_PUList> pPUList
        {
            get { return _pPUList; }
        }
        /// <summary>
        /// Each tag 7 occurrence on the wire becomes one Search_PUList element, in wire order.
        /// </summary>
        private readonly List<Search_PUList> _pPUList = new List<Search_PUList>();

        // 异常事件列表
        [global::ProtoBuf.ProtoMember(8, Name = @"pEventLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Event_SourceSaved> pEventLog
        {
            get { return _pEventLog; }
        }
        /// <summary>
        /// Event results come back as Event_SourceSaved records, not as Search_EventFilter
        /// instances, so the filter and result shapes differ.
        /// </summary>
        private readonly List<Event_SourceSaved> _pEventLog = new List<Event_SourceSaved>();

        // 用户列表
        [global::ProtoBuf.ProtoMember(9, Name = @"pUserList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GARNEMEX.UserConfig.User> pUserList
        {
            get { return _pUserList; }
        }
        /// <summary>
        /// User results reuse the User type of GARNEMEX.UserConfig rather than a search-specific
        /// record.
        /// </summary>
        private readonly List<GARNEMEX.UserConfig.User> _pUserList = new List<GARNEMEX.UserConfig.User>();

        // 即时消息的列表
        [global::ProtoBuf.ProtoMember(10, Name = @"pIMMsgList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_IMMsg> pIMMsgList
        {
            get { return _pIMMsgList; }
        }
        private readonly List<Search_IMMsg> _pIMMsgList = new List<Search_IMMsg>();

        // 认证代理的列表
        [global::ProtoBuf.ProtoMember(11, Name = @"pUAList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Search_UAInfo> pUAList
        {
            get { return _pUAList; }
        }
        private readonly List<Search_UAInfo> _pUAList = new List<Search_UAInfo>();

        /// <summary>
        /// Unknown fields from the wire are parked here and written back on re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
