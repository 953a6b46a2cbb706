/*
 * Declares protobuf-net message classes that a serializer turns into and builds from the protobuf
 * wire format, each member bound to a fixed field tag through ProtoMember. The classes nest:
 * VideoIn and AudioIn each hold a ChannelDevConnectCfg, AudioIn holds an AudioVqe, AudioOut holds
 * an AudioDecoderParam and ChannelNetProtoOut holds an RtmpParam, while the alert classes hold
 * only numbers. No method here calls into another class; the serializer drives all traffic through
 * the property getters, setters and list instances. Nested message properties start as null, so a
 * caller must assign an instance before setting members beneath it, and each class keeps unknown
 * wire fields in its own extension object so they survive a read followed by a write.
 */
namespace GARNEMEX.PUConfig
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VideoIn")]
  public partial class VideoIn : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// VideoIn maps to the message named VideoIn, with tags 1 through 21. Tag 21 is declared
    /// between tags 6 and 7, and tag 6 in AudioIn is declared first; the wire identity of a member
    /// is its tag number, not its position in the class, so moving a declaration is harmless but
    /// changing a number breaks compatibility with existing data.
    /// </summary>
    public VideoIn() {}
    
    /// <summary>
    /// The list is readonly and has only a getter, so protobuf-net fills it by adding to the
    /// existing instance and callers change it with Add or Clear instead of replacing it. Each
    /// element is written as its own tag-1 entry, and an empty list writes nothing, so empty and
    /// absent look the same after a round trip.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GARNEMEX.PUConfig.VideoColorCtl> _stVCC = new global::System.Collections.Generic.List<GARNEMEX.PUConfig.VideoColorCtl>();
    [global::ProtoBuf.ProtoMember(1, Name=@"stVCC", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GARNEMEX.PUConfig.VideoColorCtl> stVCC
    {
      get { return _stVCC; }
    }
  
    /// <summary>
    /// Starts as null; a null value is not written, and reading a stream without tag 2 leaves it
    /// null, so code that reaches into stMD must test for null first.
    /// </summary>
    private GARNEMEX.PUConfig.MotionDetect _stMD = default(GARNEMEX.PUConfig.MotionDetect);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"stMD", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.MotionDetect))]
    public GARNEMEX.PUConfig.MotionDetect stMD
    {
      get { return _stMD; }
      set { _stMD = value; }
    }
  
    /// <summary>
    /// Same null rule as stMD, on tag 3.
    /// </summary>
    private GARNEMEX.PUConfig.VideoShelter _stShelter = default(GARNEMEX.PUConfig.VideoShelter);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stShelter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.VideoShelter))]
    public GARNEMEX.PUConfig.VideoShelter stShelter
    {
      get { return _stShelter; }
      set { _stShelter = value; }
    }
  
    /// <summary>
    /// Same null rule as stMD, on tag 4.
    /// </summary>
    private GARNEMEX.PUConfig.VideoOcclusionDetect _stOcclusion = default(GARNEMEX.PUConfig.VideoOcclusionDetect);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stOcclusion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.VideoOcclusionDetect))]
    public GARNEMEX.PUConfig.VideoOcclusionDetect stOcclusion
    {
      get { return _stOcclusion; }
      set { _stOcclusion = value; }
    }
  
    /// <summary>
    /// Repeated tag 5, filled and written the same way as stVCC. Nothing in this class checks
    /// iVideoFormatIndex against the count of this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GARNEMEX.PUConfig.VideoFormat> _stVideoFormat = new global::System.Collections.Generic.List<GARNEMEX.PUConfig.VideoFormat>();
    [global::ProtoBuf.ProtoMember(5, Name=@"stVideoFormat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GARNEMEX.PUConfig.VideoFormat> stVideoFormat
    {
      get { return _stVideoFormat; }
    }
  
    /// <summary>
    /// TwosComplement writes the uint as a plain varint, and DefaultValue(0) makes the serializer
    /// skip a zero, so a written 0 and a missing field read back identically as 0. Example: value 1
    /// goes out as key (6 &lt;&lt; 3) | 0 = 0x30 followed by 0x01, two bytes in all.
    /// </summary>
    private uint _iVideoFormatIndex = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iVideoFormatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iVideoFormatIndex
    {
      get { return _iVideoFormatIndex; }
      set { _iVideoFormatIndex = value; }
    }
  
    private GARNEMEX.PUConfig.ChannelDevConnectCfg _stChannelDevConnectCfg = default(GARNEMEX.PUConfig.ChannelDevConnectCfg);
    /// <summary>
    /// Tag 21 is above 15, so its key takes two bytes: (21 &lt;&lt; 3) | 2 = 170, varint-encoded as
    /// 0xAA 0x01. Tags 1 through 15 fit a one-byte key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"stChannelDevConnectCfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.ChannelDevConnectCfg))]
    public GARNEMEX.PUConfig.ChannelDevConnectCfg stChannelDevConnectCfg
    {
      get { return _stChannelDevConnectCfg; }
      set { _stChannelDevConnectCfg = value; }
    }
  
    /// <summary>
    /// Signed int written as TwosComplement varint: 0 is skipped by the default, 1 to 127 take one
    /// byte, and a negative value such as -1 is sign-extended to 64 bits and takes ten bytes.
    /// </summary>
    private int _iOSDIcon = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"iOSDIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int iOSDIcon
    {
      get { return _iOSDIcon; }
      set { _iOSDIcon = value; }
    }
  
    /// <summary>
    /// Starts as "" and DefaultValue("") skips an empty string; a null is not written either, so
    /// after assigning null, writing and reading back, the field holds "" from its initializer.
    /// Other values go out as length-prefixed UTF-8.
    /// </summary>
    private string _szOSDIcon = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"szOSDIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szOSDIcon
    {
      get { return _szOSDIcon; }
      set { _szOSDIcon = value; }
    }
  
    /// <summary>
    /// Attribute arguments must be constants, and default(ImagePos) qualifies only as null, so
    /// ImagePos is a reference type: assigning one object to two of the five position properties
    /// makes them share it, and a change through one shows through the other.
    /// </summary>
    private GARNEMEX.PUConfig.ImagePos _stOSDIconPos = default(GARNEMEX.PUConfig.ImagePos);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"stOSDIconPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.ImagePos))]
    public GARNEMEX.PUConfig.ImagePos stOSDIconPos
    {
      get { return _stOSDIconPos; }
      set { _stOSDIconPos = value; }
    }
  
    /// <summary>
    /// String on tag 10 with the same empty and null rules as szOSDIcon.
    /// </summary>
    private string _szOSDTitle = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"szOSDTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szOSDTitle
    {
      get { return _szOSDTitle; }
      set { _szOSDTitle = value; }
    }
  
    /// <summary>
    /// Position on tag 11; null until assigned and not written while null.
    /// </summary>
    private GARNEMEX.PUConfig.ImagePos _stOSDTitlePos = default(GARNEMEX.PUConfig.ImagePos);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"stOSDTitlePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.ImagePos))]
    public GARNEMEX.PUConfig.ImagePos stOSDTitlePos
    {
      get { return _stOSDTitlePos; }
      set { _stOSDTitlePos = value; }
    }
  
    /// <summary>
    /// Tag 12; zero is not written and an absent field reads as zero.
    /// </summary>
    private uint _iOSDTitleFontSize = default(uint);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"iOSDTitleFontSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iOSDTitleFontSize
    {
      get { return _iOSDTitleFontSize; }
      set { _iOSDTitleFontSize = value; }
    }
  
    /// <summary>
    /// Tag 13, stored and encoded as a plain uint varint with zero skipped; no range is enforced
    /// here.
    /// </summary>
    private uint _cOSDTime = default(uint);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"cOSDTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint cOSDTime
    {
      get { return _cOSDTime; }
      set { _cOSDTime = value; }
    }
  
    /// <summary>
    /// Tag 14, same encoding and zero rule as cOSDTime.
    /// </summary>
    private uint _cOSDTimeSplitChar = default(uint);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"cOSDTimeSplitChar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint cOSDTimeSplitChar
    {
      get { return _cOSDTimeSplitChar; }
      set { _cOSDTimeSplitChar = value; }
    }
  
    /// <summary>
    /// Tag 15 is the last one whose key fits in a single byte: (15 &lt;&lt; 3) | 0 = 120, below
    /// 128.
    /// </summary>
    private uint _iOSDTimeFontSize = default(uint);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"iOSDTimeFontSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iOSDTimeFontSize
    {
      get { return _iOSDTimeFontSize; }
      set { _iOSDTimeFontSize = value; }
    }
  
    /// <summary>
    /// Tag 16 needs a two-byte key: (16 &lt;&lt; 3) | 2 = 130, varint-encoded as 0x82 0x01, so from
    /// here on each present field costs one extra byte.
    /// </summary>
    private GARNEMEX.PUConfig.ImagePos _stOSDTimePos = default(GARNEMEX.PUConfig.ImagePos);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"stOSDTimePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.ImagePos))]
    public GARNEMEX.PUConfig.ImagePos stOSDTimePos
    {
      get { return _stOSDTimePos; }
      set { _stOSDTimePos = value; }
    }
  
    /// <summary>
    /// Tag 17; null until assigned, like the other position members.
    /// </summary>
    private GARNEMEX.PUConfig.ImagePos _stOSDGPSPos = default(GARNEMEX.PUConfig.ImagePos);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"stOSDGPSPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.ImagePos))]
    public GARNEMEX.PUConfig.ImagePos stOSDGPSPos
    {
      get { return _stOSDGPSPos; }
      set { _stOSDGPSPos = value; }
    }
  
    /// <summary>
    /// Tag 18; zero is skipped on write.
    /// </summary>
    private uint _iOSDGPSFontSize = default(uint);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"iOSDGPSFontSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iOSDGPSFontSize
    {
      get { return _iOSDGPSFontSize; }
      set { _iOSDGPSFontSize = value; }
    }
  
    /// <summary>
    /// Tag 19; null until assigned.
    /// </summary>
    private GARNEMEX.PUConfig.ImagePos _stOSDNamePos = default(GARNEMEX.PUConfig.ImagePos);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"stOSDNamePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.ImagePos))]
    public GARNEMEX.PUConfig.ImagePos stOSDNamePos
    {
      get { return _stOSDNamePos; }
      set { _stOSDNamePos = value; }
    }
  
    /// <summary>
    /// Tag 20, the highest uint tag in this class.
    /// </summary>
    private uint _iOSDNameFontSize = default(uint);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"iOSDNameFontSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iOSDNameFontSize
    {
      get { return _iOSDNameFontSize; }
      set { _iOSDNameFontSize = value; }
    }
    /// <summary>
    /// Holds fields read from the stream whose tags no member here claims, so a message from a
    /// sender with extra fields keeps them when written back. Each instance owns its own extension
    /// object; none is shared between messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// Extensible.GetExtensionObject creates the object lazily when createIfMissing is true and
    /// otherwise may return null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AudioVqe")]
  public partial class AudioVqe : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AudioVqe maps to the AudioVqe message with tags 1 to 3 and is carried by AudioIn through
    /// stVqe.
    /// </summary>
    public AudioVqe() {}
    
    private uint _iEnableNoise = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iEnableNoise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iEnableNoise
    {
      get { return _iEnableNoise; }
      set { _iEnableNoise = value; }
    }
  
    /// <summary>
    /// A byte array written as length-delimited raw bytes on tag 2; its default is null, and a null
    /// array is not written. Nothing here limits its length.
    /// </summary>
    private byte[] _iNoiseLevel = default(byte[]);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iNoiseLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(byte[]))]
    public byte[] iNoiseLevel
    {
      get { return _iNoiseLevel; }
      set { _iNoiseLevel = value; }
    }
  
    /// <summary>
    /// Plain uint on tag 3; nothing in this class checks it against the length of iNoiseLevel.
    /// </summary>
    private uint _iNoiseLevelIndex = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iNoiseLevelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iNoiseLevelIndex
    {
      get { return _iNoiseLevelIndex; }
      set { _iNoiseLevelIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AudioIn")]
  public partial class AudioIn : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AudioIn maps to the AudioIn message with tags 1 through 8; its first declared member carries
    /// tag 6.
    /// </summary>
    public AudioIn() {}
    
    /// <summary>
    /// Same ChannelDevConnectCfg type as in VideoIn, but tag 6 here against 21 there; tags are
    /// scoped to each message, so the two never collide.
    /// </summary>
    private GARNEMEX.PUConfig.ChannelDevConnectCfg _stChannelDevConnectCfg = default(GARNEMEX.PUConfig.ChannelDevConnectCfg);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"stChannelDevConnectCfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.ChannelDevConnectCfg))]
    public GARNEMEX.PUConfig.ChannelDevConnectCfg stChannelDevConnectCfg
    {
      get { return _stChannelDevConnectCfg; }
      set { _stChannelDevConnectCfg = value; }
    }
  
    private uint _iInput = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iInput", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iInput
    {
      get { return _iInput; }
      set { _iInput = value; }
    }
  
    /// <summary>
    /// Tag 2; zero is skipped, so a stream without it reads back as zero channels.
    /// </summary>
    private uint _iChannelCount = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iChannelCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iChannelCount
    {
      get { return _iChannelCount; }
      set { _iChannelCount = value; }
    }
  
    /// <summary>
    /// Varint length grows with the value: 48000 lies between 16384 and 2097152 and so takes three
    /// bytes after its one-byte key.
    /// </summary>
    private uint _iSamplesPerSec = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iSamplesPerSec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iSamplesPerSec
    {
      get { return _iSamplesPerSec; }
      set { _iSamplesPerSec = value; }
    }
  
    private uint _iBitsPerSample = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iBitsPerSample", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iBitsPerSample
    {
      get { return _iBitsPerSample; }
      set { _iBitsPerSample = value; }
    }
  
    private uint _iVolume = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iVolume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iVolume
    {
      get { return _iVolume; }
      set { _iVolume = value; }
    }
  
    /// <summary>
    /// Nested AudioVqe on tag 7; null until assigned and not written while null.
    /// </summary>
    private GARNEMEX.PUConfig.AudioVqe _stVqe = default(GARNEMEX.PUConfig.AudioVqe);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stVqe", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.AudioVqe))]
    public GARNEMEX.PUConfig.AudioVqe stVqe
    {
      get { return _stVqe; }
      set { _stVqe = value; }
    }
  
    /// <summary>
    /// Tag 8, the highest in AudioIn; zero is skipped on write.
    /// </summary>
    private uint _iEnableHalfDuplex = default(uint);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"iEnableHalfDuplex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iEnableHalfDuplex
    {
      get { return _iEnableHalfDuplex; }
      set { _iEnableHalfDuplex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AudioDecoderParam")]
  public partial class AudioDecoderParam : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AudioDecoderParam maps to its own message with tags 1 to 3 and is carried by AudioOut
    /// through stADParam.
    /// </summary>
    public AudioDecoderParam() {}
    
    private uint _bEnable = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint bEnable
    {
      get { return _bEnable; }
      set { _bEnable = value; }
    }
  
    /// <summary>
    /// Readonly repeated uint list on tag 2 without IsPacked, so each value gets its own key: three
    /// entries produce three key and varint pairs.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _iAudioCodecAll = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name=@"iAudioCodecAll", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> iAudioCodecAll
    {
      get { return _iAudioCodecAll; }
    }
  
    /// <summary>
    /// Plain uint on tag 3; no check ties it to the count of iAudioCodecAll.
    /// </summary>
    private uint _iAudioCodecIndex = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iAudioCodecIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iAudioCodecIndex
    {
      get { return _iAudioCodecIndex; }
      set { _iAudioCodecIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AudioOut")]
  public partial class AudioOut : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AudioOut maps to the AudioOut message with tags 1 to 5; unlike AudioIn it carries no
    /// connection or AudioVqe member.
    /// </summary>
    public AudioOut() {}
    
    /// <summary>
    /// Nested message on tag 1; null until assigned, so reading stADParam members needs a null
    /// check.
    /// </summary>
    private GARNEMEX.PUConfig.AudioDecoderParam _stADParam = default(GARNEMEX.PUConfig.AudioDecoderParam);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stADParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.AudioDecoderParam))]
    public GARNEMEX.PUConfig.AudioDecoderParam stADParam
    {
      get { return _stADParam; }
      set { _stADParam = value; }
    }
  
    private uint _iChannelCount = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iChannelCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iChannelCount
    {
      get { return _iChannelCount; }
      set { _iChannelCount = value; }
    }
  
    private uint _iSamplesPerSec = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iSamplesPerSec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iSamplesPerSec
    {
      get { return _iSamplesPerSec; }
      set { _iSamplesPerSec = value; }
    }
  
    private uint _iBitsPerSample = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iBitsPerSample", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iBitsPerSample
    {
      get { return _iBitsPerSample; }
      set { _iBitsPerSample = value; }
    }
  
    private uint _iVolume = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iVolume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iVolume
    {
      get { return _iVolume; }
      set { _iVolume = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RtmpParam")]
  public partial class RtmpParam : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// RtmpParam maps to its message with tags 1 to 7 and is carried by ChannelNetProtoOut.
    /// </summary>
    public RtmpParam() {}
    
    private uint _bEnable = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint bEnable
    {
      get { return _bEnable; }
      set { _bEnable = value; }
    }
  
    private uint _iOnlineTime = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iOnlineTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iOnlineTime
    {
      get { return _iOnlineTime; }
      set { _iOnlineTime = value; }
    }
  
    private uint _iRealTimeRate = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iRealTimeRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iRealTimeRate
    {
      get { return _iRealTimeRate; }
      set { _iRealTimeRate = value; }
    }
  
    /// <summary>
    /// Unsigned 64-bit varint: 300 encodes as 0xAC 0x02, and any value at or above 2^63 takes the
    /// full ten bytes.
    /// </summary>
    private ulong _iTotalData = default(ulong);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iTotalData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong iTotalData
    {
      get { return _iTotalData; }
      set { _iTotalData = value; }
    }
  
    /// <summary>
    /// String on tag 5; empty and null are both left off the wire and read back as "".
    /// </summary>
    private string _szServerAddr = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"szServerAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szServerAddr
    {
      get { return _szServerAddr; }
      set { _szServerAddr = value; }
    }
  
    /// <summary>
    /// Stored as uint, so any value from 0 to 4294967295 is kept as given; only zero is skipped.
    /// </summary>
    private uint _bActive = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"bActive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint bActive
    {
      get { return _bActive; }
      set { _bActive = value; }
    }
  
    /// <summary>
    /// Tag 7, highest in RtmpParam; zero is skipped on write.
    /// </summary>
    private uint _iStatus = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"iStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iStatus
    {
      get { return _iStatus; }
      set { _iStatus = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChannelNetProtoOut")]
  public partial class ChannelNetProtoOut : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ChannelNetProtoOut wraps one RtmpParam on tag 1; a new instance holds null there, so it
    /// serializes to zero bytes.
    /// </summary>
    public ChannelNetProtoOut() {}
    
    private GARNEMEX.PUConfig.RtmpParam _stRtmpParam = default(GARNEMEX.PUConfig.RtmpParam);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stRtmpParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(GARNEMEX.PUConfig.RtmpParam))]
    public GARNEMEX.PUConfig.RtmpParam stRtmpParam
    {
      get { return _stRtmpParam; }
      set { _stRtmpParam = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlertIn_Normal")]
  public partial class AlertIn_Normal : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AlertIn_Normal maps to its message with two uint members on tags 1 and 2.
    /// </summary>
    public AlertIn_Normal() {}
    
    /// <summary>
    /// A uint, not a bool, so any value from 0 to 4294967295 is stored and sent as given.
    /// </summary>
    private uint _bType = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint bType
    {
      get { return _bType; }
      set { _bType = value; }
    }
  
    private uint _iInterval = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iInterval", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iInterval
    {
      get { return _iInterval; }
      set { _iInterval = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlertIn_Temperature")]
  public partial class AlertIn_Temperature : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AlertIn_Temperature has five uint members on tags 1 to 5. Nothing in the class checks how
    /// iCurTemperature, iMinTemperature and iMaxTemperature relate, and each holds only 0 through
    /// 4294967295.
    /// </summary>
    public AlertIn_Temperature() {}
    
    private uint _bEnable = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint bEnable
    {
      get { return _bEnable; }
      set { _bEnable = value; }
    }
  
    private uint _iCurTemperature = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iCurTemperature", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iCurTemperature
    {
      get { return _iCurTemperature; }
      set { _iCurTemperature = value; }
    }
  
    private uint _iMinTemperature = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iMinTemperature", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iMinTemperature
    {
      get { return _iMinTemperature; }
      set { _iMinTemperature = value; }
    }
  
    private uint _iMaxTemperature = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iMaxTemperature", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iMaxTemperature
    {
      get { return _iMaxTemperature; }
      set { _iMaxTemperature = value; }
    }
  
    /// <summary>
    /// Tag 5; zero is skipped, so an absent delay reads back as zero.
    /// </summary>
    private uint _iDelay = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iDelay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iDelay
    {
      get { return _iDelay; }
      set { _iDelay = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlertIn_Voltage")]
  public partial class AlertIn_Voltage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AlertIn_Voltage uses the same tags and wire types as AlertIn_Temperature, so bytes written
    /// from one parse into the other without error, member by member in tag order.
    /// </summary>
    public AlertIn_Voltage() {}
    
    private uint _bEnable = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint bEnable
    {
      get { return _bEnable; }
      set { _bEnable = value; }
    }
  
    private uint _iCurVoltage = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iCurVoltage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iCurVoltage
    {
      get { return _iCurVoltage; }
      set { _iCurVoltage = value; }
    }
  
    private uint _iMinVoltage = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iMinVoltage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iMinVoltage
    {
      get { return _iMinVoltage; }
      set { _iMinVoltage = value; }
    }
  
    private uint _iMaxVoltage = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iMaxVoltage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iMaxVoltage
    {
      get { return _iMaxVoltage; }
      set { _iMaxVoltage = value; }
    }
  
    /// <summary>
    /// Tag 5; zero is skipped, as in AlertIn_Temperature.
    /// </summary>
    private uint _iDelay = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iDelay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iDelay
    {
      get { return _iDelay; }
      set { _iDelay = value; }
    }
    /// <summary>
    /// Per-instance store for unknown fields, filled and read the same way as in VideoIn.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
