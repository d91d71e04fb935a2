/*
 * Joins sequences into delimited strings and searches sequences for a contiguous run of elements.
 * The format-string join passes the getters' results, in order, to string.Format as {0}, {1} and
 * so on, then defers to the delegate-based join.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace TELLAVEL.DotNetUtils
{
    public static class _IEnumerable_T_Extensions
    {
        public static string GetJoinedString<T>(this IEnumerable<T> This, string delimiter, bool includeEmpties,
                                                       Func<T, string> toString)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            foreach (T t in This)
            {
                string s = toString(t);
                // Text that is null or empty is dropped unless includeEmpties is set, and the
                // delimiter goes only between kept items, so there is never a leading or trailing
                // delimiter.
                if (includeEmpties || !String.IsNullOrEmpty(s))
                {
                    if (!first) result.Append(delimiter);
                    first = false;
                    result.Append(s);
                }
            }
            return result.ToString();
        }

        public static string GetJoinedString<T>(this IEnumerable<T> This, string delimiter, bool includeEmpties,
                                                       string formatString,
                                                       params Func<T, Object>[] getters)
        {
            return GetJoinedString<T>(This, delimiter, includeEmpties, delegate(T t)
                                                                       {
                                                                           ArrayList args = new ArrayList();
                                                                           foreach (Func<T, Object> getter in getters)
                                                                           {
                                                                               args.Add(getter(t));
                                                                           }
                                                                           return string.Format(formatString,
                                                                                                args.ToArray());
                                                                       });
        }

        #region Array Search Extensions

        /// <summary>
        /// Returns the index where search first appears as a contiguous run, or -1, in a single
        /// pass that never restarts the enumeration. An empty search throws on search[0].
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> eThis, T[] search)
        {
            int j = 0;
            int i = 0;
            foreach (T t in eThis)
            {
                if (Object.Equals(t, search[j]))
                {
                    j++;
                    if (j >= search.Length)
                    {
                        return i - j + 1;
                    }
                    i++;
                    continue;
                }
                // On a mismatch the elements just matched equal search[0..j), so the match may have
                // begun inside them: it goes on from the longest prefix of search that ends them
                // and is followed by the current element, or from nothing.
                int matched = j;
                for (j = matched - 1; j >= 0; j--)
                {
                    bool fits = Object.Equals(t, search[j]);
                    for (int k = 0; fits && k < j; k++)
                        fits = Object.Equals(search[k], search[matched - j + k]);
                    if (fits)
                        break;
                }
                // If no prefix fits, j ends at -1 and restarts at 0. Example: "aab" in "aaab": at
                // the third a, matched=2 fails, j=1 fits, so j becomes 2 and the b then completes
                // the match at index 1.
                j++;
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Searches eThis[index, index+count) for search. After a mismatch, i steps back so the
        /// scan resumes one past the failed start. If the range ends partway through a match, it
        /// returns that partial match's start: "abc" in "xab" returns 1.
        /// </summary>
        public static int IndexOfPartial<T>(this T[] eThis, int index, int count, T[] search)
        {
            int j = 0;
            for (int i = index; i < index + count; i++)
            {
                if (Object.Equals(eThis[i], search[j]))
                {
                    j++;
                    if (j >= search.Length)
                    {
                        return i - j + 1;
                    }
                    continue;
                }
                i -= j;
                j = 0;
            }
            if (j != 0)
            {
                return index + count - j;
            }
            return -1;
        }

        #endregion
    }
}
