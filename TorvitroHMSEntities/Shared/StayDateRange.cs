using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// One charged period of a stay together with its kind.
    /// </summary>
    [DataContract]
    public class StayDateRange : DateRange
    {
        public StayDateRange()
        {
        }

        public StayDateRange(DateTime dateTimeFrom, DateTime dateTimeTo)
            : this(dateTimeFrom, dateTimeTo, StayDateRangeType.Original)
        {
        }

        public StayDateRange(DateTime dateTimeFrom, DateTime dateTimeTo, StayDateRangeType type)
            : base(dateTimeFrom, dateTimeTo)
        {
            Type = type;
        }

        public StayDateRange(DateRange range, StayDateRangeType type)
            : this(range.DateTimeFrom, range.DateTimeTo, type)
        {
        }

        [DataMember]
        public StayDateRangeType Type { get; set; }

        public override bool Equals(object obj)
        {
            return base.Equals(obj) && ((StayDateRange)obj).Type == Type;
        }

        public override int GetHashCode()
        {
            return (base.GetHashCode() * 397) ^ (int)Type;
        }
    }
}
