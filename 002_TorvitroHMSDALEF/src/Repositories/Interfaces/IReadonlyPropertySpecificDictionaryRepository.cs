/*
 * Declares the shared base for dictionary repositories scoped by a property id: all items, active
 * items, and single lookups by code or by system code. T must be a reference type.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReadonlyPropertySpecificDictionaryRepository<T> : IRepository<T> where T : class
    {
        IEnumerable<T> GetAll(long propertyId);

        IEnumerable<T> GetAllActive(long propertyId);

        T GetByCode(long propertyId, string code);

        T GetBySystemCode(long propertyId, string systemCode);
    }
}
