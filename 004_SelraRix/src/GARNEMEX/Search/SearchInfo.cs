/*
 * A protobuf-net contract of four optional uint fields, each encoded as a varint and omitted from
 * the stream when it is 0. It has no logic of its own, and it keeps unknown tags through its
 * extension object so that a read followed by a write preserves them.
 */
using GARNEMEX.PUConfig;
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.Search
{
    /// <summary>
    /// @brief 搜索
    /// </summary>
    [Serializable, ProtoContract(Name = @"SearchInfo")]
    public class SearchInfo : IExtensible
    {
        private uint _iType;
        /// <summary>
        /// The Name string matters only for schema naming. The binary reader matches this field by
        /// tag 1 alone.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"iType", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iType
        {
            get { return this._iType; }
            set { this._iType = value; }
        }
        /// <summary>
        /// The property name is used exactly as the Name string spells it, and only tag 2 ties it
        /// to the wire.
        /// </summary>
        private uint _iPostition;
        [ProtoMember(2, IsRequired = false, Name = @"iPostition", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iPostition
        {
            get { return this._iPostition; }
            set { this._iPostition = value; }
        }
        private uint _iCount;
        [ProtoMember(3, IsRequired = false, Name = @"iCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iCount
        {
            get { return this._iCount; }
            set { this._iCount = value; }
        }
        private uint _iTotalCount;
        [ProtoMember(4, IsRequired = false, Name = @"iTotalCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iTotalCount
        {
            get { return this._iTotalCount; }
            set { this._iTotalCount = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
