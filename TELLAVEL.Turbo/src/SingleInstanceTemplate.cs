using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// A template instantiated once, whose controls render in place (a header, a footer, a panel's
	/// content).
	/// </summary>
	[ParseChildren(true, "Template")]
	public class SingleInstanceTemplate : MarkupTemplate
	{
		public SingleInstanceTemplate(string name) : base(name, TemplateInstance.Single) { }

		[Browsable(false)]
		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		[MergableProperty(false)]
		[TemplateInstance(TemplateInstance.Single)]
		[TemplateContainer(typeof(ContainerControl))]
		public ITemplate Template
		{
			get { return _template; }
			set { _template = value; }
		}

		protected override BaseTemplateContainer CreateContainer()
		{
			return new ContainerControl();
		}

		internal class ContainerControl : BaseTemplateContainer
		{
			public override void DoRender(HtmlTextWriter writer)
			{
				RenderControl(writer);
			}
		}
	}
}
