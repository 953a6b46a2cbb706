/*
 * Describes one PU and its channels for protobuf-net: a required ID, name and online status, a
 * list of PUOneChannelInfo, two optional WallTime stamps, an optional ENCFG_Candidate, and
 * unsigned counts and coordinates. Members are declared in a different order from their tags, with
 * 6, 7 and 8 at the end. Tag 3 is not used here, so an incoming field 3 goes to the extension
 * object and is written back out. Defaults differ from DeviceInfo: iStreamPathWay starts at 1 and
 * the coordinates at 2000000000, both unsigned.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace GARNEMEX.PUConfig
{
    [Serializable]
    [ProtoContract(Name = "PUChannelInfo")]
    public class PUChannelInfo : IExtensible
    {
        private string _szID;

        /// <summary>
        /// Required, like szPUName and iOnlineStatus. With no initializer, the strings are null on
        /// a fresh object and the status is 0, and protobuf-net writes all three tags rather than
        /// skipping a default.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "szID", DataFormat = DataFormat.Default)]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }
        private string _szPUName;
        [ProtoMember(2, IsRequired = true, Name = "szPUName", DataFormat = DataFormat.Default)]
        public string szPUName
        {
            get { return _szPUName; }
            set { _szPUName = value; }
        }
        /// <summary>
        /// Repeated tag 4 is filled by appending one PUOneChannelInfo per occurrence to this
        /// get-only list. Reading into an object that already has channels keeps the old entries.
        /// </summary>
        private readonly List<PUOneChannelInfo> _pChannel = new List<PUOneChannelInfo>();
        [ProtoMember(4, Name = "pChannel", DataFormat = DataFormat.Default)]
        public List<PUOneChannelInfo> pChannel
        {
            get { return _pChannel; }
        }
        private uint _iOnlineStatus;
        [ProtoMember(5, IsRequired = true, Name = "iOnlineStatus", DataFormat = DataFormat.TwosComplement)]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }
        /// <summary>
        /// Initial value and DefaultValue are both 0, so 0 is omitted and reads back as 0.
        /// </summary>
        private uint _iOnlineThrough = (uint)0;
        [ProtoMember(12, IsRequired = false, Name = "iOnlineThrough", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iOnlineThrough
        {
            get { return _iOnlineThrough; }
            set { _iOnlineThrough = value; }
        }
        /// <summary>
        /// Initial value and DefaultValue are both 1, so 1 is the value that is not written. A
        /// sender that sets 0 does write tag 13, and a reader with no tag 13 ends up with 1, not 0.
        /// </summary>
        private uint _iStreamPathWay = (uint)1;
        [ProtoMember(13, IsRequired = false, Name = "iStreamPathWay", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(1L)]
        public uint iStreamPathWay
        {
            get { return _iStreamPathWay; }
            set { _iStreamPathWay = value; }
        }
        /// <summary>
        /// A reference type with DefaultValue(null) is left off the wire while null and stays null
        /// after reading if tag 9 is absent. Callers must check it before use, and the same holds
        /// for stBootTime and stIPAddr.
        /// </summary>
        private WallTime _stOnlineTime;
        [ProtoMember(9, IsRequired = false, Name = "stOnlineTime", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public WallTime stOnlineTime
        {
            get { return _stOnlineTime; }
            set { _stOnlineTime = value; }
        }
        private WallTime _stBootTime;
        [ProtoMember(10, IsRequired = false, Name = "stBootTime", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public WallTime stBootTime
        {
            get { return _stBootTime; }
            set { _stBootTime = value; }
        }
        /// <summary>
        /// Like the counts below, 0 is the default and is omitted.
        /// </summary>
        private uint _iBootDuration = (uint)0;
        [ProtoMember(11, IsRequired = false, Name = "iBootDuration", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iBootDuration
        {
            get { return _iBootDuration; }
            set { _iBootDuration = value; }
        }
        private ENCFG_Candidate _stIPAddr;
        [ProtoMember(14, IsRequired = false, Name = "stIPAddr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ENCFG_Candidate stIPAddr
        {
            get { return _stIPAddr; }
            set { _stIPAddr = value; }
        }
        /// <summary>
        /// Tags 15 to 23 and tag 6 are unsigned counts that start at 0 and are sent only when
        /// non-zero.
        /// </summary>
        private uint _iAVCount = (uint)0;
        [ProtoMember(15, IsRequired = false, Name = "iAVCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAVCount
        {
            get { return _iAVCount; }
            set { _iAVCount = value; }
        }
        private uint _iVideoInCount = (uint)0;
        [ProtoMember(16, IsRequired = false, Name = "iVideoInCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iVideoInCount
        {
            get { return _iVideoInCount; }
            set { _iVideoInCount = value; }
        }
        private uint _iAudioInCount = (uint)0;
        [ProtoMember(17, IsRequired = false, Name = "iAudioInCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAudioInCount
        {
            get { return _iAudioInCount; }
            set { _iAudioInCount = value; }
        }
        private uint _iAudioOutCount = (uint)0;
        [ProtoMember(18, IsRequired = false, Name = "iAudioOutCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAudioOutCount
        {
            get { return _iAudioOutCount; }
            set { _iAudioOutCount = value; }
        }
        private uint _iPTZCount = (uint)0;
        [ProtoMember(19, IsRequired = false, Name = "iPTZCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iPTZCount
        {
            get { return _iPTZCount; }
            set { _iPTZCount = value; }
        }
        private uint _iSerialPortCount = (uint)0;
        [ProtoMember(20, IsRequired = false, Name = "iSerialPortCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iSerialPortCount
        {
            get { return _iSerialPortCount; }
            set { _iSerialPortCount = value; }
        }
        private uint _iAlertInCount = (uint)0;
        [ProtoMember(21, IsRequired = false, Name = "iAlertInCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAlertInCount
        {
            get { return _iAlertInCount; }
            set { _iAlertInCount = value; }
        }
        private uint _iAlertOutCount = (uint)0;
        [ProtoMember(22, IsRequired = false, Name = "iAlertOutCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iAlertOutCount
        {
            get { return _iAlertOutCount; }
            set { _iAlertOutCount = value; }
        }
        private uint _iStorageCount = (uint)0;
        [ProtoMember(23, IsRequired = false, Name = "iStorageCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iStorageCount
        {
            get { return _iStorageCount; }
            set { _iStorageCount = value; }
        }
        private uint _iGPSCount = (uint)0;
        [ProtoMember(6, IsRequired = false, Name = "iGPSCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint iGPSCount
        {
            get { return _iGPSCount; }
            set { _iGPSCount = value; }
        }
        /// <summary>
        /// This is a uint here, unlike the signed int in DeviceInfo, and 2000000000 is the value
        /// omitted from the wire. Setting iLongitude to 0 writes tag 7 with value 0. Leaving it at
        /// 2000000000 writes nothing, and a reader missing tag 7 gets 2000000000 back, so 0 and
        /// absent differ. iLatitude with tag 8 behaves the same.
        /// </summary>
        private uint _iLongitude = (uint)2000000000;
        [ProtoMember(7, IsRequired = false, Name = "iLongitude", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(2000000000L)]
        public uint iLongitude
        {
            get { return _iLongitude; }
            set { _iLongitude = value; }
        }
        private uint _iLatitude = (uint)2000000000;
        [ProtoMember(8, IsRequired = false, Name = "iLatitude", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(2000000000L)]
        public uint iLatitude
        {
            get { return _iLatitude; }
            set { _iLatitude = value; }
        }
   
        private IExtension extensionObject;

        /// <summary>
        /// The extension store is created only on request and keeps fields such as an unassigned
        /// tag 3 for re-serialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
