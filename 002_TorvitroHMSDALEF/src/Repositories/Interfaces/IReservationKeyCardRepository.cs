/*
 * Repository contract for reservation key cards that adds lookups of active cards, by reservation
 * id or by card id.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationKeyCardRepository : IRepository<ReservationKeyCard>
    {
        List<ReservationKeyCard> GetActiveCards(long reservationId);

        List<ReservationKeyCard> GetActiveCards(string cardId);
    }
}
