/*
 * Wraps one data channel as a protobuf-net message: an enable value, a channel type, the
 * BVDataChanInfo source description and the DataChanStatus counters. The last two are nested
 * messages under tags 3 and 4. A reader gets null for any nested part the sender left out.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.PUConfig;

namespace GARNEMEX.DECConfig
{
	[global::System.Serializable, ProtoContract(Name=@"DataChanInfo")]
	public class DataChanInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Stored as a uint rather than a bool, so any nonzero number survives the round trip
		/// unchanged. Zero equals the default and is not written.
		/// </summary>
		private uint _bEnable = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint bEnable
		{
			get { return _bEnable; }
			set { _bEnable = value; }
		}

		/// <summary>
		/// The value is passed through as is; this class does not check it against the contents of
		/// stBVChannelInfo.
		/// </summary>
		private uint _iDataChanType = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iDataChanType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iDataChanType
		{
			get { return _iDataChanType; }
			set { _iDataChanType = value; }
		}

		private GARNEMEX.DECConfig.BVDataChanInfo _stBVChannelInfo = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stBVChannelInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.DECConfig.BVDataChanInfo stBVChannelInfo
		{
			get { return _stBVChannelInfo; }
			set { _stBVChannelInfo = value; }
		}

		private GARNEMEX.DECConfig.DataChanStatus _stStatus = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.DECConfig.DataChanStatus stStatus
		{
			get { return _stStatus; }
			set { _stStatus = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
