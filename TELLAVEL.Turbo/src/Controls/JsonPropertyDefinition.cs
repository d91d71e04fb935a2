using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls {
	public class JsonPropertyDefinition<T> : PropertyDefinition<T> where T : class, IJsonCompatible, new() {
		public JsonPropertyDefinition(string name, string shortName, T defaultValue = null) : base(name, shortName, defaultValue) { }
		/// <summary>
		/// Creates, owns and stores a fresh instance on first read, so later changes to it persist
		/// in state and DefaultValue itself is never handed out.
		/// </summary>
		protected override T GetDefaultValue(TControl control) {
			T value = new T();
			var subComponent = value as IAddedSubComponent<TControl>;
			if (subComponent != null) subComponent.Owner = control;
			control._State[Name] = value;
			return value;
		}
		/// <summary>
		/// The posted value is an object or an array, which the value's type reads.
		/// </summary>
		protected override void DoDeserializeValue(TControl control, IJsonReader jr) {
			var value = new T();
			value.Deserialize(jr);
			SetValue(control, value);
		}
	}

}
