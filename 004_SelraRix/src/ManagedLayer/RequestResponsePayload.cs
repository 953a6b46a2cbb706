/*
 * Defines a protobuf-net message with four optional nested messages, each under its own tag, which
 * LayerRequestResponse carries as its payload field. Any combination may be set, since nothing
 * here enforces that only one is present. A member left null matches its DefaultValue, is left out
 * of the output, and reads back as null.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RequestResponsePayload")]
	public class RequestResponsePayload : global::ProtoBuf.IExtensible
	{
		public RequestResponsePayload()
		{
		}

		/// <summary>
		/// Tag 1 holds a Layer_LCMT_BVFileTransferHand, so its value sits two levels below
		/// LayerRequestResponse, as in response.payload.BVFileTransferOpen.hTransfer.
		/// </summary>
		private ManagedLayer.Layer_LCMT_BVFileTransferHand _BVFileTransferOpen;

		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"BVFileTransferOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ManagedLayer.Layer_LCMT_BVFileTransferHand BVFileTransferOpen
		{
			get { return _BVFileTransferOpen; }
			set { _BVFileTransferOpen = value; }
		}
		/// <summary>
		/// A full Layer_GARNEMEX_File_TransferInfo, which itself embeds a
		/// Layer_GARNEMEX_File_TransferParam, so this branch nests three messages deep.
		/// </summary>
		private ManagedLayer.Layer_GARNEMEX_File_TransferInfo _BVFileTransferInfo;

		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"BVFileTransferInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ManagedLayer.Layer_GARNEMEX_File_TransferInfo BVFileTransferInfo
		{
			get { return _BVFileTransferInfo; }
			set { _BVFileTransferInfo = value; }
		}
		private ManagedLayer.Layer_LCMT_GARNEMEX_HDialog _hDialog;

		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"hDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ManagedLayer.Layer_LCMT_GARNEMEX_HDialog hDialog
		{
			get { return _hDialog; }
			set { _hDialog = value; }
		}
		private ManagedLayer.Layer_GARNEMEX_DialogInfo _dialogInfo;

		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"dialogInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ManagedLayer.Layer_GARNEMEX_DialogInfo dialogInfo
		{
			get { return _dialogInfo; }
			set { _dialogInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
