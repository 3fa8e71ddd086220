/*
 * Looks up entity types by name among those returned by GetAll, either for a batch of names or for
 * a single name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class EntityTypeRepository : ReadonlyPropertySpecificDictionaryRepository<EntityType>,
                                        IEntityTypeRepository
    {
        public EntityTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger,
            IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        public List<EntityType> GetByEntityTypeNames(IEnumerable<string> entityTypeNames)
        {
            // Names are matched exactly, and names with no matching type are simply absent, so the
            // result can be shorter than the input.
            return GetAll().Where(d => entityTypeNames.Contains(d.Name)).ToList();
        }

        public EntityType GetByEntityTypeName(string entityTypeName)
        {
            // Returns the first type with this exact name, or null when none matches.
            return GetAll().FirstOrDefault(d => d.Name == entityTypeName);
        }
    }
}
