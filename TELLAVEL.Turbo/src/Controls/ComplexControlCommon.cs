/*
 * Helpers shared by complex controls that register their client scripts and emit an inline script
 * building the client object. The script constructs the client class with the control's client ID,
 * calls Init, adds the control's own init script, calls Load and adds its load script, all inside
 * a guard. The control's InitControl event script follows outside that guard. Client variable
 * names come from a counter kept in Page.Items, so each control rendered on a page gets its own
 * variable.
 */
using System.Web.UI;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
    public static class ComplexControlCommon
    {
        #region Common Code

        /// <summary>
        /// Page.Items key holding the next variable number for this page.
        /// </summary>
        private const string _varNameKey = "TELLAVEL.Turbo.Controls.ComplexControl.VarName";

        public static void RegisterIncludes<T>(T control, IncludeCollection includes)
            where T : TControl, IComplexControl
        {
            includes.Add(Script.ServerEventSender);
            includes.Add(Script.EventDefinition);
            includes.Add(Script.BaseComplexControl);
        }

        #endregion

        #region Server Code

        public static void RenderControl<T>(T control, HtmlTextWriter writer)
            where T : TControl, IComplexControl
        {
            // A null JavaScript setting counts as enabled, so only an explicit false suppresses
            // the script; a page that is not a TPage renders no script.
            if (control.IsDesignMode == false && control.TPage != null && (control.TPage.JavaScript == null || control.TPage.JavaScript == true))
            {
                control.RenderInitScript(writer);
            }
        }

        public static void RenderInitScript<T>(T control, HtmlTextWriter writer)
            where T : TControl, IComplexControl
        {
            if (control.IsDesignMode == false)
            {
                if (control.TPage.JavaScript == null || control.TPage.JavaScript == true)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
                    writer.RenderBeginTag(HtmlTextWriterTag.Script);

                    string varName = GetNextVarName(control);

                    // The client class is only instantiated when it exists as a function; the
                    // opened block stays open for the init and load scripts and is closed further
                    // down, e.g. class $Foo, client ID "ctl1", variable t0 give var t0 = new
                    // $Foo("ctl1"); t0.Init();.
                    writer.WriteScript(@"if(typeof({0}) == ""function"")
{{
	var {2} = new {0}(""{1}"");
	{2}.Init();
", control.ClientClassName, control.ClientID, varName);

                    control.RenderInitScriptInternal(writer, varName);

                    writer.WriteScript(@"
	{0}.Load();
", varName);
                    control.RenderLoadScriptInternal(writer, varName);

                    writer.WriteScript(@"}}");

                    // Written after the guarded block closes, so it is emitted regardless of the
                    // typeof check; an empty script adds nothing.
                    var init = control.InitControl.GetEventScript(control.ClientID);
                    if (string.IsNullOrEmpty(init) == false)
                    {
                        writer.Write(init);
                    }

                    writer.RenderEndTag();
                }
            }
        }

        public static string GetClientClassName<T>(T control)
            where T : TControl, IComplexControl
        {
            // Uses the runtime type, so each subclass maps to its own client class, e.g. a control
            // of type DateBox gives "$DateBox".
            return "$" + control.GetType().Name;
        }

        private static string GetNextVarName<T>(T control)
            where T : TControl, IComplexControl
        {
            // The counter starts at 0 on first use for a page; each call returns the current value
            // and stores the next, giving t0, t1, t2 in render order.
            if (control.Page.Items.Contains(_varNameKey) == false)
            {
                control.Page.Items[_varNameKey] = 0;
            }

            int no = (int)control.Page.Items[_varNameKey];
            control.Page.Items[_varNameKey] = no + 1;

            return "t" + no;
        }


        internal static void AddEventAttributes<T>(T complexControl, HtmlTextWriter writer)
            where T : TControl, IComplexControl
        {
            if (complexControl.IsDesignMode == false)
            {
                // In design mode no event attributes are written.
                foreach (var evt in complexControl._events.Values)
                {
                    evt.AddAttributes(writer);
                }
            }
        }
        #endregion
    }
}
