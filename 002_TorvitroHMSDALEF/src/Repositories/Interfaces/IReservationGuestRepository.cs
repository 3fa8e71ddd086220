/*
 * Repository contract for ReservationGuest records; it adds no members to IRepository.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationGuestRepository : IRepository<ReservationGuest>
    {
    }
}
