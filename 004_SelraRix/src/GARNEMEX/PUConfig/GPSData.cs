/*
 * Holds one GPS reading as a protobuf-net message: a nested time message followed by nine unsigned
 * integers, tagged 1 to 10 in declaration order. The class does no conversion or range checking,
 * and each property stores exactly what is assigned or decoded. Every scalar defaults to 0 and
 * zero values are omitted on write. A reading whose values are 0 therefore serializes to the same
 * bytes as one where they were never set.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"GPSData")]
    public class GPSData : IExtensible
    {
        /// <summary>
        /// Null until assigned or decoded; a message without tag 1 leaves it null.
        /// </summary>
        private WallTime _stTime;
        /// <summary>
        /// TwosComplement on a uint writes a standard varint, so larger values take more bytes, up
        /// to five for values near uint.MaxValue.
        /// </summary>
        private uint _iLongitude;
        private uint _iLatitude;
        private uint _iHeight;
        private uint _iAngle;
        private uint _iSpeed;
        private uint _iStarCount;
        /// <summary>
        /// Named like a flag but stored as a uint, so the wire keeps the full number and not only 0
        /// or 1.
        /// </summary>
        private uint _bAntennaState;
        private uint _bOrientationState;
        private uint _iSatelliteSignal;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"stTime", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public WallTime stTime
        {
            get => _stTime;
            set => _stTime = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"iLongitude", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iLongitude
        {
            get => _iLongitude;
            set => _iLongitude = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"iLatitude", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iLatitude
        {
            get => _iLatitude;
            set => _iLatitude = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"iHeight", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iHeight
        {
            get => _iHeight;
            set => _iHeight = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"iAngle", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iAngle
        {
            get => _iAngle;
            set => _iAngle = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"iSpeed", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSpeed
        {
            get => _iSpeed;
            set => _iSpeed = value;
        }

        [ProtoMember(7, IsRequired = false, Name = @"iStarCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iStarCount
        {
            get => _iStarCount;
            set => _iStarCount = value;
        }

        [ProtoMember(8, IsRequired = false, Name = @"bAntennaState", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint bAntennaState
        {
            get => _bAntennaState;
            set => _bAntennaState = value;
        }

        [ProtoMember(9, IsRequired = false, Name = @"bOrientationState", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint bOrientationState
        {
            get => _bOrientationState;
            set => _bOrientationState = value;
        }

        [ProtoMember(10, IsRequired = false, Name = @"iSatelliteSignal", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSatelliteSignal
        {
            get => _iSatelliteSignal;
            set => _iSatelliteSignal = value;
        }

        /// <summary>
        /// Keeps unrecognized tags, such as tags above 10, so re-serializing this object writes
        /// them back. The store is created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
