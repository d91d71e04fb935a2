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
		protected static new Properties _clientProperties = Define(TControl._clientProperties, new BasePropertyDefinition[] { });

		public override Properties ClientProperties
		{
			get { return _clientProperties; }
		}
	}
}
