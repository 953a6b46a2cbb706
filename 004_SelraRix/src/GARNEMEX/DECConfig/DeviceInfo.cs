/*
 * Describes a device's identity and capabilities as a protobuf-net message: version and maker
 * strings, a type code, a list of language codes with a selected index, channel counts, four lists
 * of supported output resolutions and two more counters. Scalar members are optional, with
 * defaults that match their initializers. The repeated members are get-only lists created along
 * with the object. On deserialization protobuf-net adds incoming elements to those existing lists,
 * so reading into a fresh instance yields exactly the sent items, but merging into an already
 * filled one appends to what is there.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.PUConfig;

namespace GARNEMEX.DECConfig
{
	[global::System.Serializable, ProtoContract(Name=@"DeviceInfo")]
	public class DeviceInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The identity and version strings are optional; a missing tag leaves the empty-string
		/// initializer in place.
		/// </summary>
		private string _szDeviceID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szDeviceID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szDeviceID
		{
			get { return _szDeviceID; }
			set { _szDeviceID = value; }
		}

		private string _szManufacturer = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"szManufacturer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szManufacturer
		{
			get { return _szManufacturer; }
			set { _szManufacturer = value; }
		}

		private string _szProductName = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"szProductName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szProductName
		{
			get { return _szProductName; }
			set { _szProductName = value; }
		}

		private string _szSoftwareVersion = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"szSoftwareVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szSoftwareVersion
		{
			get { return _szSoftwareVersion; }
			set { _szSoftwareVersion = value; }
		}

		private string _szHardwareVersion = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"szHardwareVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szHardwareVersion
		{
			get { return _szHardwareVersion; }
			set { _szHardwareVersion = value; }
		}

		private uint _iPUType = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iPUType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iPUType
		{
			get { return _iPUType; }
			set { _iPUType = value; }
		}

		/// <summary>
		/// A repeated field without packing, so each language code goes out as its own tag 7 entry;
		/// three codes produce three key-value pairs. The list is never null, and an empty list
		/// writes nothing.
		/// </summary>
		private readonly List<uint> _iLanguage = new List<uint>();
		[global::ProtoBuf.ProtoMember(7, Name=@"iLanguage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<uint> iLanguage
		{
			get { return _iLanguage; }
		}

		/// <summary>
		/// This index is a separate field, and nothing here keeps it within the bounds of
		/// iLanguage. A reader must check it before indexing; with two codes, only 0 and 1 are
		/// valid.
		/// </summary>
		private uint _iLanguageIndex = default(uint);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"iLanguageIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iLanguageIndex
		{
			get { return _iLanguageIndex; }
			set { _iLanguageIndex = value; }
		}

		private string _szName = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szName
		{
			get { return _szName; }
			set { _szName = value; }
		}

		private uint _iDecChanCount = default(uint);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"iDecChanCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iDecChanCount
		{
			get { return _iDecChanCount; }
			set { _iDecChanCount = value; }
		}

		private uint _iDispChanCount = default(uint);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"iDispChanCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iDispChanCount
		{
			get { return _iDispChanCount; }
			set { _iDispChanCount = value; }
		}

		/// <summary>
		/// Each of the four resolution lists holds ImageSize messages under its own tag, 12 to 15.
		/// Element order on the wire follows list order.
		/// </summary>
		private readonly List<GARNEMEX.PUConfig.ImageSize> _stVgaSupportResolution = new List<GARNEMEX.PUConfig.ImageSize>();
		[global::ProtoBuf.ProtoMember(12, Name=@"stVgaSupportResolution", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GARNEMEX.PUConfig.ImageSize> stVgaSupportResolution
		{
			get { return _stVgaSupportResolution; }
		}

		private readonly List<GARNEMEX.PUConfig.ImageSize> _stHdmiSupportResolution = new List<GARNEMEX.PUConfig.ImageSize>();
		[global::ProtoBuf.ProtoMember(13, Name=@"stHdmiSupportResolution", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GARNEMEX.PUConfig.ImageSize> stHdmiSupportResolution
		{
			get { return _stHdmiSupportResolution; }
		}

		private readonly List<GARNEMEX.PUConfig.ImageSize> _stDviSupportResolution = new List<GARNEMEX.PUConfig.ImageSize>();
		[global::ProtoBuf.ProtoMember(14, Name=@"stDviSupportResolution", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GARNEMEX.PUConfig.ImageSize> stDviSupportResolution
		{
			get { return _stDviSupportResolution; }
		}

		private readonly List<GARNEMEX.PUConfig.ImageSize> _stYpbprSupportResolution = new List<GARNEMEX.PUConfig.ImageSize>();
		[global::ProtoBuf.ProtoMember(15, Name=@"stYpbprSupportResolution", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GARNEMEX.PUConfig.ImageSize> stYpbprSupportResolution
		{
			get { return _stYpbprSupportResolution; }
		}

		/// <summary>
		/// Tags 16 and 17 are above 15, so their field keys take two bytes instead of one (16
		/// shifted left by 3 gives 128, which needs a second varint byte).
		/// </summary>
		private uint _iOnlineThrough = default(uint);
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"iOnlineThrough", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iOnlineThrough
		{
			get { return _iOnlineThrough; }
			set { _iOnlineThrough = value; }
		}

		private uint _iBootDuration = default(uint);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"iBootDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iBootDuration
		{
			get { return _iBootDuration; }
			set { _iBootDuration = value; }
		}

		/// <summary>
		/// Keeps unknown fields, so a message from a peer with extra tags can be read and written
		/// back without losing them.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
