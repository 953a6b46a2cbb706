/*
 * Carries an audio encoder's option lists and chosen positions as a protobuf-net message. Four
 * repeated uint members hold values and four scalar Index members hold positions. The class stores
 * them independently and never relates them, so a consumer should check each index against its
 * list's Count before using it. The lists are readonly and created once, so deserialization fills
 * the existing instances rather than replacing them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"AudioEncoderParam")]
    public class AudioEncoderParam : IExtensible
    {
        private uint _iCodecID;
        /// <summary>
        /// This readonly list is exposed only through a getter, and protobuf-net appends decoded
        /// elements to it. Deserializing into an instance that already holds values adds to them
        /// instead of replacing them.
        /// </summary>
        private readonly List<uint> _iChannelCount = new List<uint>();
        private readonly List<uint> _iBitsPerSample = new List<uint>();
        private readonly List<uint> _iSamplesPerSec = new List<uint>();
        private uint _iChannelCountIndex;
        private uint _iBitsPerSampleIndex;
        private uint _iSamplesPerSecIndex;
        private readonly List<uint> _iBitRate = new List<uint>();
        private uint _iBitRateIndex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"iCodecID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iCodecID
        {
            get => _iCodecID;
            set => _iCodecID = value;
        }

        /// <summary>
        /// No IsPacked is set, so each element is written as its own tag-2 entry; an empty list
        /// writes nothing.
        /// </summary>
        [ProtoMember(2, Name = @"iChannelCount", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iChannelCount => _iChannelCount;

        [ProtoMember(3, Name = @"iBitsPerSample", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iBitsPerSample => _iBitsPerSample;

        [ProtoMember(4, Name = @"iSamplesPerSec", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iSamplesPerSec => _iSamplesPerSec;

        [ProtoMember(5, Name = @"iBitRate", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iBitRate => _iBitRate;

        /// <summary>
        /// A value of 0 equals the default and is left off the wire, so a reader sees 0 both for an
        /// explicit first position and for an absent field.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"iChannelCountIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iChannelCountIndex
        {
            get => _iChannelCountIndex;
            set => _iChannelCountIndex = value;
        }

        [ProtoMember(7, IsRequired = false, Name = @"iBitsPerSampleIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iBitsPerSampleIndex
        {
            get => _iBitsPerSampleIndex;
            set => _iBitsPerSampleIndex = value;
        }

        [ProtoMember(8, IsRequired = false, Name = @"iSamplesPerSecIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSamplesPerSecIndex
        {
            get => _iSamplesPerSecIndex;
            set => _iSamplesPerSecIndex = value;
        }

        [ProtoMember(9, IsRequired = false, Name = @"iBitRateIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iBitRateIndex
        {
            get => _iBitRateIndex;
            set => _iBitRateIndex = value;
        }

        /// <summary>
        /// Keeps unknown tags so that re-serializing this object writes them back; the store is
        /// created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
