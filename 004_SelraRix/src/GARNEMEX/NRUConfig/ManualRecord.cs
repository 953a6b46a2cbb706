/*
 * Asks for manual recording on one channel as a protobuf-net message. It carries an ID string, a
 * channel index, a start value, a length and an iMediaDir number, all optional.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.Search;

namespace GARNEMEX.NRUConfig
{
	[global::System.Serializable, ProtoContract(Name=@"ManualRecord")]
	public class ManualRecord : global::ProtoBuf.IExtensible
	{
		private string _szID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szID
		{
			get { return _szID; }
			set { _szID = value; }
		}

		private uint _iChannelIndex = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iChannelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iChannelIndex
		{
			get { return _iChannelIndex; }
			set { _iChannelIndex = value; }
		}

		/// <summary>
		/// A uint rather than a bool: zero is the default and is omitted, and any nonzero value is
		/// carried through unchanged.
		/// </summary>
		private uint _bStart = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bStart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint bStart
		{
			get { return _bStart; }
			set { _bStart = value; }
		}

		private uint _iLength = default(uint);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iLength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iLength
		{
			get { return _iLength; }
			set { _iLength = value; }
		}

		/// <summary>
		/// The initializer and DefaultValue are both 10, so 10 is not written and a message without
		/// tag 5 reads back as 10. A 0, by contrast, is written explicitly. Changing one of the two
		/// numbers without the other would make an omitted field read back as the wrong value.
		/// </summary>
		private uint _iMediaDir = (uint)10;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iMediaDir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((uint)10)]
		public uint iMediaDir
		{
			get { return _iMediaDir; }
			set { _iMediaDir = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}
