/*
 * Defines protobuf-net message contracts for camera settings: power and battery scheduling,
 * time-bound colour adjustment, exposure settings and limits, and three region-of-interest
 * detectors. Each class only holds data, and its properties map to numbered protobuf fields. The
 * ProtoMember tag numbers, not the property names or their order in the code, decide wire
 * compatibility, so changing a tag breaks messages already written. WeekTimeSlice, DayTimeSlice
 * and ImageRect values are written as embedded messages. Every class keeps an extension object, so
 * fields it does not declare survive a decode and re-encode. None of the classes validates or
 * relates its values.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// Power and battery settings. Its seven scalar and nested fields use tags 1 to 7 with no gaps,
    /// so a new field needs tag 8 or higher.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"Power")]
    public class Power : IExtensible
    {
        /// <summary>
        /// TwosComplement on a uint writes a plain varint. A value of 300 takes two bytes on the
        /// wire (0xAC 0x02), and any value under 128 takes one. IsRequired = false together with
        /// the DefaultValue of 0 means protobuf-net skips writing a field that holds 0.
        /// </summary>
        private uint _iTurnOffDelay;
        [ProtoMember(1, IsRequired = false, Name = @"iTurnOffDelay", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iTurnOffDelay
        {
            get { return _iTurnOffDelay; }
            set { _iTurnOffDelay = value; }
        }

        /// <summary>
        /// A flag stored as a uint. Nothing here limits it to 0 or 1, so any uint round-trips
        /// unchanged.
        /// </summary>
        private uint _bEnableTimer;
        [ProtoMember(2, IsRequired = false, Name = @"bEnableTimer", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bEnableTimer
        {
            get { return _bEnableTimer; }
            set { _bEnableTimer = value; }
        }

        /// <summary>
        /// A nested message that starts as null and stays null when the incoming message lacks tag
        /// 3. Callers must null-check it before reading its members.
        /// </summary>
        private WeekTimeSlice _stTurnOn;
        [ProtoMember(3, IsRequired = false, Name = @"stTurnOn", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public WeekTimeSlice stTurnOn
        {
            get { return _stTurnOn; }
            set { _stTurnOn = value; }
        }

        private uint _iBatteryPower;
        [ProtoMember(4, IsRequired = false, Name = @"iBatteryPower", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iBatteryPower
        {
            get { return _iBatteryPower; }
            set { _iBatteryPower = value; }
        }

        private uint _iBatteryStatus;
        [ProtoMember(5, IsRequired = false, Name = @"iBatteryStatus", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iBatteryStatus
        {
            get { return _iBatteryStatus; }
            set { _iBatteryStatus = value; }
        }

        /// <summary>
        /// Another uint flag like bEnableTimer. The type sets no link between this value and
        /// iMinPowerAlarm.
        /// </summary>
        private uint _bLowPowerAlarm;
        [ProtoMember(6, IsRequired = false, Name = @"bLowPowerAlarm", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bLowPowerAlarm
        {
            get { return _bLowPowerAlarm; }
            set { _bLowPowerAlarm = value; }
        }

        private uint _iMinPowerAlarm;
        [ProtoMember(7, IsRequired = false, Name = @"iMinPowerAlarm", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMinPowerAlarm
        {
            get { return _iMinPowerAlarm; }
            set { _iMinPowerAlarm = value; }
        }
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject when createIfMissing is true. It holds
        /// fields that were read from the wire but have no matching property, so they are written
        /// back on the next serialize.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Colour adjustment values together with the DayTimeSlice they belong to. The class neither
    /// stores nor checks how several such entries relate in time.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"VideoColorCtl")]
    public class VideoColorCtl : IExtensible
    {
        /// <summary>
        /// Null unless tag 1 was present or a caller assigned it, so callers that read the time
        /// slice must handle null.
        /// </summary>
        private DayTimeSlice _stTime;
        [ProtoMember(1, IsRequired = false, Name = @"stTime", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public DayTimeSlice stTime
        {
            get { return _stTime; }
            set { _stTime = value; }
        }

        /// <summary>
        /// The four colour values at tags 2 to 5 are plain uints with no range limit here. Any
        /// clamping to a device scale has to happen where the values are produced or used.
        /// </summary>
        private uint _cBrightness;
        [ProtoMember(2, IsRequired = false, Name = @"cBrightness", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint cBrightness
        {
            get { return _cBrightness; }
            set { _cBrightness = value; }
        }

        private uint _cContrast;
        [ProtoMember(3, IsRequired = false, Name = @"cContrast", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint cContrast
        {
            get { return _cContrast; }
            set { _cContrast = value; }
        }

        private uint _cSaturation;
        [ProtoMember(4, IsRequired = false, Name = @"cSaturation", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint cSaturation
        {
            get { return _cSaturation; }
            set { _cSaturation = value; }
        }

        private uint _cHue;
        [ProtoMember(5, IsRequired = false, Name = @"cHue", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint cHue
        {
            get { return _cHue; }
            set { _cHue = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Exposure settings that pair current values (tags 1 to 4) with min/max bounds (tags 5 to 10)
    /// and two further options at tags 11 and 12.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"ImageExposure")]
    public class ImageExposure : IExtensible
    {
        /// <summary>
        /// Stored as an opaque uint. The class defines no named modes and no checks on which value
        /// is allowed.
        /// </summary>
        private uint _iMode;
        [ProtoMember(1, IsRequired = false, Name = @"iMode", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMode
        {
            get { return _iMode; }
            set { _iMode = value; }
        }

        private uint _iShutter;
        [ProtoMember(2, IsRequired = false, Name = @"iShutter", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iShutter
        {
            get { return _iShutter; }
            set { _iShutter = value; }
        }

        private uint _iGain;
        [ProtoMember(3, IsRequired = false, Name = @"iGain", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iGain
        {
            get { return _iGain; }
            set { _iGain = value; }
        }

        private uint _iIris;
        [ProtoMember(4, IsRequired = false, Name = @"iIris", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iIris
        {
            get { return _iIris; }
            set { _iIris = value; }
        }

        /// <summary>
        /// Nothing here enforces iMinShutter &lt;= iMaxShutter, or the same for gain and iris. A
        /// reversed pair serializes exactly as it was given.
        /// </summary>
        private uint _iMaxShutter;
        [ProtoMember(5, IsRequired = false, Name = @"iMaxShutter", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMaxShutter
        {
            get { return _iMaxShutter; }
            set { _iMaxShutter = value; }
        }

        private uint _iMinShutter;
        [ProtoMember(6, IsRequired = false, Name = @"iMinShutter", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMinShutter
        {
            get { return _iMinShutter; }
            set { _iMinShutter = value; }
        }

        private uint _iMaxGain;
        [ProtoMember(7, IsRequired = false, Name = @"iMaxGain", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMaxGain
        {
            get { return _iMaxGain; }
            set { _iMaxGain = value; }
        }

        private uint _iMinGain;
        [ProtoMember(8, IsRequired = false, Name = @"iMinGain", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMinGain
        {
            get { return _iMinGain; }
            set { _iMinGain = value; }
        }

        private uint _iMaxIris;
        [ProtoMember(9, IsRequired = false, Name = @"iMaxIris", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMaxIris
        {
            get { return _iMaxIris; }
            set { _iMaxIris = value; }
        }

        private uint _iMinIris;
        [ProtoMember(10, IsRequired = false, Name = @"iMinIris", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iMinIris
        {
            get { return _iMinIris; }
            set { _iMinIris = value; }
        }

        private uint _iAllowReduceFrame;
        [ProtoMember(11, IsRequired = false, Name = @"iAllowReduceFrame", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iAllowReduceFrame
        {
            get { return _iAllowReduceFrame; }
            set { _iAllowReduceFrame = value; }
        }

        /// <summary>
        /// The highest tag in this class is 12, so a new member must use 13 or above to stay
        /// compatible.
        /// </summary>
        private uint _iAntiFlickerFreq;
        [ProtoMember(12, IsRequired = false, Name = @"iAntiFlickerFreq", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iAntiFlickerFreq
        {
            get { return _iAntiFlickerFreq; }
            set { _iAntiFlickerFreq = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Motion-detection settings: a support flag, a list of regions, and two scalar tuning values.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MotionDetect")]
    public class MotionDetect : IExtensible
    {
        private uint _bSupport;
        [ProtoMember(1, IsRequired = false, Name = @"bSupport", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bSupport
        {
            get { return _bSupport; }
            set { _bSupport = value; }
        }
        /// <summary>
        /// A repeated field exposed through a getter only. The list instance can never be replaced,
        /// only changed, and protobuf-net fills it by adding items. Deserializing into an existing
        /// object appends to its regions, so clear the list first if a replacement is wanted.
        /// </summary>
        private readonly List<ImageRect> _rcROI = new List<ImageRect>();
        [ProtoMember(2, Name = @"rcROI", DataFormat = DataFormat.Default)]
        public List<ImageRect> rcROI
        {
            get { return _rcROI; }
        }

        private uint _iSensitivity;
        [ProtoMember(3, IsRequired = false, Name = @"iSensitivity", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iSensitivity
        {
            get { return _iSensitivity; }
            set { _iSensitivity = value; }
        }

        /// <summary>
        /// A plain uint at tag 4. Zero is both the default and the value that is left off the wire.
        /// </summary>
        private uint _iInterval;
        [ProtoMember(4, IsRequired = false, Name = @"iInterval", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iInterval
        {
            get { return _iInterval; }
            set { _iInterval = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape as tags 1 and 2 of MotionDetect: a support flag and a list of regions. The three
    /// detector classes are separate contract types, so their messages are not interchangeable,
    /// even though their tags match.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"VideoShelter")]
    public class VideoShelter : IExtensible
    {
        private uint _bSupport;
        [ProtoMember(1, IsRequired = false, Name = @"bSupport", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bSupport
        {
            get { return _bSupport; }
            set { _bSupport = value; }
        }
        /// <summary>
        /// Read-only list with the same append-on-decode behaviour as MotionDetect.rcROI.
        /// </summary>
        private readonly List<ImageRect> _rcROI = new List<ImageRect>();
        [ProtoMember(2, Name = @"rcROI", DataFormat = DataFormat.Default)]
        public List<ImageRect> rcROI
        {
            get { return _rcROI; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same two-field layout as VideoShelter, under its own contract name.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"VideoOcclusionDetect")]
    public class VideoOcclusionDetect : IExtensible
    {
        private uint _bSupport;
        [ProtoMember(1, IsRequired = false, Name = @"bSupport", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bSupport
        {
            get { return _bSupport; }
            set { _bSupport = value; }
        }
        /// <summary>
        /// Starts empty. Decoding adds one ImageRect for each tag-2 entry, in wire order.
        /// </summary>
        private readonly List<ImageRect> _rcROI = new List<ImageRect>();
        [ProtoMember(2, Name = @"rcROI", DataFormat = DataFormat.Default)]
        public List<ImageRect> rcROI
        {
            get { return _rcROI; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
