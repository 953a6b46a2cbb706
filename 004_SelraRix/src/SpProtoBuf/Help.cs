/*
 * Converts objects to and from protobuf-net byte arrays through a MemoryStream. Both directions
 * print any exception to the console and return an empty array or default(T), so a failure looks
 * the same as null or empty input.
 */
using System;
using System.IO;
using ProtoBuf;

namespace SpProtoBuf
{
	public class Help
	{
		public static byte[] SerializeToArray<T>(T instance)
		{
			try
			{
				if (instance == null)
				{
					return new byte[0];
				}

				using (MemoryStream ms = new MemoryStream())
				{
					ProtoBuf.Serializer.Serialize<T>(ms, instance);
					return ms.ToArray();
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("{0}", e);
				return new byte[0];
			}
		}

		//将二进制数组反序列化为对象
		public static T ParseFromArray<T>(byte[] bytesData)
		{
			if (bytesData.Length == 0)
			{
				return default(T);
			}

			try
			{
				using (MemoryStream ms = new MemoryStream(bytesData))
				{
					return ProtoBuf.Serializer.Deserialize<T>(ms);
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("{0}", e);
				return default(T);
			}
		}

		public void OneTest()
		{

		}
	}
}
