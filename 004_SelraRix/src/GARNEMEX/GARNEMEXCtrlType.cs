/*
 * Protocol Buffers message contracts for protobuf-net describe dialog and conference control data,
 * event sources and event actions; they hold data only and have no behaviour of their own. Each
 * class maps a public property to a field number, and only that number and the wire format reach
 * the binary stream. Messages nest: ENCFG_ConfCtrl carries an ENCFG_ConfPart, Event_SourceSaved
 * wraps an Event_Source, Event_Action_Snapshot holds an Event_Action_Email, and both dialog and
 * participant messages hold repeated SDP_Info entries. Every class implements IExtensible, so
 * fields with numbers it does not declare are kept through a read/write round trip instead of
 * being dropped.
 */
using ProtoBuf;
using System.ComponentModel;

namespace GARNEMEX
{

	/// <summary>
	/// Dialog description with two ends: source and target applier IDs, per-end ICE agent data and
	/// per-end SRTP key strings, plus shared channel, media direction, transport, address and port
	/// values. Field numbers 1 to 15 are the wire identity of each member, so renaming a property
	/// is harmless to stored or exchanged data, but changing or reusing a number breaks
	/// compatibility with the other side.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ENCFG_DialogInfo")]
	public class ENCFG_DialogInfo : IExtensible
	{
		/// <summary>
		/// Backing field. Its initial value of 0 matches the DefaultValue below, so a fresh
		/// instance and a decoded message that lacked field 1 look the same.
		/// </summary>
		private uint _iDialogID;
		/// <summary>
		/// TwosComplement writes a uint as a plain varint: iDialogID = 300 becomes tag byte 0x08
		/// (field 1, wire type 0) followed by 0xAC 0x02. Because DefaultValue is 0 and IsRequired
		/// is false, a value of 0 is not written at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iDialogID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iDialogID
		{
			get { return _iDialogID; }
			set { _iDialogID = value; }
		}

		private uint _iDialogStatus;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iDialogStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iDialogStatus
		{
			get { return _iDialogStatus; }
			set { _iDialogStatus = value; }
		}

		private uint _iSourceApplierID;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iSourceApplierID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iSourceApplierID
		{
			get { return _iSourceApplierID; }
			set { _iSourceApplierID = value; }
		}

		private uint _iTargetApplierID;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iTargetApplierID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iTargetApplierID
		{
			get { return _iTargetApplierID; }
			set { _iTargetApplierID = value; }
		}

		private uint _iChannelIndex;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iChannelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iChannelIndex
		{
			get { return _iChannelIndex; }
			set { _iChannelIndex = value; }
		}

		private uint _iMediaDir;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iMediaDir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iMediaDir
		{
			get { return _iMediaDir; }
			set { _iMediaDir = value; }
		}

		/// <summary>
		/// Kept as a uint, not a bool, so the wire carries whatever number is stored, not just 0 or
		/// 1; a value of 0 is omitted from the output like the other uint defaults.
		/// </summary>
		private uint _bOverTCP;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"bOverTCP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bOverTCP
		{
			get { return _bOverTCP; }
			set { _bOverTCP = value; }
		}

		/// <summary>
		/// The address is held as one 32-bit unsigned number; no byte-order conversion is done in
		/// this class, so sender and receiver must agree on how the number is packed. Values of
		/// 2^31 and above still encode correctly, as a five-byte varint.
		/// </summary>
		private uint _iIPAddr;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"iIPAddr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iIPAddr
		{
			get { return _iIPAddr; }
			set { _iIPAddr = value; }
		}

		private uint _iDataPort;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"iDataPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iDataPort
		{
			get { return _iDataPort; }
			set { _iDataPort = value; }
		}

		/// <summary>
		/// Nested message type from the PUConfig namespace, written length-prefixed as field 10.
		/// Its default is null, and a null value is left out of the output, so readers must check
		/// for null before using it.
		/// </summary>
		private GARNEMEX.PUConfig.ENCFG_ICEAgent _stSourceICEInfo;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"stSourceICEInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(default(GARNEMEX.PUConfig.ENCFG_ICEAgent))]
		public GARNEMEX.PUConfig.ENCFG_ICEAgent stSourceICEInfo
		{
			get { return _stSourceICEInfo; }
			set { _stSourceICEInfo = value; }
		}

