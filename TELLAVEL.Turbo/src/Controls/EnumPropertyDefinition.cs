/*
 * Defines an enum-typed client property whose JSON value is read as a number and then mapped to T.
 */
namespace TELLAVEL.Turbo.Controls
{
    using System;
    using System.Web.UI;

    public class EnumPropertyDefinition<T> : PropertyDefinition<T> where T : struct
    {
        public EnumPropertyDefinition(string name, string shortName, T defaultValue) : base(name, shortName, defaultValue)
        {
        }

        protected override void DoDeserializeValue(TControl control, TELLAVEL.JSON.IJsonReader jr)
        {
            long num = (long) jr.Value;
            // Enum.ToObject also accepts numbers that T does not name, so they are stored
            // unchanged.
            this.SetValue(control, (T) Enum.ToObject(typeof(T), num));
        }
    }
}
