/*
 * Defines protobuf-net message contracts for event link actions: small action messages
 * (Event_Action_SMS, Event_Action_Online, Event_Action_PTZ and others) nest as optional members
 * inside Event_Action, and lists of Event_Action with lists of Event_Source sit inside
 * Event_LinkAction and Event_LinkAction_Notify. Every class is a property bag with no logic of its
 * own. The ProtoMember tag numbers, not property names or declaration order, fix the wire layout,
 * so a tag must never be renumbered or reused once data has been stored or sent. Each class also
 * keeps an extension object so that fields with undeclared tags survive a read and rewrite.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using GARNEMEX.PUConfig;


namespace GARNEMEX
{
    /// <summary>
    /// Two optional strings at tags 1 and 2, both starting as empty strings; because the
    /// DefaultValue is also the empty string, protobuf-net leaves an empty value out of the output,
    /// so a reader cannot tell an empty field from one that was never set.
    /// </summary>
    [ProtoContract(Name = "Event_Action_SMS")]
    [Serializable]
    public class Event_Action_SMS : IExtensible
    {
        /// <summary>
        /// The "" initializer matches the DefaultValue below, so a freshly built or freshly read
        /// instance reports an empty string rather than null when the tag is absent.
        /// </summary>
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szCardNum = "";
        [ProtoMember(2, IsRequired = false, Name = @"szCardNum", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szCardNum
        {
            get { return _szCardNum; }
            set { _szCardNum = value; }
        }
        /// <summary>
        /// Holds data read under tags this class does not declare. Extensible.GetExtensionObject
        /// creates it lazily, only when createIfMissing is true, and protobuf-net writes it back
        /// out, so fields from a wider schema round-trip through this class. Every class below
        /// repeats this pattern.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One signed and one unsigned scalar at tags 1 and 2; both default to 0, and a 0 value is not
    /// written.
    /// </summary>
    [ProtoContract(Name = "Event_Action_Online")]
    [Serializable]
    public class Event_Action_Online : IExtensible
    {
        private int _iOnlineTime;
        /// <summary>
        /// The int is written as a plain varint, not zigzag, so a small positive value such as 5
        /// takes one byte, while a negative value such as -1 takes the full ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"iOnlineTime", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int iOnlineTime
        {
            get { return _iOnlineTime; }
            set { _iOnlineTime = value; }
        }
        private uint _iThrough;
        /// <summary>
        /// For a uint, TwosComplement means an ordinary varint: 300 is written as the two bytes
        /// 0xAC 0x02 after the tag, and 0 is skipped because it equals the declared default.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"iThrough", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iThrough
        {
            get { return _iThrough; }
            set { _iThrough = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One string and three uints at tags 1 to 4. Because each uint is dropped when it is 0, a
    /// command or parameter whose real value is 0 looks the same on the wire as one that was never
    /// set.
    /// </summary>
    [ProtoContract(Name = "Event_Action_PTZ")]
    [Serializable]
    public class Event_Action_PTZ : IExtensible
    {
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }


        private uint _iIndex;
        [ProtoMember(2, IsRequired = false, Name = @"iIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iIndex
        {
            get { return _iIndex; }
            set { _iIndex = value; }
        }
        private uint _iCommand;
        [ProtoMember(3, IsRequired = false, Name = @"iCommand", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iCommand
        {
            get { return _iCommand; }
            set { _iCommand = value; }
        }
        private uint _iParam;
        [ProtoMember(4, IsRequired = false, Name = @"iParam", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iParam
        {
            get { return _iParam; }
            set { _iParam = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// An ID string and an index at tags 1 and 2. The same omit-when-default rule applies, so index
    /// 0 is never written.
    /// </summary>
    [ProtoContract(Name = "Event_Action_AudioOut")]
    [Serializable]
    public class Event_Action_AudioOut : IExtensible
    {
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private uint _iIndex;
        [ProtoMember(2, IsRequired = false, Name = @"iIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iIndex
        {
            get { return _iIndex; }
            set { _iIndex = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// bSoundAlert is held as a uint, not a bool; any value is stored and sent as given, with no
    /// folding of non-zero values to 1, so readers should test for non-zero.
    /// </summary>
    [ProtoContract(Name = "Event_Action_ShowMsg")]
    [Serializable]
    public class Event_Action_ShowMsg : IExtensible
    {
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szText = "";
        [ProtoMember(2, IsRequired = false, Name = @"szText", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szText
        {
            get { return _szText; }
            set { _szText = value; }
        }
        private uint _bSoundAlert;
        [ProtoMember(3, IsRequired = false, Name = @"bSoundAlert", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bSoundAlert
        {
            get { return _bSoundAlert; }
            set { _bSoundAlert = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// pContentData defaults to null and is written only when an array is assigned; the getter
    /// hands back the stored array itself, so a caller editing its bytes edits this message's
    /// payload.
    /// </summary>
    [ProtoContract(Name = "Event_Action_Custom")]
    [Serializable]
    public class Event_Action_Custom : IExtensible
    {
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }

        private uint _iIndex;
        [ProtoMember(2, IsRequired = false, Name = @"iIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iIndex
        {
            get { return _iIndex; }
            set { _iIndex = value; }
        }
        private byte[] _pContentData;
        [ProtoMember(3, IsRequired = false, Name = @"pContentData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(byte[]))]
        public byte[] pContentData
        {
            get { return _pContentData; }
            set { _pContentData = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Two strings and four uints at tags 1 to 6, in declaration order. A field still at its
    /// default ("" or 0) is left out when written.
    /// </summary>
    [ProtoContract(Name = "Event_Action_OpenDialog")]
    [Serializable]
    public class Event_Action_OpenDialog : IExtensible
    {
        private string _szUserID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szUserID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szUserID
        {
            get { return _szUserID; }
            set { _szUserID = value; }
        }
        private string _szID = "";
        [ProtoMember(2, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }

        private uint _iChannelIndex;
        [ProtoMember(3, IsRequired = false, Name = @"iChannelIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }

        private uint _iStreamIndex;
        [ProtoMember(4, IsRequired = false, Name = @"iStreamIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iStreamIndex
        {
            get { return _iStreamIndex; }
            set { _iStreamIndex = value; }
        }

        private uint _iAVStreamDir;
        [ProtoMember(5, IsRequired = false, Name = @"iAVStreamDir", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iAVStreamDir
        {
            get { return _iAVStreamDir; }
            set { _iAVStreamDir = value; }
        }

        private uint _bRecord;
        [ProtoMember(6, IsRequired = false, Name = @"bRecord", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bRecord
        {
            get { return _bRecord; }
            set { _bRecord = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// An envelope with four uint scalars at tags 1 to 4 and twelve optional nested messages at
    /// tags 5 to 16. Nothing here links iAction to which nested member is filled or checks that
    /// only one is set: every non-null member is written as its own length-delimited sub-message,
    /// and null members are left out.
    /// </summary>
    [ProtoContract(Name = "Event_Action")]
    [Serializable]
    public class Event_Action : IExtensible
    {
        private uint _iAction;
        [ProtoMember(1, IsRequired = false, Name = @"iAction", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iAction
        {
            get { return _iAction; }
            set { _iAction = value; }
        }

        /// <summary>
        /// iCount, iDelay and iInterval at tags 2 to 4 are plain unsigned values with no range
        /// check; each is omitted when 0.
        /// </summary>
        private uint _iCount;
        [ProtoMember(2, IsRequired = false, Name = @"iCount", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iCount
        {
            get { return _iCount; }
            set { _iCount = value; }
        }

        private uint _iDelay;
        [ProtoMember(3, IsRequired = false, Name = @"iDelay", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iDelay
        {
            get { return _iDelay; }
            set { _iDelay = value; }
        }

        private uint _iInterval;
        [ProtoMember(4, IsRequired = false, Name = @"iInterval", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iInterval
        {
            get { return _iInterval; }
            set { _iInterval = value; }
        }

        /// <summary>
        /// Every nested member is null until assigned, and after reading it stays null unless its
        /// tag was present, so callers must null-check before touching its fields.
        /// </summary>
        private Event_Action_PURecord _puRecord;
        [ProtoMember(5, IsRequired = false, Name = @"puRecord", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_PURecord))]
        public Event_Action_PURecord puRecord
        {
            get { return _puRecord; }
            set { _puRecord = value; }
        }

        private Event_Action_AlertOut _alertOut;
        [ProtoMember(6, IsRequired = false, Name = @"alertOut", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_AlertOut))]
        public Event_Action_AlertOut alertOut
        {
            get { return _alertOut; }
            set { _alertOut = value; }
        }

        private Event_Action_Snapshot _snapshot;
        [ProtoMember(7, IsRequired = false, Name = @"snapshot", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_Snapshot))]
        public Event_Action_Snapshot snapshot
        {
            get { return _snapshot; }
            set { _snapshot = value; }
        }

        /// <summary>
        /// Holds the Event_Action_PTZ message defined above; the other members typed
        /// Event_Action_SMS, Event_Action_AudioOut, Event_Action_ShowMsg, Event_Action_Custom,
        /// Event_Action_Online and Event_Action_OpenDialog also point to classes in this file.
        /// </summary>
        private Event_Action_PTZ _ptz;
        [ProtoMember(8, IsRequired = false, Name = @"ptz", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_PTZ))]
        public Event_Action_PTZ ptz
        {
            get { return _ptz; }
            set { _ptz = value; }
        }

        private Event_Action_AudioOut _audioOut;
        [ProtoMember(9, IsRequired = false, Name = @"audioOut", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_AudioOut))]
        public Event_Action_AudioOut audioOut
        {
            get { return _audioOut; }
            set { _audioOut = value; }
        }

        private Event_Action_SMS _sms;
        [ProtoMember(10, IsRequired = false, Name = @"sms", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_SMS))]
        public Event_Action_SMS sms
        {
            get { return _sms; }
            set { _sms = value; }
        }

        private Event_Action_Email _email;
        [ProtoMember(11, IsRequired = false, Name = @"email", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_Email))]
        public Event_Action_Email email
        {
            get { return _email; }
            set { _email = value; }
        }

        private Event_Action_ShowMsg _showMsg;
        [ProtoMember(12, IsRequired = false, Name = @"showMsg", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_ShowMsg))]
        public Event_Action_ShowMsg showMsg
        {
            get { return _showMsg; }
            set { _showMsg = value; }
        }

        private Event_Action_EventRecord _eventRecord;
        [ProtoMember(13, IsRequired = false, Name = @"eventRecord", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_EventRecord))]
        public Event_Action_EventRecord eventRecord
        {
            get { return _eventRecord; }
            set { _eventRecord = value; }
        }

        private Event_Action_Custom _custom;
        [ProtoMember(14, IsRequired = false, Name = @"custom", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_Custom))]
        public Event_Action_Custom custom
        {
            get { return _custom; }
            set { _custom = value; }
        }

        private Event_Action_Online _online;
        [ProtoMember(15, IsRequired = false, Name = @"online", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_Online))]
        public Event_Action_Online online
        {
            get { return _online; }
            set { _online = value; }
        }

        /// <summary>
        /// Tag 16 is the highest used here, so a new member must take 17 or above to keep older
        /// data readable.
        /// </summary>
        private Event_Action_OpenDialog _openDialog;
        [ProtoMember(16, IsRequired = false, Name = @"openDialog", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_Action_OpenDialog))]
        public Event_Action_OpenDialog openDialog
        {
            get { return _openDialog; }
            set { _openDialog = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// A name, two uints and two WallTime members at tags 1 to 5; bEnable is a uint rather than a
    /// bool, so it should be tested for non-zero, and stBegin and stEnd stay null unless they are
    /// set or read.
    /// </summary>
    [ProtoContract(Name = "Event_LinkAction_Base")]
    [Serializable]
    public class Event_LinkAction_Base : IExtensible
    {
        private string _szName = "";
        [ProtoMember(1, IsRequired = false, Name = @"szName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        private uint _bEnable;
        [ProtoMember(2, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }

        private uint _iType;
        [ProtoMember(3, IsRequired = false, Name = @"iType", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        private WallTime _stBegin;
        [ProtoMember(4, IsRequired = false, Name = @"stBegin", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(WallTime))]
        public WallTime stBegin
        {
            get { return _stBegin; }
            set { _stBegin = value; }
        }

        private WallTime _stEnd;
        [ProtoMember(5, IsRequired = false, Name = @"stEnd", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(WallTime))]
        public WallTime stEnd
        {
            get { return _stEnd; }
            set { _stEnd = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Combines a base record, a week schedule, a list of sources, a uint interval and a list of
    /// actions at tags 1 to 5. The two lists are repeated fields; the other members are optional.
    /// </summary>
    [ProtoContract(Name = "Event_LinkAction")]
    [Serializable]
    public class Event_LinkAction : IExtensible
    {
        private Event_LinkAction_Base _stBase;
        [ProtoMember(1, IsRequired = false, Name = @"stBase", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(Event_LinkAction_Base))]
        public Event_LinkAction_Base stBase
        {
            get { return _stBase; }
            set { _stBase = value; }
        }
        private WeekTimeSlice _stWeek;
        [ProtoMember(2, IsRequired = false, Name = @"stWeek", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(WeekTimeSlice))]
        public WeekTimeSlice stWeek
        {
            get { return _stWeek; }
            set { _stWeek = value; }
        }
        /// <summary>
        /// A repeated field with no setter: protobuf-net adds each decoded Event_Source into this
        /// list created at construction, so reading into an instance that already holds items
        /// appends to them rather than replacing them. An empty list writes nothing, and a read
        /// never leaves this property null.
        /// </summary>
        private readonly List<Event_Source> _pSource = new List<Event_Source>();
        [ProtoMember(3, Name = @"pSource", DataFormat = DataFormat.Default)]
        public List<Event_Source> pSource
        {
            get { return _pSource; }
        }

        private uint _iSourceInterval;
        [ProtoMember(4, IsRequired = false, Name = @"iSourceInterval", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iSourceInterval
        {
            get { return _iSourceInterval; }
            set { _iSourceInterval = value; }
        }

        /// <summary>
        /// Same append-on-read behaviour as pSource; the order of actions on the wire is kept in
        /// the list.
        /// </summary>
        private readonly List<Event_Action> _pAction = new List<Event_Action>();
        [ProtoMember(5, Name = @"pAction", DataFormat = DataFormat.Default)]
        public List<Event_Action> pAction
        {
            get { return _pAction; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Carries only the source and action lists, at tags 1 and 2 rather than 3 and 5 as in
    /// Event_LinkAction. The two types therefore cannot read each other's bytes; in particular, tag
    /// 1 here expects an Event_Source, while in Event_LinkAction it holds the base record.
    /// </summary>
    [ProtoContract(Name = "Event_LinkAction_Notify")]
    [Serializable]
    public class Event_LinkAction_Notify : IExtensible
    {
        private readonly List<Event_Source> _pSource = new List<Event_Source>();
        [ProtoMember(1, Name = @"pSource", DataFormat = DataFormat.Default)]
        public List<Event_Source> pSource
        {
            get { return _pSource; }
        }
        /// <summary>
        /// Like the lists above, this list is created once and only appended to by protobuf-net,
        /// never replaced.
        /// </summary>
        private readonly List<Event_Action> _pAction = new List<Event_Action>();
        [ProtoMember(2, Name = @"pAction", DataFormat = DataFormat.Default)]
        public List<Event_Action> pAction
        {
            get { return _pAction; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
