  using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging; 

namespace Torvitro.HMS.DAL.EF.Repositories
{
	/// <summary>
	/// Adds no members of its own; all data access for reservation status change log entries comes
	/// from TorvitroRepository, typed to ReservationStatusChangeLog.
	/// </summary>
	public class ReservationStatusChangeLogRepository : TorvitroRepository<Torvitro.HMS.Entities.ReservationStatusChangeLog>, Torvitro.HMS.DAL.Repositories.IReservationStatusChangeLogRepository
	{
		
		/// <summary>
		/// All four dependencies are passed unchanged to the base constructor.
		/// </summary>
		public ReservationStatusChangeLogRepository(Quirco.Common.DAL.IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, Quirco.Common.DAL.IGenericNumberGenerator genericNumberGenerator)
			 : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
		
	 
	}
}
