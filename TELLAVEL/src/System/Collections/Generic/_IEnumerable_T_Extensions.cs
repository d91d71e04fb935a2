using System;
using System.Collections.Generic;
using System.Text;

namespace System.Collections.Generic
{
    public static class _IEnumerable_T_Extensions
    {
        /// <summary>
        /// Convert a sequence of any type to a string by joining the results of toString with a specified delimiter. 
        /// Example: "apple, banana, orange"
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <param name="delimiter">The string to put inbetween the joined strings. Example: ", "</param>
        public static string GetJoinedStrings<T>(this IEnumerable<T> This, string delimiter, bool includeEmpties, Func<T, string> toString)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            string text;
            foreach (var item in This)
            {
                text = toString(item);
                if (includeEmpties || !string.IsNullOrEmpty(text))
                {
                    // The delimiter goes only before included items after the first, so skipped
                    // empties never leave doubled delimiters.
                    if (!first)
                    {
                        result.Append(delimiter);
                    }
                    first = false;
                    result.Append(text);
                }
            }
            return result.ToString();
        }

        public static string GetJoinedStrings<T>(this IEnumerable<T> This, string delimiter, bool includeEmpties, string formatString, params Func<T, object>[] getters)
        {
            return This.GetJoinedStrings(delimiter, includeEmpties, (t) =>
            {
                ArrayList suppliedArgs = new ArrayList();
                foreach (var getter in getters)
                {
                    suppliedArgs.Add(getter(t));
                }
                // The getter results fill placeholders {0}, {1}, … in the order the getters were
                // given.
                return string.Format(formatString, suppliedArgs.ToArray());
            });
        }



        public static int IndexOf<T>(this IEnumerable<T> eThis, T[] search)
        {
            int right = 0;
            int index = 0;
            foreach (var item in eThis)
            {
                // search must be non-empty, or indexing search[0] throws.
                if (object.Equals(item, search[right]))
                {
                    right++;
                    if (right >= search.Length)
                    {
                        // Converts the position of the last matched item to the start of the
                        // match. Example: a match of length 3 ending at position 4 returns 2.
                        return index + 1 - right;
                    }
                }
                else
                {
                    // The items just matched equal search[0..right), so the match may have begun
                    // inside them: it goes on from the longest prefix of search that ends them and
                    // is followed by the current item, or from nothing.
                    int matched = right;
                    for (right = matched - 1; right >= 0; right--)
                    {
                        bool fits = object.Equals(item, search[right]);
                        for (int k = 0; fits && k < right; k++)
                            fits = object.Equals(search[k], search[matched - right + k]);
                        if (fits)
                            break;
                    }
                    right++;
                }
                index++;
            }
            return -1;
        }

        public static int IndexOfPartial<T>(this T[] eThis, int index, int count, T[] search)
        {
            int right = 0;
            for (int i = index; i < index + count; i++)
            {
                if (object.Equals(eThis[i], search[right]))
                {
                    right++;
                    if (right >= search.Length)
                    {
                        return i + 1 - right;
                    }
                }
                else
                {
                    // Rewinds to one past where the failed partial match began, so overlapping
                    // candidates are retried; the loop's i++ completes the step.
                    i -= right;
                    right = 0;
                }
            }
            if (right == 0)
            {
                return -1;
            }
            // A match still in progress at the end of the slice returns where it began. Example:
            // slice [x, a, b] with search [a, b, c] gives index + 3 - 2 = index + 1.
            return index + count - right;
        }
    }
}
