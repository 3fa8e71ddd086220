/*
 * Holds the availability request base type, a counter of occupation changes, a simple builder for
 * stay segments and a container that projects items onto a date range. The builder cuts a stay
 * into segments at check-in and check-out times. Hourly stays go to DateRangesHelper instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    /// <summary>
    /// The known types let the serializer accept these concrete requests where the abstract base is
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof (AvailabilityForRoomsRequest))]
    [KnownType(typeof (ServiceAvailabilityRequest))]
    [KnownType(typeof (AvailabilityForRoomTypeRequest))]
    public abstract class AvailabilityRequest
    {
        [DataMember]
        public long PropertyId { get; private set; }

        [DataMember]
        [Required]
        public DateRange DateRange { get; private set; }

        [DataMember]
        public bool IncludeDetails { get; set; }

        public AvailabilityRequest(long propertyId, DateRange dateRange)
        {
            PropertyId = propertyId;
            DateRange = dateRange;
        }
    }

    [DataContract]
    public struct AvailabilityUpdateResult
    {
        [DataMember]
        public int Added { get; private set; }
        [DataMember]
        public int Updated { get; private set; }
        [DataMember]
        public int Deleted { get; private set; }
        [DataMember]
        public int AvailabilityUpdated { get; private set; }

        public AvailabilityUpdateResult(int added, int updated, int deleted, int availabilityUpdated)
            : this()
        {
            Added = added;
            Updated = updated;
            Deleted = deleted;
            AvailabilityUpdated = availabilityUpdated;
        }

        /// <summary>
        /// Returns a new result whose four counts are the sums of both results; neither result is
        /// changed.
        /// </summary>
        public AvailabilityUpdateResult Add(AvailabilityUpdateResult res)
        {
            return new AvailabilityUpdateResult(Added + res.Added,
                Updated + res.Updated,
                Deleted + res.Deleted,
                AvailabilityUpdated + res.AvailabilityUpdated);
        }

        /// <summary>
        /// True when Added, Updated or AvailabilityUpdated is above zero.
        /// </summary>
        public bool HasChanges()
        {
            return Added > 0 || Updated > 0 || AvailabilityUpdated > 0;
        }
    }

    public class SimpleStayDateRangeBuilder : IStayDateRangeBuilder
    {
        /// <summary>
        /// A missing check-in time falls back to the time of day of the start. A missing check-out
        /// time falls back to the check-in time.
        /// </summary>
        public StayDateRange[] BuildStayDateRanges(DateRange dateRange, StayChargeUnit chargeUnit,
            TimeSpan? checkinTime, TimeSpan? checkoutTime)
        {
            if (chargeUnit == StayChargeUnit.Hour)
                return DateRangesHelper.BuildHourDateRanges(dateRange).ToArray();

            checkinTime = checkinTime ?? dateRange.DateTimeFrom.TimeOfDay;
            checkoutTime = checkoutTime ?? checkinTime;

            return GetRanges(dateRange.DateTimeFrom, dateRange.DateTimeTo, checkinTime.Value, checkoutTime.Value).ToArray();
        }

        /// <summary>
        /// Example with check-in 14:00, check-out 12:00, a start at 10:00 on day 1 and an end at
        /// 12:00 on day 3. This gives EarlyCheckIn from 10:00 to 14:00 on day 1, Original from
        /// 14:00 on day 1 to 12:00 on day 2, and Original from 12:00 on day 2 to 12:00 on day 3.
        /// </summary>
        private IEnumerable<StayDateRange> GetRanges(DateTime dateTimeFrom, DateTime dateTimeTo,
            TimeSpan checkInTime, TimeSpan checkOutTime)
        {
            DateTime checkIn = dateTimeFrom;
            DateTime checkOut = MinDateTime(ClosestCheckIn(checkInTime, dateTimeFrom), dateTimeTo);

            // When the start is exactly at check-in time, the closest check-in equals the start
            // and no early segment is made.
            if (checkOut > checkIn)
                yield return new StayDateRange(checkIn, checkOut, StayDateRangeType.EarlyCheckIn);

            while (checkOut < dateTimeTo)
            {
                checkIn = checkOut;
                checkOut = MinDateTime(NextCheckOut(checkOutTime, checkIn), dateTimeTo);
                // A segment cut off by the end of the range is marked Truncated instead of
                // Original.
                var type = checkOut == NextCheckOut(checkOutTime, checkIn) ? StayDateRangeType.Original : StayDateRangeType.Truncated;
                yield return new StayDateRange(checkIn, checkOut, type);
            }
        }

        private static DateTime ClosestCheckIn(TimeSpan checkInTime, DateTime dateTime)
        {
            var result = dateTime.Date + checkInTime;
            if (dateTime > result)
                result += TimeSpan.FromDays(1); // check in has already passed for given day
            return result;
        }

        private static DateTime NextCheckOut(TimeSpan checkOutTime, DateTime dateTime)
        {
            var result = dateTime.Date + checkOutTime;
            // Because the comparison is >=, the next check-out is always after the segment start.
            // Each loop pass therefore advances; a segment starting exactly at check-out time
            // would otherwise have zero length and the loop would not move forward.
            if (dateTime >= result)
                result += TimeSpan.FromDays(1); // nightly usage
            return result;
        }

        private static DateTime MinDateTime(params DateTime[] dates)
        {
            return dates.Min();
        }
    }

    /// <summary>
    /// Items starts as an empty list, so Count in ToString works unless a caller sets Items to
    /// null.
    /// </summary>
    public class DateProjectedItems<T> where T: Torvitro.HMS.Entities.Availability.IHasDateRange
    {
        public DateRange DateRange { get; set; }

        public IList<T> Items { get; set; }

        public DateProjectedItems()
        {
            Items = new List<T>();
        }

        public override string ToString()
        {
            return String.Format("Dates: {0}; Items: {1}", DateRange, Items.Count);
        }
    }
}
