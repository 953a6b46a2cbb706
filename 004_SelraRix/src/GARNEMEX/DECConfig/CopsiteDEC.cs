/*
 * Protobuf-net message contracts for decoder setup: per-decode-channel parameters, display status,
 * display parameters, and a set of timing and retry options. The classes carry no behaviour;
 * values reach a peer and come back only through serialization keyed by each ProtoMember tag.
 * DisplayParam nests a DisplayStatus and an ImageSize as submessages and carries repeated uint
 * lists, and DecoderParam carries a repeated DataChanInfo list. Every class keeps an extension
 * object, so unknown tags read from the stream are written back out unchanged.
 */
using GARNEMEX.PUConfig;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.DECConfig
{
    #region CopsiteDEC
    /// <summary>
    /// Four uint fields, a repeated DataChanInfo field under tag 5, and a final uint under tag 6.
    /// Scalar fields at 0 are omitted on write.
    /// </summary>
    [Serializable, ProtoContract(Name = "DecoderParam")]
    public class DecoderParam : IExtensible
    {
        private uint _iDecChanIndex;
        [ProtoMember(1, IsRequired = false, Name = @"iDecChanIndex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDecChanIndex
        {
            get { return this._iDecChanIndex; }
            set { this._iDecChanIndex = value; }
        }
        private uint _bDecodeEnable;
        [ProtoMember(2, IsRequired = false, Name = @"bDecodeEnable", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bDecodeEnable
        {
            get { return this._bDecodeEnable; }
            set { this._bDecodeEnable = value; }
        }
        private uint _iPoolTime;
        [ProtoMember(3, IsRequired = false, Name = @"iPoolTime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iPoolTime
        {
            get { return this._iPoolTime; }
            set { this._iPoolTime = value; }
        }
        private uint _iDataChanMaxCount;
        [ProtoMember(4, IsRequired = false, Name = @"iDataChanMaxCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDataChanMaxCount
        {
            get { return this._iDataChanMaxCount; }
            set { this._iDataChanMaxCount = value; }
        }
        /// <summary>
        /// Readonly with no setter, so it is never null. Deserialization adds each tag-5 submessage
        /// to the existing list, which means reading into a reused instance keeps the old entries.
        /// </summary>
        private readonly List<DataChanInfo> _pDataChanInfo = new List<DataChanInfo>();

        [ProtoMember(5, Name = @"pDataChanInfo", DataFormat = DataFormat.Default)]
        public List<DataChanInfo> pDataChanInfo
        {
            get { return this._pDataChanInfo; }
        }

        /// <summary>
        /// Declared after the list but bound to tag 6. The tag, not the declaration position,
        /// decides how a reader matches this field.
        /// </summary>
        private uint _iDecodeStatus;
        [ProtoMember(6, IsRequired = false, Name = @"iDecodeStatus", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDecodeStatus
        {
            get { return this._iDecodeStatus; }
            set { this._iDecodeStatus = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Four uints, a repeated uint list under tag 5, and another uint under tag 6. It is embedded
    /// in DisplayParam as stStatus.
    /// </summary>
    [Serializable, ProtoContract(Name = @"DisplayStatus")]
    public class DisplayStatus : IExtensible
    {
        private uint _iDispStatus;
        [ProtoMember(1, IsRequired = false, Name = @"iDispStatus", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDispStatus
        {
            get { return this._iDispStatus; }
            set { this._iDispStatus = value; }
        }
        private uint _iDispFormat;
        [ProtoMember(2, IsRequired = false, Name = @"iDispFormat", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDispFormat
        {
            get { return this._iDispFormat; }
            set { this._iDispFormat = value; }
        }
        private uint _iVideoFormat;
        [ProtoMember(3, IsRequired = false, Name = @"iVideoFormat", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iVideoFormat
        {
            get { return this._iVideoFormat; }
            set { this._iVideoFormat = value; }
        }
        private uint _iWindowMode;
        [ProtoMember(4, IsRequired = false, Name = @"iWindowMode", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iWindowMode
        {
            get { return this._iWindowMode; }
            set { this._iWindowMode = value; }
        }

        private readonly List<uint> _iFpsDisp = new List<uint>();

        /// <summary>
        /// The list is not packed, so each element gets its own key. For example, the values 1, 2
        /// and 3 are written as 28 01 28 02 28 03, six bytes in total.
        /// </summary>
        [ProtoMember(5, Name = @"iFpsDisp", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iFpsDisp
        {
            get { return this._iFpsDisp; }
        }

        private uint _bFullScreenMode;
        [ProtoMember(6, IsRequired = false, Name = @"bFullScreenMode", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bFullScreenMode
        {
            get { return this._bFullScreenMode; }
            set { this._bFullScreenMode = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The largest contract here, with scalar uints, an ImageSize submessage, two repeated uint
    /// lists, and a DisplayStatus submessage under tags 1 to 11.
    /// </summary>
    [Serializable, ProtoContract(Name = @"DisplayParam")]
    public class DisplayParam : IExtensible
    {
        private uint _iDispChanIndex;
        [ProtoMember(1, IsRequired = false, Name = @"iDispChanIndex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDispChanIndex
        {
            get { return this._iDispChanIndex; }
            set { this._iDispChanIndex = value; }
        }
        private uint _iAudioWindowIdx;
        [ProtoMember(2, IsRequired = false, Name = @"iAudioWindowIdx", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iAudioWindowIdx
        {
            get { return this._iAudioWindowIdx; }
            set { this._iAudioWindowIdx = value; }
        }
        private uint _iPlaybackVolume;
        [ProtoMember(3, IsRequired = false, Name = @"iPlaybackVolume", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iPlaybackVolume
        {
            get { return this._iPlaybackVolume; }
            set { this._iPlaybackVolume = value; }
        }
        private uint _iFullWindowIdx;
        [ProtoMember(4, IsRequired = false, Name = @"iFullWindowIdx", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iFullWindowIdx
        {
            get { return this._iFullWindowIdx; }
            set { this._iFullWindowIdx = value; }
        }
        private uint _iDispFormatSup;
        [ProtoMember(5, IsRequired = false, Name = @"iDispFormatSup", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDispFormatSup
        {
            get { return this._iDispFormatSup; }
            set { this._iDispFormatSup = value; }
        }
        private ImageSize _stResolution;
        /// <summary>
        /// The type is spelled out in full but resolves to the same ImageSize as the backing field.
        /// The default is null, and a stream without tag 6 leaves it null.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"stResolution", DataFormat = DataFormat.Default), DefaultValue(default(ImageSize))]
        public GARNEMEX.PUConfig.ImageSize stResolution
        {
            get { return this._stResolution; }
            set { this._stResolution = value; }
        }
        private uint _iVideoFormat;
        [ProtoMember(7, IsRequired = false, Name = @"iVideoFormat", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iVideoFormat
        {
            get { return this._iVideoFormat; }
            set { this._iVideoFormat = value; }
        }
        private readonly List<uint> _iWindowModeSup = new List<uint>();

        /// <summary>
        /// Repeated uints under tag 8 are encoded one key per element, in the same way as
        /// DisplayStatus.iFpsDisp. An empty list produces no bytes.
        /// </summary>
        [ProtoMember(8, Name = @"iWindowModeSup", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iWindowModeSup
        {
            get { return this._iWindowModeSup; }
        }

        private uint _iWindowMode;
        [ProtoMember(9, IsRequired = false, Name = @"iWindowMode", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iWindowMode
        {
            get { return this._iWindowMode; }
            set { this._iWindowMode = value; }
        }

        /// <summary>
        /// This is a uint list under tag 10, while DecoderParam has a scalar uint of the same name
        /// under tag 1. Tags are scoped per message, so the two do not clash on the wire.
        /// </summary>
        private readonly List<uint> _iDecChanIndex = new List<uint>();

        [ProtoMember(10, Name = @"iDecChanIndex", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iDecChanIndex
        {
            get { return this._iDecChanIndex; }
        }

        private DisplayStatus _stStatus;
        /// <summary>
        /// A null stStatus is not written, and readers get null when tag 11 is missing.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"stStatus", DataFormat = DataFormat.Default), DefaultValue(default(DisplayStatus))]
        public DisplayStatus stStatus
        {
            get { return this._stStatus; }
            set { this._stStatus = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Nine uint fields under tags 1 to 9, all defaulting to 0. A freshly constructed instance
    /// therefore serializes to an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Options")]
    public class Options : IExtensible
    {
        private uint _iTimeOut;
        [ProtoMember(1, IsRequired = false, Name = @"iTimeOut", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iTimeOut
        {
            get { return this._iTimeOut; }
            set { this._iTimeOut = value; }
        }
        private uint _iSMSRetryCount;
        [ProtoMember(2, IsRequired = false, Name = @"iSMSRetryCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iSMSRetryCount
        {
            get { return this._iSMSRetryCount; }
            set { this._iSMSRetryCount = value; }
        }
        private uint _iChanRetryCount;
        [ProtoMember(3, IsRequired = false, Name = @"iChanRetryCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iChanRetryCount
        {
            get { return this._iChanRetryCount; }
            set { this._iChanRetryCount = value; }
        }
        private uint _iRetryDelay;
        [ProtoMember(4, IsRequired = false, Name = @"iRetryDelay", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iRetryDelay
        {
            get { return this._iRetryDelay; }
            set { this._iRetryDelay = value; }
        }
        private uint _iCaptureVolume;
        [ProtoMember(5, IsRequired = false, Name = @"iCaptureVolume", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iCaptureVolume
        {
            get { return this._iCaptureVolume; }
            set { this._iCaptureVolume = value; }
        }
        private uint _bOSD;
        [ProtoMember(6, IsRequired = false, Name = @"bOSD", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bOSD
        {
            get { return this._bOSD; }
            set { this._bOSD = value; }
        }
        /// <summary>
        /// iDelayMax and iDelayMin are separate fields under tags 7 and 8. Nothing in this class
        /// compares them, so any pair of values is carried as given.
        /// </summary>
        private uint _iDelayMax;
        [ProtoMember(7, IsRequired = false, Name = @"iDelayMax", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDelayMax
        {
            get { return this._iDelayMax; }
            set { this._iDelayMax = value; }
        }
        private uint _iDelayMin;
        [ProtoMember(8, IsRequired = false, Name = @"iDelayMin", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDelayMin
        {
            get { return this._iDelayMin; }
            set { this._iDelayMin = value; }
        }
        private uint _iDelayVsSmooth;
        [ProtoMember(9, IsRequired = false, Name = @"iDelayVsSmooth", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint iDelayVsSmooth
        {
            get { return this._iDelayVsSmooth; }
            set { this._iDelayVsSmooth = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion CopsiteDEC
}
