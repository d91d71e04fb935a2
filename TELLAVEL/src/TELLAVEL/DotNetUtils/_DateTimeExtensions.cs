/*
 * Finds midnight of the next or previous given weekday, counting today when it already is that
 * weekday.
 */
using System;

namespace TELLAVEL.DotNetUtils
{
    public static class _DateTimeExtensions
    {
        public static DateTime GetNext(this DateTime This, DayOfWeek dayOfWeek)
        {
            // Example: from Friday (5) to Monday (1), (7 + 1 - 5) % 7 gives 3 days ahead.
            return This.AddDays((7 + (int)dayOfWeek - (int)This.DayOfWeek ) % 7).Date;
        }

        public static DateTime GetPrevious(this DateTime This, DayOfWeek dayOfWeek)
        {
            return This.AddDays(((int)dayOfWeek - (int)This.DayOfWeek - 7)%7).Date;
        }
    }
}
