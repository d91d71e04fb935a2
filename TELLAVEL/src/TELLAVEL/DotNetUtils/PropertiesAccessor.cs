/*
 * Reads and writes named values on IPropertiesContainer objects. Reads accept dot-separated paths
 * that descend through nested containers, while writes hand the name to the container unchanged.
 */
using System;

namespace TELLAVEL.DotNetUtils
{
    public class PropertiesAccessor<T> : IPropertiesAccessor<T>
        where T : IPropertiesContainer
    {
        public virtual object GetValue(T t, string fieldName)
        {
            return GetValueInternal(t, fieldName);
        }
        private object GetValueInternal(IPropertiesContainer t, string fieldName)
        {
             // For "a.b.c" this reads "a" from t, casts it to a container and recurses with "b.c";
             // an intermediate value that is not a container makes the cast throw
             // InvalidCastException.
             if (fieldName.Contains("."))
             {
                string subName = fieldName.Substring(0, fieldName.IndexOf("."));
                string remainder = fieldName.Substring(fieldName.IndexOf(".") + 1);
                IPropertiesContainer subObject = (IPropertiesContainer)t.GetValue(subName);
                return GetValueInternal(subObject, remainder);
             }
             else
             {
                return t.GetValue(fieldName);
             }
        }

        public virtual void SetValue(T t, string fieldName, object value)
        {
            // Dotted names are not split here, unlike GetValue.
            t.SetValue(fieldName, value);
        }
    }
}
