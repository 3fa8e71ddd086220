/*
 * Fetches the audit content of one property for one audit day, optionally with its log items and
 * only entries whose status is not Ok.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{

    [DontLogChanges]
    public class PropertyAuditContentRepository : TorvitroRepository<PropertyAuditContent>, IPropertyAuditContentRepository
    {
        public System.Collections.Generic.List<PropertyAuditContent> GetByDate(long propertyId, System.DateTime auditDate)
        {
            // Only the date part of auditDate is compared, so an input at 14:30 matches rows whose
            // AuditDate is midnight of that day; stored values that carry a time never match.
            return Data.Where(a => a.Property.Id == propertyId && a.AuditDate == auditDate.Date).ToList();
        }

        public System.Collections.Generic.List<PropertyAuditContent> GetWithLogByDate(long propertyId, DateTime auditDate, bool errorsOnly)
        {
            // When errorsOnly is false the status test is always true, so every row for that day
            // is returned.
            return Data.Where(a => a.Property.Id == propertyId && a.AuditDate == auditDate.Date && (!errorsOnly || a.PropertyAuditStatus != PropertyAuditStatus.Ok)).Include(a => a.LogItems).ToList();
        }

        public PropertyAuditContentRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
