/*
 * Supplies the package dictionary by loading all packages, sorted by SortOrder, together with
 * their package items and each item's service item variant.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{

    public class PackageRepository : ReadonlyPropertySpecificDictionaryRepository<Package>, IPackageRepository
    {
        protected override IEnumerable<Package> GetAllInternal()
        {
            // The string path loads both levels eagerly with the packages, so items and variants
            // are available once the list is built.
            return Data.Include("PackageItems.ServiceItemVariant").OrderBy(a => a.SortOrder).ToList();
        }

        public PackageRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
