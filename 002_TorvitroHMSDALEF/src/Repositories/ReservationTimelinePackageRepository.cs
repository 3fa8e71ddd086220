namespace Torvitro.HMS.DAL.EF.Repositories
{
	using DAL.Repositories;
	using Entities;

	/// <summary>
	/// Repository for ReservationTimelinePackage entities; all data access comes from
	/// TorvitroRepository, with no custom queries here.
	/// </summary>
	public class ReservationTimelinePackageRepository : TorvitroRepository<ReservationTimelinePackage>, IReservationTimelinePackageRepository
	{
		public ReservationTimelinePackageRepository(Jalbebex.Common.DAL.IUnitOfWork repositoryContext, Jalbebex.Common.DAL.Merging.IEntityMerger merger, Jalbebex.Common.DAL.EF.IDbContextFactory contextFactory, Jalbebex.Common.DAL.IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
