/*
 * GetControl resolves an IControlReference lazily. When the ref cache field is null and ControlId
 * is set, it searches with FindControlGlobal from the starting control. A failed search throws
 * InvalidOperationException. A found control is cached in the caller's field and its ID is made
 * sure to render. With an empty ControlId, the cached field is returned unchanged and may be null.
 */
using System;
using System.Web.UI;

using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
    public static class _IControlReference_Extensions
    {
        internal static Control GetControl(this IControlReference This, Control startingPoint, ref Control controlField)
        {
            if (controlField == null && !string.IsNullOrEmpty(This.ControlId))
            {
                controlField = startingPoint.FindControlGlobal(This.ControlId);
                if (controlField == null)
                    throw new InvalidOperationException(string.Format("Control ID '{0}' not found.", This.ControlId));
                This.EnsureControlIdRendered();
            }
            return controlField;
        }

        public static void EnsureControlIdRendered(this IControlReference This)
        {
            This.Control.EnsureIdRendered();
        }
    }
}
