using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICleaningTypeRepository : IReadonlyPropertySpecificDictionaryRepository<CleaningType>
    {
        CleaningType GetBySystemCode(long propertyId, string systemCode);
    }
}
