/*
 * Declares FiscalizationQueue storage access with two asynchronous queries: one detailed item by
 * queue item id, and a filtered array driven by a FiscalizationQueueFilter.
 */
using System.Threading.Tasks;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IFiscalizationQueueRepository : IRepository<FiscalizationQueue>
    {
        Task<FiscalizationQueue> GetByIdDetailedAsync(long queueItemId);

        Task<FiscalizationQueue[]> GetByFilterAsync(FiscalizationQueueFilter filter);
    }
}
