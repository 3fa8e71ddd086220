/*
 * Data-contract reasons a rate or room type is unavailable, running from 0 (Unspecified) to 13,
 * with None as an alias of 0.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    [DataContract]
    public enum UnavailabilityReason
    {
        /// <summary>
        /// None has no EnumMember, so it is not a member of the data contract, and a value of 0 is
        /// serialized as Unspecified.
        /// </summary>
        [EnumMember]
        Unspecified= 0,

        [EnumMember]
        NoRateProvided = 1,

        [EnumMember]
        NotApplicableToRoomType = 2,

        [EnumMember]
        Overbooking = 3,

        [EnumMember]
        NoPlaceForGuests = 4,

        [EnumMember]
        RateLocked = 5,

        [EnumMember]
        RoomTypeLocked = 6,

        [EnumMember]
        DifferentCurrencies = 7,

        [EnumMember]
        Optimized = 8,

        /// <summary>
        /// No reason: the same value as Unspecified.
        /// </summary>
        None = Unspecified,

        [EnumMember]
        ExcludedByFilters = 9,

        [EnumMember]
        NoLimit = 10,

        [EnumMember]
        AvailabilityLimit = 11,

        [EnumMember]
        LossOfProfit = 12,

        [EnumMember]
        NotAllowed = 13
    }
}
