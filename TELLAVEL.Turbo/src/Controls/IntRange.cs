using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// The integers from Start up to, but not including, End.
	/// </summary>
	public class IntRange : Range<int>
	{
		public IntRange(int start, int end) : base(start, end) { }
	}
}
