/*
 * Defines protobuf-net message contracts for dialog requests. Layer_LCMT_GARNEMEX_Dialog_Open
 * carries a DialogParam and a DialogControlParam, Update and Control pair a long hDialog with one
 * of those, and Layer_LCMT_GARNEMEX_HDialog carries the bare handle. The parameter messages nest
 * by reference: the control parameters hold optional network, render and storage parts, and the
 * render part holds a rectangle and display settings. The Layer_SAV and Layer_SAVCodec classes
 * describe a codec context with video and audio formats and an extra-data byte array. Each class
 * is a plain property bag with no validation and no links between fields, and its ProtoMember
 * numbers fix the wire layout. Every class keeps unknown fields through IExtensible, so they
 * survive a read and rewrite.
 */
using System;
using ProtoBuf;

namespace ManagedLayer
{
	/// <summary>
	/// The message's schema name comes from the ProtoContract Name. The member numbers 1 to 10
	/// below define the binary layout, not the property names or their order. Renumbering or
	/// reusing a number breaks exchange with peers, and with stored data, that use the old numbers.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_GARNEMEX_DialogParam")]
  public class Layer_GARNEMEX_DialogParam : global::ProtoBuf.IExtensible
  {
		/// <summary>
		/// protobuf-net builds instances through this constructor when reading. The field
		/// initializers therefore run first, and any field absent from the input keeps its
		/// initializer value.
		/// </summary>
		public Layer_GARNEMEX_DialogParam() {}
		
