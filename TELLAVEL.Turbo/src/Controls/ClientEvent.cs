using System;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A client-side handler: the script run when the event happens in the browser.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SimpleClientEvent
	{
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string Client { get; set; }

		public override string ToString()
		{
			return Client ?? "";
		}
	}

	/// <summary>
	/// A client event of a control: the control's GetEvent makes it and tells it its owner and
	/// name, under which it is rendered.
	/// </summary>
	public class ClientEvent : SimpleClientEvent, ISubComponent<TControl>
	{
		internal TControl _owner;
		internal string _name;
		TControl ISubComponent<TControl>.Owner { get { return _owner; } }

		public void CopyFrom(ClientEvent source)
		{
			Client = source.Client;
		}

		/// <summary>
		/// Writes the client handler as an attribute named after the event (complex controls).
		/// </summary>
		public virtual void AddAttributes(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(Client))
				writer.AddAttribute(_name, Client);
		}

		/// <summary>
		/// The script that runs this event for the given argument, as an element's handler.
		/// </summary>
		public string GetEventScript(object argument)
		{
			return DoGetEventScript(argument);
		}

		protected virtual string DoGetEventScript(object argument)
		{
			return GetEventClientScript(argument);
		}

		public string GetEventClientScript(object argument)
		{
			return Client ?? "";
		}

		protected string SerializeArgument(object argument)
		{
			var sb = new StringBuilder();
			new JsonWriter(sb).Value(argument);
			return sb.ToString();
		}
	}
}
