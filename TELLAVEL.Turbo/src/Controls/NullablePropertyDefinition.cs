/*
 * Property definition for nullable value types; its deserializer maps a JSON null to null and any
 * other token to T before storing it through SetValue.
 */
using System;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls {

public class NullablePropertyDefinition<T> : PropertyDefinition<T?> where T : struct {
   public NullablePropertyDefinition(string name, string shortName, T? defaultValue)
      : base(name, shortName, defaultValue) {
   }

   protected override void DoDeserializeValue(TControl control, IJsonReader jr) {
      T? value = null;
      if (jr.TokenType != JsonToken.Null) {
         try {
            // A direct unbox works only when the boxed value is exactly T; a boxed long for an int
            // property, for example, falls through to Convert.ChangeType.
            value = (T)jr.Value;
         }
         catch {
            try {
               // handles integers that are out of original type range
               value = (T)Convert.ChangeType(jr.Value, typeof(T));
            }
            catch {
               throw new Exception("Failed to deserialize value for property " + Name);
            }
         }
      }

      SetValue(control, value);
   }
}
}
