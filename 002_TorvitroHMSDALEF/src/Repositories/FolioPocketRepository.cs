/*
 * Reads folio pockets: Get fetches one pocket with its folio, then loads the folio's other pockets
 * and queries the transactions of every pocket in that folio through the same context.
 * GetByPocketId lists the pockets tied to one standard pocket, with their transactions loaded.
 */
using System.Linq;
using System.Data.Entity;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.Entities;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.Infrastructure.Linq;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    [DontLogChanges]
	public class FolioPocketRepository : TorvitroRepository<FolioPocket>, IFolioPocketRepository
	{
		public override FolioPocket Get(long id)
		{
			var res = Data.Include("Folio").FirstOrDefault(fp => fp.Id == id);

			// When no pocket has this id, the extra loading is skipped and null is returned.
			if(res!=null)
			{
				Context.Entry(res.Folio).Collection(f => f.Pockets).Load();
				Context.Set<Transaction>().Where(t => t.FolioPocket.FolioId == res.FolioId).Iterate();
			}

			return res;
		} 

        public FolioPocketRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }


        /// <summary>
        /// Yields an empty list when no pocket matches the given id.
        /// </summary>
        public System.Collections.Generic.List<FolioPocket> GetByPocketId(long standartFolioPocketId)
        {
            return Data.Include("Transactions").Where(d => d.StandardFolioPocketId == standartFolioPocketId).ToList();
        }
    }
}
