/*
 * Holds a serializable availability snapshot for one property over a date range, with one row per
 * resource and dated items that carry free counts. Equality and hashing use only PropertyId,
 * CalculatedAt and QuotaId, so Rows and Range never affect identity. Both RoomTypeAvailable
 * overloads take the first row whose resource id matches, then require a positive free count on
 * all of its items, or on just the items that overlap a given range.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Checkpoint.Crm.Core;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking.Availability
{
    [DataContract]
    public class AvailabilityModel
    {
        [DataMember]
        public long PropertyId { get; private set; }
        [DataMember]
        public DateTime CalculatedAt { get; private set; }        
        [DataMember]
        public long? QuotaId { get; private set; }
        [DataMember]
        public AvailabilityRow[] Rows { get; set; }
        [DataMember]
        public DateRange Range { get; set; }

        protected bool Equals(AvailabilityModel other)
        {
            return PropertyId == other.PropertyId && CalculatedAt.Equals(other.CalculatedAt) && QuotaId == other.QuotaId;
        }

        public AvailabilityModel(long propertyId, DateRange range)
        {
            PropertyId = propertyId;
            // Uses local time, so two models built for the same property and range compare unequal
            // unless their timestamps match exactly.
            CalculatedAt = DateTime.Now;            
            Range = range;
        }

        public AvailabilityModel()
        {
            
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((AvailabilityModel) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = PropertyId.GetHashCode();
                hashCode = (hashCode*397) ^ CalculatedAt.GetHashCode();                
                hashCode = (hashCode*397) ^ QuotaId.GetHashCode();
                return hashCode;
            }
        }

        public bool RoomTypeAvailable(long roomTypeId)
        {
            // Rows must be set before this is called, since it is enumerated directly.
            var row = Rows.FirstOrDefault(r => r.Resource.ResourceId == roomTypeId);
            if (row == null) return false;
            // A matching row with no items counts as available, because All on an empty sequence
            // returns true.
            return row.Items.All(itm => itm.FreeCount > 0);
        }

        public bool RoomTypeAvailable(long roomTypeId, DateRange dateRange)
        {
            var row = Rows.FirstOrDefault(r => r.Resource.ResourceId == roomTypeId);
            if (row == null) return false;
            // Half-open overlap test: an item covering 1st to 2nd is excluded for a range starting
            // on the 2nd. If no item overlaps, the room type counts as available.
            return row.Items.Where(
                itm => itm.DateRange.DateTimeTo > dateRange.DateTimeFrom && itm.DateRange.DateTimeFrom < dateRange.DateTimeTo)
                .All(itm => itm.FreeCount > 0);
        }
    }    
}
