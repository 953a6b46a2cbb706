/*
 * Encodes a per-channel record as a protobuf-net message, holding a numeric index plus a second
 * unsigned value. It is the element type of the channel list in Storage_PU.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.NRUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"Storage_Channel")]
    [global::System.Serializable]
    public class Storage_Channel : global::ProtoBuf.IExtensible
    {
        public Storage_Channel() { }

        /// <summary>
        /// Index 0 equals the default, so a channel with index 0 writes no bytes for this field. It
        /// reads back as 0 only because the field starts at 0.
        /// </summary>
        private uint _iChannelIndex;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iChannelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }
        private uint _bRecordAudio;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"bRecordAudio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bRecordAudio
        {
            get { return _bRecordAudio; }
            set { _bRecordAudio = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
