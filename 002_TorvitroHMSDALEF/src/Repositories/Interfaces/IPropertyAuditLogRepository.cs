/*
 * Declares PropertyAuditLog storage access, plus a lookup of the last log for a property with an
 * optional date that defaults to null.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyAuditLogRepository : IRepository<PropertyAuditLog>
    {
        PropertyAuditLog GetLastAuditLog(long propertyId, System.DateTime? date = null);
    }
}
