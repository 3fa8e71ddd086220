/*
 * Ways to break dashboard figures down, with NoSlice as 0 and gaps before 20 and 30.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public enum DashboardSlice
    {
        [EnumMember]
        NoSlice = 0,

        [EnumMember]
        ReservationIsGuaranteed = 1,

        [EnumMember]
        TransactionRevenueType = 20,

        [EnumMember]
        RoomType = 30
    }
}
