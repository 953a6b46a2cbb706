/*
 * Holds one record as a protobuf-net message with nineteen numbered members: five strings,
 * thirteen unsigned integers and one repeated list of StorageMedia entries, all optional on the
 * wire. Serialization walks the properties by their ProtoMember numbers and writes each value that
 * differs from its declared default. Reading fills the same properties back and appends list items
 * to the existing collection. Fields the reader does not recognise are kept in the extension
 * object, so a read-modify-write cycle keeps them. No member checks or couples values, so any
 * combination is stored as given.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.NRUConfig
{
    /// <summary>
    /// The contract name matters only for schema output. On the wire a message is identified by
    /// nothing but the field numbers below, so those numbers must not be reused or shifted once
    /// stored data exists.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NRUInfo")]
    [global::System.Serializable]
    public class NRUInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Deserialization creates instances through this parameterless constructor before filling
        /// members, so the field initializers below are the starting values for anything absent in
        /// the input.
        /// </summary>
        public NRUInfo() { }

        /// <summary>
        /// Starts as the empty string, which equals the declared default, so a fresh instance
        /// writes no bytes for this field. A null set through the property is also skipped on write
        /// and reads back as the empty string.
        /// </summary>
        private string _szID = "";

        /// <summary>
        /// Field 1 is a length-delimited string, so its key byte is (1 &lt;&lt; 3) | 2 = 0x0A.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szManufacturer = "";

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szManufacturer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szManufacturer
        {
            get { return _szManufacturer; }
            set { _szManufacturer = value; }
        }
        private string _szSoftwareVersion = "";

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"szSoftwareVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szSoftwareVersion
        {
            get { return _szSoftwareVersion; }
            set { _szSoftwareVersion = value; }
        }
        private string _szHardwareVersion = "";

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"szHardwareVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szHardwareVersion
        {
            get { return _szHardwareVersion; }
            set { _szHardwareVersion = value; }
        }
        private string _szName = "";

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"szName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }
        /// <summary>
        /// Unsigned, so the value never goes negative; zero equals the default and is not written.
        /// </summary>
        private uint _iNoSpaceRule;

        /// <summary>
        /// TwosComplement on a uint is a plain varint. A value of 0 costs nothing, 300 takes two
        /// bytes (0xAC 0x02), and the maximum 4294967295 takes five.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iNoSpaceRule", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iNoSpaceRule
        {
            get { return _iNoSpaceRule; }
            set { _iNoSpaceRule = value; }
        }
        private uint _iReserveRecordDays;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"iReserveRecordDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iReserveRecordDays
        {
            get { return _iReserveRecordDays; }
            set { _iReserveRecordDays = value; }
        }
        private uint _iRecordFileLength;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"iRecordFileLength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iRecordFileLength
        {
            get { return _iRecordFileLength; }
            set { _iRecordFileLength = value; }
        }
        private uint _iReservePicDays;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"iReservePicDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iReservePicDays
        {
            get { return _iReservePicDays; }
            set { _iReservePicDays = value; }
        }
        private uint _iReserveGPSDays;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"iReserveGPSDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iReserveGPSDays
        {
            get { return _iReserveGPSDays; }
            set { _iReserveGPSDays = value; }
        }
        private uint _iOnlineStatus;

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"iOnlineStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }
        /// <summary>
        /// Readonly and created up front, so the list is never null; callers change its contents,
        /// not the reference.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NRUConfig.StorageMedia> _pStorageMedia = new global::System.Collections.Generic.List<NRUConfig.StorageMedia>();

        /// <summary>
        /// Repeated message field 12 writes each StorageMedia as its own length-delimited entry
        /// tagged 12, in list order, and an empty list writes nothing. There is no setter, so
        /// reading appends to this same list: deserializing into an instance that already holds
        /// items keeps them and adds the new ones after.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"pStorageMedia", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NRUConfig.StorageMedia> pStorageMedia
        {
            get { return _pStorageMedia; }
        }

        private uint _iMinSpaceLimit;

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"iMinSpaceLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iMinSpaceLimit
        {
            get { return _iMinSpaceLimit; }
            set { _iMinSpaceLimit = value; }
        }
        /// <summary>
        /// Stored as a uint rather than a bool, so any value from 0 up is accepted; the code puts
        /// no limit on it.
        /// </summary>
        private uint _bAlwaysSaveAllGPS;

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"bAlwaysSaveAllGPS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bAlwaysSaveAllGPS
        {
            get { return _bAlwaysSaveAllGPS; }
            set { _bAlwaysSaveAllGPS = value; }
        }
        private uint _bAutoSaveAVStream;

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"bAutoSaveAVStream", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bAutoSaveAVStream
        {
            get { return _bAutoSaveAVStream; }
            set { _bAutoSaveAVStream = value; }
        }
        private uint _iMaxTransferCount;

        /// <summary>
        /// From field 16 on, the key no longer fits in one byte. (16 &lt;&lt; 3) | 0 = 128 encodes
        /// as 0x80 0x01, so fields 16 to 19 each carry a two-byte key.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"iMaxTransferCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iMaxTransferCount
        {
            get { return _iMaxTransferCount; }
            set { _iMaxTransferCount = value; }
        }
        private uint _iBandwidthLimit;

        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"iBandwidthLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iBandwidthLimit
        {
            get { return _iBandwidthLimit; }
            set { _iBandwidthLimit = value; }
        }
        private uint _iMaxDownloadCount;

        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"iMaxDownloadCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iMaxDownloadCount
        {
            get { return _iMaxDownloadCount; }
            set { _iMaxDownloadCount = value; }
        }
        private uint _iFileFormat;

        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"iFileFormat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iFileFormat
        {
            get { return _iFileFormat; }
            set { _iFileFormat = value; }
        }
        /// <summary>
        /// Holds unknown fields met while reading and stays null until the library asks with
        /// createIfMissing true. Its contents are written back out on the next serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through
        /// IExtensible. It delegates to the library helper, which creates the buffer in place
        /// through the ref when asked and otherwise may return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
