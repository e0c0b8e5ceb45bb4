// Stand-in for the System.Data.HashFunction.SpookyHash package (not served here): SpookyHash V2, Bob Jenkins'
// public-domain 128-bit non-cryptographic hash (SpookyV2, 2012), with 32-, 64- and 128-bit results as the
// package gives them, on the served System.Data.HashFunction.Core/.Interfaces types. Only the members that
// Mobile.Infrastructure's HashCodeCalculator calls.
using System.Data.HashFunction.Core;
using System.Data.HashFunction.Core.Utilities.UnifiedData;

namespace System.Data.HashFunction.SpookyHash;

public interface ISpookyHashConfig
{
	/// <summary>32, 64 or 128.</summary>
	int HashSizeInBits { get; }
}

/// <summary>
/// Unlike the package's SpookyHashConfig, which also carries two 64-bit seeds (both 0 by default),
/// this stub holds only the size. Hash128 therefore always starts from seeds of zero, so its
/// results match the package only for its default seeds.
/// </summary>
public class SpookyHashConfig : ISpookyHashConfig
{
	public int HashSizeInBits { get; set; } = 128;
}

public interface ISpookyHashV2 : IHashFunction
{
}

public interface ISpookyHashV2Factory
{
	ISpookyHashV2 Create(ISpookyHashConfig config);
}

public sealed class SpookyHashV2Factory : ISpookyHashV2Factory
{
	public static ISpookyHashV2Factory Instance { get; } = new SpookyHashV2Factory();

	private SpookyHashV2Factory()
	{
	}

	public ISpookyHashV2 Create(ISpookyHashConfig config) => new SpookyHashV2(config);
}

/// <summary>
/// Hash128 of the reference code with both seeds 0 (the package's default); the 32- and 64-bit sizes keep the
/// low bytes of the first 64-bit half, as the reference's Hash32 and Hash64 do. Bytes are little-endian.
/// </summary>
internal sealed class SpookyHashV2 : HashFunctionBase, ISpookyHashV2
{
	private const int NumVars = 12;
	private const int BlockSize = NumVars * 8;
	private const int BufSize = 2 * BlockSize;
	private const ulong Const = 0xdeadbeefdeadbeefUL;

	private readonly int _hashSizeInBits;

	public SpookyHashV2(ISpookyHashConfig config)
	{
		if (config == null)
		{
			throw new ArgumentNullException(nameof(config));
		}

		if (config.HashSizeInBits is not (32 or 64 or 128))
		{
			throw new ArgumentOutOfRangeException(nameof(config), "HashSizeInBits must be 32, 64 or 128.");
		}

		_hashSizeInBits = config.HashSizeInBits;
	}

	public override int HashSizeInBits => _hashSizeInBits;

	protected override byte[] ComputeHashInternal(IUnifiedData data, CancellationToken cancellationToken)
	{
		var message = data.ToArray(cancellationToken);
		Hash128(message, out var hash1, out var hash2);

		var result = new byte[_hashSizeInBits / 8];
		var first = BitConverter.GetBytes(hash1);
		Array.Copy(first, result, Math.Min(8, result.Length));
		if (result.Length == 16)
		{
			Array.Copy(BitConverter.GetBytes(hash2), 0, result, 8, 8);
		}

		return result;
	}

	internal static void Hash128(byte[] message, out ulong hash1, out ulong hash2)
	{
		hash1 = 0;
		hash2 = 0;
		if (message.Length < BufSize)
		{
			Short(message, ref hash1, ref hash2);
			return;
		}

		var h = new ulong[NumVars];
		h[0] = h[3] = h[6] = h[9] = hash1;
		h[1] = h[4] = h[7] = h[10] = hash2;
		h[2] = h[5] = h[8] = h[11] = Const;

		var block = new ulong[NumVars];
		var wholeBlocksEnd = message.Length / BlockSize * BlockSize;
		for (var offset = 0; offset < wholeBlocksEnd; offset += BlockSize)
		{
			ReadWords(message, offset, block);
			Mix(block, h);
		}

		// The last partial block is zero-padded, and its last byte holds the count of bytes left over.
		var remainder = message.Length - wholeBlocksEnd;
		var buffer = new byte[BlockSize];
		Array.Copy(message, wholeBlocksEnd, buffer, 0, remainder);
		buffer[BlockSize - 1] = (byte)remainder;
		ReadWords(buffer, 0, block);
		End(block, h);

		hash1 = h[0];
		hash2 = h[1];
	}

