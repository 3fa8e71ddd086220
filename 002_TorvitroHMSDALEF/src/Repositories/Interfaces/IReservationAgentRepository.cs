/*
 * Repository contract for ReservationAgent records; it adds no members to IRepository.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationAgentRepository : IRepository<ReservationAgent>
    {
    }
}
