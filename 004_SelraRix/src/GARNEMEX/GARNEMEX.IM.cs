/*
 * Defines protobuf-net message contracts, most of which nest into IM_Msg: it carries a type
 * number, a text and an id, plus optional nested parts (a PUConfig.GPSData, an IM_File, an
 * IM_AV_CALL, an IM_Notify, an IMCtrl and a PUConfig.WallTime), and IM_Msgs holds a repeated list
 * of IM_Msg. ConfParticipatorInvite stands apart, and none of the other contracts here references
 * it. The classes hold no logic: protobuf-net maps each property through its ProtoMember tag
 * number, and those numbers fix the wire layout. Changing a tag or a type therefore breaks
 * exchange with any peer still using the old contract.
 */
namespace GARNEMEX {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ConfParticipatorInvite")]
  public partial class ConfParticipatorInvite : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net uses this public parameterless constructor to create the instance before
    /// reading. The field initializers then supply the value of any tag absent from the input, so a
    /// field that was never sent reads back as "" or 0.
    /// </summary>
    public ConfParticipatorInvite() {}
    
    /// <summary>
    /// The initial value "" matches DefaultValue(""), so an empty string is not written at all, and
    /// protobuf-net skips a null string as well. Either one reads back as "", so a receiver cannot
    /// tell empty from unset.
    /// </summary>
    private string _szID = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szID
    {
      get { return _szID; }
      set { _szID = value; }
    }
    private string _szUserName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"szUserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szUserName
    {
      get { return _szUserName; }
      set { _szUserName = value; }
    }
    private uint _iPID;
    /// <summary>
    /// TwosComplement on an unsigned field is a plain varint. Tag 3 writes the key byte 0x18, from
    /// (3 &lt;&lt; 3) | 0, and a value of 300 follows as the two bytes 0xAC 0x02. A value of 0
    /// equals the DefaultValue and is left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iPID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iPID
    {
      get { return _iPID; }
      set { _iPID = value; }
    }
    /// <summary>
    /// Extensible.GetExtensionObject creates this object lazily, and only when createIfMissing is
    /// true. It holds the raw bytes of any tag the class does not declare, so those tags are
    /// written back out when the object is serialized again. Every class in this namespace repeats
    /// this pattern.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IM_AV_CALL")]
  public partial class IM_AV_CALL : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested in IM_Msg under tag 7 as stCall. Its four fields are independent, and nothing here
    /// checks how iState relates to iDuration or szCallID.
    /// </summary>
    public IM_AV_CALL() {}
    
