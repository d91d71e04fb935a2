/*
 * Empties an ASP.NET Cache by enumerating its entries and removing each one by key.
 */
using System.Collections.Generic;
using System.Web.Caching;

public static class _CacheExtensions
{
 public static void Clear(this Cache cThis)
 {
  System.Collections.IDictionaryEnumerator de = cThis.GetEnumerator();

  while (de.MoveNext())
   cThis.Remove(de.Key.ToString());

 }
}
