/*
 * Holds an element's class, inline style and visibility, adds the first two as attributes to the
 * next tag rendered, and serializes all three to JSON under the short names C, S and V. A value is
 * written only when it differs from the constructor's defaults, the same test IsDirty makes;
 * DeserializeContent reads values back by those names and ignores any other.
 */
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// The look of a rendered element: its class, its inline style and whether it shows.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StyledElement : IJsonCompatible
	{
		public StyledElement()
		{
			CssClass = "";
			Style = "";
			Visible = true;
		}

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string CssClass { get; set; }

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string Style { get; set; }

		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool Visible { get; set; }

		[Browsable(false)]
		public virtual bool IsDirty
		{
			// A null class or style counts as unset, like "".
			get { return !string.IsNullOrEmpty(CssClass) || !string.IsNullOrEmpty(Style) || !Visible; }
		}

		/// <summary>
		/// Adds the class and the inline style, where set, to the next tag the writer renders.
		/// </summary>
		public void AddAttributes(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(CssClass))
				writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
			if (!string.IsNullOrEmpty(Style))
				writer.AddAttribute(HtmlTextWriterAttribute.Style, Style);
		}

		public void Serialize(JsonWriter jw)
		{
			this.SerializeObject(jw);
		}

		public virtual void SerializeContents(JsonWriter jw)
		{
			if (!string.IsNullOrEmpty(CssClass))
			{
				jw.PropertyName("C");
				jw.Value(CssClass);
			}
			if (!string.IsNullOrEmpty(Style))
			{
				jw.PropertyName("S");
				jw.Value(Style);
			}
			// Only false is written, since true is the default.
			if (!Visible)
			{
				jw.PropertyName("V");
				jw.Value(Visible);
			}
		}

		public void Deserialize(IJsonReader jr)
		{
			this.DeserializeObject(jr);
		}

		public virtual void DeserializeContent(IJsonReader jr, string propShortName)
		{
			switch (propShortName)
			{
				// A value whose type does not match the cast throws InvalidCastException.
				case "C": CssClass = (string)jr.Value; break;
				case "S": Style = (string)jr.Value; break;
				case "V": Visible = (bool)jr.Value; break;
			}
		}
	}
}
