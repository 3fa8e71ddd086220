/*
 * Repository contract for TaskReader entities; it adds no members to IRepository.
 */
using Quirco.Common.DAL;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITaskReaderRepository : IRepository<Torvitro.HMS.Entities.Tasks.TaskReader>
    {
    }
}
