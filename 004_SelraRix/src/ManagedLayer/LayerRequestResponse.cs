/*
 * Defines the protobuf-net reply message that pairs a method, submethod and custom type with an
 * integer result, an error string and an optional nested RequestResponsePayload. The nested
 * payload is written under tag 6 as a length-delimited sub-message, and its own fields decide
 * which reply body is present. Tag numbers here start again at 1, independent of LayerRequest. As
 * a result, method sits at tag 1 here but at tag 3 there, so the two messages cannot be read as
 * each other.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LayerRequestResponse")]
	public class LayerRequestResponse : global::ProtoBuf.IExtensible
	{
		public LayerRequestResponse()
		{
		}

		private int _method = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"method", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int method
		{
			get { return _method; }
			set { _method = value; }
		}
		private int _submethod = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"submethod", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int submethod
		{
			get { return _submethod; }
			set { _submethod = value; }
		}
		/// <summary>
		/// A customType equal to LCMT_BVFileTransferSetGlobalParam is omitted on write. An absent
		/// field leaves the initial default(LayerCustomMethodType).
		/// </summary>
		private LayerCustomMethodType _customType;
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"customType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(LayerCustomMethodType.LCMT_BVFileTransferSetGlobalParam)]
		public LayerCustomMethodType customType
		{
			get { return _customType; }
			set { _customType = value; }
		}
		private int _iResult = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"iResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iResult
		{
			get { return _iResult; }
			set { _iResult = value; }
		}
		/// <summary>
		/// Starts empty and is skipped when empty, so a reply without an error string and one with
		/// an empty string look the same on the wire.
		/// </summary>
		private string _errStr = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired=false, Name=@"errStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string errStr
		{
			get { return _errStr; }
			set { _errStr = value; }
		}
		/// <summary>
		/// A null payload matches its DefaultValue and is left out. After reading a message without
		/// tag 6 the property is null, so callers need a null check before reaching into it.
		/// </summary>
		private ManagedLayer.RequestResponsePayload _payload;

		[global::ProtoBuf.ProtoMember(6, IsRequired=false, Name=@"payload", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(ManagedLayer.RequestResponsePayload))]
		public ManagedLayer.RequestResponsePayload payload
		{
			get { return _payload; }
			set { _payload = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