	private static void ReadWords(byte[] bytes, int offset, ulong[] words)
	{
		for (var i = 0; i < words.Length; i++)
		{
			words[i] = BitConverter.ToUInt64(bytes, offset + i * 8);
		}
	}

	private static ulong Rot64(ulong x, int k) => (x << k) | (x >> (64 - k));

	private static void Mix(ulong[] data, ulong[] s)
	{
		s[0] += data[0]; s[2] ^= s[10]; s[11] ^= s[0]; s[0] = Rot64(s[0], 11); s[11] += s[1];
		s[1] += data[1]; s[3] ^= s[11]; s[0] ^= s[1]; s[1] = Rot64(s[1], 32); s[0] += s[2];
		s[2] += data[2]; s[4] ^= s[0]; s[1] ^= s[2]; s[2] = Rot64(s[2], 43); s[1] += s[3];
		s[3] += data[3]; s[5] ^= s[1]; s[2] ^= s[3]; s[3] = Rot64(s[3], 31); s[2] += s[4];
		s[4] += data[4]; s[6] ^= s[2]; s[3] ^= s[4]; s[4] = Rot64(s[4], 17); s[3] += s[5];
		s[5] += data[5]; s[7] ^= s[3]; s[4] ^= s[5]; s[5] = Rot64(s[5], 28); s[4] += s[6];
		s[6] += data[6]; s[8] ^= s[4]; s[5] ^= s[6]; s[6] = Rot64(s[6], 39); s[5] += s[7];
		s[7] += data[7]; s[9] ^= s[5]; s[6] ^= s[7]; s[7] = Rot64(s[7], 57); s[6] += s[8];
		s[8] += data[8]; s[10] ^= s[6]; s[7] ^= s[8]; s[8] = Rot64(s[8], 55); s[7] += s[9];
		s[9] += data[9]; s[11] ^= s[7]; s[8] ^= s[9]; s[9] = Rot64(s[9], 54); s[8] += s[10];
		s[10] += data[10]; s[0] ^= s[8]; s[9] ^= s[10]; s[10] = Rot64(s[10], 22); s[9] += s[11];
		s[11] += data[11]; s[1] ^= s[9]; s[10] ^= s[11]; s[11] = Rot64(s[11], 46); s[10] += s[0];
	}

	private static void EndPartial(ulong[] h)
	{
		h[11] += h[1]; h[2] ^= h[11]; h[1] = Rot64(h[1], 44);
		h[0] += h[2]; h[3] ^= h[0]; h[2] = Rot64(h[2], 15);
		h[1] += h[3]; h[4] ^= h[1]; h[3] = Rot64(h[3], 34);
		h[2] += h[4]; h[5] ^= h[2]; h[4] = Rot64(h[4], 21);
		h[3] += h[5]; h[6] ^= h[3]; h[5] = Rot64(h[5], 38);
		h[4] += h[6]; h[7] ^= h[4]; h[6] = Rot64(h[6], 33);
		h[5] += h[7]; h[8] ^= h[5]; h[7] = Rot64(h[7], 10);
		h[6] += h[8]; h[9] ^= h[6]; h[8] = Rot64(h[8], 13);
		h[7] += h[9]; h[10] ^= h[7]; h[9] = Rot64(h[9], 38);
		h[8] += h[10]; h[11] ^= h[8]; h[10] = Rot64(h[10], 53);
		h[9] += h[11]; h[0] ^= h[9]; h[11] = Rot64(h[11], 42);
		h[10] += h[0]; h[1] ^= h[10]; h[0] = Rot64(h[0], 54);
	}

