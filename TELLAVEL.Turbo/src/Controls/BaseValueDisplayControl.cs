using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.JSON;
using System.Collections.Specialized;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Common base class for all controls associated with a <see cref="FieldBinding">FieldBinding</see>
	/// that can edit the field value. Can be rendered, for example, into "&lt;input type="text" /&gt;".
	/// Sends the value to the client when saving state, and reads it back from the posted values when loading state.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Descendants <b>MUST</b> implement <see cref="GenericValue"/> and <see cref="SerializedValue"/>.
	/// </para>
	/// </remarks>
	public abstract class BaseValueDisplayControl : TControl
	{
		/// <summary>
		/// Extends the base client property table with the field binding, sent to the client under
		/// the short key "D"; the Data property reads it back under the name "Data".
		/// </summary>
		protected static Properties _clientProperties = Define(TControl._clientProperties,
			new BasePropertyDefinition[] { new JsonPropertyDefinition<FieldBinding>("Data", "D") }
		);

		/// <remarks/>
		public BaseValueDisplayControl() : base(HtmlTextWriterTag.Input)
		{
			// Seeds view state so the Data getter always has a binding to return, even before
			// markup or the designer fills it in.
			ViewState["Data"] = new FieldBinding();
		}

		FieldBinding _data = new FieldBinding();

		/// <summary>
		/// Overrides <see cref="TControl.ClientProperties">TControl.ClientProperties</see>. Returns <see cref="_clientProperties">_clientProperties</see>.
		/// </summary>
		public override Properties ClientProperties
		{
			get { return _clientProperties; }
		}

		/// <summary>
		/// The binding of this control to a data field.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <b>Initialization.</b> The <see cref="FieldBinding"/> is stored in view state
		/// at construction time.
		/// </para>
		/// </remarks>
		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual FieldBinding Data
		{
			get { return GetProperty<FieldBinding>("Data"); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract object GenericValue { get; set; }

		/// <summary>
		/// Overrides <see cref="TControl.Tag">TControl.Tag</see>.
		/// Default value is <see cref="HtmlTextWriterTag">HtmlTextWriterTag</see>.<see cref="HtmlTextWriterTag.Input">Input</see>.
		/// </summary>
		[DefaultValue(HtmlTextWriterTag.Input)]
		public override HtmlTextWriterTag Tag
		{
			get { return base.Tag; }
			set { base.Tag = value; } 
		}


		/// <summary>
		/// If <see cref="TControl.ID">ID</see> for some reason was not set, and the
		/// control <see cref="Data"/>.<see cref="FieldBinding.Field">Field</see> was set,
		/// creates an ID based on the field.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Only fills in a missing ID; an ID set in markup always wins, and an unbound control
			// with no ID keeps none.
			if (String.IsNullOrEmpty(ID) && !String.IsNullOrEmpty(Data.Field))
			{
				// Keeps only letters and digits of the field name and prefixes "df", so a field
				// "Order.Total" gives the ID "dfOrderTotal".
				ID = "df" + Data.Field.RemoveNonAlphaNumericSymbols();
			}
		}

		/// <summary>
		/// Overridden to register <see cref="Script.FieldBinding"/> script.
		/// </summary>
		/// <param name="includes"></param>
		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			includes.Add(Script.FieldBinding);
		}

		/// <summary>
		/// Now calls <see cref="LoadStateValue">LoadStateValue</see> if the flag is set.
		/// </summary>
		/// <param name="cr"></param>
		/// <param name="nvc"></param>
		protected internal override void LoadState(BaseControlReference cr, NameValueCollection nvc)
		{
			base.LoadState(cr, nvc);
			// Reads the posted value only when the control reference flags it; otherwise the value
			// stays as constructed or restored.
			if (cr.Value)
			{
				LoadStateValue(nvc);
			}
		}

		/// <summary>
		/// Sets <see cref="SerializedValue"/> from the posted value stored under the control's unique ID.
		/// </summary>
		protected virtual void LoadStateValue(NameValueCollection nvc)
		{
			// Looks up the posted form value by UniqueID, the name the browser posts it under; a
			// missing entry yields null.
			SerializedValue = nvc[UniqueID];
		}

		/// <summary>
		/// Text form of GenericValue used both for the posted value and for the value sent to the
		/// client.
		/// </summary>
		protected internal abstract string SerializedValue { get; set; }

		/// <summary>
		/// Adds the value attributes after the base attributes.
		/// </summary>
		/// <param name="writer"></param>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			AddValueAttributes(writer);
		}

		/// <summary>
		/// Renders the serialized value as the "value" attribute of form elements,
		/// unless the page has JavaScript explicitly turned off.
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void AddValueAttributes(HtmlTextWriter writer)
		{
			var s = SerializedValue;
			// Skips the attribute for an empty value and for tags that are not form elements,
			// where "value" has no meaning.
			if (!String.IsNullOrEmpty(s) && IsFormElementTag(TagString))
			{
				// Writes the value unless the page explicitly turns JavaScript off; a missing page
				// or an unset setting still writes it.
				if (TPage == null || TPage.JavaScript != false)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Value, s);
				}
			}
		}

		/// <summary>
		/// If the value flag is set, calls <see cref="SaveValue">SaveValue</see>.
		/// </summary>
		/// <param name="jw"></param>
		/// <param name="cr"></param>
		internal override void SaveStateContents(JsonWriter jw, BaseControlReference cr)
		{
			base.SaveStateContents(jw, cr);
			if (cr.Value)
			{
				// Writes the value under the key "V", only when the same flag that governs loading
				// is set.
				jw.PropertyName("V");
				SaveValue(jw);
			}
		}

		protected virtual void SaveValue(JsonWriter jw)
		{
			jw.Value(SerializedValue);
		}

	}
}
