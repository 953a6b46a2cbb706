/*
 * Reports update progress for protobuf-net: a version string, a download percentage, a speed and
 * an optional finish time. Tags run 3, 1, 2, 4 in declaration order, which does not affect the
 * wire form. No range check is made, so iDownloadPercent can hold any uint, not only 0 to 100.
 */
using System;

using ProtoBuf;
using System.ComponentModel;
namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = "UpdateStatus")]
    public class UpdateStatus : IExtensible
    {

        private string _szSoftwareVersion="";

        [ProtoMember(3, IsRequired = false, Name = "szSoftwareVersion", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string szSoftwareVersion
        {
            get { return _szSoftwareVersion; }
            set { _szSoftwareVersion = value; }
        }



        /// <summary>
        /// Zero is both the initial value and the default, so a fresh status with no progress
        /// writes nothing for tags 1 and 2.
        /// </summary>
        private uint _iDownloadPercent = 0;

        [ProtoMember(1, IsRequired = false, Name = "iDownloadPercent", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iDownloadPercent
        {
            get { return _iDownloadPercent; }
            set { _iDownloadPercent = value; }
        }

        private uint _iSpeed = 0;

        [ProtoMember(2, IsRequired = false, Name = "iSpeed", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iSpeed
        {
            get { return _iSpeed; }
            set { _iSpeed = value; }
        }

        /// <summary>
        /// Null until set. With DefaultValue(null) it is written only when present, and it stays
        /// null when tag 4 is absent.
        /// </summary>
        private WallTime _stUpdateFinishTime;

        [ProtoMember(4, IsRequired = false, Name = "stUpdateFinishTime", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public WallTime stUpdateFinishTime
        {
            get { return _stUpdateFinishTime; }
            set { _stUpdateFinishTime = value; }
        }


        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }
}
