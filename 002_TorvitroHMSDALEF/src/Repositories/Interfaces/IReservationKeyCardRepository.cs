using Quirco.Common.DAL;
using Quirco.Common.Entities.Logging;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IReservationKeyCardRepository : IRepository<ReservationKeyCard>
    {
        List<ReservationKeyCard> GetActiveCards(long reservationId);

        List<ReservationKeyCard> GetActiveCards(string cardId);
    }
}
