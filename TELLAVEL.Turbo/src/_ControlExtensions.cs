/*
 * Extension helpers for Web Forms controls: adding literal text children, reaching the page as
 * TPage, pushing a data object's fields into value-display controls, and requesting that an id
 * attribute be rendered.
 */
using System;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo.Controls;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo {
    public static class _ControlExtensions {
        #region Literals
        /// <summary>
        /// Appends at the end of Controls, whereas InsertLiteral places the literal at index and
        /// shifts the later children.
        /// </summary>
        public static void AppendLiteral(this Control cThis, string literal) {
            cThis.Controls.Add(new LiteralControl(literal));
        }

        public static void InsertLiteral(this Control cThis, int index, string literal) {
            cThis.Controls.AddAt(index, new LiteralControl(literal));
        }
        #endregion

        #region Page
        /// <summary>
        /// This method is used to cast the page to an instance of TPage
        /// </summary>
        /// <returns></returns>
        public static TPage get_TPage(this Control This) {
            // Null when the control has no page or the page is not a TPage.
            return This.Page as TPage;
        }
        #endregion

        #region Data
        /// <summary>
        /// Handles each BaseValueDisplayControl visited by ForEachRecursive that names a Field and
        /// has the Bind flag, reading that field from dataEntry. A Format string wins, so "{0:D3}"
        /// with 7 gives "007". Otherwise string bindings turn null into "", and other types get the
        /// raw value.
        /// </summary>
        public static void BindDataEntry(this Control This, Object dataEntry) {
            This.ForEachRecursive((BaseValueDisplayControl c) => {
                if (!String.IsNullOrEmpty(c.Data.Field) && (c.Data.Direction & DataDirection.Bind) == DataDirection.Bind) {
                    var boundValue = dataEntry.Eval(c.Data.Field);
                    if (!String.IsNullOrEmpty(c.Data.Format)) {
                        boundValue = String.Format(c.Data.Format, boundValue);
                    } else if (c.Data.BindingType == ValidationDataType.String) {
                        boundValue = (boundValue ?? "").ToString();
                    }
                    c.GenericValue = boundValue;
                }
            });
        }
        #endregion

        #region Client-side
        /// <summary>
        /// This forces the control to render an Id attribute
        /// Controls that do not implement ICanRenderIdAttribute are left unchanged.
        /// </summary>
        /// <param name="This"></param>
        public static void EnsureIdRendered(this Control This) {
            var idRenderer = This as ICanRenderIdAttribute;
            if (idRenderer != null) {
                idRenderer.RenderIdAttribute = true;
            }
        }
        #endregion
    }
}
