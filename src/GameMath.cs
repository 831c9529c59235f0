using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
public class GameMath {

	/// <summary>
	/// Encoding.Default depends on the platform, so non-ASCII input may hash differently across
	/// systems. The result is 32 lower-case hex characters.
	/// </summary>
	public static string getMd5Hash(string input)
	{
		// Create a new instance of the MD5CryptoServiceProvider object.
		MD5 md5Hasher = MD5.Create();

		// Convert the input string to a byte array and compute the hash.
		byte[] data = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(input));

		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder();

		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}

		// Return the hexadecimal string.
		return sBuilder.ToString();

	}

	/// <summary>
	/// Writes little-endian: 0x1234 gives data[dataIndex] 0x34 and data[dataIndex+1] 0x12. The
	/// length check ignores dataIndex, so dataIndex + 2 must not exceed data.Length.
	/// </summary>
	public static bool Ushort16ToBytes(ushort value, byte[] data, int dataIndex)
	{
		int leng = sizeof(ushort);
		if (data.Length < leng)
			return false;

		for (int i = 0; i < leng; ++i)
		{
			data[dataIndex++] = (byte)((value >> (i * 8)) & 0xFF);
		}

		return true;
	}

	public static bool Ushort16ToBytes(ushort value, byte[] data)
	{
		return Ushort16ToBytes(value, data, 0);
	}

	public static bool Short16ToBytes(short value, byte[] data, int dataIndex)
	{
		int leng = sizeof(short);
		if (data.Length < leng)
			return false;

		for (int i = 0; i < leng; ++i)
		{
			data[dataIndex++] = (byte)((value >> (i * 8)) & 0xFF);
		}

		return true;
	}

	public static bool Short16ToBytes(short value, byte[] data)
	{
		return Short16ToBytes(value, data, 0);
	}

	public static bool Int32ToBytes(int value, byte[] data, int dataIndex)
	{
		int leng = sizeof(int);

		if (data.Length < leng)
			return false;

		for (int i = 0; i < leng; ++i)
		{
			data[dataIndex++] = (byte)((value >> (i * 8)) & 0xFF);
		}

		return true;
	}

	public static bool Int32ToBytes(int value, byte[] data)
	{
		return Int32ToBytes(value, data, 0);
	}

	public static bool UInt32ToBytes(uint value, byte[] data, int dataIndex)
	{
		// The unchecked cast keeps the bit pattern, so 0xFFFFFFFF is written as four 0xFF bytes.
		return Int32ToBytes((int)value, data, dataIndex);
	}

	public static bool UInt32ToBytes(uint value, byte[] data)
	{
		return Int32ToBytes((int)value, data, 0);
	}

	public static bool LongToBytes(long value, byte[] data, int dataIndex)
	{
		int leng = sizeof(long);

		if (data.Length < leng)
			return false;

		for (int i = 0; i < leng; ++i)
		{
			// Same little-endian order over eight bytes; dataIndex + 8 must not exceed
			// data.Length.
			data[dataIndex++] = (byte)((value >> (i * 8)) & 0xFF);
		}

		return true;
	}

	public static bool LongToBytes(long value, byte[] data)
	{
		return LongToBytes(value, data, 0);
	}
}
