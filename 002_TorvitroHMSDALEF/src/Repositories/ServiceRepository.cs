using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
	/// <summary>
	/// Repository for Service entities, relying entirely on the TorvitroRepository base for storage
	/// and queries.
	/// </summary>
	public class ServiceRepository : TorvitroRepository<Service>, IServiceRepository
	{
		public ServiceRepository(Jalbebex.Common.DAL.IUnitOfWork repositoryContext, Jalbebex.Common.DAL.Merging.IEntityMerger merger, Jalbebex.Common.DAL.EF.IDbContextFactory contextFactory, Jalbebex.Common.DAL.IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
