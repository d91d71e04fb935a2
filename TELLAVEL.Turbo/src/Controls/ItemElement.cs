/*
 * A styled element that also carries a settable Id string.
 */
using System.Web.UI;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	public class ItemElement : StyledElement
	{
		public string Id { get; set; }
	}
}
