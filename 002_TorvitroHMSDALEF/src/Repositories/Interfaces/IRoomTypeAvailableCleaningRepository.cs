using Quirco.Common.DAL;
using System.Linq.Expressions;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRoomTypeAvailableCleaningRepository : IRepository<RoomTypeAvailableCleaning>
    {
    }
}
