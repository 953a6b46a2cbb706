/*
 * Defines a protobuf-net event message with the long values hTransfer and pUserData, an event code
 * and a result. hTransfer and pUserData have the same long type as in
 * Layer_LCMT_BVFileTransferHand and Layer_GARNEMEX_File_TransferParam, so values taken from those
 * messages fit here without conversion.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Layer_LCMT_File_TransferParam_OnEvent")]
	public class Layer_LCMT_File_TransferParam_OnEvent : global::ProtoBuf.IExtensible
	{
		public Layer_LCMT_File_TransferParam_OnEvent()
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
		private long _pUserData = default(long);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"pUserData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long pUserData
		{
			get { return _pUserData; }
			set { _pUserData = value; }
		}
		/// <summary>
		/// Both codes default to 0 and are skipped when 0. A reader therefore sees 0 both for an
		/// explicit zero code and for an absent field, so 0 cannot carry a distinct meaning over
		/// the wire.
		/// </summary>
		private int _iEventCode = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"iEventCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iEventCode
		{
			get { return _iEventCode; }
			set { _iEventCode = value; }
		}
		private int _iResult = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"iResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iResult
		{
			get { return _iResult; }
			set { _iResult = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
