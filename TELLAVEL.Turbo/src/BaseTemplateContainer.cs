/*
 * Abstract base for web controls that render themselves through DoRender with a given writer.
 */
using System.Web.UI;
using System.Web;

namespace TELLAVEL.Turbo
{
    public abstract class BaseTemplateContainer : Control
    {
        public abstract void DoRender(HtmlTextWriter writer);
    }
}
