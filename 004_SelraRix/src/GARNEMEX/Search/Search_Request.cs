/*
 * Wraps one search request from the front end to the server. stSearchInfo carries the base
 * information, and each other member is an optional filter for one kind of search: files, logs,
 * devices, events, users, instant messages or authentication agents. Filters default to null and
 * protobuf-net omits any null member, so only the members actually assigned reach the wire. Tags 2
 * to 11 line up by number and topic with the result lists of Search_Response.
 */
using System;
using ProtoBuf;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 前端向服务器发起的搜索请求状态
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_Request")]
    public class Search_Request : ProtoBuf.IExtensible
    {
        // 基本信息
        private SearchInfo _stSearchInfo;
        /// <summary>
        /// SearchInfo is also tag 1 of Search_Response, so both directions share one header type.
        /// Left null, no header is sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stSearchInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SearchInfo stSearchInfo
        {
            get { return _stSearchInfo; }
            set { _stSearchInfo = value; }
        }

        // 文件搜索的限制条件
        private Search_FileFilter _stFileFilter;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stFileFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_FileFilter stFileFilter
        {
            get { return _stFileFilter; }
            set { _stFileFilter = value; }
        }

        // 操作员登录登出的日志限制条件
        private Search_CULoginLog _stCULoginLogFilter;
        /// <summary>
        /// The log filters at tags 3 to 6 reuse the log record types themselves (Search_CULoginLog,
        /// Search_PULoginLog, Search_OperateLog, Search_DialogLog). Search_Response returns these
        /// same types as results, so a log filter has the shape of a log record.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stCULoginLogFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_CULoginLog stCULoginLogFilter
        {
            get { return _stCULoginLogFilter; }
            set { _stCULoginLogFilter = value; }
        }

        // 设备登录登出的日志限制条件
        private Search_PULoginLog _stPULoginLogFilter;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"stPULoginLogFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_PULoginLog stPULoginLogFilter
        {
            get { return _stPULoginLogFilter; }
            set { _stPULoginLogFilter = value; }
        }

        // 操作日志的限制条件
        private Search_OperateLog _stOperateFilter;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"stOperateFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_OperateLog stOperateFilter
        {
            get { return _stOperateFilter; }
            set { _stOperateFilter = value; }
        }

        // 会话日志的限制条件
        private Search_DialogLog _stDialogLogFilter;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"stDialogLogFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_DialogLog stDialogLogFilter
        {
            get { return _stDialogLogFilter; }
            set { _stDialogLogFilter = value; }
        }

        // 采集设备的限制条件
        private Search_PUListFilter _stPUListFilter;
        /// <summary>
        /// The device filter is Search_PUListFilter, while the matching response entries under tag
        /// 7 are Search_PUList. Unlike the log tags, the request and result types differ here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"stPUListFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_PUListFilter stPUListFilter
        {
            get { return _stPUListFilter; }
            set { _stPUListFilter = value; }
        }

        // 异常事件的限制条件
        private Search_EventFilter _stEventFilter;
        /// <summary>
        /// Nothing prevents several filters from being set at once. Each non-null one is serialized
        /// as its own length-delimited nested message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"stEventFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_EventFilter stEventFilter
        {
            get { return _stEventFilter; }
            set { _stEventFilter = value; }
        }

        // 用户列表的限制条件
        private Search_UserFilter _stUserFilter;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"stUserFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_UserFilter stUserFilter
        {
            get { return _stUserFilter; }
            set { _stUserFilter = value; }
        }

        // 即时消息的限制条件
        private Search_IMMsgFilter _stIMMsgFilter;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"stIMMsgFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_IMMsgFilter stIMMsgFilter
        {
            get { return _stIMMsgFilter; }
            set { _stIMMsgFilter = value; }
        }

        // 认证代理的限制条件
        private Search_UAListFilter _stUAListFilter;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"stUAListFilter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Search_UAListFilter stUAListFilter
        {
            get { return _stUAListFilter; }
            set { _stUAListFilter = value; }
        }

        /// <summary>
        /// Collects unknown fields read from the wire so that re-serializing the request keeps
        /// them. protobuf-net creates the holder only when asked.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
