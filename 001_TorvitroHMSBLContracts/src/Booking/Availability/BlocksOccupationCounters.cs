/*
 * Holds the total and reserved counts for a block's occupation, with value equality over both
 * fields and a shallow clone for copying.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Booking.Availability
{
    [DataContract]
    public class BlocksOccupationCounters
    {
        public BlocksOccupationCounters(int total, int reserved)
        {
            Total = total;
            Reserved = reserved;
        }
        [DataMember]
        public int Total { get; set; }        
        [DataMember]
        public int Reserved { get; set; }

        public override string ToString()
        {
            return $"Total: {Total}; Reserved: {Reserved}";
        }

        public BlocksOccupationCounters Clone()
        {
            // Both fields are ints, so the memberwise copy is fully independent of the original.
            return (BlocksOccupationCounters)MemberwiseClone();
        }

        protected bool Equals(BlocksOccupationCounters other)
        {
            return Total == other.Total && Reserved == other.Reserved;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((BlocksOccupationCounters) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes both fields. For example, Total 2 and Reserved 1 give 794 ^ 1 = 795.
                return (Total*397) ^ Reserved;
            }
        }
    }
}
