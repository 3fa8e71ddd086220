using Quirco.Common.DAL;
using Quirco.Common.Entities.Logging;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Tasks;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITaskRepository : IRepository<Task>
    {
    }
}
