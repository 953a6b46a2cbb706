/*
 * Describes one entry of the repeated storage list in NRUInfo as a protobuf-net message: a name
 * string and three unsigned integers. Each field is left out of the output while it holds its
 * default of the empty string or zero.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.NRUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"StorageMedia")]
    [global::System.Serializable]
    public class StorageMedia : global::ProtoBuf.IExtensible
    {
        public StorageMedia() { }

        private string _szName = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        private uint _iTotalSpace;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iTotalSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iTotalSpace
        {
            get { return _iTotalSpace; }
            set { _iTotalSpace = value; }
        }
        /// <summary>
        /// No rule links this to iTotalSpace, so a free value larger than the total is stored and
        /// sent as given.
        /// </summary>
        private uint _iFreeSpace;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iFreeSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iFreeSpace
        {
            get { return _iFreeSpace; }
            set { _iFreeSpace = value; }
        }
        /// <summary>
        /// Kept as a uint, so values other than 0 and 1 can arrive and are stored unchanged.
        /// </summary>
        private uint _bInUse;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bInUse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bInUse
        {
            get { return _bInUse; }
            set { _bInUse = value; }
        }
        /// <summary>
        /// Buffers unknown fields so they pass through a read and re-write untouched.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
