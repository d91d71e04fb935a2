using System.ComponentModel;
using System.IO;
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A part of the page that an Ajax post renders again: the response carries its new HTML.
	/// </summary>
	[ParseChildren(false)]
	[PersistChildren(true)]
	[ToolboxData("<{0}:UpdatePanel runat=\"server\"></{0}:UpdatePanel>")]
	public class UpdatePanel : TControl, IJsonSerializable
	{
		public UpdatePanel() : base(HtmlTextWriterTag.Div)
		{
		}

		[Browsable(false)]
		public bool IsDirty { get { return true; } }

		public void Serialize(JsonWriter jw)
		{
			this.SerializeObject(jw);
		}

		/// <summary>
		/// The panel's id and its contents' HTML, as an external string.
		/// </summary>
		public void SerializeContents(JsonWriter jw)
		{
			jw.PropertyName("I");
			jw.Value(ClientID);
			using (var sw = new StringWriter())
			{
				RenderContents(new THtmlTextWriter(sw));
				jw.PropertyName("H");
				jw.Value(sw.ToString(), true);
			}
		}
	}
}
