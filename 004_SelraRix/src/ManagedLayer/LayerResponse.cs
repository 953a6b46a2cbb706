/*
 * Defines the protobuf-net message that wraps a whole LayerRequest as a nested sub-message,
 * together with an integer result, an iPercent value and a raw byte payload. Because request is a
 * full embedded message, any field added to LayerRequest travels inside this one with no change
 * here.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LayerResponse")]
	public class LayerResponse : global::ProtoBuf.IExtensible
	{
		public LayerResponse()
		{
		}

		/// <summary>
		/// Starts null. A null request is skipped on write and stays null after reading a message
		/// that lacks tag 1.
		/// </summary>
		private ManagedLayer.LayerRequest _request;

		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"request", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(ManagedLayer.LayerRequest))]
		public ManagedLayer.LayerRequest request
		{
			get { return _request; }
			set { _request = value; }
		}
		private int _iResult = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"iResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iResult
		{
			get { return _iResult; }
			set { _iResult = value; }
		}
		private int _iPercent = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"iPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iPercent
		{
			get { return _iPercent; }
			set { _iPercent = value; }
		}
		private byte[] _Payload;

		/// <summary>
		/// Payload uses tag 10, leaving 4 to 9 unused. It is still below 16, so its key fits in one
		/// byte: (10 &lt;&lt; 3) | 2 = 82.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired=false, Name=@"Payload", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(byte[]))]
		public byte[] Payload
		{
			get { return _Payload; }
			set { _Payload = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
