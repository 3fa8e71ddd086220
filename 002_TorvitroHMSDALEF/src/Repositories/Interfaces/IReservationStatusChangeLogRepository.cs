/*
 * Repository contract for reservation status change log entries; it adds no members of its own.
 */
using Quirco.Common.DAL;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationStatusChangeLogRepository : IRepository<Torvitro.HMS.Entities.ReservationStatusChangeLog>
    {
    }
}
