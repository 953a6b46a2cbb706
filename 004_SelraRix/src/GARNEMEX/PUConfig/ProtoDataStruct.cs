/*
 * Defines a device configuration tree as protobuf-net message classes. Each class maps its
 * properties to numbered protobuf fields, and Servers, TimeSource and Bluetooth hold smaller
 * messages as nested, length-prefixed sub-messages. When serializing, protobuf-net writes members
 * in field-number order. It skips any scalar that still equals its DefaultValue and any null
 * member. Deserialization sets only the fields present in the stream, leaves the rest at their
 * initializers, and appends to the getter-only lists. Every class keeps unrecognised fields in a
 * private extension object, so extra field numbers from the sender survive a read-modify-write
 * cycle.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// One named entry with a name string (field 1) and a MAC-address string (field 2). Bluetooth
    /// uses it as the element of both its lists and as its single connected entry. Both strings
    /// start as "" and are omitted while empty, so after a round trip an unset value and an empty
    /// one look the same.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BluetoothObj")]
    [global::System.Serializable]
    public class BluetoothObj : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Stays null until protobuf-net asks for it. It then holds any field whose number matches
        /// no member here, for example anything other than 1 or 2 in this class, so that field is
        /// written back out when the object is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        private string _szName = "";
        /// <summary>
        /// Written as a length-delimited UTF-8 string under field 1. A null or "" value is not
        /// written, and because of the initializer the getter returns "" after reading a message
        /// that lacked the field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }

        private string _szMacAddr = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szMacAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szMacAddr
        {
            get { return _szMacAddr; }
            set { _szMacAddr = value; }
        }

        /// <summary>
        /// Explicit IExtensible member that protobuf-net calls during reading and writing. With
        /// createIfMissing false it can return null when no unknown fields were met; with true it
        /// allocates the store into extensionObject through the ref parameter.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds its own name and MAC strings under the same field numbers 1 and 2 as BluetoothObj,
    /// plus two repeated lists and one optional entry of that type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Bluetooth")]
    [global::System.Serializable]
    public class Bluetooth : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private string _szName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }

        private string _szMacAddr = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szMacAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szMacAddr
        {
            get { return _szMacAddr; }
            set { _szMacAddr = value; }
        }

        /// <summary>
        /// Readonly with no setter, so protobuf-net fills it by calling Add. Deserializing into an
        /// instance that already holds entries therefore appends rather than replaces, so use a
        /// fresh instance or Clear first. Each entry is written as its own field-3 record, and list
        /// order is kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GARNEMEX.PUConfig.BluetoothObj> _stPairObj = new global::System.Collections.Generic.List<GARNEMEX.PUConfig.BluetoothObj>();
        [global::ProtoBuf.ProtoMember(3, Name = @"stPairObj", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GARNEMEX.PUConfig.BluetoothObj> stPairObj
        {
            get { return _stPairObj; }
        }

        /// <summary>
        /// Has the same append-on-read behaviour as stPairObj, under field 4. Nothing links an
        /// entry here to one in stPairObj, so the same name and address can appear in both.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GARNEMEX.PUConfig.BluetoothObj> _stScanObj = new global::System.Collections.Generic.List<GARNEMEX.PUConfig.BluetoothObj>();
        [global::ProtoBuf.ProtoMember(4, Name = @"stScanObj", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GARNEMEX.PUConfig.BluetoothObj> stScanObj
        {
            get { return _stScanObj; }
        }

        /// <summary>
        /// A null value is not written. After reading a message without field 5 it stays null, so
        /// check it before touching its szName or szMacAddr. A deserialized value is its own
        /// instance, not a shared reference to an element of either list.
        /// </summary>
        private GARNEMEX.PUConfig.BluetoothObj _stConnectedObj = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"stConnectedObj", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.BluetoothObj stConnectedObj
        {
            get { return _stConnectedObj; }
            set { _stConnectedObj = value; }
        }

        /// <summary>
        /// Same extension-store accessor as in BluetoothObj; unknown fields beyond 1 to 5 land in
        /// this instance's extensionObject.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes one server endpoint: address, port, protocol code, keep-alive value, user name,
    /// password and a stream-path code. Servers uses this same type for both its register and
    /// reserve entries.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RegisterServer")]
    [global::System.Serializable]
    public class RegisterServer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private string _szAddr = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szAddr
        {
            get { return _szAddr; }
            set { _szAddr = value; }
        }

        /// <summary>
        /// The uint is written as a plain varint, since TwosComplement applies no zigzag step. For
        /// example, 8000 takes two varint bytes after the tag. A value of 0 equals the default and
        /// is not written, so a port of 0 and a missing port read back the same.
        /// </summary>
        private uint _iPort = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iPort
        {
            get { return _iPort; }
            set { _iPort = value; }
        }

        /// <summary>
        /// The values this code may take are not defined in this class. The number is stored as
        /// given and left out of the output when it is 0.
        /// </summary>
        private uint _iProto = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iProto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iProto
        {
            get { return _iProto; }
            set { _iProto = value; }
        }

        /// <summary>
        /// Units are not stated here. As with the other uint members, 0 is both the starting value
        /// and the value that is never put on the wire.
        /// </summary>
        private uint _iKeepAliveTimeout = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iKeepAliveTimeout", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iKeepAliveTimeout
        {
            get { return _iKeepAliveTimeout; }
            set { _iKeepAliveTimeout = value; }
        }

        private string _szUserName = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"szUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }

        /// <summary>
        /// Carried as a string, which the serializer encodes as UTF-8. UpdateServer.szPassword and
        /// DDNS.szDDNSPassword are byte arrays instead, so the same kind of value is typed
        /// differently across these classes.
        /// </summary>
        private string _szPassword = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"szPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPassword
        {
            get { return _szPassword; }
            set { _szPassword = value; }
        }

        /// <summary>
        /// This is the only scalar in these classes with a non-zero default. The initializer and
        /// DefaultValue are both 1, so 1 is never written and a message without field 7 reads back
        /// as 1, while 0 is written explicitly. Changing one of the two without the other makes an
        /// omitted field read back as a different value than the sender held.
        /// </summary>
        private uint _iStreamPathWay = (uint)1;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"iStreamPathWay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)1)]
        public uint iStreamPathWay
        {
            get { return _iStreamPathWay; }
            set { _iStreamPathWay = value; }
        }

        /// <summary>
        /// Accessor for unknown fields of this message, beyond numbers 1 to 7.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has fields similar to RegisterServer but under different numbers: user name is field 3,
    /// password field 4 and protocol field 5, and it adds a path string in field 6. The two types
    /// therefore do not share a wire layout even where member names match.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"UpdateServer")]
    [global::System.Serializable]
    public class UpdateServer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private string _szAddr = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szAddr
        {
            get { return _szAddr; }
            set { _szAddr = value; }
        }

        private uint _iPort = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iPort
        {
            get { return _iPort; }
            set { _iPort = value; }
        }

        private string _szUserName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }

        /// <summary>
        /// Written as raw length-delimited bytes with no text encoding applied. The setter stores
        /// the array reference itself, and the contents are not interpreted here, so code turning
        /// text into this value chooses its own encoding. Null is the default and is not written.
        /// </summary>
        private byte[] _szPassword = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] szPassword
        {
            get { return _szPassword; }
            set { _szPassword = value; }
        }

        private uint _iProto = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iProto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iProto
        {
            get { return _iProto; }
            set { _iProto = value; }
        }

        /// <summary>
        /// Field 6 is a plain string; "" is the default and is not emitted.
        /// </summary>
        private string _szPath = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"szPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPath
        {
            get { return _szPath; }
            set { _szPath = value; }
        }

        /// <summary>
        /// Unknown fields with numbers other than 1 to 6 are kept here and re-emitted.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds a mail server's address and port, login, sender address and an SSL switch. Every
    /// member is optional and starts at "" or 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EmailServer")]
    [global::System.Serializable]
    public class EmailServer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private string _szServerAddr = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szServerAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szServerAddr
        {
            get { return _szServerAddr; }
            set { _szServerAddr = value; }
        }

        private uint _iServerPort = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iServerPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iServerPort
        {
            get { return _iServerPort; }
            set { _iServerPort = value; }
        }

        private string _szUserName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }

        private string _szPassword = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPassword
        {
            get { return _szPassword; }
            set { _szPassword = value; }
        }

        private string _szSenderAddr = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"szSenderAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szSenderAddr
        {
            get { return _szSenderAddr; }
            set { _szSenderAddr = value; }
        }

        /// <summary>
        /// A flag kept as a uint rather than a bool. The class does not restrict it to 0 or 1, so
        /// any non-zero value is stored and written as given, while 0 is omitted.
        /// </summary>
        private uint _bSSLEnable = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"bSSLEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bSSLEnable
        {
            get { return _bSSLEnable; }
            set { _bSSLEnable = value; }
        }

        /// <summary>
        /// Extension store for fields outside 1 to 6.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a repeated list of address strings, a repeated list of ports, an update interval and
    /// an immediate-update flag.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NTPServer")]
    [global::System.Serializable]
    public class NTPServer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Repeated strings, each element written as its own field-1 record. As with the other
        /// getter-only lists, reading into an existing instance appends to what is already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _szAddr = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(1, Name = @"szAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> szAddr
        {
            get { return _szAddr; }
        }

        /// <summary>
        /// Written unpacked, as one tag and varint per element, because IsPacked is not set.
        /// Nothing in this class keeps its count equal to szAddr's, so code pairing the two lists
        /// by index must check both lengths.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _iPort = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(2, Name = @"iPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> iPort
        {
            get { return _iPort; }
        }

        /// <summary>
        /// Units are not stated here; 0 is the default and is omitted.
        /// </summary>
        private uint _iUpdateInterval = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iUpdateInterval", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iUpdateInterval
        {
            get { return _iUpdateInterval; }
            set { _iUpdateInterval = value; }
        }

        /// <summary>
        /// A uint flag; the class imposes no 0/1 range.
        /// </summary>
        private uint _bUpdateImmediately = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bUpdateImmediately", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bUpdateImmediately
        {
            get { return _bUpdateImmediately; }
            set { _bUpdateImmediately = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Groups a time-zone value, a DST flag, an optional NTPServer block and two source selectors,
    /// iNTP and iGPS.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"TimeSource")]
    [global::System.Serializable]
    public class TimeSource : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Held as an unsigned value with no mapping applied here. Any sign or offset convention
        /// for zones is up to the code that fills and reads it.
        /// </summary>
        private uint _iTimeZone = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iTimeZone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iTimeZone
        {
            get { return _iTimeZone; }
            set { _iTimeZone = value; }
        }

        private uint _bDST = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"bDST", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bDST
        {
            get { return _bDST; }
            set { _bDST = value; }
        }

        /// <summary>
        /// Null by default and not written when null. A TimeSource read without field 3 has no
        /// NTPServer, so code reaching into stNTPServer.szAddr or iPort needs a null check first.
        /// </summary>
        private GARNEMEX.PUConfig.NTPServer _stNTPServer = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stNTPServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.NTPServer stNTPServer
        {
            get { return _stNTPServer; }
            set { _stNTPServer = value; }
        }

        /// <summary>
        /// The meaning of individual values is not defined in this class; 0 is omitted.
        /// </summary>
        private uint _iNTP = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iNTP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iNTP
        {
            get { return _iNTP; }
            set { _iNTP = value; }
        }

        private uint _iGPS = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iGPS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iGPS
        {
            get { return _iGPS; }
            set { _iGPS = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Its enable flag is an int rather than a uint, unlike the flags in the other classes here.
    /// The remaining members are provider, address, user name, a byte-array password and a dynamic
    /// name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"DDNS")]
    [global::System.Serializable]
    public class DDNS : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// An int written as a TwosComplement varint. Non-negative values take one to five bytes,
        /// but a negative value such as -1 is sign-extended to 64 bits and takes ten bytes. 0 is
        /// the default and is omitted.
        /// </summary>
        private int _bDDNS = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bDDNS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bDDNS
        {
            get { return _bDDNS; }
            set { _bDDNS = value; }
        }

        private string _szDDNSProvider = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szDDNSProvider", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szDDNSProvider
        {
            get { return _szDDNSProvider; }
            set { _szDDNSProvider = value; }
        }

        private string _szDDNSAddr = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szDDNSAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szDDNSAddr
        {
            get { return _szDDNSAddr; }
            set { _szDDNSAddr = value; }
        }

        private string _szDDNSUserName = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szDDNSUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szDDNSUserName
        {
            get { return _szDDNSUserName; }
            set { _szDDNSUserName = value; }
        }

        /// <summary>
        /// Raw bytes handled the same way as UpdateServer.szPassword: the reference is stored as
        /// is, no encoding is applied, and null is not written.
        /// </summary>
        private byte[] _szDDNSPassword = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"szDDNSPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] szDDNSPassword
        {
            get { return _szDDNSPassword; }
            set { _szDDNSPassword = value; }
        }

        private string _szDynamicName = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"szDynamicName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szDynamicName
        {
            get { return _szDynamicName; }
            set { _szDynamicName = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A container of six optional nested messages. Each starts null and is skipped when null, so a
    /// newly constructed Servers with no extension data serializes to zero bytes. Readers must
    /// null-check each member before use.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Servers")]
    [global::System.Serializable]
    public class Servers : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Field 1 is a length-prefixed RegisterServer sub-message. When it is present, the nested
        /// object's own defaults, including iStreamPathWay = 1, apply to any fields it omits.
        /// </summary>
        private GARNEMEX.PUConfig.RegisterServer _stRegisterServer = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stRegisterServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.RegisterServer stRegisterServer
        {
            get { return _stRegisterServer; }
            set { _stRegisterServer = value; }
        }

        private GARNEMEX.PUConfig.UpdateServer _stUpdateServer = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stUpdateServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.UpdateServer stUpdateServer
        {
            get { return _stUpdateServer; }
            set { _stUpdateServer = value; }
        }

        private GARNEMEX.PUConfig.TimeSource _stTimeSource = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stTimeSource", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.TimeSource stTimeSource
        {
            get { return _stTimeSource; }
            set { _stTimeSource = value; }
        }

        private GARNEMEX.PUConfig.DDNS _stDDNS = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"stDDNS", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.DDNS stDDNS
        {
            get { return _stDDNS; }
            set { _stDDNS = value; }
        }

        private GARNEMEX.PUConfig.EmailServer _stEmailServer = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"stEmailServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.EmailServer stEmailServer
        {
            get { return _stEmailServer; }
            set { _stEmailServer = value; }
        }

        /// <summary>
        /// Field 6 uses the same RegisterServer type as field 1, so both entries carry identical
        /// members and defaults, yet they are stored and serialized independently.
        /// </summary>
        private GARNEMEX.PUConfig.RegisterServer _stReserveServer = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"stReserveServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.RegisterServer stReserveServer
        {
            get { return _stReserveServer; }
            set { _stReserveServer = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Field numbers here begin at 2. An incoming field 1 matches no member, so it is kept in
    /// extensionObject and written back unchanged rather than dropped.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Storage_Schedule")]
    [global::System.Serializable]
    public class Storage_Schedule : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// A nested message under field 2, separate from stWeekRecord under field 3. Each is null
        /// until set or read, and not written while null.
        /// </summary>
        private GARNEMEX.PUConfig.WeekTimeSlice _stWeekSnapshot = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stWeekSnapshot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WeekTimeSlice stWeekSnapshot
        {
            get { return _stWeekSnapshot; }
            set { _stWeekSnapshot = value; }
        }

        private GARNEMEX.PUConfig.WeekTimeSlice _stWeekRecord = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stWeekRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WeekTimeSlice stWeekRecord
        {
            get { return _stWeekRecord; }
            set { _stWeekRecord = value; }
        }

        /// <summary>
        /// A uint flag; values are stored as given and 0 is omitted.
        /// </summary>
        private uint _bRecordAudio = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bRecordAudio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bRecordAudio
        {
            get { return _bRecordAudio; }
            set { _bRecordAudio = value; }
        }

        /// <summary>
        /// stBegin and stEnd are independent optional sub-messages. The class does not check that
        /// one comes before the other, or that both are set together.
        /// </summary>
        private GARNEMEX.PUConfig.WallTime _stBegin = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"stBegin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stBegin
        {
            get { return _stBegin; }
            set { _stBegin = value; }
        }

        private GARNEMEX.PUConfig.WallTime _stEnd = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"stEnd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stEnd
        {
            get { return _stEnd; }
            set { _stEnd = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Members are declared in a different order from their numbers: 7 and 8 first, then 1 to 4.
    /// protobuf-net writes by field number, so iStorageMediaType goes out first and szFSName last,
    /// and reordering declarations does not change the wire layout.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Storage_Media")]
    [global::System.Serializable]
    public class Storage_Media : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private string _szMediaName = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"szMediaName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szMediaName
        {
            get { return _szMediaName; }
            set { _szMediaName = value; }
        }

        private string _szFSName = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"szFSName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szFSName
        {
            get { return _szFSName; }
            set { _szFSName = value; }
        }

        private uint _iStorageMediaType = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iStorageMediaType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iStorageMediaType
        {
            get { return _iStorageMediaType; }
            set { _iStorageMediaType = value; }
        }

        /// <summary>
        /// A uint, so the largest value it can hold is 4294967295. Nothing here checks that
        /// iFreeSpace stays at or below iTotalSpace.
        /// </summary>
        private uint _iTotalSpace = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iTotalSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iTotalSpace
        {
            get { return _iTotalSpace; }
            set { _iTotalSpace = value; }
        }

        private uint _iFreeSpace = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iFreeSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iFreeSpace
        {
            get { return _iFreeSpace; }
            set { _iFreeSpace = value; }
        }

        /// <summary>
        /// A uint flag with no range check; 0 is the default and is not written.
        /// </summary>
        private uint _bFormated = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bFormated", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bFormated
        {
            get { return _bFormated; }
            set { _bFormated = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Five uint settings, each written only when non-zero, so a rule with every value at 0
    /// serializes to no field data.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Storage_Rule")]
    [global::System.Serializable]
    public class Storage_Rule : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private uint _iNoSpaceRule = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iNoSpaceRule", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iNoSpaceRule
        {
            get { return _iNoSpaceRule; }
            set { _iNoSpaceRule = value; }
        }

        private uint _iAlarmSpace = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iAlarmSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iAlarmSpace
        {
            get { return _iAlarmSpace; }
            set { _iAlarmSpace = value; }
        }

        /// <summary>
        /// Units are not stated here; the class stores whatever uint it is given.
        /// </summary>
        private uint _iReserveDays = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"iReserveDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iReserveDays
        {
            get { return _iReserveDays; }
            set { _iReserveDays = value; }
        }

        private uint _iRecordFileLength = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iRecordFileLength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iRecordFileLength
        {
            get { return _iRecordFileLength; }
            set { _iRecordFileLength = value; }
        }

        private uint _bRecordGPS = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"bRecordGPS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bRecordGPS
        {
            get { return _bRecordGPS; }
            set { _bRecordGPS = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds an action code and a percentage value, both uints that default to 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Storage_Format")]
    [global::System.Serializable]
    public class Storage_Format : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private uint _iAction = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"iAction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iAction
        {
            get { return _iAction; }
            set { _iAction = value; }
        }

        /// <summary>
        /// Not capped at 100 by this class. Any uint is stored and written, and 0 is left off the
        /// wire.
        /// </summary>
        private uint _iPercent = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iPercent
        {
            get { return _iPercent; }
            set { _iPercent = value; }
        }

        /// <summary>
        /// Extension store for fields outside 1 and 2, re-emitted on the next serialization.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
