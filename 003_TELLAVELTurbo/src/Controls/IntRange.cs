namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// The integers from Start up to, but not including, End.
	/// </summary>
	public class IntRange
	{
		public IntRange(int start, int end)
		{
			Start = start;
			End = end;
		}

		public int Start { get; private set; }
		public int End { get; private set; }
	}
}
