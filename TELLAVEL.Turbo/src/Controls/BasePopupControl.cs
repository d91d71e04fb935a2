using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A complex control whose content the client shows over the page and hides again.
	/// </summary>
	[ParseChildren(false)]
	[PersistChildren(true)]
	public abstract class BasePopupControl : BaseComplexControl
	{
		protected static new Properties _clientProperties = Define(TControl._clientProperties, new BasePropertyDefinition[] {
			new PropertyDefinition<bool>("Shown", "S", false)
		});

		public override Properties ClientProperties
		{
			get { return _clientProperties; }
		}

		/// <summary>
		/// Whether the client shows the popup.
		/// </summary>
		[DefaultValue(false)]
		public bool Shown
		{
			get { return GetProperty<bool>("Shown"); }
			set { ViewState["Shown"] = value; }
		}

		/// <summary>
		/// The client script that shows or hides the popup.
		/// </summary>
		protected string GetShowHideScript(bool show)
		{
			return string.Format("$$(\"{0}\").set_Shown({1});", ClientID, show ? "true" : "false");
		}
	}
}
