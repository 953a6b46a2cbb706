/*
 * Describes one device for protobuf-net: identity strings, a product type, a list of language
 * codes, many unsigned capability counts, a signed position and a Bluetooth address. Only szID
 * (tag 1) and iPUType (tag 5) are marked required. The rest are optional and left off the wire
 * when they equal their DefaultValue. Tag numbers don't follow declaration order, with
 * szManufacturer at 25 between tags 1 and 2, but the wire form depends only on the numbers.
 * Unknown incoming fields are held in an extension object and sent again on serialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = "DeviceInfo")]
    public class DeviceInfo : IExtensible
    {
        /// <summary>
        /// Has no initializer, so it stays null until it is set or read from tag 1.
        /// </summary>
        private string _szID;

        /// <summary>
        /// Because this is required, protobuf-net writes tag 1 whenever a value is set, even an
        /// empty string, instead of skipping it as a default.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "szID", DataFormat = DataFormat.Default)]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }

        /// <summary>
        /// Declared among the first members but carries tag 25. Reordering declarations is
        /// harmless; renumbering the tag is not, since peers decode by number.
        /// </summary>
        private string _szManufacturer = "";

        [ProtoMember(25, IsRequired = false, Name = "szManufacturer", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szManufacturer
        {
            get { return _szManufacturer; }
            set { _szManufacturer = value; }
        }

        /// <summary>
        /// The string "NULL" is both the initial value and the DefaultValue. A product name equal
        /// to "NULL" is never written, and a reader missing tag 2 gets "NULL" back, not null or an
        /// empty string. Tags 3 and 4 below follow the same rule.
        /// </summary>
        private string _szProductName = "NULL";

        [ProtoMember(2, IsRequired = false, Name = "szProductName", DataFormat = DataFormat.Default)]
        [DefaultValue("NULL")]
        public string szProductName
        {
            get { return _szProductName; }
            set { _szProductName = value; }
        }

        private string _szSoftwareVersion = "NULL";

        [ProtoMember(3, IsRequired = false, Name = "szSoftwareVersion", DataFormat = DataFormat.Default)]
        [DefaultValue("NULL")]
        public string szSoftwareVersion
        {
            get { return _szSoftwareVersion; }
            set { _szSoftwareVersion = value; }
        }

        private string _szHardwareVersion = "NULL";

        [ProtoMember(4, IsRequired = false, Name = "szHardwareVersion", DataFormat = DataFormat.Default)]
        [DefaultValue("NULL")]
        public string szHardwareVersion
        {
            get { return _szHardwareVersion; }
            set { _szHardwareVersion = value; }
        }

        /// <summary>
        /// Required with no DefaultValue, so tag 5 is written even when the type is 0.
        /// </summary>
        private uint _iPUType;

        [ProtoMember(5, IsRequired = true, Name = "iPUType", DataFormat = DataFormat.TwosComplement)]
        public uint iPUType
        {
            get { return _iPUType; }
            set { _iPUType = value; }
        }

        /// <summary>
        /// Repeated tag 6 without packing, so each entry is its own tag-and-varint pair. The list
        /// is get-only, so protobuf-net appends decoded values to it; duplicates are kept in
        /// arrival order.
        /// </summary>
        private readonly List<uint> _iLanguage = new List<uint>();

        [ProtoMember(6, Name = "iLanguage", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iLanguage
        {
            get { return _iLanguage; }
        }

        private uint _iLanguageIndex = (uint)0;

        /// <summary>
        /// Nothing here ties this index to the length of iLanguage. A value of 0 is not written,
        /// whether or not the list is empty.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = "iLanguageIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iLanguageIndex
        {
            get { return _iLanguageIndex; }
            set { _iLanguageIndex = value; }
        }

        private string _szName = "";

        [ProtoMember(8, IsRequired = false, Name = "szName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szName
        {
            get { return _szName; }
            set { _szName = value; }
        }

        /// <summary>
        /// Every count from tag 9 to tag 24 follows one pattern: a uint with initial value 0 and
        /// DefaultValue 0. A device reporting none of an item sends nothing for it, and the reader
        /// sees 0.
        /// </summary>
        private uint _iWIFICount = (uint)0;

        [ProtoMember(9, IsRequired = false, Name = "iWIFICount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iWIFICount
        {
            get { return _iWIFICount; }
            set { _iWIFICount = value; }
        }

        private uint _iRadioCount = (uint)0;

        [ProtoMember(10, IsRequired = false, Name = "iRadioCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iRadioCount
        {
            get { return _iRadioCount; }
            set { _iRadioCount = value; }
        }

        private uint _iChannelCount = (uint)0;

        [ProtoMember(11, IsRequired = false, Name = "iChannelCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iChannelCount
        {
            get { return _iChannelCount; }
            set { _iChannelCount = value; }
        }

        private uint _iVideoInCount = (uint)0;

        [ProtoMember(12, IsRequired = false, Name = "iVideoInCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iVideoInCount
        {
            get { return _iVideoInCount; }
            set { _iVideoInCount = value; }
        }

        private uint _iAudioInCount = (uint)0;

        [ProtoMember(13, IsRequired = false, Name = "iAudioInCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAudioInCount
        {
            get { return _iAudioInCount; }
            set { _iAudioInCount = value; }
        }

        private uint _iAudioOutCount = (uint)0;

        [ProtoMember(14, IsRequired = false, Name = "iAudioOutCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAudioOutCount
        {
            get { return _iAudioOutCount; }
            set { _iAudioOutCount = value; }
        }

        private uint _iPTZCount = (uint)0;

        [ProtoMember(15, IsRequired = false, Name = "iPTZCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iPTZCount
        {
            get { return _iPTZCount; }
            set { _iPTZCount = value; }
        }

        private uint _iSerialPortCount = (uint)0;

        [ProtoMember(16, IsRequired = false, Name = "iSerialPortCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iSerialPortCount
        {
            get { return _iSerialPortCount; }
            set { _iSerialPortCount = value; }
        }

        private uint _iAlertInCount = (uint)0;

        [ProtoMember(17, IsRequired = false, Name = "iAlertInCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAlertInCount
        {
            get { return _iAlertInCount; }
            set { _iAlertInCount = value; }
        }

        private uint _iAlertOutCount = (uint)0;

        [ProtoMember(18, IsRequired = false, Name = "iAlertOutCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAlertOutCount
        {
            get { return _iAlertOutCount; }
            set { _iAlertOutCount = value; }
        }

        private uint _iStorageCount = (uint)0;

        [ProtoMember(19, IsRequired = false, Name = "iStorageCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iStorageCount
        {
            get { return _iStorageCount; }
            set { _iStorageCount = value; }
        }

        private uint _iGPSCount = (uint)0;

        [ProtoMember(20, IsRequired = false, Name = "iGPSCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iGPSCount
        {
            get { return _iGPSCount; }
            set { _iGPSCount = value; }
        }

        /// <summary>
        /// Stored as a uint rather than a bool, so any non-zero value survives the round trip
        /// unchanged. Only 0 is omitted.
        /// </summary>
        private uint _bSupportSMS = (uint)0;

        [ProtoMember(21, IsRequired = false, Name = "bSupportSMS", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint bSupportSMS
        {
            get { return _bSupportSMS; }
            set { _bSupportSMS = value; }
        }

        private uint _iPresetCount = (uint)0;

        [ProtoMember(22, IsRequired = false, Name = "iPresetCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iPresetCount
        {
            get { return _iPresetCount; }
            set { _iPresetCount = value; }
        }

        private uint _iCruiseCount = (uint)0;

        [ProtoMember(23, IsRequired = false, Name = "iCruiseCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iCruiseCount
        {
            get { return _iCruiseCount; }
            set { _iCruiseCount = value; }
        }

        /// <summary>
        /// This is tag 24, the last of the count block; tag 25 is szManufacturer above, and the
        /// position fields continue at 26.
        /// </summary>
        private uint _iAlarmLinkActionCount = (uint)0;

        [ProtoMember(24, IsRequired = false, Name = "iAlarmLinkActionCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAlarmLinkActionCount
        {
            get { return _iAlarmLinkActionCount; }
            set { _iAlarmLinkActionCount = value; }
        }



        /// <summary>
        /// A signed int under TwosComplement is sign-extended to 64 bits before varint encoding.
        /// For example, -1 takes ten bytes on the wire while 1 takes one. Zero is omitted, as for
        /// iLatitude.
        /// </summary>
        private int _iLongitude = 0;

        [ProtoMember(26, IsRequired = false, Name = "iLongitude", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int iLongitude
        {
            get { return _iLongitude; }
            set { _iLongitude = value; }
        }


        private int _iLatitude = 0;

        [ProtoMember(27, IsRequired = false, Name = "iLatitude", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int iLatitude
        {
            get { return _iLatitude; }
            set { _iLatitude = value; }
        }

        /// <summary>
        /// The empty string is the default, so an unset address costs nothing on the wire; a null
        /// address also writes nothing.
        /// </summary>
        private string _szBluetoothAddr = "";

        [ProtoMember(28, IsRequired = false, Name = "szBluetoothAddr", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szBluetoothAddr
        {
            get { return _szBluetoothAddr; }
            set { _szBluetoothAddr = value; }
        }



        private IExtension extensionObject;

        /// <summary>
        /// Same lazy extension store as the other contracts: it is created only when
        /// createIfMissing is true and otherwise may return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
