using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// A period whose ends may be left open (null means unbounded on that side).
    /// </summary>
    [DataContract]
    public class OpenDateRange
    {
        public OpenDateRange()
        {
        }

        public OpenDateRange(DateTime? dateTimeFrom, DateTime? dateTimeTo)
        {
            DateTimeFrom = dateTimeFrom;
            DateTimeTo = dateTimeTo;
        }

        [DataMember]
        public DateTime? DateTimeFrom { get; set; }

        [DataMember]
        public DateTime? DateTimeTo { get; set; }

        /// <summary>
        /// True when <paramref name="dateTime"/> falls in the range; the upper end counts only with
        /// <paramref name="includeEnd"/>.
        /// </summary>
        public bool Contains(DateTime dateTime, bool includeEnd = true)
        {
            if (DateTimeFrom.HasValue && dateTime < DateTimeFrom.Value)
                return false;
            if (DateTimeTo.HasValue && (includeEnd ? dateTime > DateTimeTo.Value : dateTime >= DateTimeTo.Value))
                return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            var other = obj as OpenDateRange;
            return other != null && DateTimeFrom == other.DateTimeFrom && DateTimeTo == other.DateTimeTo;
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
