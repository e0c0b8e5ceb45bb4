/*
 * Encodes and decodes base-128 varints: seven bits per byte, low bits first, high bit set on every
 * byte but the last.
 */
using System;
using System.IO;

namespace Mobile.Connection.Serialization
{
	public static class Base128Helper
	{
		public static byte[] GetVariantBytes(int value)
		{
			var buffer = new byte[10];
			var count = 0;
			do
			{
				// Example: 300 gives 44 with 2 left over, so the bytes are 0xAC then 0x02.
				var current = value & 0x7F;
				value >>= 7;
				if (value != 0)
				{
					current |= 0x80;
				}

				buffer[count++] = checked((byte) current);
			} while (value != 0);

			var result = new byte[count];
			Buffer.BlockCopy(buffer, 0, result, 0, count);

			return result;
		}

		public static bool TryReadVarInt(Stream stream, out int value)
		{
			value = 0;
			var shift = 0;
			while (stream.Position < stream.Length)
			{
				var current = stream.ReadByte();
				value |= (current & 0x7F) << shift;
				if ((current & 0x80) != 128)
				{
					return true;
				}

				shift = checked(shift + 7);
			}

			// The stream ended before a byte with a clear high bit; value holds only partial bits.
			return false;
		}
	}
}
