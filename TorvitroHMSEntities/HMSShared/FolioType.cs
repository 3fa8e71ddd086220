using System.Runtime.Serialization;

namespace Torvitro.HMS.Shared
{
    /// <summary>
    /// Kind of folio owner; the alias names are the ones the callers use for the same owner.
    /// </summary>
    [DataContract]
    public enum FolioType
    {
        [EnumMember] None = 0,
        [EnumMember] Stay = 1,
        [EnumMember] Booking = Stay,
        [EnumMember] bookingFolio = Stay,
        [EnumMember] Reservation = Stay,
        [EnumMember] FolioHolder = 2,
        [EnumMember] Guest = FolioHolder,
        [EnumMember] GuestProfile = FolioHolder,
        [EnumMember] Company = 3,
        [EnumMember] CompanyProfile = Company,
        [EnumMember] GroupBooking = 4,
        [EnumMember] Group = GroupBooking,
        [EnumMember] groupFolio = GroupBooking,
        [EnumMember] Invoice = 5,
        [EnumMember] CompanyInvoice = 6,
        [EnumMember] CashPayments = 7,
        [EnumMember] Lodging = 8,
        [EnumMember] Folio = 9,
    }
}
