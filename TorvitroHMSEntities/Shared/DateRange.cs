using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// A closed period of time; mapped as a complex type (columns Xxx_DateTimeFrom, Xxx_DateTimeTo).
    /// </summary>
    [DataContract]
    public class DateRange
    {
        public DateRange()
        {
        }

        public DateRange(DateTime dateTimeFrom, DateTime dateTimeTo)
        {
            DateTimeFrom = dateTimeFrom;
            DateTimeTo = dateTimeTo;
        }

        /// <summary>
        /// With <paramref name="normalize"/> set, ends given in reverse order are swapped.
        /// </summary>
        public DateRange(DateTime dateTimeFrom, DateTime dateTimeTo, bool normalize)
            : this(dateTimeFrom, dateTimeTo)
        {
            if (normalize && dateTimeTo < dateTimeFrom)
            {
                DateTimeFrom = dateTimeTo;
                DateTimeTo = dateTimeFrom;
            }
        }

        [DataMember]
        public DateTime DateTimeFrom { get; set; }

        [DataMember]
        public DateTime DateTimeTo { get; set; }

        public TimeSpan Span => DateTimeTo - DateTimeFrom;

        /// <summary>Number of calendar days between the dates of both ends.</summary>
        public int SpanDays => (int)(DateTimeTo.Date - DateTimeFrom.Date).TotalDays;

        /// <summary>
        /// The calendar days from the start day up to, not including, the end day (one per night).
        /// </summary>
        public IEnumerable<DateTime> Dates
        {
            get
            {
                for (var date = DateTimeFrom.Date; date < DateTimeTo.Date; date = date.AddDays(1))
                    yield return date;
            }
        }

        public bool Contains(DateTime dateTime)
        {
            return DateTimeFrom <= dateTime && dateTime <= DateTimeTo;
        }

        /// <summary>
        /// True when <paramref name="dateTime"/> falls in the range; the upper end counts only with
        /// <paramref name="includeEnd"/>.
        /// </summary>
        public bool Contains(DateTime dateTime, bool includeEnd)
        {
            return DateTimeFrom <= dateTime && (includeEnd ? dateTime <= DateTimeTo : dateTime < DateTimeTo);
        }

        /// <summary>Moves the end of this range by <paramref name="span"/>; returns this range.</summary>
        public DateRange ExtendEnd(TimeSpan span)
        {
            DateTimeTo = DateTimeTo + span;
            return this;
        }

        /// <summary>The part of this range that lies within <paramref name="range"/>; null when none does.</summary>
        public DateRange LimitTo(DateRange range)
        {
            var from = DateTimeFrom > range.DateTimeFrom ? DateTimeFrom : range.DateTimeFrom;
            var to = DateTimeTo < range.DateTimeTo ? DateTimeTo : range.DateTimeTo;
            return from > to ? null : new DateRange(from, to);
        }

        public bool Contains(DateRange range)
        {
            return range != null && DateTimeFrom <= range.DateTimeFrom && range.DateTimeTo <= DateTimeTo;
        }

        /// <summary>True when both ranges share some time; ranges that only touch do not overlap.</summary>
        public bool OverlapsWith(DateRange range)
        {
            return range != null && DateTimeFrom < range.DateTimeTo && range.DateTimeFrom < DateTimeTo;
        }

        public DateRange ExtendToBothSides(TimeSpan span)
        {
            return new DateRange(DateTimeFrom - span, DateTimeTo + span);
        }

        public virtual DateRange Clone()
        {
            return (DateRange)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            var other = obj as DateRange;
            return other != null && other.GetType() == GetType() && DateTimeFrom == other.DateTimeFrom && DateTimeTo == other.DateTimeTo;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (DateTimeFrom.GetHashCode() * 397) ^ DateTimeTo.GetHashCode();
            }
        }

        public override string ToString()
        {
            return string.Format("{0:g} - {1:g}", DateTimeFrom, DateTimeTo);
        }
    }
}
