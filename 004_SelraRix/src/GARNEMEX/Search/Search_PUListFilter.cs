/*
 * Holds the conditions for a capture-device list search and travels as tag 7 of Search_Request.
 * Tags 1 to 3 are kept for compatibility; the working conditions are a fuzzy ID-or-name match and
 * a starting group. Every member is optional, and members left at their default are not written.
 */
using System;
using ProtoBuf;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 前端发起基于采集设备对象列表的搜索
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_PUListFilter")]
    public class Search_PUListFilter : ProtoBuf.IExtensible
    {
        // 为兼容原有的工程而保留
        private uint _iOnlineStatus;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iOnlineStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }

        // 为兼容原有的工程而保留
        private ulong _iTimeBegin;
        /// <summary>
        /// Begin and end are separate varints, and nothing checks that begin precedes end. Either
        /// one is dropped when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iTimeBegin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong iTimeBegin
        {
            get { return _iTimeBegin; }
            set { _iTimeBegin = value; }
        }

        // 为兼容原有的工程而保留
        private ulong _iTimeEnd;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iTimeEnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong iTimeEnd
        {
            get { return _iTimeEnd; }
            set { _iTimeEnd = value; }
        }

        // 采集设备的识别ID或名称，可模糊搜索
        private string _szIDOrName = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szIDOrName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szIDOrName
        {
            get { return _szIDOrName; }
            set { _szIDOrName = value; }
        }

        // 外层设备分组，如果填空，则是从根节点开始进行搜索
        private string _szGroupID = "";
        /// <summary>
        /// Since "" is also the declared default and is not written, an empty group and an omitted
        /// one decode alike. Both start the search at the root.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"szGroupID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szGroupID
        {
            get { return _szGroupID; }
            set { _szGroupID = value; }
        }

        /// <summary>
        /// Retains undeclared tags across a decode and re-encode round trip.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
