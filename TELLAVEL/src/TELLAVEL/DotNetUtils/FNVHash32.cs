/*
 * Computes a 32-bit FNV hash of a byte array: for each byte it multiplies by the prime, then XORs
 * in the byte. An optional seed replaces the offset basis, and the int forms return the same bits.
 * An extension method hashes two ints by joining their bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TELLAVEL.DotNetUtils
{
	public class FNVHash32 : IHashGenerator<UInt32>, IHashGenerator<int>
	{
		const UInt32 Basis = 2166136261u;
		const UInt32 Prime = 16777619u;

		public UInt32 Hash(byte[] data)
		{
			return Hash(data, Basis);
		}

		public UInt32 Hash(byte[] data, UInt32 seed)
		{
			var hash = seed;
			foreach (byte d in data)
			{
				// Multiplying before the XOR is the FNV-1 order; swapping the two steps gives
				// different hashes.
				hash *= Prime;
				hash ^= d;
			}

			return hash;
		}

		int IHashGenerator<int>.Hash(byte[] data)
		{
			return (int)Hash(data, Basis);
		}

		public int Hash(byte[] data, int seed)
		{
			return (int)Hash(data, (UInt32)seed);
		}
	}

	public static class _IHashGeneratorExtensions
	{
		public static T Hash<T>(this IHashGenerator<T> hashGen, int n1, int n2) where T : struct
		{
			var b1 = BitConverter.GetBytes(n1);
			var b2 = BitConverter.GetBytes(n2);
			// Eight bytes, n1 first, in the machine's byte order as BitConverter gives it.
			var data = new byte[b1.Length + b2.Length];
			b1.CopyTo(data, 0);
			b2.CopyTo(data, b1.Length);
			
			return hashGen.Hash(data);
		}
	}
}