		private GARNEMEX.PUConfig.ENCFG_ICEAgent _stTargetICEInfo;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"stTargetICEInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(default(GARNEMEX.PUConfig.ENCFG_ICEAgent))]
		public GARNEMEX.PUConfig.ENCFG_ICEAgent stTargetICEInfo
		{
			get { return _stTargetICEInfo; }
			set { _stTargetICEInfo = value; }
		}

		/// <summary>
		/// Repeated field 12 has no setter: protobuf-net adds decoded items to this existing list,
		/// and callers fill it with Add rather than replacing it. Each element is written as its
		/// own length-prefixed entry with tag byte 0x62 ((12 &lt;&lt; 3) | 2). Decoding into an
		/// instance that already has items appends after them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SDP_Info> _pSDPInfo = new global::System.Collections.Generic.List<SDP_Info>();
		[global::ProtoBuf.ProtoMember(12, Name = @"pSDPInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SDP_Info> pSDPInfo
		{
			get { return _pSDPInfo; }
		}

		/// <summary>
		/// Strings start as "" to match their DefaultValue, so an empty string is not written and a
		/// missing field reads back as "" rather than null.
		/// </summary>
		private string _szSourceId = "";
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = "szSourceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szSourceId
		{
			get { return _szSourceId; }
			set { _szSourceId = value; }
		}
		/// <summary>
		/// The source and target SRTP keys are plain strings in fields 14 and 15; this class does
		/// not check their format or length, and whatever text is set is written as is.
		/// </summary>
		private string _szSourceSRTPKey = "";
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"szSourceSRTPKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szSourceSRTPKey
		{
			get { return _szSourceSRTPKey; }
			set { _szSourceSRTPKey = value; }
		}
		private string _szTargetSRTPKey = "";
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"szTargetSRTPKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szTargetSRTPKey
		{
			get { return _szTargetSRTPKey; }
			set { _szTargetSRTPKey = value; }
		}
		/// <summary>
		/// Store for fields read from the wire whose numbers this class does not declare;
		/// protobuf-net writes them back out on serialization.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Passing true creates the store on first use; with false nothing is allocated, and the
		/// call can return null when no unknown fields were read.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One participant's media settings: participant and applier IDs, channel index, allowed media
	/// direction, transport and offer flags, SDP entries, one ICE agent and one SRTP key. Numbering
	/// restarts at 1 here, since field numbers are per message, so the iChannelIndex in this
	/// message has no wire link to the one in ENCFG_DialogInfo.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ENCFG_ConfPart")]
	public class ENCFG_ConfPart : IExtensible
	{
		private uint _iPID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iPID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iPID
		{
			get { return _iPID; }
			set { _iPID = value; }
		}

		private uint _iApplierID;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iApplierID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iApplierID
		{
			get { return _iApplierID; }
			set { _iApplierID = value; }
		}

		private uint _iChannelIndex;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iChannelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iChannelIndex
		{
			get { return _iChannelIndex; }
			set { _iChannelIndex = value; }
		}

		private uint _iAllowedMediaDir;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iAllowedMediaDir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iAllowedMediaDir
		{
			get { return _iAllowedMediaDir; }
			set { _iAllowedMediaDir = value; }
		}

		private uint _bOverTCP;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"bOverTCP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bOverTCP
		{
			get { return _bOverTCP; }
			set { _bOverTCP = value; }
		}

		/// <summary>
		/// Another uint flag. Field 6 and the others at 0 are left out, so a reader cannot tell an
		/// explicit 0 from an absent field.
		/// </summary>
		private uint _bOffer;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"bOffer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bOffer
		{
			get { return _bOffer; }
			set { _bOffer = value; }
		}

		/// <summary>
		/// Same pattern as the dialog's SDP list, but under field 7 here: a read-only list that
		/// protobuf-net fills by adding, so the tag byte is 0x3A ((7 &lt;&lt; 3) | 2).
		/// </summary>
		private readonly global::System.Collections.Generic.List<SDP_Info> _pSDPInfo = new global::System.Collections.Generic.List<SDP_Info>();
		[global::ProtoBuf.ProtoMember(7, Name = @"pSDPInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SDP_Info> pSDPInfo
		{
			get { return _pSDPInfo; }
		}

		private GARNEMEX.PUConfig.ENCFG_ICEAgent _stICEInfo;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"stICEInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(default(GARNEMEX.PUConfig.ENCFG_ICEAgent))]
		public GARNEMEX.PUConfig.ENCFG_ICEAgent stICEInfo
		{
			get { return _stICEInfo; }
			set { _stICEInfo = value; }
		}

		/// <summary>
		/// Single key string for this participant, in contrast to the separate source and target
		/// keys of ENCFG_DialogInfo.
		/// </summary>
		private string _szSRTPKey = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"szSRTPKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szSRTPKey
		{
			get { return _szSRTPKey; }
			set { _szSRTPKey = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Control message for a dialog or conference, selected by iCtrlType and iMode, with address
	/// and port, a target dialog and part ID, and an optional embedded participant. Which fields a
	/// given iCtrlType needs is not enforced here; every member is optional on the wire.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ENCFG_ConfCtrl")]
	public class ENCFG_ConfCtrl : IExtensible
	{
		/// <summary>
		/// The control type is an unbounded uint; nothing in this class limits it to a set of
		/// values, so any number round-trips unchanged.
		/// </summary>
		private uint _iCtrlType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iCtrlType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iCtrlType
		{
			get { return _iCtrlType; }
			set { _iCtrlType = value; }
		}

		private uint _iDialogID;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iDialogID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iDialogID
		{
			get { return _iDialogID; }
			set { _iDialogID = value; }
		}

		private uint _iMode;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iMode
		{
			get { return _iMode; }
			set { _iMode = value; }
		}

		private uint _iIPAddr;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iIPAddr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iIPAddr
		{
			get { return _iIPAddr; }
			set { _iIPAddr = value; }
		}

		private uint _iDataPort;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iDataPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iDataPort
		{
			get { return _iDataPort; }
			set { _iDataPort = value; }
		}

		/// <summary>
		/// iTargetDialogID and iTargetPartID default to 0, which is also what a reader sees when
		/// the sender left them out.
		/// </summary>
		private uint _iTargetDialogID;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iTargetDialogID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iTargetDialogID
		{
			get { return _iTargetDialogID; }
			set { _iTargetDialogID = value; }
		}

		private uint _iTargetPartID;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"iTargetPartID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iTargetPartID
		{
			get { return _iTargetPartID; }
			set { _iTargetPartID = value; }
		}

		/// <summary>
		/// The embedded ENCFG_ConfPart is written length-prefixed under field 8 together with its
		/// own nested fields; it defaults to null and is omitted when null.
		/// </summary>
		private ENCFG_ConfPart _stConfPart;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"stConfPart", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(default(GARNEMEX.ENCFG_ConfPart))]
		public ENCFG_ConfPart stConfPart
		{
			get { return _stConfPart; }
			set { _stConfPart = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Event record: type, wall-clock time, IDs, sub-device index, value, end flag, description and
	/// position. Field numbers do not follow declaration order (szDevID is 6 but sits between 3 and
	/// 4); protobuf-net matches by number, so the order of members in source can change freely
	/// while the numbers must not.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Event_Source")]
	public class Event_Source : IExtensible
	{
		private uint _iEventType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iEventType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iEventType
		{
			get { return _iEventType; }
			set { _iEventType = value; }
		}

		/// <summary>
		/// Time is a nested PUConfig.WallTime message; it defaults to null, and a missing field 2
		/// leaves it null after decoding.
		/// </summary>
		private GARNEMEX.PUConfig.WallTime _stTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"stTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(default(GARNEMEX.PUConfig.WallTime))]
		public GARNEMEX.PUConfig.WallTime stTime
		{
			get { return _stTime; }
			set { _stTime = value; }
		}

		private string _szID = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szID
		{
			get { return _szID; }
			set { _szID = value; }
		}

		/// <summary>
		/// Field 6 is declared out of order. Its tag byte is 0x32 ((6 &lt;&lt; 3) | 2, a
		/// length-prefixed string); keep the number 6 when moving this member.
		/// </summary>
		private string _szDevID = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"szDevID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szDevID
		{
			get { return _szDevID; }
			set { _szDevID = value; }
		}

		/// <summary>
		/// Field 4 despite being declared after field 6. Field numbers must stay unique within the
		/// class, so a new member must use a number not yet taken, such as 11.
		/// </summary>
		private uint _iSubDevIdx;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iSubDevIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iSubDevIdx
		{
			get { return _iSubDevIdx; }
			set { _iSubDevIdx = value; }
		}

		private uint _iValue;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iValue
		{
			get { return _iValue; }
			set { _iValue = value; }
		}

		/// <summary>
		/// End marker stored as a uint, like the other b-prefixed members in these contracts, and
		/// omitted when 0.
		/// </summary>
		private uint _bEnd;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"bEnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bEnd
		{
			get { return _bEnd; }
			set { _bEnd = value; }
		}

		private string _szEventDesc = "";
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"szEventDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szEventDesc
		{
			get { return _szEventDesc; }
			set { _szEventDesc = value; }
		}
		/// <summary>
		/// Initializer and DefaultValue are both 200, so 200 is never written and an absent field 9
		/// reads back as 200. Any other value is sent: 199 becomes tag 0x48 then varint 0xC7 0x01.
		/// If the two defaults ever differed, a value equal to the DefaultValue would be skipped on
		/// write and then read back as the initializer value, changing it on a round trip.
		/// </summary>
		private uint _lng = 200;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"lng", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute((uint)200)]
		public uint lng
		{
			get { return _lng; }
			set { _lng = value; }
		}
		/// <summary>
		/// Same default pairing as lng but under field 10: 200 is skipped on write and restored by
		/// the initializer on read, so both numbers must be changed together.
		/// </summary>
		private uint _lat = 200;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "lat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute((uint)200)]
		public uint lat
		{
			get { return _lat; }
			set { _lat = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Stored form of an event: the Event_Source itself plus an index, a processed flag and the
	/// processor's ID and description text.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Event_SourceSaved")]
	public class Event_SourceSaved : IExtensible
	{
		/// <summary>
		/// The wrapped event is a nested message under field 1; it defaults to null, so a saved
		/// record can decode with no event in it.
		/// </summary>
		private Event_Source _stEvent;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stEvent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(default(GARNEMEX.Event_Source))]
		public Event_Source stEvent
		{
			get { return _stEvent; }
			set { _stEvent = value; }
		}

		/// <summary>
		/// Index kept beside the event; this class does not assign or check it, so duplicate or
		/// zero indexes are whatever the caller sets.
		/// </summary>
		private uint _iEventIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iEventIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iEventIndex
		{
			get { return _iEventIndex; }
			set { _iEventIndex = value; }
		}

		/// <summary>
		/// Processed state as a uint; 0, the default, is not written, so a decoded record with no
		/// field 3 reads as 0.
		/// </summary>
		private uint _bProcessed;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"bProcessed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bProcessed
		{
			get { return _bProcessed; }
			set { _bProcessed = value; }
		}

		private string _szProcesserID = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"szProcesserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szProcesserID
		{
			get { return _szProcesserID; }
			set { _szProcesserID = value; }
		}

		private string _szProcesserDesc = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"szProcesserDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szProcesserDesc
		{
			get { return _szProcesserDesc; }
			set { _szProcesserDesc = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Event action naming a target by ID and index with two uint durations, iPreRecord and
	/// iPostRecord; no units or limits are applied here.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Event_Action_PURecord")]
	public class Event_Action_PURecord : IExtensible
	{
		private string _szID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szID
		{
			get { return _szID; }
			set { _szID = value; }
		}

		private uint _iIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iIndex
		{
			get { return _iIndex; }
			set { _iIndex = value; }
		}

		/// <summary>
		/// Both values default to 0 and are omitted when 0, so a reader treats a missing value the
		/// same as 0.
		/// </summary>
		private uint _iPreRecord;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iPreRecord", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iPreRecord
		{
			get { return _iPreRecord; }
			set { _iPreRecord = value; }
		}

		private uint _iPostRecord;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iPostRecord", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iPostRecord
		{
			get { return _iPostRecord; }
			set { _iPostRecord = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Event action that records a file reference: a string ID, index, a second string ID and a
	/// file length.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Event_Action_EventRecord")]
	public class Event_Action_EventRecord : IExtensible
	{
		private string _szPUID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szPUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szPUID
		{
			get { return _szPUID; }
			set { _szPUID = value; }
		}

		private uint _iIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iIndex
		{
			get { return _iIndex; }
			set { _iIndex = value; }
		}

		private string _szNRUID = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"szNRUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szNRUID
		{
			get { return _szNRUID; }
			set { _szNRUID = value; }
		}

		/// <summary>
		/// File length is a 32-bit uint, so the largest length it can carry is 4294967295; larger
		/// values cannot be stored in this field.
		/// </summary>
		private uint _iFileLen;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iFileLen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iFileLen
		{
			get { return _iFileLen; }
			set { _iFileLen = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Event action that sets an output identified by ID and index, with bAction as the uint value
	/// to apply.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Event_Action_AlertOut")]
	public class Event_Action_AlertOut : IExtensible
	{
		private string _szID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szID
		{
			get { return _szID; }
			set { _szID = value; }
		}

		private uint _iIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iIndex
		{
			get { return _iIndex; }
			set { _iIndex = value; }
		}

		/// <summary>
		/// Uint value, not a bool; 0 is the default and is left off the wire, so an explicit 0 and
		/// an absent field decode alike.
		/// </summary>
		private uint _bAction;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bAction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bAction
		{
			get { return _bAction; }
			set { _bAction = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Mail settings: receiver, copy and blind-copy address strings and a title, all free text with
	/// no format check in this class.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Event_Action_Email")]
	public class Event_Action_Email : IExtensible
	{
		private string _szReceiverAddr = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szReceiverAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szReceiverAddr
		{
			get { return _szReceiverAddr; }
			set { _szReceiverAddr = value; }
		}

		/// <summary>
		/// Members prefixed s and sz are both plain strings here; the prefix has no effect on
		/// encoding, and only the number 2 identifies this field on the wire.
		/// </summary>
		private string _sCcAddr = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sCcAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string sCcAddr
		{
			get { return _sCcAddr; }
			set { _sCcAddr = value; }
		}

		private string _sBccAddr = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sBccAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string sBccAddr
		{
			get { return _sBccAddr; }
			set { _sBccAddr = value; }
		}

		private string _szTitle = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"szTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szTitle
		{
			get { return _szTitle; }
			set { _szTitle = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Snapshot action: a target ID and index, a duration, uint flags (bLocal, bUpload, bEmail,
	/// bAttach), an ID string and optional embedded mail settings.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"Event_Action_Snapshot")]
	public class Event_Action_Snapshot : IExtensible
	{
		private string _szID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szID
		{
			get { return _szID; }
			set { _szID = value; }
		}

		private uint _iIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iIndex
		{
			get { return _iIndex; }
			set { _iIndex = value; }
		}

		private uint _iDuration;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint iDuration
		{
			get { return _iDuration; }
			set { _iDuration = value; }
		}

		/// <summary>
		/// The flags in fields 4 to 6 are independent uints; this class sets no rule between them,
		/// such as bEmail requiring stEmail.
		/// </summary>
		private uint _bLocal;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bLocal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bLocal
		{
			get { return _bLocal; }
			set { _bLocal = value; }
		}

		private uint _bUpload;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bUpload", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bUpload
		{
			get { return _bUpload; }
			set { _bUpload = value; }
		}

		private uint _bEmail;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"bEmail", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bEmail
		{
			get { return _bEmail; }
			set { _bEmail = value; }
		}

		private string _szNRUID = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"szNRUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string szNRUID
		{
			get { return _szNRUID; }
			set { _szNRUID = value; }
		}

		/// <summary>
		/// Embedded Event_Action_Email as field 8; it defaults to null and is omitted then, so
		/// bEmail can be set while this is null.
		/// </summary>
		private Event_Action_Email _stEmail;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"stEmail", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(default(GARNEMEX.Event_Action_Email))]
		public Event_Action_Email stEmail
		{
			get { return _stEmail; }
			set { _stEmail = value; }
		}

		/// <summary>
		/// Field 9 is declared after the embedded mail message yet keeps the same uint encoding and
		/// 0 default as the other flags.
		/// </summary>
		private uint _bAttach;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"bAttach", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint bAttach
		{
			get { return _bAttach; }
			set { _bAttach = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
