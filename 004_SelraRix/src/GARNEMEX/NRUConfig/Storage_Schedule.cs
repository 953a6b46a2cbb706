/*
 * Defines a named storage schedule as a protobuf-net message: a weekly time slice, a begin and an
 * end WallTime, and a list of Storage_PU entries. The three time members are nested messages that
 * stay null until set.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.Search;
using GARNEMEX.PUConfig;

namespace GARNEMEX.NRUConfig
{
	[global::System.Serializable, ProtoContract(Name = @"Storage_Schedule")]
	public class Storage_Schedule : global::ProtoBuf.IExtensible
	{
		private string _szName = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szName
		{
			get { return _szName; }
			set { _szName = value; }
		}

		private GARNEMEX.PUConfig.WeekTimeSlice _stWeek = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stWeek", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.PUConfig.WeekTimeSlice stWeek
		{
			get { return _stWeek; }
			set { _stWeek = value; }
		}

		/// <summary>
		/// Begin and end are separate fields; nothing here checks that begin comes before end.
		/// </summary>
		private GARNEMEX.PUConfig.WallTime _stBegin = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stBegin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.PUConfig.WallTime stBegin
		{
			get { return _stBegin; }
			set { _stBegin = value; }
		}

		private GARNEMEX.PUConfig.WallTime _stEnd = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"stEnd", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.PUConfig.WallTime stEnd
		{
			get { return _stEnd; }
			set { _stEnd = value; }
		}

		/// <summary>
		/// The list uses tag 6, and tag 5 belongs to no member. An incoming field 5 therefore lands
		/// in the extension object instead of a property and is written back out from there.
		/// </summary>
		private readonly List<GARNEMEX.NRUConfig.Storage_PU> _pStoragePU = new List<GARNEMEX.NRUConfig.Storage_PU>();
		[global::ProtoBuf.ProtoMember(6, Name = @"pStoragePU", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GARNEMEX.NRUConfig.Storage_PU> pStoragePU
		{
			get { return _pStoragePU; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
