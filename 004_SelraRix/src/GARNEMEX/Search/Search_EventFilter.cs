/*
 * Carries the conditions a front end sends to search saved abnormal events, as the nested message
 * under tag 8 of Search_Request. Each property maps to one protobuf tag. A property left at its
 * declared default (0 or an empty string) is not written, so the server reads it back as that same
 * default.
 */
using System;
using ProtoBuf;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 前端发起基于异常事件的搜索
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_EventFilter")]
    public class Search_EventFilter : ProtoBuf.IExtensible
    {
        private uint _iEventType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iEventType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iEventType
        {
            get { return _iEventType; }
            set { _iEventType = value; }
        }

        // 设备索引号，-1表示全部，0表示非设备外设的事件，大于0表示设备会话编号；不能使用0xFF，避免与UserID搞混
        private int _iSubDevIdx;
        /// <summary>
        /// Written as a plain varint, so -1 (all devices) is sign-extended to 64 bits and takes ten
        /// bytes after the key. A value of 0 is omitted and decodes as 0, the non-peripheral case,
        /// not as all devices.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iSubDevIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int iSubDevIdx
        {
            get { return _iSubDevIdx; }
            set { _iSubDevIdx = value; }
        }

        // 处理状态，1表示只搜未处理过的告警，0表示只搜处理过的告警，-1表示搜索所有
        private int _bProcessed;
        /// <summary>
        /// Because 0 is the default and is not sent, a filter created with new and left untouched
        /// asks for processed alarms only. Set -1 explicitly to search all alarms.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"bProcessed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bProcessed
        {
            get { return _bProcessed; }
            set { _bProcessed = value; }
        }

        /// <summary>
        /// Begin and end are separate optional varints and neither is checked against the other. A
        /// bound of 0 is dropped and reads back as 0.
        /// </summary>
        private ulong _iTimeBegin;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iTimeBegin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong iTimeBegin
        {
            get { return _iTimeBegin; }
            set { _iTimeBegin = value; }
        }

        private ulong _iTimeEnd;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iTimeEnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong iTimeEnd
        {
            get { return _iTimeEnd; }
            set { _iTimeEnd = value; }
        }

        // 事件源ID
        private string _szID = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }

        /// <summary>
        /// Buffers tags this class does not declare, read during deserialization, so they are
        /// written back on serialization. protobuf-net creates the holder only when createIfMissing
        /// is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
