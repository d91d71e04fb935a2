using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.Design;

namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Base of the URL editors. Mono's UrlEditor throws NotImplementedException from EditValue and
	/// GetEditStyle, so this asks the designer's IWebFormsBuilderUIService for the URL, as the
	/// framework's editor does; no URL back (no service, or cancelled) keeps the value.
	/// </summary>
	public class BaseUrlEditor : UrlEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWebFormsBuilderUIService builder = provider == null ? null : (IWebFormsBuilderUIService)provider.GetService(typeof(IWebFormsBuilderUIService));
			string url = builder == null ? null : builder.BuildUrl(null, (string)value, "", Caption, Filter, Options);
			return url ?? value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
