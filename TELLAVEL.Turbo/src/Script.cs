/*
 * Lists the client-side scripts that can be requested as one enum, grouped into runtime,
 * collection, element, string, function, URL, CSS, cookie, event and Turbo control scripts. No
 * member sets a value, so each gets its position counted from zero in declaration order. The
 * #region and comment lines only group the members for reading and do not affect the numbering.
 */
using System;
using System.Text;
using System.Resources;
using TELLAVEL.Web.Utils;
using TELLAVEL.DotNetUtils;
using System.Web.UI;


namespace TELLAVEL.Turbo
{
    /// <summary>
    /// Scripts available for consumption.
    /// </summary>
    public enum Script
    {
        // TurboRT
        Browser, Ajax, Elements, ElementSearch,

        // Others
        Date, Debug, Char, Range, Namespace, Coalesce, Throw, Assert, EventJoiner,

        // JSON
        JsonWriter, IJsonSerializable, BaseJsonSerializable, IJsonDeserializable,
        /// <summary>
        /// Counting Browser as 0, BaseJsonDeserializable is 17 and JsonCompatibleCollection is 18.
        /// Splitting members across lines does not change this numbering.
        /// </summary>
        BaseJsonDeserializable, JsonCompatibleCollection,

        // Collection
        #region Collections
        Array_AddRange,
        /// <summary>
        /// Array_Remove is 20. Adding a member anywhere above it would make it 21 and shift every
        /// later member by one. Any stored or transmitted number would then name a different
        /// script.
        /// </summary>
        Array_Remove,
        Array_Clear,
        Array_IndexOf,
        Array_IndexWhere,
        Array_First,
        Array_Where,
        Array_Select,
        Array_Contains,
        Array_Any,
        #endregion // Collections

        // Element
        #region Elements
        Element_SetSelection,
        /// <summary>
        /// Element_ names mix capitalized verbs with lower-case get and set forms. Use them exactly
        /// as spelled, because Enum.Parse matches names case-sensitively by default.
        /// </summary>
        Element_getSelectionStart,
        Element_getSelectionEnd,
        Element_AddClass,
        Element_RemoveClass,
        Element_HasClass,
        Element_ClearChildNodes,
        Element_PerformRecursive,
        Element_Contains,
        Element_getComputedStyle,
        Element_setHeight,
        Element_setOpacity,
        Element_setSelectionEnabled,
        Element_setWidth,
        #endregion // Element

        // RegExp
        #region Regular Expressions
        RegExp_Escape,
        RegExp_Matches,
        RegExp_Replace,
        #endregion // RegExp

        // String
        #region Strings
        String_Contains,
        String_EndsWith,
        String_Equals,
        String_Format,
        String_HTMLEncode,
        String_IsNullOrEmpty,
        String_PadLeft,
        String_PadRight,
        String_Pluralize,
        String_Replace,
        String_StartsWith,
        String_TakeFirst,
        String_Trim,
        String_TrimEnd,
        String_TrimStart,
        #endregion // String

        // Location
        Location_GetQueryStringParam,
        Location_GetHashParam,
        /// <summary>
        /// This name has a doubled underscore, and ToString and Parse use that exact spelling.
        /// </summary>
        Location__GetParam,

        // Function
        #region Functions
        Function_Bind,
        Function_GetName,
        Function_Inherit,
        Function_IsInherit,
        Function_InheritanceCommon,
        Function_Is,
        Function_MakeInterface,
        Function_Abstract,
        #endregion // Function

        // Built-in
        StringBuilder, Math, Number,

        // UrlHelper
        #region URL Helper
        UrlHelper_Main,
        UrlHelper_CreatePathAndQuery,
        UrlHelper_EnsureNoDefaultPage,
        UrlHelper_EnsureParameter,
        UrlHelper_SetHash,
        #endregion // URL Helper

        // CSS
        #region CSS
        CSS_Main,
        CSS_AddRule,
        CSS_DeleteRule,
        CSS_GetRule,
        CSS_GetRuleCommon,
        CSS_GetNumericValue,
        CSS_MakeBlocking,
        CSS_HideWindowedElements,
        #endregion // CSS

        // Cookie
        #region Cookies
        Cookies_Main,
        Cookies_Add,
        Cookies_Get,
        Cookies_Delete,
        #endregion // Cookies

        // Drawing
        Point, Size, SizePos,

        // Enumerations
        #region Enums
        Enums_MouseButton,
        #endregion // Enums

        // Events
        #region Events
        Events_Base,
        /// <summary>
        /// Events_Base opens the Events_ group. Events_Add and Events_Remove are declared later in
        /// the Advanced Events region, so their values are not next to the rest of this group.
        /// </summary>
        Events_AddRaw,
        Events_RemoveRaw,
        Events_Cancel,
        Events_GetKeyCode,
        Events_GetMouseButton,
        Events_GetMouseCoords,
        Events_GetMouseCoordsElement,
        Events_GetMouseCoordsScreen,
        Events_GetOrigSender,
        Events_GetSender,
        Events_IsCancelable,
        Events_Stop,
        #endregion // Events

        // Handlers
        #region Advanced Events
        AttachedHandler, DOMReadyHandler, HashChangeHandler, KeyPressHandler, MouseEnterLeaveHandler, MouseWheelHandler,
        Events, EventSender,
        Events_Add, Events_Remove,
        #endregion

        // TELLAVEL.Turbo
        #region TELLAVEL.Turbo
        TEnums_Direction, TEnums_StringComparison, TEnums_DataType, TEnums_DataDirection,
        TEnums_Orientation, TEnums_DropDownTrigger, TEnums_GroupedPagingMode, TEnums_HttpVerb, TEnums_PostMode,

        // Data objects
        BaseBinding, PropertyBinding, FieldBinding,

        // Turbo
        TurboCommon, TurboCookies,

        // Ajax
        AjaxResponse, ResponseValidator, ResponseUpdatePanel, ResponseUpdatePanelInclude,
        /// <summary>
        /// The members down to DataTemplate hold the highest values. Appending after DataTemplate
        /// is the only place a member can be added without renumbering existing ones.
        /// </summary>
        ResponseUpdatePanelIncludeCollection, ResponseControl,

        // Turbo objects
        Turbo, TurboAjax, TurboPage,

        // Controls
        ListItem, ServerEventSender,

        // Definitions
        EventDefinition, PropertyDefinition,

        // Class
        BaseControl, BaseComplexControl, BaseComplexValueControl,

        // Data
        Data, Template, DataTemplate,
        #endregion
    }

}
