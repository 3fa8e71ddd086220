using System;
using System.Runtime.Serialization;
using Quirco.Common.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// Stay dates together with the unit the stay is charged by (code of <see cref="Dictionaries.StayChargeUnit"/>).
    /// </summary>
    [DataContract]
    public class BookingDateRange : DateRange
    {
        public BookingDateRange()
        {
        }

        public BookingDateRange(DateTime dateTimeFrom, DateTime dateTimeTo, StayChargeUnit stayChargeUnit)
            : base(dateTimeFrom, dateTimeTo)
        {
            StayChargeUnit = (string)(EntityEnum<StayChargeUnit>)stayChargeUnit;
        }

        public BookingDateRange(DateRange range, StayChargeUnit stayChargeUnit)
            : this(range.DateTimeFrom, range.DateTimeTo, stayChargeUnit)
        {
        }

        [DataMember]
        public string StayChargeUnit { get; set; }

        /// <summary>
        /// Whole months of the stay: the largest count that added to the arrival does not pass the
        /// departure.
        /// </summary>
        public int GetTotalMonths()
        {
            var months = (DateTimeTo.Year - DateTimeFrom.Year) * 12 + DateTimeTo.Month - DateTimeFrom.Month;
            if (DateTimeFrom.AddMonths(months) > DateTimeTo)
                months--;
            return months;
        }

        /// <summary>The same dates as a plain range, without the charge unit.</summary>
        public DateRange ToDateRange()
        {
            return new DateRange(DateTimeFrom, DateTimeTo);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj) && ((BookingDateRange)obj).StayChargeUnit == StayChargeUnit;
        }

        public override int GetHashCode()
        {
            return (base.GetHashCode() * 397) ^ (StayChargeUnit != null ? StayChargeUnit.GetHashCode() : 0);
        }
    }
}
