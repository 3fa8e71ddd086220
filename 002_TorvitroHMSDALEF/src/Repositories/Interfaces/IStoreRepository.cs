/*
 * Read-only property-specific dictionary repository contract for Store entries, adding no members.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Store;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IStoreRepository : IReadonlyPropertySpecificDictionaryRepository<Store>
    {
    }
}
