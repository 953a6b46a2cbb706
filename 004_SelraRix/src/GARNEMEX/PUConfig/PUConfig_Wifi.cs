/*
 * Models wireless settings as protobuf-net messages. Wifi is the root: it carries an enable flag,
 * mode, signal level and MAC string, plus three optional nested messages for normal-mode
 * connection parameters, hotspot provider login and access-point settings. Which nested part
 * matters depends on iMode, yet each nested reference is serialized on its own whenever it is
 * non-null, so a sender can include any combination. WifiHotSpot pairs lists of provider and area
 * names with indexes into them; WifiGeneral holds SSID, security keys and addressing; WifiAP holds
 * broadcast and DHCP-server settings. Every class keeps unknown tags through its extension slot.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// WIFI热点
    ///     版本：2.0.7
    /// </summary>
    [Serializable, ProtoContract(Name = @"WifiHotSpot")]
    public class WifiHotSpot : IExtensible
    {
        private uint _iProviderIndex = default(uint);
        /// <summary>
        /// Provider names under tag 1, while iProviderIndex (tag 2) selects one by position; for
        /// example, with three names an index of 2 picks the third. The list is readonly, so
        /// deserialized names are appended to whatever it already holds.
        /// </summary>
        private readonly List<string> _szProviderAll = new List<string>();
        private uint _iAreaIndex = default(uint);
        /// <summary>
        /// Area names, selected by iAreaIndex in the same way. The two list-and-index pairs are
        /// independent, and neither index is checked against Count in this class.
        /// </summary>
        private readonly List<string> _szAreaAll = new List<string>();
        private string _szUserName = "";
        /// <summary>
        /// Raw password bytes. Null is the default and means tag 6 is omitted.
        /// </summary>
        private byte[] _szPassword = null;
        private IExtension extensionObject;

        /// <summary>
        /// 服务商
        /// </summary>
        [ProtoMember(1, Name = @"szProviderAll", DataFormat = DataFormat.Default)]
        public List<string> szProviderAll
        {
            get { return _szProviderAll; }
        }

        /// <summary>
        /// 选择服务商索引
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"iProviderIndex", DataFormat = DataFormat.TwosComplement)]
        public uint iProviderIndex
        {
            get { return _iProviderIndex; }
            set { _iProviderIndex = value; }
        }

        /// <summary>
        /// WFID热点区域
        /// </summary>
        [ProtoMember(3, Name = @"szAreaAll", DataFormat = DataFormat.Default)]
        public List<string> szAreaAll
        {
            get { return _szAreaAll; }
        }

        /// <summary>
        /// 选择的区域
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(4, IsRequired = false, Name = @"iAreaIndex", DataFormat = DataFormat.TwosComplement)]
        public uint iAreaIndex
        {
            get { return _iAreaIndex; }
            set { _iAreaIndex = value; }
        }

        /// <summary>
        /// 登陆账户
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"szUserName", DataFormat = DataFormat.Default)]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }

        /// <summary>
        /// 登陆账户对应的密码
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(6, IsRequired = false, Name = @"szPassword", DataFormat = DataFormat.Default)]
        public byte[] szPassword
        {
            get { return _szPassword; }
            set { _szPassword = value; }
        }

        /// <summary>
        /// Lets protobuf-net keep unknown tags found inside a hotspot message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Connection parameters for normal mode, read from Wifi.stGeneral. Its addressing fields
    /// repeat the Ethernet layout but use tags 6 to 12 here against 1 to 7 there, so one message
    /// cannot be parsed as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WifiGeneral")]
    public class WifiGeneral : IExtensible
    {
        private string _szSSID = "";
        private uint _iSecurityType = default(uint);
        private uint _iCryptType = default(uint);
        /// <summary>
        /// Up to four WEP keys, each written as a separate length-delimited tag-4 entry. List order
        /// is kept on the wire, so a key's position identifies its group.
        /// </summary>
        private readonly List<byte[]> _szWEPKey = new List<byte[]>();
        /// <summary>
        /// WPA key bytes. Null is the default and is not written, so when it is absent on read it
        /// stays null rather than becoming an empty array.
        /// </summary>
        private byte[] _szWPAKey = null;
        private int _bDHCP = default(int);
        private int _bPPPoE = default(int);
        private uint _bAutoDNS = default(uint);
        private string _szIP = "";
        private string _szNetMask = "";
        private string _szGateway = "";
        private readonly List<string> _szDNS = new List<string>();
        /// <summary>
        /// The address fields above are stored whatever this status says. Only the property comment
        /// ties their validity to the connected state.
        /// </summary>
        private uint _iStatus = default(uint);
        private IExtension extensionObject;

        /// <summary>
        /// SSID值，最长128字节
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = @"szSSID", DataFormat = DataFormat.Default)]
        public string szSSID
        {
            get { return _szSSID; }
            set { _szSSID = value; }
        }

        /// <summary>
        /// 加密类型（EmDvrWifiStaSecurityType）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"iSecurityType", DataFormat = DataFormat.TwosComplement)]
        public uint iSecurityType
        {
            get { return _iSecurityType; }
            set { _iSecurityType = value; }
        }

        /// <summary>
        /// 加密算法，如果加密类型是Open或Share时有效 1:OPEN 2:SHARE
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"iCryptType", DataFormat = DataFormat.TwosComplement)]
        public uint iCryptType
        {
            get { return _iCryptType; }
            set { _iCryptType = value; }
        }

        /// <summary>
        /// 4组WEP秘钥，加密类型是Open或Share，如果是WEP64，则每组只有前5个数值，如果是WEP128，则每组有效数值是所有，最长32（字节数组，用Hex，如：256，则10进制，=0x100，则             szMacAddr[0]=０ｘ00，szMacAddr[1]=０ｘ10）
        /// </summary>
        [ProtoMember(4, Name = @"szWEPKey", DataFormat = DataFormat.Default)]
        public List<byte[]> szWEPKey
        {
            get { return _szWEPKey; }
        }

        /// <summary>
        /// WPA-PSK密模式的密钥字符串，如果加密类型为AES或TKIP时有效，最长64字节
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, Name = @"szWPAKey", DataFormat = DataFormat.Default)]
        public byte[] szWPAKey
        {
            get { return _szWPAKey; }
            set { _szWPAKey = value; }
        }

        /// <summary>
        /// 是否开启DHCP
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name = @"bDHCP", DataFormat = DataFormat.TwosComplement)]
        public int bDHCP
        {
            get { return _bDHCP; }
            set { _bDHCP = value; }
        }

        /// <summary>
        /// 是否开启PPPoE
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name = @"bPPPoE", DataFormat = DataFormat.TwosComplement)]
        public int bPPPoE
        {
            get { return _bPPPoE; }
            set { _bPPPoE = value; }
        }

        /// <summary>
        /// 是否开启自动获取DNS
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(8, IsRequired = false, Name = @"bAutoDNS", DataFormat = DataFormat.TwosComplement)]
        public uint bAutoDNS
        {
            get { return _bAutoDNS; }
            set { _bAutoDNS = value; }
        }

        /// <summary>
        /// IP地址
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(9, IsRequired = false, Name = @"szIP", DataFormat = DataFormat.Default)]
        public string szIP
        {
            get { return _szIP; }
            set { _szIP = value; }
        }

        /// <summary>
        /// 子网掩码
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(10, IsRequired = false, Name = @"szNetMask", DataFormat = DataFormat.Default)]
        public string szNetMask
        {
            get { return _szNetMask; }
            set { _szNetMask = value; }
        }

        /// <summary>
        /// 网关
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(11, IsRequired = false, Name = @"szGateway", DataFormat = DataFormat.Default)]
        public string szGateway
        {
            get { return _szGateway; }
            set { _szGateway = value; }
        }

        /// <summary>
        /// DNS服务器
        /// </summary>
        [ProtoMember(12, Name = @"szDNS", DataFormat = DataFormat.Default)]
        public List<string> szDNS
        {
            get { return _szDNS; }
        }

        /// <summary>
        /// 连接状态 (取值EmDvrWifiStaStatus枚举值， EmDvrWifiStaStatus_Disconnect：未连接；EmDvrWifiStaStatus_Doing：正在连接过程中；EmDvrWifiStaStatus_Connect：连接成功，此时IP地址，子网掩码等信息才有效)
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(13, IsRequired = false, Name = @"iStatus", DataFormat = DataFormat.TwosComplement)]
        public uint iStatus
        {
            get { return _iStatus; }
            set { _iStatus = value; }
        }

        /// <summary>
        /// Unknown-field storage for the normal-mode message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Access-point settings, carried in Wifi.stWifiAP under tag 7; the root message does not tie
    /// them to iMode.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WifiAP")]
    public class WifiAP : IExtensible
    {
        /// <summary>
        /// Declared first but uses tag 13, the highest in this class. protobuf-net identifies
        /// fields by tag number, so moving the declaration changes nothing on the wire, while
        /// renumbering would.
        /// </summary>
        private uint _bEnableSetting = default(uint);
        private uint _bEnable = default(uint);
        private uint _bHideSSID = default(uint);
        private string _szSSID = "";
        private uint _iSafeType = default(uint);
        /// <summary>
        /// Unlike the byte[] passwords in WifiHotSpot and RadioNetwork, this password is a string,
        /// so protobuf-net writes it as UTF-8 text, and an empty string is the omitted default.
        /// </summary>
        private string _szPassWord = "";
        private uint _iChannel = default(uint);
        private uint _bAutoChannelSelect = default(uint);
        private string _szIP = "";
        private string _szSubMark = "";
        /// <summary>
        /// Unsigned, with the 1/2 convention from its property comment, unlike the signed int bDHCP
        /// in WifiGeneral and Ethernet. The default 0 is neither value.
        /// </summary>
        private uint _bDHCP = default(uint);
        /// <summary>
        /// The DHCP pool bounds are plain strings. The class does not parse them or relate them to
        /// szIP or szSubMark.
        /// </summary>
        private string _szDHCPStartAddr = "";
        private string _szDHCPEndAddr = "";
        private IExtension extensionObject;

        /// <summary>
        /// 开启设置（EmUCenter_Bool，1：开启，2：关闭）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(13, IsRequired = false, Name = @"bEnableSetting", DataFormat = DataFormat.TwosComplement)]
        public uint bEnableSetting
        {
            get { return _bEnableSetting; }
            set { _bEnableSetting = value; }
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }

        /// <summary>
        /// 隐藏SSID（EmUCenter_Bool，1：隐藏，2：不隐藏）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"bHideSSID", DataFormat = DataFormat.TwosComplement)]
        public uint bHideSSID
        {
            get { return _bHideSSID; }
            set { _bHideSSID = value; }
        }

        /// <summary>
        /// 热点名称
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"szSSID", DataFormat = DataFormat.Default)]
        public string szSSID
        {
            get { return _szSSID; }
            set { _szSSID = value; }
        }

        /// <summary>
        /// 安全类型（EmDvrWifiAPSafeType）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(4, IsRequired = false, Name = @"iSafeType", DataFormat = DataFormat.TwosComplement)]
        public uint iSafeType
        {
            get { return _iSafeType; }
            set { _iSafeType = value; }
        }

        /// <summary>
        /// 热点密码
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"szPassWord", DataFormat = DataFormat.Default)]
        public string szPassWord
        {
            get { return _szPassWord; }
            set { _szPassWord = value; }
        }

        /// <summary>
        /// 热点频道
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(6, IsRequired = false, Name = @"iChannel", DataFormat = DataFormat.TwosComplement)]
        public uint iChannel
        {
            get { return _iChannel; }
            set { _iChannel = value; }
        }

        /// <summary>
        /// 自动频道选择（EmUCenter_Bool，1：开启，2：关闭）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(7, IsRequired = false, Name = @"bAutoChannelSelect", DataFormat = DataFormat.TwosComplement)]
        public uint bAutoChannelSelect
        {
            get { return _bAutoChannelSelect; }
            set { _bAutoChannelSelect = value; }
        }

        /// <summary>
        /// IP地址
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name = @"szIP", DataFormat = DataFormat.Default)]
        public string szIP
        {
            get { return _szIP; }
            set { _szIP = value; }
        }

        /// <summary>
        /// 子网掩码
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(9, IsRequired = false, Name = @"szSubMark", DataFormat = DataFormat.Default)]
        public string szSubMark
        {
            get { return _szSubMark; }
            set { _szSubMark = value; }
        }

        /// <summary>
        /// DHCP开关（EmUCenter_Bool，1：开启，2：关闭）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(10, IsRequired = false, Name = @"bDHCP", DataFormat = DataFormat.TwosComplement)]
        public uint bDHCP
        {
            get { return _bDHCP; }
            set { _bDHCP = value; }
        }

        /// <summary>
        /// DHCP起始IP地址
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(11, IsRequired = false, Name = @"szDHCPStartAddr", DataFormat = DataFormat.Default)]
        public string szDHCPStartAddr
        {
            get { return _szDHCPStartAddr; }
            set { _szDHCPStartAddr = value; }
        }

        /// <summary>
        /// DHCP截止IP地址
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(12, IsRequired = false, Name = @"szDHCPEndAddr", DataFormat = DataFormat.Default)]
        public string szDHCPEndAddr
        {
            get { return _szDHCPEndAddr; }
            set { _szDHCPEndAddr = value; }
        }

        /// <summary>
        /// Hook for unknown fields in the access-point message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Root Wifi message. Its nested parts start null and are only filled when assigned or when
    /// their tag appears on read, so a reader must null-check stGeneral, stHostSpot and stWifiAP
    /// before using them.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Wifi")]
    public class Wifi : IExtensible
    {
        private uint _bEnable = default(uint);
        private uint _iMode = default(uint);
        /// <summary>
        /// A single value here, whereas RadioNetwork carries signal level as a list.
        /// </summary>
        private uint _iSignalLevel = default(uint);
        private WifiGeneral _stGeneral = null;
        /// <summary>
        /// Declared between the nested parts with tag 6, while stHostSpot uses tag 5. Only the tag
        /// numbers shape the encoding; declaration order does not.
        /// </summary>
        private string _szMacAddr = "";
        private WifiHotSpot _stHostSpot = null;
        private WifiAP _stWifiAP = null;
        private IExtension extensionObject;

        /// <summary>
        /// 使能
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }

        /// <summary>
        /// 模式（0：普通模式，1：HostSpot，EmDvrWifiMode，特别说明：当为普通模式时，stGeneral有效，当是HostSpot模式时，stHostSpot有效）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"iMode", DataFormat = DataFormat.TwosComplement)]
        public uint iMode
        {
            // Setting the mode does not create, clear or validate stGeneral or stHostSpot, so the
            // caller must fill the part that matches.
            get { return _iMode; }
            set { _iMode = value; }
        }

        /// <summary>
        /// 当前的信号强度，弱－－－强，0-3
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"iSignalLevel", DataFormat = DataFormat.TwosComplement)]
        public uint iSignalLevel
        {
            get { return _iSignalLevel; }
            set { _iSignalLevel = value; }
        }

        /// <summary>
        /// 普通模式参数
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"stGeneral", DataFormat = DataFormat.Default)]
        public WifiGeneral stGeneral
        {
            get { return _stGeneral; }
            set { _stGeneral = value; }
        }

        /// <summary>
        /// MAC地址，最长32字节，wifi的MAC地址
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name = @"szMacAddr", DataFormat = DataFormat.Default)]
        public string szMacAddr
        {
            get { return _szMacAddr; }
            set { _szMacAddr = value; }
        }

        /// <summary>
        /// HostSpot模式
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, Name = @"stHostSpot", DataFormat = DataFormat.Default)]
        public WifiHotSpot stHostSpot
        {
            get { return _stHostSpot; }
            set { _stHostSpot = value; }
        }

        /// <summary>
        /// WIFI AP设置
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(7, IsRequired = false, Name = @"stWifiAP", DataFormat = DataFormat.Default)]
        public WifiAP stWifiAP
        {
            get { return _stWifiAP; }
            set { _stWifiAP = value; }
        }

        /// <summary>
        /// Unknown-field storage for the root message, separate from that of each nested part.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
