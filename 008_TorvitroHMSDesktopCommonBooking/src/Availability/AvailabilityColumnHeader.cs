/*
 * Describes one date column of the availability grid: its header label, its weekend flag and its
 * totals. Free counts and load percentage are derived from the settable totals, and each derived
 * value is null or zero when an input is missing.
 */
using System;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
    public class AvailabilityColumnHeader
    {
        private string _dateStr;

        public AvailabilityColumnHeader(DateRange dateRange)
        {           
            DateRange = dateRange;
        }

        public bool ShowSummaryChart => TotalAvailable != null && TotalOccupied != null;

        public DateRange DateRange { get;}

        public virtual int Width => 46;

        /// <summary>
        /// The label is built once on first read and cached. The format depends on the span: up to
        /// an hour gives a time, up to a day gives the date with the weekday on a second line, 28
        /// days or more gives the month and year, and anything else gives day and month.
        /// </summary>
        public virtual string DateStr
        {
            get
            {
                if (_dateStr == null)
                {
                    var format = "dd MMM";
                    if (DateRange.Span.TotalHours <= 1)
                        format = "HH:mm";
                    else if (DateRange.Span.TotalDays <= 1)
                        format = "dd MMM\nddd";
                    else if (DateRange.Span.TotalDays >= 28)
                        format = "MMM\nyyyy";

                    var date = DateRange.DateTimeFrom;
                    // Ranges longer than two days are labelled one second before their midpoint.
                    // For example, a seven-day range starting on the 1st at midnight gives the 4th
                    // at 11:59:59, so the label shows the 4th.
                    if (DateRange.SpanDays > 2)
                        date = DateRange.DateTimeFrom.AddSeconds(DateRange.Span.TotalSeconds*0.5 - 1);

                    _dateStr = date.ToString(format);
                }
                return _dateStr;
            }
        }

        /// <summary>
        /// Only day-sized columns (more than an hour, at most a day) that start on a Saturday or
        /// Sunday are flagged, so hourly columns are never marked.
        /// </summary>
        public bool IsHoliday
        {
            get
            {
                if (DateRange.Span.TotalHours > 1 && DateRange.Span.TotalDays <= 1 &&
                    (DateRange.DateTimeFrom.DayOfWeek == DayOfWeek.Sunday || DateRange.DateTimeFrom.DayOfWeek == DayOfWeek.Saturday))
                    return true;
                return false;
            }
        }

        public int? TotalAvailable { get; set; }
        public int? TotalPlacesAvailable { get; set; }

        public int? TotalOccupied { get; set; }
        public int? TotalPlacesOccupied { get; set; }

        public int? TotalFree
        {
            get
            {
                if (TotalAvailable != null && TotalOccupied != null) return TotalAvailable - TotalOccupied;
                return null;
            }
        }

        public int? TotalPlacesFree
        {
            get
            {
                if (TotalPlacesAvailable != null && TotalPlacesOccupied != null)
                    return TotalPlacesAvailable - TotalPlacesOccupied;
                return null;
            }
        }

        /// <summary>
        /// Integer division truncates the result, so 7 occupied out of 9 gives 700 / 9 = 77. A
        /// missing total or a zero total gives 0.
        /// </summary>
        public int LoadPercentage
        {
            get
            {
                if (TotalAvailable == null || TotalOccupied == null || TotalAvailable == 0)
                    return 0;
                return (TotalOccupied.Value * 100) / TotalAvailable.Value;
            }
        }
    }
}
