/*
 * Read-only property-specific dictionary repository contract for tax schemas that adds the default
 * schema id and a lookup by account id and account type.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITaxSchemaRepository : IReadonlyPropertySpecificDictionaryRepository<TaxSchema>
    {
        long GetDefaultTaxSchemaId();

        TaxSchema GetByAccountId(long accountId, AccountType type);
    }
}
