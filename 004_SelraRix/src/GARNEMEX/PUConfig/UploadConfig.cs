/*
 * Wraps three unsigned settings as a protobuf-net message with fields 1 to 3. A setting left at 0
 * is not written, so a message with all three at zero and no extension data serializes to zero
 * bytes.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    [global::ProtoBuf.ProtoContract(Name = @"UploadConfig")]
    [global::System.Serializable]
    public class UploadConfig : global::ProtoBuf.IExtensible
    {
        public UploadConfig() { }

        private uint _snapshotAutoUpload;

        /// <summary>
        /// TwosComplement here is an ordinary varint, so a value of 1 costs two bytes including its
        /// key (0x08 0x01).
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"snapshotAutoUpload", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint snapshotAutoUpload
        {
            get { return _snapshotAutoUpload; }
            set { _snapshotAutoUpload = value; }
        }
        private uint _imptFileAutoUpload;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"imptFileAutoUpload", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint imptFileAutoUpload
        {
            get { return _imptFileAutoUpload; }
            set { _imptFileAutoUpload = value; }
        }
        /// <summary>
        /// The type accepts any uint; no range is enforced when setting it.
        /// </summary>
        private uint _delUploadedFile;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"delUploadedFile", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint delUploadedFile
        {
            get { return _delUploadedFile; }
            set { _delUploadedFile = value; }
        }
        /// <summary>
        /// Unknown fields from a sender are kept here across a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