		/// <summary>
		/// Every member in this class pairs IsRequired = false with a DefaultValue equal to its
		/// field initializer. protobuf-net omits a member whose value equals that DefaultValue, and
		/// on read the initializer fills it back in. If the two ever differ, a value equal to
		/// DefaultValue is dropped on write and comes back as the initializer, so change both
		/// together.
		/// </summary>
		private long _pUserData = default(long);
		/// <summary>
		/// TwosComplement writes the long as a plain varint. A positive value takes one to nine
		/// bytes, while any negative value, for example -1, takes ten bytes because the sign is not
		/// zigzag-encoded.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pUserData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long pUserData
		{
			get { return _pUserData; }
			set { _pUserData = value; }
		}
		/// <summary>
		/// hSession travels as its own field 2 and is not tied to pUserData. A zero session equals
		/// the default and is left out of the output, so a reader cannot tell it apart from a field
		/// that was never set.
		/// </summary>
		private long _hSession = default(long);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hSession", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long hSession
		{
			get { return _hSession; }
			set { _hSession = value; }
		}
		/// <summary>
		/// iTargetCount is an independent scalar that this class never computes from pTarget.
		/// pTarget holds one nested message rather than a list, so a sender sets both explicitly.
		/// </summary>
		private int _iTargetCount = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iTargetCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iTargetCount
		{
			get { return _iTargetCount; }
			set { _iTargetCount = value; }
		}
		/// <summary>
		/// Nested message fields use DataFormat.Default, which writes the child as a
		/// length-prefixed sub-message. A null reference, the default here, is not written, and
		/// reading input without field 4 leaves pTarget null.
		/// </summary>
		private Layer_GARNEMEX_DialogTarget _pTarget = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pTarget", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogTarget pTarget
		{
			get { return _pTarget; }
			set { _pTarget = value; }
		}
		/// <summary>
		/// stFileTarget follows the same rule as pTarget: it is optional, length-prefixed when
		/// present, and null after reading input that lacks field 5.
		/// </summary>
		private Layer_GARNEMEX_FileTarget _stFileTarget = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stFileTarget", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_FileTarget stFileTarget
		{
			get { return _stFileTarget; }
			set { _stFileTarget = value; }
		}
		/// <summary>
		/// iAVStreamDir is a raw int rather than an enum, so any integer value passes through
		/// unchecked. 0 is the default and is not written.
		/// </summary>
		private int _iAVStreamDir = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iAVStreamDir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iAVStreamDir
		{
			get { return _iAVStreamDir; }
			set { _iAVStreamDir = value; }
		}
		/// <summary>
		/// This member starts at a named enum member, GARNEMEX_STREAM_PATHWAY_AUTO, and
		/// DefaultValue repeats it. A message that leaves the pathway at AUTO omits field 7, and a
		/// reader restores AUTO from the initializer. The enum goes on the wire as the varint of
		/// its underlying integer.
		/// </summary>
		private Layer_GARNEMEX_STREAM_PATHWAY_Type _iAVStreamWay = Layer_GARNEMEX_STREAM_PATHWAY_Type.GARNEMEX_STREAM_PATHWAY_AUTO;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"iAVStreamWay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Layer_GARNEMEX_STREAM_PATHWAY_Type.GARNEMEX_STREAM_PATHWAY_AUTO)]
		public Layer_GARNEMEX_STREAM_PATHWAY_Type iAVStreamWay
		{
			get { return _iAVStreamWay; }
			set { _iAVStreamWay = value; }
		}
		/// <summary>
		/// bOverTCP is an int flag, not a bool. 0 is omitted, and any non-zero value, not only 1,
		/// is written and read back unchanged.
		/// </summary>
		private int _bOverTCP = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"bOverTCP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bOverTCP
		{
			get { return _bOverTCP; }
			set { _bOverTCP = value; }
		}
		/// <summary>
		/// An empty string equals DefaultValue and is skipped, so a reader with no field 9 gets the
		/// empty initializer rather than null. Non-empty text is written as UTF-8 with a length
		/// prefix.
		/// </summary>
		private string _szCallID = "";
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"szCallID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szCallID
		{
			get { return _szCallID; }
			set { _szCallID = value; }
		}
		/// <summary>
		/// szPassword is handled exactly like szCallID: an empty value is not written, and any
		/// other value is sent as an ordinary length-prefixed string in field 10.
		/// </summary>
		private string _szPassword = "";
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"szPassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szPassword
		{
			get { return _szPassword; }
			set { _szPassword = value; }
		}
		/// <summary>
		/// Holds unknown fields met while reading and is created only when needed. protobuf-net
		/// writes those fields back out on serialization, so fields this class does not declare
		/// survive a read and rewrite.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation. The library asks for the store with createIfMissing
		/// set when it meets an unknown field. The helper allocates it into extensionObject only
		/// then, and takes the field by ref so the allocation persists on this instance.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Network values for a dialog, nested as field 1 of Layer_GARNEMEX_DialogControlParam. All
	/// four are plain ints, with 0 as the omitted default.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_GARNEMEX_DialogControlParam_Network")]
  public class Layer_GARNEMEX_DialogControlParam_Network : global::ProtoBuf.IExtensible
  {
		public Layer_GARNEMEX_DialogControlParam_Network() {}
		
