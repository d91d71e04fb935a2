namespace TELLAVEL.DotNetUtils
{
	/// <summary>
	/// How a list of items is read: as the items taken, as the items left out, or as a rule over them.
	/// </summary>
	public enum InclusionMode
	{
		Include,
		Exclude,
		All,
		AtLeastOne,
		ExceptThoseListed,
		Inclusive,
		OnlyIncluded,
		AllExceptExcluded
	}
}
