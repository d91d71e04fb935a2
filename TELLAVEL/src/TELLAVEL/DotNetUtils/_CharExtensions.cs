using System;

namespace TELLAVEL.DotNetUtils
{
	public static class _CharExtensions
	{
		const string Vowels = "aeiouAEIOU";

		public static bool IsConsonant(this char c)
		{
			return char.IsLetter(c) && Vowels.IndexOf(c) < 0;
		}

		/// <summary>
		/// The character after c in a-z then 0-9 (digits only where allowDigits), and whether the
		/// sequence wrapped round to 'a', so that the character before it must move on too. A
		/// character outside the sequence becomes 'a'.
		/// </summary>
		public static Tuple<char, bool> PickNext(this char c, bool allowDigits)
		{
			if (c >= 'a' && c < 'z') return Tuple.Create((char)(c + 1), false);
			if (c == 'z' && allowDigits) return Tuple.Create('0', false);
			if (c >= '0' && c < '9' && allowDigits) return Tuple.Create((char)(c + 1), false);
			if (c == 'z' || c == '9') return Tuple.Create('a', true);
			return Tuple.Create('a', false);
		}
	}
}
