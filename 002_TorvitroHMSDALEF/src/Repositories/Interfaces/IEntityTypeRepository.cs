/*
 * Declares EntityType dictionary access, plus lookups by type name: one name returns a single
 * item, and a set of names returns a list.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IEntityTypeRepository : IReadonlyPropertySpecificDictionaryRepository<EntityType>
    {
        List<EntityType> GetByEntityTypeNames(IEnumerable<string> entityTypeNames);

        EntityType GetByEntityTypeName(string entityTypeName);
    }
}
