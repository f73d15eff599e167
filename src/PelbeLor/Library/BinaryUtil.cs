using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PelbeLor.Library
{
	public static class BinaryUtil<T>
	{
		public static byte[] Serialize( T value)
		{
			using( var stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize( stream, value);
				return stream.ToArray();
			}
		}
		public static T Deserialize( byte[] bytes)
		{
			using( var stream = new MemoryStream( bytes))
			{
				return (T)new BinaryFormatter().Deserialize( stream);
			}
		}
	}
}
