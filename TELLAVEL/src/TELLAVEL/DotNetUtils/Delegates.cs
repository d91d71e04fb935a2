namespace TELLAVEL.DotNetUtils
{
	public delegate void ResolvePlaceholderEventHandler(object sender, ResolvePlaceholderEventArgs e);

	public delegate void ParameterEventHandler<T>(object sender, ParameterEventArgs<T> e);

	/// <summary>
	/// An object known by its name.
	/// </summary>
	public interface INamedObject
	{
		string Name { get; }
	}
}
