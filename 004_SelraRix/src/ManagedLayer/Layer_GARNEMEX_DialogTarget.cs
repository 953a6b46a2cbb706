/*
 * Defines a protobuf-net message that names a target by a string ID plus major and minor integer
 * indexes, each a plain property over a private field. Fields at their defaults, an empty string
 * or 0, are not written.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Layer_GARNEMEX_DialogTarget")]
	public class Layer_GARNEMEX_DialogTarget : global::ProtoBuf.IExtensible
	{
		public Layer_GARNEMEX_DialogTarget()
		{
		}

		private string _szID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"szID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string szID
		{
			get { return _szID; }
			set { _szID = value; }
		}
		/// <summary>
		/// Negative indexes are allowed, but each takes ten bytes on the wire because
		/// TwosComplement sign-extends it to 64 bits. For example, -1 becomes nine 0xFF bytes
		/// followed by 0x01.
		/// </summary>
		private int _iIndexMajor = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"iIndexMajor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iIndexMajor
		{
			get { return _iIndexMajor; }
			set { _iIndexMajor = value; }
		}
		private int _iIndexMinor = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"iIndexMinor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iIndexMinor
		{
			get { return _iIndexMinor; }
			set { _iIndexMinor = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
