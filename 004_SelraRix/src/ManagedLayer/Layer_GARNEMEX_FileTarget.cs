/*
 * Defines a protobuf-net message that pairs a path-and-file-name string with two int values,
 * iStartTime and iEndTime. No code here relates the two, so an end before the start passes through
 * serialization unchanged.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Layer_GARNEMEX_FileTarget")]
	public class Layer_GARNEMEX_FileTarget : global::ProtoBuf.IExtensible
	{
		public Layer_GARNEMEX_FileTarget()
		{
		}

		/// <summary>
		/// Starts empty, and an empty value is not written. A null set by a caller is also skipped
		/// on write, so it reads back as empty.
		/// </summary>
		private string _pPathFileName = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"pPathFileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pPathFileName
		{
			get { return _pPathFileName; }
			set { _pPathFileName = value; }
		}
		private int _iStartTime = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"iStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iStartTime
		{
			get { return _iStartTime; }
			set { _iStartTime = value; }
		}
		private int _iEndTime = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"iEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iEndTime
		{
			get { return _iEndTime; }
			set { _iEndTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
