using System.Text.RegularExpressions;

namespace TELLAVEL.DotNetUtils
{
	/// <summary>
	/// A part of a string: where it starts and how long it is.
	/// </summary>
	public struct StringPosition
	{
		public StringPosition(int start, int length) : this()
		{
			Start = start;
			Length = length;
		}

		public int Start { get; set; }
		public int Length { get; set; }
		public int End { get { return Start + Length; } }

		public static implicit operator StringPosition(Group group)
		{
			return new StringPosition(group.Index, group.Length);
		}
	}
}
