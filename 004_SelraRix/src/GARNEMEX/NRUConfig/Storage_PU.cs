/*
 * Groups an identifier string with a repeated list of Storage_Channel messages under protobuf-net;
 * on read the list is filled by appending.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.NRUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"Storage_PU")]
    [global::System.Serializable]
    public class Storage_PU : global::ProtoBuf.IExtensible
    {
        public Storage_PU() { }

        private string _szID = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        /// <summary>
        /// Created once and never replaced. There is no setter, so empty it with Clear rather than
        /// by assignment.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NRUConfig.Storage_Channel> _pChannel = new global::System.Collections.Generic.List<NRUConfig.Storage_Channel>();

        /// <summary>
        /// Each channel becomes one field-2 entry, and items are read back in the order they were
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"pChannel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NRUConfig.Storage_Channel> pChannel
        {
            get { return _pChannel; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
