/*
 * Defines the protobuf-net message for a request. It holds two session values, a method and
 * submethod pair, user data, a raw byte payload, a custom method type, and target and source
 * identifiers. Each property is a plain get/set over a private field. The ProtoMember tag numbers,
 * not the property names, fix the wire layout, so changing a tag or DataFormat breaks
 * compatibility with peers that already use these numbers. Fields with unknown tags read from the
 * wire are kept in the extension object and written back when the message is serialized again.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	/// <summary>
	/// Serializable also opens the type to .NET's runtime serializers, separately from the protobuf
	/// contract named LayerRequest.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"LayerRequest")]
	public class LayerRequest : IExtensible
	{
		public LayerRequest()
		{
		}

		/// <summary>
		/// TwosComplement writes ints as plain varints. A small positive value such as session32 =
		/// 5 costs two bytes (key 0x08, value 0x05), while any negative int is sign-extended to 64
		/// bits and takes ten bytes plus the key.
		/// </summary>
		private int _session32 = default(int);
		/// <summary>
		/// The member is optional with a DefaultValue of 0, so a zero session32 is not written. A
		/// reader that finds no field 1 leaves the property at its initial 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"session32", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int session32
		{
			get { return _session32; }
			set { _session32 = value; }
		}
		private long _session64 = default(long);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"session64", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long session64
		{
			get { return _session64; }
			set { _session64 = value; }
		}
		private int _method = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"method", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int method
		{
			get { return _method; }
			set { _method = value; }
		}
		private int _submethod = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"submethod", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int submethod
		{
			get { return _submethod; }
			set { _submethod = value; }
		}
		private int _UserData = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired=false, Name=@"UserData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int UserData
		{
			get { return _UserData; }
			set { _UserData = value; }
		}
		/// <summary>
		/// With a DefaultValue of null, a null Payload is left out of the output. The setter stores
		/// the caller's array reference as is.
		/// </summary>
		private byte[] _Payload;
		[global::ProtoBuf.ProtoMember(6, IsRequired=false, Name=@"Payload", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public byte[] Payload
		{
			get { return _Payload; }
			set { _Payload = value; }
		}
		/// <summary>
		/// The field starts at default(LayerCustomMethodType), but the value skipped on write is
		/// LCMT_BVFileTransferSetGlobalParam, the DefaultValue. When field 7 is absent on read, the
		/// property keeps its initial value.
		/// </summary>
		private LayerCustomMethodType _customType;
		[global::ProtoBuf.ProtoMember(7, IsRequired=false, Name=@"customType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(LayerCustomMethodType.LCMT_BVFileTransferSetGlobalParam)]
		public LayerCustomMethodType customType
		{
			get { return _customType; }
			set { _customType = value; }
		}
		/// <summary>
		/// The strings start empty rather than null, matching their DefaultValue of "". An empty ID
		/// is omitted on write, and a missing field reads back as empty.
		/// </summary>
		private string _szTargetID = "";
		/// <summary>
		/// Tags jump from 7 to 20. Numbers from 16 up need a two-byte key: tag 20 as a
		/// length-delimited field gives key 162, encoded 0xA2 0x01. Tags 8 to 19 are unused in this
		/// contract.
		/// </summary>
		[global::ProtoBuf.ProtoMember(20, IsRequired=false, Name=@"szTargetID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szTargetID
		{
			get { return _szTargetID; }
			set { _szTargetID = value; }
		}
		private int _iTargetIndex = default(int);
		[global::ProtoBuf.ProtoMember(21, IsRequired=false, Name=@"iTargetIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iTargetIndex
		{
			get { return _iTargetIndex; }
			set { _iTargetIndex = value; }
		}
		private string _szSourceID = "";
		[global::ProtoBuf.ProtoMember(22, IsRequired=false, Name=@"szSourceID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szSourceID
		{
			get { return _szSourceID; }
			set { _szSourceID = value; }
		}
		private int _iSourceID = default(int);
		[global::ProtoBuf.ProtoMember(23, IsRequired=false, Name=@"iSourceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iSourceID
		{
			get { return _iSourceID; }
			set { _iSourceID = value; }
		}
		/// <summary>
		/// Holds fields with unrecognised tags. Extensible.GetExtensionObject creates it lazily
		/// when createIfMissing is true and otherwise returns what is already stored, which may be
		/// null.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
