/*
 * Adds a stylesheet link or an inline style block to the head of the page that handles the current
 * request. Each key is added at most once per request, tracked in HttpContext.Items. Each element
 * is inserted at index 0, so later calls end up ahead of earlier ones in the head.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TELLAVEL.Web.Utils
{
 public static class _ClientScriptManagerExtensions
 {
  public static void RegisterStyleResource(this ClientScriptManager csm, Type type, string resource)
  {
   string key = type.FullName + resource;
   if (!HttpContext.Current.Items.Contains(key))
   {
    Page page = HttpContext.Current.Handler as Page;
    if (page != null)
    {
     HtmlLink l = new HtmlLink();
     l.Href = csm.GetWebResourceUrl(type, resource);
     l.Attributes["rel"] = "Stylesheet";
     l.Attributes["type"] = "text/css";
     page.Header.Controls.AddAt(0, l);
    }
    // The key is marked even when the handler is not a Page, so later calls in the same request do
    // nothing as well.
    HttpContext.Current.Items[key] = true;
   }
  }

  public static void RegisterStyleBlock(this ClientScriptManager This, string name, string styleText)
  {
   string key = "StyleBlock" + name;
   if (!HttpContext.Current.Items.Contains(key))
   {
    Page page = HttpContext.Current.Handler as Page;
    if (page != null)
    {
     HtmlGenericControl l = new HtmlGenericControl("style");
     l.Attributes["type"] = "text/css";
     l.InnerHtml = styleText;
     page.Header.Controls.AddAt(0, l);
    }
    HttpContext.Current.Items[key] = true;
   }
  }
 }
}
