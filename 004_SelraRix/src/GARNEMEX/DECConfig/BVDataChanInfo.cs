/*
 * Describes one remote channel as a protobuf-net message: the registering server record, a device
 * ID string, a channel index and a stream mode, each under its own field tag. It nests inside
 * DataChanInfo as field 3. Fields this class does not know are kept in the extension object, so a
 * newer peer's data survives being read and written back.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.PUConfig;

namespace GARNEMEX.DECConfig
{
	[global::System.Serializable, ProtoContract(Name=@"BVDataChanInfo")]
	public class BVDataChanInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A nested message that stays null and is left off the wire until assigned. It reads back
		/// as null when the sender omitted it.
		/// </summary>
		private GARNEMEX.PUConfig.RegisterServer _stBVServer = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stBVServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public GARNEMEX.PUConfig.RegisterServer stBVServer
		{
			get { return _stBVServer; }
			set { _stBVServer = value; }
		}

		private string _szPUID = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"szPUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szPUID
		{
			get { return _szPUID; }
			set { _szPUID = value; }
		}

		/// <summary>
		/// Written as an unsigned varint: an index below 128 takes one byte and 300 takes two. Zero
		/// equals the default and is not written.
		/// </summary>
		private uint _iChannelIndex = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iChannelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iChannelIndex
		{
			get { return _iChannelIndex; }
			set { _iChannelIndex = value; }
		}

		private uint _iStreamMode = default(uint);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iStreamMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iStreamMode
		{
			get { return _iStreamMode; }
			set { _iStreamMode = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}
