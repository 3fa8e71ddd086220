using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationRepository : IRepository<Reservation>
    {
        IEnumerable<GuestVisitDto> GetGuestVisitInformation(IQueryable<Reservation> reservations);
    }
}
