/*
 * Defines protobuf-net message contracts for paths, regions, alarms and route plans. Path_Coord is
 * the leaf pair of unsigned coordinates, repeated inside both Path_Info and Route_Path; Path_Info
 * lists sit inside Region_Info next to a Region_Base header and a weekly schedule message.
 * Region_Alarm and Route_Plan hold string ID fields rather than nested path objects. Every class
 * keeps an extension object so that unknown fields read from the wire are written back out. Scalar
 * members are optional with declared defaults, so a member equal to its default is not written and
 * reads back as that default.
 */
namespace GARNEMEX.BVPath
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Path_Coord")]
    public partial class Path_Coord : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Protobuf field 1. TwosComplement on an unsigned member means a plain varint, so small
        /// values take few bytes. Zero equals the declared default and is left out when writing, so
        /// a zero value and an absent field both read back as zero.
        /// </summary>
        private uint _iLongitude;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iLongitude", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iLongitude
        {
            get { return _iLongitude; }
            set { _iLongitude = value; }
        }
        /// <summary>
        /// Field 2, encoded like iLongitude. The raw uint is stored and sent unchanged; no scaling,
        /// offset or sign conversion is applied in this class.
        /// </summary>
        private uint _iLatitude;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iLatitude", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iLatitude
        {
            get { return _iLatitude; }
            set { _iLatitude = value; }
        }
        /// <summary>
        /// Holds fields whose numbers this contract does not declare, so unknown data read from the
        /// wire is written back out again. protobuf-net creates it lazily through
        /// GetExtensionObject only when createIfMissing is true; otherwise it stays null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Path_Info")]
    public partial class Path_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts as an empty string to match the DefaultValue attribute, so an unset ID is not
        /// written and reads back as empty instead of null.
        /// </summary>
        private string _szID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        /// <summary>
        /// Follows the same empty-string default rule as szID; nothing here checks the name for
        /// uniqueness.
        /// </summary>
        private string _szPathName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szPathName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPathName
        {
            get { return _szPathName; }
            set { _szPathName = value; }
        }
        /// <summary>
        /// The flag is carried as a uint varint rather than a bool, so any number can arrive; only
        /// zero matches the default and is skipped when writing.
        /// </summary>
        private uint _bEnable;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"bEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }
        /// <summary>
        /// The numeric code is passed through as given; this class defines no set of allowed action
        /// values.
        /// </summary>
        private uint _iActionType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iActionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iActionType
        {
            get { return _iActionType; }
            set { _iActionType = value; }
        }
        /// <summary>
        /// An independent optional field; zero is the default and is omitted on write.
        /// </summary>
        private uint _iWidth;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iWidth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iWidth
        {
            get { return _iWidth; }
            set { _iWidth = value; }
        }
        /// <summary>
        /// Field 6. iMaxSpeed and iMinSpeed are separate fields, and nothing in this class requires
        /// the minimum to be at most the maximum.
        /// </summary>
        private uint _iMaxSpeed;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iMaxSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iMaxSpeed
        {
            get { return _iMaxSpeed; }
            set { _iMaxSpeed = value; }
        }
        private uint _iMinSpeed;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"iMinSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iMinSpeed
        {
            get { return _iMinSpeed; }
            set { _iMinSpeed = value; }
        }
        /// <summary>
        /// Repeated field 8, exposed through a getter only. The list is created with the instance,
        /// so it is never null, and protobuf-net adds decoded points into it; deserializing into an
        /// instance that already holds points appends to them. Each point goes out as its own
        /// field-8 entry, in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Path_Coord> _pCoord = new global::System.Collections.Generic.List<Path_Coord>();
        [global::ProtoBuf.ProtoMember(8, Name = @"pCoord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Path_Coord> pCoord
        {
            get { return _pCoord; }
        }

        /// <summary>
        /// Field 9 sits after the list in the class, but only the field number fixes wire identity.
        /// Moving members is harmless, while renumbering would stop existing data from mapping to
        /// this member.
        /// </summary>
        private uint _iBufferTime;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"iBufferTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iBufferTime
        {
            get { return _iBufferTime; }
            set { _iBufferTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Region_Base")]
    public partial class Region_Base : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Region header ID, empty by default like the path IDs and skipped on write when empty.
        /// </summary>
        private string _szID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        /// <summary>
        /// Stored and sent as a plain number; nothing here increments it or compares versions.
        /// </summary>
        private uint _iVersion;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iVersion
        {
            get { return _iVersion; }
            set { _iVersion = value; }
        }
        /// <summary>
        /// Region kind as an unchecked numeric code; zero is the default.
        /// </summary>
        private uint _iRegionType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iRegionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iRegionType
        {
            get { return _iRegionType; }
            set { _iRegionType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Region_Info")]
    public partial class Region_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Nested message with a null default. It is written only when set, and after reading data
        /// without field 1 it stays null, so callers must check it before reading base fields.
        /// </summary>
        private Region_Base _stBase;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stBase", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Region_Base stBase
        {
            get { return _stBase; }
            set { _stBase = value; }
        }
        /// <summary>
        /// Uses the same getter-only, append-on-read list as Path_Info.pCoord, with each element a
        /// full Path_Info carrying its own coordinate list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Path_Info> _pPathInfo = new global::System.Collections.Generic.List<Path_Info>();
        [global::ProtoBuf.ProtoMember(2, Name = @"pPathInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Path_Info> pPathInfo
        {
            get { return _pPathInfo; }
        }

        /// <summary>
        /// Schedule message from the PUConfig namespace; like stBase it defaults to null and is
        /// omitted when null.
        /// </summary>
        private GARNEMEX.PUConfig.WeekTimeSlice _stWeek;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stWeek", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WeekTimeSlice stWeek
        {
            get { return _stWeek; }
            set { _stWeek = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Region_Alarm")]
    public partial class Region_Alarm : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The first identifier string; empty by default and not written when empty.
        /// </summary>
        private string _szPUID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szPUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPUID
        {
            get { return _szPUID; }
            set { _szPUID = value; }
        }
        /// <summary>
        /// Only the path's ID string is stored; nothing here looks up a matching Path_Info or
        /// checks that one exists.
        /// </summary>
        private string _szPathID = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szPathID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPathID
        {
            get { return _szPathID; }
            set { _szPathID = value; }
        }
        /// <summary>
        /// Holds a nested GPSData message object, not text; null by default and left out of the
        /// output when null.
        /// </summary>
        private GARNEMEX.PUConfig.GPSData _szGPSData;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szGPSData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.GPSData szGPSData
        {
            get { return _szGPSData; }
            set { _szGPSData = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Route_Path")]
    public partial class Route_Path : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Route_Path keeps an ID, a name, a type and a width, but none of Path_Info's speed,
        /// enable or buffer fields.
        /// </summary>
        private string _szID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        private uint _iRouteType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iRouteType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iRouteType
        {
            get { return _iRouteType; }
            set { _iRouteType = value; }
        }
        private uint _iWidth;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iWidth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iWidth
        {
            get { return _iWidth; }
            set { _iWidth = value; }
        }
        /// <summary>
        /// Reuses Path_Coord as repeated field 5, where Path_Info uses field 8; tags are scoped per
        /// message, so the two never clash. It is the same never-null, append-on-read list as
        /// Path_Info.pCoord.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Path_Coord> _pCoord = new global::System.Collections.Generic.List<Path_Coord>();
        [global::ProtoBuf.ProtoMember(5, Name = @"pCoord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Path_Coord> pCoord
        {
            get { return _pCoord; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Route_Plan")]
    public partial class Route_Plan : global::ProtoBuf.IExtensible
    {
        private string _szID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        /// <summary>
        /// Start and end are separate optional WallTime messages. Either can be null, and nothing
        /// here checks that the end comes after the start.
        /// </summary>
        private GARNEMEX.PUConfig.WallTime _stBeginTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stBeginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stBeginTime
        {
            get { return _stBeginTime; }
            set { _stBeginTime = value; }
        }
        private GARNEMEX.PUConfig.WallTime _stEndTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"stEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stEndTime
        {
            get { return _stEndTime; }
            set { _stEndTime = value; }
        }
        /// <summary>
        /// Same uint flag encoding as Path_Info.bEnable, but under field 5 instead of 3.
        /// </summary>
        private uint _bEnable;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"bEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }
        private uint _iActionType;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iActionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iActionType
        {
            get { return _iActionType; }
            set { _iActionType = value; }
        }
        /// <summary>
        /// Buffer time is field 7 here but field 9 in Path_Info, so bytes written as one type do
        /// not fill this member when read as the other.
        /// </summary>
        private uint _iBufferTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"iBufferTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iBufferTime
        {
            get { return _iBufferTime; }
            set { _iBufferTime = value; }
        }
        /// <summary>
        /// Numeric target kind stored next to szTargetID; neither value is checked against the
        /// other.
        /// </summary>
        private uint _iTargetType;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"iTargetType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iTargetType
        {
            get { return _iTargetType; }
            set { _iTargetType = value; }
        }
        private string _szTargetID = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"szTargetID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szTargetID
        {
            get { return _szTargetID; }
            set { _szTargetID = value; }
        }
        /// <summary>
        /// Refers to a route path only by ID value, as a plain string; an empty string is the
        /// default and is not written.
        /// </summary>
        private string _szRoutePathID = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"szRoutePathID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szRoutePathID
        {
            get { return _szRoutePathID; }
            set { _szRoutePathID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
