using Quirco.Common.DAL;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITaxSchemaRepository : IReadonlyPropertySpecificDictionaryRepository<TaxSchema>
    {
        long GetDefaultTaxSchemaId();

        TaxSchema GetByAccountId(long accountId, AccountType type);
    }
}
