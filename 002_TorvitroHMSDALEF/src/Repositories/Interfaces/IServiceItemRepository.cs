/*
 * Read-only property-specific dictionary repository contract for service items that adds the items
 * of one group.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IServiceItemRepository : IReadonlyPropertySpecificDictionaryRepository<ServiceItem>
    {
        List<ServiceItem> GetServiceItemsForGroup(long groupId);
    }
}
