/*
 * Defines protobuf-net message contracts for image sizes, positions and rectangles, calendar dates
 * and times, daily and weekly time windows, video formats, candidate lists, and per-channel and
 * RTSP-control records. Every class is a plain data holder: each data field sits behind a property
 * tagged with a field number, and protobuf-net reads and writes those properties by tag rather
 * than by name. Messages nest by containment: WeekTimeSlice holds DayTimeSlices, which holds
 * DayTimeSlice; VideoFormat holds ImageSize; ENCFG_ICEAgent holds ENCFG_Candidate. Each class also
 * keeps an extension object, so fields it does not recognise survive a read-then-write round trip.
 * No method here validates values or depends on call order.
 */
namespace GARNEMEX.PUConfig
{
    using GARNEMEX.UserConfig;
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Two unsigned varints. Zero members are skipped on write, so a 1920 by 1080 size encodes as
    /// 08 80 0F 10 B8 08 (six bytes), and a 0 by 0 size encodes as no bytes at all.
    /// </summary>
    [Serializable, ProtoContract(Name="ImageSize")]
    public class ImageSize : IExtensible
    {
        /// <summary>
        /// The backing fields start at 0, which equals the DefaultValue, so a member absent from
        /// the input reads back as 0.
        /// </summary>
        private uint _iWidth;
        private uint _iHeight;
        /// <summary>
        /// Holds fields the contract does not know, captured during deserialization so they can be
        /// written back out; it stays null until something asks for it to be created.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit IExtensible implementation, repeated unchanged in every class below.
        /// Extensible.GetExtensionObject creates the store through the ref only when
        /// createIfMissing is true; otherwise an untouched object gets null back.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// For a uint, TwosComplement means a plain varint of 7 bits per byte: values up to 127
        /// take one byte after the tag, and 1920 takes two (80 0F). DefaultValue(0L) makes
        /// protobuf-net omit the member when it holds 0. The number 1, not the name, identifies the
        /// field on the wire, so renumbering breaks data already written.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="iWidth", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iWidth
        {
            get
            {
                return this._iWidth;
            }
            set
            {
                this._iWidth = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="iHeight", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iHeight
        {
            get
            {
                return this._iHeight;
            }
            set
            {
                this._iHeight = value;
            }
        }
    }

    /// <summary>
    /// Two 32-bit floats.
    /// </summary>
    [Serializable, ProtoContract(Name="RelativeSize")]
    public class RelativeSize : IExtensible
    {
        private float _fWidth;
        private float _fHeight;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// FixedSize floats go out as a tag byte (0D here) plus four bytes, so a message with both
        /// members nonzero is ten bytes long; a member equal to 0f is omitted like the integer
        /// defaults.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="fWidth", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fWidth
        {
            get
            {
                return this._fWidth;
            }
            set
            {
                this._fWidth = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="fHeight", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fHeight
        {
            get
            {
                return this._fHeight;
            }
            set
            {
                this._fHeight = value;
            }
        }
    }

    /// <summary>
    /// The properties are declared in the order height, left, top, width, but the tags run left 1,
    /// top 2, width 3, height 4; protobuf-net writes fields in tag order, so the declaration order
    /// has no effect on the bytes.
    /// </summary>
    [Serializable, ProtoContract(Name="ImageRect")]
    public class ImageRect : IExtensible
    {
        /// <summary>
        /// No check ties the members together, so a width that runs past any bound is stored and
        /// serialized as given.
        /// </summary>
        private uint _iLeft;
        private uint _iTop;
        private uint _iWidth;
        private uint _iHeight;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 4 is the last field on the wire even though this property is declared first.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="iHeight", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iHeight
        {
            get
            {
                return this._iHeight;
            }
            set
            {
                this._iHeight = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="iLeft", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iLeft
        {
            get
            {
                return this._iLeft;
            }
            set
            {
                this._iLeft = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="iTop", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iTop
        {
            get
            {
                return this._iTop;
            }
            set
            {
                this._iTop = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="iWidth", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iWidth
        {
            get
            {
                return this._iWidth;
            }
            set
            {
                this._iWidth = value;
            }
        }
    }

    /// <summary>
    /// Four fixed-size floats, each written as a tag byte plus four bytes, so a rectangle with
    /// every member nonzero takes 20 bytes and a zero member costs nothing.
    /// </summary>
    [Serializable, ProtoContract(Name="RelativeRect")]
    public class RelativeRect : IExtensible
    {
        private float _fLeft;
        private float _fTop;
        private float _fWidth;
        private float _fHeight;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="fLeft", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fLeft
        {
            get
            {
                return this._fLeft;
            }
            set
            {
                this._fLeft = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="fTop", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fTop
        {
            get
            {
                return this._fTop;
            }
            set
            {
                this._fTop = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="fWidth", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fWidth
        {
            get
            {
                return this._fWidth;
            }
            set
            {
                this._fWidth = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="fHeight", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fHeight
        {
            get
            {
                return this._fHeight;
            }
            set
            {
                this._fHeight = value;
            }
        }
    }

    /// <summary>
    /// Three varints for year, month and day. The setters accept any uint, so an out-of-range month
    /// such as 13 is stored and round-trips unchanged; a year between 128 and 16383 takes two bytes
    /// after its tag.
    /// </summary>
    [Serializable, ProtoContract(Name="WallDate")]
    public class WallDate : IExtensible
    {
        private uint _iYear;
        private uint _iMonth;
        private uint _iDay;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="iYear", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iYear
        {
            get
            {
                return this._iYear;
            }
            set
            {
                this._iYear = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="iMonth", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iMonth
        {
            get
            {
                return this._iMonth;
            }
            set
            {
                this._iMonth = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="iDay", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iDay
        {
            get
            {
                return this._iDay;
            }
            set
            {
                this._iDay = value;
            }
        }
    }

    /// <summary>
    /// Tags 1 to 3 hold the begin hour, minute and second, and tags 4 to 6 the end ones. Nothing
    /// checks that the end comes after the begin or that an hour fits 0 to 23, so such values are
    /// kept as given.
    /// </summary>
    [Serializable, ProtoContract(Name="DayTimeSlice")]
    public class DayTimeSlice : IExtensible
    {
        private uint _cHourBegin;
        private uint _cMinuteBegin;
        private uint _cSecondBegin;
        private uint _cHourEnd;
        private uint _cMinuteEnd;
        private uint _cSecondEnd;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Declared first, but tag 4 puts it fourth on the wire, after the three begin fields.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="cHourEnd", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cHourEnd
        {
            get
            {
                return this._cHourEnd;
            }
            set
            {
                this._cHourEnd = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="cHourBegin", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cHourBegin
        {
            get
            {
                return this._cHourBegin;
            }
            set
            {
                this._cHourBegin = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="cMinuteEnd", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cMinuteEnd
        {
            get
            {
                return this._cMinuteEnd;
            }
            set
            {
                this._cMinuteEnd = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="cMinuteBegin", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cMinuteBegin
        {
            get
            {
                return this._cMinuteBegin;
            }
            set
            {
                this._cMinuteBegin = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="cSecondEnd", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cSecondEnd
        {
            get
            {
                return this._cSecondEnd;
            }
            set
            {
                this._cSecondEnd = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="cSecondBegin", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cSecondBegin
        {
            get
            {
                return this._cSecondBegin;
            }
            set
            {
                this._cSecondBegin = value;
            }
        }
    }

    /// <summary>
    /// Protobuf cannot nest a repeated field directly inside another, so each inner list of
    /// DayTimeSlice is wrapped in a DayTimeSlices message and the outer list holds those wrappers.
    /// List order is kept on the wire, so any meaning tied to an element's position survives a
    /// round trip.
    /// </summary>
    [Serializable, ProtoContract(Name="WeekTimeSlice")]
    public class WeekTimeSlice : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// The list is created with the object and has no setter, so protobuf-net adds decoded
        /// items to this same instance; merging into an object that already has items appends to it
        /// rather than replacing it.
        /// </summary>
        private readonly List<WeekTimeSlice.DayTimeSlices> _stWeek = new List<WeekTimeSlice.DayTimeSlices>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Repeated members have no DefaultValue: an empty list writes nothing, so after reading,
        /// an empty list and an absent one look the same.
        /// </summary>
        [ProtoMember(1, Name="stWeek", DataFormat=DataFormat.Default)]
        public List<WeekTimeSlice.DayTimeSlices> stWeek
        {
            get
            {
                return this._stWeek;
            }
        }

        /// <summary>
        /// Wrapper message whose only content is one day's list of slices.
        /// </summary>
        [Serializable, ProtoContract(Name="DayTimeSlices")]
        public class DayTimeSlices : IExtensible
        {
            private IExtension extensionObject;
            private readonly List<DayTimeSlice> _stDay = new List<DayTimeSlice>();

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }

            /// <summary>
            /// Each DayTimeSlice is written as a length-delimited submessage under tag byte 0A. An
            /// all-zero slice still writes 0A 00, two bytes, and reads back as an all-zero slice
            /// rather than being dropped.
            /// </summary>
            [ProtoMember(1, Name="stDay", DataFormat=DataFormat.Default)]
            public List<DayTimeSlice> stDay
            {
                get
                {
                    return this._stDay;
                }
            }
        }
    }

    /// <summary>
    /// Date and time of day as six varints. Tags run year 1, month 2, day 3, hour 4, minute 5,
    /// second 6, whatever the declaration order below.
    /// </summary>
    [Serializable, ProtoContract(Name="WallTime")]
    public class WallTime : IExtensible
    {
        private uint _iYear;
        private uint _iMonth;
        private uint _iDay;
        private uint _iHour;
        private uint _iMinute;
        private uint _iSecond;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 3 places the day between month and hour on the wire, even though this property is
        /// declared first.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="iDay", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iDay
        {
            get
            {
                return this._iDay;
            }
            set
            {
                this._iDay = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="iHour", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iHour
        {
            get
            {
                return this._iHour;
            }
            set
            {
                this._iHour = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="iMinute", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iMinute
        {
            get
            {
                return this._iMinute;
            }
            set
            {
                this._iMinute = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="iMonth", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iMonth
        {
            get
            {
                return this._iMonth;
            }
            set
            {
                this._iMonth = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="iSecond", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iSecond
        {
            get
            {
                return this._iSecond;
            }
            set
            {
                this._iSecond = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="iYear", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iYear
        {
            get
            {
                return this._iYear;
            }
            set
            {
                this._iYear = value;
            }
        }
    }

    /// <summary>
    /// The format id, a repeated list of image sizes, a repeated list of uints, and an index.
    /// </summary>
    [Serializable, ProtoContract(Name="VideoFormat")]
    public class VideoFormat : IExtensible
    {
        private uint _iVideoFormat;
        private uint _iIndex;
        private IExtension extensionObject;
        private readonly List<ImageSize> _stImageSize = new List<ImageSize>();
        /// <summary>
        /// The two lists are independent: no check keeps iFPSMax and _stImageSize the same length
        /// or pairs their elements.
        /// </summary>
        private readonly List<uint> _iFPSMax = new List<uint>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Not marked packed, so each value is written with its own tag byte 18. The values 30, 25
        /// and 15 encode as 18 1E 18 19 18 0F, six bytes.
        /// </summary>
        [ProtoMember(3, Name="iFPSMax", DataFormat=DataFormat.TwosComplement)]
        public List<uint> iFPSMax
        {
            get
            {
                return this._iFPSMax;
            }
        }

        /// <summary>
        /// Tag 4 is written last even though this property is declared before the tag-1 and tag-2
        /// members.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="iIndex", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iIndex
        {
            get
            {
                return this._iIndex;
            }
            set
            {
                this._iIndex = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="iVideoFormat", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iVideoFormat
        {
            get
            {
                return this._iVideoFormat;
            }
            set
            {
                this._iVideoFormat = value;
            }
        }

        /// <summary>
        /// Each ImageSize is written as its own length-delimited submessage under tag byte 12, in
        /// list order.
        /// </summary>
        [ProtoMember(2, Name="stImageSize", DataFormat=DataFormat.Default)]
        public List<ImageSize> stImageSize
        {
            get
            {
                return this._stImageSize;
            }
        }
    }

    /// <summary>
    /// Two unsigned varints, each omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name="ImagePos")]
    public class ImagePos : IExtensible
    {
        private uint _iLeft;
        private uint _iTop;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="iLeft", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iLeft
        {
            get
            {
                return this._iLeft;
            }
            set
            {
                this._iLeft = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="iTop", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iTop
        {
            get
            {
                return this._iTop;
            }
            set
            {
                this._iTop = value;
            }
        }
    }

    /// <summary>
    /// Three unsigned varints, each omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name="ENCFG_Candidate")]
    public class ENCFG_Candidate : IExtensible
    {
        private uint _iType;
        private uint _iPort;
        private uint _s_ip;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(2, IsRequired=false, Name="iPort", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iPort
        {
            get
            {
                return this._iPort;
            }
            set
            {
                this._iPort = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="iType", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iType
        {
            get
            {
                return this._iType;
            }
            set
            {
                this._iType = value;
            }
        }

        /// <summary>
        /// Encoded as a varint like the other uints, so a value of 2^28 or more takes five bytes
        /// after the tag, and 4294967295 is the largest that fits.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="s_ip", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint s_ip
        {
            get
            {
                return this._s_ip;
            }
            set
            {
                this._s_ip = value;
            }
        }
    }

    /// <summary>
    /// One id plus a repeated list of candidate submessages.
    /// </summary>
    [Serializable, ProtoContract(Name="ENCFG_ICEAgent")]
    public class ENCFG_ICEAgent : IExtensible
    {
        private uint _iID;
        private IExtension extensionObject;
        private readonly List<ENCFG_Candidate> _pstCands = new List<ENCFG_Candidate>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="iID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iID
        {
            get
            {
                return this._iID;
            }
            set
            {
                this._iID = value;
            }
        }

        /// <summary>
        /// Read-only list, filled in place on deserialization; each candidate goes out under tag
        /// byte 12 with its length, so an all-zero candidate still costs two bytes.
        /// </summary>
        [ProtoMember(2, Name="pstCands", DataFormat=DataFormat.Default)]
        public List<ENCFG_Candidate> pstCands
        {
            get
            {
                return this._pstCands;
            }
        }
    }

    /// <summary>
    /// Mixes unsigned and signed varints with one string. The signed members use plain
    /// TwosComplement, not ZigZag, which decides how negative values are sized on the wire.
    /// </summary>
    [Serializable, ProtoContract(Name="CTRL_RTSP")]
    public class CTRL_RTSP : IExtensible
    {
        private uint _iSSRC_Source;
        private uint _iSSRC_Target;
        private int _iRange_npt_begin;
        private int _iRange_npt_end;
        private int _iScale;
        private IExtension extensionObject;
        /// <summary>
        /// Initialised to "" to match DefaultValue(""), so an empty command type is not written and
        /// an absent one reads back as "" rather than null.
        /// </summary>
        private string _szCmdType = "";

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A signed int with TwosComplement is sign-extended to 64 bits, so any negative value
        /// takes ten bytes after the tag, while 0 is omitted.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="iRange_npt_begin", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int iRange_npt_begin
        {
            get
            {
                return this._iRange_npt_begin;
            }
            set
            {
                this._iRange_npt_begin = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="iRange_npt_end", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int iRange_npt_end
        {
            get
            {
                return this._iRange_npt_end;
            }
            set
            {
                this._iRange_npt_end = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="iSSRC_Source", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iSSRC_Source
        {
            get
            {
                return this._iSSRC_Source;
            }
            set
            {
                this._iSSRC_Source = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="iSSRC_Target", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iSSRC_Target
        {
            get
            {
                return this._iSSRC_Target;
            }
            set
            {
                this._iSSRC_Target = value;
            }
        }

        /// <summary>
        /// Tag 6 with the same signed encoding: a value of -1 writes 30 FF FF FF FF FF FF FF FF FF
        /// 01, eleven bytes in all.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="iScale", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int iScale
        {
            get
            {
                return this._iScale;
            }
            set
            {
                this._iScale = value;
            }
        }

        /// <summary>
        /// Written as a length-delimited UTF-8 string under tag byte 1A; for example, "abc" encodes
        /// as 1A 03 61 62 63.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="szCmdType", DataFormat=DataFormat.Default), DefaultValue("")]
        public string szCmdType
        {
            get
            {
                return this._szCmdType;
            }
            set
            {
                this._szCmdType = value;
            }
        }
    }

    /// <summary>
    /// Two members are marked required and two are optional.
    /// </summary>
    [Serializable, ProtoContract(Name="PUOneChannelInfo")]
    public class PUOneChannelInfo : IExtensible
    {
        private uint _iChannelIndex;
        private uint _iMediaDir;
        private int _iPTZ;
        private IExtension extensionObject;
        private string _szName = "";

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Optional and tagged 4, so it is written last and omitted when 0, even though it is
        /// declared first.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="iChannelIndex", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iChannelIndex
        {
            get
            {
                return this._iChannelIndex;
            }
            set
            {
                this._iChannelIndex = value;
            }
        }

        /// <summary>
        /// IsRequired with no DefaultValue means the field is always written, even when it is 0, so
        /// a zero value still costs two bytes (08 00).
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="iMediaDir", DataFormat=DataFormat.TwosComplement)]
        public uint iMediaDir
        {
            get
            {
                return this._iMediaDir;
            }
            set
            {
                this._iMediaDir = value;
            }
        }

        /// <summary>
        /// Required and signed: always written, and a negative value takes ten bytes after the tag,
        /// because TwosComplement sign-extends it to 64 bits.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="iPTZ", DataFormat=DataFormat.TwosComplement)]
        public int iPTZ
        {
            get
            {
                return this._iPTZ;
            }
            set
            {
                this._iPTZ = value;
            }
        }

        /// <summary>
        /// Optional string. It starts as "", matches DefaultValue(""), and is left off the wire
        /// when empty.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="szName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string szName
        {
            get
            {
                return this._szName;
            }
            set
            {
                this._szName = value;
            }
        }
    }
}
