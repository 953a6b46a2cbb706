/*
 * Holds two fuzzy-match conditions for searching authentication agents, one by device and one by
 * user, and travels as tag 11 of Search_Request. An empty string, the default, is not written.
 */
using System;
using ProtoBuf;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 前端发起基于认证代理列表的搜索
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_UAListFilter")]
    public class Search_UAListFilter : ProtoBuf.IExtensible
    {
        // 采集设备的识别ID或名称，可模糊搜索
        private string _szDevIDOrName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szDevIDOrName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szDevIDOrName
        {
            get { return _szDevIDOrName; }
            set { _szDevIDOrName = value; }
        }

        // 用户的识别ID或名称，可模糊搜索
        private string _szUserIDOrName = "";
        /// <summary>
        /// Both conditions are independent optional fields, and either may be left empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szUserIDOrName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szUserIDOrName
        {
            get { return _szUserIDOrName; }
            set { _szUserIDOrName = value; }
        }

        /// <summary>
        /// Preserves unrecognised tags across decode and re-encode. The holder is created only when
        /// protobuf-net asks with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
