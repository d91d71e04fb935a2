namespace TELLAVEL.DotNetUtils
{
	/// <summary>
	/// Two bounds, Start and End; whether End itself belongs to the range is up to the user.
	/// </summary>
	public class Range<T>
	{
		public Range(T start, T end)
		{
			Start = start;
			End = end;
		}

		public T Start { get; private set; }
		public T End { get; private set; }
	}
}
