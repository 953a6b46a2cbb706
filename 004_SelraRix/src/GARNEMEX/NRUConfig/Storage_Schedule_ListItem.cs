/*
 * Pairs a name with two WallTime values from the PUConfig namespace as a protobuf-net message. The
 * nested values are embedded as length-delimited submessages.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.NRUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"Storage_Schedule_ListItem")]
    [global::System.Serializable]
    public class Storage_Schedule_ListItem : global::ProtoBuf.IExtensible
    {
        public Storage_Schedule_ListItem() { }

        private string _szName = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        /// <summary>
        /// Starts null. With DefaultValue(null), an unset begin time writes nothing and is still
        /// null after reading, so callers must check for null before use.
        /// </summary>
        private GARNEMEX.PUConfig.WallTime _stBegin;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stBegin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stBegin
        {
            get { return _stBegin; }
            set { _stBegin = value; }
        }
        /// <summary>
        /// Independent of stBegin: the code does not check that end follows begin or that both are
        /// set together.
        /// </summary>
        private GARNEMEX.PUConfig.WallTime _stEnd;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stEnd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stEnd
        {
            get { return _stEnd; }
            set { _stEnd = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
