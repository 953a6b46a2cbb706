/*
 * Defines a protobuf-net message contract named RegisterProto, a flat set of optional string, byte
 * array and unsigned integer fields that is written and parsed by tag number. Every field is
 * optional: strings start empty, byte arrays null and integers 0. The DefaultValue attributes tell
 * protobuf-net which values it may leave off the wire. The class is partial and [Serializable],
 * and it implements IExtensible so that unknown tags survive a round trip.
 */
using System;
using ProtoBuf;

namespace SelraRix
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RegisterProto")]
    public partial class RegisterProto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Parameterless constructor, which protobuf-net uses to create an instance before filling
        /// in the fields it reads from a message.
        /// </summary>
        public RegisterProto() { }

        /// <summary>
        /// Each string backing field starts at the same value as its DefaultValue attribute, so a
        /// new instance writes nothing for that member until it is set to a non-empty string.
        /// </summary>
        private string _local_addr = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"local_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string local_addr
        {
            get { return _local_addr; }
            set { _local_addr = value; }
        }
        private string _remote_addr = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"remote_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string remote_addr
        {
            get { return _remote_addr; }
            set { _remote_addr = value; }
        }
        private string _rsa_key = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"rsa_key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string rsa_key
        {
            get { return _rsa_key; }
            set { _rsa_key = value; }
        }
        private string _user_name = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }
        /// <summary>
        /// Has no initializer, so the array is null, matching DefaultValue(null); a null array is
        /// not written to the message.
        /// </summary>
        private byte[] _password;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] password
        {
            get { return _password; }
            set { _password = value; }
        }
        private string _ukeyid = "";
        /// <summary>
        /// Tag numbers are not in declaration order here, since 11 and 12 come before 6. The tag,
        /// not the position in the class, identifies a field on the wire, so reordering members is
        /// harmless, but changing a number breaks compatibility with messages already written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"ukeyid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ukeyid
        {
            get { return _ukeyid; }
            set { _ukeyid = value; }
        }
        private string _ukeycode = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"ukeycode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ukeycode
        {
            get { return _ukeycode; }
            set { _ukeycode = value; }
        }
        private string _server_id = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"server_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        private string _server_name = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string server_name
        {
            get { return _server_name; }
            set { _server_name = value; }
        }
        private string _server_version = "";
        /// <summary>
        /// Tag 13 sits between 7 and 8 in the class; across the class the tags run from 1 through
        /// 14, each used once.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"server_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string server_version
        {
            get { return _server_version; }
            set { _server_version = value; }
        }
        private string _domain_name = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"domain_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string domain_name
        {
            get { return _domain_name; }
            set { _domain_name = value; }
        }
        private byte[] _cryptkey;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"cryptkey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] cryptkey
        {
            get { return _cryptkey; }
            set { _cryptkey = value; }
        }
        private uint _iApplierID;
        /// <summary>
        /// TwosComplement encodes the uint as a plain varint, so 300 takes two bytes, and 0 is left
        /// out as the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"iApplierID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iApplierID
        {
            get { return _iApplierID; }
            set { _iApplierID = value; }
        }
        private uint _iSTUNPort;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"iSTUNPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iSTUNPort
        {
            get { return _iSTUNPort; }
            set { _iSTUNPort = value; }
        }
        /// <summary>
        /// Holds fields read from a message whose tags this class does not declare; it stays null
        /// until protobuf-net asks for it with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Extensible.GetExtensionObject creates the store in the referenced field on demand,
            // which is why the field is passed by ref.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
