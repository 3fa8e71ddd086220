/*
 * Serves TaxSchema dictionary entries and answers two lookups. The default schema is the one with
 * the lowest SortOrder. The other lookup finds the schema on a guest or company profile's folio by
 * querying the context's profile sets directly.
 */
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TaxSchemaRepository : ReadonlyPropertySpecificDictionaryRepository<TaxSchema>, ITaxSchemaRepository
    {
        public TaxSchemaRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        public long GetDefaultTaxSchemaId()
        {

            // First throws when GetAll yields no schemas, so callers get an exception rather than
            // a zero id.
            var taxSchema = this.GetAll().OrderBy(d => d.SortOrder).First();

            return taxSchema.Id;
        }


        public TaxSchema GetByAccountId(long accountId, AccountType type)
        {
            // The cast requires the repository's context to be a TorvitroContext, else it throws.
            var context = (TorvitroContext)this.Context;
            if (type == AccountType.GuestProfile)
            {
                // The projection keeps the profile Id beside the folio's schema so the filter can
                // match on it. The null-conditional returns null when no profile has that id.
                var gpTaxSchema = context.GuestProfiles
                                    .Select(gp => new { gp.Id, TaxSchema = gp.Folio.TaxSchema })
                                    .FirstOrDefault(gp => gp.Id == accountId)?.TaxSchema;
                return gpTaxSchema;
            }
            if (type == AccountType.CompanyProfile)
            {
                var cpTaxSchema = context.CompanyProfiles
                                    .Select(gp => new { gp.Id, TaxSchema = gp.Folio.TaxSchema })
                                    .FirstOrDefault(gp => gp.Id == accountId)?.TaxSchema;
                return cpTaxSchema;
            }
            // Any account type other than the two checked above yields null, just as an unknown
            // profile id does.
            return null;
        }
    }
}
