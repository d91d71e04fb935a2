/*
 * Shared client property definitions for image controls: a URL-typed source and an alt text, each
 * with a short client name and flagged as HTML.
 */
namespace TELLAVEL.Turbo.Controls
{
    public static class ImageControlCommon
    {
        public static readonly BasePropertyDefinition[] Properties =
            new BasePropertyDefinition[]
        {
            new UrlPropertyDefinition("Src", "R", null) { IsHTML=true },
            new PropertyDefinition<string>("Alt", "A", null) { IsHTML=true }
        };
    }
}
