/*
 * Reports a database backup as a protobuf-net message: a table count, a percentage, the backup
 * file path and a finish time. Only the percentage has a nonzero default.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.Search;
using GARNEMEX.PUConfig;

namespace GARNEMEX.NRUConfig
{
	[global::System.Serializable, ProtoContract(Name=@"BackupDB")]
	public class BackupDB : global::ProtoBuf.IExtensible
	{
		private int _iTables = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iTables", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iTables
		{
			get { return _iTables; }
			set { _iTables = value; }
		}

		/// <summary>
		/// Starts at -1, which is also the DefaultValue, so -1 is never written and an absent tag
		/// reads back as -1. A sent 0 is written and stays 0, so readers can tell the two apart.
		/// Because this int uses TwosComplement, any other negative value would cost ten bytes on
		/// the wire.
		/// </summary>
		private int _iPercent = (int)-1;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)-1)]
		public int iPercent
		{
			get { return _iPercent; }
			set { _iPercent = value; }
		}

		private string _szBackupFilePathName = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"szBackupFilePathName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szBackupFilePathName
		{
			get { return _szBackupFilePathName; }
			set { _szBackupFilePathName = value; }
		}

		private GARNEMEX.PUConfig.WallTime _stFinishTime = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stFinishTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.PUConfig.WallTime stFinishTime
		{
			get { return _stFinishTime; }
			set { _stFinishTime = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}
