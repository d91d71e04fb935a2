/*
 * Copies a value by calling Clone when it is ICloneable; other values are returned as is.
 */
using System;

namespace TELLAVEL.Turbo.Controls
{
    internal static class SavedStateUtils
    {
        internal static object GetValueCopy(object value)
        {
            if (value is ICloneable)
                return ((ICloneable)value).Clone();
            return value;
        }
    }


}
