using System.Data.Entity;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
	/// <summary>
	/// Repository for SharedTimeline entities; no overrides, so saving and querying follow
	/// TorvitroRepository behaviour.
	/// </summary>
	public class SharedTimelineRepository : TorvitroRepository<SharedTimeline>, ISharedTimelineRepository
	{
		public SharedTimelineRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
