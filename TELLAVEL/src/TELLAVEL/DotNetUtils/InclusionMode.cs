namespace TELLAVEL.DotNetUtils
{
	/// <summary>
	/// How a list of items is read: as the items taken, as the items left out, or as a rule over
	/// them. The names of each meaning that the parts use stand for one value.
	/// </summary>
	public enum InclusionMode
	{
		Include,
		Exclude,
		All,
		AtLeastOne,
		Inclusive,
		OnlyIncluded = Include,
		AllExceptExcluded = Exclude,
		ExceptThoseListed = Exclude
	}
}
