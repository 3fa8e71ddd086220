/*
 * Supplies the full business unit list to the dictionary base class. Each unit's credit card
 * terminals and fiscal printers are loaded in the same query, and the result is ordered by
 * SortOrder.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class BusinessUnitRepository : ReadonlyPropertySpecificDictionaryRepository<BusinessUnit>, IBusinessUnitRepository
    {
        protected override IEnumerable<BusinessUnit> GetAllInternal()
        {
            // Include makes both child collections load with the units instead of on later access.
            // ToList runs the query immediately, so the caller gets an in-memory list.
            return Data
                .Include(a => a.CreditCardTerminals)
                .Include(a => a.FiscalPrinters)
                .OrderBy(x => x.SortOrder).ToList();
        }

        public BusinessUnitRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
