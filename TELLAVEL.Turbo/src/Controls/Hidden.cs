using System;
using System.Web.UI;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Implements an hidden input control (&lt;input type="hidden"/&gt;).
	/// </summary>
	/// <remarks>
	/// In general, this is used to submit data using XMLHttpRequests which isn't bound to a <see cref="Panel"/>.
	/// </remarks>
	public class Hidden : BaseFieldControl<string>
	{
		/// <summary>
		/// Implements <see cref="IBaseControl"/>.
		/// </summary>
		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			// Base includes are registered first, then the shared input script, keyed by
			// BaseCommandControl's assembly.
			base.RegisterIncludes(includes);

			// The resource name is resolved against the assembly of the given type.
			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.InputControl.js", typeof(BaseCommandControl)));
		}

		/// <summary>
		/// Implements <see cref="HtmlTextWriter"/>. 
		/// </summary>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			// The type attribute is added before the base attributes so that every rendered field
			// is a hidden input.
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");

			base.AddAttributesToRender(writer);
		}

		/// <summary>
		/// Occurs when the server control is rendered.
		/// </summary>
		public override void RenderControl(HtmlTextWriter writer)
		{
			// At design time a hidden field would show nothing, so a labelled placeholder is drawn
			// in its place.
			if (this.get_IsDesignMode())
				writer.Write("<span>[Hidden " + this.ID + "]</span>");
			else
				base.RenderControl(writer);
		}
	}
}
