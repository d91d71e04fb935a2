using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Base of the Turbo controls: an element with a tag and attributes, whose client properties
	/// are defined once per class, whose state goes to and comes from the client as JSON, whose
	/// client and server events are looked up by name, and which a pooled page resets between
	/// requests.
	/// </summary>
	public abstract class TControl : BaseControl, IEventHandler
	{
		/// <summary>
		/// The client properties of every control: its class and whether it is enabled.
		/// </summary>
		protected static Properties _clientProperties = Define(null, new BasePropertyDefinition[] {
			new CssClassPropertyDefinition(),
			new PropertyDefinition<bool>("Enabled", "En", true)
		});

		HtmlTextWriterTag _tag;
		System.Web.UI.AttributeCollection _attributes;
		internal readonly Dictionary<string, ClientEvent> _events = new Dictionary<string, ClientEvent>();
		readonly List<string> _serializedProperties = new List<string>();
		Dictionary<string, object> _stateForReset;
		Dictionary<string, string> _attributesForReset;

		protected TControl(HtmlTextWriterTag tag)
		{
			_tag = tag;
		}

		#region Properties

		/// <summary>
		/// Makes a class's property table: the base class's definitions, then the given ones,
		/// which replace a base definition of the same name.
		/// </summary>
		public static Properties Define(Properties baseProperties, params BasePropertyDefinition[] definitions)
		{
			return Define(baseProperties, new IEnumerable<BasePropertyDefinition>[] { definitions });
		}

		public static Properties Define(Properties baseProperties, params IEnumerable<BasePropertyDefinition>[] definitions)
		{
			var result = new Properties();
			if (baseProperties != null)
				foreach (var kvp in baseProperties)
					result[kvp.Key] = kvp.Value;
			foreach (var list in definitions)
				foreach (var definition in list)
					result[definition.Name] = definition;
			return result;
		}

		[Browsable(false)]
		public virtual Properties ClientProperties
		{
			get { return _clientProperties; }
		}

		/// <summary>
		/// The names of properties that are serialized on the first render though the client does
		/// not use them.
		/// </summary>
		[Browsable(false)]
		public List<string> SerializedProperties
		{
			get { return _serializedProperties; }
		}

		internal StateBag _State
		{
			get { return ViewState; }
		}

		public T GetProperty<T>(string name)
		{
			return ((PropertyDefinition<T>)ClientProperties[name]).GetValue(this);
		}

		/// <summary>
		/// Whether the client changed the property: its value differs from the one the control
		/// had after the page's initialization.
		/// </summary>
		public bool IsPropertyModified<T>(string name)
		{
			object initial;
			var definition = (PropertyDefinition<T>)ClientProperties[name];
			var before = _stateForReset != null && _stateForReset.TryGetValue(name, out initial) && initial != null ? (T)initial : definition.DefaultValue;
			return !object.Equals(before, definition.GetValue(this));
		}

		[Browsable(false)]
		public bool IsDesignMode
		{
			get { return this.get_IsDesignMode(); }
		}

		[Category("Appearance")]
		public virtual HtmlTextWriterTag Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		protected string TagString
		{
			get { return Tag.ToString().ToLowerInvariant(); }
		}

		protected static bool IsFormElementTag(string tag)
		{
			switch (tag)
			{
				case "input":
				case "select":
				case "textarea":
				case "button":
					return true;
				default:
					return false;
			}
		}

		[Browsable(false)]
		public System.Web.UI.AttributeCollection Attributes
		{
			get
			{
				if (_attributes == null)
					_attributes = new System.Web.UI.AttributeCollection(new StateBag(true));
				return _attributes;
			}
		}

		[Category("Appearance")]
		[DefaultValue("")]
		public virtual string CssClass
		{
			get { return GetProperty<string>("CssClass"); }
			set { Attributes["class"] = value; }
		}

		[Browsable(false)]
		public CssStyleCollection Style
		{
			get { return Attributes.CssStyle; }
		}

		[Category("Behavior")]
		[DefaultValue(true)]
		public virtual bool Enabled
		{
			get { return GetProperty<bool>("Enabled"); }
			set { ViewState["Enabled"] = value; }
		}

		[Browsable(false)]
		public virtual bool CanReceiveFocus
		{
			get { return false; }
		}

		/// <summary>
		/// Whether the control stands inside a template's container (a repeater item, say).
		/// </summary>
		[Browsable(false)]
		public bool IsTemplated
		{
			get
			{
				for (var c = Parent; c != null; c = c.Parent)
					if (c is BaseTemplateContainer)
						return true;
				return false;
			}
		}

		[Browsable(false)]
		public bool IsRendered { get; private set; }

		/// <summary>
		/// Whether the control wrote its state itself, so that the page's state field leaves it out.
		/// </summary>
		[Browsable(false)]
		public bool IsStateRendered { get; protected set; }

		#endregion

		#region Events

		protected T GetEvent<T>(string name) where T : ClientEvent, new()
		{
			ClientEvent e;
			if (!_events.TryGetValue(name, out e))
			{
				e = new T() { _owner = this, _name = name };
				_events[name] = e;
			}
			return (T)e;
		}

		protected ServerEvent<T> GetServerEvent<T>(string name) where T : EventArgs
		{
			return GetEvent<ServerEvent<T>>(name);
		}

		protected DualEvent<T> GetDualEvent<T>(string name) where T : EventArgs
		{
			return GetEvent<DualEvent<T>>(name);
		}

		/// <summary>
		/// Joins a handler written in the markup and an event's script; the markup's runs first,
		/// since the event's script returns.
		/// </summary>
		protected static string GetEventScript(string eventScript, string customScript)
		{
			if (string.IsNullOrEmpty(customScript))
				return eventScript;
			if (string.IsNullOrEmpty(eventScript))
				return customScript;
			return customScript.TrimEnd().TrimEnd(';') + ";" + eventScript;
		}

		public virtual void RaiseEvent(string name, string argument)
		{
		}

		/// <summary>
		/// The scenario of the server event with that name, or null.
		/// </summary>
		public virtual PostScenario GetCurrentScenario(string name, string argument)
		{
			ClientEvent e;
			var se = _events.TryGetValue(name, out e) ? e as BaseServerEvent : null;
			return se == null ? null : se.PostScenario;
		}

		#endregion

		#region Life cycle

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (TPage != null && !IsDesignMode)
			{
				TPage.AddControl(this);
				var includes = new IncludeCollection();
				RegisterIncludes(includes);
				TPage.AddIncludes(includes);
			}
		}

		/// <summary>
		/// Runs first in a templated control's OnInit; ASP.NET's parser has already set what the
		/// markup gives, so the base does nothing more.
		/// </summary>
		protected virtual void ParseMarkup()
		{
		}

		protected internal virtual void RegisterIncludes(IncludeCollection includes)
		{
		}

		/// <summary>
		/// Keeps the state the control has after the page's first initialization, which Reset
		/// brings back before every later request of the pooled page.
		/// </summary>
		protected internal virtual void SaveForReset()
		{
			_stateForReset = new Dictionary<string, object>();
			foreach (string key in ViewState.Keys)
				_stateForReset[key] = Copy(ViewState[key]);
			_attributesForReset = new Dictionary<string, string>();
			foreach (string key in Attributes.Keys)
				_attributesForReset[key] = Attributes[key];
		}

		protected internal virtual void Reset()
		{
			IsRendered = false;
			IsStateRendered = false;
			if (_stateForReset == null)
				return;
			ViewState.Clear();
			foreach (var kvp in _stateForReset)
				ViewState[kvp.Key] = Copy(kvp.Value);
			Attributes.Clear();
			foreach (var kvp in _attributesForReset)
				Attributes[kvp.Key] = kvp.Value;
		}

		/// <summary>
		/// A value kept for reset is a copy where it can be copied, so that what a request changes
		/// in place (a list's items, say) reaches neither the kept value nor the next request.
		/// </summary>
		static object Copy(object value)
		{
			var cloneable = value as ICloneable;
			return cloneable == null ? value : cloneable.Clone();
		}

		#endregion

		#region State

		/// <summary>
		/// Reads the values posted for the control; the base reads none.
		/// </summary>
		protected internal virtual void LoadState(BaseControlReference cr, NameValueCollection nvc)
		{
		}

		/// <summary>
		/// Reads the control's entry of the state object that the client posted: the reader is on
		/// the entry's name and is left on what follows the entry.
		/// </summary>
		protected internal virtual void LoadState(BaseControlReference cr, IJsonReader jr)
		{
			jr.Read(JsonToken.PropertyName);
			jr.DeserializeObject((name, r) => {
				var definition = ClientProperties.Values.FirstOrDefault(p => p.ShortName == name);
				if (definition != null)
					definition.DeserializeValue(this, r);
			});
			jr.Read();
		}

		internal void SaveState(JsonWriter jw, BaseControlReference cr)
		{
			jw.StartObject();
			jw.PropertyName("I");
			jw.Value(ClientID);
			SaveStateContents(jw, cr);
			jw.EndObject();
		}

		/// <summary>
		/// Writes the properties that the reference transfers.
		/// </summary>
		internal virtual void SaveStateContents(JsonWriter jw, BaseControlReference cr)
		{
			foreach (var definition in ClientProperties.Values)
			{
				if (MultiPartValue.IsIncluded(cr.PropertiesMode, cr.Properties, definition.Name))
					definition.SerializeValue(this, jw, false);
			}
		}

		internal bool IsStateSerialized()
		{
			return ClientProperties.Values.Any(p => p.IsSerialized(this, true));
		}

		internal void SerializeState(JsonWriter jw)
		{
			jw.StartObject();
			foreach (var definition in ClientProperties.Values)
				definition.SerializeValue(this, jw, true);
			jw.EndObject();
		}

		#endregion

		#region Rendering

		protected virtual bool IsIdAttributeRendered()
		{
			return true;
		}

		protected virtual bool IsNameAttributeRendered()
		{
			return IsFormElementTag(TagString);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			IsRendered = true;
			RenderBeginTag(writer);
			RenderContents(writer);
			RenderEndTag(writer);
		}

		protected virtual void RenderBeginTag(HtmlTextWriter writer)
		{
			AddAttributesToRender(writer);
			writer.RenderBeginTag(Tag);
		}

		protected virtual void RenderContents(HtmlTextWriter writer)
		{
			RenderChildren(writer);
		}

		protected virtual void RenderEndTag(HtmlTextWriter writer)
		{
			writer.RenderEndTag();
		}

		protected virtual void AddAttributesToRender(HtmlTextWriter writer)
		{
			if (IsIdAttributeRendered())
				writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			if (IsNameAttributeRendered())
				writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			if (!Enabled)
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			Attributes.AddAttributes(writer);
		}

		#endregion
	}
}
