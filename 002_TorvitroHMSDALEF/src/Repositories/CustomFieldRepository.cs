/*
 * Serves custom field definitions, each loaded together with its CustomValues and sorted by
 * SortOrder, and lets callers pick the fields shown at one placement.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class CustomFieldRepository : ReadonlyPropertySpecificDictionaryRepository<CustomField>,
                                         ICustomFieldRepository
    {
        public CustomFieldRepository(IUnitOfWork repositoryContext, IEntityMerger merger,
            IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #region ReadonlyDictionaryRepository

        protected override IEnumerable<CustomField> GetAllInternal()
        {
            // ToList runs the query here, so callers get loaded entities with their values already
            // filled.
            return Data.Include(a => a.CustomValues).OrderBy(x => x.SortOrder).ToList();
        }

        #endregion

        public IList<CustomField> GetCustomFieldsByPlacement(CustomFieldPlacement customFieldPlacement)
        {
            // Keeps only active, undeleted fields at the given placement, in the order GetAll
            // returns them.
            return GetAll().Where(a => a.IsActive && a.CustomFieldPlacement == customFieldPlacement && !a.DeletedDate.HasValue).ToList();
        }
    }
}
