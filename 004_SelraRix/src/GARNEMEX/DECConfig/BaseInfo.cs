/*
 * Carries a device's summary state as a protobuf-net message: identity strings, decoder and
 * display channel counts, online status fields and two WallTime stamps. Every field is optional,
 * so a reader fills in only the tags present and leaves the rest at their initial values, which
 * match the DefaultValue attributes. Field tags, not property names, fix the wire layout.
 * DeviceInfo reuses several of these names under other tags (iOnlineThrough is 6 here and 16
 * there), so neither message can be read as the other.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.PUConfig;

namespace GARNEMEX.DECConfig
{
	[global::System.Serializable, ProtoContract(Name=@"BaseInfo")]
	public class BaseInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The initializer and DefaultValue are both the empty string, so an empty ID is not
		/// written and a missing tag reads back as empty. A null assigned here is also left off,
		/// and it likewise reads back as empty.
		/// </summary>
		private string _szDeviceID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szDeviceID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szDeviceID
		{
			get { return _szDeviceID; }
			set { _szDeviceID = value; }
		}

		private string _szName = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szName
		{
			get { return _szName; }
			set { _szName = value; }
		}

		private uint _iDecChanCount = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iDecChanCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iDecChanCount
		{
			get { return _iDecChanCount; }
			set { _iDecChanCount = value; }
		}

		private uint _iDispChanCount = default(uint);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iDispChanCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iDispChanCount
		{
			get { return _iDispChanCount; }
			set { _iDispChanCount = value; }
		}

		private uint _iOnlineStatus = default(uint);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iOnlineStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iOnlineStatus
		{
			get { return _iOnlineStatus; }
			set { _iOnlineStatus = value; }
		}

		private uint _iOnlineThrough = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iOnlineThrough", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iOnlineThrough
		{
			get { return _iOnlineThrough; }
			set { _iOnlineThrough = value; }
		}

		/// <summary>
		/// Both time stamps are nested messages that stay null unless set, so readers need a null
		/// check before using them.
		/// </summary>
		private GARNEMEX.PUConfig.WallTime _stOnlineTime = null;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stOnlineTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.PUConfig.WallTime stOnlineTime
		{
			get { return _stOnlineTime; }
			set { _stOnlineTime = value; }
		}

		private GARNEMEX.PUConfig.WallTime _stBootTime = null;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"stBootTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.PUConfig.WallTime stBootTime
		{
			get { return _stBootTime; }
			set { _stBootTime = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
