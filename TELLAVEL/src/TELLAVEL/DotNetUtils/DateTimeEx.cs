/*
 * Wraps DateTime.TryParse to test whether a string parses as a date, or to get the value as a
 * nullable DateTime that is null when parsing fails.
 */
using System;

namespace TELLAVEL.DotNetUtils
{
    public static class DateTimeEx
    {
        public static bool TryParse(string s)
        {
            DateTime dt;
            return DateTime.TryParse(s, out dt);
        }
        public static DateTime? Parse(string s)
        {
            DateTime dt;
            if (DateTime.TryParse(s, out dt)) return dt;
            return null;
        }
    }
}
