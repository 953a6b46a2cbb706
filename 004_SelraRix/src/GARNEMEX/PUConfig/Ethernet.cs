/*
 * Defines the wired network settings message that protobuf-net reads and writes. It holds
 * addressing-mode flags, static IPv4 address strings, a DNS list, PPPoE credentials and a status
 * code. Each property maps to a fixed wire tag. A scalar field that equals its DefaultValue is
 * skipped on write, so a fresh instance serializes to almost nothing. Tags this class does not
 * declare are kept in the extension slot when read and written back out when the object is
 * serialized again.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// 以太网
    ///     版本：2.0.7
    /// </summary>
    [Serializable, ProtoContract(Name = @"Ethernet")]
    public class Ethernet : IExtensible
    {
        private int _bDHCP = default(int);
        private int _bPPPoE = default(int);
        private uint _bAutoDNS = default(uint);
        private string _szIP = "";
        private string _szNetMask = "";
        private string _szGateway = "";
        /// <summary>
        /// Readonly and created up front, so szDNS is never null. Because there is no setter,
        /// deserialization adds entries to this same list, so merging into an instance that already
        /// holds servers appends to them rather than replacing them.
        /// </summary>
        private readonly List<string> _szDNS = new List<string>();
        private string _szPPPoEUserName = "";
        private string _szPPPoEPassword = "";
        private uint _iStatus = default(uint);
        /// <summary>
        /// Holder for fields whose tags this class does not declare. It stays null until the
        /// serializer asks for it with createIfMissing set to true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// 是否开启DHCP
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"bDHCP", DataFormat = DataFormat.TwosComplement)]
        public int bDHCP
        {
            // Written as a signed varint: 0 is the default and is omitted, 1 takes one byte, and
            // any negative value would take ten bytes on the wire.
            get { return _bDHCP; }
            set { _bDHCP = value; }
        }

        /// <summary>
        /// 是否开启PPPoE
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"bPPPoE", DataFormat = DataFormat.TwosComplement)]
        public int bPPPoE
        {
            get { return _bPPPoE; }
            set { _bPPPoE = value; }
        }

        /// <summary>
        /// 是否开启自动获取DNS
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"bAutoDNS", DataFormat = DataFormat.TwosComplement)]
        public uint bAutoDNS
        {
            get { return _bAutoDNS; }
            set { _bAutoDNS = value; }
        }

        /// <summary>
        /// IP地址
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"szIP", DataFormat = DataFormat.Default)]
        public string szIP
        {
            get { return _szIP; }
            set { _szIP = value; }
        }

        /// <summary>
        /// 子网掩码
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"szNetMask", DataFormat = DataFormat.Default)]
        public string szNetMask
        {
            get { return _szNetMask; }
            set { _szNetMask = value; }
        }

        /// <summary>
        /// 网关
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name = @"szGateway", DataFormat = DataFormat.Default)]
        public string szGateway
        {
            get { return _szGateway; }
            set { _szGateway = value; }
        }

        /// <summary>
        /// DNS服务器
        /// </summary>
        [ProtoMember(7, Name = @"szDNS", DataFormat = DataFormat.Default)]
        public List<string> szDNS
        {
            // Repeated tag 7 with no DefaultValue. An empty list writes nothing, and each address
            // is written as its own tag-7 string entry in list order.
            get { return _szDNS; }
        }

        /// <summary>
        /// PPPoE环境中连接到网络的用户名
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name = @"szPPPoEUserName", DataFormat = DataFormat.Default)]
        public string szPPPoEUserName
        {
            get { return _szPPPoEUserName; }
            set { _szPPPoEUserName = value; }
        }

        /// <summary>
        /// PPPoE环境中连接到网络的密码
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(9, IsRequired = false, Name = @"szPPPoEPassword", DataFormat = DataFormat.Default)]
        public string szPPPoEPassword
        {
            get { return _szPPPoEPassword; }
            set { _szPPPoEPassword = value; }
        }

        /// <summary>
        /// 网络连接状态
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(10, IsRequired = false, Name = @"iStatus", DataFormat = DataFormat.TwosComplement)]
        public uint iStatus
        {
            get { return _iStatus; }
            set { _iStatus = value; }
        }

        /// <summary>
        /// protobuf-net calls this to store or fetch unknown fields. With createIfMissing false it
        /// can return null when nothing has been stored yet.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
