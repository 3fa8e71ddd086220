/*
 * Repository contract for reservations that also turns a reservation query built by the caller
 * into guest visit summaries.
 */
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationRepository : IRepository<Reservation>
    {
        IEnumerable<GuestVisitDto> GetGuestVisitInformation(IQueryable<Reservation> reservations);
    }
}
