/*
 * Reads key card records and returns only the active ones, either for one reservation or for one
 * card identifier.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
	[DontLogChanges]
	public class ReservationKeyCardRepository : TorvitroRepository<ReservationKeyCard>, IReservationKeyCardRepository
	{
		/// <summary>
		/// Returns a new list, which is empty when the reservation has no active card; inactive
		/// cards are skipped.
		/// </summary>
		public List<ReservationKeyCard> GetActiveCards(long reservationId)
		{
			return Data.Where(a => a.IsActive && a.ReservationId == reservationId).ToList();
		}

		/// <summary>
		/// One card id can match active rows from several reservations, and all of them are
		/// returned.
		/// </summary>
		public List<ReservationKeyCard> GetActiveCards(string cardId)
		{
			return Data.Where(a => a.IsActive && a.CardId == cardId).ToList();
		}

		public ReservationKeyCardRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
