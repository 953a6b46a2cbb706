/*
 * Defines the protobuf-net message contracts for user groups, users, resource permissions,
 * password changes, UKey records, online-user statistics and peer permission comparisons. Each
 * class is a standalone bag of get/set properties, and the ProtoMember tag numbers, not the
 * declaration order or property names, decide where each value sits on the wire. The nesting goes
 * UserGroupInfo and UserInfo → Resource → PUPermissions, and UserOnlineInfo → UserOnline plus
 * DialogPU → DialogChannel. No instance shares state with another, and nothing here validates,
 * links or looks up identifiers; these classes only carry data between a serializer and its
 * callers.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace GARNEMEX.UserConfig
{
    [global::System.Serializable, ProtoContract(Name = @"UserGroup")]
    public partial class UserGroup : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds any field whose tag this contract does not declare; Extensible.GetExtensionObject
        /// creates it on demand, so unknown tags read from a newer sender are kept and written back
        /// out when the object is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        
		/// <summary>
		/// All four string members start as the empty string, which also equals their DefaultValue,
		/// so protobuf-net skips them when writing and a freshly built UserGroup serializes to zero
		/// bytes.
		/// </summary>
		private string _sId = "";

		/// <summary>
		/// Tag 1 is the member's identity on the wire; changing the number makes existing stored or
		/// transmitted data land in the wrong member or in the extension object.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sId
		{
			get {return _sId;}
			// The setter accepts null as well as the empty string; protobuf-net writes neither, so
			// a reader cannot tell the two apart and will see the empty-string initializer.
			set {_sId = value;}
		}

		private string _sName = "";

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sName
		{
			get {return _sName;}
			set {_sName = value;}
		}

		/// <summary>
		/// Plain string with no check that it matches the sId of any other group; any resolution of
		/// parents happens elsewhere.
		/// </summary>
		private string _sParentId = "";

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sParentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sParentId
		{
			get {return _sParentId;}
			set {_sParentId = value;}
		}

		private string _sAbbreviation = "";

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sAbbreviation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sAbbreviation
		{
			get {return _sAbbreviation;}
			set {_sAbbreviation = value;}
		}

		/// <summary>
		/// Explicit implementation, reachable only through an IExtensible cast; with
		/// createIfMissing false it returns the existing extension or null without allocating.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	[global::System.Serializable, ProtoContract(Name = @"User")]
	public partial class User : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same lazily created store for unknown tags as in UserGroup.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// User carries three strings on tags 1 to 3; tag numbers are scoped to each message, so
		/// its sGroupId on tag 2 has no wire relation to UserInfo's sGroupId on tag 5.
		/// </summary>
		private string _sId = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sId
		{
			get { return _sId; }
			set { _sId = value; }
		}

		/// <summary>
		/// Stored as given; no lookup confirms that a group with this sId exists.
		/// </summary>
		private string _sGroupId = "";

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sGroupId
		{
			get { return _sGroupId; }
			set { _sGroupId = value; }
		}

		private string _sName = "";

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sName
		{
			get { return _sName; }
			set { _sName = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"PUPermissions")]
	public partial class PUPermissions : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// TwosComplement on an unsigned field encodes a plain varint: for example config = 300 is
		/// written as key 0x08 followed by 0xAC 0x02, and 0 is omitted entirely because it equals
		/// the DefaultValue.
		/// </summary>
		private uint _config = default(uint);

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"config", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint config
		{
			get { return _config; }
			set { _config = value; }
		}

		/// <summary>
		/// Opaque bytes, null until assigned; a null array is not written, and on reading a fresh
		/// array is assigned whose contents this class never interprets.
		/// </summary>
		private byte[] _channel;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public byte[] channel
		{
			get { return _channel; }
			set { _channel = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"Resource")]
	public partial class Resource : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Resource pairs this identifier string with an optional nested PUPermissions message on
		/// tag 2.
		/// </summary>
		private string _sPuID = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sPuID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sPuID
		{
			get { return _sPuID; }
			set { _sPuID = value; }
		}

		/// <summary>
		/// Null by default, so a Resource without permissions writes only tag 1 and readers must
		/// null-check szPermissions; when set it is written as a length-prefixed sub-message.
		/// </summary>
		private PUPermissions _szPermissions;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szPermissions", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public PUPermissions szPermissions
		{
			get { return _szPermissions; }
			set { _szPermissions = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"UserGroupInfo")]
	public partial class UserGroupInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Tags 1 to 3 match UserGroup, but tag 4 here is sDescription while UserGroup puts
		/// sAbbreviation on 4, so UserGroup bytes read as UserGroupInfo put the abbreviation into
		/// sDescription.
		/// </summary>
		private string _sId = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sId
		{
			get { return _sId; }
			set { _sId = value; }
		}

		private string _sName = "";

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sName
		{
			get { return _sName; }
			set { _sName = value; }
		}

		private string _sParentId = "";

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sParentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sParentId
		{
			get { return _sParentId; }
			set { _sParentId = value; }
		}

		/// <summary>
		/// Declared before sDescription but carried on tag 6; only the tag number matters for
		/// encoding.
		/// </summary>
		private string _sAbbreviation = "";

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"sAbbreviation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sAbbreviation
		{
			get { return _sAbbreviation; }
			set { _sAbbreviation = value; }
		}
    
		private string _sDescription = "";

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"sDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sDescription
		{
			get { return _sDescription; }
			set { _sDescription = value; }
		}

		/// <summary>
		/// Readonly and created with the object, so pResource is never null and has no setter;
		/// protobuf-net adds decoded items through the getter, which means deserializing into an
		/// existing instance appends to whatever the list already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Resource> _pResource = new global::System.Collections.Generic.List<Resource>();

		/// <summary>
		/// Each Resource is written as its own tag-5 record, so an empty list produces no bytes and
		/// the element order is preserved.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name = @"pResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Resource> pResource
		{
			get { return _pResource; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"UserInfo")]
	public partial class UserInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// UserInfo uses tags 1 to 16, declared out of numeric order; keep each number fixed when
		/// moving or adding members.
		/// </summary>
		private string _sId = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sId
		{
			get { return _sId; }
			set { _sId = value; }
		}

		/// <summary>
		/// Raw bytes, null by default and then omitted; this class passes them through unchanged in
		/// both directions.
		/// </summary>
		private byte[] _sPasswd;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sPasswd", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public byte[] sPasswd
		{
			get { return _sPasswd; }
			set { _sPasswd = value; }
		}

		/// <summary>
		/// Unsigned varint, default 0 and then not written; the meaning of particular values is not
		/// defined in this class.
		/// </summary>
		private uint _iSysAdmin = default(uint);

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iSysAdmin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iSysAdmin
		{
			get { return _iSysAdmin; }
			set { _iSysAdmin = value; }
		}

		/// <summary>
		/// Tag 12 sits between tags 3 and 4 in source order; the wire order follows the numbers.
		/// </summary>
		private uint _iptz = default(uint);

		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"iptz", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iptz
		{
			get { return _iptz; }
			set { _iptz = value; }
		}

		private string _sServerId = "";

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"sServerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sServerId
		{
			get { return _sServerId; }
			set { _sServerId = value; }
		}

		private string _sGroupId = "";

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"sGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sGroupId
		{
			get { return _sGroupId; }
			set { _sGroupId = value; }
		}

		/// <summary>
		/// Only stored; nothing in this class enforces or checks the limit.
		/// </summary>
		private uint _iMaxSession = default(uint);

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iMaxSession", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iMaxSession
		{
			get { return _iMaxSession; }
			set { _iMaxSession = value; }
		}

		private string _sAllocateId = "";

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"sAllocateId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sAllocateId
		{
			get { return _sAllocateId; }
			set { _sAllocateId = value; }
		}

		private string _sName = "";

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"sName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sName
		{
			get { return _sName; }
			set { _sName = value; }
		}

		private string _sPhone = "";

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"sPhone", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sPhone
		{
			get { return _sPhone; }
			set { _sPhone = value; }
		}

		/// <summary>
		/// Tags 13 and 14 follow tag 9 in the source; tags 10 and 11 are used by sDescription and
		/// pResource below.
		/// </summary>
		private string _sEmail = "";

		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"sEmail", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sEmail
		{
			get { return _sEmail; }
			set { _sEmail = value; }
		}

		private string _sPosition = "";

		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"sPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sPosition
		{
			get { return _sPosition; }
			set { _sPosition = value; }
		}

		private string _sDescription = "";

		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"sDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sDescription
		{
			get { return _sDescription; }
			set { _sDescription = value; }
		}

		/// <summary>
		/// Same never-null, append-on-read list behaviour as UserGroupInfo.pResource, here on tag
		/// 11.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Resource> _pResource = new global::System.Collections.Generic.List<Resource>();

		[global::ProtoBuf.ProtoMember(11, Name = @"pResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Resource> pResource
		{
			get { return _pResource; }
		}
		/// <summary>
		/// Unsigned varint on tag 15, omitted when 0.
		/// </summary>
		private uint _iMaxDialogCount = default(uint);

		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"iMaxDialogCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iMaxDialogCount
		{
			get { return _iMaxDialogCount; }
			set { _iMaxDialogCount = value; }
		}
		/// <summary>
		/// Signed 64-bit varint without zigzag: 0 is omitted, small positives take one or a few
		/// bytes, and any negative value such as -1 is written as ten bytes; the unit of the number
		/// is not defined here.
		/// </summary>
		private long _iExpire = default(long);

		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"iExpire", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long iExpire
		{
			get { return _iExpire; }
			set { _iExpire = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"ModPassword")]
	public partial class ModPassword : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
    
		/// <summary>
		/// ModPassword carries an identifier plus two byte arrays, tags 2 and 3, both null until
		/// set and then omitted.
		/// </summary>
		private string _sId = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sId
		{
			get { return _sId; }
			set { _sId = value; }
		}

		/// <summary>
		/// Nothing here compares sPassword with sNewPassword or checks their lengths; both travel
		/// as opaque bytes.
		/// </summary>
		private byte[] _sPassword;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public byte[] sPassword
		{
			get { return _sPassword; }
			set { _sPassword = value; }
		}

		private byte[] _sNewPassword;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sNewPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public byte[] sNewPassword
		{
			get { return _sNewPassword; }
			set { _sNewPassword = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	//UKEY信息
	[global::System.Serializable, ProtoContract(Name = @"UKeyBase")]
	public partial class UKeyBase : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// UKeyBase uses the same tags 1 and 2 as UKeyInfo, so UKeyBase bytes read as a UKeyInfo
		/// with the remaining members at defaults, and UKeyInfo bytes read as a UKeyBase keep tags
		/// 3 to 7 in the extension object.
		/// </summary>
		private string _sId = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sId
		{
			get { return _sId; }
			set { _sId = value; }
		}

		private string _szUserId = "";

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szUserId
		{
			get { return _szUserId; }
			set { _szUserId = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"UKeyInfo")]
	public partial class UKeyInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		private string _sId = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sId
		{
			get { return _sId; }
			set { _sId = value; }
		}

		private string _szUserId = "";

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szUserId
		{
			get { return _szUserId; }
			set { _szUserId = value; }
		}

		/// <summary>
		/// Plain string on tag 3, omitted when empty.
		/// </summary>
		private string _code = "";

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}

		private string _allocateUserId = "";

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"allocateUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string allocateUserId
		{
			get { return _allocateUserId; }
			set { _allocateUserId = value; }
		}

		/// <summary>
		/// Reference to the WallTime type in the PUConfig namespace; null until assigned, and a
		/// null value is not written.
		/// </summary>
		private PUConfig.WallTime  _beginTime;
		[global::ProtoBuf.ProtoMember(5,IsRequired = false,Name = @"beginTime",DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public PUConfig.WallTime beginTime
		{
			get { return _beginTime; }
			set { _beginTime = value; }
		}

        /// <summary>
        /// Independent of beginTime; no check here orders the two times or requires both to be set.
        /// </summary>
        private PUConfig.WallTime _endTime;
        [global::ProtoBuf.ProtoMember(6,IsRequired = false,Name = @"endTime",DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public PUConfig.WallTime endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}

		private string _description = "";

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}


		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
    //在线用户基本信息
    [global::System.Serializable, ProtoContract(Name = @"UserOnline")]
    public partial class UserOnline : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unknown-tag store, created on demand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// UserOnline holds one online entry as strings, two unsigned counters and a login time;
        /// tag 7 is declared third, so tags run 1, 2, 7, 3, 4, 5, 6 in source order.
        /// </summary>
        private string _sUserId = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string sUserId
        {
            get { return _sUserId; }
            set { _sUserId = value; }
        }

        private string _szDevID = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szDevID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szDevID
        {
            get { return _szDevID; }
            set { _szDevID = value; }
        }

        private string _szUserName = "";

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"szUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }

        private string _szAddr = "";

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szAddr
        {
            get { return _szAddr; }
            set { _szAddr = value; }
        }

        /// <summary>
        /// Unsigned varint, omitted when 0; the values are not interpreted here.
        /// </summary>
        private uint _iStatus = default(uint);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iStatus
        {
            get { return _iStatus; }
            set { _iStatus = value; }
        }

        /// <summary>
        /// A uint, unlike the string identifiers on this class, so it is written as a varint.
        /// </summary>
        private uint _iApplierID = default(uint);

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iApplierID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iApplierID
        {
            get { return _iApplierID; }
            set { _iApplierID = value; }
        }

        /// <summary>
        /// Null by default and then omitted; set it before serializing if readers need a login
        /// time.
        /// </summary>
        private PUConfig.WallTime _stLoginTime;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"stLoginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(string))]
        public PUConfig.WallTime stLoginTime
        {
            get { return _stLoginTime; }
            set { _stLoginTime = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	[global::System.Serializable, ProtoContract(Name = @"DialogChannel")]
	public partial class DialogChannel : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// DialogChannel holds two unsigned indexes and one signed index; all three are omitted
		/// when 0.
		/// </summary>
		private uint _iChannelIndex = default(uint);

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iChannelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iChannelIndex
		{
			get { return _iChannelIndex; }
			set { _iChannelIndex = value; }
		}

		/// <summary>
		/// Signed int with TwosComplement, so a negative index such as -1 is sign-extended and
		/// costs ten bytes on the wire, while small positives cost one.
		/// </summary>
		private int _iStreamIndex = default(int);

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iStreamIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iStreamIndex
		{
			get { return _iStreamIndex; }
			set { _iStreamIndex = value; }
		}

		private uint _iAVStreamDir = default(uint);

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iAVStreamDir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iAVStreamDir
		{
			get { return _iAVStreamDir; }
			set { _iAVStreamDir = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"DialogPU")]
	public partial class DialogPU : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// DialogPU groups a list of DialogChannel entries under this identifier string.
		/// </summary>
		private string _szID = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szID
		{
			get { return _szID; }
			set { _szID = value; }
		}

		/// <summary>
		/// Never null and appended to on read, like the other readonly lists in these contracts;
		/// each channel is its own tag-2 record.
		/// </summary>
		private readonly global::System.Collections.Generic.List<DialogChannel> _pDialog = new global::System.Collections.Generic.List<DialogChannel>();

		[global::ProtoBuf.ProtoMember(2, Name = @"pDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DialogChannel> pDialog
		{
			get { return _pDialog; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	//用户在线信息（用户统计使用）
	[global::System.Serializable, ProtoContract(Name = @"UserOnlineInfo")]
	public partial class UserOnlineInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Null by default, so a UserOnlineInfo can carry dialog entries with no base record;
		/// readers must null-check stBase.
		/// </summary>
		private UserOnline _stBase;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stBase", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public UserOnline stBase
		{
			get { return _stBase; }
			set { _stBase = value; }
		}

		/// <summary>
		/// Second and third levels of nesting: each DialogPU in turn holds its own DialogChannel
		/// list, all appended to on read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<DialogPU> _pPUDialog = new global::System.Collections.Generic.List<DialogPU>();

		[global::ProtoBuf.ProtoMember(2, Name = @"pPUDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DialogPU> pPUDialog
		{
			get { return _pPUDialog; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	//对等用户权限信息
	[global::System.Serializable, ProtoContract(Name = @"Comparison")]
	public partial class Comparison : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Comparison describes two parties, A on tags 1 and 2 and B on tags 3 to 5; only B carries
		/// the extra iBType value.
		/// </summary>
		private string _sUserIdA = "";

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sUserIdA", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sUserIdA
		{
			get { return _sUserIdA; }
			set { _sUserIdA = value; }
		}

		private uint _iApplierIDA = default(uint);

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iApplierIDA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iApplierIDA
		{
			get { return _iApplierIDA; }
			set { _iApplierIDA = value; }
		}

		/// <summary>
		/// Unsigned varint with no counterpart for party A; values are not interpreted in this
		/// class.
		/// </summary>
		private uint _iBType = default(uint);

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iBType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iBType
		{
			get { return _iBType; }
			set { _iBType = value; }
		}

		private string _sUserIdB = "";

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"sUserIdB", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sUserIdB
		{
			get { return _sUserIdB; }
			set { _sUserIdB = value; }
		}

		private uint _iApplierIDB = default(uint);

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iApplierIDB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iApplierIDB
		{
			get { return _iApplierIDB; }
			set { _iApplierIDB = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name = @"CmpResult")]
	public partial class CmpResult : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Unknown-tag store, created on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Despite the i prefix this is a byte array, written as length-delimited bytes and omitted
		/// when null.
		/// </summary>
		private byte[] _iPermission;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iPermission", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public byte[] iPermission
		{
			get { return _iPermission; }
			set { _iPermission = value; }
		}

		/// <summary>
		/// Signed int with TwosComplement, so negative levels take ten bytes and 0 is not written.
		/// </summary>
		private int _iLevel = default(int);

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iLevel
		{
			get { return _iLevel; }
			set { _iLevel = value; }
		}

		/// <summary>
		/// Same opaque byte layout idea as PUPermissions.channel, but carried on tag 3 in this
		/// message, so the two types cannot read each other's bytes for this field.
		/// </summary>
		private byte[] _channel;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(string))]
		public byte[] channel
		{
			get { return _channel; }
			set { _channel = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
