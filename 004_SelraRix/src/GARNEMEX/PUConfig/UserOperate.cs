/*
 * Carries a single entry as a protobuf-net message with fields 1 to 4: the strings szId and
 * szPUId, a numeric iOperate value and a reason string. Each field is dropped from the output
 * while it holds its empty or zero default.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"UserOperate")]
    [global::System.Serializable]
    public class UserOperate : global::ProtoBuf.IExtensible
    {
        public UserOperate() { }

        private string _szId = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szId
        {
            get { return _szId; }
            set { _szId = value; }
        }
        private string _szPUId = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szPUId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPUId
        {
            get { return _szPUId; }
            set { _szPUId = value; }
        }
        /// <summary>
        /// Any uint is accepted. A value of 0 equals the default and so is never written, so a
        /// reader sees 0 both for an explicit 0 and for an omitted field.
        /// </summary>
        private uint _iOperate;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iOperate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iOperate
        {
            get { return _iOperate; }
            set { _iOperate = value; }
        }
        /// <summary>
        /// Free text with no length limit here. The wire length prefix grows to two bytes once the
        /// UTF-8 form passes 127 bytes.
        /// </summary>
        private string _szReason = "";

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szReason
        {
            get { return _szReason; }
            set { _szReason = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
