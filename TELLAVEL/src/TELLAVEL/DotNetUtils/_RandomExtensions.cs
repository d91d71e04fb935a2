using System;
using System.Linq;

namespace TELLAVEL.DotNetUtils
{
	public static class _RandomExtensions
	{
		/// <summary>
		/// A string of the given length whose characters are picked evenly from all the ranges,
		/// both ends included: ('a', 'z') and ('0', '9') give 36 possible characters.
		/// </summary>
		public static string GetString(this Random This, int length, params Range<char>[] charRanges)
		{
			int count = charRanges.Sum(r => r.End - r.Start + 1);
			var chars = new char[length];
			for (int i = 0; i < length; i++)
			{
				int n = This.Next(count);
				foreach (var r in charRanges)
				{
					int size = r.End - r.Start + 1;
					if (n < size)
					{
						chars[i] = (char)(r.Start + n);
						break;
					}
					n -= size;
				}
			}
			return new string(chars);
		}
	}
}
