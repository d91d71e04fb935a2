/*
 * Abstract base for div-rendered controls that hand script includes, rendering, client init script
 * and event attributes to ComplexControlCommon, passing themselves in. Each override runs the
 * TControl behaviour first and then the shared helper, so the helper's output follows the standard
 * output.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseComplexControl : TControl, IComplexControl
	{
		public BaseComplexControl() : base(HtmlTextWriterTag.Div)
		{
			Tag = HtmlTextWriterTag.Div;
		}

		[Browsable(false)]
		public virtual string ClientClassName { get { return ComplexControlCommon.GetClientClassName(this); } }

		[Category("Events")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ClientEvent InitControl { get { return this.GetEvent<ClientEvent>("Init"); } }

		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			ComplexControlCommon.RegisterIncludes(this, includes);
		}

		public override void RenderControl(HtmlTextWriter writer)
		{
			base.RenderControl(writer);
			ComplexControlCommon.RenderControl(this, writer);
		}

		public virtual void RenderInitScript(HtmlTextWriter writer) { ComplexControlCommon.RenderInitScript(this, writer); }

		/// <summary>
		/// Empty by default; descendants can override to emit script for the client object named by
		/// varName.
		/// </summary>
		public virtual void RenderInitScriptInternal(HtmlTextWriter writer, string varName) { }

		public virtual void RenderLoadScriptInternal(HtmlTextWriter writer, string varName) {  }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			// Event attributes go after the base attributes, through the virtual
			// AddEventAttributes so descendants can replace them.
			AddEventAttributes(writer);
		}

		protected virtual void AddEventAttributes(HtmlTextWriter writer) { ComplexControlCommon.AddEventAttributes(this, writer); }

	}
}
