using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;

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

        /// <summary>
        /// The date the period is charged for. A night is dated by the day it starts on; a period
        /// within one day (early check-in, late check-out) belongs to the night before it ends.
        /// Other units take the day the period starts on.
        /// </summary>
        public DateTime GetEffectiveDate(StayChargeUnit stayChargeUnit)
        {
            if (stayChargeUnit == StayChargeUnit.Night && DateTimeTo.Date == DateTimeFrom.Date)
                return DateTimeTo.Date.AddDays(-1);
            return DateTimeFrom.Date;
        }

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
