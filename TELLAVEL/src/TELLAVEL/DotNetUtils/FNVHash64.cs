/*
 * Runs the same multiply-then-XOR loop as FNVHash32, but in a 64-bit accumulator; the long forms
 * cast the same bits.
 */
using System;

namespace TELLAVEL.DotNetUtils
{
	public class FNVHash64 : IHashGenerator<UInt64>, IHashGenerator<long>
	{
		const UInt64 Basis = 2166136261u;
		const UInt64 Prime = 16777619u;

		public UInt64 Hash(byte[] data)
		{
			return Hash(data, Basis);
		}

		public UInt64 Hash(byte[] data, UInt64 seed)
		{
			var hash = seed;
			foreach (byte d in data)
			{
				hash *= Prime;
				hash ^= d;
			}

			return hash;
		}

		long IHashGenerator<long>.Hash(byte[] data)
		{
			return (long)Hash(data, Basis);
		}

		public long Hash(byte[] data, long seed)
		{
			// In an unchecked context, a negative seed converts bit for bit.
			return (long)Hash(data, (UInt64)seed);
		}
	}
}
