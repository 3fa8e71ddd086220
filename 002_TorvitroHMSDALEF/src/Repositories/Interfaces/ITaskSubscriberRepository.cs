/*
 * Repository contract for TaskSubscriber entities; it adds no members to IRepository.
 */
using Quirco.Common.DAL;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITaskSubscriberRepository : IRepository<Torvitro.HMS.Entities.Tasks.TaskSubscriber>
    {
    }
}
