/*
 * Typed property definition that keeps its value in the control's _State under Name, where a null
 * entry means the default. Values are written with JsonWriter.Value and compared to DefaultValue
 * with object.Equals.
 */
using System;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls {
	public class PropertyDefinition<T> : BasePropertyDefinition {

		private T _defaultValue;

		public PropertyDefinition(string name, string shortName, T defaultValue = default(T)) : base(name, shortName) {
			_defaultValue = defaultValue;
		}

		public T DefaultValue { get { return _defaultValue; } }

		protected override void DoSerializeValue(TControl control, JsonWriter jw) {
			jw.Value(GetValue(control));
		}
		protected override bool ValueIsDefault(TControl control) {
			return object.Equals(DefaultValue, GetValue(control));
		}
		protected override void DoDeserializeValue(TControl control, IJsonReader jr) {
			var value = default(T);
			// A posted value that is already a T is used as is. Otherwise Convert.ChangeType
			// converts it, for example a number of another numeric type into T. Any conversion
			// failure is rethrown with the property name.
			if (jr.Value is T) value = (T)jr.Value;
			else try {
				value = (T)System.Convert.ChangeType(jr.Value, typeof(T));
			}
			catch { throw new Exception("Failed to deserialize value for property " + Name); }
			SetValue(control, value);
		}

		protected internal virtual T GetValue(TControl control) {
			// Storing null therefore resets the property to its default. GetDefaultValue can be
			// overridden, as JsonPropertyDefinition does to create and store a new instance.
			return control._State[Name] == null ? GetDefaultValue(control) : (T)control._State[Name];
		}
		protected virtual T GetDefaultValue(TControl control) {
			return DefaultValue;
		}
		protected virtual void SetValue(TControl control, T value) {
			control._State[Name] = value;
		}

	}

}
