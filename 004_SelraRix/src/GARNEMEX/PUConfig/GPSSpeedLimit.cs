/*
 * Holds speed-limit alarm settings as a protobuf-net message of six unsigned integers, tagged 1 to
 * 6 in declaration order. The properties only store values. Nothing here checks that iMinSpeed is
 * not above iMaxSpeed or ties the flags to the numbers, so any such rule has to live with the
 * caller. Zero values match the defaults and are not written, and unknown tags are kept in the
 * extension object.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"GPSSpeedLimit")]
    public class GPSSpeedLimit : IExtensible
    {
        /// <summary>
        /// Stored as a uint rather than a bool, so a decoded value may be any number, not only 0 or
        /// 1.
        /// </summary>
        private uint _bEnable;
        private uint _bStopDetection;
        private uint _iMaxSpeed;
        private uint _iMinSpeed;
        private uint _iSpeedDelay;
        private uint _iAlarmInterval;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint bEnable
        {
            get => _bEnable;
            set => _bEnable = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"bStopDetection", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint bStopDetection
        {
            get => _bStopDetection;
            set => _bStopDetection = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"iMaxSpeed", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iMaxSpeed
        {
            get => _iMaxSpeed;
            set => _iMaxSpeed = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"iMinSpeed", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iMinSpeed
        {
            get => _iMinSpeed;
            set => _iMinSpeed = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"iSpeedDelay", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSpeedDelay
        {
            get => _iSpeedDelay;
            set => _iSpeedDelay = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"iAlarmInterval", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iAlarmInterval
        {
            get => _iAlarmInterval;
            set => _iAlarmInterval = value;
        }

        /// <summary>
        /// Returns the unknown-field store, creating it first only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
