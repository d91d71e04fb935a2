using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TELLAVEL.Turbo
{
  // *********************************************************************
  //  HtmlTools
  //
  /// <summary>
  /// Provides basic code-manipulation functions for HTML code
  /// </summary>
  /// ********************************************************************/
  public static class HtmlTools
  {
    /// <summary>
    /// The lazy (.|\s)+? makes each match stop at the nearest closing tag, so several script blocks
    /// are matched separately. Only tags written exactly as type="text/javascript" are matched.
    /// </summary>
    private static Regex rgxGetScript =
      new Regex("<script\\s*type=\"text/javascript\"\\s*>(?<Script>(.|\\s)+?)</script>");


    // *********************************************************************
    //  GetMarkup
    //
    /// <summary>
    /// Returns the HTML without the script
    /// </summary>
    /// ********************************************************************/
    public static string GetMarkup(string html)
    {
      // Every matched script block is removed, and the leftover whitespace at both ends is
      // trimmed.
      return rgxGetScript.Replace(html, "").Trim();
    }



    // *********************************************************************
    //  GetScript
    //
    /// <summary>
    /// Returns the script contains in the code
    /// </summary>
    /// ********************************************************************/
    public static string GetScript(string html)
    {
      var matches = rgxGetScript.Matches(html);
      StringBuilder sb = new StringBuilder();

      foreach(Match m in matches)
      {
        // The bodies of the blocks are joined with a line break after each one. If there are no
        // matches, the result is an empty string.
        sb.AppendLine(m.Groups["Script"].Value);
      }

      return sb.ToString();
    }

  }
}
