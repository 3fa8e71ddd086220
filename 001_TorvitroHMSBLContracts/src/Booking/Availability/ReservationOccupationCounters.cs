/*
 * Holds the total, wait-list and guaranteed counts for reservations, and supports a max-style
 * aggregation across many counters. Each field is raised independently by
 * UpdateWithAggregatedValue. FinalizeAggregation is then called to turn any field still at
 * int.MinValue into zero, which gives a counter seeded with int.MinValue a zero result when
 * nothing raised it. Equality compares all three fields.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Booking.Availability
{
    [DataContract]
    public class ReservationOccupationCounters
    {
        public ReservationOccupationCounters(int total, int waitList, int guaranteed)
        {
            Total = total;
            WaitList = waitList;
            Guaranteed = guaranteed;
        }
        [DataMember]
        public int Total { get; set; }
        [DataMember]
        public int WaitList { get; set; }
        [DataMember]
        public int Guaranteed { get; set; }

        /// <summary>
        /// Each field takes the larger value on its own, so the result can mix fields from
        /// different items. For example, (5, 1, 2) updated with (3, 4, 2) becomes Total 5, WaitList
        /// 4, Guaranteed 2.
        /// </summary>
        public void UpdateWithAggregatedValue(ReservationOccupationCounters item)
        {
            if (item.Total > Total)
            {
                Total = item.Total;
            }
            if (item.Guaranteed > Guaranteed)
            {
                Guaranteed = item.Guaranteed;
            }
            if (item.WaitList > WaitList)
            {
                WaitList = item.WaitList;
            }
        }

        public void FinalizeAggregation()
        {
            // Call this only after all updates. A later update with a negative value would no
            // longer win against the zero written here.
            if (Total == int.MinValue) Total = 0;
            if (WaitList == int.MinValue) WaitList = 0;
            if (Guaranteed == int.MinValue) Guaranteed = 0;
        }

        protected bool Equals(ReservationOccupationCounters other)
        {
            return Total == other.Total && WaitList == other.WaitList && Guaranteed == other.Guaranteed;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ReservationOccupationCounters) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds the fields in order with the multiplier 397 inside unchecked, so overflow
                // wraps instead of throwing.
                var hashCode = Total;
                hashCode = (hashCode*397) ^ WaitList;
                hashCode = (hashCode*397) ^ Guaranteed;
                return hashCode;
            }
        }

        public override string ToString()
        {
            return $"Total: {Total}; Wait list: {WaitList}; Guaranteed: {Guaranteed}";
        }

        public ReservationOccupationCounters Clone()
        {
            return (ReservationOccupationCounters)MemberwiseClone();
        }
    }
}
