using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// External device operation storage; it adds no queries of its own and relies fully on
    /// TorvitroRepository, which receives these services.
    /// </summary>
    public class ExternalDeviceOperationRepository : TorvitroRepository<ExternalDeviceOperation>, IExternalDeviceOperationRepository
    {
        public ExternalDeviceOperationRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
