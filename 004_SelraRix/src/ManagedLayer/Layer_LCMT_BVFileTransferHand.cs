/*
 * Defines a protobuf-net message holding a single long value, hTransfer, under tag 1.
 * RequestResponsePayload carries it as BVFileTransferOpen. A value of 0 is omitted on write, so an
 * empty message and hTransfer = 0 read back the same.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Layer_LCMT_BVFileTransferHand")]
	public class Layer_LCMT_BVFileTransferHand : global::ProtoBuf.IExtensible
	{
		public Layer_LCMT_BVFileTransferHand()
		{
		}

		private long _hTransfer = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"hTransfer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long hTransfer
		{
			get { return _hTransfer; }
			set { _hTransfer = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
