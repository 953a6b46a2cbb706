/*
 * Holds one alert input's settings as a protobuf-net message, with plain fields behind properties
 * whose ProtoMember tags fix the wire layout. Scalar members default to 0 or an empty string, and
 * nested members default to null. Because IsRequired is false, a member equal to its default is
 * left off the wire. Unknown tags read from a stream are kept in the extension object, so they are
 * written back on the next save.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"AlertIn")]
    public class AlertIn : IExtensible
    {
        /// <summary>
        /// Starts as "" so that an instance built by the default constructor, including one created
        /// during deserialization, reads szName as "" rather than null when tag 10 is absent.
        /// </summary>
        private string _szName = "";
        private uint _iMode;
        private uint _iStatus;
        private uint _iAlertCount;
        /// <summary>
        /// Nested message fields start null and stay null when their tag is missing from the
        /// stream, so readers must check for null before dereferencing any st-prefixed member.
        /// </summary>
        private WallTime _stBeginCount;
        private WeekTimeSlice _stWeek;
        private uint _iAlertInType;
        private AlertIn_Normal _stNormal;
        private AlertIn_Temperature _stTemperature;
        private AlertIn_Voltage _stVoltage;
        private uint _iHardwareType;
        private SerialPort _st485;
        private RS232 _stRS232;
        /// <summary>
        /// Created on demand to hold fields this contract does not know; see the explicit
        /// IExtensible implementation below.
        /// </summary>
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"iMode", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iMode
        {
            get => _iMode;
            set => _iMode = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"iStatus", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iStatus
        {
            get => _iStatus;
            set => _iStatus = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"iAlertCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iAlertCount
        {
            get => _iAlertCount;
            set => _iAlertCount = value;
        }

        /// <summary>
        /// Tag 10 sits between tags 3 and 4 in the source. protobuf-net writes members in tag
        /// order, so moving this property changes nothing on the wire, while changing the number
        /// breaks compatibility with data already stored or sent.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"szName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szName
        {
            get => _szName;
            set => _szName = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"stBeginCount", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public WallTime stBeginCount
        {
            get => _stBeginCount;
            set => _stBeginCount = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"stWeek", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public WeekTimeSlice stWeek
        {
            get => _stWeek;
            set => _stWeek = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"iAlertInType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iAlertInType
        {
            get => _iAlertInType;
            set => _iAlertInType = value;
        }

        [ProtoMember(7, IsRequired = false, Name = @"stNormal", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public AlertIn_Normal stNormal
        {
            get => _stNormal;
            set => _stNormal = value;
        }

        [ProtoMember(8, IsRequired = false, Name = @"stTemperature", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public AlertIn_Temperature stTemperature
        {
            get => _stTemperature;
            set => _stTemperature = value;
        }

        [ProtoMember(9, IsRequired = false, Name = @"stVoltage", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public AlertIn_Voltage stVoltage
        {
            get => _stVoltage;
            set => _stVoltage = value;
        }

        /// <summary>
        /// Tags 1 to 13 are all in use, so a new member needs 14 or above.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"iHardwareType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iHardwareType
        {
            get => _iHardwareType;
            set => _iHardwareType = value;
        }

        [ProtoMember(12, IsRequired = false, Name = @"st485", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public SerialPort st485
        {
            get => _st485;
            set => _st485 = value;
        }

        [ProtoMember(13, IsRequired = false, Name = @"stRS232", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public RS232 stRS232
        {
            get => _stRS232;
            set => _stRS232 = value;
        }

        /// <summary>
        /// protobuf-net calls this explicit implementation. With createIfMissing false it returns
        /// the current store, which may be null; with true it first creates one in extensionObject.
        /// This lets unread fields survive a deserialize-then-serialize round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
