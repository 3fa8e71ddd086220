using Quirco.Common.DAL;
using Quirco.Common.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IEntityTypeRepository : IReadonlyPropertySpecificDictionaryRepository<EntityType>
    {
        List<EntityType> GetByEntityTypeNames(IEnumerable<string> entityTypeNames);

        EntityType GetByEntityTypeName(string entityTypeName);
    }
}