	private static void End(ulong[] data, ulong[] h)
	{
		for (var i = 0; i < NumVars; i++)
		{
			h[i] += data[i];
		}

		EndPartial(h);
		EndPartial(h);
		EndPartial(h);
	}

	private static void ShortMix(ref ulong h0, ref ulong h1, ref ulong h2, ref ulong h3)
	{
		h2 = Rot64(h2, 50); h2 += h3; h0 ^= h2;
		h3 = Rot64(h3, 52); h3 += h0; h1 ^= h3;
		h0 = Rot64(h0, 30); h0 += h1; h2 ^= h0;
		h1 = Rot64(h1, 41); h1 += h2; h3 ^= h1;
		h2 = Rot64(h2, 54); h2 += h3; h0 ^= h2;
		h3 = Rot64(h3, 48); h3 += h0; h1 ^= h3;
		h0 = Rot64(h0, 38); h0 += h1; h2 ^= h0;
		h1 = Rot64(h1, 37); h1 += h2; h3 ^= h1;
		h2 = Rot64(h2, 62); h2 += h3; h0 ^= h2;
		h3 = Rot64(h3, 34); h3 += h0; h1 ^= h3;
		h0 = Rot64(h0, 5); h0 += h1; h2 ^= h0;
		h1 = Rot64(h1, 36); h1 += h2; h3 ^= h1;
	}

	private static void ShortEnd(ref ulong h0, ref ulong h1, ref ulong h2, ref ulong h3)
	{
		h3 ^= h2; h2 = Rot64(h2, 15); h3 += h2;
		h0 ^= h3; h3 = Rot64(h3, 52); h0 += h3;
		h1 ^= h0; h0 = Rot64(h0, 26); h1 += h0;
		h2 ^= h1; h1 = Rot64(h1, 51); h2 += h1;
		h3 ^= h2; h2 = Rot64(h2, 28); h3 += h2;
		h0 ^= h3; h3 = Rot64(h3, 9); h0 += h3;
		h1 ^= h0; h0 = Rot64(h0, 47); h1 += h0;
		h2 ^= h1; h1 = Rot64(h1, 54); h2 += h1;
		h3 ^= h2; h2 = Rot64(h2, 32); h3 += h2;
		h0 ^= h3; h3 = Rot64(h3, 25); h0 += h3;
		h1 ^= h0; h0 = Rot64(h0, 63); h1 += h0;
	}

	/// <summary>The reference's path for messages shorter than 192 bytes.</summary>
	private static void Short(byte[] message, ref ulong hash1, ref ulong hash2)
	{
		var length = message.Length;
		var remainder = length % 32;
		var a = hash1;
		var b = hash2;
		var c = Const;
		var d = Const;
		var p = 0;

		if (length > 15)
		{
			var end = length / 32 * 32;
			for (; p < end; p += 32)
			{
				c += BitConverter.ToUInt64(message, p);
				d += BitConverter.ToUInt64(message, p + 8);
				ShortMix(ref a, ref b, ref c, ref d);
				a += BitConverter.ToUInt64(message, p + 16);
				b += BitConverter.ToUInt64(message, p + 24);
			}

			if (remainder >= 16)
			{
				c += BitConverter.ToUInt64(message, p);
				d += BitConverter.ToUInt64(message, p + 8);
				ShortMix(ref a, ref b, ref c, ref d);
				p += 16;
				remainder -= 16;
			}
		}

		// The last 0..15 bytes, and the length in the top byte of d.
		d += (ulong)length << 56;
		if (remainder == 0)
		{
			c += Const;
			d += Const;
		}
		else
		{
			// Bytes 0..7 go to c and bytes 8..14 to d, little-endian, as the reference's fall-through switch.
			for (var i = 0; i < remainder; i++)
			{
				var value = (ulong)message[p + i];
				if (i < 8)
				{
					c += value << (8 * i);
				}
				else
				{
					d += value << (8 * (i - 8));
				}
			}
		}

		ShortEnd(ref a, ref b, ref c, ref d);
		hash1 = a;
		hash2 = b;
	}
}
