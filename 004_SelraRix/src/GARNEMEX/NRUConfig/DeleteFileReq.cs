/*
 * Defines the request and reply of a file deletion as protobuf-net messages. DeleteFileReq carries
 * a type number and two separate filter lists, one of Search_FileFilter messages and one of FileID
 * entries. Each FileID pairs a list of record IDs with a source ID string. DeleteFileResult
 * returns a single count. Nothing in these classes ties the type number to either filter list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.Search;

namespace GARNEMEX.NRUConfig
{
	[global::System.Serializable, ProtoContract(Name=@"FileID")]
	public class FileID : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A repeated int without packing, so each record ID is a separate tag 1 entry. A negative
		/// ID would take ten bytes under TwosComplement.
		/// </summary>
		private readonly List<int> _iRecordID = new List<int>();
		[global::ProtoBuf.ProtoMember(1, Name=@"iRecordID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> iRecordID
		{
			get { return _iRecordID; }
		}

		private string _szSourceID = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"szSourceID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szSourceID
		{
			get { return _szSourceID; }
			set { _szSourceID = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name=@"DeleteFileReq")]
	public class DeleteFileReq : global::ProtoBuf.IExtensible
	{
		private int _iType = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iType
		{
			get { return _iType; }
			set { _iType = value; }
		}

		/// <summary>
		/// Both filter lists are get-only and created along with the object, so callers add items
		/// rather than assign a new list. Deserializing into an existing request appends to them.
		/// </summary>
		private readonly List<GARNEMEX.Search.Search_FileFilter> _stFileFilters = new List<GARNEMEX.Search.Search_FileFilter>();
		[global::ProtoBuf.ProtoMember(2, Name=@"stFileFilters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GARNEMEX.Search.Search_FileFilter> stFileFilters
		{
			get { return _stFileFilters; }
		}

		private readonly List<GARNEMEX.NRUConfig.FileID> _stFileIDFilters = new List<GARNEMEX.NRUConfig.FileID>();
		[global::ProtoBuf.ProtoMember(3, Name=@"stFileIDFilters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GARNEMEX.NRUConfig.FileID> stFileIDFilters
		{
			get { return _stFileIDFilters; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoContract(Name=@"DeleteFileResult")]
	public class DeleteFileResult : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Zero is the default and is not written, so a result with no count field reads as 0.
		/// </summary>
		private int _iCount = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iCount
		{
			get { return _iCount; }
			set { _iCount = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}
