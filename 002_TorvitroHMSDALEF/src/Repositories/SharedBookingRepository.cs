using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Availability;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Changes to shared bookings are excluded from change logging by this attribute.
    /// </summary>
    [DontLogChanges]
    public class SharedBookingRepository : TorvitroRepository<SharedBooking>, ISharedBookingRepository
    {
        /// <summary>
        /// Answers with a database existence check and loads no entity.
        /// </summary>
        public bool Exists(long sharedBookingId)
        {
            return Data.Any(sb => sb.Id == sharedBookingId);
        }

        /// <summary>
        /// Clears the quota link on every shared booking tied to this quota item. If none match,
        /// nothing is changed.
        /// </summary>
        public void UnbindFromQuota(long quotaItemId)
        {
            // This is a deferred query. The loop runs it against the database.
            var linkedSharedBookings = Data.Where(sb => sb.QuotaItemId == quotaItemId);
            foreach (var sharedBooking in linkedSharedBookings)
            {
                sharedBooking.QuotaItemId = null;
            }

            Save(linkedSharedBookings);
        }

        /// <summary>
        /// Returns occupation items whose quota link disagrees with the quota's range. Both bounds
        /// are inclusive. For a range of 1–10, a 2–5 item with no link and an 8–12 item with a link
        /// are both returned, while a linked 2–5 item is not.
        /// </summary>
        public List<OccupationMatrix> GetOccupationMatricesNotInQuotaRange(long quotaId, DateTime dateTimeFrom, DateTime dateTimeTo)
        {
            //отфильтровать так, чтобы матрицы не относили к данной квоте, если они 
            //лежат вне её диапазона, но при этом имеют ссылку на квоту
            //и на оборот Отнести матрицу к квоте, если она лежит в диапазоне квоты, но при этом 
            //у нее нет ссылки на квоту.

            return Data.Where(x => x.QuotaId == quotaId)
                       .SelectMany(x => x.OccupationItems)
                       .Where(x =>
                           (x.DateRange.DateTimeFrom >= dateTimeFrom &&
                            x.DateRange.DateTimeTo <= dateTimeTo && x.QuotaId == null) ||
                           ((x.DateRange.DateTimeFrom < dateTimeFrom || x.DateRange.DateTimeTo > dateTimeTo) && x.QuotaId != null))
                           .ToList();
        }

        public SharedBookingRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
