/*
 * Protobuf-net message contracts for CMS configuration: a pair of wall times, base info with ports
 * and identity strings, channel and dialog descriptions, and a BW list made of a filter, a total
 * count and item records. The types hold no logic, and data moves through them only by
 * serialization, where each ProtoMember tag fixes a field's identity on the wire; the property
 * name and declaration order do not. CMSCFG_DialogInfo embeds two CMSCFG_ChannelInfo messages, and
 * CMSCFG_BWList embeds a filter plus repeated items, all written as length-prefixed submessages.
 * Every class keeps an extension object, so unknown fields survive a read and rewrite.
 */
using GARNEMEX.PUConfig;
using GARNEMEX.Search;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.CMSConfig
{
    #region Common Define
    /// <summary>
    /// Holds two WallTime submessages under tags 1 and 2. Either one may be missing from the
    /// stream, so a reader cannot assume both were sent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CMSCFG_WallTime")]
    public class CMSCFG_WallTime : IExtensible
    {
        private WallTime _stRequsterTime;
        [ProtoMember(1, IsRequired = false, Name = @"stRequsterTime", DataFormat = DataFormat.Default), DefaultValue(default(WallTime))]
        public WallTime stRequsterTime
        {
            get { return this._stRequsterTime; }
            set { this._stRequsterTime = value; }
        }
        private WallTime _stCMSTime;
        [ProtoMember(2, IsRequired = false, Name = @"stCMSTime", DataFormat = DataFormat.Default), DefaultValue(default(WallTime))]
        public WallTime stCMSTime
        {
            get { return this._stCMSTime; }
            set { this._stCMSTime = value; }
        }
        /// <summary>
        /// Backing store for IExtensible. Extensible.GetExtensionObject creates it only when
        /// createIfMissing is true. Protobuf-net parks fields whose tags this class does not
        /// declare here while reading and writes them back on serialize, so a message from a peer
        /// with more fields is not trimmed by a round trip.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Three uint fields under tags 1 to 3 and four string fields under tags 4 to 7. Every field is
    /// optional, and each one left at its default is omitted from the output.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CMSCFG_BaseInfo")]
    public class CMSCFG_BaseInfo : IExtensible
    {
        private uint _iCUPort;
        /// <summary>
        /// TwosComplement on a uint gives a plain varint. For example, 8080 is written as key 0x08
        /// (tag 1, wire type 0) followed by 0x90 0x3F. A value of 0 equals the DefaultValue, so
        /// nothing is written and the reader keeps 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"iCUPort", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iCUPort
        {
            get { return this._iCUPort; }
            set { this._iCUPort = value; }
        }
        private uint _iPUPort;
        [ProtoMember(2, IsRequired = false, Name = @"iPUPort", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iPUPort
        {
            get { return this._iPUPort; }
            set { this._iPUPort = value; }
        }
        private uint _iDataPort;
        [ProtoMember(3, IsRequired = false, Name = @"iDataPort", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDataPort
        {
            get { return this._iDataPort; }
            set { this._iDataPort = value; }
        }
        /// <summary>
        /// The field starts as "" to match DefaultValue(""). An unset string therefore reads back
        /// as "" rather than null, and an empty one is skipped on write. A non-empty value goes out
        /// under key 0x22 (tag 4, wire type 2) with a length prefix.
        /// </summary>
        private string _cms_id = "";
        [ProtoMember(4, IsRequired = false, Name = @"cms_id", DataFormat = DataFormat.Default), DefaultValue("")]
        public string cms_id
        {
            get { return this._cms_id; }
            set { this._cms_id = value; }
        }
        private string _cms_version = "";
        [ProtoMember(5, IsRequired = false, Name = @"cms_version", DataFormat = DataFormat.Default), DefaultValue("")]
        public string cms_version
        {
            get { return this._cms_version; }
            set { this._cms_version = value; }
        }
        private string _cms_displayname = "";
        [ProtoMember(6, IsRequired = false, Name = @"cms_displayname", DataFormat = DataFormat.Default), DefaultValue("")]
        public string cms_displayname
        {
            get { return this._cms_displayname; }
            set { this._cms_displayname = value; }
        }
        private string _cms_domain = "";
        [ProtoMember(7, IsRequired = false, Name = @"cms_domain", DataFormat = DataFormat.Default), DefaultValue("")]
        public string cms_domain
        {
            get { return this._cms_domain; }
            set { this._cms_domain = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Used twice inside CMSCFG_DialogInfo. One string and three uints, each omitted when it is ""
    /// or 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CMSCFG_ChannelInfo")]
    public class CMSCFG_ChannelInfo : IExtensible
    {
        private string _szID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szID
        {
            get { return this._szID; }
            set { this._szID = value; }
        }
        private uint _iApplierID;
        [ProtoMember(2, IsRequired = false, Name = @"iApplierID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iApplierID
        {
            get { return this._iApplierID; }
            set { this._iApplierID = value; }
        }
        private uint _iMediaDir;
        [ProtoMember(3, IsRequired = false, Name = @"iMediaDir", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iMediaDir
        {
            get { return this._iMediaDir; }
            set { this._iMediaDir = value; }
        }
        /// <summary>
        /// Typed as uint, not bool, so any non-zero number passes through unchanged. Only 0 is
        /// dropped from the stream.
        /// </summary>
        private uint _bOverTCP;
        [ProtoMember(4, IsRequired = false, Name = @"bOverTCP", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bOverTCP
        {
            get { return this._bOverTCP; }
            set { this._bOverTCP = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Two nested channel records, a string, and two uints. Each nested record is serialized in
    /// full as its own length-delimited submessage.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CMSCFG_DialogInfo")]
    public class CMSCFG_DialogInfo : IExtensible
    {
        /// <summary>
        /// Defaults to null. A null submessage is not written, and reading a stream without tag 1
        /// leaves it null, so a caller must check it before reaching into stRequestor.szID.
        /// </summary>
        private CMSCFG_ChannelInfo _stRequestor;
        [ProtoMember(1, IsRequired = false, Name = @"stRequestor", DataFormat = DataFormat.Default), DefaultValue(default(CMSCFG_ChannelInfo))]
        public CMSCFG_ChannelInfo stRequestor
        {
            get { return this._stRequestor; }
            set { this._stRequestor = value; }
        }
        private CMSCFG_ChannelInfo _stTarget;
        [ProtoMember(2, IsRequired = false, Name = @"stTarget", DataFormat = DataFormat.Default), DefaultValue(default(CMSCFG_ChannelInfo))]
        public CMSCFG_ChannelInfo stTarget
        {
            get { return this._stTarget; }
            set { this._stTarget = value; }
        }
        private string _szVTDUID = "";
        [ProtoMember(3, IsRequired = false, Name = @"szVTDUID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szVTDUID
        {
            get { return this._szVTDUID; }
            set { this._szVTDUID = value; }
        }
        private uint _iChannelIndex;
        [ProtoMember(4, IsRequired = false, Name = @"iChannelIndex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iChannelIndex
        {
            get { return this._iChannelIndex; }
            set { this._iChannelIndex = value; }
        }
        private uint _iPathWay;
        [ProtoMember(5, IsRequired = false, Name = @"iPathWay", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iPathWay
        {
            get { return this._iPathWay; }
            set { this._iPathWay = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has a single field, so an instance with bEnableBW at 0 serializes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CMSCFG_BWList_Info")]
    public class CMSCFG_BWList_Info : IExtensible
    {
        private uint _bEnableBW;
        [ProtoMember(1, IsRequired = false, Name = @"bEnableBW", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bEnableBW
        {
            get { return this._bEnableBW; }
            set { this._bEnableBW = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CMSCFG_BWList_Item")]
    public class CMSCFG_BWList_Item : IExtensible
    {
        /// <summary>
        /// A ulong varint takes one byte for values below 128 and up to ten bytes for the largest
        /// values, because each byte carries seven bits.
        /// </summary>
        private ulong _iBWID;
        [ProtoMember(1, IsRequired = false, Name = @"iBWID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong iBWID
        {
            get { return this._iBWID; }
            set { this._iBWID = value; }
        }
        private uint _bBlack;
        [ProtoMember(2, IsRequired = false, Name = @"bBlack", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bBlack
        {
            get { return this._bBlack; }
            set { this._bBlack = value; }
        }
        private uint _iObjType;
        [ProtoMember(3, IsRequired = false, Name = @"iObjType", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iObjType
        {
            get { return this._iObjType; }
            set { this._iObjType = value; }
        }
        private string _szObjID = "";
        [ProtoMember(4, IsRequired = false, Name = @"szObjID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szObjID
        {
            get { return this._szObjID; }
            set { this._szObjID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Three independent uints under tags 1 to 3. Nothing in the class relates iPosition, iCount
    /// and iBWType to one another, so any combination is carried as given.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CMSCFG_BWList_Filter")]
    public class CMSCFG_BWList_Filter : IExtensible
    {
        private uint _iPosition;
        [ProtoMember(1, IsRequired = false, Name = @"iPosition", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iPosition
        {
            get { return this._iPosition; }
            set { this._iPosition = value; }
        }
        private uint _iCount;
        [ProtoMember(2, IsRequired = false, Name = @"iCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iCount
        {
            get { return this._iCount; }
            set { this._iCount = value; }
        }
        private uint _iBWType;
        [ProtoMember(3, IsRequired = false, Name = @"iBWType", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iBWType
        {
            get { return this._iBWType; }
            set { this._iBWType = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a filter submessage, a uint total, and the repeated item list. iTotalCount is a
    /// separate field and is not derived from pList.Count.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CMSCFG_BWList")]
    public class CMSCFG_BWList : IExtensible
    {
        private CMSCFG_BWList_Filter _filter;
        [ProtoMember(1, IsRequired = false, Name = @"filter", DataFormat = DataFormat.Default), DefaultValue(default(CMSCFG_BWList_Filter))]
        public CMSCFG_BWList_Filter filter
        {
            get { return this._filter; }
            set { this._filter = value; }
        }
        private uint _iTotalCount;
        [ProtoMember(2, IsRequired = false, Name = @"iTotalCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iTotalCount
        {
            get { return this._iTotalCount; }
            set { this._iTotalCount = value; }
        }
        /// <summary>
        /// Readonly and initialised here, so pList is never null. Protobuf-net fills it by adding
        /// items, so deserializing into an instance that already holds items appends to them
        /// instead of replacing them.
        /// </summary>
        private readonly List<CMSCFG_BWList_Item> _pList = new List<CMSCFG_BWList_Item>();

        /// <summary>
        /// A repeated field takes no IsRequired or DefaultValue. Each item is written as its own
        /// tag-3 submessage, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(3, Name = @"pList", DataFormat = DataFormat.Default)]
        public List<CMSCFG_BWList_Item> pList
        {
            get { return this._pList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion Common Define
}
