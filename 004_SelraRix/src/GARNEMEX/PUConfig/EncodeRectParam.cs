/*
 * Groups an encode-region switch with three nested size and rect messages in one protobuf-net
 * contract, tagged 1 to 4. The nested members start null and stay null unless present in the
 * stream. Code reading iMinRectSize, iEncodeRect or iEncodeSize must therefore handle null even
 * when bEncodeRectEnable is nonzero. Unknown fields are kept by the extension object.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = @"EncodeRectParam")]
    public class EncodeRectParam : IExtensible
    {
        /// <summary>
        /// Stored as a uint rather than a bool, so any number round-trips; 0 is the default and is
        /// not serialized.
        /// </summary>
        private uint _bEncodeRectEnable;
        private RelativeSize _iMinRectSize;
        private RelativeRect _iEncodeRect;
        private ImageSize _iEncodeSize;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"bEncodeRectEnable", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint bEncodeRectEnable
        {
            get => _bEncodeRectEnable;
            set => _bEncodeRectEnable = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"iMinRectSize", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public RelativeSize iMinRectSize
        {
            get => _iMinRectSize;
            set => _iMinRectSize = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"iEncodeRect", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public RelativeRect iEncodeRect
        {
            get => _iEncodeRect;
            set => _iEncodeRect = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"iEncodeSize", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ImageSize iEncodeSize
        {
            get => _iEncodeSize;
            set => _iEncodeSize = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
