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
		public ReservationTimelinePackageRepository(Quirco.Common.DAL.IUnitOfWork repositoryContext, Quirco.Common.DAL.Merging.IEntityMerger merger, Quirco.Common.DAL.EF.IDbContextFactory contextFactory, Quirco.Common.DAL.IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
