/*
 * Converts the control's value of type T to and from JSON text. The getter writes Value into a
 * string through SaveValue, and the setter reads such text back through DeserializeValue, which
 * fills a fresh T and replaces Value. Subclasses that override one side should keep the other able
 * to read what it writes.
 */
using System.IO;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// Serializes the value as JSON text. The setter calls DeserializeValue, and a null input will
    /// throw when the StringReader is built.
    /// </summary>
    public abstract class BaseJsonValueControl<T> : BaseComplexValueControl<T> where T : class, IJsonCompatible, new()
    {
        protected internal override string SerializedValue
        {
            get
            {
                string value;
                using(StringWriter stringWriter = new StringWriter())
                {
                    JsonWriter writer = new JsonWriter(stringWriter);
                    SaveValue(writer);
                    value = stringWriter.ToString();
                }
                return value;
            }
            set
            {
                using (StringReader stringReader = new StringReader(value))
                {
                    JsonReader reader = new JsonReader(stringReader);
                    DeserializeValue(reader);
                }
            }
        }

        protected override void SaveValue(JsonWriter jw)
        {
            jw.Value(Value);
        }

        protected virtual void DeserializeValue(IJsonReader jr)
        {
            var value = new T();
            jr.Read();
            value.Deserialize(jr);
            // Value is assigned only after Deserialize returns, so a parse that throws leaves the
            // previous value in place.
            Value = value;
        }
    }
}
