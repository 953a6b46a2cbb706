/*
 * Declares protobuf-net message contracts for search filters and search results: file filters and
 * file records, client and device login logs, operation logs, dialog logs, instant-message records
 * and user-agent records. Each class keeps private backing fields with simple get/set properties
 * and holds no logic, so data flows in only through setters or deserialization and out through
 * getters or serialization. Every member is optional and tagged with a fixed field number; that
 * number, not the declaration order, decides how each value is matched on the wire. Each class
 * also keeps an extension object so that fields it does not declare survive a read-and-rewrite
 * round trip.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace GARNEMEX.Search
{
    /// <summary>
    /// Filter used as search input. Both the protobuf contract and the Serializable attribute
    /// apply, so the class can go through protobuf-net or the runtime's own serialization. Its
    /// members carry tags 1 to 13, and the tags do not follow the property order.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_FileFilter")]
    public class Search_FileFilter : IExtensible
    {
        /// <summary>
        /// Lazily created store for fields read from the wire whose tags this class does not
        /// declare. protobuf-net reaches it through GetExtensionObject at the end of the class and
        /// writes its contents back when serializing.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Each string initializer matches its DefaultValue. A value equal to its default is not
        /// written, and an absent field leaves the initializer in place. Together these make an
        /// omitted field read back as the value it had when it was skipped.
        /// </summary>
        private string _szPUID = "";
        private uint _iChannelIndex;
        /// <summary>
        /// The minimum and maximum sizes are stored independently. Neither setter checks the order
        /// or range of the other value.
        /// </summary>
        private uint _iFileSizeMin;
        private uint _iFileSizeMax;
        private uint _iRecordType;
        private uint _iFileType;
        private uint _iTimeCondition;
        private ulong _iTimeBegin;
        private ulong _iTimeEnd;
        private string _szFileName = "";
        private string _szDesc1 = "";
        private string _szDesc2 = "";
        private string _szUserID = "";
        /// <summary>
        /// The number 1 is the field tag that identifies this value in the encoded bytes. Name only
        /// labels the field for schema tools. Renaming the property is harmless on the wire, but
        /// changing the tag breaks exchange with any peer that still uses the old tag.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"szPUID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szPUID
        {
            get { return _szPUID; }
            set { _szPUID = value; }
        }
        /// <summary>
        /// TwosComplement on an unsigned field gives a plain varint, so small numbers stay short.
        /// For example, 3 encodes in one byte, while 300 encodes as the two bytes 0xAC 0x02. Zero
        /// equals the DefaultValue and is not written at all.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"iChannelIndex", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"iFileSizeMin", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iFileSizeMin
        {
            get { return _iFileSizeMin; }
            set { _iFileSizeMin = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"iFileSizeMax", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iFileSizeMax
        {
            get { return _iFileSizeMax; }
            set { _iFileSizeMax = value; }
        }
        [ProtoMember(5, IsRequired = false, Name = @"iRecordType", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iRecordType
        {
            get { return _iRecordType; }
            set { _iRecordType = value; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"iFileType", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iFileType
        {
            get { return _iFileType; }
            set { _iFileType = value; }
        }
        /// <summary>
        /// This property sits between tags 6 and 7 in the source but uses tag 12. Readers match by
        /// tag, so its position among the properties does not matter. A new member must use a tag
        /// that is still free here, which means 14 or above, not the next number in source order.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name = @"iTimeCondition", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iTimeCondition
        {
            get { return _iTimeCondition; }
            set { _iTimeCondition = value; }
        }
        /// <summary>
        /// A ulong varint takes up to ten bytes, so large time values cost more on the wire than
        /// small ones. A value of 0 equals the default, and a begin or end time of zero is not
        /// sent.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"iTimeBegin", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iTimeBegin
        {
            get { return _iTimeBegin; }
            set { _iTimeBegin = value; }
        }
        /// <summary>
        /// The begin and end values are separate fields with no check that begin is not after end.
        /// Whatever the caller sets is sent unchanged.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"iTimeEnd", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iTimeEnd
        {
            get { return _iTimeEnd; }
            set { _iTimeEnd = value; }
        }
        [ProtoMember(9, IsRequired = false, Name = @"szFileName", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szFileName
        {
            get { return _szFileName; }
            set { _szFileName = value; }
        }
        [ProtoMember(10, IsRequired = false, Name = @"szDesc1", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szDesc1
        {
            get { return _szDesc1; }
            set { _szDesc1 = value; }
        }
        [ProtoMember(11, IsRequired = false, Name = @"szDesc2", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szDesc2
        {
            get { return _szDesc2; }
            set { _szDesc2 = value; }
        }
        /// <summary>
        /// Tag 13 is the highest used in this class, and it is declared last even though tag 12
        /// appears earlier in the source.
        /// </summary>
        [ProtoMember(13, IsRequired = false, Name = @"szUserID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szUserID
        {
            get { return _szUserID; }
            set { _szUserID = value; }
        }
        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net calls to read or create the
        /// unknown-field store. With createIfMissing true, the helper allocates the store into the
        /// ref field on first use. With false, an object that never received unknown fields gets
        /// nothing back.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes one file record in search results. It follows the same pattern as the filter:
    /// optional members with defaults that match their initializers and an extension store. The
    /// tags run 1 to 11, and three of them are declared out of numeric order.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_FileInfo")]
    public class Search_FileInfo : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// The path starts as an empty string, like every string field here, so getters on a fresh
        /// or partly filled object never return null unless a caller assigns null.
        /// </summary>
        private string _szFilePath = "";
        private uint _iRecordType;
        private uint _iFileType;
        private uint _iFileSize;
        private uint _iRecordID;
        private ulong _iTimeBegin;
        private ulong _iTimeEnd;
        private string _szDesc1 = "";
        private string _szDesc2 = "";
        private ulong _iTimeRecord;
        private string _szSourceID = "";
        [ProtoMember(1, IsRequired = false, Name = @"szFilePath", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szFilePath
        {
            get { return _szFilePath; }
            set { _szFilePath = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"iRecordType", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iRecordType
        {
            get { return _iRecordType; }
            set { _iRecordType = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"iFileType", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iFileType
        {
            get { return _iFileType; }
            set { _iFileType = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"iFileSize", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iFileSize
        {
            get { return _iFileSize; }
            set { _iFileSize = value; }
        }
        /// <summary>
        /// Tag 9 is declared between tags 4 and 5. Anyone copying members between classes must keep
        /// each tag with its own property, not renumber by position.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"iRecordID", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iRecordID
        {
            get { return _iRecordID; }
            set { _iRecordID = value; }
        }
        [ProtoMember(5, IsRequired = false, Name = @"iTimeBegin", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iTimeBegin
        {
            get { return _iTimeBegin; }
            set { _iTimeBegin = value; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"iTimeEnd", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iTimeEnd
        {
            get { return _iTimeEnd; }
            set { _iTimeEnd = value; }
        }
        /// <summary>
        /// Tag 10 sits among tags 5 to 8 in the source. Like the other time fields, it is a ulong
        /// varint whose zero value is omitted on write.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"iTimeRecord", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iTimeRecord
        {
            get { return _iTimeRecord; }
            set { _iTimeRecord = value; }
        }
        [ProtoMember(7, IsRequired = false, Name = @"szDesc1", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szDesc1
        {
            get { return _szDesc1; }
            set { _szDesc1 = value; }
        }
        [ProtoMember(8, IsRequired = false, Name = @"szDesc2", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szDesc2
        {
            get { return _szDesc2; }
            set { _szDesc2 = value; }
        }
        /// <summary>
        /// Tag 11 is the last field number in this class, so a new member here needs tag 12 or
        /// higher.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"szSourceID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szSourceID
        {
            get { return _szSourceID; }
            set { _szSourceID = value; }
        }
        /// <summary>
        /// Same extension hook as the filter class, giving this record its own unknown-field store.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Login log entry for the client side. Its tags 1 to 9 follow declaration order. It carries a
    /// user name at tag 2 that the device-side login log lacks, so the two classes share field
    /// names but not field numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_CULoginLog")]
    public class Search_CULoginLog : IExtensible
    {
        private IExtension extensionObject;
        private string _szCUID = "";
        private string _szUserName = "";
        private string _szIP = "";
        /// <summary>
        /// Port numbers are held as uint, so a value above 65535 can be set and sent. Nothing here
        /// narrows the range.
        /// </summary>
        private uint _iPort;
        private uint _iApplierId;
        private ulong _iOnlineTime;
        private ulong _iOfflineTime;
        /// <summary>
        /// Both durations are uint fields set by the caller. Nothing in this class computes them
        /// from the online and offline times, so they can disagree with those times.
        /// </summary>
        private uint _iDuration;
        private uint _iTotalDuration;
        /// <summary>
        /// Tag 1 for the identifier string; the empty default means an unset identifier is not
        /// written at all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"szCUID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szCUID
        {
            get { return _szCUID; }
            set { _szCUID = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"szUserName", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"szIP", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szIP
        {
            get { return _szIP; }
            set { _szIP = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"iPort", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iPort
        {
            get { return _iPort; }
            set { _iPort = value; }
        }
        [ProtoMember(5, IsRequired = false, Name = @"iApplierId", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iApplierId
        {
            get { return _iApplierId; }
            set { _iApplierId = value; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"iOnlineTime", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iOnlineTime
        {
            get { return _iOnlineTime; }
            set { _iOnlineTime = value; }
        }
        [ProtoMember(7, IsRequired = false, Name = @"iOfflineTime", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iOfflineTime
        {
            get { return _iOfflineTime; }
            set { _iOfflineTime = value; }
        }
        [ProtoMember(8, IsRequired = false, Name = @"iDuration", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iDuration
        {
            get { return _iDuration; }
            set { _iDuration = value; }
        }
        [ProtoMember(9, IsRequired = false, Name = @"iTotalDuration", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iTotalDuration
        {
            get { return _iTotalDuration; }
            set { _iTotalDuration = value; }
        }
        /// <summary>
        /// Extension hook identical to the other contracts, pointing at this class's own store.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Login log entry for the device side. Without a user name, every later field sits one tag
    /// lower than in the client-side class. For example, the IP is tag 2 here and tag 3 there, so
    /// bytes written as one type do not read correctly as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_PULoginLog")]
    public class Search_PULoginLog : IExtensible
    {
        private IExtension extensionObject;
        private string _szPUID = "";
        private string _szIP = "";
        private uint _iPort;
        private uint _iApplierId;
        private ulong _iOnlineTime;
        private ulong _iOfflineTime;
        private uint _iDuration;
        private uint _iTotalDuration;
        [ProtoMember(1, IsRequired = false, Name = @"szPUID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szPUID
        {
            get { return _szPUID; }
            set { _szPUID = value; }
        }
        /// <summary>
        /// Tag 2 here carries the IP; in the client-side login class tag 2 is the user name.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"szIP", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szIP
        {
            get { return _szIP; }
            set { _szIP = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"iPort", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iPort
        {
            get { return _iPort; }
            set { _iPort = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"iApplierId", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iApplierId
        {
            get { return _iApplierId; }
            set { _iApplierId = value; }
        }
        /// <summary>
        /// Online and offline times use ulong varints like every time field in this document, and a
        /// zero value is not written.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"iOnlineTime", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iOnlineTime
        {
            get { return _iOnlineTime; }
            set { _iOnlineTime = value; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"iOfflineTime", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iOfflineTime
        {
            get { return _iOfflineTime; }
            set { _iOfflineTime = value; }
        }
        [ProtoMember(7, IsRequired = false, Name = @"iDuration", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iDuration
        {
            get { return _iDuration; }
            set { _iDuration = value; }
        }
        /// <summary>
        /// Tag 8 is the last field number here, one lower than the matching total-duration field in
        /// the client-side class.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"iTotalDuration", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iTotalDuration
        {
            get { return _iTotalDuration; }
            set { _iTotalDuration = value; }
        }
        /// <summary>
        /// Extension hook, the same as in the other classes.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Operation log entry. The method and sub-method codes come first, then source, user, target
    /// and timing fields, with tags 1 to 11 in declaration order.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_OperateLog")]
    public class Search_OperateLog : IExtensible
    {
        private IExtension extensionObject;
        private uint _iMethod;
        private uint _iSubMethod;
        private string _szSourceID = "";
        private string _szUserName = "";
        private uint _iApplierId;
        private string _szTargetID = "";
        private uint _iTargetIndex;
        private ulong _iOperateTime;
        private ulong _iTimeEnd;
        private uint _iResult;
        private string _szDescription = "";
        /// <summary>
        /// The method code is an unsigned varint. A method value of 0 equals the default, so it is
        /// not written, and a reader cannot tell it from an absent field.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"iMethod", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iMethod
        {
            get { return _iMethod; }
            set { _iMethod = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"iSubMethod", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iSubMethod
        {
            get { return _iSubMethod; }
            set { _iSubMethod = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"szSourceID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szSourceID
        {
            get { return _szSourceID; }
            set { _szSourceID = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"szUserName", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }
        [ProtoMember(5, IsRequired = false, Name = @"iApplierId", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iApplierId
        {
            get { return _iApplierId; }
            set { _iApplierId = value; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"szTargetID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szTargetID
        {
            get { return _szTargetID; }
            set { _szTargetID = value; }
        }
        /// <summary>
        /// The target index goes with the target identifier above it, but the two are separate
        /// fields. Either one can be set without the other.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"iTargetIndex", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iTargetIndex
        {
            get { return _iTargetIndex; }
            set { _iTargetIndex = value; }
        }
        /// <summary>
        /// The operation time and the end time are independent ulong fields. No duration is derived
        /// from them here.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"iOperateTime", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iOperateTime
        {
            get { return _iOperateTime; }
            set { _iOperateTime = value; }
        }
        [ProtoMember(9, IsRequired = false, Name = @"iTimeEnd", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iTimeEnd
        {
            get { return _iTimeEnd; }
            set { _iTimeEnd = value; }
        }
        /// <summary>
        /// The result code travels as an unsigned varint. A result of 0 is omitted on write and
        /// reads back as 0 through the initializer.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"iResult", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }
        [ProtoMember(11, IsRequired = false, Name = @"szDescription", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szDescription
        {
            get { return _szDescription; }
            set { _szDescription = value; }
        }
        /// <summary>
        /// Extension hook, the same as in the other classes.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Dialog log entry with tags 1 to 10 in declaration order. It pairs a device identifier and
    /// channel with the opening user and holds open and close times plus two caller-supplied
    /// durations.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_DialogLog")]
    public class Search_DialogLog : IExtensible
    {
        private IExtension extensionObject;
        private string _szPUID = "";
        private uint _iChannelIndex;
        private uint _iMediaDir;
        private string _szSourceID = "";
        private string _szUserName = "";
        private uint _iApplierId;
        private ulong _iOpenTime;
        private ulong _iCloseTime;
        private uint _iDuration;
        private uint _iCUPUDuration;
        [ProtoMember(1, IsRequired = false, Name = @"szPUID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szPUID
        {
            get { return _szPUID; }
            set { _szPUID = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"iChannelIndex", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }
        /// <summary>
        /// The media direction is stored as a raw unsigned number. This class gives its values no
        /// names and does not check them.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"iMediaDir", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iMediaDir
        {
            get { return _iMediaDir; }
            set { _iMediaDir = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"szSourceID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szSourceID
        {
            get { return _szSourceID; }
            set { _szSourceID = value; }
        }
        [ProtoMember(5, IsRequired = false, Name = @"szUserName", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"iApplierId", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iApplierId
        {
            get { return _iApplierId; }
            set { _iApplierId = value; }
        }
        /// <summary>
        /// The open and close times are independent ulong fields. The durations below are not
        /// computed from them.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"iOpenTime", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iOpenTime
        {
            get { return _iOpenTime; }
            set { _iOpenTime = value; }
        }
        [ProtoMember(8, IsRequired = false, Name = @"iCloseTime", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(ulong), "0")]
        public ulong iCloseTime
        {
            get { return _iCloseTime; }
            set { _iCloseTime = value; }
        }
        [ProtoMember(9, IsRequired = false, Name = @"iDuration", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iDuration
        {
            get { return _iDuration; }
            set { _iDuration = value; }
        }
        /// <summary>
        /// Second duration field at tag 10. Like iDuration, it is uint, so it cannot hold more than
        /// 4294967295 units.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"iCUPUDuration", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iCUPUDuration
        {
            get { return _iCUPUDuration; }
            set { _iCUPUDuration = value; }
        }
        /// <summary>
        /// Extension hook, the same as in the other classes.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Instant-message search record. It holds sender, conference and receiver identifiers, numeric
    /// message flags, and a nested message object at tag 8. Tag 8 is declared after tag 9.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_IMMsg")]
    public class Search_IMMsg : IExtensible
    {
        private IExtension extensionObject;
        private string _szSendDevID = "";
        private string _szSendUserID = "";
        private string _szConfID = "";
        private string _szRecvDevID = "";
        private string _szRecvUserID = "";
        private uint _iMsgId;
        /// <summary>
        /// A plain unsigned number, not a bool. Any non-zero value can be stored, and zero is
        /// omitted on write.
        /// </summary>
        private uint _iHasBeenRecv;
        private uint _iCombMsgOrder;
        /// <summary>
        /// The nested message starts as null, unlike the string fields, which start as empty
        /// strings. Code that reads stMsg after deserialization must handle null when tag 8 was
        /// absent.
        /// </summary>
        private IM_Msg _stMsg = null;
        [ProtoMember(1, IsRequired = false, Name = @"szSendDevID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szSendDevID
        {
            get { return _szSendDevID; }
            set { _szSendDevID = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"szSendUserID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szSendUserID
        {
            get { return _szSendUserID; }
            set { _szSendUserID = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"szConfID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szConfID
        {
            get { return _szConfID; }
            set { _szConfID = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"szRecvDevID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szRecvDevID
        {
            get { return _szRecvDevID; }
            set { _szRecvDevID = value; }
        }
        [ProtoMember(5, IsRequired = false, Name = @"szRecvUserID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szRecvUserID
        {
            get { return _szRecvUserID; }
            set { _szRecvUserID = value; }
        }
        [ProtoMember(6, IsRequired = false, Name = @"iMsgId", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iMsgId
        {
            get { return _iMsgId; }
            set { _iMsgId = value; }
        }
        [ProtoMember(7, IsRequired = false, Name = @"iHasBeenRecv", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iHasBeenRecv
        {
            get { return _iHasBeenRecv; }
            set { _iHasBeenRecv = value; }
        }
        /// <summary>
        /// Tag 9 appears in the source before tag 8. Encoders and decoders still match each value
        /// by tag, so swapping the declaration order changes nothing on the wire.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"iCombMsgOrder", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iCombMsgOrder
        {
            get { return _iCombMsgOrder; }
            set { _iCombMsgOrder = value; }
        }

        /// <summary>
        /// The DefaultValue of null matches the field initializer, so an unset message is left out
        /// when writing and stays null after reading.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"stMsg", DataFormat = DataFormat.Default), DefaultValue(null)]
        public IM_Msg stMsg
        {
            get { return _stMsg; }
            set { _stMsg = value; }
        }
        /// <summary>
        /// Extension hook, the same as in the other classes.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// User-agent record with device and user identifiers and names plus an applier id, tagged 1 to
    /// 5 in declaration order.
    /// </summary>
    [Serializable, ProtoContract(Name = "Search_UAInfo")]
    public class Search_UAInfo : IExtensible
    {
        private IExtension extensionObject;
        private string _szDevID = "";
        private string _szDevName = "";
        private string _szUserID = "";
        private string _szUserName = "";
        private uint _iApplierID;
        [ProtoMember(1, IsRequired = false, Name = @"szDevID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szDevID
        {
            get { return _szDevID; }
            set { _szDevID = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"szDevName", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szDevName
        {
            get { return _szDevName; }
            set { _szDevName = value; }
        }
        [ProtoMember(3, IsRequired = false, Name = @"szUserID", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szUserID
        {
            get { return _szUserID; }
            set { _szUserID = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"szUserName", DataFormat = DataFormat.Default), DefaultValue("")]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }
        /// <summary>
        /// Both the property and its schema name spell the id with a capital D, unlike the
        /// iApplierId members of the other classes. Only tag 5 identifies it on the wire, so the
        /// spelling affects code and schema tools, not the encoded bytes.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"iApplierID", DataFormat = DataFormat.TwosComplement), DefaultValue(typeof(uint), "0")]
        public uint iApplierID
        {
            get { return _iApplierID; }
            set { _iApplierID = value; }
        }
        /// <summary>
        /// Extension hook matching the other contracts. This is the last member of the last class
        /// in the namespace.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }
}
