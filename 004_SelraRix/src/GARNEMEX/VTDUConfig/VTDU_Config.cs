/*
 * Defines protobuf-net contracts describing VTDU entries: NetInfo holds bandwidth totals,
 * bandwidth usage and a dialog count; VTDUItem is a short entry with ID, name, dialog count and
 * status; VTDUInfo is the detailed record that nests a NetInfo and two ENCFG types. As with the
 * other contracts, these are property bags with no logic, and any scalar left at its default (""
 * or 0) or any null nested member is left out when written.
 */
using ProtoBuf;
using System;
using GARNEMEX.PUConfig;


namespace GARNEMEX.VTDUConfig
{
    /// <summary>
    /// Used and total bandwidth are stored separately, and nothing here checks that used is at most
    /// total. A consumer computing total minus used must guard against unsigned wrap: 100 minus 120
    /// in unchecked uint arithmetic gives 4294967276.
    /// </summary>
    [ProtoContract(Name = "NetInfo")]
    [Serializable]
    public class NetInfo : IExtensible
    {
        private uint _iTotalUPBandwidth;
        [ProtoMember(1, IsRequired = false, Name = @"iTotalUPBandwidth", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iTotalUPBandwidth
        {
            get { return _iTotalUPBandwidth; }
            set { _iTotalUPBandwidth = value; }
        }

        private uint _iTotalDWBandwidth;
        [ProtoMember(2, IsRequired = false, Name = @"iTotalDWBandwidth", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iTotalDWBandwidth
        {
            get { return _iTotalDWBandwidth; }
            set { _iTotalDWBandwidth = value; }
        }

        private uint _iUsedUPBandwidth;
        [ProtoMember(3, IsRequired = false, Name = @"iUsedUPBandwidth", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iUsedUPBandwidth
        {
            get { return _iUsedUPBandwidth; }
            set { _iUsedUPBandwidth = value; }
        }

        private uint _iUsedDWBandwidth;
        [ProtoMember(4, IsRequired = false, Name = @"iUsedDWBandwidth", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iUsedDWBandwidth
        {
            get { return _iUsedDWBandwidth; }
            set { _iUsedDWBandwidth = value; }
        }

        /// <summary>
        /// This dialog count sits at tag 5 here, while VTDUItem stores its own at tag 3, so the two
        /// must be copied by property, not by reusing raw bytes.
        /// </summary>
        private uint _iDialogCount;
        [ProtoMember(5, IsRequired = false, Name = @"iDialogCount", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iDialogCount
        {
            get { return _iDialogCount; }
            set { _iDialogCount = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A compact entry at tags 1 to 4. Each string defaults to "" and each uint to 0, and a field
    /// at its default is not written.
    /// </summary>
    [ProtoContract(Name = "VTDUItem")]
    [Serializable]
    public class VTDUItem : IExtensible
    {
        //ID
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szName = "";
        [ProtoMember(2, IsRequired = false, Name = @"szName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        private uint _iDialogCount;
        [ProtoMember(3, IsRequired = false, Name = @"iDialogCount", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iDialogCount
        {
            get { return _iDialogCount; }
            set { _iDialogCount = value; }
        }

        /// <summary>
        /// Held as a raw uint with no range check; tag 4 here but tag 6 in VTDUInfo.
        /// </summary>
        private uint _iOnlineStatus;
        [ProtoMember(4, IsRequired = false, Name = @"iOnlineStatus", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Three strings, two nested messages and two uints. The tags run from 1 to 8 but are not
    /// declared in order.
    /// </summary>
    [ProtoContract(Name = "VTDUInfo")]
    [Serializable]
    public class VTDUInfo : IExtensible
    {
        //ID
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szSoftwareVersion = "";
        [ProtoMember(2, IsRequired = false, Name = @"szSoftwareVersion", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szSoftwareVersion
        {
            get { return _szSoftwareVersion; }
            set { _szSoftwareVersion = value; }
        }
        private string _szName = "";
        [ProtoMember(3, IsRequired = false, Name = @"szName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }

        /// <summary>
        /// stNetInfo, stICEInfo and stRegisterServer start out null and stay null after reading
        /// unless their tags were present, so callers must null-check them.
        /// </summary>
        private NetInfo _stNetInfo;
        [ProtoMember(4, IsRequired = false, Name = @"stNetInfo", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(NetInfo))]
        public NetInfo stNetInfo
        {
            get { return _stNetInfo; }
            set { _stNetInfo = value; }
        }
        private ENCFG_ICEAgent _stICEInfo;
        [ProtoMember(5, IsRequired = false, Name = @"stICEInfo", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(ENCFG_ICEAgent))]
        public ENCFG_ICEAgent stICEInfo
        {
            get { return _stICEInfo; }
            set { _stICEInfo = value; }
        }

        /// <summary>
        /// Declared ahead of tags 6 and 7 but numbered 8: protobuf-net writes members in tag order,
        /// so their position in the source does not change the bytes. With tags 1 to 8 all taken, a
        /// new member must use 9 or above.
        /// </summary>
        private uint _iTCPDataPort;
        [ProtoMember(8, IsRequired = false, Name = @"iTCPDataPort", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iTCPDataPort
        {
            get { return _iTCPDataPort; }
            set { _iTCPDataPort = value; }
        }

        private uint _iOnlineStatus;
        [ProtoMember(6, IsRequired = false, Name = @"iOnlineStatus", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }

        private ENCFG_Candidate _stRegisterServer;
        [ProtoMember(7, IsRequired = false, Name = @"stRegisterServer", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(ENCFG_Candidate))]
        public ENCFG_Candidate stRegisterServer
        {
            get { return _stRegisterServer; }
            set { _stRegisterServer = value; }
        }
        /// <summary>
        /// Keeps fields with undeclared tags so they survive a read and rewrite, created only when
        /// createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
