/*
 * Declares PropertyAuditContent storage access with two list queries by property id and audit
 * date. The second also brings log data and takes an errorsOnly flag.
 */
using System.Collections.Generic;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyAuditContentRepository : IRepository<PropertyAuditContent>
    {
        System.Collections.Generic.List<PropertyAuditContent> GetByDate(long propertyId, System.DateTime auditDate);

        System.Collections.Generic.List<PropertyAuditContent> GetWithLogByDate(long propertyId, DateTime auditDate, bool errorsOnly);
    }
}
