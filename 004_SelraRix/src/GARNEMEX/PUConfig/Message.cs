/*
 * Defines protobuf-net message contracts: plain data classes whose public properties map to
 * numbered protobuf fields, with no logic beyond storing values. The ProtoMember tag numbers form
 * the wire contract both peers must share, not the property names or the order of declaration.
 * Several classes compose others. OnlineControl nests a list of day lists of time-slice entries,
 * CarInfo holds a plate record and a list of drivers that each wrap a PersonInfo, and Picture and
 * TimeSliceOnlineCtrl reference WallTime and DayTimeSlice. Every class implements IExtensible, so
 * fields with tags it does not declare are kept when a message is read and written back.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// Five optional scalar fields at tags 1 to 5. protobuf-net omits a field whose value equals
    /// its DefaultValue, so a freshly constructed instance, with every number 0 and the string
    /// empty, serializes to zero bytes.
    /// </summary>
    [ProtoContract(Name = @"ManualRecord")]
    [Serializable]
    public class ManualRecord : ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net builds instances through this parameterless constructor when reading, then
        /// sets each property found in the stream.
        /// </summary>
        public ManualRecord() { }

        private uint _bStart;
        /// <summary>
        /// TwosComplement on a uint is a plain varint: a value of 1 is written as key byte 0x08
        /// (tag 1, wire type 0) followed by 0x01, and 0 is not written at all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"bStart", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bStart
        {
            get { return _bStart; }
            set { _bStart = value; }
        }
        private uint _iLength;
        [ProtoMember(2, IsRequired = false, Name = @"iLength", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iLength
        {
            get { return _iLength; }
            set { _iLength = value; }
        }
        /// <summary>
        /// The initializer must match the DefaultValue below. Otherwise a value equal to the
        /// DefaultValue would be skipped on write and read back as the initializer instead.
        /// </summary>
        private string _szFileName = "";
        /// <summary>
        /// Strings are length-delimited: the key is (3 &lt;&lt; 3) | 2 = 26 (0x1A), so "ab" goes
        /// out as 0x1A 0x02 followed by the two UTF-8 bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"szFileName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szFileName
        {
            get { return _szFileName; }
            set { _szFileName = value; }
        }
        private uint _iChannelIndex;
        [ProtoMember(4, IsRequired = false, Name = @"iChannelIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }
        private uint _iFileType;
        [ProtoMember(5, IsRequired = false, Name = @"iFileType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iFileType
        {
            get { return _iFileType; }
            set { _iFileType = value; }
        }
        /// <summary>
        /// Holds raw bytes for any tags this class does not declare. It stays null until
        /// protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to Extensible.GetExtensionObject, which creates the buffer through the ref
        /// parameter only when createIfMissing is true. Otherwise it returns whatever is stored,
        /// possibly null.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Follows the same pattern as ManualRecord. Note that szFTPID is tag 2 here but tag 1 in
    /// Picture, so a property name does not fix its number across classes.
    /// </summary>
    [ProtoContract(Name = @"Snapshot")]
    [Serializable]
    public class Snapshot : ProtoBuf.IExtensible
    {
        public Snapshot() { }

        private uint _bStart;
        [ProtoMember(1, IsRequired = false, Name = @"bStart", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bStart
        {
            get { return _bStart; }
            set { _bStart = value; }
        }
        private string _szFTPID = "";
        [ProtoMember(2, IsRequired = false, Name = @"szFTPID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szFTPID
        {
            get { return _szFTPID; }
            set { _szFTPID = value; }
        }
        private uint _iCycleCount;
        /// <summary>
        /// Unsigned varints use 7 bits per byte: 300 is written after key 0x18 as 0xAC 0x02.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"iCycleCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iCycleCount
        {
            get { return _iCycleCount; }
            set { _iCycleCount = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Mixes two scalar fields with a nested message reference to WallTime.
    /// </summary>
    [ProtoContract(Name = @"Picture")]
    [Serializable]
    public class Picture : ProtoBuf.IExtensible
    {
        public Picture() { }

        private string _szFTPID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szFTPID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szFTPID
        {
            get { return _szFTPID; }
            set { _szFTPID = value; }
        }
        private uint _iChannelIndex;
        [ProtoMember(2, IsRequired = false, Name = @"iChannelIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }
        private WallTime _stBeginTime;
        /// <summary>
        /// A nested message is written as key 0x1A, a length, then its own fields. A null reference
        /// is skipped, and an absent field leaves the property null after reading, so callers must
        /// check before using it.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"stBeginTime", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public WallTime stBeginTime
        {
            get { return _stBeginTime; }
            set { _stBeginTime = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Four uint fields at tags 1 to 4 and one string at tag 5. pFileNames is a single string
    /// field, not a repeated one, so it carries at most one value on the wire.
    /// </summary>
    [ProtoContract(Name = @"RecordStatus")]
    [Serializable]
    public class RecordStatus : ProtoBuf.IExtensible
    {
        public RecordStatus() { }

        private uint _bRecordVideo;
        [ProtoMember(1, IsRequired = false, Name = @"bRecordVideo", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bRecordVideo
        {
            get { return _bRecordVideo; }
            set { _bRecordVideo = value; }
        }
        private uint _bRecordAudio;
        [ProtoMember(2, IsRequired = false, Name = @"bRecordAudio", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bRecordAudio
        {
            get { return _bRecordAudio; }
            set { _bRecordAudio = value; }
        }
        private uint _bRecordGPS;
        [ProtoMember(3, IsRequired = false, Name = @"bRecordGPS", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bRecordGPS
        {
            get { return _bRecordGPS; }
            set { _bRecordGPS = value; }
        }
        private uint _bRecordImage;
        [ProtoMember(4, IsRequired = false, Name = @"bRecordImage", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bRecordImage
        {
            get { return _bRecordImage; }
            set { _bRecordImage = value; }
        }
        private string _pFileNames = "";
        [ProtoMember(5, IsRequired = false, Name = @"pFileNames", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string pFileNames
        {
            get { return _pFileNames; }
            set { _pFileNames = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Four scalar fields. iOnlineTime is the only signed one, and the others are uint.
    /// </summary>
    [ProtoContract(Name = @"OnlineControlOne")]
    [Serializable]
    public class OnlineControlOne : ProtoBuf.IExtensible
    {
        public OnlineControlOne() { }

        private uint _iTrigger;
        [ProtoMember(1, IsRequired = false, Name = @"iTrigger", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iTrigger
        {
            get { return _iTrigger; }
            set { _iTrigger = value; }
        }
        private uint _iEvent;
        [ProtoMember(2, IsRequired = false, Name = @"iEvent", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iEvent
        {
            get { return _iEvent; }
            set { _iEvent = value; }
        }
        private int _iOnlineTime;
        /// <summary>
        /// A signed int with TwosComplement is sign-extended to 64 bits before varint encoding, so
        /// any negative value such as -1 costs ten bytes after key 0x18. Non-negative values stay
        /// short.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"iOnlineTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int iOnlineTime
        {
            get { return _iOnlineTime; }
            set { _iOnlineTime = value; }
        }
        private uint _iThrough;
        [ProtoMember(4, IsRequired = false, Name = @"iThrough", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iThrough
        {
            get { return _iThrough; }
            set { _iThrough = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a repeated string field at tag 1, a content string at tag 2 and a uint at tag 3.
    /// </summary>
    [ProtoContract(Name = @"OnlineEventSMS")]
    [Serializable]
    public class OnlineEventSMS : ProtoBuf.IExtensible
    {
        public OnlineEventSMS() { }

        /// <summary>
        /// This backing field sits apart from its property further down. Only the attributes on the
        /// property decide the tag, so where it is placed has no effect on the wire.
        /// </summary>
        private uint _bReply;

        /// <summary>
        /// The list is created with the object and has no setter. protobuf-net appends each tag-1
        /// occurrence to it, so reading into an existing instance adds to any items already
        /// present.
        /// </summary>
        private readonly List<string> _szCardNum = new List<string>();
        /// <summary>
        /// Repeated fields take no DefaultValue. Each element gets its own key 0x0A, a length and
        /// the UTF-8 bytes: two entries produce two tag-1 records, while an empty list writes
        /// nothing and reads back as an empty list rather than null.
        /// </summary>
        [ProtoMember(1, Name = @"szCardNum", DataFormat = DataFormat.Default)]
        public List<string> szCardNum
        {
            get { return _szCardNum; }
        }

        private string _szContent = "";
        [ProtoMember(2, IsRequired = false, Name = @"szContent", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szContent
        {
            get { return _szContent; }
            set { _szContent = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"bReply", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bReply
        {
            get { return _bReply; }
            set { _bReply = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Uses tags 1, 8 and 9, declared in the order 1, 9, 8. Tags 2 to 7 are not declared, so any
    /// data arriving with them ends up in the extension object rather than in a property.
    /// </summary>
    [ProtoContract(Name = @"OnlineControl")]
    [Serializable]
    public class OnlineControl : ProtoBuf.IExtensible
    {
        public OnlineControl() { }

        /// <summary>
        /// Each element is a TimeSliceOnlineCtrls written as its own length-delimited tag-1 record.
        /// The resulting shape is stWeek[i].stDay[j].stRCO.
        /// </summary>
        private readonly List<TimeSliceOnlineCtrls> _stWeek = new List<TimeSliceOnlineCtrls>();
        [ProtoMember(1, Name = @"stWeek", DataFormat = DataFormat.Default)]
        public List<TimeSliceOnlineCtrls> stWeek
        {
            get { return _stWeek; }
        }

        private uint _bPowerOnOnline;
        /// <summary>
        /// Tag 9 gives a key of (9 &lt;&lt; 3) | 0 = 72 (0x48). Tags up to 15 still fit in a
        /// one-byte key.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"bPowerOnOnline", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bPowerOnOnline
        {
            get { return _bPowerOnOnline; }
            set { _bPowerOnOnline = value; }
        }

        private OnlineEventSMS _stRESMS;
        /// <summary>
        /// A nested OnlineEventSMS at tag 8, omitted when null and left null when absent on read.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"stRESMS", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public OnlineEventSMS stRESMS
        {
            get { return _stRESMS; }
            set { _stRESMS = value; }
        }
        /// <summary>
        /// Pairs a DayTimeSlice with an OnlineControlOne. The nesting only changes the C# name to
        /// OnlineControl.TimeSliceOnlineCtrl. The contract name stays plain.
        /// </summary>
        [ProtoContract(Name = @"TimeSliceOnlineCtrl")]
        [Serializable]
        public class TimeSliceOnlineCtrl : ProtoBuf.IExtensible
        {
            public TimeSliceOnlineCtrl() { }

            private DayTimeSlice _stTime;
            [ProtoMember(1, IsRequired = false, Name = @"stTime", DataFormat = DataFormat.Default)]
            [DefaultValue(null)]
            public DayTimeSlice stTime
            {
                get { return _stTime; }
                set { _stTime = value; }
            }
            private OnlineControlOne _stRCO;
            [ProtoMember(2, IsRequired = false, Name = @"stRCO", DataFormat = DataFormat.Default)]
            [DefaultValue(null)]
            public OnlineControlOne stRCO
            {
                get { return _stRCO; }
                set { _stRCO = value; }
            }

            private ProtoBuf.IExtension extensionObject;
            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        /// <summary>
        /// Wraps a list in a message of its own, because protobuf cannot express a repeated field
        /// whose elements are themselves repeated. stWeek therefore holds these wrappers, and each
        /// wrapper holds stDay.
        /// </summary>
        [ProtoContract(Name = @"TimeSliceOnlineCtrls")]
        [Serializable]
        public class TimeSliceOnlineCtrls : ProtoBuf.IExtensible
        {
            public TimeSliceOnlineCtrls() { }

            /// <summary>
            /// Read-only and appended to on deserialization, in the same way as the other list
            /// members.
            /// </summary>
            private readonly List<TimeSliceOnlineCtrl> _stDay = new List<TimeSliceOnlineCtrl>();
            [ProtoMember(1, Name = @"stDay", DataFormat = DataFormat.Default)]
            public List<TimeSliceOnlineCtrl> stDay
            {
                get { return _stDay; }
            }

            private ProtoBuf.IExtension extensionObject;
            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Belongs to OnlineControl alone. Each nested class keeps its own separate extension
        /// buffer.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Declares tags 1 and 7 to 10 first and tags 2 to 6 after them. Only the numbers in the
    /// attributes matter. iType and iStreamIndex are signed int, while the other numeric fields are
    /// uint.
    /// </summary>
    [ProtoContract(Name = @"OpenDialog")]
    [Serializable]
    public class OpenDialog:ProtoBuf.IExtensible 
    {
        public OpenDialog() { }

        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private int _iType;
        /// <summary>
        /// A varint key for tag 7 is (7 &lt;&lt; 3) | 0 = 56 (0x38). A negative iType takes ten
        /// bytes, as with every TwosComplement int.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"iType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        /// <summary>
        /// szApplyerUserID and szApplyeeUserID are distinct tags 8 and 9. Swapping the tag numbers
        /// would silently exchange the two values between peers.
        /// </summary>
        private string _szApplyerUserID = "";
        [ProtoMember(8, IsRequired = false, Name = @"szApplyerUserID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szApplyerUserID
        {
            get { return _szApplyerUserID; }
            set { _szApplyerUserID = value; }
        }

        private string _szApplyeeUserID = "";
        [ProtoMember(9, IsRequired = false, Name = @"szApplyeeUserID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szApplyeeUserID
        {
            get { return _szApplyeeUserID; }
            set { _szApplyeeUserID = value; }
        }

        private string _szCallID = "";
        /// <summary>
        /// Tag 10 with wire type 2 gives a key of (10 &lt;&lt; 3) | 2 = 82 (0x52), still a single
        /// byte.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"szCallID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szCallID
        {
            get { return _szCallID; }
            set { _szCallID = value; }
        }

        private uint _iChannelIndex;
        [ProtoMember(2, IsRequired = false, Name = @"iChannelIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }
        private int _iStreamIndex;
        /// <summary>
        /// Signed like iType, so a negative index takes the ten-byte encoding.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"iStreamIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int iStreamIndex
        {
            get { return _iStreamIndex; }
            set { _iStreamIndex = value; }
        }
        private uint _iAVStreamDir;
        [ProtoMember(4, IsRequired = false, Name = @"iAVStreamDir", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iAVStreamDir
        {
            get { return _iAVStreamDir; }
            set { _iAVStreamDir = value; }
        }
        private uint _bRecord;
        [ProtoMember(5, IsRequired = false, Name = @"bRecord", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bRecord
        {
            get { return _bRecord; }
            set { _bRecord = value; }
        }
        private uint _iApplierID;
        /// <summary>
        /// A numeric tag-6 field, separate from the string szApplyerUserID at tag 8. The two are
        /// serialized independently.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"iApplierID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iApplierID
        {
            get { return _iApplierID; }
            set { _iApplierID = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Three uint fields then two strings. iType here is uint, while OpenDialog's iType is int. For
    /// non-negative values both produce the same varint bytes.
    /// </summary>
    [ProtoContract(Name = @"LicencePlateInfo")]
    [Serializable]
    public class LicencePlateInfo : ProtoBuf.IExtensible
    {
        public LicencePlateInfo() { }

        private uint _iCityID;
        [ProtoMember(1, IsRequired = false, Name = @"iCityID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iCityID
        {
            get { return _iCityID; }
            set { _iCityID = value; }
        }
        private uint _iColor;
        [ProtoMember(2, IsRequired = false, Name = @"iColor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iColor
        {
            get { return _iColor; }
            set { _iColor = value; }
        }

        private uint _iType;
        [ProtoMember(3, IsRequired = false, Name = @"iType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint iType
        {
            get { return _iType; }
            set { _iType = value; }
        }


        /// <summary>
        /// A string number field. The empty string is the default and is not written.
        /// </summary>
        private string _szNumber = "";
        [ProtoMember(4, IsRequired = false, Name = @"szNumber", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szNumber
        {
            get { return _szNumber; }
            set { _szNumber = value; }
        }
        private string _szVAO = "";
        [ProtoMember(5, IsRequired = false, Name = @"szVAO", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szVAO
        {
            get { return _szVAO; }
            set { _szVAO = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// All three fields are optional. cGender and sAge are declared uint whatever their prefixes
    /// suggest, so they are written as unsigned varints, and a value of 35 at tag 3 becomes 0x18
    /// 0x23.
    /// </summary>
    [ProtoContract(Name = @"PersonInfo")]
    [Serializable]
    public class PersonInfo : ProtoBuf.IExtensible
    {
        public PersonInfo() { }

        private string _szName = "";
        [ProtoMember(1, IsRequired = false, Name = @"szName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        private uint _cGender;
        [ProtoMember(2, IsRequired = false, Name = @"cGender", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint cGender
        {
            get { return _cGender; }
            set { _cGender = value; }
        }
        private uint _sAge;
        [ProtoMember(3, IsRequired = false, Name = @"sAge", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint sAge
        {
            get { return _sAge; }
            set { _sAge = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a PersonInfo at tag 1 together with three string fields at tags 2 to 4.
    /// </summary>
    [ProtoContract(Name = @"DriverInfo")]
    [Serializable]
    public class DriverInfo : ProtoBuf.IExtensible
    {
        public DriverInfo() { }

        private PersonInfo _stPersonInfo;
        /// <summary>
        /// Written as a nested length-delimited record only when not null. A reader receives null
        /// if the sender left it unset.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"stPersonInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PersonInfo stPersonInfo
        {
            get { return _stPersonInfo; }
            set { _stPersonInfo = value; }
        }
        private string _szCardID = "";
        [ProtoMember(2, IsRequired = false, Name = @"szCardID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szCardID
        {
            get { return _szCardID; }
            set { _szCardID = value; }
        }
        private string _szCertificateID = "";
        [ProtoMember(3, IsRequired = false, Name = @"szCertificateID", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szCertificateID
        {
            get { return _szCertificateID; }
            set { _szCertificateID = value; }
        }
        private string _szIssuingAgency = "";
        [ProtoMember(4, IsRequired = false, Name = @"szIssuingAgency", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szIssuingAgency
        {
            get { return _szIssuingAgency; }
            set { _szIssuingAgency = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds one plate record and a list of drivers. Each driver is a tag-2 record that carries its
    /// own nested PersonInfo, so a car message can nest three levels deep.
    /// </summary>
    [ProtoContract(Name = @"CarInfo")]
    [Serializable]
    public class CarInfo : ProtoBuf.IExtensible
    {
        public CarInfo() { }

        private LicencePlateInfo _stLicencePlate;
        [ProtoMember(1, IsRequired = false, Name = @"stLicencePlate", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public LicencePlateInfo stLicencePlate
        {
            get { return _stLicencePlate; }
            set { _stLicencePlate = value; }
        }

        /// <summary>
        /// Read-only list filled by appending. After reading, an absent tag 2 leaves it empty, not
        /// null.
        /// </summary>
        private readonly List<DriverInfo> _stDriver = new List<DriverInfo>();
        [ProtoMember(2, Name = @"stDriver", DataFormat = DataFormat.Default)]
        public List<DriverInfo> stDriver
        {
            get { return _stDriver; }
        }

        private string _szVehicleType = "";
        [ProtoMember(3, IsRequired = false, Name = @"szVehicleType", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szVehicleType
        {
            get { return _szVehicleType; }
            set { _szVehicleType = value; }
        }
        private string _szVIN_EngineNo = "";
        /// <summary>
        /// Tag 4 string, written only when it is not empty.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"szVIN_EngineNo", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szVIN_EngineNo
        {
            get { return _szVIN_EngineNo; }
            set { _szVIN_EngineNo = value; }
        }
        private string _szOwner = "";
        [ProtoMember(5, IsRequired = false, Name = @"szOwner", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szOwner
        {
            get { return _szOwner; }
            set { _szOwner = value; }
        }
        /// <summary>
        /// Keeps CarInfo's unknown tags only. Unknown data inside nested messages stays in the
        /// extension buffer of that nested object.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