		/// <summary>
		/// An iTimeOut of 3000 costs three bytes on the wire: a one-byte tag for field 1 plus a
		/// two-byte varint, since 3000 needs twelve bits.
		/// </summary>
		private int _iTimeOut = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"iTimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iTimeOut
		{
			get { return _iTimeOut; }
			set { _iTimeOut = value; }
		}
		/// <summary>
		/// iDelayMax and iDelayMin are separate fields with no ordering applied in this class. Any
		/// relation between them is left to the code that fills or reads them.
		/// </summary>
		private int _iDelayMax = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"iDelayMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iDelayMax
		{
			get { return _iDelayMax; }
			set { _iDelayMax = value; }
		}
		private int _iDelayMin = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"iDelayMin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iDelayMin
		{
			get { return _iDelayMin; }
			set { _iDelayMin = value; }
		}
		private int _iDelayVsSmooth = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"iDelayVsSmooth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iDelayVsSmooth
		{
			get { return _iDelayVsSmooth; }
			set { _iDelayVsSmooth = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Four-edge rectangle used as rcDisplay inside the render parameters. It stores the edges
	/// themselves and has no width or height fields.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_GARNEMEX_Display_Rect")]
  public class Layer_GARNEMEX_Display_Rect : global::ProtoBuf.IExtensible
  {
		public Layer_GARNEMEX_Display_Rect() {}
		
		/// <summary>
		/// Coordinates are signed ints sent as TwosComplement varints. An edge of 0 is omitted, and
		/// a negative edge such as -8 costs ten bytes on the wire.
		/// </summary>
		private int _iLeft = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"iLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iLeft
		{
			get { return _iLeft; }
			set { _iLeft = value; }
		}
		private int _iTop = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"iTop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iTop
		{
			get { return _iTop; }
			set { _iTop = value; }
		}
		private int _iRight = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"iRight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iRight
		{
			get { return _iRight; }
			set { _iRight = value; }
		}
		private int _iBottom = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"iBottom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iBottom
		{
			get { return _iBottom; }
			set { _iBottom = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Display settings nested as stDisplayParam in the render parameters: a display mode enum, a
	/// zoom value and an angle.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_GARNEMEX_Display_Param")]
  public class Layer_GARNEMEX_Display_Param : global::ProtoBuf.IExtensible
  {
		public Layer_GARNEMEX_Display_Param() {}
		
		/// <summary>
		/// The display mode starts at GARNEMEX_DISPLAY_MODE_FILL and DefaultValue matches it.
		/// Leaving FILL in place sends nothing for field 1, and readers restore FILL from the
		/// initializer.
		/// </summary>
		private Layer_GARNEMEX_DISPLAY_MODE_Type _iDisplayMode = Layer_GARNEMEX_DISPLAY_MODE_Type.GARNEMEX_DISPLAY_MODE_FILL;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"iDisplayMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Layer_GARNEMEX_DISPLAY_MODE_Type.GARNEMEX_DISPLAY_MODE_FILL)]
		public Layer_GARNEMEX_DISPLAY_MODE_Type iDisplayMode
		{
			get { return _iDisplayMode; }
			set { _iDisplayMode = value; }
		}
		/// <summary>
		/// fMulZoom is declared int, so only whole numbers are carried. A fractional zoom cannot be
		/// represented in this field as declared.
		/// </summary>
		private int _fMulZoom = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"fMulZoom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fMulZoom
		{
			get { return _fMulZoom; }
			set { _fMulZoom = value; }
		}
		/// <summary>
		/// iAngle is an unconstrained int with no range applied here, and a negative angle takes
		/// ten varint bytes.
		/// </summary>
		private int _iAngle = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"iAngle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iAngle
		{
			get { return _iAngle; }
			set { _iAngle = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Render settings nested as field 2 of Layer_GARNEMEX_DialogControlParam: a window handle, two
	/// volume levels, a sync flag and two nested messages.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_GARNEMEX_DialogControlParam_Render")]
  public class Layer_GARNEMEX_DialogControlParam_Render : global::ProtoBuf.IExtensible
  {
		public Layer_GARNEMEX_DialogControlParam_Render() {}
		
		/// <summary>
		/// A long can hold a handle from either a 32-bit or a 64-bit process. 0 is the omitted
		/// default, and a value with the top bit set is negative here and takes ten bytes.
		/// </summary>
		private long _hWnd = default(long);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"hWnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long hWnd
		{
			get { return _hWnd; }
			set { _hWnd = value; }
		}
		/// <summary>
		/// rcDisplay is null unless set. When null, field 2 is absent and a reader gets null, not
		/// an all-zero rectangle.
		/// </summary>
		private Layer_GARNEMEX_Display_Rect _rcDisplay = null;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"rcDisplay", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_Display_Rect rcDisplay
		{
			get { return _rcDisplay; }
			set { _rcDisplay = value; }
		}
		/// <summary>
		/// iPlackbackVolume keeps this spelling in both the property and the Name string. The Name
		/// only labels the member in schemas, and the binary format depends on field number 3
		/// alone.
		/// </summary>
		private int _iPlackbackVolume = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"iPlackbackVolume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iPlackbackVolume
		{
			get { return _iPlackbackVolume; }
			set { _iPlackbackVolume = value; }
		}
		private int _iCaptureVolume = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"iCaptureVolume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iCaptureVolume
		{
			get { return _iCaptureVolume; }
			set { _iCaptureVolume = value; }
		}
		/// <summary>
		/// bDisableAVSync is an int flag like bOverTCP: 0 is the omitted default, and any non-zero
		/// value is carried unchanged.
		/// </summary>
		private int _bDisableAVSync = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"bDisableAVSync", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bDisableAVSync
		{
			get { return _bDisableAVSync; }
			set { _bDisableAVSync = value; }
		}
		/// <summary>
		/// When field 6 is absent, a reader leaves stDisplayParam null. The FILL default inside it
		/// applies only once an instance exists.
		/// </summary>
		private Layer_GARNEMEX_Display_Param _stDisplayParam = null;
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"stDisplayParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_Display_Param stDisplayParam
		{
			get { return _stDisplayParam; }
			set { _stDisplayParam = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Storage settings nested as field 3 of the control parameters: a file path, a length in
	/// seconds and a format code.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_GARNEMEX_DialogControlParam_Storage")]
  public class Layer_GARNEMEX_DialogControlParam_Storage : global::ProtoBuf.IExtensible
  {
		public Layer_GARNEMEX_DialogControlParam_Storage() {}
		
		/// <summary>
		/// An empty szFilePath is not written and reads back as the empty initializer. The path is
		/// passed as text with no checking in this class.
		/// </summary>
		private string _szFilePath = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"szFilePath", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szFilePath
		{
			get { return _szFilePath; }
			set { _szFilePath = value; }
		}
		/// <summary>
		/// iFileLenInSeconds and iFileFormat are plain ints, and 0 in either is omitted. A reader
		/// sees the same 0 whether it was set explicitly or never set.
		/// </summary>
		private int _iFileLenInSeconds = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"iFileLenInSeconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iFileLenInSeconds
		{
			get { return _iFileLenInSeconds; }
			set { _iFileLenInSeconds = value; }
		}
		private int _iFileFormat = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"iFileFormat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iFileFormat
		{
			get { return _iFileFormat; }
			set { _iFileFormat = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Groups the three optional control sections as separate sub-messages. A sender can fill only
	/// the parts it needs, and the others stay null on both ends.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_GARNEMEX_DialogControlParam")]
  public class Layer_GARNEMEX_DialogControlParam : global::ProtoBuf.IExtensible
  {
		public Layer_GARNEMEX_DialogControlParam() {}
		
		private Layer_GARNEMEX_DialogControlParam_Network _stNetwork = null;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"stNetwork", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogControlParam_Network stNetwork
		{
			get { return _stNetwork; }
			set { _stNetwork = value; }
		}
		private Layer_GARNEMEX_DialogControlParam_Render _stRender = null;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"stRender", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogControlParam_Render stRender
		{
			get { return _stRender; }
			set { _stRender = value; }
		}
		private Layer_GARNEMEX_DialogControlParam_Storage _stStorage = null;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"stStorage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogControlParam_Storage stStorage
		{
			get { return _stStorage; }
			set { _stStorage = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Open request carrying the dialog parameters and the control parameters together in one
	/// message.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Layer_LCMT_GARNEMEX_Dialog_Open")]
	public class Layer_LCMT_GARNEMEX_Dialog_Open : IExtensible
	{
		public Layer_LCMT_GARNEMEX_Dialog_Open() { }

		/// <summary>
		/// param and controlParam are both optional. If either is null it is omitted, and a reader
		/// of this message gets null for that part.
		/// </summary>
		private Layer_GARNEMEX_DialogParam _param = null;
		[ProtoMember(1, IsRequired = false, Name = @"param", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogParam param
		{
			get { return _param; }
			set { _param = value; }
		}
		private Layer_GARNEMEX_DialogControlParam _controlParam = null;
		[ProtoMember(2, IsRequired = false, Name = @"controlParam", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogControlParam controlParam
		{
			get { return _controlParam; }
			set { _controlParam = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Message carrying only a dialog handle.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Layer_LCMT_GARNEMEX_HDialog")]
	public class Layer_LCMT_GARNEMEX_HDialog : IExtensible
	{
		public Layer_LCMT_GARNEMEX_HDialog() { }

		/// <summary>
		/// A zero hDialog equals DefaultValue, so a message holding 0 serializes to zero bytes.
		/// Reading an empty buffer yields an instance with hDialog 0.
		/// </summary>
		private long _hDialog = default(long);
		[ProtoMember(1, IsRequired = false, Name = @"hDialog", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long hDialog
		{
			get { return _hDialog; }
			set { _hDialog = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Update request. This reuses Layer_GARNEMEX_DialogParam under field 2, while Open puts it under
	/// field 1, so the numbers differ per message.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Layer_LCMT_GARNEMEX_Dialog_Update")]
	public class Layer_LCMT_GARNEMEX_Dialog_Update : IExtensible
	{
		public Layer_LCMT_GARNEMEX_Dialog_Update() { }

		/// <summary>
		/// hDialog selects the dialog and param carries the new values. A zero handle or a null
		/// param is simply absent from the output.
		/// </summary>
		private long _hDialog = default(long);
		[ProtoMember(1, IsRequired = false, Name = @"hDialog", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long hDialog
		{
			get { return _hDialog; }
			set { _hDialog = value; }
		}
		private Layer_GARNEMEX_DialogParam _param = null;
		[ProtoMember(2, IsRequired = false, Name = @"param", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogParam param
		{
			get { return _param; }
			set { _param = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Control request with the handle as field 1 and a DialogControlParam as field 2. Update uses
	/// the same number 2 for a different message type, so a buffer must be read with the class it
	/// was written from.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Layer_LCMT_GARNEMEX_Dialog_Control")]
	public class Layer_LCMT_GARNEMEX_Dialog_Control : IExtensible
	{
		public Layer_LCMT_GARNEMEX_Dialog_Control() { }

		private long _hDialog = default(long);
		[ProtoMember(1, IsRequired = false, Name = @"hDialog", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long hDialog
		{
			get { return _hDialog; }
			set { _hDialog = value; }
		}
		private Layer_GARNEMEX_DialogControlParam _param = null;
		[ProtoMember(2, IsRequired = false, Name = @"param", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Layer_GARNEMEX_DialogControlParam param
		{
			get { return _param; }
			set { _param = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Video format description nested as stVideoParam in Layer_SAVCodec_Context: pixel format plus
	/// frame width and height.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_SAV_VideoParam")]
  public class Layer_SAV_VideoParam : global::ProtoBuf.IExtensible
  {
		public Layer_SAV_VideoParam() {}
		
		/// <summary>
		/// ePixelFmt starts at SAV_PIX_FMT_NONE and DefaultValue matches it. NONE is therefore
		/// never written, and it is what a reader gets when field 1 is absent.
		/// </summary>
		private Layer_SAV_PixelFormat _ePixelFmt = Layer_SAV_PixelFormat.SAV_PIX_FMT_NONE;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"ePixelFmt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Layer_SAV_PixelFormat.SAV_PIX_FMT_NONE)]
		public Layer_SAV_PixelFormat ePixelFmt
		{
			get { return _ePixelFmt; }
			set { _ePixelFmt = value; }
		}
		/// <summary>
		/// Width and height are plain ints with 0 omitted. Nothing here keeps them positive or
		/// relates them to ePixelFmt.
		/// </summary>
		private int _iWidth = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"iWidth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iWidth
		{
			get { return _iWidth; }
			set { _iWidth = value; }
		}
		private int _iHeight = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"iHeight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iHeight
		{
			get { return _iHeight; }
			set { _iHeight = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Audio format description nested as stAudioParam in the codec context: sample rate, channel
	/// count, sample format and frame size.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_SAV_AudioParam")]
  public class Layer_SAV_AudioParam : global::ProtoBuf.IExtensible
  {
		public Layer_SAV_AudioParam() {}
		
		/// <summary>
		/// An iSampleRate of 48000 needs a three-byte varint, since 48000 is above 16383, plus the
		/// one-byte tag for field 1.
		/// </summary>
		private int _iSampleRate = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"iSampleRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iSampleRate
		{
			get { return _iSampleRate; }
			set { _iSampleRate = value; }
		}
		private int _iChannelCount = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"iChannelCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iChannelCount
		{
			get { return _iChannelCount; }
			set { _iChannelCount = value; }
		}
		/// <summary>
		/// eSampleFormat defaults to SAV_SAMPLE_FMT_NONE in both the initializer and DefaultValue,
		/// so NONE is omitted on write and restored on read.
		/// </summary>
		private Layer_SAV_SampleFormat _eSampleFormat = Layer_SAV_SampleFormat.SAV_SAMPLE_FMT_NONE;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"eSampleFormat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Layer_SAV_SampleFormat.SAV_SAMPLE_FMT_NONE)]
		public Layer_SAV_SampleFormat eSampleFormat
		{
			get { return _eSampleFormat; }
			set { _eSampleFormat = value; }
		}
		private int _iFrameSize = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"iFrameSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iFrameSize
		{
			get { return _iFrameSize; }
			set { _iFrameSize = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Codec description: codec id and media type enums, optional video and audio sub-messages, a
	/// bit rate, and an extra-data byte array with a separate size field.
	/// </summary>
	[System.Serializable, ProtoContract(Name = @"Layer_SAVCodec_Context")]
  public class Layer_SAVCodec_Context : global::ProtoBuf.IExtensible
  {
		public Layer_SAVCodec_Context() {}
		
		/// <summary>
		/// Both enum fields start at the members named in their initializers, and DefaultValue
		/// matches each. A context that leaves them unchanged writes neither field 1 nor field 2.
		/// </summary>
		private Layer_SAVCodec_ID _eCodecID = Layer_SAVCodec_ID.SAVCODEC_ID_NONE;
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"eCodecID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Layer_SAVCodec_ID.SAVCODEC_ID_NONE)]
		public Layer_SAVCodec_ID eCodecID
		{
			get { return _eCodecID; }
			set { _eCodecID = value; }
		}
		private Layer_SAV_MediaType _eMediaType = Layer_SAV_MediaType.SAV_MEDIATYPE_UNKNOWN;
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"eMediaType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Layer_SAV_MediaType.SAV_MEDIATYPE_UNKNOWN)]
		public Layer_SAV_MediaType eMediaType
		{
			get { return _eMediaType; }
			set { _eMediaType = value; }
		}
		/// <summary>
		/// stVideoParam and stAudioParam are independent, and the class does not choose one from
		/// eMediaType. Either, both or neither may be present, and a reader gets null for any that
		/// was not sent.
		/// </summary>
		private Layer_SAV_VideoParam _stVideoParam = null;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"stVideoParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_SAV_VideoParam stVideoParam
		{
			get { return _stVideoParam; }
			set { _stVideoParam = value; }
		}
		private Layer_SAV_AudioParam _stAudioParam = null;
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"stAudioParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Layer_SAV_AudioParam stAudioParam
		{
			get { return _stAudioParam; }
			set { _stAudioParam = value; }
		}
		private int _iBitRate = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"iBitRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iBitRate
		{
			get { return _iBitRate; }
			set { _iBitRate = value; }
		}
		/// <summary>
		/// When non-null, pExtraData is written as a length-delimited bytes field. A null array is
		/// omitted and reads back as null.
		/// </summary>
		private byte[] _pExtraData = null;
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"pExtraData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public byte[] pExtraData
		{
			get { return _pExtraData; }
			set { _pExtraData = value; }
		}
		/// <summary>
		/// iExtraDataSize is a separate field that this class never derives from pExtraData.Length.
		/// For a 20-byte array the sender sets 20 itself. If it stays 0, the field is omitted while
		/// the 20 bytes are still sent.
		/// </summary>
		private int _iExtraDataSize = default(int);
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"iExtraDataSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iExtraDataSize
		{
			get { return _iExtraDataSize; }
			set { _iExtraDataSize = value; }
		}
		/// <summary>
		/// Same lazily created unknown-field store as in the other messages, kept per instance.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
