/*
 * Represents one user record as a protobuf-net message: eleven optional strings, one unsigned
 * integer and one nested WallTime, numbered 1 to 13. Declaration order does not match the field
 * numbers, because szReason carries 13 but sits before fields 10 to 12. The serializer orders
 * fields by number, so the bytes come out 1 through 13 regardless. Strings start empty, the
 * integer at zero and the time at null, and each is skipped on write while it still holds that
 * value.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"UserInfo")]
    [global::System.Serializable]
    public class UserInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The serializer creates instances through this constructor, and the starting values come
        /// from the field initializers.
        /// </summary>
        public UserInfo() { }

        /// <summary>
        /// Nothing here checks uniqueness or format, so duplicate values across records are
        /// possible as far as this class is concerned.
        /// </summary>
        private string _szId = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szId
        {
            get { return _szId; }
            set { _szId = value; }
        }
        private string _szGroupId = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szGroupId
        {
            get { return _szGroupId; }
            set { _szGroupId = value; }
        }
        private string _szName = "";

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        private string _szIDCard = "";

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szIDCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szIDCard
        {
            get { return _szIDCard; }
            set { _szIDCard = value; }
        }
        private string _szPosition = "";

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"szPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPosition
        {
            get { return _szPosition; }
            set { _szPosition = value; }
        }
        private string _szPhone = "";

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"szPhone", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPhone
        {
            get { return _szPhone; }
            set { _szPhone = value; }
        }
        private string _szEmail = "";

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"szEmail", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szEmail
        {
            get { return _szEmail; }
            set { _szEmail = value; }
        }
        private string _szDescription = "";

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"szDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szDescription
        {
            get { return _szDescription; }
            set { _szDescription = value; }
        }
        /// <summary>
        /// Plain string with no link to any other record enforced. After reading, an empty value
        /// cannot be told apart from a missing one.
        /// </summary>
        private string _szPUId = "";

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"szPUId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPUId
        {
            get { return _szPUId; }
            set { _szPUId = value; }
        }
        private string _szReason = "";

        /// <summary>
        /// Numbered 13 though declared ninth. Moving it in the source is harmless, but changing the
        /// 13 would break previously stored messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"szReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szReason
        {
            get { return _szReason; }
            set { _szReason = value; }
        }
        private uint _iOnlineStatus;

        /// <summary>
        /// Field 10 is written as a varint; zero counts as unset and is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"iOnlineStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }
        private string _szCreateUserId = "";

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"szCreateUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szCreateUserId
        {
            get { return _szCreateUserId; }
            set { _szCreateUserId = value; }
        }
        /// <summary>
        /// A reference type with DefaultValue(null): an unset creation time is omitted and stays
        /// null after reading. When present, it is embedded as a length-delimited submessage under
        /// key (12 &lt;&lt; 3) | 2 = 0x62.
        /// </summary>
        private WallTime _stCreateTime;

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"stCreateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public WallTime stCreateTime
        {
            get { return _stCreateTime; }
            set { _stCreateTime = value; }
        }
        /// <summary>
        /// Stores any fields beyond these thirteen that arrive on read, so they are written back on
        /// the next save.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
