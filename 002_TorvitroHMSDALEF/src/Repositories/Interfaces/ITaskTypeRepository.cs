using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITaskTypeRepository : IRepository<TaskType>
    {
    }
}
