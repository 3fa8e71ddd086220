/*
 * Lists where a custom field can appear. The _FiasAddress members are placements separate from
 * their base objects. Members are numbered from 0 in order, so inserting one in the middle shifts
 * the numbers of all that follow.
 */
namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Kind of object a custom field belongs to.
    /// </summary>
    public enum CustomFieldPlacement
    {
        Reservation,
        ReservationGuest,
        Guest,
        Company,
        Agency,
        CompanyAgency,
        Group,
        GroupBooking,
        Booking,
        Property,
        PropertyDetail,
        SecurityProfile,
        Users,
        CustomProperty,
        Reservation_FiasAddress,
        ReservationGuest_FiasAddress,
        GuestProfile_FiasAddress,
        CompanyProfile_FiasAddress,
        GroupBooking_FiasAddress
    }
}
