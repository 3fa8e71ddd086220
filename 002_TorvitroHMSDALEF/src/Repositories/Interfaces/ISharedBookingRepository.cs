/*
 * Repository contract for shared bookings. It adds an existence check by id, unbinding from a
 * quota item, and occupation matrices that fall outside a quota's range between two moments.
 */
using System.Collections.Generic;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ISharedBookingRepository : IRepository<SharedBooking>
    {
        bool Exists(long sharedBookingId);

        void UnbindFromQuota(long quotaItemId);

        List<OccupationMatrix> GetOccupationMatricesNotInQuotaRange(long quotaId, DateTime dateTimeFrom, DateTime dateTimeTo);
    }
}
