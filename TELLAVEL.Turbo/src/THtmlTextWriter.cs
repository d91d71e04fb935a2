/*
 * HTML writer that runs every class attribute value through the current page's PrepareCSSValues
 * before writing or queuing it. This covers both the string-named and the enum-keyed attribute
 * paths. It also turns encoded apostrophes in attribute values back into plain ones.
 */
using System;
using System.Web.UI;
using System.IO;

namespace TELLAVEL.Turbo
{
  internal class THtmlTextWriter : HtmlTextWriter
  {
    public THtmlTextWriter(TextWriter tw) : base(tw) {}

    public override void WriteAttribute(string name, string value, bool fEncode) 
    {
      if (name == "class") value = TPage.Current.PrepareCSSValues(value);
      base.WriteAttribute(name, value, fEncode);
    }

    protected override void AddAttribute(string name, string value, HtmlTextWriterAttribute key) 
    {
      if (name == "class") value = TPage.Current.PrepareCSSValues(value);
      base.AddAttribute(name, value, key);
    }

    public override void AddAttribute(HtmlTextWriterAttribute key, string value) 
    {
      if (key == HtmlTextWriterAttribute.Class) value = TPage.Current.PrepareCSSValues(value);
      base.AddAttribute(key, value);
    }

    public override void AddAttribute(HtmlTextWriterAttribute key, string value, bool fEncode) 
    {
      if (key == HtmlTextWriterAttribute.Class) value = TPage.Current.PrepareCSSValues(value);
      base.AddAttribute(key, value, fEncode);
    }

    protected override string EncodeAttributeValue(HtmlTextWriterAttribute attrKey, string value) 
    {
      // &#39; is the encoded apostrophe. For example, it&#39;s is written as it's, while all other
      // encoding from the base is kept.
      return base.EncodeAttributeValue(attrKey, value).Replace("&#39;", "'");
    }
  }
}
