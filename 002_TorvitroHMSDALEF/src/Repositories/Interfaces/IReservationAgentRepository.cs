using Quirco.Common.DAL;
using System.Linq.Expressions;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationAgentRepository : IRepository<ReservationAgent>
    {
    }
}
