/*
 * Holds the wire form of a channel's transmit settings for protobuf-net: one channel index plus a
 * list of nested TransmitDialog entries, each a set of unsigned numbers. Callers fill the object
 * and hand it to the protobuf-net serializer, or read one back, and the serializer walks the
 * members by their tag numbers. Both classes keep fields they do not recognise in a private
 * extension object, so an unknown field that is read in is written out again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = "ChannelTransmit")]
    public class ChannelTransmit : IExtensible
    {
        private uint _iChannelIndex;

        /// <summary>
        /// Tag 1 is written as a plain varint. Because the default is 0, a zero index is left off
        /// the wire, and a reader that sees no tag 1 keeps the initial 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "iChannelIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iChannelIndex
        {
            get { return _iChannelIndex; }
            set { _iChannelIndex = value; }
        }

        /// <summary>
        /// This list is get-only and created once. protobuf-net fills it by adding one
        /// TransmitDialog per repeated tag 2, so deserializing into an object that already holds
        /// entries appends to them rather than replacing them.
        /// </summary>
        private readonly List<TransmitDialog> _pDialogList = new List<TransmitDialog>();
        [ProtoMember(2, Name = "pDialogList", DataFormat = DataFormat.Default)]
        public List<TransmitDialog> pDialogList
        {
            get { return _pDialogList; }
        }


        private IExtension extensionObject;

        /// <summary>
        /// Creates the extension store lazily, only when createIfMissing is true; otherwise it
        /// returns null if nothing unknown was read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [Serializable]
        [ProtoContract(Name = "TransmitDialog")]
        public class TransmitDialog : IExtensible
        {


            /// <summary>
            /// Each dialog field starts at 0 to match its DefaultValue(0L), so an omitted field and
            /// a zero field read back the same; changing one without the other breaks that.
            /// </summary>
            private uint _iStreamType = (uint)0;

            [ProtoMember(1, IsRequired = false, Name = "iStreamType", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0L)]
            public uint iStreamType
            {
                get { return _iStreamType; }
                set { _iStreamType = value; }
            }

            private uint _iTransmitPathWay = (uint)0;

            [ProtoMember(2, IsRequired = false, Name = "iTransmitPathWay", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0L)]
            public uint iTransmitPathWay
            {
                get { return _iTransmitPathWay; }
                set { _iTransmitPathWay = value; }
            }

            private uint _iTransmitMediaDir = (uint)0;

            [ProtoMember(3, IsRequired = false, Name = "iTransmitMediaDir", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0L)]
            public uint iTransmitMediaDir
            {
                get { return _iTransmitMediaDir; }
                set { _iTransmitMediaDir = value; }
            }

            private uint _iAudienceCount = (uint)0;

            [ProtoMember(4, IsRequired = false, Name = "iAudienceCount", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0L)]
            public uint iAudienceCount
            {
                get { return _iAudienceCount; }
                set { _iAudienceCount = value; }
            }

            private uint _iAudienceApplierID = (uint)0;

            [ProtoMember(5, IsRequired = false, Name = "iAudienceApplierID", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0L)]
            public uint iAudienceApplierID
            {
                get { return _iAudienceApplierID; }
                set { _iAudienceApplierID = value; }
            }


            private IExtension extensionObject;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }
    }



}
