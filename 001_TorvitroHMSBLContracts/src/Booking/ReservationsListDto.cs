/*
 * Gives the generic items list over Reservation entities its own non-generic type. It adds no
 * members.
 */
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    public class ReservationsListDto : ItemsListDto<Reservation>
    {
    }
}
