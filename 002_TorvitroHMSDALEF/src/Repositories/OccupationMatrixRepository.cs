/*
 * Reads the occupation matrix rows that belong to one repair request, one shared booking or one
 * quota. Each query orders rows by the start of their date range and then by Id, so rows with
 * equal start times keep a fixed order. The constructor only passes its dependencies to the base
 * repository, which supplies Data.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Availability;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{

    [DontLogChanges]
    public class OccupationMatrixRepository : TorvitroRepository<OccupationMatrix>, IOccupationMatrixRepository
    {
        public System.Collections.Generic.List<OccupationMatrix> GetForRepairRequest(long repairRequestId)
        {
            return Data.Where(omi => omi.RepairRequestId == repairRequestId).OrderBy(omi => omi.DateRange.DateTimeFrom).ThenBy(omi => omi.Id).ToList();
        }

        /// <summary>
        /// Unlike the two list methods, this one applies no ToList, so the query runs only when the
        /// caller enumerates the result, and it runs again on each enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<OccupationMatrix> GetForSharedBooking(long sharedBookingId)
        {
            return Data.Where(omi => omi.SharedBookingId == sharedBookingId).OrderBy(omi => omi.DateRange.DateTimeFrom).ThenBy(omi => omi.Id);
        }

        public System.Collections.Generic.List<OccupationMatrix> GetForQuota(long quotaId)
        {
            return Data.Where(omi => omi.QuotaId == quotaId).OrderBy(omi => omi.DateRange.DateTimeFrom).ThenBy(omi => omi.Id).ToList();
        }

        public OccupationMatrixRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
