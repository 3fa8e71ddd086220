/*
 * Repository contract for TaskTypeConsumableMaterial records; it adds no members to IRepository.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Tasks;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITaskTypeConsumableMaterialRepository : IRepository<TaskTypeConsumableMaterial>
    {
    }
}
