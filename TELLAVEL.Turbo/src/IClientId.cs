using System.Web.UI;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// A component that gives a control's client id to the page's script.
	/// </summary>
	public interface IClientId : IScriptedComponent
	{
		Control Control { get; }
	}

	/// <summary>
	/// A component whose state the page keeps in its control state between requests.
	/// </summary>
	public interface IHasControlState
	{
		System.Web.UI.StateBag GetStateBag();
	}
}
