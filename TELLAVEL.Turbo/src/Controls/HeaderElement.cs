using System.Web.UI;
namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Defines a <see cref="StyledLabelElement"/> that acts as a header for any columns or rows.
	/// </summary>
	public class HeaderElement : StyledLabelElement
	{
	}
}
