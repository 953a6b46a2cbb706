/*
 * Carries a short per-item record as a protobuf-net message with two optional strings and two
 * optional unsigned integers, numbered 1 to 4. An extension buffer keeps unrecognised fields
 * across a read and a write.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.NRUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"NRUItem")]
    [global::System.Serializable]
    public class NRUItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Parameterless so the serializer can create an instance before filling its fields.
        /// </summary>
        public NRUItem() { }

        private string _szID = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szName = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        /// <summary>
        /// Only a stored number: nothing in this class ties it to any list, so keeping it
        /// consistent is up to whoever sets it.
        /// </summary>
        private uint _iStorageMediaCount;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iStorageMediaCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iStorageMediaCount
        {
            get { return _iStorageMediaCount; }
            set { _iStorageMediaCount = value; }
        }
        private uint _iOnlineStatus;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iOnlineStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }
        /// <summary>
        /// Stays null until unknown fields arrive on read; the explicit IExtensible method below
        /// creates it on demand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
