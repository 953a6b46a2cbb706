/*
 * Describes one alert output as a protobuf-net message of five unsigned numbers and three strings,
 * tagged 1 to 8 in declaration order. Each property only reads or writes its backing field; no
 * value is checked here or tied to another. Members equal to their DefaultValue are omitted when
 * written, and unknown tags are kept through the extension object.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"AlertOut")]
    public class AlertOut : IExtensible
    {
        private uint _iDefaultStatus;
        private uint _iStatus;
        private uint _iDuration;
        private uint _iOnTime;
        private uint _iOffTime;
        /// <summary>
        /// The three string fields start as "" to match their DefaultValue. A message without tags
        /// 6 to 8 therefore yields empty strings, and an empty string is not written back out.
        /// </summary>
        private string _szOnName = "";
        private string _szOffName = "";
        private string _szFlicker = "";
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement on a uint gives a plain varint. Since the default is 0, a status of 0
        /// looks the same on the wire as one that was never set.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"iDefaultStatus", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iDefaultStatus
        {
            get => _iDefaultStatus;
            set => _iDefaultStatus = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"iStatus", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iStatus
        {
            get => _iStatus;
            set => _iStatus = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"iDuration", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iDuration
        {
            get => _iDuration;
            set => _iDuration = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"iOnTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iOnTime
        {
            get => _iOnTime;
            set => _iOnTime = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"iOffTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iOffTime
        {
            get => _iOffTime;
            set => _iOffTime = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"szOnName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szOnName
        {
            get => _szOnName;
            set => _szOnName = value;
        }

        [ProtoMember(7, IsRequired = false, Name = @"szOffName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szOffName
        {
            get => _szOffName;
            set => _szOffName = value;
        }

        [ProtoMember(8, IsRequired = false, Name = @"szFlicker", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szFlicker
        {
            get => _szFlicker;
            set => _szFlicker = value;
        }

        /// <summary>
        /// Returns the store for unrecognized fields, creating it first only when createIfMissing
        /// is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
