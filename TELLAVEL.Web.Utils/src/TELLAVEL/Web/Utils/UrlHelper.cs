/*
 * Edits URL strings and parses header-style lines. UrlHelper replaces or appends a query
 * parameter, strips a trailing default page, and joins a path with an optional query. Header
 * splits text such as "Name: text; a=1" into a name, a value and an attribute dictionary.
 * CompleteValue rebuilds the text from those parts.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TELLAVEL.DotNetUtils;


namespace TELLAVEL.Web.Utils
{
 public static class UrlHelper
 {
  public static string EnsureParameter(this string url, string name, string value)
  {
   // Only the first occurrence after "?" or "&" is matched; the value ends at "&" or "#". For
   // example, "p?a=1&b=2" with b set to 3 gives "p?a=1&b=3". The new value is inserted unescaped.
   Regex r = new Regex("[?&]" + Regex.Escape(name) + "=(?<Value>[^&#]*)");
   Match m = r.Match(url);
   if (m.Success)
   {
    return url.Substring(0, m.Groups["Value"].Index) + value +
     url.Substring( m.Groups["Value"].Index+m.Groups["Value"].Length);
   }
   
   if (url.Contains("?"))
    url += "&";
   else url += "?";

   return url + name + "=" + value;
  }

  public static string EnsureNoDefaultPage(this string urlPath)
  {
   // For example, "/dir/Default.aspx" becomes "/dir/", because the match ignores case.
   if (urlPath.EndsWith("default.aspx",StringComparison.CurrentCultureIgnoreCase))
    urlPath = urlPath.Substring( 0,
     urlPath.IndexOf("default.aspx",StringComparison.CurrentCultureIgnoreCase) );
   return urlPath;
  }
  
  public static string CreatePathAndQuery(this string path, string query)
  {
   if (!string.IsNullOrEmpty(query))
    return path + "?" + query;
   return path;
  }
 }

 public class Header
 {
  static readonly Regex _rgxCompleteValue=new Regex (
   "^"+ValueRegex+
   @"(;\s*(?<AName>[^=]+)\="+
   ValueRegex+")*$");
  static readonly Regex _rgxHeader = new Regex(
   @"^(?<Name>[^:]+):\s*(?<CompleteValue>.*)$");
  /// <summary>
  /// A value is either quoted, with the quotes left out of the capture, or an unquoted run up to
  /// the next ";".
  /// </summary>
  const string ValueRegex = @"((""(?<Value>[^""]*)"")|(?<Value>[^""]([^;]*)))";

  public static Header FromString(string header)
  {
   if (header == null)
    throw new ArgumentNullException("header");
   // The name is everything before the first colon, and the text after the colon and any
   // whitespace goes through the CompleteValue setter.
   Match m = _rgxHeader.Match(header);
   if (!m.Success)
    throw new ArgumentException("Header string invalid.", "header");
   return new Header(m.Groups["Name"].Value)
   {
    CompleteValue = m.Groups["CompleteValue"].Value
   };
  }
  

  private string _name;
  public Header(string name)
  {
   _name = name;
  }

  public string Name
  {
   get
   {
    return _name;
   }
  }

  public string CompleteValue
  {
   get
   {
    // The separator is "; " after the main value but plain ";" between attributes. For example, a
    // value of "text" with {a=1, b=2} gives "text; a=1;b=2", and with no attributes just "text".
    if (Additional.Count == 0)
     return Value;
    return string.Format("{0}; {1}", Value, 
     Additional.GetJoinedString(";", false, "{0}={1}", kv=>kv.Key,kv=>kv.Value) );
   }
   set
   {
    if (value==null)
    {
     Value=null;
     Additional.Clear();
     return;
    }
    // If the text does not match, the value becomes an empty string and no attributes remain.
    Match m = _rgxCompleteValue.Match(value);
    Value = m.Groups["Value"].Value;
    Additional.Clear();
    // Capture 0 of the Value group belongs to the main value, so attribute c pairs with capture
    // c+1. A repeated attribute name keeps its last value.
    for (int c=0; c<m.Groups["AName"].Captures.Count; c++)
    {
     Additional[m.Groups["AName"].Captures[c].Value] =
      m.Groups["Value"].Captures[c+1].Value;
    }
   }
  }

  private Dictionary<string, string> _additional = new Dictionary<string, string>();

  public string Value
  {get;set;}
  public Dictionary<string, string> Additional
  {
   get
   {
    return _additional;
   }
  }
 }
}
