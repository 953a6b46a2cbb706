/*
 * Holds fifteen optional string fields, numbered 1 to 15 in declaration order, as one protobuf-net
 * message with no integer or nested members. Each property passes straight through to its backing
 * field, so setting a value does no trimming, format or length check, and a MAC or IMEI is kept
 * exactly as given. On write, a field holding the empty string is left out entirely. On read, a
 * missing field keeps its empty-string initializer, so absent and empty cannot be told apart.
 * Unknown fields go to the extension buffer.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

// 授权信息
namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// The contract name is used for schema export only; binary compatibility depends solely on the
    /// numbers 1 to 15 staying fixed.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AuthInfo")]
    [global::System.Serializable]
    public class AuthInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Used by the serializer to create an instance; all fields start as empty strings rather
        /// than null.
        /// </summary>
        public AuthInfo() { }

        private string _serialNumber = "";


        /// <summary>
        /// Field 1 uses wire type 2: key byte (1 &lt;&lt; 3) | 2 = 0x0A, then a varint length, then
        /// the UTF-8 bytes. A 12-character ASCII value takes 1 + 1 + 12 = 14 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"serialNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string serialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
        private string _modelNumber = "";


        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"modelNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string modelNumber
        {
            get { return _modelNumber; }
            set { _modelNumber = value; }
        }
        /// <summary>
        /// Stored as free text in whatever notation the caller chose; nothing normalises separators
        /// or case.
        /// </summary>
        private string _MAC = "";


        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"MAC", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string MAC
        {
            get { return _MAC; }
            set { _MAC = value; }
        }
        private string _IMEI = "";


        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"IMEI", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string IMEI
        {
            get { return _IMEI; }
            set { _IMEI = value; }
        }
        private string _HardwareProvider = "";


        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"HardwareProvider", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string HardwareProvider
        {
            get { return _HardwareProvider; }
            set { _HardwareProvider = value; }
        }
        private string _HardwareSN = "";


        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"HardwareSN", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string HardwareSN
        {
            get { return _HardwareSN; }
            set { _HardwareSN = value; }
        }
        /// <summary>
        /// Separate from NRUInfo.szHardwareVersion; the two types share no data and are set
        /// independently.
        /// </summary>
        private string _HardwareVersion = "";


        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"HardwareVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string HardwareVersion
        {
            get { return _HardwareVersion; }
            set { _HardwareVersion = value; }
        }
        private string _SoftwareProvider = "";


        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"SoftwareProvider", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SoftwareProvider
        {
            get { return _SoftwareProvider; }
            set { _SoftwareProvider = value; }
        }
        private string _SoftwareVersion = "";


        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"SoftwareVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { _SoftwareVersion = value; }
        }
        private string _OSType = "";


        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"OSType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string OSType
        {
            get { return _OSType; }
            set { _OSType = value; }
        }
        private string _OSVersion = "";


        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"OSVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string OSVersion
        {
            get { return _OSVersion; }
            set { _OSVersion = value; }
        }
        private string _OSID = "";


        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"OSID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string OSID
        {
            get { return _OSID; }
            set { _OSID = value; }
        }
        private string _CPU = "";


        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"CPU", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CPU
        {
            get { return _CPU; }
            set { _CPU = value; }
        }
        /// <summary>
        /// Accepts any string, including null. A null value is skipped on write and comes back as
        /// the empty string.
        /// </summary>
        private string _UserLabel = "";


        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"UserLabel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UserLabel
        {
            get { return _UserLabel; }
            set { _UserLabel = value; }
        }
        private string _Desc = "";


        /// <summary>
        /// Field 15 is the last one whose key fits in a single byte: (15 &lt;&lt; 3) | 2 = 122. A
        /// sixteenth field would need a two-byte key.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"Desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }
        /// <summary>
        /// Holds fields this class does not declare, taken from incoming data, and is created only
        /// on demand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
