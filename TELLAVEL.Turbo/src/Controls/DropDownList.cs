/*
 * Single-value list control that adds nothing to its base class.
 */
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls {
public class DropDownList : BaseSingleValueListControl {
}
}
