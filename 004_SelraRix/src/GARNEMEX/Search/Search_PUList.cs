/*
 * Describes one authenticated capture device as returned in the repeated tag 7 of Search_Response.
 * It holds the device's identity, channel list, online state and path, online and boot times, IP
 * candidate, capability counts and position. Scalar counts default to 0 and nested messages to
 * null, and protobuf-net writes neither while it sits at its default. So only the filled-in fields
 * cost space. The channel list is created once by its field initializer and filled in place, so it
 * is never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using GARNEMEX.PUConfig;

namespace GARNEMEX.Search
{
    /// <summary>
    /// 搜索认证的设备列表
    /// </summary>
    [global::System.Serializable, ProtoContract(Name = @"Search_PUList")]
    public class Search_PUList : ProtoBuf.IExtensible
    {
        // 设备上的ID
        private string _szID = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szID
        {
            get { return _szID; }
            set { _szID = value; }
        }

        // 设备名称
        private string _szPUName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"szPUName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string szPUName
        {
            get { return _szPUName; }
            set { _szPUName = value; }
        }

        // 逻辑通道信息
        [global::ProtoBuf.ProtoMember(3, Name = @"pChannel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GARNEMEX.PUConfig.PUOneChannelInfo> pChannel
        {
            get { return _pChannel; }
        }
        /// <summary>
        /// Get-only and readonly: protobuf-net adds each decoded tag 3 element to this existing
        /// list rather than replacing it. Decoding into an instance that already holds channels
        /// therefore appends to them. An empty list writes nothing.
        /// </summary>
        private readonly List<GARNEMEX.PUConfig.PUOneChannelInfo> _pChannel = new List<GARNEMEX.PUConfig.PUOneChannelInfo>();

        // 在线状态，0 - OFFLINE, 1 - ONLINE
        private uint _iOnlineStatus;
        /// <summary>
        /// 0 is the default and is skipped, so an offline device carries no tag 4. Online (1)
        /// encodes as the key 0x20 (4 &lt;&lt; 3), then 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"iOnlineStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineStatus
        {
            get { return _iOnlineStatus; }
            set { _iOnlineStatus = value; }
        }

        // 在线途径（如果在线状态为ONLINE）
        private uint _iOnlineThrough;
        /// <summary>
        /// Nothing here ties this value to iOnlineStatus. The two are set independently, and 0 is
        /// omitted like any other default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"iOnlineThrough", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iOnlineThrough
        {
            get { return _iOnlineThrough; }
            set { _iOnlineThrough = value; }
        }

        // 强制流的传输途径
        private uint _iStreamPathWay;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iStreamPathWay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iStreamPathWay
        {
            get { return _iStreamPathWay; }
            set { _iStreamPathWay = value; }
        }

        // 在线时间
        private GARNEMEX.PUConfig.WallTime _stOnlineTime;
        /// <summary>
        /// Nested WallTime messages default to null and are then omitted. When set, they are
        /// written length-delimited under their tag. After decoding a message that lacked the tag,
        /// this property stays null, so check it before reading the time parts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"stOnlineTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stOnlineTime
        {
            get { return _stOnlineTime; }
            set { _stOnlineTime = value; }
        }

        // 开机时间
        private GARNEMEX.PUConfig.WallTime _stBootTime;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"stBootTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.WallTime stBootTime
        {
            get { return _stBootTime; }
            set { _stBootTime = value; }
        }

        // 开机持续时间
        private uint _iBootDuration;
        /// <summary>
        /// Tag 22 sits out of numeric order between tags 8 and 9, and declaration order has no
        /// effect on decoding. Its key is 22 &lt;&lt; 3 = 176, written as the two varint bytes 0xB0
        /// 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"iBootDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iBootDuration
        {
            get { return _iBootDuration; }
            set { _iBootDuration = value; }
        }

        // IP地址
        private GARNEMEX.PUConfig.ENCFG_Candidate _stIPAddr;
        /// <summary>
        /// Also null by default and omitted while null, like the WallTime members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"stIPAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GARNEMEX.PUConfig.ENCFG_Candidate stIPAddr
        {
            get { return _stIPAddr; }
            set { _stIPAddr = value; }
        }

        // 音视频处理通道的数量
        private uint _iAVCount;
        /// <summary>
        /// The capability counts from iAVCount through iGPSCount are independent varints. Nothing
        /// in the code links them to the length of pChannel, and a count of 0 is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"iAVCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iAVCount
        {
            get { return _iAVCount; }
            set { _iAVCount = value; }
        }

        // 视频输入的数量
        private uint _iVideoInCount;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"iVideoInCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iVideoInCount
        {
            get { return _iVideoInCount; }
            set { _iVideoInCount = value; }
        }

        // 音频输入的数量
        private uint _iAudioInCount;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"iAudioInCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iAudioInCount
        {
            get { return _iAudioInCount; }
            set { _iAudioInCount = value; }
        }

        // 音频输出的数量
        private uint _iAudioOutCount;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"iAudioOutCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iAudioOutCount
        {
            get { return _iAudioOutCount; }
            set { _iAudioOutCount = value; }
        }

        // PTZ云台的数量
        private uint _iPTZCount;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"iPTZCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iPTZCount
        {
            get { return _iPTZCount; }
            set { _iPTZCount = value; }
        }

        // 串口的数量
        private uint _iSerialPortCount;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"iSerialPortCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iSerialPortCount
        {
            get { return _iSerialPortCount; }
            set { _iSerialPortCount = value; }
        }

        // 告警输入端口的数量
        private uint _iAlertInCount;
        /// <summary>
        /// From tag 16 onward the field key needs two varint bytes instead of one. Tag 16 gives the
        /// key 16 &lt;&lt; 3 = 128, written 0x80 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"iAlertInCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iAlertInCount
        {
            get { return _iAlertInCount; }
            set { _iAlertInCount = value; }
        }

        // 告警输出端口的数量
        private uint _iAlertOutCount;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"iAlertOutCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iAlertOutCount
        {
            get { return _iAlertOutCount; }
            set { _iAlertOutCount = value; }
        }

        // 存储的数量
        private uint _iStorageCount;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"iStorageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iStorageCount
        {
            get { return _iStorageCount; }
            set { _iStorageCount = value; }
        }

        // GPS的数量
        private uint _iGPSCount;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"iGPSCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iGPSCount
        {
            get { return _iGPSCount; }
            set { _iGPSCount = value; }
        }

        // 经度
        private uint _iLongitude;
        /// <summary>
        /// Stored as uint and written as an unsigned varint, so it cannot hold a negative number. A
        /// value of 0 is omitted and reads the same as an unset position; the same holds for
        /// iLatitude.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"iLongitude", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iLongitude
        {
            get { return _iLongitude; }
            set { _iLongitude = value; }
        }

        // 纬度
        private uint _iLatitude;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"iLatitude", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint iLatitude
        {
            get { return _iLatitude; }
            set { _iLatitude = value; }
        }

        /// <summary>
        /// Holds tags this class does not declare, read during deserialization, so they are written
        /// back out intact. The holder is created lazily when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
