using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
	public static class _ControlExtensions
	{
		public static void AppendLiteral(this Control cThis, string literal)
		{
			cThis.Controls.Add(new LiteralControl(literal));
		}

		public static void InsertLiteral(this Control cThis, int index, string literal)
		{
			// The index must lie between zero and the current control count.
			cThis.Controls.AddAt(index, new LiteralControl(literal));
		}

		/// <summary>
		/// This method is used to cast the page to an instance of TPage
		/// </summary>
		/// <returns></returns>
		public static TPage get_TPage(this Control This)
		{
			// Returns null when the control has no page yet or its page is not a TPage, so callers
			// must check.
			return This.Page as TPage;
		}

		/// <summary>
		/// This forces the control to render an Id attribute
		/// </summary>
		/// <param name="This"></param>
		public static void EnsureIdRendered(this Control This)
		{
			// Controls that do not implement ICanRenderIdAttribute are left unchanged, without
			// error.
			if (This is ICanRenderIdAttribute canrenderId)
				canrenderId.RenderIdAttribute = true;
		}
	}
}
