using System.Linq.Expressions;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
	/// <summary>
	/// Adds no members of its own; storage, merging and number generation all come from
	/// TorvitroRepository for ReservationAgent entities.
	/// </summary>
	public class ReservationAgentRepository : TorvitroRepository<ReservationAgent>, IReservationAgentRepository
	{
		/// <summary>
		/// Dependencies are passed unchanged to the base repository.
		/// </summary>
		public ReservationAgentRepository(
			IUnitOfWork repositoryContext,
			IEntityMerger merger,
			IDbContextFactory contextFactory,
			IGenericNumberGenerator genericNumberGenerator)
			: base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{ }
	}
}
