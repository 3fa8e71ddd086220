/*
 * Reads service items: the full list is returned in SortOrder after variants and point-of-sale
 * rows have been read into the same context, and a second query returns one group's items with
 * their variants.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class ServiceItemRepository: ReadonlyPropertySpecificDictionaryRepository<ServiceItem>, IServiceItemRepository
    {
        public ServiceItemRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
  
        protected override IEnumerable<ServiceItem> GetAllInternal()
        {
            //eagerly loading
            Context.Set<ServiceItemVariant>().Include(s => s.ServiceItem).Iterate();
            // All point-of-sale rows are read into the context in one pass, whichever items they
            // belong to.
            Context.Set<ServiceItemPointOfSale>().Iterate();


            // The ordering is part of the database query because it is applied to Data before
            // ToList.
            return Data.OrderBy(a => a.SortOrder).ToList();
        }

        public List<ServiceItem> GetServiceItemsForGroup(long groupId)
        {
            // Variants come back in the same query; an unknown group id yields an empty list
            // rather than null.
            var data = Data.Where(a => a.ServiceGroupId == groupId).Include(a => a.ServiceVariants).ToList();

            return data;
        }
    }
}
