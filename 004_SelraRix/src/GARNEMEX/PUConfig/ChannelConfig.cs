/*
 * Describes, as protobuf-net contracts, how a channel gets its video source. ChannelDevConnectCfg
 * sits at the top and holds the allowed connection types, the chosen type, a tag value, and one
 * sub-config each for CMOS and IP sources. IPChannelConfig holds two lists of IPChannelInfo, and
 * each IPChannelInfo can embed an OnvifChannelInfo with address, login and stream options. The
 * classes carry no behaviour beyond serialization and an extension hook that keeps unknown fields
 * across a round trip. Nested configs start as null and lists start empty, so every reader must
 * handle both.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    #region Onvif IP通道信息

    /// <summary>
    /// Connection details for one ONVIF source. Several List fields sit beside single-value fields
    /// with the same stem (iRemoteChannelList with iRemoteChannelIndex, iTransportProtocolList with
    /// iTransportProtocol, iTransStreamModeList with the two stream-mode fields). Nothing here
    /// checks that a chosen value appears in its list.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"OnvifChannelInfo")]
    public class OnvifChannelInfo : IExtensible
    {
        /// <summary>
        /// Each string field starts as "" to match its DefaultValue. A newly built object and one
        /// decoded from a message that omits the field therefore hold the same value.
        /// </summary>
        private string _szIPConfigName = "";
        [ProtoMember(1, IsRequired = false, Name = @"szIPConfigName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szIPConfigName
        {
            get { return _szIPConfigName; }
            set { _szIPConfigName = value; }
        }

        private string _szIPDevName = "";
        [ProtoMember(2, IsRequired = false, Name = @"szIPDevName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szIPDevName
        {
            get { return _szIPDevName; }
            set { _szIPDevName = value; }
        }

        private string _szIPDevID = "";
        [ProtoMember(3, IsRequired = false, Name = @"szIPDevID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szIPDevID
        {
            get { return _szIPDevID; }
            set { _szIPDevID = value; }
        }

        private string _szAddr = "";
        [ProtoMember(4, IsRequired = false, Name = @"szAddr", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szAddr
        {
            get { return _szAddr; }
            set { _szAddr = value; }
        }

        /// <summary>
        /// A uint with no range limit at this level. Any value a caller sets is encoded as a varint
        /// and read back unchanged.
        /// </summary>
        private uint _iPort;
        [ProtoMember(5, IsRequired = false, Name = @"iPort", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iPort
        {
            get { return _iPort; }
            set { _iPort = value; }
        }

        private string _szUserName = "";
        [ProtoMember(6, IsRequired = false, Name = @"szUserName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }

        /// <summary>
        /// Stored and serialized as plain text, like every other string field in the contract.
        /// </summary>
        private string _szPassword = "";
        [ProtoMember(7, IsRequired = false, Name = @"szPassword", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szPassword
        {
            get { return _szPassword; }
            set { _szPassword = value; }
        }

        /// <summary>
        /// A repeated uint without IsPacked, so each element is written as its own tag-8 varint.
        /// The list {1, 2, 3} becomes three separate field-8 entries. Decoding into an existing
        /// instance appends to whatever the list already holds.
        /// </summary>
        private readonly List<uint> _iRemoteChannelList = new List<uint>();
        [ProtoMember(8, Name = @"iRemoteChannelList", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iRemoteChannelList
        {
            get { return _iRemoteChannelList; }
        }

        private uint _iRemoteChannelIndex;
        [ProtoMember(9, IsRequired = false, Name = @"iRemoteChannelIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iRemoteChannelIndex
        {
            get { return _iRemoteChannelIndex; }
            set { _iRemoteChannelIndex = value; }
        }

        /// <summary>
        /// Follows the same unpacked, append-on-decode rules as iRemoteChannelList, at tag 10.
        /// </summary>
        private readonly List<uint> _iTransportProtocolList = new List<uint>();
        [ProtoMember(10, Name = @"iTransportProtocolList", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iTransportProtocolList
        {
            get { return _iTransportProtocolList; }
        }

        private uint _iTransportProtocol;
        [ProtoMember(11, IsRequired = false, Name = @"iTransportProtocol", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iTransportProtocol
        {
            get { return _iTransportProtocol; }
            set { _iTransportProtocol = value; }
        }

        private readonly List<uint> _iTransStreamModeList = new List<uint>();
        [ProtoMember(12, Name = @"iTransStreamModeList", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iTransStreamModeList
        {
            get { return _iTransStreamModeList; }
        }

        /// <summary>
        /// Tags 13 and 14 hold separate stream-mode choices. Each one is independent of the other
        /// and of iTransStreamModeList.
        /// </summary>
        private uint _iTransStreamModeForLocalMainStream;
        [ProtoMember(13, IsRequired = false, Name = @"iTransStreamModeForLocalMainStream", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iTransStreamModeForLocalMainStream
        {
            get { return _iTransStreamModeForLocalMainStream; }
            set { _iTransStreamModeForLocalMainStream = value; }
        }

        private uint _iTransStreamModeForLocalSubStream;
        [ProtoMember(14, IsRequired = false, Name = @"iTransStreamModeForLocalSubStream", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iTransStreamModeForLocalSubStream
        {
            get { return _iTransStreamModeForLocalSubStream; }
            set { _iTransStreamModeForLocalSubStream = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

    #region IP通道信息

    /// <summary>
    /// One IP channel entry: an enable flag, status, interval and protocol values, plus an optional
    /// ONVIF detail block.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"IPChannelInfo")]
    public class IPChannelInfo : IExtensible
    {
        /// <summary>
        /// A flag stored as a uint. Nothing restricts it to 0 or 1.
        /// </summary>
        private uint _bEnable;
        [ProtoMember(1, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }

        private uint _iStatus;
        [ProtoMember(2, IsRequired = false, Name = @"iStatus", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iStatus
        {
            get { return _iStatus; }
            set { _iStatus = value; }
        }

        private uint _iIntervalTime;
        [ProtoMember(3, IsRequired = false, Name = @"iIntervalTime", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iIntervalTime
        {
            get { return _iIntervalTime; }
            set { _iIntervalTime = value; }
        }

        private uint _iNetProtocol;
        [ProtoMember(4, IsRequired = false, Name = @"iNetProtocol", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iNetProtocol
        {
            get { return _iNetProtocol; }
            set { _iNetProtocol = value; }
        }

        /// <summary>
        /// Null unless tag 5 was present or a caller assigned it. An entry can therefore exist
        /// without ONVIF details, and readers must check before going into it.
        /// </summary>
        private OnvifChannelInfo _stOnvifChannelInfo;
        [ProtoMember(5, IsRequired = false, Name = @"stOnvifChannelInfo", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public OnvifChannelInfo stOnvifChannelInfo
        {
            get { return _stOnvifChannelInfo; }
            set { _stOnvifChannelInfo = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

    #region IP通道配置
    /// <summary>
    /// IP-side connection config: an enable flag, a connect type, and two independent lists of
    /// IPChannelInfo.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"IPChannelConfig")]
    public class IPChannelConfig : IExtensible
    {
        private uint _bEnable;
        [ProtoMember(1, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }

        private uint _iConnectType;
        [ProtoMember(2, IsRequired = false, Name = @"iConnectType", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iConnectType
        {
            get { return _iConnectType; }
            set { _iConnectType = value; }
        }

        /// <summary>
        /// Read-only lists under tags 3 and 4. Nothing links the two, so the same kind of entry can
        /// appear in both, and each list is filled separately by appending on decode.
        /// </summary>
        private readonly List<IPChannelInfo> _pstIPChannelConnectList = new List<IPChannelInfo>();
        [ProtoMember(3, Name = @"pstIPChannelConnectList", DataFormat = DataFormat.Default)]
        public List<IPChannelInfo> pstIPChannelConnectList
        {
            get { return _pstIPChannelConnectList; }
        }
        private readonly List<IPChannelInfo> _pstIPChannelFindList = new List<IPChannelInfo>();
        [ProtoMember(4, Name = @"pstIPChannelFindList", DataFormat = DataFormat.Default)]
        public List<IPChannelInfo> pstIPChannelFindList
        {
            get { return _pstIPChannelFindList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

    #region CMOS通道信息
    /// <summary>
    /// One CMOS source entry: a numeric value and a display string.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMOSChannelInfo")]
    public class CMOSChannelInfo : IExtensible
    {
        private uint _iCMOSIndex;
        [ProtoMember(1, IsRequired = false, Name = @"iCMOSIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iCMOSIndex
        {
            get { return _iCMOSIndex; }
            set { _iCMOSIndex = value; }
        }

        /// <summary>
        /// A string field despite its prefix, initialised to "" to match its DefaultValue.
        /// </summary>
        private string _stName = "";
        [ProtoMember(2, IsRequired = false, Name = @"stName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string stName
        {
            get { return _stName; }
            set { _stName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

    #region CMOS通道配置
    /// <summary>
    /// CMOS-side connection config: one uint selector and the list of CMOS entries.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMOSChannelConfig")]
    public class CMOSChannelConfig : IExtensible
    {
        /// <summary>
        /// Nothing here ties this value to the count of pstCMOSChannelList. Any code that uses it
        /// as a position in that list must check bounds itself, because an empty list decodes fine
        /// next to a nonzero value.
        /// </summary>
        private uint _iConnectIndex;
        [ProtoMember(1, IsRequired = false, Name = @"iConnectIndex", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iConnectIndex
        {
            get { return _iConnectIndex; }
            set { _iConnectIndex = value; }
        }

        private readonly List<CMOSChannelInfo> _pstCMOSChannelList = new List<CMOSChannelInfo>();
        [ProtoMember(2, Name = @"pstCMOSChannelList", DataFormat = DataFormat.Default)]
        public List<CMOSChannelInfo> pstCMOSChannelList
        {
            get { return _pstCMOSChannelList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion

    #region 通道设备连接配置

    /// <summary>
    /// Root of the channel connection tree. It serializes the option list, the selected type and
    /// both sub-configs together in one message.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"ChannelDevConnectCfg")]
    public class ChannelDevConnectCfg : IExtensible
    {
        /// <summary>
        /// A list of uints despite its prefix. It is repeated and unpacked at tag 1, has no setter,
        /// and is filled by appending when decoded.
        /// </summary>
        private readonly List<uint> _szChannelConnectTypeOption = new List<uint>();
        [ProtoMember(1, Name = @"szChannelConnectTypeOption", DataFormat = DataFormat.TwosComplement)]
        public List<uint> szChannelConnectTypeOption
        {
            get { return _szChannelConnectTypeOption; }
        }

        private uint _iChannelConnectType;
        [ProtoMember(2, IsRequired = false, Name = @"iChannelConnectType", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iChannelConnectType
        {
            get { return _iChannelConnectType; }
            set { _iChannelConnectType = value; }
        }

        /// <summary>
        /// Declared before tags 4 and 3, but protobuf-net identifies members by tag and writes them
        /// in tag order. Moving declarations around changes nothing on the wire, whereas changing a
        /// number does.
        /// </summary>
        private uint _iCurrentConnectTag;
        [ProtoMember(5, IsRequired = false, Name = @"iCurrentConnectTag", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iCurrentConnectTag
        {
            get { return _iCurrentConnectTag; }
            set { _iCurrentConnectTag = value; }
        }

        /// <summary>
        /// Both sub-configs can be set at the same time, or both can be null. Nothing here ties
        /// which one is present to iChannelConnectType, so readers should null-check whichever one
        /// they use.
        /// </summary>
        private CMOSChannelConfig _stCMOSChannelConfig;
        [ProtoMember(4, IsRequired = false, Name = @"stCMOSChannelConfig", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public CMOSChannelConfig stCMOSChannelConfig
        {
            get { return _stCMOSChannelConfig; }
            set { _stCMOSChannelConfig = value; }
        }

        private IPChannelConfig _stIPChannelConfig;
        [ProtoMember(3, IsRequired = false, Name = @"stIPChannelConfig", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public IPChannelConfig stIPChannelConfig
        {
            get { return _stIPChannelConfig; }
            set { _stIPChannelConfig = value; }
        }
        /// <summary>
        /// Keeps fields that this class has no property for, so a decode and re-encode passes them
        /// through unchanged.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
}
