namespace TELLAVEL.Web.Utils
{
	/// <summary>
	/// What a walk over a control tree does after visiting a control.
	/// </summary>
	public enum RecursiveResult
	{
		Continue,
		Stop,
		IgnoreSubTree
	}
}
