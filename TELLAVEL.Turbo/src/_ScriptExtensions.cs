/*
 * Extension methods that map Script enum values to the client scripts they need and to embedded
 * resource includes. GetDependencies and GetOptionalDependencies list direct requirements.
 * GetResource turns a value into a resource path, choosing IE6/7 or Firefox variants for a TPage
 * handler, and GetScriptInclude adds the resource prefix and ".js". GetIncludes is the entry
 * point: most values give one include, while ElementSearch expands into a browser-dependent list
 * of includes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TELLAVEL.Turbo.Controls;
namespace TELLAVEL.Turbo
{
    public static class _ScriptExtensions
    {
        /// <summary>
        /// Returns direct dependencies only. For example, Location_GetHashParam lists
        /// Location__GetParam, which lists RegExp_Escape, which in turn lists StringBuilder and
        /// String_Contains, so a full set means following each entry again. Values not listed
        /// return an empty array.
        /// </summary>
        public static Script[] GetDependencies(this Script sThis)
        {
            switch (sThis)
            {
                case Script.Array_Remove: return new[] { Script.Array_IndexOf };

                // String_Trim needs both one-sided trims, and String_Format pulls in regex
                // matching, the string builder and the empty check.
                case Script.String_Trim: return new[] { Script.String_TrimEnd, Script.String_TrimStart };
                case Script.String_Format: return new[] { Script.RegExp_Matches, Script.StringBuilder, Script.String_IsNullOrEmpty };
                case Script.String_Contains: return new[] { Script.TEnums_StringComparison };
                case Script.String_StartsWith: return new[] { Script.TEnums_StringComparison };
                case Script.String_EndsWith: return new[] { Script.TEnums_StringComparison };
                case Script.RegExp_Escape: return new[] { Script.StringBuilder, Script.String_Contains };
                case Script.RegExp_Replace: return new[] { Script.StringBuilder };

                case Script.Location_GetHashParam: return new[] { Script.Location__GetParam };
                case Script.Location_GetQueryStringParam: return new[] { Script.Location__GetParam };
                case Script.Location__GetParam: return new[] { Script.RegExp_Escape };

                case Script.Element_AddClass: return new[] { Script.Array_Contains };
                // Stacked case labels share one result: setHeight and setWidth need the same
                // numeric CSS and computed-style helpers.
                case Script.Element_setHeight:
                case Script.Element_setWidth: return new[] { Script.CSS_GetNumericValue, Script.Element_getComputedStyle };
                case Script.Element_PerformRecursive: return new[] { Script.Elements };

                case Script.Function_Inherit: return new[] { Script.Function_InheritanceCommon, Script.Function_GetName };
                case Script.Function_Is: return new[] { Script.Function_InheritanceCommon };
                case Script.Function_MakeInterface: return new[] { Script.Function_InheritanceCommon };
                case Script.Function_Bind: return new[] { Script.Function_GetName };

                // All three URL helpers depend only on the main UrlHelper script.
                case Script.UrlHelper_CreatePathAndQuery:
                case Script.UrlHelper_EnsureNoDefaultPage:
                case Script.UrlHelper_EnsureParameter: return new[] { Script.UrlHelper_Main };

                case Script.Cookies_Get: return new[] { Script.Cookies_Main };
                case Script.Cookies_Add: return new[] { Script.Cookies_Main, Script.StringBuilder };
                // Deleting a cookie needs Cookies_Add as well as the main script.
                case Script.Cookies_Delete: return new[] { Script.Cookies_Main, Script.Cookies_Add };

                case Script.CSS_AddRule:
                case Script.CSS_DeleteRule:
                // The three rule operations share CSS_Main and the common rule lookup;
                // CSS_GetRuleCommon needs only CSS_Main.
                case Script.CSS_GetRule: return new[] { Script.CSS_Main, Script.CSS_GetRuleCommon };
                case Script.CSS_MakeBlocking: return new[] { Script.CSS_Main, Script.Browser };
                case Script.CSS_GetRuleCommon:
                case Script.CSS_GetNumericValue: return new[] { Script.CSS_Main };

                case Script.Date: return new[] { Script.String_PadLeft, Script.StringBuilder };

                // Every specialised handler below depends on AttachedHandler, which needs
                // Events_Base and Events_AddRaw.
                case Script.AttachedHandler: return new[] { Script.Events_Base, Script.Events_AddRaw };
                case Script.DOMReadyHandler: return new[] { Script.AttachedHandler, Script.Browser };
                case Script.MouseWheelHandler: return new[] { Script.Browser, Script.AttachedHandler };
                case Script.HashChangeHandler: return new[] { Script.AttachedHandler };
                case Script.MouseEnterLeaveHandler: return new[] { Script.AttachedHandler };
                case Script.KeyPressHandler: return new[] { Script.AttachedHandler };

                case Script.Events: return new[] { Script.Browser, Script.Events_Base };
                case Script.Events_Add: return new[] { Script.Events, Script.AttachedHandler };
                // Removing events needs the add logic too, on top of the raw remove and the Events
                // core.
                case Script.Events_Remove: return new[] { Script.Events, Script.Events_Add, Script.Events_RemoveRaw };
                case Script.EventSender: return new[] { Script.Events_Add };

                case Script.SizePos: return new[] { Script.Point, Script.Size };

                case Script.Ajax: return new[] { Script.StringBuilder, Script.Browser };
                case Script.Elements: return new[] { Script.Browser };

                case Script.JsonWriter: return new[] { Script.StringBuilder, Script.Function_IsInherit, Script.Throw };
                case Script.BaseJsonSerializable: return new[] { Script.IJsonSerializable, Script.Function_Inherit, Script.Function_IsInherit };
                case Script.BaseJsonDeserializable: return new[] { Script.IJsonDeserializable, Script.Function_Inherit, Script.Function_IsInherit };
                // Bindings form a chain: FieldBinding needs PropertyBinding, which needs
                // BaseBinding, which needs both JSON base classes.
                case Script.BaseBinding: return new[] { Script.Namespace, Script.TEnums_DataDirection, Script.TEnums_DataType, Script.String_IsNullOrEmpty, Script.BaseJsonSerializable, Script.BaseJsonDeserializable };
                case Script.PropertyBinding: return new[] { Script.BaseBinding, Script.String_IsNullOrEmpty };
                case Script.FieldBinding: return new[] { Script.BaseBinding, Script.PropertyBinding };
                case Script.AjaxResponse: return new[] { Script.BaseJsonDeserializable };

                case Script.TurboCommon: return new[] { Script.Elements };
                case Script.Data: return new[] { Script.Namespace, Script.Element_PerformRecursive, Script.RegExp_Matches, Script.String_Format, Script.String_IsNullOrEmpty };
                case Script.Turbo: return new[] { Script.TurboCommon, Script.String_Replace };
                // Turbo's Ajax layer needs the raw Ajax script, Function_Bind and the AjaxResponse
                // deserializer.
                case Script.TurboAjax: return new[] { Script.Ajax, Script.Function_Bind, Script.AjaxResponse };
                case Script.TurboCookies: return new[] { Script.Cookies_Add, Script.Cookies_Delete, Script.Cookies_Get, Script.RegExp_Escape, Script.String_Contains };

                case Script.ServerEventSender: return new[] { Script.EventSender, Script.Function_Is, Script.JsonWriter, Script.Array_Any, Script.Function_Inherit };
                case Script.ResponseUpdatePanel: return new[] { Script.ResponseUpdatePanelIncludeCollection };
                case Script.ResponseUpdatePanelIncludeCollection: return new[] { Script.ResponseUpdatePanelInclude };

                case Script.EventDefinition: return new[] { Script.TurboCommon, Script.Namespace };
                case Script.PropertyDefinition: return new[] { Script.Namespace, Script.IJsonSerializable, Script.Function_Inherit };
                // Control scripts chain the same way: BaseComplexValueControl, then
                // BaseComplexControl, then BaseControl, then PropertyDefinition.
                case Script.BaseControl: return new[] { Script.PropertyDefinition, Script.Function_Inherit };
                case Script.BaseComplexControl: return new[] { Script.BaseControl, Script.Function_Inherit };
                case Script.BaseComplexValueControl: return new[] { Script.BaseComplexControl };
                case Script.ListItem: return new[] { Script.Namespace, Script.String_IsNullOrEmpty, Script.JsonCompatibleCollection };
                case Script.Template: return new[] { Script.Element_PerformRecursive, Script.String_Replace, Script.JsonCompatibleCollection };
                // DataTemplate needs both Template and Data, and each of those has its own entry
                // above.
                case Script.DataTemplate: return new[] { Script.Template, Script.Data };

                default: return new Script[0];
            }
        }
        /// <summary>
        /// Only JsonCompatibleCollection has optional dependencies: the array extensions it can
        /// use. Every other value returns an empty array.
        /// </summary>
        public static Script[] GetOptionalDependencies(this Script This)
        {
            switch (This)
            {
                case Script.JsonCompatibleCollection: return new[]
                {
                    Script.Array_AddRange, Script.Array_Clear, Script.Array_Contains, Script.Array_First,
                    Script.Array_IndexOf, Script.Array_IndexWhere, Script.Array_Remove, Script.Array_Select,
                    Script.Array_Where
                };

                default: return new Script[0];
            }
        }

        /// <summary>
        /// Builds the resource path without the "TELLAVEL.Turbo.Res.JS." prefix and ".js" suffix,
        /// which GetScriptInclude adds. Needs a current HttpContext; when the handler is not a
        /// TPage, the non-IE and non-Firefox variants are chosen.
        /// </summary>
        private static string GetResource(this Script This)
        {
            TPage page = HttpContext.Current.Handler as TPage;

            switch (This)
            {
                // These names go straight under General: Script.Browser gives "General.Browser",
                // and then "TELLAVEL.Turbo.Res.JS.General.Browser.js".
                case Script.Browser: case Script.Ajax: case Script.Debug: case Script.Char:
                case Script.Range: case Script.Namespace: case Script.Coalesce: case Script.Throw: case Script.Assert:
                case Script.EventJoiner: case Script.StringBuilder:
                    return string.Format("General.{0}", This);

                case Script.Elements:
                    // IE6 and IE7 pages get a separate elements script; non-TPage handlers and
                    // other browsers get the standard one.
                    if (page != null && (page.BrowserType == BrowserType.IE6 || page.BrowserType == BrowserType.IE7)) return "General.Elements_IE";
                    return "General.Elements";

                case Script.Date: case Script.Math: case Script.Number: return string.Format("General.Extensions.{0}", This);

                case Script.String_Replace:
                    // Firefox pages get their own string Replace script.
                    if (page != null && page.BrowserType == BrowserType.Firefox) return "General.Extensions.String.Replace_FF";
                    return "General.Extensions.String.Replace";

                case Script.Events:
                    // The same IE6/IE7 split as Elements, for the core events script.
                    if (page != null && (page.BrowserType == BrowserType.IE6 || page.BrowserType == BrowserType.IE7)) return "General.Events.Events_IE";
                    return "General.Events.Events";
                case Script.AttachedHandler: case Script.DOMReadyHandler: case Script.HashChangeHandler:
                case Script.KeyPressHandler: case Script.MouseEnterLeaveHandler: case Script.MouseWheelHandler:
                case Script.EventSender:
                    return string.Format("General.Events.{0}", This);

                case Script.Point: case Script.Size: case Script.SizePos:
                    return string.Format("General.SizePos.{0}", This);

                case Script.EventDefinition: case Script.PropertyDefinition: case Script.BaseControl:
                case Script.BaseComplexControl: case Script.BaseComplexValueControl:
                    // These control base scripts live in the Controls folder.
                    return string.Format("Controls.{0}", This);

                case Script.Data: case Script.Template: case Script.DataTemplate:
                    return string.Format("Data.{0}", This);

                case Script.BaseBinding: case Script.PropertyBinding: case Script.FieldBinding:
                case Script.TurboCommon: case Script.TurboCookies: case Script.AjaxResponse:
                case Script.ResponseValidator: case Script.ResponseUpdatePanel: case Script.ResponseUpdatePanelInclude:
                case Script.ResponseUpdatePanelIncludeCollection: case Script.ResponseControl: case Script.Turbo:
                case Script.TurboAjax: case Script.TurboPage: case Script.ServerEventSender:
                    // Turbo framework scripts, including the Ajax response and update-panel types,
                    // live in the Turbo folder.
                    return string.Format("Turbo.{0}", This);

                case Script.ListItem:
                    return "ListControl.ListItem";

                case Script.Enums_MouseButton: case Script.Events_Base: case Script.Events_AddRaw:
                case Script.Events_Cancel: case Script.Events_GetKeyCode: case Script.Events_GetMouseButton:
                case Script.Events_GetMouseCoords: case Script.Events_GetMouseCoordsElement: case Script.Events_GetMouseCoordsScreen:
                case Script.Events_GetOrigSender: case Script.Events_GetSender: case Script.Events_IsCancelable:
                case Script.Events_RemoveRaw: case Script.Events_Stop: case Script.Events_Add: case Script.Events_Remove:
                case Script.TEnums_Direction: case Script.TEnums_StringComparison:
                case Script.TEnums_DataType: case Script.TEnums_DataDirection: case Script.TEnums_Orientation:
                case Script.TEnums_DropDownTrigger: case Script.ElementSearch: case Script.Location_GetHashParam:
                case Script.Location_GetQueryStringParam: case Script.Location__GetParam: case Script.RegExp_Escape:
                case Script.RegExp_Replace: case Script.TEnums_HttpVerb:
                case Script.TEnums_PostMode: case Script.Array_Remove: case Script.String_Trim: case Script.String_Format:
                case Script.String_Contains: case Script.String_StartsWith: case Script.String_EndsWith:
                case Script.Element_AddClass: case Script.Element_setHeight: case Script.Element_setWidth:
                case Script.Function_Inherit: case Script.Function_Is: case Script.Function_MakeInterface:
                case Script.Function_Bind: case Script.UrlHelper_CreatePathAndQuery: case Script.UrlHelper_EnsureNoDefaultPage:
                case Script.UrlHelper_EnsureParameter: case Script.Cookies_Get: case Script.Cookies_Add: case Script.Cookies_Delete:
                case Script.CSS_AddRule: case Script.CSS_DeleteRule: case Script.CSS_GetRule: case Script.CSS_MakeBlocking:
                case Script.CSS_GetRuleCommon: case Script.CSS_GetNumericValue:
                // The listed cases and default all share one block: the name splits at its first
                // underscore into a group and a name, and the group picks a folder pattern.
                default:
                    {
                        // String_Trim gives "General.Extensions.String.Trim"; Events_Add gives
                        // "General.Events.Add"; TEnums_StringComparison gives
                        // "Enums.StringComparison"; Location__GetParam splits at the first
                        // underscore into "Location" and "_GetParam", giving
                        // "General.Extensions.Location._GetParam".
                        var resource = This.ToString();
                        var i = resource.IndexOf("_");
                        if (i != -1)
                        {
                            var group = resource.Substring(0, i);
                            var name = resource.Substring(i + 1);

                            string pattern = null;
                            // The lists are checked in order (extension groups, then classes, then
                            // Turbo folders), so the first list that holds a group decides its
                            // pattern.
                            if (_extensionGroups.Contains(group)) pattern = "General.Extensions.{0}.{1}";
                            else if (_classes.Contains(group)) pattern = "General.{0}.{1}";
                            else if (_turboFolders.Contains(group)) pattern = "{0}.{1}";

                            // Only the group text is rewritten, so "TEnums" maps to the "Enums"
                            // folder while the name part is kept as is.
                            if (pattern != null) return string.Format(pattern, group.Replace("TEnums", "Enums"), name);
                        }
                    }
                    // Reached when a name has no underscore or its group is in none of the three
                    // lists.
                    throw new System.ArgumentOutOfRangeException();

                // These cases follow default in the source, but C# matches case labels regardless
                // of order, so the JSON types still resolve to General.Json.
                case Script.JsonWriter: case Script.IJsonSerializable: case Script.BaseJsonSerializable: case Script.IJsonDeserializable:
                case Script.BaseJsonDeserializable: case Script.JsonCompatibleCollection:
                    return string.Format("General.Json.{0}", This);
            }
        }

		/// <summary>
		/// Groups whose scripts live under General.Extensions.
		/// </summary>
		private static readonly string[] _extensionGroups = new[] { "Array", "Element", "Function", "Location", "RegExp", "String" };
		/// <summary>
		/// Groups whose scripts live directly under General; "Enums" here is distinct from "TEnums"
		/// below.
		/// </summary>
		private static readonly string[] _classes = new[] { "UrlHelper", "Events", "CSS", "Cookies", "Enums" };
		/// <summary>
		/// Groups mapped to a top-level folder, with TEnums renamed to Enums.
		/// </summary>
		private static readonly string[] _turboFolders = new[] { "TEnums" };

		/// <summary>
		/// Also used directly with fixed paths such as "General.ElementSearch.Common", which have
		/// no Script value of their own.
		/// </summary>
		internal static ScriptResourceInclude GetScriptInclude(string resource)
		{
			return new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS." + resource + ".js", typeof(Script));
		}

        private static ScriptResourceInclude GetInclude(this Script sThis)
		{
            // Goes through GetResource, so it needs a current HttpContext and throws
            // ArgumentOutOfRangeException for values with no path.
            return GetScriptInclude(GetResource(sThis));
        }

        /// <summary>
        /// Each value gives one include except ElementSearch, whose own name has no underscore and
        /// so has no GetResource path; it is expanded here into explicit paths.
        /// </summary>
        public static IEnumerable<ScriptResourceInclude> GetIncludes(this Script This)
		{
            TPage page = HttpContext.Current.Handler as TPage;
            switch (This)
            {
                case Script.ElementSearch:
                    // The custom search engine is used for IE6/IE7 or when the page turns it on; a
                    // handler that is not a TPage always gets the built-in set.
                    if (page != null && (page.BrowserType == BrowserType.IE6 || page.BrowserType == BrowserType.IE7 || page.CustomElementSearchEnabled))
                    {
                        // The helper scripts come first, one include each, then the ElementSearch
                        // files in order, with Custom last.
                        return new[]
                        {
                            GetInclude(Script.StringBuilder), 
                            GetInclude(Script.String_IsNullOrEmpty), 
                            GetInclude(Script.Char), 
                            GetInclude(Script.Element_HasClass),
                            GetInclude(Script.Array_AddRange),
                            GetInclude(Script.Array_Contains),
                            GetScriptInclude("General.ElementSearch.Common"),
                            GetScriptInclude("General.ElementSearch.Enums"),
                            GetScriptInclude("General.ElementSearch.AttributeComparison"),
                            GetScriptInclude("General.ElementSearch.PseudoClassComparison"),
                            GetScriptInclude("General.ElementSearch.FindPathStep"),
                            GetScriptInclude("General.ElementSearch.FindPathOption"),
                            GetScriptInclude("General.ElementSearch.FindPath"),
                            GetScriptInclude("General.ElementSearch.Custom")
                        };
                    }

                    // The built-in path needs only the common file, Function_Bind, the
                    // empty-string check and the BuiltIn script.
                    return new[]
                    {
                        GetScriptInclude("General.ElementSearch.Common"), GetInclude(Script.Function_Bind),
                        GetInclude(Script.String_IsNullOrEmpty), GetScriptInclude("General.ElementSearch.BuiltIn")
                    };

                default:
                    // Every other value maps to its single resource include.
                    return new[] { This.GetInclude() };
            }
        }
    }
}
