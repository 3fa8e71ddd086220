/*
 * Generic read-only base for dictionaries whose entries belong to a property. Each lookup calls
 * the inherited parameterless GetAll and narrows its result by PropertyId. Some lookups also
 * filter by active and deleted state or by code, and the list results are sorted by SortOrder.
 * Subclasses shape what GetAll yields through their GetAllInternal overrides.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class ReadonlyPropertySpecificDictionaryRepository<T> : TorvitroDictionaryRepository<T>, IReadonlyPropertySpecificDictionaryRepository<T> where T : PropertySpecificDictionary, new()
    {
        public ReadonlyPropertySpecificDictionaryRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }

        public IEnumerable<T> GetAll(long propertyId)
        {
            // Returns inactive and soft-deleted entries too. Only the property match is applied.
            return GetAll().Where(e => e.PropertyId == propertyId).OrderBy(e => e.SortOrder).ToList();
        }

        public IEnumerable<T> GetAllActive(long propertyId)
        {
            // An entry must be active and have no DeletedDate. One that is active but soft-deleted
            // is still excluded.
            return GetAll().Where(e => e.PropertyId == propertyId && e.IsActive && !e.DeletedDate.HasValue).OrderBy(e => e.SortOrder).ToList();
        }

        public T GetByCode(long propertyId, string code)
        {
            // Returns the first match in GetAll's order, including inactive or deleted entries, or
            // null when no entry has that code for the property.
            return GetAll().FirstOrDefault(r => r.PropertyId == propertyId && r.Code == code );
        }
        public T GetBySystemCode(long propertyId, string systemCode)
        {
            // Same lookup as GetByCode but on SystemCode. It returns null when there is no match.
            return GetAll().FirstOrDefault(r => r.PropertyId == propertyId && r.SystemCode == systemCode);
        }
    }
}
