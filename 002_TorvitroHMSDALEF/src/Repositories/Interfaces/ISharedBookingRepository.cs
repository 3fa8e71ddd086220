using Quirco.Common.DAL;
using Quirco.Common.Entities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ISharedBookingRepository : IRepository<SharedBooking>
    {
        bool Exists(long sharedBookingId);

        void UnbindFromQuota(long quotaItemId);

        List<OccupationMatrix> GetOccupationMatricesNotInQuotaRange(long quotaId, DateTime dateTimeFrom, DateTime dateTimeTo);
    }
}
