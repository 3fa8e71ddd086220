/*
 * Declares OccupationMatrix storage access with three queries, keyed by a repair request id, a
 * shared booking id or a quota id. The shared booking query returns IEnumerable, and the other two
 * return List.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IOccupationMatrixRepository : IRepository<OccupationMatrix>
    {
        System.Collections.Generic.List<OccupationMatrix> GetForRepairRequest(long repairRequestId);

        System.Collections.Generic.IEnumerable<OccupationMatrix> GetForSharedBooking(long sharedBookingId);

        System.Collections.Generic.List<OccupationMatrix> GetForQuota(long quotaId);
    }
}
