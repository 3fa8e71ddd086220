/*
 * Declares CleaningType dictionary access and restates the inherited GetBySystemCode signature,
 * taking a property id and a system code, at this level.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICleaningTypeRepository : IReadonlyPropertySpecificDictionaryRepository<CleaningType>
    {
        CleaningType GetBySystemCode(long propertyId, string systemCode);
    }
}
