/*
 * Describes one control property exchanged with the client as JSON. Name is the full name used for
 * lookups, and ShortName is written as the JSON key. SerializeValue first asks IsSerialized. If
 * allowed, it writes the key and then the value, using the Serializer delegate when set and
 * otherwise the subclass's DoSerializeValue. DeserializeValue chooses between the Deserializer
 * delegate and DoDeserializeValue in the same way.
 */
using System;
using System.Linq;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls {
	public abstract class BasePropertyDefinition {

		string _name, _shortName;

		public BasePropertyDefinition(string name, string shortName) {
			_name = name;
			_shortName = shortName;
			// Properties go to the client unless turned off, as Label does for For and Text.
			IsUsedByClient = true;
		}

		public string Name { get { return _name; } }
		public string ShortName { get { return _shortName; } }
		public bool IsHTML { get; set; }
		public bool IsUsedByClient { get; set; }
		public Action<TControl, IJsonReader> Deserializer { get; set; }
		public Action<TControl, JsonWriter> Serializer { get; set; }

		/// <summary>
		/// After the initial render the property is always written. On the initial render an HTML
		/// property is skipped when the page's JavaScript is true. Otherwise the property is
		/// written only if it is used by the client or named in SerializedProperties, and its value
		/// is not the default. For example, IsUsedByClient false and no SerializedProperties entry
		/// gives false.
		/// </summary>
		public virtual bool IsSerialized(TControl control, bool initialRender) {
			if (initialRender) {
				if (IsHTML && control.TPage.JavaScript == true) return false;
				else if (IsUsedByClient || control.SerializedProperties.Contains(Name)) return !ValueIsDefault(control);
				else return false;
			}
			else return true;
		}
		public virtual bool SerializeValue(TControl control, JsonWriter jw, bool initialRender) {
			if (IsSerialized(control, initialRender)) {
				jw.PropertyName(ShortName);
				if (Serializer != null) Serializer(control, jw);
				else DoSerializeValue(control, jw);
				return true;
			}
			else return false;
		}
		public void DeserializeValue(TControl control, IJsonReader jr) {
			if (Deserializer != null) Deserializer(control, jr);
			else DoDeserializeValue(control, jr);
		}
		protected abstract bool ValueIsDefault(TControl control);
		protected abstract void DoSerializeValue(TControl control, JsonWriter jw);
		protected abstract void DoDeserializeValue(TControl control, IJsonReader jr);
	}

}
