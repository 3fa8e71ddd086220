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
		public ServiceRepository(Quirco.Common.DAL.IUnitOfWork repositoryContext, Quirco.Common.DAL.Merging.IEntityMerger merger, Quirco.Common.DAL.EF.IDbContextFactory contextFactory, Quirco.Common.DAL.IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
