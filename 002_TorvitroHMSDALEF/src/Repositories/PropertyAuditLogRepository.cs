/*
 * Reads property audit logs: GetAll loads each log with its items, and GetLastAuditLog picks the
 * most recent log of a property, either on a given hotel date or overall.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using System.Data.Entity;
using System.Linq;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{

    [DontLogChanges]
    public class PropertyAuditLogRepository : TorvitroRepository<PropertyAuditLog>, IPropertyAuditLogRepository
    {
        public override System.Collections.Generic.IEnumerable<PropertyAuditLog> GetAll()
        {
            return Data.Include(a => a.Items).ToList();
        }

        public PropertyAuditLog GetLastAuditLog(long propertyId, System.DateTime? date = null)
        {
            // With a date, only logs on that day's hotel date count and the latest ModifiedDate
            // wins; without one, the latest HotelDate wins and ModifiedDate breaks ties. Null is
            // returned when nothing matches.
            if (date != null)
            {
                var d = date.Value.Date;
                return Data.Where(
                    a => a.Property.Id == propertyId &&
                         a.HotelDate == d).OrderByDescending(a => a.ModifiedDate).FirstOrDefault();
            }

            return Data.Where(a => a.Property.Id == propertyId).OrderByDescending(a => a.HotelDate).ThenByDescending(a => a.ModifiedDate).FirstOrDefault();
        }

        public PropertyAuditLogRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
