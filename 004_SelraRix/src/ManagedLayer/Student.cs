/*
 * Defines a protobuf-net message with a required name and byte array, a required nested
 * EmbeddedMessage, and two repeated fields of ints and strings. Unlike the optional fields
 * elsewhere in this namespace, required members are written even when they hold default values.
 * The nested class is its own contract, with its own tag numbering and its own extension store.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace ManagedLayer
{ 
	[global::System.Serializable, ProtoContract(Name="Student")]
	public class Student : IExtensible
	{
		public Student()
		{
		}

		private string _Name;

		/// <summary>
		/// Required and without a DefaultValue, so a set value is written even if it is empty. The
		/// backing field starts as null.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		private byte[] _DataBytes;

		[ProtoMember(2, IsRequired = true, Name=@"DataBytes", DataFormat = DataFormat.Default)]
		public byte[] DataBytes
		{
			get { return _DataBytes; }
			set { _DataBytes = value; }
		}
		private Student.EmbeddedMessage _mEmbeddedExample1;

		[ProtoMember(3, IsRequired = true, Name=@"mEmbeddedExample1", DataFormat = DataFormat.Default)]
		public Student.EmbeddedMessage mEmbeddedExample1
		{
			get { return _mEmbeddedExample1; }
			set { _mEmbeddedExample1 = value; }
		}
		/// <summary>
		/// The lists are created once and exposed without setters. protobuf-net appends to the
		/// existing list when reading, so merging into an instance that already holds items adds to
		/// them rather than replacing them.
		/// </summary>
		private readonly List<int> _mRepeatedInt32Val = new List<int>();

		/// <summary>
		/// Without IsPacked, each int is written with its own key. Three values therefore cost at
		/// least six bytes: 0x20 followed by the varint, repeated.
		/// </summary>
		[ProtoMember(4, Name=@"mRepeatedInt32Val", DataFormat = DataFormat.TwosComplement)]
		public List<int> mRepeatedInt32Val
		{
			get { return _mRepeatedInt32Val; }
		}
		private readonly List<string> _mRepeatedStringVal = new List<string>();

		[ProtoMember(5, Name=@"mRepeatedStringVal", DataFormat = DataFormat.Default)]
		public List<string> mRepeatedStringVal
		{
			get { return _mRepeatedStringVal; }
		}

		[global::System.Serializable, ProtoContract(Name=@"EmbeddedMessage")]
		public class EmbeddedMessage : IExtensible
		{
			public EmbeddedMessage()
			{
			}

			/// <summary>
			/// Required, so an int32Val of 0 is still written (key 0x08, value 0x00) instead of
			/// being dropped like the optional zeros in the other messages.
			/// </summary>
			private int _int32Val;
			[ProtoMember(1, IsRequired = true, Name=@"int32Val", DataFormat = DataFormat.TwosComplement)]
			public int int32Val
			{
				get { return _int32Val; }
				set { _int32Val = value; }
			}
			private string _stringVal;
			[ProtoMember(2, IsRequired = true, Name=@"stringVal", DataFormat = DataFormat.Default)]
			public string stringVal
			{
				get { return _stringVal; }
				set { _stringVal = value; }
			}
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
