/*
 * Defines a protobuf-net message of three integer settings named iTCPListenPort, iMaxTransfer and
 * iBandwidthLimit. It only carries values. Nothing here checks ranges, so a port outside 0 to
 * 65535 or a negative limit serializes exactly as given.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
namespace ManagedLayer
{ 
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Layer_File_GlobalParam")]
	public class Layer_File_GlobalParam : global::ProtoBuf.IExtensible
	{
		public Layer_File_GlobalParam()
		{
		}

		/// <summary>
		/// All three fields are optional with a default of 0, so a 0 is omitted on write. A reader
		/// cannot tell an explicit 0 from a field that was never set.
		/// </summary>
		private int _iTCPListenPort = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"iTCPListenPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iTCPListenPort
		{
			get { return _iTCPListenPort; }
			set { _iTCPListenPort = value; }
		}
		private int _iMaxTransfer = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"iMaxTransfer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iMaxTransfer
		{
			get { return _iMaxTransfer; }
			set { _iMaxTransfer = value; }
		}
		private int _iBandwidthLimit = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"iBandwidthLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int iBandwidthLimit
		{
			get { return _iBandwidthLimit; }
			set { _iBandwidthLimit = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
