namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A control that the client script handles through $SimpleControl, with no client object of
	/// its own.
	/// </summary>
	public interface ISimpleControl
	{
	}
}
