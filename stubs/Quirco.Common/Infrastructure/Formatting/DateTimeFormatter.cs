// Stand-in for the Quirco common library: short texts for dates, periods and durations.
using System;
using System.Globalization;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Infrastructure.Formatting
{
    public static class DateTimeFormatter
    {
        /// <summary>
        /// "01.03.2024 - 05.03.2024"; one date when both are the same day.
        /// </summary>
        public static string GetDateSpan(DateTime from, DateTime to)
        {
            return from.Date == to.Date ? from.ToString("d", CultureInfo.CurrentCulture) : $"{from:d} - {to:d}";
        }

        /// <summary>
        /// "01.03.2024 14:00 - 05.03.2024 12:00"; the end date is left out when it is the same day.
        /// </summary>
        public static string GetDateTimeSpan(DateTime from, DateTime to)
        {
            return from.Date == to.Date ? $"{from:d} {from:t} - {to:t}" : $"{from:d} {from:t} - {to:d} {to:t}";
        }

        /// <summary>
        /// "2 d 3 h 15 min", leaving out the zero parts.
        /// </summary>
        public static string GetDuration(TimeSpan duration)
        {
            var parts = new System.Collections.Generic.List<string>();
            if (duration.Days != 0)
                parts.Add(duration.Days + " d");
            if (duration.Hours != 0)
                parts.Add(duration.Hours + " h");
            if (duration.Minutes != 0 || parts.Count == 0)
                parts.Add(duration.Minutes + " min");
            return string.Join(" ", parts);
        }

        /// <summary>
        /// "today", "yesterday", "tomorrow", or the date.
        /// </summary>
        public static string AsHumanReadable(this DateTime date)
        {
            var days = (date.Date - DateTime.Today).Days;
            switch (days)
            {
                case 0:
                    return "today".Loc();
                case -1:
                    return "yesterday".Loc();
                case 1:
                    return "tomorrow".Loc();
                default:
                    return date.ToString("d", CultureInfo.CurrentCulture);
            }
        }
    }
}
