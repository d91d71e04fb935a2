/*
 * Classifies CSS token types by lookup in a static set. Attribute names, element classes, element
 * IDs, tag names and pseudo-classes count as identifiers, and every other type does not.
 */
using System;
using System.Collections.Generic;

namespace TELLAVEL.Turbo
{
  internal static class _TokenType_Extensions
  {
    private static HashSet<CSSObfuscator.TokenType> _identifierTypes = new HashSet<CSSObfuscator.TokenType>() {
      CSSObfuscator.TokenType.AttributeName, CSSObfuscator.TokenType.ElementClass, CSSObfuscator.TokenType.ElementId,
        CSSObfuscator.TokenType.ElementTagName, CSSObfuscator.TokenType.PseudoClass,
    };

    internal static bool IsIdentifier(this CSSObfuscator.TokenType This) { return _identifierTypes.Contains(This); }
  }
}
