/*
 * Holds snapshot capture settings as a protobuf-net message: one chosen image size, five unsigned
 * sequence and quality values, a repeated list of image sizes and an index into it. The list and
 * iImageSizeIndex are stored independently. Nothing here keeps the index below iImageSizeAll.Count
 * or makes iImageSize match the indexed entry. Zero scalars are omitted on write, nested members
 * may be null, and unknown tags survive round trips.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"SnapshotParam")]
    public class SnapshotParam : IExtensible
    {
        /// <summary>
        /// Null until set or decoded from tag 1.
        /// </summary>
        private ImageSize _iImageSize;
        private uint _iQuality;
        private uint _iSequencePicCount;
        private uint _iSequenceInterval;
        private uint _iSequenceDelay;
        private uint _iMaxSequenceCount;
        private uint _iOverlay;
        /// <summary>
        /// Readonly and exposed only through a getter, so decoded entries are appended to this
        /// list. Reusing an instance for deserialization accumulates sizes.
        /// </summary>
        private readonly List<ImageSize> _iImageSizeAll = new List<ImageSize>();
        private uint _iImageSizeIndex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"iImageSize", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ImageSize iImageSize
        {
            get => _iImageSize;
            set => _iImageSize = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"iQuality", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iQuality
        {
            get => _iQuality;
            set => _iQuality = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"iSequencePicCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSequencePicCount
        {
            get => _iSequencePicCount;
            set => _iSequencePicCount = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"iSequenceInterval", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSequenceInterval
        {
            get => _iSequenceInterval;
            set => _iSequenceInterval = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"iSequenceDelay", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iSequenceDelay
        {
            get => _iSequenceDelay;
            set => _iSequenceDelay = value;
        }

        /// <summary>
        /// Tag 7 is declared before tag 6, but protobuf-net orders by tag, so the wire sequence is
        /// 5, 6, 7 regardless.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"iMaxSequenceCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iMaxSequenceCount
        {
            get => _iMaxSequenceCount;
            set => _iMaxSequenceCount = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"iOverlay", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iOverlay
        {
            get => _iOverlay;
            set => _iOverlay = value;
        }

        /// <summary>
        /// Repeated message member: each ImageSize is written as its own tag-8 entry, and an empty
        /// list writes nothing.
        /// </summary>
        [ProtoMember(8, Name = @"iImageSizeAll", DataFormat = DataFormat.Default)]
        public List<ImageSize> iImageSizeAll => _iImageSizeAll;

        /// <summary>
        /// A value of 0 equals the default and is omitted, so the first position and an absent
        /// field decode alike.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"iImageSizeIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint iImageSizeIndex
        {
            get => _iImageSizeIndex;
            set => _iImageSizeIndex = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
