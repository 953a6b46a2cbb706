/*
 * Describes a cellular dial-up module, and a collection of several modules, as protobuf-net
 * messages. RadioNetwork mixes settings (enable flag, selected module type, credentials, APN,
 * reboot policy) with online state, signal and traffic values under tags 1 to 25. RadioNetworkAll
 * only wraps a repeated list of RadioNetwork entries under tag 1, each written as a nested
 * message. Defaults are zero, empty string or null, and a field equal to its default is left out
 * when writing. Both classes keep unknown tags through their own extension slot.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GARNEMEX.PUConfig
{
    /// <summary>
    /// 4G设置
    ///     版本：2.0.7
    /// </summary>
    [Serializable, ProtoContract(Name = @"RadioNetwork")]
    public class RadioNetwork : IExtensible
    {
        private uint _bEnable = default(uint);
        /// <summary>
        /// Readonly list of supported module type codes that iTypeIndex selects from by position.
        /// For example, with two items an index of 1 picks the second. The class itself never
        /// compares the index with Count.
        /// </summary>
        private readonly List<uint> _iTypeAll = new List<uint>();
        private uint _iTypeIndex = default(uint);
        private string _szModuleName = "";
        private string _szUserName = "";
        /// <summary>
        /// The password is held as raw bytes rather than a string, so no text encoding is applied.
        /// Null is the default, and when it is null tag 6 is not written.
        /// </summary>
        private byte[] _szPassword = null;
        private string _szAPN = "";
        private string _szAccessNum = "";
        private string _szCardNum = "";
        private uint _bOnline = default(uint);
        /// <summary>
        /// Signal level is a list rather than a single value. Each level is written as its own
        /// tag-11 entry, and an empty list writes nothing.
        /// </summary>
        private readonly List<uint> _iSignalLevel = new List<uint>();
        /// <summary>
        /// Signed because -1 is the documented no-data marker. As a two's-complement varint, -1 is
        /// written in ten bytes, while 0 is omitted entirely.
        /// </summary>
        private int _iOnlineTime = default(int);
        private int _iTrafficDownload = default(int);
        private int _iTrafficUpload = default(int);
        private uint _iSpeedDownload = default(uint);
        private uint _iSpeedUpload = default(uint);
        private uint _iTrafficYear = default(uint);
        private uint _iTrafficMonth = default(uint);
        private uint _iTrafficDay = default(uint);
        private uint _iTrafficLastTime = default(uint);
        /// <summary>
        /// Nested message reference, null by default. When it is null, tag 21 is omitted; on read,
        /// a present tag 21 creates the object.
        /// </summary>
        private WallTime _stLastTime = null;
        private uint _iMonthDay = default(uint);
        /// <summary>
        /// Uses the 1/2 convention noted on its property. The default 0 is never written and is
        /// neither of those two values.
        /// </summary>
        private uint _bRebootAfterDialingFatalErr = default(uint);
        private string _szIMEI_MEID = "";
        private string _szICCID = "";
        private IExtension extensionObject;

        /// <summary>
        /// 使能
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"bEnable", DataFormat = DataFormat.TwosComplement)]
        public uint bEnable
        {
            get { return _bEnable; }
            set { _bEnable = value; }
        }

        /// <summary>
        /// 支持的所有类型（EmDvrRadioNetworkModule）
        /// </summary>
        [ProtoMember(2, Name = @"iTypeAll", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iTypeAll
        {
            get { return _iTypeAll; }
        }

        /// <summary>
        /// 当前选择的索引
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"iTypeIndex", DataFormat = DataFormat.TwosComplement)]
        public uint iTypeIndex
        {
            get { return _iTypeIndex; }
            set { _iTypeIndex = value; }
        }

        /// <summary>
        /// 模块名字，最长64字节，如：FC_SI3206
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"szModuleName", DataFormat = DataFormat.Default)]
        public string szModuleName
        {
            get { return _szModuleName; }
            set { _szModuleName = value; }
        }

        /// <summary>
        /// 登陆帐号，最长64字节
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"szUserName", DataFormat = DataFormat.Default)]
        public string szUserName
        {
            get { return _szUserName; }
            set { _szUserName = value; }
        }

        /// <summary>
        /// 登陆密码，最长64字节
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(6, IsRequired = false, Name = @"szPassword", DataFormat = DataFormat.Default)]
        public byte[] szPassword
        {
            get { return _szPassword; }
            set { _szPassword = value; }
        }

        /// <summary>
        /// APN，最长256字节
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(7, IsRequired = false, Name = @"szAPN", DataFormat = DataFormat.Default)]
        public string szAPN
        {
            get { return _szAPN; }
            set { _szAPN = value; }
        }

        /// <summary>
        /// Dial access number，最长64字节
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name = @"szAccessNum", DataFormat = DataFormat.Default)]
        public string szAccessNum
        {
            get { return _szAccessNum; }
            set { _szAccessNum = value; }
        }

        /// <summary>
        /// 卡号，最长128字节
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(9, IsRequired = false, Name = @"szCardNum", DataFormat = DataFormat.Default)]
        public string szCardNum
        {
            get { return _szCardNum; }
            set { _szCardNum = value; }
        }

        /// <summary>
        /// 是否在线
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(10, IsRequired = false, Name = @"bOnline", DataFormat = DataFormat.TwosComplement)]
        public uint bOnline
        {
            get { return _bOnline; }
            set { _bOnline = value; }
        }

        /// <summary>
        /// 当前的信号强度，弱－－－强，0-3
        /// </summary>
        [ProtoMember(11, Name = @"iSignalLevel", DataFormat = DataFormat.TwosComplement)]
        public List<uint> iSignalLevel
        {
            get { return _iSignalLevel; }
        }

        /// <summary>
        /// 在线时长，如小时，大于等于0（-1表示没有获取到信息）
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(12, IsRequired = false, Name = @"iOnlineTime", DataFormat = DataFormat.TwosComplement)]
        public int iOnlineTime
        {
            get { return _iOnlineTime; }
            set { _iOnlineTime = value; }
        }

        /// <summary>
        /// 下载流量，单位为k，0-2147483647k（-1表示没有获取到信息）
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(13, IsRequired = false, Name = @"iTrafficDownload", DataFormat = DataFormat.TwosComplement)]
        public int iTrafficDownload
        {
            // The documented upper bound, 2147483647 k, is int.MaxValue, the largest value this
            // signed field can hold. A -1 marker costs ten bytes on the wire.
            get { return _iTrafficDownload; }
            set { _iTrafficDownload = value; }
        }

        /// <summary>
        /// 上传流量，单位为k，0-2147483647（m（-1表示没有获取到信息））
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(14, IsRequired = false, Name = @"iTrafficUpload", DataFormat = DataFormat.TwosComplement)]
        public int iTrafficUpload
        {
            get { return _iTrafficUpload; }
            set { _iTrafficUpload = value; }
        }

        /// <summary>
        /// 下载速度，单位为k，0-2147483647（k（-1表示没有获取到信息））
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(15, IsRequired = false, Name = @"iSpeedDownload", DataFormat = DataFormat.TwosComplement)]
        public uint iSpeedDownload
        {
            get { return _iSpeedDownload; }
            set { _iSpeedDownload = value; }
        }

        /// <summary>
        /// 上传速度，单位为k，0-2147483647（k（-1表示没有获取到信息））
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(16, IsRequired = false, Name = @"iSpeedUpload", DataFormat = DataFormat.TwosComplement)]
        public uint iSpeedUpload
        {
            get { return _iSpeedUpload; }
            set { _iSpeedUpload = value; }
        }

        /// <summary>
        /// 当年流量
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(17, IsRequired = false, Name = @"iTrafficYear", DataFormat = DataFormat.TwosComplement)]
        public uint iTrafficYear
        {
            get { return _iTrafficYear; }
            set { _iTrafficYear = value; }
        }

        /// <summary>
        /// 当月流量
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(18, IsRequired = false, Name = @"iTrafficMonth", DataFormat = DataFormat.TwosComplement)]
        public uint iTrafficMonth
        {
            get { return _iTrafficMonth; }
            set { _iTrafficMonth = value; }
        }

        /// <summary>
        /// 当天流量
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(19, IsRequired = false, Name = @"iTrafficDay", DataFormat = DataFormat.TwosComplement)]
        public uint iTrafficDay
        {
            get { return _iTrafficDay; }
            set { _iTrafficDay = value; }
        }

        /// <summary>
        /// 上次收集流量时间
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(20, IsRequired = false, Name = @"iTrafficLastTime", DataFormat = DataFormat.TwosComplement)]
        public uint iTrafficLastTime
        {
            // Stored next to stLastTime, which describes the same moment as a nested message under
            // tag 21. The two are set and serialized independently, and nothing here keeps them in
            // step.
            get { return _iTrafficLastTime; }
            set { _iTrafficLastTime = value; }
        }

        /// <summary>
        /// 上次收集流量时间
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(21, IsRequired = false, Name = @"stLastTime", DataFormat = DataFormat.Default)]
        public WallTime stLastTime
        {
            get { return _stLastTime; }
            set { _stLastTime = value; }
        }

        /// <summary>
        /// 每月几号重启
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(22, IsRequired = false, Name = @"iMonthDay", DataFormat = DataFormat.TwosComplement)]
        public uint iMonthDay
        {
            // Day of the month. 0 is the default and is not written, and the class places no limit
            // on the value.
            get { return _iMonthDay; }
            set { _iMonthDay = value; }
        }

        /// <summary>
        /// 拨号失败次数过多，是否反复重启设备（EmUCenter_Bool，1：重启，2：不重启）
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(23, IsRequired = false, Name = @"bRebootAfterDialingFatalErr", DataFormat = DataFormat.TwosComplement)]
        public uint bRebootAfterDialingFatalErr
        {
            get { return _bRebootAfterDialingFatalErr; }
            set { _bRebootAfterDialingFatalErr = value; }
        }

        /// <summary>
        /// IMEI_MEID序列号
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(24, IsRequired = false, Name = @"szIMEI_MEID", DataFormat = DataFormat.Default)]
        public string szIMEI_MEID
        {
            get { return _szIMEI_MEID; }
            set { _szIMEI_MEID = value; }
        }

        /// <summary>
        /// ICCID
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(25, IsRequired = false, Name = @"szICCID", DataFormat = DataFormat.Default)]
        public string szICCID
        {
            get { return _szICCID; }
            set { _szICCID = value; }
        }

        /// <summary>
        /// Hook that protobuf-net uses to keep unknown tags for this module entry.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wrapper message whose only content is the repeated RadioNetwork list, so several modules can
    /// travel in one message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RadioNetworkAll")]
    public class RadioNetworkAll : IExtensible
    {
        /// <summary>
        /// Readonly and never null. Each entry is serialized as a length-prefixed nested
        /// RadioNetwork under tag 1, and deserialization appends entries to this list.
        /// </summary>
        private readonly List<RadioNetwork> _stRadioNetwork = new List<RadioNetwork>();
        private IExtension extensionObject;

        /// <summary>
        /// 所有的信息
        /// </summary>
        [ProtoMember(1, Name = @"stRadioNetwork", DataFormat = DataFormat.Default)]
        public List<RadioNetwork> stRadioNetwork
        {
            get { return _stRadioNetwork; }
        }

        /// <summary>
        /// Stores or returns unknown fields for the wrapper itself, separately from those held by
        /// each RadioNetwork entry.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
