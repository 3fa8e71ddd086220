/*
 * Data access for workstations on the read-only dictionary base. Its one change is the full-list
 * query, which loads each workstation's attached devices along with it.
 */
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Unity;
using Torvitro.HMS.Entities.Dictionaries;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class WorkstationRepository : ReadonlyPropertySpecificDictionaryRepository<Workstation>, Torvitro.HMS.DAL.Repositories.IWorkstationRepository
    {
        #region Конструкторы

        public WorkstationRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

        #region Защищенные методы

        /// <summary>
        /// Replaces the base full-list query so the devices come back in the same query.
        /// </summary>
        protected override IEnumerable<Workstation> GetAllInternal()
        {
            // The three Include calls fill the terminal, printer and device collections. The list
            // is sorted ascending by SortOrder, so 3, 1, 2 become 1, 2, 3, and equal values keep
            // no set order. ToList runs the query before returning, and it gives an empty list
            // when there are no rows.
            return this.Data
                       .Include(a => a.CreditCardTerminals)
                       .Include(a => a.FiscalPrinters)
                       .Include(a => a.ExternalDevices)
                       .OrderBy(a => a.SortOrder)
                       .ToList();
        }
        #endregion

    }
}
