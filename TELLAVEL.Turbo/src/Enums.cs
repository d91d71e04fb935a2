using System;

namespace TELLAVEL.Turbo
{
    /// <summary>
    /// Browsers that can be distinguished by CSS expressions.
    /// </summary>
    [Flags]
    public enum BrowserType
    {
        /// <summary>
        /// Microsoft Internet Explorer version 6.
        /// </summary>
        IE6 = 1,
        /// <summary>
        /// Microsoft Internet Explorer version 7.
        /// </summary>
        IE7 = 2,
        /// <summary>
        /// Microsoft Internet Explorer version 8 and higher.
        /// </summary>
        IE8OrLater = 4,
        /// <summary>
        /// Mozilla Firefox.
        /// </summary>
        Firefox = 8,
        /// <summary>
        /// Other (not-listed) browser.
        /// </summary>
        Other = 16
    }

    /// <summary>
    /// Type of an include.
    /// </summary>
    public enum IncludeType
    {
        /// <summary>
        /// Script include.
        /// </summary>
        Script = 0,
        /// <summary>
        /// Style include.
        /// </summary>
        Style = 1
    }

    /// <summary>
    /// Rendering mode of an element.
    /// </summary>
    public enum RenderMode
    {
        /// <summary>
        /// Block element.
        /// </summary>
        Block = 0,
        /// <summary>
        /// Inline element.
        /// </summary>
        Inline = 1
    }

    /// <summary>
    /// Relation of the image and the text.
    /// </summary>
    public enum TextImageRelation
    {
        /// <summary>
        /// Image and text overlay.
        /// </summary>
        Overlay = 0,
        /// <summary>
        /// Image before text.
        /// </summary>
        ImageBeforeText = 1,
        /// <summary>
        /// Text before image.
        /// </summary>
        TextBeforeImage = 2,
        /// <summary>
        /// Image above text.
        /// </summary>
        ImageAboveText = 3,
        /// <summary>
        /// Text above image.
        /// </summary>
        TextAboveImage = 4
    }

    /// <summary>
    /// Data type used for validation.
    /// </summary>
    public enum ValidationDataType
    {
        /// <summary>
        /// String.
        /// </summary>
        String = 0,
        /// <summary>
        /// Integer.
        /// </summary>
        Integer = 1,
        /// <summary>
        /// Double.
        /// </summary>
        Double = 2,
        /// <summary>
        /// Date.
        /// </summary>
        Date = 3,
        /// <summary>
        /// Currency.
        /// </summary>
        Currency = 4,
        /// <summary>
        /// Object.
        /// </summary>
        Object = 5
    }

}
