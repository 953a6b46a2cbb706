/*
 * Holds GPS reporting settings as a protobuf-net message of one string and five unsigned integers.
 * bEnable and iReportInterval carry tags 1 and 2 although they are declared later. protobuf-net
 * writes in tag order, so reordering the properties is harmless, but renumbering them breaks
 * existing data. Values equal to their defaults are omitted, and unknown tags are kept.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"GPSParam")]
    public class GPSParam : IExtensible
    {
        private uint _iSupportSatelliteSignal;
        private uint _iSetupSatelliteSignal;
        private uint _bEnable;
        private uint _iReportInterval;
        /// <summary>
        /// Starts as "" so that a message without tag 3 gives an empty name, not null.
        /// </summary>
        private string _szName = "";
        private uint _iReportDistance;
        private IExtension extensionObject;

        [ProtoMember(3, IsRequired = false, Name = @"szName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szName
        {
            get => _szName;
            set => _szName = value;
        }

        /// <summary>
        /// Both satellite-signal members are plain uints with no link enforced between them here;
        /// each round-trips whatever number it holds.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"iSupportSatelliteSignal", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSupportSatelliteSignal
        {
            get => _iSupportSatelliteSignal;
            set => _iSupportSatelliteSignal = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"iSetupSatelliteSignal", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSetupSatelliteSignal
        {
            get => _iSetupSatelliteSignal;
            set => _iSetupSatelliteSignal = value;
        }

        [ProtoMember(1, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint bEnable
        {
            get => _bEnable;
            set => _bEnable = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"iReportInterval", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iReportInterval
        {
            get => _iReportInterval;
            set => _iReportInterval = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"iReportDistance", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iReportDistance
        {
            get => _iReportDistance;
            set => _iReportDistance = value;
        }

        /// <summary>
        /// Creates the unknown-field store when createIfMissing is true; otherwise it returns the
        /// store as is, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
