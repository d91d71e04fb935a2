// Stand-in for the maker's design-time library TELLAVEL.Win.Utils, written from 003's callers.
using System;

namespace TELLAVEL.Win.Utils.Design
{
	/// <summary>
	/// What a string list editor offers and accepts.
	/// </summary>
	public class StringOptions
	{
		/// <summary>The strings offered for picking.</summary>
		public string[] Options { get; set; } = new string[0];

		/// <summary>Whether the same string may be in the list more than once.</summary>
		public bool DuplicatesAllowed { get; set; } = true;

		/// <summary>Whether strings other than the options may be typed in.</summary>
		public bool CustomValueAllowed { get; set; } = true;

		/// <summary>How strings are compared when looking for duplicates.</summary>
		public StringComparison ValueComparison { get; set; } = StringComparison.Ordinal;
	}
}
