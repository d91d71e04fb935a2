/*
 * Extension on a CSS token context that gets the last token at a position, passing GetLast a
 * filter that matches whitespace and comment tokens.
 */
namespace TELLAVEL.Turbo
{
  internal static class _CSSContext_Extensions
  {
    internal static BaseObfuscator<CSSObfuscator.TokenType>.Token GetLastExcludingWhitespacesComments(this BaseObfuscator<CSSObfuscator.TokenType>.Context This,
     int position) 
    {
      return This.GetLast(position, t => t == CSSObfuscator.TokenType.WhiteSpace || t == CSSObfuscator.TokenType.Comment);
    }
  }
}
