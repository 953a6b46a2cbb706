/*
 * Defines a protobuf-net status message. It embeds a Layer_GARNEMEX_File_TransferParam as a nested
 * message and adds two long time values, transferred and total byte counts, and long-term and
 * short-term speeds. RequestResponsePayload carries it in its BVFileTransferInfo field. Nothing
 * here derives one field from another. A progress figure, such as iTransferBytes 512 of
 * iTotalBytes 2048 giving 25 percent, has to be computed by the reader, which must also guard
 * against iTotalBytes of 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Layer_GARNEMEX_File_TransferInfo")]
	public class Layer_GARNEMEX_File_TransferInfo : global::ProtoBuf.IExtensible
	{
		public Layer_GARNEMEX_File_TransferInfo()
		{
		}

		/// <summary>
		/// Null unless set. The nested param is written only when non-null, as a length-delimited
		/// block under tag 1.
		/// </summary>
		private ManagedLayer.Layer_GARNEMEX_File_TransferParam _stParam;

		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"stParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(ManagedLayer.Layer_GARNEMEX_File_TransferParam))]
		public ManagedLayer.Layer_GARNEMEX_File_TransferParam stParam
		{
			get { return _stParam; }
			set { _stParam = value; }
		}
		private long _iCreateTime = default(long);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"iCreateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long iCreateTime
		{
			get { return _iCreateTime; }
			set { _iCreateTime = value; }
		}
		private long _iOnlineTime = default(long);
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"iOnlineTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long iOnlineTime
		{
			get { return _iOnlineTime; }
			set { _iOnlineTime = value; }
		}
		/// <summary>
		/// The byte counts are ulong, so they cannot go negative and reach up to
		/// 18446744073709551615. As varints, a count below 128 costs one byte and the largest
		/// values need ten.
		/// </summary>
		private ulong _iTransferBytes = default(ulong);
		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"iTransferBytes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong iTransferBytes
		{
			get { return _iTransferBytes; }
			set { _iTransferBytes = value; }
		}
		private ulong _iTotalBytes = default(ulong);
		[global::ProtoBuf.ProtoMember(5, IsRequired=false, Name=@"iTotalBytes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong iTotalBytes
		{
			get { return _iTotalBytes; }
			set { _iTotalBytes = value; }
		}
		/// <summary>
		/// The speeds are plain ints. Zero speeds are omitted on write and read back as 0.
		/// </summary>
		private int _iSpeedKBpsLongTerm = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired=false, Name=@"iSpeedKBpsLongTerm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iSpeedKBpsLongTerm
		{
			get { return _iSpeedKBpsLongTerm; }
			set { _iSpeedKBpsLongTerm = value; }
		}
		private int _iSpeedKBpsShortTerm = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired=false, Name=@"iSpeedKBpsShortTerm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iSpeedKBpsShortTerm
		{
			get { return _iSpeedKBpsShortTerm; }
			set { _iSpeedKBpsShortTerm = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
