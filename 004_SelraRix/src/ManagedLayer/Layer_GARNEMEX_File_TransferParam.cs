/*
 * Defines a protobuf-net message with the settings for one file transfer: two long values, a
 * target ID, remote and local path strings, a start offset, a timeout and an int named bUpload.
 * Layer_GARNEMEX_File_TransferInfo embeds it as stParam, so the same parameters come back inside
 * status replies. Every field is optional with a default of 0 or an empty string, and a field at
 * its default is not written.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Layer_GARNEMEX_File_TransferParam")]
	public class Layer_GARNEMEX_File_TransferParam : global::ProtoBuf.IExtensible
	{
		public Layer_GARNEMEX_File_TransferParam()
		{
		}

		/// <summary>
		/// Stored as 64-bit longs, so any 64-bit value a caller sets round-trips without
		/// truncation.
		/// </summary>
		private long _pUserData = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"pUserData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long pUserData
		{
			get { return _pUserData; }
			set { _pUserData = value; }
		}
		private long _hSession = default(long);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"hSession", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long hSession
		{
			get { return _hSession; }
			set { _hSession = value; }
		}
		private string _szTargetID = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"szTargetID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szTargetID
		{
			get { return _szTargetID; }
			set { _szTargetID = value; }
		}
		/// <summary>
		/// The remote and local paths are separate strings with no check that either is non-empty.
		/// An empty path is simply omitted on write.
		/// </summary>
		private string _pRemoteFilePathName = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name=@"pRemoteFilePathName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pRemoteFilePathName
		{
			get { return _pRemoteFilePathName; }
			set { _pRemoteFilePathName = value; }
		}
		private string _pLocalFilePathName = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired=false, Name=@"pLocalFilePathName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pLocalFilePathName
		{
			get { return _pLocalFilePathName; }
			set { _pLocalFilePathName = value; }
		}
		/// <summary>
		/// Unsigned, so offsets run from 0 to 4294967295. An offset of 300 encodes as the varint
		/// 0xAC 0x02.
		/// </summary>
		private uint _iFileStartOffset = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired=false, Name=@"iFileStartOffset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iFileStartOffset
		{
			get { return _iFileStartOffset; }
			set { _iFileStartOffset = value; }
		}
		private int _iTimeOut = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired=false, Name=@"iTimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iTimeOut
		{
			get { return _iTimeOut; }
			set { _iTimeOut = value; }
		}
		/// <summary>
		/// An int rather than a bool, so any value round-trips. Only non-zero values are written,
		/// because 0 is the default.
		/// </summary>
		private int _bUpload = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired=false, Name=@"bUpload", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bUpload
		{
			get { return _bUpload; }
			set { _bUpload = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
