using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// One price line of a rate record: number of guests, guest class (none for the room price)
    /// and placement. Two lines are equal when they describe the same layout, whatever the price.
    /// </summary>
    [DataContract]
    public class RateRecordDetail
    {
        [DataMember]
        public int NumberOfGuests { get; set; }

        [DataMember]
        public long? GuestClassId { get; set; }

        [DataMember]
        public PlacementEnum Placement { get; set; }

        [DataMember]
        public decimal? Price { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as RateRecordDetail;
            return other != null && other.NumberOfGuests == NumberOfGuests && other.GuestClassId == GuestClassId && other.Placement == Placement;
        }

        public override int GetHashCode()
        {
            return (NumberOfGuests * 397 ^ GuestClassId.GetHashCode()) * 397 ^ (int) Placement;
        }
    }
}
