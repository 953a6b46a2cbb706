/*
 * Reports a decode channel's live statistics as a flat protobuf-net message of unsigned counters.
 * It holds an online value, an audio group (tags 2 to 6, names ending in A), a video group (tags 7
 * to 11, ending in V) and an image width and height. Each member is an optional varint whose
 * default is zero, so a zero counter costs nothing on the wire. For the same reason a reader
 * cannot tell a reported zero from an absent field. Unknown tags from a peer are kept in the
 * extension object and written back out.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using GARNEMEX.PUConfig;

namespace GARNEMEX.DECConfig
{
	[global::System.Serializable, ProtoContract(Name=@"DataChanStatus")]
	public class DataChanStatus : global::ProtoBuf.IExtensible
	{
		private uint _bOnline = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bOnline", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint bOnline
		{
			get { return _bOnline; }
			set { _bOnline = value; }
		}

		/// <summary>
		/// The A and V groups mirror each other field for field. A new statistic added to either
		/// group needs its own fresh tag, since tags 1 to 13 are all taken.
		/// </summary>
		private uint _iCodeIDA = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iCodeIDA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iCodeIDA
		{
			get { return _iCodeIDA; }
			set { _iCodeIDA = value; }
		}

		private uint _iFpsDecA = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iFpsDecA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iFpsDecA
		{
			get { return _iFpsDecA; }
			set { _iFpsDecA = value; }
		}

		private uint _iDecodedA = default(uint);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iDecodedA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iDecodedA
		{
			get { return _iDecodedA; }
			set { _iDecodedA = value; }
		}

		/// <summary>
		/// Whatever scale the sender uses is carried through unchanged; nothing here clamps or
		/// converts the value.
		/// </summary>
		private uint _iLostRateA = default(uint);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iLostRateA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iLostRateA
		{
			get { return _iLostRateA; }
			set { _iLostRateA = value; }
		}

		private uint _iKbpsA = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iKbpsA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iKbpsA
		{
			get { return _iKbpsA; }
			set { _iKbpsA = value; }
		}

		private uint _iCodeIDV = default(uint);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"iCodeIDV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iCodeIDV
		{
			get { return _iCodeIDV; }
			set { _iCodeIDV = value; }
		}

		private uint _iFpsDecV = default(uint);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"iFpsDecV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iFpsDecV
		{
			get { return _iFpsDecV; }
			set { _iFpsDecV = value; }
		}

		private uint _iDecodedV = default(uint);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"iDecodedV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iDecodedV
		{
			get { return _iDecodedV; }
			set { _iDecodedV = value; }
		}

		private uint _iLostRateV = default(uint);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"iLostRateV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iLostRateV
		{
			get { return _iLostRateV; }
			set { _iLostRateV = value; }
		}

		private uint _iKbpsV = default(uint);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"iKbpsV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iKbpsV
		{
			get { return _iKbpsV; }
			set { _iKbpsV = value; }
		}

		/// <summary>
		/// Width and height travel as separate tags. For a 1920 by 1080 picture, each value takes
		/// two varint bytes plus a one-byte field key.
		/// </summary>
		private uint _iImgW = default(uint);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"iImgW", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iImgW
		{
			get { return _iImgW; }
			set { _iImgW = value; }
		}

		private uint _iImgH = default(uint);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"iImgH", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint iImgH
		{
			get { return _iImgH; }
			set { _iImgH = value; }
		}

		/// <summary>
		/// Holds fields whose tags this class does not know. protobuf-net creates it on first need
		/// when asked with createIfMissing set; otherwise it stays null.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
