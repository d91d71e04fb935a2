/*
 * Renders an anchor whose href depends on whether the page's JavaScript setting is on, off or not
 * yet known. The choice is between a plain Href and a script-oriented HrefJS. AddHrefAttribute is
 * public and static so other controls can make the same choice. It resolves ~/ paths and, when
 * HrefJS must serve without script, rewrites its first # into a page-supplied string. The link
 * text also serves as the control's value and is HTML-encoded when rendered.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using TELLAVEL.Web.Utils;
using System.ComponentModel;
using TELLAVEL.Turbo;

namespace TELLAVEL.Turbo.Controls
{
  /// <summary>An HTML link control that can act without JavaScript code at all if
  /// given the Href property, and with JavaScript if given the HrefJS property.
  /// </summary>
  public class Link : BaseSimpleValueControl
  {
    /// <summary>
    /// Adds nothing in design mode. With JavaScript on, HrefJS is preferred over the resolved Href.
    /// With JavaScript off, the resolved Href is preferred and HrefJS is only a rewritten fallback.
    /// While the setting is still null, the no-script choice is rendered and HrefJS is also written
    /// as a custom hrefjs attribute.
    /// </summary>
    public static void AddHrefAttribute(HtmlTextWriter writer, Control ctl, DualHref href)
    {
      if (ctl.get_IsDesignMode()) return;
      // GetValueOrDefault is true only when the nullable holds true, so only true takes this
      // branch. The next test matches only an explicit false, and null falls through to the last
      // branch.
      if (ctl.get_TPage().JavaScript.GetValueOrDefault() && ctl.get_TPage().JavaScript != null) {
        // Must use JS if it's enabled
        if (!string.IsNullOrEmpty(href.JSEnabled))
          writer.AddAttribute(HtmlTextWriterAttribute.Href, href.JSEnabled);
        else if (!string.IsNullOrEmpty(href.Default))
          writer.AddAttribute(HtmlTextWriterAttribute.Href,
                              AddHrefAttribute_ResolveHref(ctl, href.Default));
      } else if (ctl.get_TPage().JavaScript == false) { // Do *NOT* use JS if it's disabled
        if (!string.IsNullOrEmpty(href.Default))
          writer.AddAttribute(HtmlTextWriterAttribute.Href,
                              AddHrefAttribute_ResolveHref(ctl, href.Default));
        else if (!string.IsNullOrEmpty(href.JSEnabled))
          writer.AddAttribute(HtmlTextWriterAttribute.Href,
                              AddHrefAttribute_HrefJSToHref(ctl, href.JSEnabled));
      } else { // JS is not determined yet
        if (!string.IsNullOrEmpty(href.Default))
          writer.AddAttribute(HtmlTextWriterAttribute.Href,
                              AddHrefAttribute_ResolveHref(ctl, href.Default));
        else if (!string.IsNullOrEmpty(href.JSEnabled))
          writer.AddAttribute(HtmlTextWriterAttribute.Href,
                              AddHrefAttribute_HrefJSToHref(ctl, href.JSEnabled));
        // Here both attributes can appear: href holds the no-script link and hrefjs keeps the
        // original HrefJS value next to it.
        if (!string.IsNullOrEmpty(href.JSEnabled))
          writer.AddAttribute("hrefjs", href.JSEnabled);
      }
    }

    /// <summary>
    /// Only app-relative paths starting with ~/ are resolved through the control. Anything else,
    /// including absolute URLs, is returned unchanged.
    /// </summary>
    internal static string AddHrefAttribute_ResolveHref(Control ctl, string href)
    {
      return href.StartsWith("~/") ? ctl.ResolveUrl(href) : href;
    }

    /// <summary>
    /// Replaces the first # with a string from the page and keeps the rest. For example, a?x=1#p
    /// becomes a?x=1, then the GetReplacementForHashAfterQuestionMark result, then p, because ?
    /// comes first. If there is no ? or it comes after #, GetReplacementForHash is used instead.
    /// Input without # is returned as is.
    /// </summary>
    private static string AddHrefAttribute_HrefJSToHref(Control ctl, string hrefJs)
    {
      int hashPos = hrefJs.IndexOf("#");
      int qPos = hrefJs.IndexOf("?");
      if (hashPos != -1) {
        string before = hrefJs.Substring(0, hashPos);
        string after = hrefJs.Substring(hashPos + 1);
        if (qPos != -1) {
          if (qPos < hashPos) {
            return before + ctl.get_TPage().GetReplacementForHashAfterQuestionMark() + after;
          }
          else {
            return before + ctl.get_TPage().GetReplacementForHash() + after;
          }
        }
        return before + ctl.get_TPage().GetReplacementForHash() + after;
      }
      return hrefJs;
    }

    public Link() : base()
    {
      Tag = HtmlTextWriterTag.A;
    }

    public override Properties ClientProperties { get { return _clientProperties; }}

    [DefaultValue(HtmlTextWriterTag.A)]
    public override HtmlTextWriterTag Tag { get { return base.Tag; } set { base.Tag = value; } }

    [Category("Appearance")]
    public string Text { get { return this.GetProperty<string>("Text"); } set { ViewState["Text"] = value; } }

    public string Href { get { return this.GetProperty<string>("Href"); } set { ViewState["Href"] = value; } }

    public string HrefJS { get { return this.GetProperty<string>("HrefJS"); } set { ViewState["HrefJS"] = value; } }

    // We don't require Text to be non-null since some links may only contain images.

    public override object GenericValue { // We always use Text as the value.
      get { return Text; } set { Text = (string)value; }
    }

    protected internal override string SerializedValue { get { return Text; } set { Text = value;  } }

    protected internal override void RegisterIncludes(IncludeCollection includes)
    {
      base.RegisterIncludes(includes);
      includes.Add(new ScriptResourceInclude
                   ("TELLAVEL.Turbo.Res.JS.Simple.LinkControl.js", typeof(Image)));
    }

    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      // Href and HrefJS are combined into a DualHref and run through the shared static choice
      // before the base attributes are added.
      AddHrefAttribute(writer, this, new DualHref { Default = Href, JSEnabled = HrefJS });
      base.AddAttributesToRender(writer);
    }

    protected override void RenderContents(HtmlTextWriter writer)
    {
      base.RenderContents(writer);
      // Text is HTML-encoded after any base content. In design mode, an empty link writes its type
      // name instead.
      writer.Write(HttpUtility.HtmlEncode(Text));
      if (this.get_IsDesignMode() && string.IsNullOrEmpty(Text))
        writer.Write(GetType().Name);
    }

    /// <summary>
    /// Adds client definitions for Text, Href and HrefJS, all with IsUsedByClient set to false. The
    /// two URL definitions are flagged as HTML.
    /// </summary>
    protected static Properties _clientProperties =
      TControl.Define(BaseValueDisplayControl._clientProperties,
                      new BasePropertyDefinition[] {
                        new PropertyDefinition<string>("Text", "Tx") { IsUsedByClient = false },
                        new UrlPropertyDefinition("Href", "H") { IsHTML = true, IsUsedByClient = false },
                        new UrlPropertyDefinition("HrefJS", "HJ") { IsHTML = true, IsUsedByClient = false }
                      }
      );
  }

  /// <summary>
  /// Same link, but inner markup is parsed as child controls rather than as properties, so content
  /// such as images can sit inside it.
  /// </summary>
  [ParseChildren(false), PersistChildren(true)]
  public class LinkComplex : Link { }
}
