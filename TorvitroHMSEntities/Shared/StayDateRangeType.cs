using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Kind of a stay period. The regular (full) period is 0 and goes by several names in the
    /// callers; the other values mark partial periods at the ends of a stay.
    /// </summary>
    [DataContract]
    public enum StayDateRangeType
    {
        [EnumMember] Original = 0,
        [EnumMember] None = Original,
        [EnumMember] Stay = Original,
        [EnumMember] Simple = Original,
        [EnumMember] CheckInCheckOut = Original,
        [EnumMember] EarlyCheckIn = 1,
        [EnumMember] Truncated = 2,
        [EnumMember] StayingTime = 3,
        [EnumMember] Extra = 4,
        [EnumMember] ExtraStayBeyondReservation = 5,
    }
}
