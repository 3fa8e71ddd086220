/*
 * Supplies the report dictionary by loading every report together with its child reports, so one
 * level of the hierarchy can be walked without further loading.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    [DontLogChanges]
    public class ReportRepository : TorvitroDictionaryRepository<Report>, IReportRepository
    {
        protected override IEnumerable<Report> GetAllInternal()
        {
            return Data.Include(a => a.ChildReports).ToList();
        }

        public ReportRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
