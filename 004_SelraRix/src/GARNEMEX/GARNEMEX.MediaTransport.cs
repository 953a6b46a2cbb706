/*
 * Defines protobuf-net contracts for a staged session open (FTP_SESSION_OPEN and its Stage1 to
 * Stage3 types) and for stream descriptions (SDP_Info with its nested SDP_Video and SDP_Audio).
 * All four session types put a uint iVersion under tag 1. Stage1 to Stage3 share tags 1 to 6 with
 * identical names and types, and Stage2 and Stage3 both add two strings under tags 7 and 8, which
 * makes those two identical on the wire. Protobuf carries no type name, so the caller decides
 * which class a payload is read as. Each class is a property bag without logic, and each keeps
 * unknown tags in its extension object.
 */
namespace GARNEMEX {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FTP_SESSION_OPEN")]
  public partial class FTP_SESSION_OPEN : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Sets only tag 1 and a signed 64-bit tag 2. A Stage1 payload read as this type would place
    /// its tag-2 iFTPSessionID into iRandomClient and keep tags 3 to 6 as extensions, so the caller
    /// must know which message it holds.
    /// </summary>
    public FTP_SESSION_OPEN() {}
    
    private uint _iVersion;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iVersion
    {
      get { return _iVersion; }
      set { _iVersion = value; }
    }
    private long _iRandomClient;
    /// <summary>
    /// This is a long encoded as TwosComplement: a negative value such as -1 takes ten varint
    /// bytes, while 1 takes one. A value of 0 matches the DefaultValue and is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iRandomClient", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iRandomClient
    {
      get { return _iRandomClient; }
      set { _iRandomClient = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FTP_SESSION_OPEN_Stage1")]
  public partial class FTP_SESSION_OPEN_Stage1 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tags 1 to 6 match Stage2 and Stage3 in number, name and type. A Stage2 or Stage3 payload
    /// read as Stage1 therefore fills these six fields and keeps tags 7 and 8 in the extension
    /// object instead of dropping them.
    /// </summary>
    public FTP_SESSION_OPEN_Stage1() {}
    
    private uint _iVersion;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iVersion
    {
      get { return _iVersion; }
      set { _iVersion = value; }
    }
    private uint _iFTPSessionID;
    /// <summary>
    /// An unsigned varint under tag 2 in all three Stage types. Because 0 is the default and is
    /// left off the wire, a reader cannot distinguish a session id of 0 from an absent one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iFTPSessionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iFTPSessionID
    {
      get { return _iFTPSessionID; }
      set { _iFTPSessionID = value; }
    }
    /// <summary>
    /// iKeyLow and iKeyHigh are two independent signed 64-bit fields under tags 3 and 4, and
    /// nothing here combines them. A negative value in either one takes ten bytes on the wire.
    /// </summary>
    private long _iKeyLow;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iKeyLow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iKeyLow
    {
      get { return _iKeyLow; }
      set { _iKeyLow = value; }
    }
    private long _iKeyHigh;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iKeyHigh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iKeyHigh
    {
      get { return _iKeyHigh; }
      set { _iKeyHigh = value; }
    }
    /// <summary>
    /// Ports are uint varints with no range check. For example, 65535 (0xFFFF, sixteen bits) needs
    /// three varint bytes because each byte carries seven bits. A value above 65535 is accepted as
    /// it is.
    /// </summary>
    private uint _iCmdPort;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iCmdPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iCmdPort
    {
      get { return _iCmdPort; }
      set { _iCmdPort = value; }
    }
    private uint _iDataPort;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iDataPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iDataPort
    {
      get { return _iDataPort; }
      set { _iDataPort = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FTP_SESSION_OPEN_Stage2")]
  public partial class FTP_SESSION_OPEN_Stage2 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeats Stage1's six fields and adds strings under tags 7 and 8. It has the same layout as
    /// Stage3, so each type can read the other's bytes without loss.
    /// </summary>
    public FTP_SESSION_OPEN_Stage2() {}
    
    private uint _iVersion;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iVersion
    {
      get { return _iVersion; }
      set { _iVersion = value; }
    }
    private uint _iFTPSessionID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iFTPSessionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iFTPSessionID
    {
      get { return _iFTPSessionID; }
      set { _iFTPSessionID = value; }
    }
    private long _iKeyLow;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iKeyLow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iKeyLow
    {
      get { return _iKeyLow; }
      set { _iKeyLow = value; }
    }
    private long _iKeyHigh;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iKeyHigh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iKeyHigh
    {
      get { return _iKeyHigh; }
      set { _iKeyHigh = value; }
    }
    private uint _iCmdPort;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iCmdPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iCmdPort
    {
      get { return _iCmdPort; }
      set { _iCmdPort = value; }
    }
    private uint _iDataPort;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iDataPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iDataPort
    {
      get { return _iDataPort; }
      set { _iDataPort = value; }
    }
    /// <summary>
    /// The empty string is the default and is not written, and a null is skipped too, so either one
    /// reads back as "".
    /// </summary>
    private string _szAddr = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"szAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szAddr
    {
      get { return _szAddr; }
      set { _szAddr = value; }
    }
    private string _szFTPID = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"szFTPID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szFTPID
    {
      get { return _szFTPID; }
      set { _szFTPID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FTP_SESSION_OPEN_Stage3")]
  public partial class FTP_SESSION_OPEN_Stage3 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has the same eight tags, names and types as Stage2. Changing a field here without changing
    /// Stage2, and Stage1 for tags 1 to 6, makes payloads read under the other type disagree.
    /// </summary>
    public FTP_SESSION_OPEN_Stage3() {}
    
    private uint _iVersion;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iVersion
    {
      get { return _iVersion; }
      set { _iVersion = value; }
    }
    private uint _iFTPSessionID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iFTPSessionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iFTPSessionID
    {
      get { return _iFTPSessionID; }
      set { _iFTPSessionID = value; }
    }
    private long _iKeyLow;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iKeyLow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iKeyLow
    {
      get { return _iKeyLow; }
      set { _iKeyLow = value; }
    }
    private long _iKeyHigh;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iKeyHigh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long iKeyHigh
    {
      get { return _iKeyHigh; }
      set { _iKeyHigh = value; }
    }
    private uint _iCmdPort;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iCmdPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iCmdPort
    {
      get { return _iCmdPort; }
      set { _iCmdPort = value; }
    }
    private uint _iDataPort;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iDataPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iDataPort
    {
      get { return _iDataPort; }
      set { _iDataPort = value; }
    }
    private string _szAddr = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"szAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szAddr
    {
      get { return _szAddr; }
      set { _szAddr = value; }
    }
    private string _szFTPID = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"szFTPID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szFTPID
    {
      get { return _szFTPID; }
      set { _szFTPID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDP_Video")]
  public partial class SDP_Video : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested in SDP_Info under tag 7 as pVideoSDPParam. Width and height are unsigned varints, and
    /// nothing checks that either one is non-zero.
    /// </summary>
    public SDP_Video() {}
    
    private uint _iWidth;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iWidth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iWidth
    {
      get { return _iWidth; }
      set { _iWidth = value; }
    }
    private uint _iHeight;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iHeight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iHeight
    {
      get { return _iHeight; }
      set { _iHeight = value; }
    }
    /// <summary>
    /// A byte[] is written as a length-prefixed field under tag 3. Null matches the DefaultValue
    /// and is not written, so after reading a message without tag 3 the property stays null.
    /// </summary>
    private byte[] _pExtraData = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pExtraData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] pExtraData
    {
      get { return _pExtraData; }
      set { _pExtraData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDP_Audio")]
  public partial class SDP_Audio : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested in SDP_Info under tag 8 as pAudioSDPParam. Its four numbers and its byte array are
    /// stored exactly as given, with no validation.
    /// </summary>
    public SDP_Audio() {}
    
    private uint _iBitrate;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iBitrate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iBitrate
    {
      get { return _iBitrate; }
      set { _iBitrate = value; }
    }
    /// <summary>
    /// Each of these uints is a varint. A value of 48000, for example, needs three bytes because it
    /// exceeds 16383, the largest two-byte value, and 0 is left out.
    /// </summary>
    private uint _iSampleRate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iSampleRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iSampleRate
    {
      get { return _iSampleRate; }
      set { _iSampleRate = value; }
    }
    private uint _iChannelCount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iChannelCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iChannelCount
    {
      get { return _iChannelCount; }
      set { _iChannelCount = value; }
    }
    private uint _iSampleFormat;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iSampleFormat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iSampleFormat
    {
      get { return _iSampleFormat; }
      set { _iSampleFormat = value; }
    }
    /// <summary>
    /// Uses tag 5 here, while SDP_Video keeps its pExtraData under tag 3. The two classes are
    /// separate contracts, so their tags need not match, but each tag must stay fixed.
    /// </summary>
    private byte[] _pExtraData = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pExtraData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] pExtraData
    {
      get { return _pExtraData; }
      set { _pExtraData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDP_Info")]
  public partial class SDP_Info : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds flat numeric fields under tags 1 to 6 plus two optional nested parts. Both nested
    /// members may be set together or both left null, since nothing here enforces one per instance.
    /// </summary>
    public SDP_Info() {}
    
    private uint _iMediaDir;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iMediaDir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iMediaDir
    {
      get { return _iMediaDir; }
      set { _iMediaDir = value; }
    }
    /// <summary>
    /// iSSRC_Source and iSSRC_Target are separate uint fields. Any value at or above 2^28 takes
    /// five varint bytes, which is the most a uint can need.
    /// </summary>
    private uint _iSSRC_Source;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iSSRC_Source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iSSRC_Source
    {
      get { return _iSSRC_Source; }
      set { _iSSRC_Source = value; }
    }
    private uint _iSSRC_Target;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iSSRC_Target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iSSRC_Target
    {
      get { return _iSSRC_Target; }
      set { _iSSRC_Target = value; }
    }
    /// <summary>
    /// A plain uint under tag 4. Any value is accepted, and 0 is left off the wire like the other
    /// numeric fields.
    /// </summary>
    private uint _ipt;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ipt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint ipt
    {
      get { return _ipt; }
      set { _ipt = value; }
    }
    private uint _iCodeID;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iCodeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iCodeID
    {
      get { return _iCodeID; }
      set { _iCodeID = value; }
    }
    private uint _iClockRate;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iClockRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iClockRate
    {
      get { return _iClockRate; }
      set { _iClockRate = value; }
    }
    /// <summary>
    /// Null by default and not written while null, so an SDP_Info read without tag 7 leaves it
    /// null. When tag 7 is present, reading yields a new SDP_Video whose own absent fields read as
    /// 0 or null.
    /// </summary>
    private SDP_Video _pVideoSDPParam = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pVideoSDPParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SDP_Video pVideoSDPParam
    {
      get { return _pVideoSDPParam; }
      set { _pVideoSDPParam = value; }
    }
    private SDP_Audio _pAudioSDPParam = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"pAudioSDPParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SDP_Audio pAudioSDPParam
    {
      get { return _pAudioSDPParam; }
      set { _pAudioSDPParam = value; }
    }
    /// <summary>
    /// Unknown tags land in this object and are written back when the SDP_Info is serialized again,
    /// so fields from a newer peer survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
