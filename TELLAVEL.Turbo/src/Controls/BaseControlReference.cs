using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Design;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A reference to a control, with what of it is transferred: its value and which properties.
	/// </summary>
	public abstract class BaseControlReference : ControlTransferOptions, IControlReference
	{
		Control _control;

		protected BaseControlReference()
		{
			ControlId = "";
			SendAs = "";
		}

		[DefaultValue("")]
		[TypeConverter(typeof(ControlIdConverter<ControlIdLister>))]
		[IDReferenceProperty(typeof(Control))]
		public string ControlId { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control Control { get { return this.GetControl(this, ref _control); } }

		/// <summary>
		/// The name under which the client sends the value; empty for the control's own.
		/// </summary>
		[DefaultValue("")]
		public string SendAs { get; set; }

		/// <summary>
		/// The names of the properties transferred: the listed ones, or with an exclusion list all
		/// the control's client properties but those.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<string> AllPropertiesList
		{
			get
			{
				var tc = Control as TControl;
				var all = tc == null ? Enumerable.Empty<string>() : tc.ClientProperties.Keys;
				return MultiPartValue.GetActiveList(PropertiesMode, Properties, all).ToList();
			}
		}

		/// <summary>
		/// Makes this reference transfer also what the other one does.
		/// </summary>
		public void Ensure(BaseControlReference other)
		{
			Value |= other.Value;
			foreach (var p in other.AllPropertiesList)
				MultiPartValue.AddValue(PropertiesMode, Properties, p);
		}

		public void Serialize(JsonWriter jw)
		{
			jw.StartObject();
			jw.PropertyName("I");
			jw.Value(Control.ClientID);
			if (Value)
			{
				jw.PropertyName("V");
				jw.Value(true);
			}
			var tc = Control as TControl;
			var properties = AllPropertiesList;
			if (tc != null && properties.Count > 0)
			{
				jw.PropertyName("P");
				jw.StartArray();
				foreach (var p in properties)
					if (tc.ClientProperties.ContainsKey(p))
						jw.Value(tc.ClientProperties[p].ShortName);
				jw.EndArray();
			}
			if (!string.IsNullOrEmpty(SendAs))
			{
				jw.PropertyName("S");
				jw.Value(SendAs);
			}
			jw.EndObject();
		}
	}
}
