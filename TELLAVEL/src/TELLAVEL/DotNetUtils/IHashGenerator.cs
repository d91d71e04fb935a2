using System;

namespace TELLAVEL.DotNetUtils
{
	/// <summary>
	/// A hash function over bytes whose result type is T; a seed lets one hash continue another.
	/// </summary>
	public interface IHashGenerator<T>
	{
		T Hash(byte[] data);
		T Hash(byte[] data, T seed);
	}
}
