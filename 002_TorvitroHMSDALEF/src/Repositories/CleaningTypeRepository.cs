/*
 * Reads cleaning types for a property. The full list is sorted by SortOrder after the
 * consumable-material link rows are read into the same context. A single active, undeleted type
 * can also be looked up by its system code.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{

    public class CleaningTypeRepository: ReadonlyPropertySpecificDictionaryRepository<CleaningType>, ICleaningTypeRepository
    {
        protected override IEnumerable<CleaningType> GetAllInternal()
        {
            // Goes through the whole CleaningTypeConsumableMaterial set on this Context before the
            // types are read, so those rows are already in the context when the list is built.
            Context.Set<CleaningTypeConsumableMaterial>().Iterate();

            return this.Data.OrderBy(ct => ct.SortOrder).ToList();

        }

        public CleaningType GetBySystemCode(long propertyId, string systemCode)
        {
            if (string.IsNullOrEmpty(systemCode))
            {
                // A null or empty code returns null without touching the database.
                return null;
            }

            // SingleOrDefault returns null when nothing matches. It throws if two active,
            // undeleted types share the code within one property.
            return this.Data.SingleOrDefault(a => a.SystemCode == systemCode && a.PropertyId == propertyId && a.DeletedDate == null && a.IsActive==true);
        }

        public CleaningTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