    private string _szCallID = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szCallID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szCallID
    {
      get { return _szCallID; }
      set { _szCallID = value; }
    }
    /// <summary>
    /// This is a signed int encoded as TwosComplement. A negative value such as -1 is sign-extended
    /// to 64 bits and takes ten varint bytes, while small non-negative values take one byte.
    /// </summary>
    private int _iState = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int iState
    {
      get { return _iState; }
      set { _iState = value; }
    }
    /// <summary>
    /// Declared uint here, while IM_File.iDuration is a signed int. Code copying a value between
    /// the two must convert it, because a negative int has no uint equivalent.
    /// </summary>
    private uint _iDuration;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iDuration
    {
      get { return _iDuration; }
      set { _iDuration = value; }
    }
    private string _szApplyerUserID = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"szApplyerUserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szApplyerUserID
    {
      get { return _szApplyerUserID; }
      set { _szApplyerUserID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IM_File")]
  public partial class IM_File : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested in IM_Msg under tag 4 as stFile. The path and size are carried exactly as given, and
    /// nothing here checks that the path exists or that the size matches it.
    /// </summary>
    public IM_File() {}
    
    private string _szID = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szID
    {
      get { return _szID; }
      set { _szID = value; }
    }
    private string _szFilePath = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"szFilePath", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szFilePath
    {
      get { return _szFilePath; }
      set { _szFilePath = value; }
    }
    /// <summary>
    /// As a signed int, iFileSize tops out at 2,147,483,647, so a larger size overflows when
    /// converted into this property. A negative value would be encoded in ten bytes.
    /// </summary>
    private int _iFileSize = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iFileSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int iFileSize
    {
      get { return _iFileSize; }
      set { _iFileSize = value; }
    }
    private int _iDuration = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int iDuration
    {
      get { return _iDuration; }
      set { _iDuration = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IM_Notify")]
  public partial class IM_Notify : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested in IM_Msg under tag 8 as stNotify. Both members are unsigned varints and are left out
    /// of the output when they are 0.
    /// </summary>
    public IM_Notify() {}
    
    private uint _iContent;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iContent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iContent
    {
      get { return _iContent; }
      set { _iContent = value; }
    }
    private uint _iAttribute;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iAttribute", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iAttribute
    {
      get { return _iAttribute; }
      set { _iAttribute = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IMCtrl")]
  public partial class IMCtrl : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested in IM_Msg under tag 9 as stCtrl. Its iMsgID uses tag 2, whereas IM_Msg carries its
    /// own iMsgID under tag 6, so the two are separate fields despite sharing a name and type.
    /// </summary>
    public IMCtrl() {}
    
    private uint _iOperate;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iOperate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iOperate
    {
      get { return _iOperate; }
      set { _iOperate = value; }
    }
    private ulong _iMsgID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iMsgID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong iMsgID
    {
      get { return _iMsgID; }
      set { _iMsgID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IM_Msg")]
  public partial class IM_Msg : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Every nested member defaults to null, and any combination of them may be set at once.
    /// Nothing here ties iType to which parts are present, so readers decide that themselves.
    /// </summary>
    public IM_Msg() {}
    
    private uint _iType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"iType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint iType
    {
      get { return _iType; }
      set { _iType = value; }
    }
    private string _szTextMsg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"szTextMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string szTextMsg
    {
      get { return _szTextMsg; }
      set { _szTextMsg = value; }
    }
    /// <summary>
    /// A null reference is not written. When tag 3 is absent the property stays null after reading,
    /// so readers must check for null before using it.
    /// </summary>
    private PUConfig.GPSData _stGPSData = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stGPSData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PUConfig.GPSData stGPSData
    {
      get { return _stGPSData; }
      set { _stGPSData = value; }
    }
    private IM_File _stFile = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stFile", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public IM_File stFile
    {
      get { return _stFile; }
      set { _stFile = value; }
    }
    /// <summary>
    /// Encoded as a ulong varint: values up to 127 take one byte, and the largest ulong takes ten.
    /// </summary>
    private ulong _iMsgID;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iMsgID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong iMsgID
    {
      get { return _iMsgID; }
      set { _iMsgID = value; }
    }
    private IM_AV_CALL _stCall = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stCall", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public IM_AV_CALL stCall
    {
      get { return _stCall; }
      set { _stCall = value; }
    }
    private IM_Notify _stNotify = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"stNotify", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public IM_Notify stNotify
    {
      get { return _stNotify; }
      set { _stNotify = value; }
    }
    private IMCtrl _stCtrl = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"stCtrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public IMCtrl stCtrl
    {
      get { return _stCtrl; }
      set { _stCtrl = value; }
    }
    /// <summary>
    /// Declared last but tagged 5, which places it between stFile (4) and iMsgID (6). Only the tag
    /// number identifies a field on the wire, so moving this member within the class changes
    /// nothing.
    /// </summary>
    private PUConfig.WallTime _stSendTime = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stSendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PUConfig.WallTime stSendTime
    {
      get { return _stSendTime; }
      set { _stSendTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IM_Msgs")]
  public partial class IM_Msgs : global::ProtoBuf.IExtensible
  {
    public IM_Msgs() {}
    
    /// <summary>
    /// The list is readonly and exposed through a getter only, so protobuf-net adds decoded items
    /// to this existing list. Reading into an instance that already holds items appends to them
    /// rather than replacing them, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IM_Msg> _szmsgs = new global::System.Collections.Generic.List<IM_Msg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"szmsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IM_Msg> szmsgs
    {
      get { return _szmsgs; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
