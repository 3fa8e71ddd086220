/*
 * Holds how many guests of each class (adults and five child categories) one room of a stay has,
 * plus an extra-bed flag, an undefined flag and an optional room count, and combines such layouts.
 * The six counts are per room: AddLayout multiplies the added layout's counts by its
 * NormalizedRoomCount, so GetTotal and EnumerateAll cover all rooms, while GetTotalGuestsCount
 * sums one room only. GetCountByGuestClass and SetCountByGuestClass map a GuestClassType to its
 * property and are reused by the constructors, EnumerateAll and the named string form. Equals
 * compares counts, both flags and RoomCount; GetHashCode omits IsUndefined, which still gives
 * equal objects equal hashes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// Guests of a stay by guest class (adults and five child categories); mapped as a complex
    /// type (columns Layout_AdultCount ... Layout_RoomCount).
    /// </summary>
    [DataContract]
    public class GuestsLayout
    {
        /// <summary>
        /// Leaves every count at zero, both flags false and RoomCount null.
        /// </summary>
        public GuestsLayout()
        {
        }

        /// <summary>
        /// Sets only the six counts; the flags and RoomCount keep their defaults.
        /// </summary>
        public GuestsLayout(int adultCount, int child1Count, int child2Count, int child3Count, int child4Count, int child5Count)
        {
            SetValues(adultCount, child1Count, child2Count, child3Count, child4Count, child5Count);
        }

        /// <summary>
        /// Builds a layout with one class set and the rest zero; a GuestClassType outside the six
        /// listed values sets nothing, giving an all-zero layout.
        /// </summary>
        public GuestsLayout(GuestClassType guestClassType, int count)
        {
            SetCountByGuestClass(guestClassType, count);
        }

        [DataMember]
        public int AdultCount { get; set; }

        [DataMember]
        public int Child1Count { get; set; }

        [DataMember]
        public int Child2Count { get; set; }

        [DataMember]
        public int Child3Count { get; set; }

        [DataMember]
        public int Child4Count { get; set; }

        [DataMember]
        public int Child5Count { get; set; }

        [DataMember]
        public bool PutOnExtraBed { get; set; }

        /// <summary>
        /// Takes part in Equals only; AddLayout, GetTotal, Limit and ToString ignore it.
        /// </summary>
        [DataMember]
        public bool IsUndefined { get; set; }

        /// <summary>Number of rooms the layout is booked for; null means one room.</summary>
        [DataMember]
        public int? RoomCount { get; set; }

        /// <summary>
        /// Null, zero or negative RoomCount all count as one room: RoomCount 3 gives 3, RoomCount 0
        /// gives 1.
        /// </summary>
        public int NormalizedRoomCount => RoomCount.HasValue && RoomCount.Value > 0 ? RoomCount.Value : 1;

        /// <summary>
        /// Flags and RoomCount are left as they are.
        /// </summary>
        public void SetValues(int adultCount, int child1Count, int child2Count, int child3Count, int child4Count, int child5Count)
        {
            AdultCount = adultCount;
            Child1Count = child1Count;
            Child2Count = child2Count;
            Child3Count = child3Count;
            Child4Count = child4Count;
            Child5Count = child5Count;
        }

        public int GetCountByGuestClass(GuestClassType guestClassType)
        {
            switch (guestClassType)
            {
                case GuestClassType.Adult: return AdultCount;
                case GuestClassType.Child1: return Child1Count;
                case GuestClassType.Child2: return Child2Count;
                case GuestClassType.Child3: return Child3Count;
                case GuestClassType.Child4: return Child4Count;
                case GuestClassType.Child5: return Child5Count;
                // Any other enum value reads as zero guests.
                default: return 0;
            }
        }

        public void SetCountByGuestClass(GuestClassType guestClassType, int count)
        {
            switch (guestClassType)
            {
                case GuestClassType.Adult: AdultCount = count; break;
                case GuestClassType.Child1: Child1Count = count; break;
                case GuestClassType.Child2: Child2Count = count; break;
                case GuestClassType.Child3: Child3Count = count; break;
                case GuestClassType.Child4: Child4Count = count; break;
                // Any other enum value is ignored without error.
                case GuestClassType.Child5: Child5Count = count; break;
            }
        }

        /// <summary>Guests in one room.</summary>
        public int GetTotalGuestsCount()
        {
            // RoomCount is not applied: 2 adults and 1 Child1 with RoomCount 3 give 3 here, while
            // GetTotal().GetTotalGuestsCount() gives 9.
            return AdultCount + Child1Count + Child2Count + Child3Count + Child4Count + Child5Count;
        }

        public void AddLayout(GuestsLayout layout)
        {
            // A null layout adds nothing.
            if (layout == null)
                return;
            // The added layout is scaled by its own room count, e.g. 2+1 with RoomCount 2 adds 4
            // adults and 2 Child1; this layout's RoomCount and IsUndefined stay unchanged.
            var rooms = layout.NormalizedRoomCount;
            AdultCount += layout.AdultCount * rooms;
            Child1Count += layout.Child1Count * rooms;
            Child2Count += layout.Child2Count * rooms;
            Child3Count += layout.Child3Count * rooms;
            Child4Count += layout.Child4Count * rooms;
            Child5Count += layout.Child5Count * rooms;
            // The result has an extra bed if either side had one.
            PutOnExtraBed |= layout.PutOnExtraBed;
        }

        /// <summary>
        /// The guests of this layout that the other one has room for: of every guest class the
        /// smaller count.
        /// </summary>
        public GuestsLayout Limit(GuestsLayout layout)
        {
            // A new layout with defaults for flags and RoomCount, so room counts of both sides are
            // dropped; 2+1 limited by 1+2 gives 1+1. A null argument throws
            // NullReferenceException.
            return new GuestsLayout(Math.Min(AdultCount, layout.AdultCount), Math.Min(Child1Count, layout.Child1Count),
                Math.Min(Child2Count, layout.Child2Count), Math.Min(Child3Count, layout.Child3Count),
                Math.Min(Child4Count, layout.Child4Count), Math.Min(Child5Count, layout.Child5Count));
        }

        /// <summary>The guests of all rooms summed into one layout.</summary>
        public GuestsLayout GetTotal()
        {
            // The fresh layout has a null RoomCount, so its counts read as totals: 2+1 with
            // RoomCount 2 becomes 4+2, with the extra-bed flag carried over.
            var total = new GuestsLayout(0, 0, 0, 0, 0, 0);
            total.AddLayout(this);
            return total;
        }

        /// <summary>Splits the layout into one-guest layouts, adults first.</summary>
        public IEnumerable<GuestsLayout> EnumerateAll()
        {
            // Totals are taken first so the room count is applied; 1+1 with RoomCount 2 yields
            // adult, adult, Child1, Child1, each as a layout with count 1. Runs lazily, on
            // enumeration.
            var total = GetTotal();
            foreach (var type in new[] { GuestClassType.Adult, GuestClassType.Child1, GuestClassType.Child2, GuestClassType.Child3, GuestClassType.Child4, GuestClassType.Child5 })
            {
                for (var i = 0; i < total.GetCountByGuestClass(type); i++)
                    yield return new GuestsLayout(type, 1);
            }
        }

        /// <summary>
        /// "2+1" form (trailing empty categories left out); with <paramref name="withNames"/> each
        /// non-empty category is named after its guest class.
        /// </summary>
        public string GetStringRepresentation(bool withNames, IList<GuestClass> guestClasses)
        {
            // This array fixes the order of the parts in the output.
            var types = new[] { GuestClassType.Adult, GuestClassType.Child1, GuestClassType.Child2, GuestClassType.Child3, GuestClassType.Child4, GuestClassType.Child5 };
            // Without names the result equals ToString and guestClasses is not read.
            if (!withNames)
                return ToString();

            var parts = types
                .Where(t => GetCountByGuestClass(t) > 0)
                .Select(t =>
                {
                    // Takes the name of the first GuestClass of the same type, falling back to the
                    // enum name when the list is null or has no match; 2 adults and 1 Child2 with
                    // no list give "2 Adult + 1 Child2", and an all-zero layout gives an empty
                    // string.
                    var name = guestClasses?.FirstOrDefault(gc => gc.GuestClassType == t)?.Name ?? t.ToString();
                    return string.Format("{0} {1}", GetCountByGuestClass(t), name);
                });
            return string.Join(" + ", parts);
        }

        public GuestsLayout Clone()
        {
            // A shallow copy is enough here, since every member is an int, bool or int?.
            return (GuestsLayout)MemberwiseClone();
        }

        public override string ToString()
        {
            var counts = new List<int> { AdultCount, Child1Count, Child2Count, Child3Count, Child4Count, Child5Count };
            // Trailing zero counts are dropped but one value always stays: 2,0,1,0,0,0 gives
            // "2+0+1" and all zeros give "0". RoomCount is not shown.
            while (counts.Count > 1 && counts[counts.Count - 1] == 0)
                counts.RemoveAt(counts.Count - 1);
            return string.Join("+", counts);
        }

        public override bool Equals(object obj)
        {
            var other = obj as GuestsLayout;
            // Null or an object of another type compares unequal.
            return other != null && AdultCount == other.AdultCount && Child1Count == other.Child1Count && Child2Count == other.Child2Count
                   && Child3Count == other.Child3Count && Child4Count == other.Child4Count && Child5Count == other.Child5Count
                   && PutOnExtraBed == other.PutOnExtraBed && IsUndefined == other.IsUndefined && RoomCount == other.RoomCount;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 and XOR-ing mixes each field in turn; unchecked lets the
                // products wrap on overflow instead of throwing.
                var hash = AdultCount;
                hash = (hash * 397) ^ Child1Count;
                hash = (hash * 397) ^ Child2Count;
                hash = (hash * 397) ^ Child3Count;
                hash = (hash * 397) ^ Child4Count;
                hash = (hash * 397) ^ Child5Count;
                hash = (hash * 397) ^ PutOnExtraBed.GetHashCode();
                hash = (hash * 397) ^ RoomCount.GetHashCode();
                return hash;
            }
        }
    }
}
