/*
 * Holds one protobuf-net message of two unsigned numbers and four strings, read and written by tag
 * number through the properties below. Fields the contract does not know are kept in the extension
 * object and written back out.
 */
namespace GARNEMEX.UserConfig
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [Serializable, ProtoContract(Name="Kickout")]
    public class Kickout : IExtensible
    {
        private uint _iReason;
        private uint _iTargetApplierID;
        private IExtension extensionObject;
        /// <summary>
        /// Every string starts as "" to match its DefaultValue(""), so empty strings are left off
        /// the wire and absent ones read back as "" rather than null.
        /// </summary>
        private string _szTargetId = "";
        private string _szDevID = "";
        private string _szSourceId = "";
        private string _szAddr = "";

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tags interleave numbers and strings: iReason 1, szTargetId 2, szDevID 3,
        /// iTargetApplierID 4, szSourceId 5, szAddr 6. Bytes follow these numbers, not the
        /// declaration order, and a uint left at 0 is omitted.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="iReason", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iReason
        {
            get
            {
                return this._iReason;
            }
            set
            {
                this._iReason = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="iTargetApplierID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint iTargetApplierID
        {
            get
            {
                return this._iTargetApplierID;
            }
            set
            {
                this._iTargetApplierID = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="szAddr", DataFormat=DataFormat.Default), DefaultValue("")]
        public string szAddr
        {
            get
            {
                return this._szAddr;
            }
            set
            {
                this._szAddr = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="szDevID", DataFormat=DataFormat.Default), DefaultValue("")]
        public string szDevID
        {
            get
            {
                return this._szDevID;
            }
            set
            {
                this._szDevID = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="szSourceId", DataFormat=DataFormat.Default), DefaultValue("")]
        public string szSourceId
        {
            get
            {
                return this._szSourceId;
            }
            set
            {
                this._szSourceId = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="szTargetId", DataFormat=DataFormat.Default), DefaultValue("")]
        public string szTargetId
        {
            get
            {
                return this._szTargetId;
            }
            set
            {
                this._szTargetId = value;
            }
        }
    }
}
